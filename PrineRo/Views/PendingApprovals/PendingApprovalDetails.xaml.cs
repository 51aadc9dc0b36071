/*
 * Shows one pending collect request and lets the user reject, accept or block it, or save, share
 * or copy its details as text. The constructor stores the request and makes it the page's
 * BindingContext, and OnAppearing copies its fields into labels. Reject builds a UpiMainRequest
 * marked as not accepted and posts it through DataServices. Accept only opens ConfirmRequest with
 * the same object, and Block posts the payee address. Save, Send and Copy read the request back
 * from the tapped StackLayout's BindingContext, build the same multi-line text and pass it to a
 * platform service resolved through DependencyService.
 */
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Interface;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.SecureStorage;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.PendingApprovals
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PendingApprovalDetails : ContentPage
    {
        /// <summary>
        /// The request on display; it is set once by the constructor and read by every handler and
        /// by OnAppearing.
        /// </summary>
        public UpiPendingCollectRequestsResponseDetails pendinValue;
        /// <summary>
        /// Request parts that only the reject handler fills; they are fields, so values set on one
        /// reject stay on the same instances for the next.
        /// </summary>
        UpiPayerAccountDetails _upipayeraccount = new UpiPayerAccountDetails();
        UpiPayerDetails _upipayer = new UpiPayerDetails();
        UpiDeviceDetails _upidevicedetail = new UpiDeviceDetails();
        /// <summary>
        /// The reject handler appends one payee entry to this list on each call and then assigns
        /// the whole list as PayeeDetails.
        /// </summary>
        List<UpiPayeeDetails> _upipayeedetail = new List<UpiPayeeDetails>();
        DBAccountDetails _bdModel;
        PyaInfoData _payinfo;
        /// <summary>
        /// Receives the assembled reject request as CollectRequestResponse once the build step
        /// finishes without an exception.
        /// </summary>
        UpiCollectRequest _upiCollect = new UpiCollectRequest();
        DataServices service;
        private string fileName;
        public PendingApprovalDetails(Model.PublicService.Response.UpiPendingCollectRequestsResponseDetails pendingValue)
        {
            InitializeComponent();
            this.pendinValue = new UpiPendingCollectRequestsResponseDetails();
            this.pendinValue = pendingValue;
            _bdModel = new DBAccountDetails();
            _payinfo = new PyaInfoData();
            // Service that sends the reject and block calls; each call returns a raw JSON string
            // that the handler deserializes itself.
            service = new DataServices(new RestClient());
            // Child elements inherit this context unless the XAML sets their own, which is how the
            // tap handlers below get the request back from their StackLayout.
            this.BindingContext = this.pendinValue;
        }

        async void BtnReject_Clicked(object sender, EventArgs e)
        {
            // When TSession.sessionTimeOut returns false, the user is sent to login; replacing
            // MainPage with a new NavigationPage drops the whole current navigation stack.
            bool isLoginRequired = TSession.sessionTimeOut(FinUPIData.setOlderDate);
            if (!isLoginRequired)
            {
                App.Current.MainPage = new NavigationPage(new NewLogin());
                return;
            }
            else
            {
                var current = Plugin.Connectivity.CrossConnectivity.Current;

                // Connectivity is checked before the confirmation dialog, so an offline user never
                // sees the prompt and gets only the network error.
                if (current.IsConnected)
                {
                    // Answering "No" ends the handler with nothing built or sent.
                    if (await DisplayAlert("Confirm", "Do you want to Reject " + pendinValue.PayeeName + " Request?", "Yes", "No"))
                    {
                        
                        UpiMainRequest _confirmReq = new UpiMainRequest();

                        // Shared FinUPIData state is changed here, before any request is built, so
                        // it stays changed even if the user later sees an error.
                        FinUPIData.LibcredAlowed = null;
                        FinUPIData.LibCallType = FinUPIData.SENDMONEY;
                        UpiPaymentTxn _upiPayment = new UpiPaymentTxn();
                        _payinfo = null;
                        // The transaction id is wrapped in a one-element array because Salt.txnId
                        // holds an array.
                        string[] _tranid = { pendinValue.TransactionId };
                        Salt _salt = new Salt();

                        _salt.appId = FinUPIData.applicationid;
                        _salt.payeeAddr = pendinValue.PayeeAddress;
                        _salt.payerAddr = null;
                        _salt.deviceId = FinUPIData.deviceId;
                        _salt.mobileNumber = FinUPIData.mobileNo;
                        _salt.txnAmount = pendinValue.Amount;
                        _salt.txnId = _tranid;
                        // An exception while assembling the request is swallowed, and the send
                        // below still runs with whatever fields had been set by then.
                        try
                        {
                            _upidevicedetail.APP = FinUPIData.applicationid;
                            _upidevicedetail.CAPABILITY = FinUPIData.CAPABILITY;
                            _upidevicedetail.MOBILE = FinUPIData.mobileNo;
                            _upidevicedetail.IP = FinUPIData.ip;
                            _upidevicedetail.LOCATION = FinUPIData.location;
                            _upidevicedetail.OS = FinUPIData.appOs;
                            _upidevicedetail.TYPE = FinUPIData.deviceType;
                            _upidevicedetail.GEOCODE = FinUPIData.geoCode;
                            _upidevicedetail.ID = FinUPIData.deviceId;

                            // Payer address and all account fields are sent as null; only
                            // AddressType gets a value.
                            _upipayer.Address = null;
                            _upipayer.SequenceNumber = FinUPIData.payerSeqNum;
                            _upipayer.Type = FinUPIData.PERSON;
                            _upipayer.Code = FinUPIData.payerCode;
                            _upipayer.Name = FinUPIData.payermame;

                            _upipayeraccount.AccountNumber = null;
                            _upipayeraccount.AccountType = null;
                            _upipayeraccount.AddressType = UpiAddressType.ACCOUNT;
                            _upipayeraccount.Ifsc = null;

                            // The payee's sequence number and code come from the payer values in
                            // FinUPIData, while address, amount and name come from the pending
                            // request.
                            _upipayeedetail.Add(new UpiPayeeDetails { Address = pendinValue.PayeeAddress, Type = FinUPIData.PERSON, SequenceNumber = FinUPIData.payerSeqNum, Code = FinUPIData.payerCode, Amount = pendinValue.Amount, Name = pendinValue.PayeeName });
                            _upiPayment.initiationMode = "00";
                            _upiPayment.purpose = "00";
                            _confirmReq.Amount = pendinValue.Amount;
                            _confirmReq.TransactionId = pendinValue.TransactionId;
                            _confirmReq.Note = pendinValue.Note;
                            // IsCollectAccepted set to false is what marks this request as a
                            // rejection rather than an acceptance.
                            _confirmReq.IsCollectAccepted = false;
                            _confirmReq.IsPreApproved = false;
                            _confirmReq.TransactionType = "Otp";
                            _confirmReq.PayerDetails = _upipayer;
                            _confirmReq.PayerDeviceDetails = _upidevicedetail;
                            _confirmReq.PayerAccountDetails = _upipayeraccount;
                            _confirmReq.PayeeDetails = _upipayeedetail;
                            _confirmReq.PaymentTxn = _upiPayment;

                            _upiCollect.CollectRequestResponse = _confirmReq;
                        }
                        catch (System.Exception ex)
                        {

                        }
                        try
                        {
                            // The one-second wait runs before the loader is shown, so for that
                            // second the screen gives no sign of progress.
                            await Task.Delay(1000);
                            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Request in progress....");
                            string s = await service.ConfirmTransactionRequest(_confirmReq);
                            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                            UpiMainResponse _responseJsObj = JsonConvert.DeserializeObject<Model.RequestModel.UpiMainResponse>(s);
                            // Both branches show the server's Response text and return to the root
                            // page, so "000" and any other code end the same way for the user; a
                            // failed call, bad JSON or a null ResponseCode lands in the catch
                            // instead, which hides the loader and keeps this page open.
                            if (_responseJsObj.ResponseCode.Equals("000"))
                            {
                                await DisplayAlert(FinUPIData.BankName, _responseJsObj.Response, FinUPIData.msgOK);
                                await Navigation.PopToRootAsync();
                            }
                            else
                            {
                                await DisplayAlert(FinUPIData.BankName, _responseJsObj.Response, FinUPIData.msgOK);
                                await Navigation.PopToRootAsync();
                            }
                        }
                        catch (System.Exception ex)
                        {
                            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                            await DisplayAlert(FinUPIData.BankName, "Unable to process your request, please try again.", FinUPIData.msgOK);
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
        /// Accept does not call the server here: after the same session and connectivity checks, it
        /// pushes ConfirmRequest with this request and no animation.
        /// </summary>
        async void BtnAccepy_Clicked(object sender, EventArgs e)
        {
            bool isLoginRequired = TSession.sessionTimeOut(FinUPIData.setOlderDate);
            if (!isLoginRequired)
            {
                App.Current.MainPage = new NavigationPage(new NewLogin());
                return;
            }
            else
            {
                var current = Plugin.Connectivity.CrossConnectivity.Current;

                if (current.IsConnected)
                {
                    await Navigation.PushAsync(new ConfirmRequest(pendinValue), false);                  
                }
                else
                {
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                }
            }
        }

        /// <summary>
        /// Block runs no session or connectivity check; a network failure surfaces only through the
        /// catch, which shows the generic message.
        /// </summary>
        async void BtnBlock_Clicked(object sender, EventArgs e)
        {
            if (await DisplayAlert("Confirm", "Do you want to Block " + pendinValue.PayeeAddress + "?", "Yes", "No"))
            {
                string _virtulAddress = FinUPIData.VirtualId;
                // Only the payee address is sent to the block service.
                string keytoBlock = pendinValue.PayeeAddress;
                Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Request in progress....");
                try
                {
                    string s = await service.BlockPendingRequest(keytoBlock);
                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                    UpiMainResponse _responseJsObj = JsonConvert.DeserializeObject<Model.RequestModel.UpiMainResponse>(s);
                    if (_responseJsObj.ResponseCode.Equals("000"))
                    {
                        await DisplayAlert(FinUPIData.BankName, _responseJsObj.Response, FinUPIData.msgOK);
                        await Navigation.PopToRootAsync();
                    }
                    else
                    {
                        // Unlike reject, a non-"000" reply here shows a fixed message instead of
                        // the server text, but it still returns to the root page.
                        await DisplayAlert(FinUPIData.BankName, "Unable to process your request, please try again.", FinUPIData.msgOK);
                        await Navigation.PopToRootAsync();
                    }
                }
                catch (System.Exception)
                {
                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                    await DisplayAlert(FinUPIData.BankName, "Unable to process your request, please try again.", FinUPIData.msgOK);
                }
            }

        }
        public void OnSaveTapp(object sender, EventArgs e)
        {
            try
            {
                // The cast throws if the sender is not a Button, and the catch swallows that; the
                // context read is not used further.
                var mi = ((Button)sender);
                var pendingValue = mi.BindingContext;
            }
            catch (System.Exception)
            {
            }
        }

        public void OnSendTapp(object sender, EventArgs e)
        {

        }

        public void OnCopyTapp(object sender, EventArgs e)
        {

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // The UPI ID comes from secure storage under the key "VirtaulSetting", spelled as
                // the key stands, not from the request.
                upiidtext.Text = "UPI ID: " + CrossSecureStorage.Current.GetValue("VirtaulSetting");
                // Labels are refilled every time the page appears, so returning from
                // ConfirmRequest shows the stored request again; the request-date label gets
                // ExpireOn.
                lbl_payeename.Text = pendinValue.PayeeName;
                lbl_payeeadress.Text = pendinValue.PayeeAddress;
                lbl_amt.Text = pendinValue.Amount;
                lbl_remark.Text = pendinValue.Note;
                lbl_payeradress.Text = pendinValue.PayerAddress;
                lbl_transid.Text = pendinValue.TransactionId;
                lbl_reqdate.Text = pendinValue.ExpireOn;
                lbl_custrefno.Text = pendinValue.CustomerRefId;
            }
            catch (System.Exception ex)
            {
                
            }
        }

        private void Save_TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // This cast is outside the try, so a sender that is not a StackLayout throws here
            // without the failure toast.
            var stackLayout = (StackLayout)sender;
            string value = "";
            try
            {
                var pendingValue = ((StackLayout)sender).BindingContext;
                // If the context is not this type, "as" gives null and the next line throws a
                // NullReferenceException, which the catch turns into "Could not be saved".
                UpiPendingCollectRequestsResponseDetails Item = pendingValue as UpiPendingCollectRequestsResponseDetails;
                // The first line reads as the payee name followed directly by " Payee Address -
                // ..." (for example "Ravi Payee Address - r@bank"), then one "Label - value" field
                // per line, ending with the note.
                string appandv = Item.PayeeName
                        + " Payee Address - " + Item.PayeeAddress + System.Environment.NewLine
                        + "Payer Name - " + Item.PayerName + System.Environment.NewLine
                        + "Payer Address - " + Item.PayerAddress + System.Environment.NewLine
                        + "Amount - " + Item.Amount + System.Environment.NewLine
                        + "Customer RefID - " + Item.CustomerRefId + System.Environment.NewLine
                        + "Transaction ID - " + Item.TransactionId + System.Environment.NewLine
                        + "Expire On - " + Item.ExpireOn + System.Environment.NewLine
                        + "Note - " + Item.Note;
                // The platform service gets the payee name and the text, and the string it returns
                // is shown in the toast as the save location.
                value = DependencyService.Get<ISaveFile>().SaveFile(Item.PayeeName,appandv);
                Acr.UserDialogs.UserDialogs.Instance.Toast("Saved at "+value);
            }
            catch(System.Exception ex)
            {
                Acr.UserDialogs.UserDialogs.Instance.Toast("Could not be saved");
            }
        }

        private void Send_TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var stackLayout = (StackLayout)sender;
            try
            {
                var pendingValue = ((StackLayout)sender).BindingContext;
                UpiPendingCollectRequestsResponseDetails Item = pendingValue as UpiPendingCollectRequestsResponseDetails;
                string appandv = Item.PayeeName
                        + " Payee Address - " + Item.PayeeAddress + System.Environment.NewLine
                        + "Payer Name - " + Item.PayerName + System.Environment.NewLine
                        + "Payer Address - " + Item.PayerAddress + System.Environment.NewLine
                        + "Amount - " + Item.Amount + System.Environment.NewLine
                        + "Customer RefID - " + Item.CustomerRefId + System.Environment.NewLine
                        + "Transaction ID - " + Item.TransactionId + System.Environment.NewLine
                        + "Expire On - " + Item.ExpireOn + System.Environment.NewLine
                        + "Note - " + Item.Note;
                // The same text is handed to the platform share service with an empty second
                // argument.
                DependencyService.Get<IIShare>().Share(appandv, "");
            }
            catch (System.Exception)
            {
            }
        }

        private void Copy_TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var stackLayout = (StackLayout)sender;
            try
            {
                var pendingValue = ((StackLayout)sender).BindingContext;
                UpiPendingCollectRequestsResponseDetails Item = pendingValue as UpiPendingCollectRequestsResponseDetails;
                string appandv = Item.PayeeName
                        + " Payee Address - " + Item.PayeeAddress + System.Environment.NewLine
                        + "Payer Name - " + Item.PayerName + System.Environment.NewLine
                        + "Payer Address - " + Item.PayerAddress + System.Environment.NewLine
                        + "Amount - " + Item.Amount + System.Environment.NewLine
                        + "Customer RefID - " + Item.CustomerRefId + System.Environment.NewLine
                        + "Transaction ID - " + Item.TransactionId + System.Environment.NewLine
                        + "Expire On - " + Item.ExpireOn + System.Environment.NewLine
                        + "Note - " + Item.Note;
                DependencyService.Get<IPlatFormHelper>().CopyToClipboard(appandv);
            }
            catch (System.Exception)
            {
            }
            // This toast sits after the try/catch, so it appears even when building or copying the
            // text failed.
            Acr.UserDialogs.UserDialogs.Instance.Toast("Copied to Clipboard");
        }
    }
}
