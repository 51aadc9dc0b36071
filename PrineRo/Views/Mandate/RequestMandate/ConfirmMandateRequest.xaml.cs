/*
 * Shows a pending collect-mandate request with its payee name and amount locked. The user picks
 * one of their own masked accounts from a list and confirms. After session, connectivity and field
 * checks and a confirmation alert, the page collects UPI credentials from a platform library
 * service and posts a COLLECTMANDATE confirmation through DataServices. The page then shows the
 * server's message and returns to the navigation root. OnAppearing fills the account list, the
 * entry's focus events show or hide it, and a tap on an item puts the account text that
 * PayAcc_Clicked later parses into the entry.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Acr.UserDialogs;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Interface;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.Mandate.RequestMandate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmMandateRequest : ContentPage
    {
        /// <summary>
        /// Local account store, queried by account number for the credential types, bank name,
        /// number, type and IFSC of the chosen account.
        /// </summary>
        private DBAccountDetails _bdModel;
        /// <summary>
        /// Payment details handed to the UPI library together with the salt; filled only after the
        /// user confirms.
        /// </summary>
        private PyaInfoData _payinfo;
        /// <summary>
        /// The pending request being confirmed; it supplies the payee and payer addresses, amount,
        /// transaction id, note and displayed payee name.
        /// </summary>
        private Model.PublicService.Response.UpiPendingCollectRequestsResponseDetails pendinValue;
        private DataServices service;
        private UpiPayerAccountDetails _upipayeraccount = new UpiPayerAccountDetails();
        private UpiPayerDetails _upipayer = new UpiPayerDetails();
        private UpiDeviceDetails _upidevicedetail = new UpiDeviceDetails();
        /// <summary>
        /// These request parts are page fields reused on every tap of the pay button; the payee
        /// list is cleared before each build so it holds exactly one payee.
        /// </summary>
        private List<UpiPayeeDetails> _upipayeedetail = new List<UpiPayeeDetails>();
        private Model.PublicService.Request.UpiCollectRequest _upiCollect = new Model.PublicService.Request.UpiCollectRequest();
        /// <summary>
        /// Focus-state flag: "2" once the entry gains focus, reset to "1" in the constructor and in
        /// each OnAppearing; the unfocus handler shows the account list only when it is "2".
        /// </summary>
        public string dataa = "1";
        /// <summary>
        /// Credential types named in the salt sent to the UPI library.
        /// </summary>
        public string[] cred = { "mandate" };
        /// <summary>
        /// Supplies MaskedAccounts for the account list; loaded in OnAppearing, not here.
        /// </summary>
        PayeeVM payeevm = new PayeeVM();
        /// <summary>
        /// Prefills name and amount from the pending request and disables both, so validation later
        /// checks the request's own values rather than user input.
        /// </summary>
        public ConfirmMandateRequest(Model.PublicService.Response.UpiPendingCollectRequestsResponseDetails pendinValue)
        {
            InitializeComponent();
            this.pendinValue = pendinValue;
            _bdModel = new DBAccountDetails();
            _payinfo = new PyaInfoData();
            payName.FinEntryText = pendinValue.PayeeName;
            payName.FinIsEnabled = false;
            // Single service instance used for the confirmation call in PayAcc_Clicked.
            service = new DataServices(new RestClient());
            payAmnt.FinEntryText = pendinValue.Amount;
            payAmnt.FinIsEnabled = false;
            payAcc.Clicked += PayAcc_Clicked;
            vpaPayeeEntry.Focused += VpaPayeeEntry_Focused;
            vpaPayeeEntry.Unfocused += VpaPayeeEntry_Unfocused;
            dataa = "1";
        }

        /// <summary>
        /// Runs after focus leaves the entry; because the focus handler always sets the flag to "2"
        /// first, leaving the entry normally reveals the account list.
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
        /// The entry acts as a picker, not a text field, so the soft keyboard is hidden as soon as
        /// it gains focus.
        /// </summary>
        private void VpaPayeeEntry_Focused(object sender, FocusEventArgs e)
        {
            DependencyService.Get<IKeyboardHide>().HideKeyboard();
            dataa = "2";
        }

        /// <summary>
        /// Copies the tapped item's text into the entry; PayAcc_Clicked takes the account number as
        /// everything before the first '(', so that text must begin with the account number.
        /// </summary>
        private async void vpaPayeeList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            vpaPayeeEntry.Text = e.Item.ToString();
            ErrorLine.IsVisible = false;
            vpaPayees_.IsVisible = false;

        }

        /// <summary>
        /// Guards run in order (session, network, fields, user confirmation), and each failing
        /// guard ends the handler before any credentials are requested.
        /// </summary>
        private async void PayAcc_Clicked(object sender, EventArgs e)
        {
            // An expired session replaces the whole main page with a new login page, dropping this
            // navigation stack.
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
            }
            else
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    try
                    {
                        #region verify payname and payammnt
                        // Each failed field check sets the field's error text and returns before
                        // the confirmation alert.
                        if (String.IsNullOrEmpty(payName.FinEntryText))
                        {
                            payName.FinIsValid = true;
                            payName.FinErrorText = "Please enter Payee Name";
                            return;
                        }
                        else if (Regex.IsMatch(payName.FinEntryText, "^[0-9]*$"))
                        {
                            payName.FinIsValid = false;
                            payName.FinIsValid = true;
                            payName.FinErrorText = "Please enter valid Payee Name";
                            return;
                        }
                        if (String.IsNullOrEmpty(payAmnt.FinEntryText))
                        {
                            payAmnt.FinIsValid = true;
                            payAmnt.FinErrorText = "Pleas enter some amount";
                            return;
                        }
                        else if (!Regex.IsMatch(payAmnt.FinEntryText, "^(\\d{0,6}|(\\d))(\\.\\d{0,2})?$"))
                        {
                            payAmnt.FinIsValid = false;
                            payAmnt.FinIsValid = true;
                            payAmnt.FinErrorText = "Please enter valid Amount";
                            return;
                        }
                        // An empty selection shows ErrorLine; if Text is null, ToString throws and
                        // the outer catch shows the same ErrorLine.
                        if (string.IsNullOrEmpty(vpaPayeeEntry.Text.ToString()))
                        {
                            ErrorLine.IsVisible = true;
                            return;
                        }
                        #endregion
                        try
                        {
                            // Answering "No" ends the handler with no request and no message.
                            bool answer = await DisplayAlert("Confirm", "Do you want to pay " + pendinValue.PayeeName, "Yes", "No");
                            if (answer)
                            {
                                // For entry text "XXXX1234(Savings)" this yields "XXXX1234".
                                string AccNo = vpaPayeeEntry.Text.Split('(')[0];
                                var _confirmReq = new UpiMainRequest();
                                // The account's allowed credential types and the send-money call
                                // type go into shared FinUPIData fields before the library opens.
                                var _accdetails = _bdModel.getAccountCredAllowed(AccNo);
                                FinUPIData.LibcredAlowed = _accdetails.CredsAllowed;
                                FinUPIData.LibCallType = FinUPIData.SENDMONEY;
                                FinUPIData.SENDMONEY_TYPE = FinUPIData.SENDMONEY_WITH_VIRTUAL;
                                _payinfo.accNum = AccNo;
                                _payinfo.BankName = _accdetails.BankName;
                                _payinfo.amount = pendinValue.Amount;
                                _payinfo.payeeName = pendinValue.PayeeAddress;
                                _payinfo.txnId = pendinValue.TransactionId;
                                FinUPIData.transactionId = pendinValue.TransactionId;
                                // The salt carries transaction ids as an array, here holding the
                                // single pending id.
                                var txnidarr = new[] { FinUPIData.transactionId };
                                _payinfo.txnNote = "Collect Pay";
                                // The salt describes the transaction (app, addresses, device,
                                // mobile, amount, id, credential type) to the credential library.
                                Salt varSalt = new Salt();
                                varSalt.appId = FinUPIData.applicationid;
                                varSalt.payeeAddr = pendinValue.PayeeAddress;
                                varSalt.payerAddr = pendinValue.PayerAddress;
                                varSalt.deviceId = FinUPIData.deviceId;
                                varSalt.mobileNumber = FinUPIData.mobileNo;
                                varSalt.txnAmount = pendinValue.Amount;
                                varSalt.txnId = txnidarr;
                                varSalt.credType = cred;


                                // If MainUtility reports the library is not ready, an error toast
                                // is shown and no credentials are requested.
                                if (MainUtility.IsReadyToOpenLib())
                                {
                                    var credentials = await DependencyService.Get<IClService>().openUPILibray(varSalt, _payinfo, FinUPIData.deviceId, FinUPIData.mobileNo);

                                    // An empty credential list shows a try-again toast and sends
                                    // nothing.
                                    if (credentials.Count > 0)
                                    {
                                        try
                                        {
                                            // Device fields all come from shared FinUPIData values
                                            // set elsewhere in the app.
                                            _upidevicedetail.APP = FinUPIData.applicationid;
                                            _upidevicedetail.CAPABILITY = FinUPIData.CAPABILITY;
                                            _upidevicedetail.MOBILE = FinUPIData.mobileNo;
                                            _upidevicedetail.IP = FinUPIData.ip;
                                            _upidevicedetail.LOCATION = FinUPIData.location;
                                            _upidevicedetail.OS = FinUPIData.appOs;
                                            _upidevicedetail.TYPE = FinUPIData.deviceType;
                                            _upidevicedetail.GEOCODE = FinUPIData.geoCode;
                                            _upidevicedetail.ID = FinUPIData.deviceId;

                                            _upipayer.Address = pendinValue.PayerAddress;
                                            _upipayer.SequenceNumber = FinUPIData.payerSeqNum;
                                            _upipayer.Type = FinUPIData.PERSON;
                                            _upipayer.Code = FinUPIData.payerCode;
                                            _upipayer.Name = FinUPIData.payermame;

                                            // Payer account details come from the stored account
                                            // looked up by the parsed number, with the address
                                            // type fixed to ACCOUNT.
                                            _upipayeraccount.AccountNumber = _accdetails.AccountNumber;
                                            _upipayeraccount.AccountType = _accdetails.AccountType;
                                            _upipayeraccount.AddressType = UpiAddressType.ACCOUNT;
                                            _upipayeraccount.Ifsc = _accdetails.Ifsc;

                                            _upipayeedetail.Clear();
                                            _upipayeedetail.Add(new UpiPayeeDetails { Address = pendinValue.PayeeAddress, Type = FinUPIData.PERSON, SequenceNumber = FinUPIData.payerSeqNum, Code = FinUPIData.payerCode, Amount = pendinValue.Amount, Name = pendinValue.PayeeName });


                                            // Amount is read from the locked field, which holds
                                            // the pending request's amount.
                                            _confirmReq.Amount = payAmnt.FinEntryText;
                                            _confirmReq.TransactionId = pendinValue.TransactionId;
                                            _confirmReq.Note = pendinValue.Note;
                                            // Marks the collect request as accepted and not
                                            // pre-approved; TransactionType selects the mandate
                                            // flow on the service side.
                                            _confirmReq.IsCollectAccepted = true;
                                            _confirmReq.IsPreApproved = false;

                                            _confirmReq.TransactionType = "COLLECTMANDATE";

                                            _confirmReq.CredDetails = credentials;
                                            _confirmReq.PayerDetails = _upipayer;
                                            _confirmReq.PayerDeviceDetails = _upidevicedetail;
                                            _confirmReq.PayerAccountDetails = _upipayeraccount;
                                            _confirmReq.PayeeDetails = _upipayeedetail;
                                            // The built request is also stored on _upiCollect, but
                                            // the call below sends _confirmReq directly.
                                            _upiCollect.CollectRequestResponse = _confirmReq;
                                        }
                                        catch (Exception)
                                        {

                                        }

                                        try
                                        {
                                            await Task.Delay(500);
                                            UserDialogs.Instance.ShowLoading("Request in progress....");
                                            // The reply is a JSON string parsed into
                                            // UpiMainResponse; "000" is the success code, but both
                                            // branches show the server's Response text and pop to
                                            // root.
                                            var respoconfirm = await service.ConfirmMandateTransactionRequest(_confirmReq);
                                            UserDialogs.Instance.HideLoading();
                                            var _confirmRes = JsonConvert.DeserializeObject<UpiMainResponse>(respoconfirm);
                                            if (_confirmRes.ResponseCode.Equals("000"))
                                            {
                                                await DisplayAlert(FinUPIData.BankName, _confirmRes.Response, FinUPIData.msgOK);
                                                await Navigation.PopToRootAsync();
                                            }
                                            else
                                            {
                                                await DisplayAlert(FinUPIData.BankName, _confirmRes.Response, FinUPIData.msgOK);
                                                await Navigation.PopToRootAsync();
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // A failure while sending or parsing hides the loading
                                            // dialog, shows a generic error toast and leaves the
                                            // user on this page.
                                            UserDialogs.Instance.HideLoading();
                                            UserDialogs.Instance.Toast(FINUPIMSG.COMMON_ERROR);
                                        }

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
                        }
                        catch (Exception ex)
                        {
                            ex.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                        ErrorLine.IsVisible = true;
                    }
                }
                else
                {
                    // Without a connection only an alert is shown, and the user stays on the page
                    // to retry.
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                }
            }
        }
        /// <summary>
        /// Reloads the masked account list on every appearance and resets the focus flag so the
        /// list is hidden until the entry is focused again.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            dataa = "1";
            UserDialogs.Instance.ShowLoading("Loading data in progress....");
            await payeevm.GetAllDetails();
            vpaPayees_.ItemsSource = payeevm.MaskedAccounts;
            UserDialogs.Instance.HideLoading();
        }
    }
}
