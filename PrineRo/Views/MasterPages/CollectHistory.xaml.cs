/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.MasterPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CollectHistory : ContentPage
    {
        public CollectHistory()
        {
            // Builds the controls declared in the XAML; named elements are unset before this call.
            InitializeComponent();
        }
    }
}
