/*
 * Shows an About page labelled with the app version from a platform service, and turns the back
 * button into a reset to a new main page instead of a pop.
 */
using PrineRo.Interface;
using PrineRo.Views.MasterViews;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.MasterPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutUs : ContentPage
    {
        public AboutUs()
        {
            InitializeComponent();
            string appVersion = DependencyService.Get<IClService>().GetAppVersion();
            versionlabel.Text = $"V " + appVersion;
        }

        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
            App.current.MainPage = new NavigationPage(new MasterMainPage());
            // Returning true marks the back press as handled, so no default back navigation runs
            // after the main page has been replaced.
            return true;
        }
    }
}
