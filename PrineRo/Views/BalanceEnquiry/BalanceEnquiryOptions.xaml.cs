/*
 * Lists the user's accounts and runs a UPI balance enquiry for the account whose button is tapped.
 * When the page appears, a PayeeVM loads the account details and fills the list without balances.
 * A tap looks up the stored record for that account and sets shared FinUPIData fields. It then
 * opens a native library through a dependency service, which returns credential entries. Those
 * entries are wrapped with device, payer and account details and sent through BalanceViewModel. A
 * reply containing a semicolon is stored as available and ledger balances, and the list is
 * rebound.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using Acr.UserDialogs;
using PrineRo.ViewModel;
using PrineRo.Interface;
using Xamarin.Essentials;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.PublicService.Response;
using System.Linq;
using Plugin.SecureStorage;
using PrineRo.Helpers;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Model.RequestModel;

namespace PrineRo.Views.BalanceEnquiry
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BalanceEnquiryOptions : ContentPage
    {
        int count;
      
        private DBAccountDetails _bdModel;
        private DataServices service;
        BalanceViewModel balModel;
        private SimMngtViewModel _simViewModel;
        /// <summary>
        /// Created once with the page and shared by OnAppearing and the tap handler; its
        /// MaskedBalanceDetails is the list's item source in both.
        /// </summary>
        PayeeVM payeevm = new PayeeVM();

        /// <summary>
        /// Passed to the library as the salt's credType.
        /// </summary>
        public string[] cred = { "reqBalEnq" };
       
        public BalanceEnquiryOptions()
        {
            InitializeComponent();
            service = new DataServices(new RestClient());
            _bdModel = new DBAccountDetails();
            balModel = new BalanceViewModel();
            _simViewModel = new SimMngtViewModel();
            // Only the page binding uses balModel; AccountsList gets its items directly from
            // payeevm.
            BindingContext = balModel;
        }
        private void bbalance_Unfocused(object sender, FocusEventArgs e)
        {

        }
        public async void TextCell_Tapped(object sender, EventArgs e)
        {
            string accountnum;
            // Requires the sender to be a Button whose CommandParameter holds the account number.
            accountnum = (sender as Button).CommandParameter.ToString();
            
            // With no connection, only an alert is shown and nothing is requested.
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                UserDialogs.Instance.ShowLoading("Request in progress....");

                // The stored record supplies the allowed credentials, bank name, virtual id, IFSC
                // and customer name used below.
                var _accdetails = _bdModel.getAccountCredAllowed(accountnum);
                FinUPIData.LibcredAlowed = _accdetails.CredsAllowed;
                // A new id is made on each tap, and the same value goes into the salt's txnId
                // array and the request's TransactionId.
                FinUPIData.transactionId = MainUtility.GenerateUUID();
                string[] transactionid = { FinUPIData.transactionId };

                // The call type is set before the library is opened.
                FinUPIData.LibCallType = FinUPIData.BALCALL;

                PyaInfoData _infodata = new PyaInfoData();
                _infodata.accNum = accountnum;
                // The amount is zero because an enquiry moves no money.
                _infodata.amount = "0.00";
                _infodata.BankName = _accdetails.BankName;

                Salt _infosalt = new Salt();
                _infosalt.appId = FinUPIData.applicationid;
                _infosalt.payeeAddr = "NA";
                _infosalt.payerAddr = _accdetails.VirtualId;
                _infosalt.deviceId = FinUPIData.deviceId;
                _infosalt.mobileNumber = FinUPIData.mobileNo;
                _infosalt.txnAmount = "0";
                _infosalt.txnId = transactionid;
                _infosalt.credType = cred;


                // When the library is not ready, loading is hidden and a COMMON_ERROR toast is
                // shown.
                if (MainUtility.IsReadyToOpenLib())
                {

                    var listbaceSet = await DependencyService.Get<IClService>().openUPILibray(_infosalt, _infodata, FinUPIData.deviceId, FinUPIData.mobileNo);

                    // An empty result from the library ends with a TRYAGAIN toast.
                    if (listbaceSet.Count > 0)
                    {
                        UserDialogs.Instance.ShowLoading("Request in progress....", MaskType.Black);

                        var upimainObject = new UpiBalanceEnquiryRequest();

                        UpiMainRequest _ObjectRequest = new UpiMainRequest();
                        //// Device Details
                        UpiPayerAccountDetails _PayerAccount = new UpiPayerAccountDetails();
                        UpiPayerDetails _PayerDetails = new UpiPayerDetails();
                        var _deviceDetails = new UpiDeviceDetails
                        {

                            APP = FinUPIData.applicationid,
                            CAPABILITY = FinUPIData.CAPABILITY,
                            MOBILE = FinUPIData.mobileNo,
                            IP = FinUPIData.ip,
                            LOCATION = FinUPIData.location,
                            OS = FinUPIData.appOs,
                            TYPE = FinUPIData.deviceType,
                            GEOCODE = FinUPIData.geoCode,
                            ID = FinUPIData.deviceId
                        };
                        //// Payer Account Details
                        _PayerAccount.MobileNumber = FinUPIData.mobileNo;
                        _PayerAccount.AccountNumber = _accdetails.AccountNumber;
                        _PayerAccount.AccountType = FinUPIData.ACCOUNT_TYPE;
                        _PayerAccount.AddressType = UpiAddressType.ACCOUNT;
                        _PayerAccount.CardNumber = "";
                        _PayerAccount.Ifsc = _accdetails.Ifsc;

                        //// Payer Details
                        _PayerDetails.Address = FinUPIData.VirtualId;
                        // Sequence number, type and code come from shared FinUPIData values, while
                        // the name comes from the account record.
                        _PayerDetails.SequenceNumber = FinUPIData.payerSeqNum;
                        _PayerDetails.Type = FinUPIData.PERSON;
                        _PayerDetails.Code = FinUPIData.payerCode;
                        _PayerDetails.Name = _accdetails.CustomerName;

                        _ObjectRequest.TransactionId = FinUPIData.transactionId;
                        _ObjectRequest.TransactionType = "BalEnq";
                        // The library's result becomes the request's credential details unchanged.
                        _ObjectRequest.CredDetails = listbaceSet;
                        _ObjectRequest.PayerDetails = _PayerDetails;
                        _ObjectRequest.PayerDeviceDetails = _deviceDetails;
                        _ObjectRequest.PayerAccountDetails = _PayerAccount;
                        upimainObject.BalanceEnquiryRequest = _ObjectRequest;

                        await Task.Delay(2000);
                        UserDialogs.Instance.ShowLoading("Request in progress....");
                        var result = await balModel.BalanceEnquiry(_ObjectRequest);

                        // An empty reply shows a generic error and pops the page.
                        if (string.IsNullOrEmpty(result))
                        {
                            await  DisplayAlert(FinUPIData.BankName, "Something went wrong, please try after sometime", FinUPIData.msgOK);
                            await Navigation.PopAsync();
                        }
                        else if (result == "Invalid / Incorrect UPI Pin")
                        {
                            await DisplayAlert(FinUPIData.BankName, result, FinUPIData.msgOK);
                            await Navigation.PopAsync();
                        
                        }else if (result == "No of PIN tries")
                        {
                            await DisplayAlert(FinUPIData.BankName, result, FinUPIData.msgOK);
                            await Navigation.PopAsync();
                        }

                        else if (result.Contains(";"))
                        {
                            var availablebalance = result.Split(';')[0];
                            var ledgerbalance = result.Split (';')[1];

                            await  payeevm.updateBalanceData(_accdetails.AccountNumber, availablebalance, ledgerbalance);
                            // Rebinding makes the list show the values just stored by
                            // updateBalanceData.
                            AccountsList.ItemsSource = payeevm.MaskedBalanceDetails;
                        }
                        // Reached after every reply branch, including one that matches none of
                        // them and so changes nothing.
                        UserDialogs.Instance.HideLoading();
                    }
                    else
                    {
                        
                        UserDialogs.Instance.HideLoading();
                     
                        UserDialogs.Instance.Toast(FINUPIMSG.TRYAGAIN);

                    }
                }
                else
                {
                    UserDialogs.Instance.HideLoading();

                    UserDialogs.Instance.Toast(FINUPIMSG.COMMON_ERROR);
                }
            }
            else
            {
               
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
            }
        }
        
        /// <summary>
        /// Runs each time the page is shown, so the account list is reloaded on every return to it.
        /// </summary>
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                UserDialogs.Instance.ShowLoading("Fetching your Accounts..");

                // Reads the stored value under this key exactly as spelled.
                upiidtext.Text = "UPI ID: "+CrossSecureStorage.Current.GetValue("VirtaulSetting");
                // Both loads finish before the list is bound, so the list shows the data as left
                // by the second call.
                await  payeevm.GetAllDetails();
                await  payeevm.GetListWithoutBalance();
                AccountsList.ItemsSource = payeevm.MaskedBalanceDetails;

                UserDialogs.Instance.HideLoading();
            }
            catch(Exception e)
            {
                UserDialogs.Instance.HideLoading();
                e.ToString();
            }
        }
    }
}
