/*
 * Code-behind that only loads the markup of a page showing one centered welcome label.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melvano.TabletV3.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestControlRoom : ContentPage
    {
        public TestControlRoom()
        {
            InitializeComponent();
        }
    }
}
