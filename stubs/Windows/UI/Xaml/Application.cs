// Stand-in for WinRT Windows.UI.Xaml.Application: the UWP host stand-in subclasses it; Exit ends the process; OnBackgroundActivated stands in for app service background activation.
using System;
using Windows.ApplicationModel.AppService;

namespace Windows.UI.Xaml
{
    public class Application
    {
        protected Application() { Current = this; }

        public static Application Current { get; private set; }

        public void Exit() => Environment.Exit(0);

        // Called by FullTrustProcessLauncher once the full-trust process is connected.
        protected internal virtual void OnBackgroundActivated(AppServiceConnection connection) { }
    }
}
