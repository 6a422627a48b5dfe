/*
 * Asks the user on the given page whether to install a new version and passes the answer to the
 * web layer through a resolve script, or the error message through a reject script if anything
 * throws.
 */
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Melvano.TabletV3.Version
{
    public class UpdateChecker
    {

        public static async void PromptUpdate(ContentPage src) 
        {
            try
            {
                var utils = DependencyService.Get<IBaseAppUtilities>();
                utils.ToastNotification("There is new Version Update, Would you like to get the update?");

                var answer = await src.DisplayAlert("An Update is available", "There is new Version Update, Would you like to get the update?", "Yes", "No");
                // ToLower turns the boolean's True or False into true or false, so Yes gives
                // _prm_CheckForUpdates_Resolve(true).
                HybridApp.Instance.ExecuteScript("_prm_CheckForUpdates_Resolve(" + answer.ToString().ToLower() + ")");
            }
            catch(System.Exception ex)
            {
                // Serializing the message wraps it in quotes and escapes it, so it reaches the
                // script as one string argument.
                HybridApp.Instance.ExecuteScript("_prm_CheckForUpdates_Reject(" + JsonConvert.SerializeObject(ex.Message) + ")");
            }
        }

    }
}
