// Stand-in for WinRT Windows.ApplicationModel.AppService.AppServiceConnection: the connection is a text reader and writer (by default standard input and output), one JSON ValueSet a line.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Windows.Foundation;
using Windows.Foundation.Collections;

namespace Windows.ApplicationModel.AppService
{
    /// <summary>
    /// Messages travel one JSON ValueSet per line. OpenAsync starts a background thread that raises
    /// RequestReceived for each message read, SendMessageAsync writes a message and takes the next
    /// JSON line as its reply, and a request's SendResponseAsync writes back through the same
    /// connection under a lock on the writer. OpenAsync here reports Success at once, whatever
    /// AppServiceName and PackageFamilyName hold, whereas WinRT's returns a failure status when the
    /// service cannot be reached.
    /// </summary>
    public sealed class AppServiceConnection
    {
        private readonly TextReader reader;
        private readonly TextWriter writer;

        public AppServiceConnection() : this(Console.In, Console.Out)
        {
        }

        public AppServiceConnection(TextReader reader, TextWriter writer)
        {
            this.reader = reader;
            this.writer = writer;
        }

        public string AppServiceName { get; set; }

        public string PackageFamilyName { get; set; }

        public event Action<AppServiceConnection, AppServiceRequestReceivedEventArgs> RequestReceived;

        // Reads the lines on a background thread; each one raises RequestReceived.
        public Task<AppServiceConnectionStatus> OpenAsync()
        {
            var thread = new Thread(() =>
            {
                ValueSet message;
                while ((message = ReadMessage()) != null)
                    RequestReceived?.Invoke(this, new AppServiceRequestReceivedEventArgs(new AppServiceRequest(message, this)));
            });
            thread.IsBackground = true;
            thread.Start();
            return Task.FromResult(AppServiceConnectionStatus.Success);
        }

        public Task<AppServiceResponse> SendMessageAsync(ValueSet message)
        {
            return Task.Run(() =>
            {
                Write(message);
                ValueSet reply = ReadMessage();
                return new AppServiceResponse(reply, reply == null ? AppServiceResponseStatus.Failure : AppServiceResponseStatus.Success);
            });
        }

        internal void Write(ValueSet message)
        {
            lock (writer)
            {
                writer.WriteLine(JsonConvert.SerializeObject(message));
                writer.Flush();
            }
        }

        // The next line that holds a JSON object; other lines the process prints are passed over. Null once the other side has closed.
        private ValueSet ReadMessage()
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (line.TrimStart().StartsWith("{"))
                    return JsonConvert.DeserializeObject<ValueSet>(line);
            }
            return null;
        }
    }

    public enum AppServiceConnectionStatus
    {
        Success,
        AppNotInstalled,
        AppUnavailable,
        AppServiceUnavailable,
        Unknown,
    }

    public enum AppServiceResponseStatus
    {
        Success,
        Failure,
    }

    public sealed class AppServiceRequestReceivedEventArgs
    {
        internal AppServiceRequestReceivedEventArgs(AppServiceRequest request)
        {
            Request = request;
        }

        public AppServiceRequest Request { get; }
    }

    public sealed class AppServiceRequest
    {
        private readonly AppServiceConnection connection;

        internal AppServiceRequest(ValueSet message, AppServiceConnection connection)
        {
            Message = message;
            this.connection = connection;
        }

        public ValueSet Message { get; }

        public IAsyncOperation<AppServiceResponseStatus> SendResponseAsync(ValueSet message)
        {
            connection.Write(message);
            return new CompletedOperation<AppServiceResponseStatus>();
        }
    }

    public sealed class AppServiceResponse
    {
        internal AppServiceResponse(ValueSet message, AppServiceResponseStatus status)
        {
            Message = message;
            Status = status;
        }

        public ValueSet Message { get; }

        public AppServiceResponseStatus Status { get; }
    }
}
