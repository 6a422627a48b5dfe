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
