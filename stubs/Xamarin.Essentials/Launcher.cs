// Stand-in for Xamarin.Essentials' UWP Launcher.OpenAsync(OpenFileRequest): opens the file through the WinRT stand-in's Launcher, which prints "launch: <path>"; a missing file throws FileNotFoundException.
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static async Task OpenAsync(OpenFileRequest request)
        {
            var file = await Windows.Storage.StorageFile.GetFileFromPathAsync(request.File.FullPath);
            await Windows.System.Launcher.LaunchFileAsync(file);
        }
    }

    public class OpenFileRequest
    {
        public ReadOnlyFile File { get; set; }
    }

    public class ReadOnlyFile
    {
        // A Windows path form (backslashes) is taken as the platform's separator.
        public ReadOnlyFile(string fullPath)
        {
            FullPath = fullPath.Replace('\\', Path.DirectorySeparatorChar);
        }

        public string FullPath { get; }
    }
}
