/*
 * A Xamarin.Forms page that lists bank accounts in one of two pickers and, on a button press,
 * moves to a follow-up page. Both button handlers follow the same order: a session check that may
 * send the app back to login, then a connectivity check, then a check that an account is selected,
 * and only then navigation. When the page appears, it fills both pickers from the view model and
 * shows only one of the two frames.
 */
using PrineRo.Components;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.ViewModel;
using Plugin.Connectivity;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace PrineRo.Views.AddBankAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddAccount : ContentPage
    {
        /// <summary>
        /// Created once in the constructor. Its two collections are read again each time the page
        /// appears.
        /// </summary>
        AddBankViewModel _addbankViewModel;
        public AddAccount()
        {
            InitializeComponent();
            _addbankViewModel = new AddBankViewModel();

            addAcc.Clicked+=AddAcc_Clicked;
            RegAcc.Clicked += RegAcc_Clicked;
        }

        private async void RegAcc_Clicked(object sender, EventArgs e)
        {
            // When the check against FinUPIData.setOlderDate returns false, MainPage is replaced
            // with a new login navigation page rather than pushed, so Back cannot return here.
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
            }
            else
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    try
                    {
                        // An empty selection sets the picker's error flag and message and returns
                        // before any navigation.
                        if (string.IsNullOrEmpty(pickerNonRegID.FinSelectedItem))
                        {
                            pickerNonRegID.FinIsValid = true;
                            pickerNonRegID.FinErrorText = "Please select an Account";
                            return;
                        }
                        // The selected item is not passed to RegisterAccount.
                        await Navigation.PushAsync(new RegisterAccount(), false);
                    }
                    catch (Exception)
                    {

                    }
                }
                else
                {
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                }
            }
        }

        private async void AddAcc_Clicked(object sender, EventArgs e)
        {
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
            }
            else
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    // This uses the same validation as the register button but on the other
                    // picker, and leads to SelectBankAccount.
                    if (string.IsNullOrEmpty(pickerRegID.FinSelectedItem))
                    {
                        pickerRegID.FinIsValid = true;
                        pickerRegID.FinErrorText = "Please select an Account";
                    }
                    else
                    {
                        await Navigation.PushAsync(new SelectBankAccount(), false);
                    }
                }
                else
                {
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The pickers are rebound on every appearance, so changes to the collections show up
            // after returning to the page.
            pickerNonRegID.FinItemSource = _addbankViewModel.nonRegistrersource;
            pickerRegID.FinItemSource = _addbankViewModel.Registrersource;

            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading in progress....");
            // With, say, 2 non-registered accounts, the non-registered frame is shown and the
            // registered one hidden. With 0, it is the reverse. The loading dialog is hidden in
            // both branches.
            if (_addbankViewModel.nonRegistrersource.Count > 0)
            {
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                frame_nonreg.IsVisible = true;
                frame_reg.IsVisible = false;
            }
            else
            {
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                frame_nonreg.IsVisible = false;
                frame_reg.IsVisible = true;
            }
        }
    }
}
