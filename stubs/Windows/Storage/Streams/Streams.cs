// Stand-in for WinRT Windows.Storage.Streams (IBuffer, IRandomAccessStream, InMemoryRandomAccessStream, InputStreamOptions) over .NET streams and byte arrays.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Windows.Storage.Streams
{
    public enum InputStreamOptions
    {
        None = 0,
    }

    public interface IBuffer
    {
        uint Capacity { get; }
        uint Length { get; set; }
    }

    public interface IRandomAccessStream : IDisposable
    {
        ulong Size { get; }
        void Seek(ulong position);
        Task<IBuffer> ReadAsync(IBuffer buffer, uint count, InputStreamOptions options);
    }

    // An IBuffer over a caller's byte array: reads land in that array.
    internal sealed class ArrayBuffer : IBuffer
    {
        internal readonly byte[] Array;
        internal ArrayBuffer(byte[] array) { Array = array; Length = (uint)array.Length; }
        public uint Capacity => (uint)Array.Length;
        public uint Length { get; set; }
    }

    // In memory when made with new; AsRandomAccessStream() wraps a caller's .NET stream in it too.
    public sealed class InMemoryRandomAccessStream : IRandomAccessStream
    {
        internal readonly Stream Stream;

        public InMemoryRandomAccessStream() : this(new MemoryStream()) { }

        internal InMemoryRandomAccessStream(Stream stream) { Stream = stream; }

        public ulong Size => (ulong)Stream.Length;

        public void Seek(ulong position) => Stream.Position = (long)position;

        public async Task<IBuffer> ReadAsync(IBuffer buffer, uint count, InputStreamOptions options)
        {
            var target = (ArrayBuffer)buffer;
            int wanted = (int)Math.Min(count, target.Capacity), read = 0, n;
            while (read < wanted && (n = await Stream.ReadAsync(target.Array, read, wanted - read)) > 0)
                read += n;
            target.Length = (uint)read;
            return target;
        }

        public void Dispose() => Stream.Dispose();
    }
}
