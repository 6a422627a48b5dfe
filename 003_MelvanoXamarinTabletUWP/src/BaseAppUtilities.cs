/*
 * Platform helpers for shared code: shrinking images, setting or clearing the app tile badge
 * count, and showing short toast messages. ResizeImage decodes the bytes, re-encodes them through
 * a transcoding encoder with an optional scale, and returns the new bytes. The badge and toast
 * methods fill in the Windows XML notification templates and pass them to the Windows notification
 * managers. The methods share no state.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Graphics.Imaging;
using Windows.Storage.Streams;
using Windows.UI.Notifications;
using Melvano.TabletV3;
using Windows.Data.Xml.Dom;

[assembly: Xamarin.Forms.Dependency(typeof(Melvano.XamarinTablet.UWP.BaseAppUtilities))]
namespace Melvano.XamarinTablet.UWP
{
   public class BaseAppUtilities : Melvano.TabletV3.IBaseAppUtilities
    {
        public BaseAppUtilities()
        {
        }

        //Implementation of the Android App required function to resize images
        public async Task<byte[]> ResizeImage(byte[] imageData, float maxWidth, float maxHeight)
        {
            using (var sourceStream = new MemoryStream(imageData))
            using (var streamWithContent = sourceStream.AsRandomAccessStream())
            {
                var bitmapDecoder = await BitmapDecoder.CreateAsync(streamWithContent);

                using var ms = new InMemoryRandomAccessStream();
                // A transcoding encoder writes the same format as the decoded image, so the output
                // type matches the input.
                BitmapEncoder encoder = await BitmapEncoder.CreateForTranscodingAsync(ms, bitmapDecoder);

                // Nearest-neighbour sampling is fast but gives blockier results than bilinear or
                // cubic.
                encoder.BitmapTransform.InterpolationMode = BitmapInterpolationMode.NearestNeighbor;
                uint originalWidth = bitmapDecoder.PixelWidth,
                    originalHeight = bitmapDecoder.PixelHeight,
                    longSide = (Math.Max(originalWidth, originalHeight)),
                    shortSide = (Math.Min(originalWidth, originalHeight));

                // Long side over short side, so aspect is at least 1; each branch below multiplies
                // or divides by it depending on orientation.
                float aspect = (float)longSide / shortSide;

                // Landscape case fits both limits: 4000x3000 into 1024x768 gives aspect 1.333,
                // width min(1024, 768*1.333)=1024 and height 1024/1.333=768.
                double width = Math.Min(maxWidth, maxHeight * aspect);
                double height = ((float)width / aspect);

                if (originalWidth < originalHeight)
                {
                    // Portrait case swaps the axes: 3000x4000 into 1024x768 gives height min(768,
                    // 1024*1.333)=768 and width 768/1.333=576.
                    height = Math.Min(maxHeight, maxWidth * aspect);
                    width = ((float)height / aspect);
                }
                else if (originalWidth == originalHeight)
                {
                    // A square image uses the smaller limit for both sides.
                    width = Math.Min(maxWidth, maxHeight);
                    height = width;
                }

                // Images already inside both limits keep their size and are only re-encoded, so
                // nothing is ever enlarged.
                if (bitmapDecoder.PixelHeight > maxHeight || bitmapDecoder.PixelWidth > maxWidth)
                {
                    // The casts drop fractions, so scaled sizes round down.
                    encoder.BitmapTransform.ScaledHeight = (uint)height;
                    encoder.BitmapTransform.ScaledWidth = (uint)width;
                }

                await encoder.FlushAsync();
                // FlushAsync leaves the position after the written data; rewinding lets the read
                // start at the first encoded byte.
                ms.Seek(0);

                var outbytes = new byte[ms.Size];
                // The whole encoded stream is read in one call into a buffer sized from ms.Size.
                await ms.ReadAsync(outbytes.AsBuffer(), (uint)ms.Size, InputStreamOptions.None);

                return outbytes;
            }
        }

        //Implementation of the Android App required function to Clear device notification
        //Clear All Tablet notifications function
        public void ClearAppUINotificationNumber()
        {
            try
            {
                var badgeUpdater = BadgeUpdateManager.CreateBadgeUpdaterForApplication();
                // Clearing removes the number from the app tile; any error is only written to
                // debug output.
                badgeUpdater.Clear();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
        }

        //Implementation of the Android App required function to set badge
        // example SetAppUINotificationNumber(35);
        public void SetAppUINotificationNumber(int num)
        {
            XmlDocument badgeXml = BadgeUpdateManager.GetTemplateContent(BadgeTemplateType.BadgeNumber);
            XmlElement badgeElement = badgeXml.SelectSingleNode("/badge") as XmlElement;
            // The number template has one badge element whose value attribute holds the count
            // shown on the tile.
            badgeElement.SetAttribute("value", num.ToString());

            BadgeNotification badge = new BadgeNotification(badgeXml);
            BadgeUpdater badgeUpdater = BadgeUpdateManager.CreateBadgeUpdaterForApplication();
            badgeUpdater.Update(badge);
        }

        //Implementation of the Android App required function to display notification message
        public void ToastNotification(string message)
        {
            ToastTemplateType toastTemplate = ToastTemplateType.ToastImageAndText01;
            XmlDocument toastXml = ToastNotificationManager.GetTemplateContent(toastTemplate);

            //Set Xml content element
            XmlNodeList toastTextElements = toastXml.GetElementsByTagName("text");
            // ToastImageAndText01 has one text element, which receives the message; its image
            // element is not set.
            toastTextElements[0].AppendChild(toastXml.CreateTextNode(message));

            IXmlNode toastNode = toastXml.SelectSingleNode("/toast");
            (toastNode as XmlElement).SetAttribute("duration", "short");

            //Set Notification arguments
            String launchArgs = "#/MainPage.xaml?param1=12345";

            XmlElement toastActions = (XmlElement)toastXml.SelectSingleNode("/toast");
            // The launch string is passed back to the app when the user activates the toast.
            toastActions.SetAttribute("launch", launchArgs);

            //Set toast Notification
            ToastNotification toast = new ToastNotification(toastXml);
            // Each call shows a new toast; earlier ones are not removed.
            ToastNotificationManager.CreateToastNotifier().Show(toast);
        }
    }
}
