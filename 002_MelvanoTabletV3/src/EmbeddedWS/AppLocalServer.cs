/*
 * Hosts the app's embedded HTTP server on a fixed loopback address, serving the installed app
 * folder as static files and routing `/api` requests to the Web API controllers.
 * `StartLocalAppServer` fills the shared static paths and then builds and starts a server. Every
 * server built by `CreateWebServer` calls `RestartServer` when it reaches the Stopped state, and
 * that method builds and starts a replacement. The paths are read by the controllers and by the
 * static-file module, so they must be assigned before any server is created.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Melvano.TabletV3.EmbeddedWS.Controllers;
using EmbedIO;
using EmbedIO.Actions;
using EmbedIO.Files;
using EmbedIO.WebApi;
using Xamarin.Forms;

namespace  Melvano.TabletV3.EmbeddedWS
{
    public class AppLocalServer
    {
        /// <summary>
        /// Fixed loopback prefix that every server instance binds to; the same origin also appears
        /// in the CORS list below.
        /// </summary>
        public static string URL
        {
            get
            {
                return "http://127.0.0.1:9696";
            }
        }
        public static string BoundDatabasePath { get; set; }
        public static string BoundFilePath { get; set; }
        public static string BoundAppPath { get; set; }
        public static string DeviceID { get; set; }
        public static string BoundDatabaseName { get; set; }

        /// <summary>
        /// Set to 1 on the first start and incremented on each restart, so it counts servers
        /// started rather than servers running.
        /// </summary>
        public static int NumberOfInstances { get; set; } = 0;

        /// <summary>
        /// Assigns the bound paths first because `CreateWebServer` reads `BoundAppPath` while
        /// building the static folder module. `RunAsync` runs inside a task that nobody awaits, so
        /// this method returns as soon as the task is queued.
        /// </summary>
        public static void StartLocalAppServer()
        {
            BoundDatabasePath = MelvanoApp.Instance.AppDataFilePath;
            BoundFilePath = MelvanoApp.Instance.AppDataFilePath;
            BoundAppPath = MelvanoApp.Instance.AppInstallationPath;
            // Our web server is disposable.
            var server = CreateWebServer(URL);
            Task.Factory.StartNew((async () =>
            {
                System.Diagnostics.Debug.WriteLine("Starting Server");
                NumberOfInstances = 1;
                await server.RunAsync();
            }));
        }
        /// <summary>
        /// Reuses the paths set by `StartLocalAppServer`. The new server registers its own Stopped
        /// handler in `CreateWebServer`, so every later stop triggers another restart. The 800 ms
        /// sleep blocks whichever thread raised the state change.
        /// </summary>
        public static void RestartServer()
        {
           // Our web server is disposable.
            var server = CreateWebServer(URL); 
            Thread.Sleep(800);
            Task.Factory.StartNew((async () =>
            {
                System.Diagnostics.Debug.WriteLine("Restarted Server");
                NumberOfInstances++;
                await server.RunAsync();
                // This runs only after this server's `RunAsync` has returned, not when the server
                // starts listening.
                HybridApp.Instance.webviewReload();
            }));
        }
        // Create and configure our web server.
        public static WebServer CreateWebServer(String localURL)
        {
            // Comma-separated list of allowed origins passed as one string to `WithCors`.
            String validCors = "ms-appx-web://mobileapp-dev.example," +
                "ms-appx-web://mobileapp-xamarin-dev.example," +
                "ms-appx-web://mobileapp-test.example," +
                "ms-appx-web://mobileapp-uat.example," +
                "ms-appx-web://mobileapp-live.example," +
                "http://127.0.0.1:9696,http://localhost:9696," +
                "http://127.0.0.1:9697,http://localhost:9697," +
                "http://127.0.0.1:8100,http://localhost:8100";
            // Modules run in the order they are added, so the `/api` controllers are added before
            // the static folder mounted at `/`, which would otherwise match every path. The `true`
            // argument marks the folder's files as subject to change.
            var server = new WebServer(o => o.WithUrlPrefix(localURL).WithMode(HttpListenerMode.EmbedIO))
                    // First, we will configure our web server by adding Modules.
                    .WithLocalSessionManager()
                    .WithCors(validCors,
                        "Accept, Content-Type, api_key, Authorization, x-requested-with, Total-Count, Total-Pages, Error-Message",
                        "POST, GET, DELETE, PUT, OPTIONS")
                .WithWebApi(
                    "/api",
                    m =>
                    m.WithController<FileController>()
                        .WithController<SQLController>()
                        .WithController<StorageController>()
                        .WithController<DeviceController>()
                        .WithController<HomeController>()
                        .WithController<SystemUserController>()
                        .WithController<PropertyJobController>()
                  )
                    // Here we mount a directory to serve static files.
                    .WithStaticFolder("/", BoundAppPath, true);

            // Handles every state change of this instance; only a transition to Stopped leads to a
            // restart.
            server.StateChanged += (s, e) =>
            {
                System.Diagnostics.Debug.WriteLine(
                    $"WebServer New State - {e.NewState}");
                // Restart Local Web Server
                if (e.NewState == WebServerState.Stopped)
                {
                    RestartServer();
                }
            };
            // Once we've registered our modules and handlers, we just return it.
            return server;
        }
    }
}
