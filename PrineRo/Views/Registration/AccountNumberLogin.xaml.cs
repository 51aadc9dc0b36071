/*
 * Handles the submit button of an account-number login page: a false result from the session check
 * sends the user back to a fresh login screen, otherwise a missing network connection shows an
 * alert.
 */
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using Plugin.Connectivity;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountNumberLogin : ContentPage 
    {
        public AccountNumberLogin()
        {
            InitializeComponent();
            btnsubmit.Clicked += Btnsubmit_Clicked;
        }

        private async void Btnsubmit_Clicked(object sender, EventArgs e)
        {
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                // Replacing MainPage rather than pushing a page discards the current navigation
                // stack, so Back cannot return here.
                Application.Current.MainPage = new NavigationPage(new NewLogin());
            }
            else
            {
                if (!CrossConnectivity.Current.IsConnected)
                {
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                }
            }
        }
    }
}
