/*
 * Hosts the web UI in a HybridWebView and links it to native code. The constructor sets up the
 * layout, gives the embedded local server its device ID and paths, starts it, and points the web
 * view at index.html. It also registers ReceiveDataFromWebView as the page's message callback,
 * publishes the page as the static Instance, and starts a retry timer. Messages from the page
 * arrive as JSON, are moved to the main thread, turned into a NativeRequest and handled according
 * to its Method. Replies go back by running script: ReceivedNativeData for requests,
 * _prm_Camera_Resolve for photos, and AppContext/AppHelper functions for status updates.
 */
using Melvano.TabletV3.Controls;
using Melvano.TabletV3.EmbeddedWS;
using Melvano.TabletV3.Models;
using Melvano.TabletV3.Shared;
using Melvano.TabletV3.Utilities;
using Melvano.TabletV3.Version;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Melvano.TabletV3
{
    [DesignTimeVisible(false)]
    public partial class HybridApp : ContentPage
    {
        /// <summary>
        /// Assigned at the end of the constructor; the UI* helpers below call through it, so they
        /// need a constructed page.
        /// </summary>
        public static HybridApp Instance;
        public readonly string Environment = "DEV";
        /// <summary>
        /// When false, the address bar stays hidden and the web view is pulled up by 11 units.
        /// AddressBar.Text is still updated on every navigation because the reload timer reads it.
        /// </summary>
        public readonly bool HasAddressBar = false;

        IBaseAppIntegration appSource = null;
        DatabaseManager dbSource = null;

        public HybridApp()
        {
            InitializeComponent();

            dbSource = new DatabaseManager();

            appSource = DependencyService.Get<IBaseAppIntegration>();

            //Toggle Web View Address Bar
            if (HasAddressBar)
            {
                AddressBar.IsVisible = true;
            }
            else
            {
                mainWebView.Margin = new Thickness(0, -11, 0, 0);
            }
            if (Device.RuntimePlatform == Device.iOS)
            {
                MainGrid.Padding = new Thickness(0, 25, 0, 0);
                mainWebView.BackgroundColor = Color.FromHex("#00FFFFFF");
            }

            // Created before MelvanoApp.Instance is read in the server setup below.
            MelvanoApp appInstance = new MelvanoApp();
            // A server start failure is caught here, so the constructor still finishes and the web
            // view is still pointed at the server URL.
            string addressLocalServerError = "";
            //Start Local App Server
            try
            {
                // These values must be set before StartLocalAppServer; the database and file paths
                // both come from AppDataFilePath.
                AppLocalServer.DeviceID = DependencyService.Get<IDeviceInfo>().UUID();
                AppLocalServer.BoundAppPath = MelvanoApp.Instance.AppInstallationPath;
                AppLocalServer.BoundDatabasePath = MelvanoApp.Instance.AppDataFilePath;
                AppLocalServer.BoundFilePath = MelvanoApp.Instance.AppDataFilePath;
                AppLocalServer.StartLocalAppServer();
            }
            catch (Exception ex)
            {
                addressLocalServerError = ex.Message + " " + ex.StackTrace;

                Debug.WriteLine(ex.Message + " " + ex.StackTrace);
            }

            // UWP loads index.html straight from the base URL; other platforms load it through the
            // local server.
            if (Device.RuntimePlatform == Device.UWP)
            {
                mainWebView.Source = DependencyService.Get<IBaseUrl>().Get() + "index.html";
            }
            else // render pages from webserver instead of direct file-access
            {
                string url = DependencyService.Get<IBaseUrl>().Get() + "index.html";
                
                // This check only writes to debug output; the source is set either way.
                if (File.Exists(url))
                { 
                    Debug.Write("iOS Resource Exist!");
                }
                else
                {
                    Debug.Write("iOS Resource Not Exist!");
                }

                mainWebView.Source = AppLocalServer.URL + "/index.html";
            }

            // From here on, every message the page posts goes through ReceiveDataFromWebView.
            mainWebView.RegisterAction(ReceiveDataFromWebView);

            Instance = this;

           // Runs every 2 seconds until webviewNavigated has recorded a URL containing index.html.
           // For example, on the first tick Text is null, so the timer continues; once Text is
           // ".../index.html", the tick returns false and the timer stops. webviewReload only acts
           // on iOS, so on other platforms the timer just polls.
           Device.StartTimer(TimeSpan.FromSeconds(2),            () =>
            {
                bool IsTimerContinue = false;

                if(AddressBar.Text == null)
                {
                    IsTimerContinue = true;
                }
                else
                {
                    if(!AddressBar.Text.Contains("index.html"))
                    {
                        IsTimerContinue = true;
                    }
                }

                webviewReload();

                return IsTimerContinue;
            });
         
        }


        /// <summary>
        /// Uses the same test as the timer, so on iOS the page is reloaded and pointed back at
        /// index.html until that page has actually loaded.
        /// </summary>
        public void webviewReload()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                if (AddressBar.Text == null)
                {
                    Debug.WriteLine(mainWebView.Source);
                    mainWebView.Reload();
                    mainWebView.Source = Melvano.TabletV3.EmbeddedWS.AppLocalServer.URL + "/index.html";
                }
                else
                {
                    if (!AddressBar.Text.Contains("index.html"))
                    {
                        Debug.WriteLine(mainWebView.Source);
                        mainWebView.Reload();
                        mainWebView.Source = Melvano.TabletV3.EmbeddedWS.AppLocalServer.URL + "/index.html";
                    }
                }
            }
        }

        void webviewNavigating(object sender, WebNavigatingEventArgs e)
        {
        }

        /// <summary>
        /// The stored URL is what the reload timer and webviewReload test against. Outside iOS the
        /// loading pane is removed on the first navigation; on iOS this waits for the
        /// AppStartUpSent message.
        /// </summary>
        void webviewNavigated(object sender, WebNavigatedEventArgs e)
        {
            AddressBar.Text = e.Url;
              if (Device.RuntimePlatform != Device.iOS)
            {
                loadingBar.IsRunning = false;
                loadingBar.IsVisible = false;
                loadingPane.IsVisible = false;
                MainGrid.BackgroundColor = Color.White;
            }

        }

        /// <summary>
        /// The JSON is placed inside a single-quoted call to ReceivedNativeData in the page.
        /// Because the method is async void, callers continue without waiting for the script to
        /// finish.
        /// </summary>
        public async void SendDataToWebView(NativeResponse response)
        {
            if (response != null)
            {
                var strData = ObjectMapper.ObjectToJson<NativeResponse>(response);
                // Make the native call
                string jsonData = "ReceivedNativeData('" + EscapeScriptString(strData) + "');";
                var result = await mainWebView.EvaluateJavaScriptAsync(jsonData);
            }
        }

        // Returns result from script
        public async Task<string> ExecuteJavaScript(string ScriptLine)
        {
            // Returns whatever string the web view reports as the script's result.
            var result = await mainWebView.EvaluateJavaScriptAsync(ScriptLine);
            return result;
        }

        // Script only, doesn't return anything
        public void ExecuteScript(string ScriptLine)
        {
            mainWebView.Eval(ScriptLine);
        }

        /// <summary>
        /// The callback may run on a non-UI thread; the handlers touch views, so the work is posted
        /// to the main thread. The returned task is not awaited, so this method returns at once.
        /// </summary>
        void ReceiveDataFromWebView(string data)
        {
            Device.InvokeOnMainThreadAsync(() =>
            {
                ProcessDataFromWebView(data);
            });
        }

        void ProcessDataFromWebView(string data)
        {
            System.Diagnostics.Debug.WriteLine("ProcessDataFromWebView:");
            System.Diagnostics.Debug.WriteLine(data);
            // A blank Method does nothing, and because the switch has no default, unknown methods
            // are also ignored.
            NativeRequest requestData = ObjectMapper.JsonToObject<NativeRequest>(data);
            if (!string.IsNullOrWhiteSpace(requestData.Method))
            {
                switch (requestData.Method)
                {
                    // Collects device details, passes them to MelvanoApp, logs them, shows the
                    // web view and replies with AppStartUpReceived. AppVersion is the version of
                    // the assembly that contains AppLocalServer, and URLPath points at the
                    // server's /api/Storage/ route.
                    case "AppStartUpSent":
                        {
                            //create AppStartUp object
                            AppStartUp appStartUpData = new AppStartUp();
                            appStartUpData.DeviceID = DependencyService.Get<IDeviceInfo>().UUID();
                            appStartUpData.Platform = Device.RuntimePlatform;
                            appStartUpData.AppVersion = typeof(AppLocalServer).GetTypeInfo().Assembly.GetName().Version.ToString();
                            appStartUpData.InstallationPath = MelvanoApp.Instance.AppInstallationPath;
                            appStartUpData.DatabasePath = MelvanoApp.Instance.AppDataFilePath;
                            appStartUpData.StoragePath = MelvanoApp.Instance.AppDataFilePath;
                            appStartUpData.URLPath = AppLocalServer.URL + "/api/Storage/";
                            //set the response
                            NativeResponse response = new NativeResponse();
                            response.Method = "AppStartUpReceived";
                            response.Body = appStartUpData;
                            //Go back to Native App Interface
                            MelvanoApp.Instance.LoadStartUpData(appStartUpData);
                            //Log Startup data to device storage
                            Logger logger = new Logger("Device", MelvanoApp.Instance.Device.StoragePath);
                            // Runs after LoadStartUpData, so the logged device JSON reflects
                            // whatever that call stored.
                            logger.WriteChunk(MelvanoApp.Instance.Device.ToJSON());

                            // On iOS the loading pane is hidden here instead of in
                            // webviewNavigated.
                            if (Device.RuntimePlatform == Device.iOS)
                            {
                                loadingBar.IsRunning = false;
                                loadingBar.IsVisible = false;
                                loadingPane.IsVisible = false;
                                MainGrid.BackgroundColor = Color.White;
                            }
                            // On every platform the web view stays hidden until this startup
                            // message arrives.
                            mainWebView.IsVisible = true;
                            SendDataToWebView(response);
                            break;

                        }
                    case "Synchronize":
                        {
                            //NativeRequest.Parameter is COMPLEX object, so first convert to dictionary, then object
                            SyncRequest syncData = ObjectMapper.DictionaryToObject<SyncRequest>(ObjectMapper.ObjectToDictionary(requestData.Parameter));
                            // For example, CompanyCode "C1" and UserID 7 give
                            // "Melvano_User_C1_7.db". SyncPrepare is called before SyncStart,
                            // both on the main thread.
                            string dbFilename = string.Format("Melvano_User_{0}_{1}.db", syncData.CompanyCode, syncData.UserID);
                            var sync = new SyncSource(dbFilename, syncData.UserID, syncData.CompanyCode);
                            sync.SyncPrepare();
                            sync.SyncStart();
                            break;
                        }
                    // AccessCamera is async void, so this returns at once and the photo result
                    // reaches the page later through script.
                    case "OpenCamera":
                        {
                            //we need to call the camera here
                            AccessCamera();
                            break;
                        }
                    case "LaunchFile":
                        {
                            //NativeRequest.Parameter is OBJECT, so first convert to dictionary, then object
                            FileDataRequest fileData = ObjectMapper.DictionaryToObject<FileDataRequest>(ObjectMapper.ObjectToDictionary(requestData.Parameter));
                            LaunchFile(fileData.FilePath);
                            break;
                        }
                    // Handled the same way as LaunchFile.
                    case "LaunchFile_iOS":
                        {
                            //NativeRequest.Parameter is OBJECT, so first convert to dictionary, then object
                            FileDataRequest fileData = ObjectMapper.DictionaryToObject<FileDataRequest>(ObjectMapper.ObjectToDictionary(requestData.Parameter));
                            LaunchFile(fileData.FilePath);
                            break;
                        }

                    case "CloseApp":
                        {
                            appSource.CloseApp();
                            break;
                        }
                    // The raw Parameter object is passed on without being converted.
                    case "LaunchScribe":
                        {
                            appSource.CallScribe(requestData.Parameter);
                            break;
                        }
                    case "CheckForUpdates":
                        {
                            UpdateChecker.PromptUpdate(this);
                            break;
                        }
                }
            }

        }

        public async void LaunchFile(string filePath)
        {
            try
            {
                if (Device.RuntimePlatform == Device.UWP)
                {
                    //convert path
                    filePath = filePath.Replace("/", "\\");
                }
                //reference the path and open it with its native reader
                if (filePath.StartsWith("itms-services://"))
                {
                    appSource.OpenURL(filePath);
                }
                else
                {
                    await Launcher.OpenAsync(
                       new OpenFileRequest()
                       {
                           File = new ReadOnlyFile(filePath)
                       }
                   );
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Launch File Error: " + ex.Message + " \n " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Resolves the page's camera call with the photo path, or with an empty string when
        /// TakePhoto returns null.
        /// </summary>
        public async void AccessCamera()
        {
            DeviceFeaturesHelper deviceFeaturesHelper = new DeviceFeaturesHelper();
            // Take photo and store it.
            var photoPath = await deviceFeaturesHelper.TakePhoto(this);

            // Make the native call
            if (photoPath != null)
            {
                ExecuteScript($@"_prm_Camera_Resolve('{EscapeScriptString(photoPath)}')");
            }
            else
            {
                ExecuteScript($@"_prm_Camera_Resolve('')");
            }
        }

        // Escapes a value for use inside a single-quoted script string
        static string EscapeScriptString(string value)
        {
            if (value == null)
            {
                return null;
            }
            // Backslashes are doubled first so the backslashes added for quotes and line breaks
            // are not doubled again. For example, it's becomes it\'s and a\b becomes a\\b. A null
            // value stays null, and concatenating null gives an empty '' argument.
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        //----------------------------------------------
        // Native UI Handlers
        //----------------------------------------------
        public void UIBusy(bool busy)
        {
            // Each UI helper posts to the main thread and calls through HybridApp.Instance, so it
            // can be called from background work such as sync.
            Device.BeginInvokeOnMainThread(() =>
            {
                HybridApp.Instance.ExecuteScript($@"AppContext.inprogress({busy});");
            });
        }

        public void UISuccessNotify(string Message)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // The message is escaped so that quotes or line breaks in it cannot end the
                // single-quoted script string early.
                HybridApp.Instance.ExecuteScript($@"AppContext.AppSuccessStatusIndicator('" + EscapeScriptString(Message) + "');");
            });
        }

        public void UIProgressNotify(string Message)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                HybridApp.Instance.ExecuteScript($@"AppContext.AppProgressStatusIndicator('" + EscapeScriptString(Message) + "');");
            });
        }

        public void UIErrorNotify(string Message)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                HybridApp.Instance.ExecuteScript($@"AppContext.AppErrorStatusIndicator('" + EscapeScriptString(Message) + "');");
            });
        }

        public void UISyncProgress(ProfileSyncStatus syncStatus)
        {
            string status = syncStatus.ToJSON();
            Device.BeginInvokeOnMainThread(() =>
            {
                // The status is serialized to JSON and passed directly as an object argument, not
                // as a string.
                HybridApp.Instance.ExecuteScript($@"AppHelper.DisplayProgress(" + status + ");");
            });
        }
    }
}
