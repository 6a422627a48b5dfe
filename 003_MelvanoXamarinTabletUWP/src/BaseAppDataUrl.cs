/*
 * Gives shared code, through DependencyService, the ms-appdata URI root for this app's data.
 */
[assembly: Xamarin.Forms.Dependency(typeof(Melvano.XamarinTablet.UWP.BaseAppDataUrl))]
namespace Melvano.XamarinTablet.UWP
{
   public class BaseAppDataUrl : Melvano.TabletV3.IBaseAppDataUrl
    {
      public string Get()
      {
          return "ms-appdata:///";
      }
    }

}
