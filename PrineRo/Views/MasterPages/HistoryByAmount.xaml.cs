/*
 * Lets the user search transaction history by amount and raise a complaint on a chosen entry.
 * OnSearch checks the entry and passes the amount from MainUtility.PrepareAmount to the view model
 * created in the constructor, with a loading dialog shown during the call. It then binds the view
 * model's result list to the list view. Tapping an item checks the session first, then
 * connectivity, and asks for confirmation before opening the complaint page for that item.
 */
using System;
using Xamarin.Forms;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using PrineRo.Model.PublicService.Response;
using PrineRo.Helpers;
using PrineRo.ViewModel;
using ZXing;
using ZXing.Common;
using PrineRo.Views.MasterPages;
using Plugin.Connectivity;
using PrineRo.ObvaTro;
using Acr.UserDialogs;

namespace PrineRo.Views.MasterPages
{
    public partial class HistoryByAmount : ContentPage
    {
        TransactionViewModel _transViewModel;
        public HistoryByAmount()
        {
            try
            {
                InitializeComponent();
                _transViewModel = new TransactionViewModel();

            }
            catch (Exception ex)
            {
            }
        }
        public async void OnSearch(object sender, EventArgs e)
        {
            try
            {
                // An empty entry stops the search here and shows the error text on the entry,
                // without calling the view model.
                if (string.IsNullOrEmpty(amountEntry.FinEntryText))
                {
                    amountEntry.FinIsValid = false;
                    amountEntry.FinIsValid = true;
                    amountEntry.FinErrorText = "Please enter valid Amount";
                    return;
                }
                string amount = MainUtility.PrepareAmount(amountEntry.FinEntryText);
                UserDialogs.Instance.ShowLoading("Searching in progress....");

                var result = await _transViewModel.transactionHistoryByAmount(amount);
                UserDialogs.Instance.HideLoading();
                // Both branches bind the same view model list, so a search that returns false
                // still refreshes the view; only the toast differs.
                if (result == true)
                {
                    histordateList.ItemsSource = _transViewModel.histListsource_byamount;
                }
                else
                {
                    histordateList.ItemsSource = _transViewModel.histListsource_byamount;
                    UserDialogs.Instance.Toast("No Transaction Available");
                  
                }

            }
            catch (Exception ex)
            {
                // Hiding the loader here stops it from staying on screen when the search call
                // throws.
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Toast(FINUPIMSG.TRYAGAIN);
            }
        }
        public async void onTapped(object sender, ItemTappedEventArgs e)
        {
            // A false result from sessionTimeOut counts as an expired session, so the navigation
            // stack is replaced with a fresh login page.
            if(!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                // you need to send the user back to login screen
                Application.Current.MainPage = new NavigationPage(new NewLogin());
            }
            else
            if (CrossConnectivity.Current.IsConnected)
            {
                var histroyitem = e.Item as UpiTransactionHistory;
                // The complaint page opens only when "Yes" is chosen.
                if (await DisplayAlert("Confirm Details", "Cust Ref : " + histroyitem.ReferenceId + Environment.NewLine + "Txn Id : " + histroyitem.TransactionId + Environment.NewLine + "Do you want to Complaint?", "Yes", "No"))
                {
                    UserDialogs.Instance.ShowLoading("loading in progress....");
                    await Navigation.PushAsync(new ComplaintList(histroyitem), false);
                    UserDialogs.Instance.HideLoading();

                }
            }
            else
            {
                // When the device is offline, tapping an item only shows a network error alert.
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
            }
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Forces a garbage collection each time the page leaves the screen.
            GC.Collect();
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            UserDialogs.Instance.ShowLoading("loading in progress....");
            UserDialogs.Instance.HideLoading();
        }
    }
}
