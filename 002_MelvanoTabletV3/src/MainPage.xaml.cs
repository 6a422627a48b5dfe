/*
 * Builds the starter welcome page from the layout declared in its XAML.
 */
using Xamarin.Forms;

namespace Melvano.TabletV3
{
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
