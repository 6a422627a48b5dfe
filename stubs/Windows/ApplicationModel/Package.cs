// Stand-in for WinRT Windows.ApplicationModel.Package: the package's family name, and its installed location taken from MELVANO_PACKAGE_DIR or the running program's folder.
using System;
using System.IO;
using Windows.Storage;

namespace Windows.ApplicationModel
{
    public sealed class Package
    {
        public static Package Current { get; } = new Package();

        public PackageId Id { get; } = new PackageId();

        public StorageFolder InstalledLocation
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("MELVANO_PACKAGE_DIR");
                if (string.IsNullOrEmpty(path))
                    path = AppDomain.CurrentDomain.BaseDirectory;
                return new StorageFolder(Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar));
            }
        }
    }

    public sealed class PackageId
    {
        public string FamilyName => "MelvanoTabletV3_standin";
    }
}
