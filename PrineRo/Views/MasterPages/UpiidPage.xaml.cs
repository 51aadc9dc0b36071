/*
 * Binds the page to a DBAccountDetails view model and reloads its account data under a loading
 * indicator each time the page appears; if no accounts come back, it offers to move to bank
 * selection.
 */
using PrineRo.ViewModel;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;

namespace PrineRo.Views.MasterPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpiidPage : ContentPage
    {
        DBAccountDetails _bdViewModel;
        public UpiidPage()
        {
            InitializeComponent();

            _bdViewModel = new DBAccountDetails();
            BindingContext = _bdViewModel;
        }

        protected async override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                UserDialogs.Instance.ShowLoading("Loading in progress....");
                await _bdViewModel.collectDBDeatailsNew();
                if (_bdViewModel.bddatamainsource.Count == 0) {
                    // DisplayAlert returns true only when "Ok" is tapped, so cancelling leaves the
                    // user on this page.
                    if (await DisplayAlert(ObvaTro.FinUPIData.BankName, "You Don't Have Account For this mobile Number", "Ok", ObvaTro.FinUPIData.msgCancel))
                    {
                        // Replacing MainPage swaps the whole root page rather than pushing onto
                        // navigation.
                        App.current.MainPage = new AddBankAccount.SelectBank();
                    }
                }
                UserDialogs.Instance.HideLoading();
            }
            catch(Exception ex) {
                ex.ToString();
                // Hiding here too keeps a failed load from leaving the loading overlay on screen.
                UserDialogs.Instance.HideLoading();
            }

        }
    }
}
