using System;
using System.Threading.Tasks;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Forms;

namespace Melvano.TabletV3.Utilities
{
    public class DeviceFeaturesHelper
    {
        /// <summary>
        /// Takes a photo with the device camera and returns the path it is stored at, or null with
        /// an alert on the page where there is no camera
        /// </summary>
        public async Task<string> TakePhoto(Page page)
        {
            await CrossMedia.Current.Initialize();

            if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
            {
                await page.DisplayAlert("No Camera", "No camera available.", "OK");
                return null;
            }

            using (var photo = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
            {
                Directory = "Camera",
                Name = DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".jpg"
            }))
            {
                return photo?.Path;
            }
        }
    }
}
