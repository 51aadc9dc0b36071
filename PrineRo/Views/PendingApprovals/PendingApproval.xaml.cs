/*
 * Lists pending collect requests fetched through a TransactionViewModel and opens a detail page
 * when one is tapped. Each time the page appears, it shows the stored UPI ID and loads the
 * requests behind a loading dialog. It then either binds them to PayeeView, alerts on an
 * "exception" status, or alerts and returns to the root page when there are none. Tapping an item
 * checks the session and connectivity, then stores the item and pushes a detail page for it.
 */
using System;
using Acr.UserDialogs;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;
using PrineRo.DataService;
using PrineRo.Helpers;
using PrineRo.Model.PublicService.Response;
using PrineRo.ViewModel;
using Plugin.SecureStorage;
using PrineRo.Model;

using SQLite;
using System.Data.SqlTypes;
using PrineRo.ObvaTro;
using Newtonsoft.Json;


using System.Net.Http;
using ImageCircle.Forms.Plugin.Abstractions;
using System.Net.NetworkInformation;


namespace PrineRo.Views.PendingApprovals
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PendingApproval : ContentPage
    {
        DBAccountDetails _bdModel;
        private TransactionViewModel transViewModel;
        DataServices service;
        /// <summary>
        /// Holds the last tapped request and is set only in OnPayeeSelect.
        /// </summary>
        private UpiPendingCollectRequestsResponseDetails pendinValue;

        public PendingApproval()
        {
      
            InitializeComponent();
            service = new DataServices(new RestClient());
            _bdModel = new DBAccountDetails();
            transViewModel = new TransactionViewModel();
        }



public async void OnPayeeSelect(object sender, ItemTappedEventArgs e)
        {

            // When sessionTimeOut returns false, the main page is replaced by a new login page
            // inside a fresh NavigationPage, so no detail page is pushed.
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {

                Application.Current.MainPage = new NavigationPage(new NewLogin());

            }
            else
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    // The "as" cast yields null if the tapped item is another type, and that null
                    // is passed on unchanged.
                    pendinValue = e.Item as UpiPendingCollectRequestsResponseDetails;
                    // The request is also kept in a static field, so ConfirmTransactionViewModel
                    // reads the same request that the detail page receives.
                    ConfirmTransactionViewModel.pendingValue = pendinValue;
                   await this.Navigation.PushAsync(new PendingApprovalDetails(pendinValue), false);
                }
                else
                {

                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);

                }
            }
           
        }


        protected override async void OnAppearing()
        {
            base.OnAppearing();

            try
            {


                upiidtext.Text = "UPI ID: " + CrossSecureStorage.Current.GetValue("VirtaulSetting");
                // HideLoading runs after the await and again in the catch block, so the dialog
                // closes whether the fetch returns or throws.
                UserDialogs.Instance.ShowLoading("Loading data in progress....");
                var status = await transViewModel.collectApprovalDeatils();
                UserDialogs.Instance.HideLoading();
                // The view model reports failure by returning the string "exception" rather than
                // by throwing.
                if (status == "exception")
                {

                    await DisplayAlert(FinUPIData.BankName, "Error occured while fetching your pending approvals. Please try again.", ("OK"), FinUPIData.msgCancel);
                }
                else
                {
                    if (transViewModel.pendingaprovalSource.Count > 0)
                    {
                        
                        PayeeView.ItemsSource = transViewModel.pendingaprovalSource;
                    }
                    else
                    {
                        await DisplayAlert(FINUPIMSG.MESSAGE, FINUPIMSG.PENDINGAPROVE, "OK");

                        // With an empty list the user is alerted and sent back to the root page,
                        // and PayeeView is left unbound.
                        await Navigation.PopToRootAsync();
                    }
                }

            }
            catch (Exception ex)
            {

                // The exception text is kept only in this local, so the page stays as it was with
                // no message shown.
                var strTest = ex.ToString();
                UserDialogs.Instance.HideLoading();
            }
        }
    }

}
