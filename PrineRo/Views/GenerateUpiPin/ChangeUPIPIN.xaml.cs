/*
 * Lets the user choose one of their accounts and change its UPI PIN. On first appearance,
 * OnAppearing loads the accounts into the vpaPayees_ list, and the focus handlers decide whether
 * that list shows. A tap on an item copies its text into vpaPayeeEntry. The change button checks
 * the session and the network, looks up the account, sets shared FinUPIData fields, and opens the
 * native UPI library through DependencyService. The first two credential blocks it returns are
 * sent with RequestUpiSetCredentials, and the page shows the parsed reply.
 */
using PrineRo.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PrineRo.DataService;
using PrineRo.Helpers;
using PrineRo.ObvaTro;
using PrineRo.Model.RequestModel;
using Acr.UserDialogs;

namespace PrineRo.Views.GenerateUpiPin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeUPIPIN : ContentPage
    {
        /// <summary>
        /// Local account store; it resolves the chosen account number to its stored details when
        /// the button is clicked.
        /// </summary>
        DBAccountDetails _dbViewModel;
        DataServices service;
        /// <summary>
        /// Starts true in the constructor and is cleared on the first OnAppearing, so the account
        /// fetch runs only once per page instance.
        /// </summary>
        bool RanOnlyOnce;
        PayeeVM payeevm = new PayeeVM();
        /// <summary>
        /// Credential type sent to the library in Salt.credType for this flow.
        /// </summary>
        public string[] cred = { "changeMpin" };
        /// <summary>
        /// Visibility flag for the account list: "2" after the entry gains focus, "1" after
        /// construction or each appearance; VpaPayeeEntry_Unfocused reads it.
        /// </summary>
        public string dataa = "1";
        public ChangeUPIPIN()
        {
            InitializeComponent();

            _dbViewModel = new DBAccountDetails();
            service = new DataServices(new RestClient());
            RanOnlyOnce = true;
            changebutton.Clicked += changebutton_Clicked;
            vpaPayeeEntry.Focused += VpaPayeeEntry_Focused;
            vpaPayeeEntry.Unfocused += VpaPayeeEntry_Unfocused;
            dataa = "1";
        }
        

        /// <summary>
        /// Shows the account list only if the entry was focused since the page last appeared,
        /// because VpaPayeeEntry_Focused sets dataa to "2" and OnAppearing resets it to "1".
        /// </summary>
        private async void VpaPayeeEntry_Unfocused(object sender, FocusEventArgs e)
        {
            if (dataa.Equals("2"))
            {
                vpaPayees_.IsVisible = true;
            }
            else
            {
                vpaPayees_.IsVisible = false;
            }


        }

        /// <summary>
        /// The entry serves as a picker: focusing it hides the soft keyboard through the platform
        /// IKeyboardHide service and marks the list to show when focus leaves.
        /// </summary>
        private void VpaPayeeEntry_Focused(object sender, FocusEventArgs e)
        {
            DependencyService.Get<Interface.IKeyboardHide>().HideKeyboard();
            dataa = "2";

        }



        private async void vpaPayeeList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The tapped item's string becomes the entry text; changebutton_Clicked later takes
            // the account number from it.
            vpaPayeeEntry.Text = e.Item.ToString();
            ErrorLine.IsVisible = false;
            vpaPayees_.IsVisible = false;

        }

       
        /// <summary>
        /// Each step follows from the previous one: session check, connectivity, a non-empty entry,
        /// account lookup, native PIN capture, then the server request. Every failure path after
        /// the button is disabled hides the loading dialog and enables the button again, except the
        /// success path.
        /// </summary>
        private async void changebutton_Clicked(object sender, EventArgs e)
        {
            // If sessionTimeOut returns false, the whole page is replaced by NewLogin and no
            // request is made.
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                Application.Current.MainPage = new NewLogin();
            }
            else
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    try
                    {

                        // If Text is null, ToString throws and the outer catch shows ErrorLine, so
                        // an untouched entry ends the same way as an empty one.
                        if (!string.IsNullOrEmpty(vpaPayeeEntry.Text.ToString()))
                        {

                            try
                            {

                                // Keeps the text before the first '(': "ABC(XYZ)" gives "ABC", and
                                // text without '(' is used whole.
                                string acno = vpaPayeeEntry.Text.Split('(')[0];

                                // Disabled before any await so repeated taps cannot start a second
                                // request while one is running.
                                changebutton.IsEnabled = false;
                                UserDialogs.Instance.ShowLoading("Request in progress....");
                                var _accdetails = this._dbViewModel.getAccountCredAllowed(acno);

                                // Stored in shared FinUPIData before the library opens, together
                                // with transactionId and LibCallType below, so these values are
                                // set before openUPILibray is called.
                                FinUPIData.LibcredAlowed = _accdetails.CredsAllowed;

                                // One generated id serves both as the Salt txnId and as the
                                // request TransactionId, through FinUPIData.transactionId.
                                string txnId = MainUtility.GenerateUUID();
                                Salt salt = new Salt();
                                salt.appId = FinUPIData.applicationid;
                                salt.payeeAddr = "NA";
                                salt.payerAddr = _accdetails.VirtualId;
                                salt.deviceId = FinUPIData.deviceId;
                                salt.mobileNumber = FinUPIData.mobileNo;
                                salt.txnAmount = "0";
                                salt.txnId = new string[1] { txnId };
                                salt.credType = this.cred;
                                FinUPIData.transactionId = txnId;
                                FinUPIData.LibCallType = FinUPIData.CHANGEPIN;
                                PyaInfoData palib = new PyaInfoData
                                {
                                    accNum = acno,
                                    amount = "0.00",
                                    BankName = _accdetails.BankName,

                                };

                                // Runs only when MainUtility.IsReadyToOpenLib returns true;
                                // otherwise the COMMON_ERROR toast is shown.
                                if (MainUtility.IsReadyToOpenLib())
                                {

                                    // Opens the platform UPI library screen with the salt and
                                    // account info, and awaits the list of credential blocks it
                                    // returns.
                                    var openupi = await DependencyService.Get<Interface.IClService>().openUPILibray(salt, palib, FinUPIData.deviceId, FinUPIData.mobileNo);
                                    // An empty list ends the flow with the TRYAGAIN toast.
                                    if (openupi.Count > 0)
                                    {

                                        UserDialogs.Instance.ShowLoading("Request in progress....");

                                        UpiMainRequest _ObjectRequest = new UpiMainRequest();
                                        UpiPayerAccountDetails _payerDetailsacc = new UpiPayerAccountDetails();
                                        UpiPayerDetails _payerDetails = new UpiPayerDetails();
                                        UpiDeviceDetails _PayerDeviceDetails = new UpiDeviceDetails();
                                        _PayerDeviceDetails.APP = FinUPIData.applicationid;
                                        _PayerDeviceDetails.CAPABILITY = FinUPIData.CAPABILITY;
                                        _PayerDeviceDetails.MOBILE = FinUPIData.mobileNo;
                                        _PayerDeviceDetails.IP = FinUPIData.ip;
                                        _PayerDeviceDetails.LOCATION = FinUPIData.location;
                                        _PayerDeviceDetails.OS = FinUPIData.appOs;
                                        _PayerDeviceDetails.TYPE = FinUPIData.deviceType;
                                        _PayerDeviceDetails.GEOCODE = FinUPIData.geoCode;
                                        _PayerDeviceDetails.ID = FinUPIData.deviceId;
                                        _payerDetailsacc.MobileNumber = FinUPIData.mobileNo;
                                        _payerDetailsacc.AccountNumber = _accdetails.AccountNumber;
                                        _payerDetailsacc.AccountType = FinUPIData.ACCOUNT_TYPE;
                                        _payerDetailsacc.AddressType = UpiAddressType.ACCOUNT;
                                        _payerDetailsacc.CardNumber = "";
                                        _payerDetailsacc.Ifsc = _accdetails.Ifsc;
                                        _payerDetails.Address = FinUPIData.VirtualId;
                                        _payerDetails.SequenceNumber = FinUPIData.payerSeqNum;
                                        _payerDetails.Type = FinUPIData.PERSON;
                                        _payerDetails.Code = FinUPIData.payerCode;
                                        _payerDetails.Name = _accdetails.CustomerName;
                                        _ObjectRequest.TransactionId = FinUPIData.transactionId;
                                        _ObjectRequest.TransactionType = "SetCre";
                                        // The first block returned goes into CredDetails and the
                                        // second into NewCredDetails, so their order in openupi
                                        // decides which is sent as the old credential and which as
                                        // the new one.
                                        List<UpiCredDetails> _listCreds = new List<UpiCredDetails>();
                                        _listCreds.Add(openupi[0]);

                                        List<UpiCredDetails> _listCreds1 = new List<UpiCredDetails>();
                                        _listCreds1.Add(openupi[1]);
                                        _ObjectRequest.CredDetails = _listCreds;
                                        _ObjectRequest.NewCredDetails = _listCreds1;
                                        _ObjectRequest.PayerDetails = _payerDetails;
                                        _ObjectRequest.PayerDeviceDetails = _PayerDeviceDetails;
                                        _ObjectRequest.PayerAccountDetails = _payerDetailsacc;

                                        // After a 100 ms pause, the loading dialog is shown again
                                        // before the network call.
                                        await Task.Delay(100);
                                        UserDialogs.Instance.ShowLoading("Request in progress....");

                                        var response = await service.RequestUpiSetCredentials(_ObjectRequest);


                                        UserDialogs.Instance.HideLoading();
                                        // The raw service response is parsed as UpiMainResponse;
                                        // its Response text is shown to the user in both branches.
                                        var parseddata = Newtonsoft.Json.JsonConvert.DeserializeObject<UpiMainResponse>(response.ToString());
                                        // Only ResponseCode "000" takes the completion path; on
                                        // that path the button stays disabled.
                                        if (parseddata.ResponseCode.Equals("000"))
                                        {
                                            // DisplayAlert returns true when the accept button
                                            // (msgOK) is pressed, and only then is the main page
                                            // replaced with MasterMainPage.
                                            if (await DisplayAlert(FinUPIData.BankName, parseddata.Response, FinUPIData.msgOK, " "))
                                            {
                                                App.current.MainPage = new Views.MasterViews.MasterMainPage();

                                            }


                                        }
                                        else
                                        {
                                            // Other codes enable the button again so the user can
                                            // retry, after showing the server message.
                                            changebutton.IsEnabled = true;
                                            await DisplayAlert(FinUPIData.BankName, parseddata.Response, FinUPIData.msgOK);


                                        }

                                    }
                                    else
                                    {
                                        // No credential blocks came back from the library, so the
                                        // request is dropped.
                                        UserDialogs.Instance.HideLoading();
                                        changebutton.IsEnabled = true;
                                        UserDialogs.Instance.Toast(FINUPIMSG.TRYAGAIN);

                                    }



                                }
                                else
                                {
                                    UserDialogs.Instance.HideLoading();
                                    changebutton.IsEnabled = true;
                                    UserDialogs.Instance.Toast(FINUPIMSG.COMMON_ERROR);
                                }





                            }
                            catch (Exception ex)
                            {

                                ex.ToString();
                                // Any exception after the button is disabled restores the UI the
                                // same way the other failure paths do.
                                UserDialogs.Instance.HideLoading();
                                changebutton.IsEnabled = true;
                                UserDialogs.Instance.Toast(FINUPIMSG.COMMON_ERROR);
                            }



                        }
                        else
                        {
                            ErrorLine.IsVisible = true;
                        }



                    }
                    catch (Exception socex)
                    {

                        socex.ToString();
                        // An exception raised before the inner try, such as a null entry text,
                        // shows the validation line.
                        ErrorLine.IsVisible = true;
                    }



                }
                else
                {
                    // Offline: nothing is sent and the button was never disabled.
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                }
            }

        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Reset on every appearance so the list stays hidden until the entry is focused again.
            dataa = "1";
            if (RanOnlyOnce)
            {
                RanOnlyOnce = false;
                UserDialogs.Instance.ShowLoading("Fetching your Accounts..");
                // Fetches the accounts behind a loading dialog; later appearances keep the
                // ItemsSource already set.
                await payeevm.GetAllDetails();
                UserDialogs.Instance.HideLoading();
                vpaPayees_.ItemsSource = payeevm.MaskedAccounts;




            }
        }
    }
}
