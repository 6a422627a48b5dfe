// Stand-in for the System.Runtime.InteropServices.WindowsRuntime extensions AsRandomAccessStream (Stream) and AsBuffer (byte[]).
using System.IO;
using Windows.Storage.Streams;

namespace System.Runtime.InteropServices.WindowsRuntime
{
    public static class WindowsRuntimeStreamExtensions
    {
        /// <summary>
        /// There is no seek check here. The library throws NotSupportedException for a stream that
        /// cannot seek.
        /// </summary>
        public static IRandomAccessStream AsRandomAccessStream(this Stream stream) => new InMemoryRandomAccessStream(stream);
    }

    public static class WindowsRuntimeBufferExtensions
    {
        public static IBuffer AsBuffer(this byte[] source) => new ArrayBuffer(source);
    }
}
