// Stand-in for the Xamarin.Forms UWP platform: platform services, the main-thread loop and timers.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace UwpHost
{
    /// <summary>
    /// Init makes the calling thread the main thread and installs a SynchronizationContext whose
    /// posts, like BeginInvokeOnMainThread, StartTimer callbacks and the 16 ms ticker, only add
    /// work to one shared queue. RunLoop, run on that thread, executes the queued actions in order
    /// until the process ends, printing any exception to standard error and going on.
    /// </summary>
    public class UwpPlatform : IPlatformServices, ISystemResourcesProvider
    {
        private static readonly BlockingCollection<Action> MainQueue = new BlockingCollection<Action>();
        private static int MainThreadId;

        /// <summary>
        /// Does what Forms.Init does on UWP: the calling thread becomes the main thread, the
        /// platform services and system resources are set, and the app's platform assembly is
        /// loaded so that DependencyService finds its services.
        /// </summary>
        public static void Init()
        {
            MainThreadId = Thread.CurrentThread.ManagedThreadId;
            SynchronizationContext.SetSynchronizationContext(new MainLoopContext());
            Device.PlatformServices = new UwpPlatform();
            Device.SetIdiom(TargetIdiom.Tablet);
            DependencyService.Register<ISystemResourcesProvider, UwpPlatform>();
            Assembly.Load("Melvano.XamarinTablet.UWP");
        }

        /// <summary>
        /// Runs the queued main-thread work until the process ends
        /// </summary>
        public static void RunLoop()
        {
            foreach (var action in MainQueue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                }
            }
        }

        /// <summary>
        /// Marks the element as shown by the platform, as a renderer does when it is created
        /// </summary>
        public static void EnablePlatform(VisualElement element)
        {
            typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(element, true);
        }

        public bool IsInvokeRequired => Thread.CurrentThread.ManagedThreadId != MainThreadId;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.UWP;

        public void BeginInvokeOnMainThread(Action action) => MainQueue.Add(action);

        public Ticker CreateTicker() => new LoopTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size == NamedSize.Default ? 14 : 10 + 2 * (int)size;

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri, cancellationToken);

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void OpenUriAction(Uri uri) => Console.WriteLine("launch: " + uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => BeginInvokeOnMainThread(() =>
            {
                if (!callback())
                {
                    timer.Dispose();
                }
            }), null, interval, interval);
        }

        public void QuitApplication() => Environment.Exit(0);

        /// <summary>
        /// In this stub every view measures 0 by 0, whereas the UWP platform measures the view's
        /// native control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));

        public IResourceDictionary GetSystemResources() => new ResourceDictionary();

        private class MainLoopContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => MainQueue.Add(() => d(state));
        }

        private class LoopTicker : Ticker
        {
            private Timer timer;

            protected override void EnableTimer() => timer = new Timer(_ => MainQueue.Add(() => SendSignals()), null, 0, 16);

            protected override void DisableTimer() => timer?.Dispose();
        }
    }
}
