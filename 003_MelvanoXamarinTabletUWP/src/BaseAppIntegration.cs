/*
 * Registered with the Xamarin.Forms DependencyService so shared code can reach UWP-only actions:
 * launching the package's full-trust process, opening a PDF in its default app, and exiting the
 * app. Each method works on its own and keeps no state.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Windows.ApplicationModel;
using Windows.Storage;
using Windows.System;

[assembly: Xamarin.Forms.Dependency(typeof(Melvano.XamarinTablet.UWP.BaseAppIntegration))]
namespace Melvano.XamarinTablet.UWP
{
    public class BaseAppIntegration : Melvano.TabletV3.IBaseAppIntegration
    {
        public BaseAppIntegration()
        {
        }

        //Implementation of the Android App required function to call scribe
        public async Task<string> CallScribe(Object prm)
        {
            String response = "";

            try
            {

                // Starts the full-trust process declared in the app package.
                await Windows.ApplicationModel.FullTrustProcessLauncher.LaunchFullTrustProcessForCurrentAppAsync();
                response = "SUCCESS";

            }
            catch (Exception ex)
            {
                // Failures come back as text rather than being thrown, so callers must compare the
                // result with "SUCCESS".
                response = ex.Message + " " + ex.StackTrace;
            }

            return response;
        }

        //Implementation of the Android App required function to open PDF
        public async Task<bool> OpenPDF()
        {
            bool status = true;
            String path = ApplicationData.Current.LocalFolder.Path + "/Profiles/PPRO_9/Attachments/PropertyJob/67/251.pdf";
            // GetFileFromPathAsync needs a Windows path, so forward slashes are turned into
            // backslashes.
            StorageFile localStorageFile = await Windows.Storage.StorageFile.GetFileFromPathAsync(path.Replace("/", @"\"));

            // True when the file was handed to its associated app.
            status = await Windows.System.Launcher.LaunchFileAsync(localStorageFile);

            return status;
        }

        //Implementation of the Android App required function to close app
        public void CloseApp()
        {
            Windows.UI.Xaml.Application.Current.Exit();
        }

        public void OpenURL(string Address)
        {
        }
    }
}
