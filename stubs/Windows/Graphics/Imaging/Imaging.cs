// Stand-in for WinRT Windows.Graphics.Imaging (BitmapDecoder, BitmapEncoder transcoding, BitmapTransform): decoding, scaling and encoding done by SkiaSharp.
using System;
using System.IO;
using System.Threading.Tasks;
using SkiaSharp;
using Windows.Storage.Streams;

namespace Windows.Graphics.Imaging
{
    public enum BitmapInterpolationMode
    {
        /// <summary>
        /// Only two modes exist here, and FlushAsync scales any mode but NearestNeighbor linearly.
        /// WinRT also has Cubic and Fant.
        /// </summary>
        NearestNeighbor = 0,
        Linear = 1,
    }

    public sealed class BitmapTransform
    {
        public BitmapInterpolationMode InterpolationMode { get; set; }
        public uint ScaledWidth { get; set; }
        public uint ScaledHeight { get; set; }
    }

    public sealed class BitmapDecoder
    {
        internal byte[] Data;
        internal SKEncodedImageFormat Format;

        public uint PixelWidth { get; private set; }
        public uint PixelHeight { get; private set; }

        public static async Task<BitmapDecoder> CreateAsync(IRandomAccessStream stream)
        {
            // Only an InMemoryRandomAccessStream gets past this cast. WinRT decodes from any
            // IRandomAccessStream.
            Stream source = ((InMemoryRandomAccessStream)stream).Stream;
            source.Position = 0;
            var copy = new MemoryStream();
            await source.CopyToAsync(copy);
            byte[] data = copy.ToArray();
            using (var codec = SKCodec.Create(new MemoryStream(data)))
            {
                if (codec == null)
                    throw new ArgumentException("The image data could not be decoded.");
                return new BitmapDecoder
                {
                    Data = data,
                    Format = codec.EncodedFormat,
                    PixelWidth = (uint)codec.Info.Width,
                    PixelHeight = (uint)codec.Info.Height,
                };
            }
        }
    }

    public sealed class BitmapEncoder
    {
        private IRandomAccessStream output;
        private BitmapDecoder source;

        public BitmapTransform BitmapTransform { get; } = new BitmapTransform();

        public static Task<BitmapEncoder> CreateForTranscodingAsync(IRandomAccessStream stream, BitmapDecoder bitmapDecoder)
        {
            return Task.FromResult(new BitmapEncoder { output = stream, source = bitmapDecoder });
        }

        // Decodes the source, scales it to the transform's size where one is set, and encodes it in the source's format.
        public async Task FlushAsync()
        {
            using (SKBitmap bitmap = SKBitmap.Decode(source.Data))
            {
                int width = BitmapTransform.ScaledWidth != 0 ? (int)BitmapTransform.ScaledWidth : bitmap.Width;
                int height = BitmapTransform.ScaledHeight != 0 ? (int)BitmapTransform.ScaledHeight : bitmap.Height;
                var sampling = BitmapTransform.InterpolationMode == BitmapInterpolationMode.NearestNeighbor
                    ? new SKSamplingOptions(SKFilterMode.Nearest)
                    : new SKSamplingOptions(SKFilterMode.Linear);
                SKBitmap result = width == bitmap.Width && height == bitmap.Height
                    ? bitmap
                    : bitmap.Resize(new SKImageInfo(width, height, bitmap.ColorType, bitmap.AlphaType), sampling);
                try
                {
                    using (SKData encoded = result.Encode(source.Format, 90))
                    {
                        if (encoded == null)
                            throw new NotSupportedException("Images of format " + source.Format + " cannot be encoded.");
                        byte[] bytes = encoded.ToArray();
                        await ((InMemoryRandomAccessStream)output).Stream.WriteAsync(bytes, 0, bytes.Length);
                    }
                }
                finally
                {
                    if (result != bitmap) result.Dispose();
                }
            }
        }
    }
}
