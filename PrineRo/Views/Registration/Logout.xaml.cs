/*
 * Page without a navigation bar: its button swaps the app's root page for a fresh navigation stack
 * starting at NewLogin, and a hardware back press closes the app through a platform service.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PrineRo.Interface;
namespace PrineRo.Views.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Logout : ContentPage
    {
        public Logout()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            btn.Clicked += Btn_Clicked;
        }

        private void Btn_Clicked(object sender, EventArgs e)
        {
            btn.IsEnabled = false;
            App.current.MainPage = new NavigationPage(new NewLogin());
            btn.IsEnabled = true;
        }
        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
            DependencyService.Get<IPlatFormHelper>().CloseApp();
            // Returning true marks the back press as handled.
            return true;
        }
    }
}
