// Stand-in for WinRT Windows.Foundation.IAsyncOperation<TResult>: an operation that has already finished, so a Completed handler is called as soon as it is set.
namespace Windows.Foundation
{
    public enum AsyncStatus
    {
        Completed,
    }

    public delegate void AsyncOperationCompletedHandler<TResult>(IAsyncOperation<TResult> asyncInfo, AsyncStatus asyncStatus);

    public interface IAsyncOperation<TResult>
    {
        AsyncOperationCompletedHandler<TResult> Completed { get; set; }
    }

    internal sealed class CompletedOperation<TResult> : IAsyncOperation<TResult>
    {
        private AsyncOperationCompletedHandler<TResult> completed;

        public AsyncOperationCompletedHandler<TResult> Completed
        {
            get => completed;
            set
            {
                completed = value;
                value?.Invoke(this, AsyncStatus.Completed);
            }
        }
    }
}
