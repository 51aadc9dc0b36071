/*
 * Lets the user pick a date range, loads the transaction history for it through the view model,
 * and lets them tap an entry to raise a complaint. OnSearch formats both picker dates as strings,
 * rejects a from date later than the to date, and binds the list to the view model's date-filtered
 * collection once the call finishes. onTapped first checks the session timeout and sends the user
 * to login if it has expired. Otherwise, when the device is online, it shows the entry's reference
 * and transaction ids and opens the complaint page if the user agrees.
 */
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.PublicService.Response;
using System;
using Xamarin.Forms;
using PrineRo.Model;
using Acr.UserDialogs;
using PrineRo.Helpers;
using Plugin.Connectivity;
using PrineRo.ViewModel;
using PrineRo.ObvaTro;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.MasterPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HistoryBydate : ContentPage
    {
        TransactionViewModel _transViewModel;

        public HistoryBydate()
        {
            try
            {
                InitializeComponent();
                _transViewModel = new TransactionViewModel();



            }
            catch (Exception)
            {

            }
        }


        public async void OnSearch(object sender, EventArgs e)
        {
            string fromdt, todt;

            // Only the date part of each picker is used, so every string carries the time 12:00:00
            // AM, as hh is the 12-hour clock.
            fromdt = string.Format("{0:dd MMM yyyy hh:mm:ss tt}", fromdate.Date);
            todt = string.Format("{0:dd MMM yyyy hh:mm:ss tt}", todate.Date);

            if (string.IsNullOrEmpty(fromdt))
            {
                UserDialogs.Instance.Toast("Select From Date");
                return;
            }
            else if (string.IsNullOrEmpty(todt))
            {
                UserDialogs.Instance.Toast("Select To Date");
                return;
            }
            else if (fromdate.Date > todate.Date)
            {
                await DisplayAlert(FinUPIData.BankName, "To date should be greater than from date",FinUPIData.msgOK);
                return;
            }
            UserDialogs.Instance.ShowLoading("Searching in progress....");
            var result = await _transViewModel.transactionHistoryByDate(fromdt, todt);
            UserDialogs.Instance.HideLoading();
            // The list is rebound in both branches, so results from an earlier search are replaced
            // by whatever collection the view model now holds.
            if (result == true)
            {
                historyList.ItemsSource = _transViewModel.histListsource_date;
            }
            else
            {
                historyList.ItemsSource = _transViewModel.histListsource_date;
                UserDialogs.Instance.Toast("No Transaction Available");
            }
        }
        public async void onTapped(object sender, ItemTappedEventArgs e)
        {
            // A false result means the session has expired; replacing MainPage drops the whole
            // navigation stack, so Back cannot return here.
            var Timecheck = TSession.sessionTimeOut(FinUPIData.setOlderDate);
            if(Timecheck == false)
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
                return;
            }

            if (CrossConnectivity.Current.IsConnected)
            {
                var histroyitem = e.Item as UpiTransactionHistory;

                bool answer = await DisplayAlert("Confirm Details", "Cust Ref : " + histroyitem.ReferenceId + Environment.NewLine + "Txn Id : " + histroyitem.TransactionId + Environment.NewLine + "Do you want to Complaint?", "Yes", "No");
                if (answer == true)
                {
                    UserDialogs.Instance.ShowLoading("loading in progress....");
                    // The complaint page gets the tapped transaction and is pushed without
                    // animation.
                    await Navigation.PushAsync(new ComplaintList(histroyitem), false);
                    UserDialogs.Instance.HideLoading();
                }
            }
            else
            {
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
            }
         }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            GC.Collect();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            UserDialogs.Instance.ShowLoading("Loading in progress....");
            UserDialogs.Instance.HideLoading();
        }
    }
}
