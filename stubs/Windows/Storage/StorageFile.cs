// Stand-in for WinRT Windows.Storage.StorageFile: a file found by path (Windows backslashes are taken as the platform separator).
using System.IO;
using System.Threading.Tasks;
using IOPath = System.IO.Path;

namespace Windows.Storage
{
    public sealed class StorageFile
    {
        private StorageFile(string path) { Path = path; }

        public string Path { get; }

        public static Task<StorageFile> GetFileFromPathAsync(string path)
        {
            path = path.Replace('\\', IOPath.DirectorySeparatorChar);
            if (!File.Exists(path))
                throw new FileNotFoundException("The system cannot find the file specified.", path);
            return Task.FromResult(new StorageFile(IOPath.GetFullPath(path)));
        }
    }
}
