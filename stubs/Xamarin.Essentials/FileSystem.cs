// Stand-in for Xamarin.Essentials' UWP FileSystem: AppDataDirectory is the WinRT stand-in's LocalFolder, CacheDirectory a LocalCache folder beside it.
using System.IO;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        public static string AppDataDirectory => Windows.Storage.ApplicationData.Current.LocalFolder.Path;

        public static string CacheDirectory
        {
            get
            {
                string path = Path.Combine(Path.GetDirectoryName(AppDataDirectory), "LocalCache");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
