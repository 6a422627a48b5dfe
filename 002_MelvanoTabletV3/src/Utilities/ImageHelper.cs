namespace Melvano.TabletV3.Utilities
{
    public class ImageHelper
    {
        /// <summary>
        /// Placeholder for image resizing; currently returns no data
        /// </summary>
        /// <returns>Always null</returns>
        public static byte[] ResizeImage()
        {
            return null;
        }
    }
}
