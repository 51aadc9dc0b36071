/*
 * Shows the details of one pending mandate collect request and lets the user reject it, accept it,
 * block its payee address, or save, share or copy a text summary of it. The request object passed
 * to the constructor is kept in pendinValue, which serves as the BindingContext, the source for
 * the labels filled in OnAppearing, and the input to every action. Reject builds a UpiMainRequest
 * from that object plus payer and device values held in static FinUPIData fields, sends it through
 * DataServices and returns to the navigation root. Accept hands the same object to
 * ConfirmMandateRequest, and Block sends only the payee address to the block service.
 */
namespace PrineRo.Views.Mandate.RequestMandate
{
    using System;
    using Acr.UserDialogs;
    using PrineRo.DataService;
    using PrineRo.Helpers;
    using PrineRo.Interface;
    using PrineRo.Model.PublicService.Request;
    using PrineRo.Model.PublicService.Response;
    using PrineRo.Model.RequestModel;
    using PrineRo.Views;
    using PrineRo.ViewModel;
    using Newtonsoft.Json;
    using Rg.Plugins.Popup.Services;
    using static Plugin.Permissions.Abstractions.PermissionStatus;
    using Plugin.Connectivity;
    using PrineRo.ObvaTro;
    using static PrineRo.ObvaTro.FinUPIData;
    using SQLite;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using System.Collections.Generic;
    using SQLiteNetExtensions.Extensions;
    using Plugin.Permissions.Abstractions;
    using Plugin.Permissions;
    using Plugin.Iconize;
    using System.Net.Http;
    using System.Threading.Tasks;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MandateApprovalDetails : ContentPage
    {
        /// <summary>
        /// The pending request this page shows. OnAppearing and every handler read it, so the
        /// constructor assigns it before the page can appear.
        /// </summary>
        public UpiPendingCollectRequestsResponseDetails pendinValue;
        private DBAccountDetails _bdModel = null;
        UpiPayerAccountDetails _upipayeraccount = new UpiPayerAccountDetails();
        UpiPayerDetails _upipayer = new UpiPayerDetails();
        UpiDeviceDetails _upidevicedetail = new UpiDeviceDetails();
        PyaInfoData _payinfo = null;
        List<UpiPayeeDetails> _upipayeedetail = new List<UpiPayeeDetails>();
        UpiCollectRequest _upiCollect = new UpiCollectRequest();
        DataServices service;
        private string fileName;
        /// <summary>
        /// A single-element credential type array, copied into the salt data's credType when
        /// rejecting.
        /// </summary>
        public string[] cred = { "mandate" };
        public MandateApprovalDetails(UpiPendingCollectRequestsResponseDetails pendingValue)
        {
            InitializeComponent();
            pendinValue = new UpiPendingCollectRequestsResponseDetails();
            pendinValue = pendingValue;
            _bdModel = new DBAccountDetails();
            _payinfo = new PyaInfoData();
            // One DataServices instance over a new RestClient, shared by the reject and block
            // calls.
            service = new DataServices(new RestClient());
            // The same request object becomes the page's binding context. The StackLayout tap
            // handlers below cast their sender's BindingContext back to this type, so their
            // layouts must carry this object as their context.
            BindingContext = pendinValue;


        }


        /// <summary>
        /// Rejects the request directly from this page, with no confirmation screen. The steps are:
        /// session check, connectivity check, a Yes/No prompt, building the request, a server call,
        /// then a message and a return to the navigation root.
        /// </summary>
        private async void BtnReject_Clicked(object sender, System.EventArgs e)
        {
           
            // When TSession.sessionTimeOut returns false for the stored FinUPIData.setOlderDate,
            // the whole main page is replaced with a new login page inside a fresh NavigationPage,
            // so back navigation cannot reach this page.
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
            }
            else
            {
                // When offline, only the network error alert is shown, and no request is built or
                // sent.
                if (CrossConnectivity.Current.IsConnected)
                {
                    // Answering "No" leaves the page and all fields unchanged.
                    if (await DisplayAlert("Confirm", "Do you want to Reject " + pendinValue.PayeeName + "?", "Yes", "No"))
                    {
                        UpiMainRequest _confirmReq = new UpiMainRequest();
                        // These assignments write to shared static FinUPIData state, so any code
                        // that later reads LibcredAlowed or LibCallType sees a null credential
                        // list and SENDMONEY.
                        FinUPIData.LibcredAlowed = null;
                        FinUPIData.LibCallType = FinUPIData.SENDMONEY;
                        string[] txnID = { pendinValue.TransactionId };
                        _payinfo = null;

                        // START-WORK FOR SALT USER
                        Salt hmacData = new Salt();
                        hmacData.appId = FinUPIData.applicationid;
                        hmacData.payeeAddr = pendinValue.PayeeAddress;
                        hmacData.payerAddr = null;
                        hmacData.deviceId = FinUPIData.deviceId;
                        hmacData.mobileNumber = FinUPIData.mobileNo;
                        hmacData.txnAmount = pendinValue.Amount;
                        hmacData.txnId = txnID;
                        hmacData.credType = cred;

                        try
                        {
                            //Collect INPUT
                            _upidevicedetail.APP = FinUPIData.applicationid;
                            _upidevicedetail.CAPABILITY = FinUPIData.CAPABILITY;
                            _upidevicedetail.MOBILE = FinUPIData.mobileNo;
                            _upidevicedetail.IP = FinUPIData.ip;
                            _upidevicedetail.LOCATION = FinUPIData.location;
                            _upidevicedetail.OS = FinUPIData.appOs;
                            _upidevicedetail.TYPE = FinUPIData.deviceType;
                            _upidevicedetail.GEOCODE = FinUPIData.geoCode;
                            _upidevicedetail.ID = FinUPIData.deviceId;

                            // The payer is identified by sequence number, code and name from
                            // FinUPIData. Its address is left null.
                            _upipayer.Address = null;
                            _upipayer.SequenceNumber = FinUPIData.payerSeqNum;
                            _upipayer.Type = FinUPIData.PERSON;
                            _upipayer.Code = FinUPIData.payerCode;
                            _upipayer.Name = FinUPIData.payermame;


                            _upipayeraccount.AccountNumber = null;
                            _upipayeraccount.AccountType = null;
                            // Only the address type ACCOUNT is set. The account number, type and
                            // IFSC are sent as null.
                            _upipayeraccount.AddressType = UpiAddressType.ACCOUNT;
                            _upipayeraccount.Ifsc = null;

                            // _upipayeedetail is a field that survives across taps. Clearing it
                            // keeps a second reject on the same page from sending two payees.
                            _upipayeedetail.Clear();

                            // Exactly one payee is sent: the requester's address and name with the
                            // request's amount, reusing the payer sequence number and code.
                            _upipayeedetail.Add(new UpiPayeeDetails()
                            {
                                Address = pendinValue.PayeeAddress,
                                Type = FinUPIData.PERSON,
                                SequenceNumber = FinUPIData.payerSeqNum,
                                Code = FinUPIData.payerCode,
                                Amount = pendinValue.Amount,
                                Name = pendinValue.PayeeName
                            });


                            _confirmReq.Amount = pendinValue.Amount;
                            _confirmReq.TransactionId = pendinValue.TransactionId;
                            _confirmReq.Note = pendinValue.Note;
                            // The request is sent as not accepted and not pre-approved, with
                            // transaction type COLLECTMANDATE. The amount, transaction id and note
                            // come straight from the pending request.
                            _confirmReq.IsCollectAccepted = false;
                            _confirmReq.IsPreApproved = false;
                            _confirmReq.TransactionType = "COLLECTMANDATE";
                            _confirmReq.PayerDetails = _upipayer;
                            _confirmReq.PayerDeviceDetails = _upidevicedetail;
                            _confirmReq.PayerAccountDetails = _upipayeraccount;

                            _confirmReq.PayeeDetails = _upipayeedetail;


                            // The assembled request is also kept in the _upiCollect field as its
                            // CollectRequestResponse.
                            _upiCollect.CollectRequestResponse = _confirmReq;


                        }
                        catch (Exception ex)
                        {

                        }

                        
                        try
                        {
                            // A one-second wait runs before the loading dialog appears and the
                            // call starts.
                            await Task.Delay(1000);
                            UserDialogs.Instance.ShowLoading("Request in progress....");
                            // The service returns a raw JSON string, which is deserialized into
                            // UpiMainResponse on the next lines.
                            string _response = await service.ConfirmMandateTransactionRequest(_confirmReq);
                            UserDialogs.Instance.HideLoading();
                            var mainResponse = JsonConvert.DeserializeObject<UpiMainResponse>(_response);
                            // "000" is the success code checked here. Both branches show the
                            // server's Response text and pop to the root. For example, code "000"
                            // with Response "Rejected" and any other code with "Failed" differ
                            // only in the message shown.
                            if (mainResponse.ResponseCode.Equals("000"))
                            {
                                await DisplayAlert(FinUPIData.BankName, mainResponse.Response, FinUPIData.msgOK);
                                await Navigation.PopToRootAsync();
                            }
                            else
                            {
                                await DisplayAlert(FinUPIData.BankName, mainResponse.Response, FinUPIData.msgOK);
                                await Navigation.PopToRootAsync();
                            }
                        }
                        catch (Exception ex)
                        {
                            // If the call, the deserialization or a null ResponseCode throws, the
                            // loading dialog is hidden and the page stays open with no message.
                            UserDialogs.Instance.HideLoading();
                        }
                    }
                }
                else
                {
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                }
            }
        }

        /// <summary>
        /// Accepting sends nothing from this page. It passes the same pending request to
        /// ConfirmMandateRequest after the same session and connectivity checks as reject.
        /// </summary>
        private async void BtnAccepy_Clicked(object sender, System.EventArgs e)
        {
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
            }
            else
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    // The push is not animated because the second argument is false.
                    await Navigation.PushAsync(new ConfirmMandateRequest(pendinValue), false);
                }
                else
                {
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                }
            }
        }

        /// <summary>
        /// Opens a fixed web address in the device's browser through Device.OpenUri.
        /// </summary>
        public async void OnURLClick(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://www.bank.example/"));
        }

        /// <summary>
        /// Asks for confirmation with the payee address, then asks the server to block that
        /// address. This handler runs no session or connectivity check before the call.
        /// </summary>
        private async void BtnBlock_Clicked(object sender, EventArgs e)
        {
            var result = await DisplayAlert("Confirm", "Do you want to Block " + pendinValue.PayeeAddress + "?", "Yes", "No");
            if (result)
            {
                string virtualAddress = FinUPIData.VirtualId;
                string VPA = pendinValue.PayeeAddress;
                try
                {
                UserDialogs.Instance.ShowLoading("Request in progress....");

                // Only the payee's virtual address is sent to the block service.
                string _response = await service.BlockMandatePendingRequest(VPA);
                UserDialogs.Instance.HideLoading();
                var responseValue = JsonConvert.DeserializeObject<UpiMainResponse>(_response);
                // On success the server's Response text is shown. On any other code a fixed retry
                // message is shown instead. In both cases the page pops to the root.
                if (responseValue.ResponseCode.Equals("000"))
                {
                    await DisplayAlert(FinUPIData.BankName, responseValue.Response, FinUPIData.msgOK);
                    await Navigation.PopToRootAsync();
                }
                else
                {
                    await DisplayAlert(FinUPIData.BankName, "Unable to process your request, please try again.", FinUPIData.msgOK);
                    await Navigation.PopToRootAsync();
                }
                }
                catch (Exception ex)
                {
                    // An exception during the call or parsing only hides the loading dialog and
                    // leaves the page open.
                    UserDialogs.Instance.HideLoading();
                }
            }
        }

        public void OnSaveTapp(object sender, EventArgs e)
        {
            try
            {


                var fileContents = (sender as Button).BindingContext;
            }
            catch (Exception ex)
            {

            }

        }

        public void OnSendTapp(object sender, EventArgs e)
        {
        }


        public void OnCopyTapp(object sender, EventArgs e)
        {

        }



        /// <summary>
        /// Runs each time the page becomes visible, including when returning from
        /// ConfirmMandateRequest, so the labels are refilled from pendinValue every time.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                lbl_payeename.Text = pendinValue.PayeeName;
                lbl_payeeadress.Text = pendinValue.PayeeAddress;
                lbl_amt.Text = pendinValue.Amount;
                lbl_remark.Text = pendinValue.Note;
                lbl_payeradress.Text = pendinValue.PayerAddress;
                lbl_transid.Text = pendinValue.TransactionId;
                // The request-date label is filled from ExpireOn.
                lbl_reqdate.Text = pendinValue.ExpireOn;
                lbl_custrefno.Text = pendinValue.CustomerRefId;
                lbl_merchantrefno.Text = pendinValue.MerchantRefId;
            }
            catch (Exception ex)
            {


            }

        }

        /// <summary>
        /// Builds a plain-text summary of the tapped layout's request, saves it through the
        /// platform ISaveFile service under the payee name, and shows the returned path in a toast.
        /// </summary>
        private void Save_TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var tappedStackLp = (StackLayout)sender;
            string Spath = "";
            {

                try
                {

                    var fileContents = (sender as StackLayout).BindingContext;
                    // If the binding context is not a UpiPendingCollectRequestsResponseDetails,
                    // the as-cast yields null and reading Value.PayeeName throws. The catch then
                    // shows the "Could not be saved" toast.
                    var Value = fileContents as UpiPendingCollectRequestsResponseDetails;
                    // Each field goes on its own line, and null fields concatenate as empty text.
                    // For example, payee "Shop" at "shop@x" with amount "10" gives a summary that
                    // starts with "Shop Payee Address - shop@x" and has "Amount - 10" on its fifth
                    // line. Send and Copy build identical text, so all three must change together.
                    string shareData = Value.PayeeName + " Payee Address - " + Value.PayeeAddress + Environment.NewLine
                                        + "Payer Name - " + Value.PayerName + Environment.NewLine
                                        + "Payer Address - " + Value.PayerAddress + Environment.NewLine
                                        + "Amount - " + Value.Amount + Environment.NewLine
                                        + "Customer RefID - " + Value.CustomerRefId + Environment.NewLine
                                        + "Transaction ID - " + Value.TransactionId + Environment.NewLine
                                        + "Expire On - " + Value.ExpireOn + Environment.NewLine
                                        + "Note - " + Value.Note;

                    // The value returned by SaveFile is only used for the toast message.
                    Spath = DependencyService.Get<ISaveFile>().SaveFile(Value.PayeeName, shareData);

                    UserDialogs.Instance.Toast("Saved at " + Spath);

                }
                catch (Exception ex)
                {
                    UserDialogs.Instance.Toast("Could not be saved");


                }

            }
        }

        /// <summary>
        /// Builds the same summary text and hands it to the platform IIShare service, with an empty
        /// second argument. Any failure is caught and nothing is shown.
        /// </summary>
        private void Send_TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {

            {

                var tappedStackLp = (StackLayout)sender;
                try
                {


                    var fileContents = (sender as StackLayout).BindingContext;
                    var Value = fileContents as UpiPendingCollectRequestsResponseDetails;
                    string shareData = Value.PayeeName + " Payee Address - " + Value.PayeeAddress + Environment.NewLine
                                        + "Payer Name - " + Value.PayerName + Environment.NewLine
                                        + "Payer Address - " + Value.PayerAddress + Environment.NewLine
                                        + "Amount - " + Value.Amount + Environment.NewLine
                                        + "Customer RefID - " + Value.CustomerRefId + Environment.NewLine
                                        + "Transaction ID - " + Value.TransactionId + Environment.NewLine
                                        + "Expire On - " + Value.ExpireOn + Environment.NewLine
                                        + "Note - " + Value.Note;

                    DependencyService.Get<IIShare>().Share(shareData, "");

                }
                catch (Exception ex)
                {

                }


            }
        }

        /// <summary>
        /// Builds the same summary text and places it on the clipboard through the platform
        /// IPlatFormHelper service.
        /// </summary>
        private void Copy_TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var tappedStackLp = (StackLayout)sender;
            {

                try
                {

                    var fileContents = (sender as StackLayout).BindingContext;
                    var Value = fileContents as UpiPendingCollectRequestsResponseDetails;
                    string shareData = Value.PayeeName + " Payee Address - " + Value.PayeeAddress + Environment.NewLine
                                        + "Payer Name - " + Value.PayerName + Environment.NewLine
                                        + "Payer Address - " + Value.PayerAddress + Environment.NewLine
                                        + "Amount - " + Value.Amount + Environment.NewLine
                                        + "Customer RefID - " + Value.CustomerRefId + Environment.NewLine
                                        + "Transaction ID - " + Value.TransactionId + Environment.NewLine
                                        + "Expire On - " + Value.ExpireOn + Environment.NewLine
                                        + "Note - " + Value.Note;

                    DependencyService.Get<IPlatFormHelper>().CopyToClipboard(shareData);

                }
                catch (Exception ex)
                {


                }

            }

            // This toast sits outside the try block, so it is shown even when building or copying
            // the text threw.
            UserDialogs.Instance.Toast("Copied to Clipboard");
        }

    }
}
