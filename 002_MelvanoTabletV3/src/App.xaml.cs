/*
 * Starts the app and handles deep links from a third-party tool. The constructor sets up the media
 * plugin, records this instance as the singleton, starts an empty database-connection map and
 * shows the hybrid page. Later status messages all go through that page's instance. A link whose
 * host ends in "app" and has a long enough query goes to ProcessQueryData. That method takes the
 * text after "result=", decodes it and reads it as a JSON dictionary. If a job code is stored in
 * deeplink.txt and a preview image is present, it writes the JSON, the preview text and the
 * decoded JPEG to a folder for that code under Temp.
 */
using Microsoft.EntityFrameworkCore;
using Plugin.Media;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Melvano.TabletV3.Utilities;
using System.IO;
using Xamarin.Essentials;
using Melvano.TabletV3.Shared;

namespace Melvano.TabletV3
{ 
    public partial class App : Application
    {
        public static App Instance;
        public App()
        {
            InitializeComponent();
            CrossMedia.Current.Initialize();

            Instance = this;

            // Each construction assigns a new, empty map of open connections.
            MemoryStorage.OpenDatabases = new Dictionary<string, SQLite.SQLiteConnection>();
            MainPage = new HybridApp();
        }

        protected override void OnStart()
        {

        }

        protected override void OnSleep()
        {

        }

        protected override void OnResume()
        {

        }

        protected override void OnAppLinkRequestReceived(Uri uri)
        {
            System.Diagnostics.Debug.WriteLine("Being access!!! URL: " + uri.AbsoluteUri);
            HybridApp.Instance.UIProgressNotify("Receiving Data from ThirdParty...");
            if (uri.Host.EndsWith("app", StringComparison.OrdinalIgnoreCase))
            {
                // Uri.Query keeps its leading "?", so a length over three needs at least three
                // characters after it.
                if (uri.Query != null && uri.Query.Length > 3)
                {
                    string action = uri.Query;
                    ProcessQueryData(action);

                   
                }
                else
                {
                    HybridApp.Instance.UIErrorNotify("Invalid Format.");
                }
            } else
            {
                HybridApp.Instance.UIErrorNotify("Invalid Format.");
            }
        }

        /// <summary>
        /// OnAppLinkRequestReceived is protected, so platform code forwards links through this
        /// public method.
        /// </summary>
        public void UwpIOSOnAppLinkRequestReceived(Uri uri) {
            this.OnAppLinkRequestReceived(uri);
        }

        public void ProcessQueryData(string action)
        {
            string[] commands = Helper.SplitByString(action, "result=");
            // The split must give exactly two pieces, so the payload is whatever follows the one
            // "result=" marker.
            if (action.Contains("result=")  && commands.Length == 2)
            {
                string data = commands[1];
                try
                {
                    string param = Helper.FromBase64String(data);
                    var sketchData = ObjectMapper.JsonToObject<Dictionary<string, object>>(param);

                    string mrsCode = "";
                    string targetPath = FileSystem.AppDataDirectory + "/deeplink.txt";
                    // Without this file the code stays empty, nothing is saved, and the message
                    // below says so.
                    if (File.Exists(targetPath))
                    {
                        mrsCode = File.ReadAllText(targetPath);
                    }

                    bool isWritten = false;
                    if (mrsCode.Length > 0
                        && sketchData.ContainsKey("Preview Images"))
                    {
                        string rootPath = FileSystem.AppDataDirectory + $"/Temp";
                        string sketchPath = rootPath + $"/" + mrsCode;

                        if (!Directory.Exists(sketchPath))
                            Directory.CreateDirectory(sketchPath);
                        File.WriteAllText(sketchPath + $"/SketchData.json", param);
                        File.WriteAllText(sketchPath + $"/" + mrsCode + ".txt", sketchData["Preview Images"].ToString());
                        // A malformed preview string throws here after the JSON and text files are
                        // already written.
                        byte[] imgBytes = Convert.FromBase64String(sketchData["Preview Images"].ToString());
                        File.WriteAllBytes(sketchPath + $"/" + mrsCode + "2D.jpg", imgBytes);

                        isWritten = File.Exists(sketchPath + $"/" + mrsCode + "2D.jpg");
                    }

                    // The message shows whether the sketch files were written.
                    HybridApp.Instance.UISuccessNotify("Base64 Data Received! <br>Sketch: " + isWritten.ToString());
                }
                catch (Exception ex)
                {
                    // Failures in decoding, JSON parsing or file writing all end in this same
                    // message.
                    HybridApp.Instance.UIErrorNotify("Invalid Format.");
                }
            }
            else
            {
                HybridApp.Instance.UIErrorNotify("Invalid Format.");
            }
        }
    }
}
