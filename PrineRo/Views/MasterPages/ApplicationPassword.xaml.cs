/*
 * Drives a password change form from its button's click handler. The handler first checks the
 * session and, if that check fails, replaces the app root with the login page. It then checks
 * connectivity and validates the three entry fields in a fixed order, stopping at the first
 * failure. After that, a UpiResponse's msgId picks which dialog is shown before returning to the
 * master main page.
 */
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.ViewModel;
using Newtonsoft.Json;
using Plugin.Connectivity;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.MasterPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApplicationPassword : ContentPage
    {
        private DBAccountDetails _bdModel;
        private DataServices service;
        public ApplicationPassword()
        {
            InitializeComponent();
            // The handler is attached here in code, so every tap reruns the full session, network
            // and validation sequence.
            chngPass.Clicked += ChngPass_Clicked;
            service = new DataServices(new RestClient());
            _bdModel = new DBAccountDetails();
        }

        private async void ChngPass_Clicked(object sender, EventArgs e)
        {
            // Replacing MainPage rather than pushing a page discards the whole navigation stack,
            // so the user cannot go back into this form.
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                App.Current.MainPage = new NavigationPage(new NewLogin());
                return;
            }
            if (CrossConnectivity.Current.IsConnected)
            {

                // Each failing check sets FinIsValid to true together with FinErrorText on the
                // offending field, then returns. Only one error appears per tap.
                if (string.IsNullOrEmpty(curPass.FinEntryText))
                {
                    curPass.FinIsValid = true;
                    curPass.FinErrorText = "Please enter Current password";
                    return;
                }

                if (string.IsNullOrEmpty(newPass.FinEntryText))
                {
                    newPass.FinIsValid = true;
                    newPass.FinErrorText = "Please enter New password";
                    return;
                }

                // Equals here is ordinal and case-sensitive, so "Abc" and "abc" pass this check as
                // different passwords.
                if (newPass.FinEntryText.Equals(curPass.FinEntryText))
                {
                    newPass.FinIsValid = true;
                    newPass.FinErrorText = "New password and Current Password can not be same";
                    return;
                }

                if (string.IsNullOrEmpty(conPass.FinEntryText))
                {
                    conPass.FinIsValid = true;
                    conPass.FinErrorText = "Please enter Confirm password";
                    return;
                }

                if (!conPass.FinEntryText.Equals(newPass.FinEntryText))
                {
                    conPass.FinIsValid = true;
                    conPass.FinErrorText = "New password and Confirm password do not match";
                    return;
                }

                var change = JsonConvert.DeserializeObject<UpiResponse>(null);

                // For msgId "0", DisplayAlert returns true only for the accept button, so
                // navigation happens only when the user picks OK.
                if (change.msgId.Equals("0"))
                {
                    if (await DisplayAlert(FinUPIData.BankName, FINUPIMSG.CHANGEPIN, FinUPIData.msgOK, FinUPIData.msgCancel))
                    {
                        App.current.MainPage = new NavigationPage(new Views.MasterViews.MasterMainPage());
                    }
                }
                else
                {
                    // For any other msgId, the response's msg is shown and navigation follows
                    // unconditionally.
                    await DisplayAlert(FinUPIData.BankName, change.msg, "OK");
                    App.current.MainPage = new NavigationPage(new Views.MasterViews.MasterMainPage());
                }
            }
            else
            {
                // Offline taps only show this alert; entered text and field states are left as
                // they were.
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
            }
        }
    }
}
