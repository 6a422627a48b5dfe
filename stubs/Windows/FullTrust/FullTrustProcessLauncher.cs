// Stand-in for WinRT Windows.ApplicationModel.FullTrustProcessLauncher: runs the package's BackgroundProcess/BackgroundProcess.exe under Mono; its standard output and input are the app service connection handed to Application.OnBackgroundActivated.
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Windows.ApplicationModel.AppService;

namespace Windows.ApplicationModel
{
    public static class FullTrustProcessLauncher
    {
        public static Task LaunchFullTrustProcessForCurrentAppAsync()
        {
            // The executable path is fixed here. WinRT takes it from the full-trust process
            // declared in the package manifest.
            string exe = Path.Combine(Package.Current.InstalledLocation.Path, "BackgroundProcess", "BackgroundProcess.exe");
            if (!File.Exists(exe))
                throw new FileNotFoundException("The full-trust process was not found in the package: " + exe, exe);

            var start = new ProcessStartInfo("mono", "\"" + exe + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            Process process = Process.Start(start);

            var connection = new AppServiceConnection(process.StandardOutput, process.StandardInput);
            _ = Task.Run(() => Windows.UI.Xaml.Application.Current?.OnBackgroundActivated(connection));
            return Task.CompletedTask;
        }
    }
}
