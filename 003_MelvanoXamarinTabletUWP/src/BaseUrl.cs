/*
 * Supplies the web content root in the package's www folder, as an ms-appx-web URI or as a
 * file-system path.
 */
[assembly: Xamarin.Forms.Dependency(typeof(Melvano.XamarinTablet.UWP.BaseUrl))]
namespace Melvano.XamarinTablet.UWP
{
    public class BaseUrl : Melvano.TabletV3.IBaseUrl
    {
        public string Get()
        {
            return "ms-appx-web:///www/";
        }

        public string GetAbsolute()
        {
            return Windows.ApplicationModel.Package.Current.InstalledLocation.Path + "/www/";
        }
    }
}
