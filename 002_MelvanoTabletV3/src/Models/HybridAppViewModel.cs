/*
 * Holds a single IsBusy flag; setting it raises no change notification.
 */
using Xamarin.Forms;

namespace Melvano.TabletV3.Models
{
    public class HybridAppViewModel
    {
        public bool IsBusy { get; set; }
    }
}
