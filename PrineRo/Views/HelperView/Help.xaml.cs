/*
 * Xamarin.Forms page code-behind whose constructor just loads the page's compiled XAML layout.
 */
using PrineRo.Views.HelperView;
using Newtonsoft.Json;
using Plugin.SecureStorage;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.HelperView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Help : ContentPage
    {
        public Help()
        {
            // Creates the controls declared in the XAML; without it the page stays empty.
            InitializeComponent();
        }
    }
}
