/*
 * Shows a tabbed page of UPI transaction history bound to a TransactionViewModel, reloading the
 * list each time the page appears and reacting to the result. A filter popup writes its choice
 * into the shared FinUPIData.FilterOption string. When the popup closes, the page reloads and
 * pushes a page filtered by date, VPA or amount. Tapping a row, or pressing its complaint button,
 * asks for confirmation and then opens a complaint page for that transaction. The share button
 * renders a transaction to a PDF through a platform service and, on Android, offers to open it.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Acr.UserDialogs;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Interface;
using PrineRo.Model.PublicService.Response;
using PrineRo.ViewModel;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace PrineRo.Views.MasterPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransactionHistory : Xamarin.Forms.TabbedPage
    {
        int count;
        DataServices service;
        /// <summary>
        /// Also serves as the page's BindingContext, so the AllhistoryList that transactionHistory
        /// fills is what the XAML bindings show.
        /// </summary>
        private TransactionViewModel _transViewModel;

        /// <summary>  
        /// TransactionHistory Constructor 
        ///  Used To Initialize Component
        ///  Used To Create RestClient Object
        /// </summary> 
        public TransactionHistory()
        {
            try
            {
                InitializeComponent();
                service = new DataServices(new RestClient());
                _transViewModel = new TransactionViewModel();
                // Set after InitializeComponent so the compiled XAML bindings resolve against this
                // view model.
                BindingContext = _transViewModel;
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

        }

        /// <summary>  
        /// Transaction History Method  
        ///  Used To Get Transaction History
        /// </summary> 
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Waits one second before showing the loading dialog and starting the fetch.
            await Task.Delay(TimeSpan.FromSeconds(1));
            UserDialogs.Instance.ShowLoading("Loading in progress....");

            // transactionHistory signals failure by returning the string "exception"; any other
            // result counts as success, and the list count decides what happens next.
            string res = await _transViewModel.transactionHistory();
            UserDialogs.Instance.HideLoading();
            if (res == "exception")
            {
                await DisplayAlert(FinUPIData.BankName, "Error occured while fetching your transaction history. Please try again.", "OK", FinUPIData.msgCancel);
            }
            else if (_transViewModel.AllhistoryList.Count == 0)
            {
                // Only the OK button, which returns true, pops the page; the cancel button leaves
                // the empty history page open.
                if (await DisplayAlert(FinUPIData.BankName, "Your transaction history is empty at the moment!", "OK", FinUPIData.msgCancel))
                {
                    await Navigation.PopAsync();
                }
            }
        }

        /// <summary>  
        /// OnFabOption Method  
        ///  Used To Get Onclick Transaction data
        /// </summary> 
      
        public async void OnFabOption(object sender, EventArgs e)
        {
                      // Cleared before the popup opens so a choice left over from an earlier popup
                      // cannot trigger navigation when this one closes without a selection.
                      FinUPIData.FilterOption = "";
                      Views.HelperView.FilterOption filter = new Views.HelperView.FilterOption();
                      filter.Disappearing += (sen, e1) =>
                      {
                          // Reloads the history, with its delay and dialogs, every time the popup
                          // closes, whatever was chosen; the pushes below are not awaited.
                          OnAppearing();
                      // Exact, case-sensitive matches on "DATE", "VPA" and "Amount"; any other
                      // value, including the cleared empty string, navigates nowhere.
                      if (FinUPIData.FilterOption == "DATE")

                          Navigation.PushAsync(new HistoryBydate(), false);

                      else if (FinUPIData.FilterOption == "VPA")

                          Navigation.PushAsync(new HistoryByVPA(), false);

                      else if (FinUPIData.FilterOption == "Amount")

                          Navigation.PushAsync(new HistoryByAmount(), false);
                  };

                      await Navigation.PushPopupAsync(filter, true);
        }

        /// <summary>  
        /// onTapped Method 
        ///  Used To Show Detailed Transaction  on Tap
        /// </summary> 
        public async void onTapped(object sender, ItemTappedEventArgs e)
        {
            // A false result means the session is no longer valid. Replacing MainPage with a fresh
            // NavigationPage around NewLogin discards the whole current navigation stack.
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
            }
            else
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    // The as cast yields null if the tapped item is not an UpiTransactionHistory.
                    UpiTransactionHistory histroyitem = e.Item as UpiTransactionHistory;
                    if (await DisplayAlert("Confirm Details", "Cust Ref : " + histroyitem.ReferenceId + System.Environment.NewLine +
                                                            "Txn Id : " + histroyitem.TransactionId + System.Environment.NewLine +
                                                           "Do you want to Complaint?", "Yes", "No"))
                    {
                        UserDialogs.Instance.ShowLoading("loading in progress....");
                        // The loading dialog stays up until the push of ComplaintList completes.
                        await Navigation.PushAsync(new ComplaintList(histroyitem), false);
                        UserDialogs.Instance.HideLoading();
                    }
                }
                else

                {
                // Shown when the device reports no connectivity; the complaint flow is skipped.
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
            }

        }

    }
        private async void HistoryControlNew_shareButtonClicked(object sender, EventArgs e)
        {
            // The button's CommandParameter carries the row's transaction; the hard cast throws if
            // it holds another type.
            UpiTransactionHistory tapped = (UpiTransactionHistory)((Button)sender).CommandParameter;
            // Reads the logo from an embedded resource by its manifest name and hands the stream
            // to the PDF generator.
            Stream iconBitmapStream = typeof(App).GetTypeInfo().Assembly.GetManifestResourceStream("PrineRo.Assests.dns_pay.png");
            // The string returned by GeneratePDF is later passed to OpenPdf, so it identifies the
            // generated file.
            string test = DependencyService.Get<ITransactionPDF>().GeneratePDF(tapped, iconBitmapStream);
            UserDialogs.Instance.HideLoading();
            // Only Android gets the open prompt; on other platforms the PDF is generated and
            // nothing more happens here.
            if (Device.RuntimePlatform == "Android")
            {
                if (await DisplayAlert(FinUPIData.BankName, "Please open the PDF and save or share it manually. ", "Open", "No"))
                {
                    FinUPIData.isALBERIXLibOpened = true;
                    DependencyService.Get<ITransactionPDF>().OpenPdf(test);
                }
            }
        }
        private async void HistoryControlNew_complainButtonClicked(object sender, EventArgs e)
        {
            Button tappedComplain = (Button)sender;
            // Same confirm-and-push flow as onTapped, but the transaction comes from the button's
            // CommandParameter and no session or network check is made.
            UpiTransactionHistory histroyitem = (UpiTransactionHistory)tappedComplain.CommandParameter;
            if (await DisplayAlert("Confirm Details", "Cust Ref : " + histroyitem.ReferenceId + System.Environment.NewLine +
                                                    "Txn Id : " + histroyitem.TransactionId + System.Environment.NewLine +
                                                    "Do you want to Complaint?", "Yes", "No"))
            {
                UserDialogs.Instance.ShowLoading("loading in progress....");
                await Navigation.PushAsync(new ComplaintList(histroyitem), false);
                UserDialogs.Instance.HideLoading();
            }
        }
    }
}
