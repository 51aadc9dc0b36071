/*
 * Searches transaction history by a virtual payment address and lets the user raise a complaint on
 * a tapped entry. OnSearch validates the entry text, awaits the shared TransactionViewModel's
 * lookup, then binds its histListsource_byVPA list to the list view. onTapped first checks the
 * session and connectivity, then confirms the entry and pushes a complaint page for it.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;
using Acr.UserDialogs;

using PrineRo.ObvaTro;
using PrineRo.Services;
using PrineRo.Model.PublicService.Response;
using PrineRo.ViewModel;
using PrineRo.Helpers;

namespace PrineRo.Views.MasterPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HistoryByVPA : ContentPage
    {
        TransactionViewModel tVM;
        public HistoryByVPA()
        {
            InitializeComponent();
            // The same view model is the page's binding context and the source whose list each
            // search assigns.
            tVM = new TransactionViewModel();
            BindingContext = tVM;
        }

        public async void OnSearch(object sender, EventArgs e)
        {
            if(string.IsNullOrEmpty(virtualidEntry.FinEntryText))
            {
                // Each failed check sets FinIsValid to true together with FinErrorText to show its
                // message.
                this.virtualidEntry.FinIsValid = true;
                this.virtualidEntry.FinErrorText = "Please Enter virtualId";
            }

            else if (!virtualidEntry.FinEntryText.Contains("@"))
            {
                this.virtualidEntry.FinIsValid = false;
                this.virtualidEntry.FinIsValid = true;
                this.virtualidEntry.FinErrorText = "Please enter valid virtualId";
            }
            else if (!Regex.IsMatch(virtualidEntry.FinEntryText, @"^([a-zA-Z0-9_\-\.]+)@([a-zA-Z]+)$"))
            {
                // Reached when the text has an '@' but fails the pattern, so "a.b@bank" passes
                // while "a@bank1" lands here, since the suffix allows letters only.
                this.virtualidEntry.FinIsValid = false;
                this.virtualidEntry.FinIsValid = true;
                this.virtualidEntry.FinErrorText = "Please enter valid virtualId";
            }
            else
            {
                
                // The loading overlay covers only the awaited lookup.
                UserDialogs.Instance.ShowLoading("Searching in progress....", default(MaskType));
                var s = await tVM.transactionHistoryByVPA(virtualidEntry.FinEntryText);
                UserDialogs.Instance.HideLoading();
                if (s)
                {
                    historyList.ItemsSource = tVM.histListsource_byVPA;
                }
                else
                {
                    // The list is rebound even on failure, so earlier results are replaced by
                    // whatever the view model now holds.
                    historyList.ItemsSource = tVM.histListsource_byVPA;
                    UserDialogs.Instance.Toast("No Transaction Available", default(TimeSpan?));
                }

            }
        }

        public async void onTapped(object sender, ItemTappedEventArgs e)
        {
            if(!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                // An expired session replaces the whole main page with a fresh login navigation
                // stack.
                Application.Current.MainPage = new NavigationPage(new NewLogin());
            }
            else
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    var histroyitem = e.Item as UpiTransactionHistory;
                    bool confirm = await DisplayAlert("Confirm Details", "Cust Ref : " + histroyitem.ReferenceId + Environment.NewLine + "Txn Id : " + histroyitem.TransactionId + Environment.NewLine + "Do you want to Complaint?", "Yes", "No");
                    if (confirm)
                    {
                        UserDialogs.Instance.ShowLoading("loading in progress....", default(MaskType));
                        await Navigation.PushAsync(new ComplaintList(histroyitem), false);
                        UserDialogs.Instance.HideLoading();
                    }
                }

                else
                {
                    // With no connection only an alert is shown and nothing is pushed.
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                }
            }
            


        }


    }
}
