// Stand-in for Plugin.Media (Xam.Plugin.Media) on a device whose camera always takes a blank white 640x480 JPEG, stored under FileSystem.AppDataDirectory/<Directory>/<Name>.
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;
using SkiaSharp;

namespace Plugin.Media
{
    /// <summary>
    /// CrossMedia.Current is a PlaceholderCamera that always reports a camera and, on each
    /// TakePhotoAsync, writes a newly encoded image to the requested directory and name and returns
    /// a MediaFile for that path.
    /// </summary>
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new PlaceholderCamera();
    }

    internal sealed class PlaceholderCamera : IMedia
    {
        public Task<bool> Initialize() => Task.FromResult(true);

        public bool IsCameraAvailable => true;

        public bool IsTakePhotoSupported => true;

        public async Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            string folder = Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, options.Directory ?? "");
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, options.Name);

            using (var bitmap = new SKBitmap(640, 480))
            {
                bitmap.Erase(SKColors.White);
                using (SKData jpeg = bitmap.Encode(SKEncodedImageFormat.Jpeg, 90))
                    await File.WriteAllBytesAsync(path, jpeg.ToArray());
            }
            return new MediaFile(path);
        }
    }
}

namespace Plugin.Media.Abstractions
{
    public interface IMedia
    {
        Task<bool> Initialize();
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
    }

    public class StoreCameraMediaOptions
    {
        public string Directory { get; set; }
        public string Name { get; set; }
    }

    public sealed class MediaFile : System.IDisposable
    {
        public MediaFile(string path) { Path = path; }

        public string Path { get; }

        public Stream GetStream() => File.OpenRead(Path);

        // The photo holds no open resources; each GetStream() is the caller's to dispose.
        public void Dispose() { }
    }
}
