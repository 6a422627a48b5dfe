// Stand-in for the UWP app head: starts the tablet app, plays the web view renderer on standard
// input and output, and is the app service provider for the full-trust process.
using System;
using System.IO;
using Melvano.TabletV3;
using Melvano.TabletV3.Controls;
using Newtonsoft.Json;
using Windows.ApplicationModel.AppService;
using Windows.Foundation.Collections;
using Windows.Storage;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace UwpHost
{
    public class Program : Windows.UI.Xaml.Application
    {
        private static HybridWebView WebView;
        private static AlertArguments OpenAlert;

        public static void Main()
        {
            UwpPlatform.Init();
            new Program();
            MessagingCenter.Subscribe<Page, AlertArguments>(Current, Page.AlertSignalName, (page, alert) =>
            {
                OpenAlert = alert;
                Console.WriteLine($"alert: {alert.Title}: {alert.Message} [{alert.Accept}/{alert.Cancel}]");
            });
            Device.BeginInvokeOnMainThread(() =>
            {
                var app = new App();
                UwpPlatform.EnablePlatform(app.MainPage);
                Attach(app.MainPage);
                app.MainPage.SendAppearing();
                new System.Threading.Thread(ReadInput) { IsBackground = true }.Start();
            });
            UwpPlatform.RunLoop();
        }

        /// <summary>
        /// Each line is a message posted by the page, an app link, or the answer to an open alert
        /// </summary>
        private static void ReadInput()
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (OpenAlert != null)
                {
                    var alert = OpenAlert;
                    OpenAlert = null;
                    alert.SetResult(line.Equals("yes", StringComparison.OrdinalIgnoreCase));
                }
                else if (line.StartsWith("{"))
                {
                    WebView.InvokeAction(line);
                }
                else if (line.Contains("://") && Uri.TryCreate(line, UriKind.Absolute, out Uri uri))
                {
                    Device.BeginInvokeOnMainThread(() => App.Instance.UwpIOSOnAppLinkRequestReceived(uri));
                }
            }
        }

        /// <summary>
        /// Finds the page's web view, as its renderer would be created for it
        /// </summary>
        private static void Attach(Element element)
        {
            if (element is HybridWebView webView)
            {
                WebView = webView;
                webView.EvalRequested += (s, e) => Console.WriteLine("script: " + e.Script);
                webView.EvaluateJavaScriptRequested += script =>
                {
                    Console.WriteLine("script: " + script);
                    return System.Threading.Tasks.Task.FromResult<string>(null);
                };
                webView.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == Xamarin.Forms.WebView.SourceProperty.PropertyName)
                    {
                        Navigate(webView);
                    }
                };
                Navigate(webView);
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                Attach(child);
            }
        }

        private static void Navigate(HybridWebView webView)
        {
            if (webView.Source is UrlWebViewSource source)
            {
                Console.WriteLine("navigate: " + source.Url);
                webView.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, source.Url, WebNavigationResult.Success));
            }
        }

        /// <summary>
        /// The full-trust process has connected to "CommunicationService": send it the request
        /// that the app left in params.txt and print its reply (a failure, such as no params.txt yet,
        /// is printed on standard error and the app goes on)
        /// </summary>
        protected override async void OnBackgroundActivated(AppServiceConnection connection)
        {
            try
            {
                var message = new ValueSet();
                message.Add("request", File.ReadAllText(ApplicationData.Current.LocalFolder.Path + "/params.txt"));
                var response = await connection.SendMessageAsync(message);
                Console.WriteLine("reply: " + JsonConvert.SerializeObject(response.Message));
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
            }
        }
    }
}
