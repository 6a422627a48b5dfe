// Stand-in for WinRT Windows.System.Launcher: launching a file prints "launch: <path>" on standard output, as the UWP host stand-in reports it.
using System;
using System.Threading.Tasks;
using Windows.Storage;

namespace Windows.System
{
    public static class Launcher
    {
        public static Task<bool> LaunchFileAsync(StorageFile file)
        {
            Console.WriteLine("launch: " + file.Path);
            return Task.FromResult(true);
        }
    }
}
