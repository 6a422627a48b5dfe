// Stand-in for WinRT Windows.Storage.ApplicationData: LocalFolder is MELVANO_LOCALSTATE, or by default <LocalApplicationData>/Packages/<package family name>/LocalState as on UWP; created if missing.
using System;
using System.IO;

namespace Windows.Storage
{
    public sealed class ApplicationData
    {
        public static ApplicationData Current { get; } = new ApplicationData();

        public StorageFolder LocalFolder
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("MELVANO_LOCALSTATE");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
                        "Packages", Windows.ApplicationModel.Package.Current.Id.FamilyName, "LocalState");
                // The folder is created on each read here. On UWP, LocalFolder already exists for
                // the installed package.
                Directory.CreateDirectory(path);
                return new StorageFolder(Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar));
            }
        }
    }

    public sealed class StorageFolder
    {
        internal StorageFolder(string path) { Path = path; }

        public string Path { get; }
    }
}
