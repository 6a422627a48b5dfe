/*
 * A contract for an async ResizeImage over bytes within a maximum width and height, plus
 * ToastNotification.
 */
using System.Threading.Tasks;

namespace Melvano.TabletV3
{
    public interface IBaseAppUtilities
    {
        Task<byte[]> ResizeImage(byte[] imageData, float maxWidth, float maxHeight);
        void ToastNotification(string message);
    }
}
