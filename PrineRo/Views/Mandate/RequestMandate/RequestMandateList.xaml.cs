/*
 * Shows a list of pending mandate requests and opens the approval screen for the one tapped. Each
 * time the page appears, the view model fetches the requests and fills pendingaprovalSource, which
 * becomes the list's ItemsSource. Tapping an item first checks the session, then connectivity, and
 * only then navigates. The chosen request is passed to MandateApprovalDetails and also stored in
 * the static ConfirmTransactionViewModel.pendingValue.
 */
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Model;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.PublicService.Response;
using PrineRo.Services;
using PrineRo.ViewModel;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.Mandate.RequestMandate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequestMandateList : ContentPage
    {
        DataServices service;
        DBAccountDetails _bdModel;
        MandateListViewModel transViewModel;

        UpiPendingCollectRequestsResponseDetails pendinValue;
        public RequestMandateList()
        {
            InitializeComponent();
            service = new DataServices(new RestClient());
            _bdModel = new DBAccountDetails();
            transViewModel = new MandateListViewModel();
        }
        public async void OnPayeeSelect(object sender, ItemTappedEventArgs e)
        {
            // A false result means the session has expired; replacing MainPage drops the whole
            // navigation stack and returns to login.
            if (!Helpers.TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
            }
            else if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                // The as cast yields null if the tapped item is not a
                // UpiPendingCollectRequestsResponseDetails.
                pendinValue = e.Item as UpiPendingCollectRequestsResponseDetails;
                ConfirmTransactionViewModel.pendingValue = pendinValue;
                await Navigation.PushAsync(new MandateApprovalDetails(pendinValue), false);
            }
            else
            {
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
            }

        }
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading data in progress....");
           // The loader stays up for the whole fetch and is hidden before any alert is shown.
           string _upiresult= await transViewModel.collectMandateDetails();
            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
            // The view model reports a failed fetch as the string "exception".
            if(_upiresult == "exception")
            {
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.PENDINGAPROVE, "OK", FinUPIData.msgCancel);
            }
            else if (transViewModel.pendingaprovalSource.Count > 0)
            {
                PayeeView.ItemsSource = transViewModel.pendingaprovalSource;
            }
            else
            {
                await DisplayAlert(FINUPIMSG.MESSAGE, FINUPIMSG.PENDINGAPROVE, "OK");
                // With no pending requests, the user is sent back to the previous page once the
                // alert is dismissed.
                await Navigation.PopAsync();

            }
        }

        void ViewInvoice_Tapped(System.Object sender, System.EventArgs e)
        {
            Device.OpenUri(new Uri("https://www.examplebank.example/"));
        }
    }
}
