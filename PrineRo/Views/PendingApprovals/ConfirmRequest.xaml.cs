/*
 * Shows one pending collect request for the user to approve, with payee name and amount locked,
 * and pays it from an account picked in a list. The constructor fills the locked fields and wires
 * the handlers, and OnAppearing loads the picker list. The pay button checks the session and the
 * network, validates the form and asks for confirmation. It then gathers credentials from the
 * platform's UPI library through IClService. Last, it sends a UpiMainRequest through DataServices
 * and shows either a result panel or the server's message. Several request objects are page
 * fields, refilled on every tap, and FinUPIData static fields carry values between this page and
 * the library.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Plugin.Connectivity;
using Plugin.SimpleAudioPlayer;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using PrineRo.Interface;
using PrineRo.DataService;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.PublicService.Response;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using Plugin.SecureStorage;

namespace PrineRo.Views.PendingApprovals
{
    public partial class ConfirmRequest : ContentPage
    {

        /// <summary>
        /// These request parts live for the whole page, so a second tap overwrites the same
        /// instances instead of creating new ones.
        /// </summary>
        UpiPayerAccountDetails _upipayeraccount = new UpiPayerAccountDetails();
        UpiPayerDetails _upipayer = new UpiPayerDetails();
        UpiDeviceDetails _upidevicedetail = new UpiDeviceDetails();
        /// <summary>
        /// Holds exactly one payee per send, because the pay handler clears it before adding.
        /// </summary>
        List<UpiPayeeDetails> _upipayeedetail = new List<UpiPayeeDetails>();
        UpiCollectRequest _upiCollect = new UpiCollectRequest();
        PayeeVM payeevm = new PayeeVM();
        DBAccountDetails _bdModel;
        PyaInfoData _payinfo;
        UpiPendingCollectRequestsResponseDetails pendinValue;
        DataServices service;
        /// <summary>
        /// Focus state for the account picker: "1" means idle and "2" means the entry has been
        /// focused. The unfocus handler reads it to decide whether the list stays visible.
        /// </summary>
        public string dataa = "1";

        /// <summary>
        /// Passed to the library as the salt's credType for every request made from this page.
        /// </summary>
        public string[] cred = { "collect" };
        public ConfirmRequest(UpiPendingCollectRequestsResponseDetails pendinValue)
        {
            InitializeComponent();
            this.pendinValue = pendinValue;
            // Writes the payee name into shared static state that other code may read, before any
            // validation runs.
            FinUPIData.BeneNameCL = pendinValue.PayeeName;
             _bdModel = new DBAccountDetails();
            _payinfo = new PyaInfoData();
            // Payee name and amount come only from the pending request and are disabled, so the
            // validation in the pay handler checks these preset values, not user input.
            payName.FinEntryText = pendinValue.PayeeName;
            payName.FinIsEnabled = false;
            service = new DataServices(new RestClient());
            payAmnt.FinEntryText = pendinValue.Amount;
            payAmnt.FinIsEnabled = false;
            payAcc.Clicked += PayAcc_Clicked;
            vpaPayeeEntry.Focused += VpaPayeeEntry_Focused;
            vpaPayeeEntry.Unfocused += VpaPayeeEntry_Unfocused;
            // Reset here and again in OnAppearing, so the picker starts hidden until the entry
            // gains focus.
            dataa = "1";
            backbtn.Clicked += Backbtn_Clicked;
        }

        private async void Backbtn_Clicked(object sender, EventArgs e)
        {
            // Drops every page above the root rather than going back one level.
            await Navigation.PopToRootAsync();
        }

        /// <summary>
        /// Focused always sets "2" first, so after a focus and blur the list is shown. Only a reset
        /// to "1" in OnAppearing hides it on the next blur.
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

        private void VpaPayeeEntry_Focused(object sender, FocusEventArgs e)
        {
            // The entry works as a trigger for the account list, not as a text field, so the soft
            // keyboard is hidden as soon as it gains focus.
            DependencyService.Get<IKeyboardHide>().HideKeyboard();
            dataa = "2";
        }

        private async void vpaPayeeList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The tapped item's ToString text becomes the entry value; the pay handler later cuts
            // the account number from it at the first '('.
            vpaPayeeEntry.Text = e.Item.ToString();
            ErrorLine.IsVisible = false;
            vpaPayees_.IsVisible = false;

        }

        private async void PayAcc_Clicked(object sender, EventArgs e)
        {

            // When the session check fails, the app root is replaced by a fresh login page, which
            // discards the whole navigation stack, and nothing else in the handler runs.
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
            }
            else
            {


                // An offline device gets an alert and no request is built.
                if (CrossConnectivity.Current.IsConnected)
                {
                    try
                    {
                        // The checks run in order and each one returns at the first failure, so
                        // only one error message is shown at a time.
                        if (string.IsNullOrEmpty(payName.FinEntryText))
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
                        else if (string.IsNullOrEmpty(payAmnt.FinEntryText))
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
                        else if (string.IsNullOrEmpty(vpaPayeeEntry.Text.ToString()))
                        {
                            ErrorLine.IsVisible = true;
                            return;

                        }
                        else
                        {
                            try
                            {
                                // Nothing is sent unless the user answers Yes; answering No simply
                                // ends the handler.
                                if (await DisplayAlert("Confirm", "Do you want to pay " + pendinValue.PayeeName, "Yes", "No"))
                                {
                                    string acc = vpaPayeeEntry.Text.ToString();
                                    // Keeps the text before the first '(' as the account key. For
                                    // example, "1234XXXX(Savings)" gives "1234XXXX", and text
                                    // without '(' is used whole.
                                    string[] splitAcc = acc.Split('(');
                                    string accNum = splitAcc[0];


                                    UpiMainRequest _confirmReq = new UpiMainRequest();

                                    UpiPaymentTxn _upiPayment = new UpiPaymentTxn();

                                    // Looks up the chosen account's stored details. Its credential
                                    // types and bank name feed both the library call and the payer
                                    // account sent to the server.
                                    UpiRegisteredAccounts _accdetails = _bdModel.getAccountCredAllowed(accNum);
                                    // These static FinUPIData values set the library's mode for
                                    // the next openUPILibray call, so they have to be set before
                                    // it.
                                    FinUPIData.LibcredAlowed = _accdetails.CredsAllowed;
                                    FinUPIData.LibCallType = FinUPIData.SENDMONEY;
                                    FinUPIData.SENDMONEY_TYPE = FinUPIData.SENDMONEY_WITH_VIRTUAL;
                                    _payinfo.accNum = accNum;
                                    _payinfo.BankName = _accdetails.BankName;
                                    _payinfo.amount = pendinValue.Amount;
                                   
                                    _payinfo.payeeName = pendinValue.PayeeAddress;
                                    _payinfo.txnId = pendinValue.TransactionId;
                                    FinUPIData.transactionId = pendinValue.TransactionId;

                                    // The salt expects an array of transaction ids, so the single
                                    // pending id is wrapped in a one-element array.
                                    string[] txnid = { FinUPIData.transactionId };
                                    _payinfo.txnNote = "Collect Pay";


                                    // The salt ties the credential capture to this exact payer,
                                    // payee, amount, device and transaction. The values come from
                                    // the pending request and device globals, not from the form.
                                    Salt _salt = new Salt();
                                    _salt.appId = FinUPIData.applicationid;
                                    _salt.payeeAddr = pendinValue.PayeeAddress;
                                    _salt.payerAddr = pendinValue.PayerAddress;
                                    _salt.deviceId = FinUPIData.deviceId;
                                    _salt.mobileNumber = FinUPIData.mobileNo;
                                    _salt.txnAmount = pendinValue.Amount;
                                    _salt.txnId = txnid;
                                    _salt.credType = cred;

                    



                                    // The library is opened only when MainUtility reports it
                                    // ready; otherwise a generic error toast is shown.
                                    if (MainUtility.IsReadyToOpenLib())
                                    {
                                        List<UpiCredDetails> response = await DependencyService.Get<IClService>()
                                                .openUPILibray(_salt, _payinfo, FinUPIData.deviceId, FinUPIData.mobileNo);

                                        // An empty credential list, such as when the user leaves
                                        // the library without entering credentials, ends with a
                                        // retry toast and no request.
                                        if (response.Count > 0)
                                        {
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

                                                _upipayer.Address = pendinValue.PayerAddress;
                                                _upipayer.SequenceNumber = FinUPIData.payerSeqNum;
                                                _upipayer.Type = FinUPIData.PERSON;
                                                _upipayer.Code = FinUPIData.payerCode;
                                                _upipayer.Name = FinUPIData.payermame;

                                                _upipayeraccount.AccountNumber = _accdetails.AccountNumber;
                                                _upipayeraccount.AccountType = _accdetails.AccountType;
                                                _upipayeraccount.AddressType = UpiAddressType.ACCOUNT;
                                                _upipayeraccount.Ifsc = _accdetails.Ifsc;

                                                // Cleared first so that repeated taps on the same
                                                // page do not add extra payees to the reused list.
                                                _upipayeedetail.Clear();
                                                // The payee reuses the payer's sequence number and
                                                // code from FinUPIData, together with the request's
                                                // own address, name and amount.
                                                _upipayeedetail.Add(new UpiPayeeDetails { Address = pendinValue.PayeeAddress, Type = FinUPIData.PERSON, SequenceNumber = FinUPIData.payerSeqNum, Code = FinUPIData.payerCode, Amount = pendinValue.Amount, Name = pendinValue.PayeeName });

                                                _upiPayment.initiationMode = "00";
                                                _upiPayment.purpose = "00";
                                                


                                                _confirmReq.PaymentTxn = _upiPayment;
                                                // Comes from the disabled amount field, which was
                                                // set from pendingValue.Amount, so it equals the
                                                // requested amount.
                                                _confirmReq.Amount = payAmnt.FinEntryText;
                                                _confirmReq.TransactionId = pendinValue.TransactionId;
                                               
                                                _confirmReq.Note = pendinValue.Note;
                                                // Marks this payment as the acceptance of an
                                                // existing collect request rather than a new send.
                                                _confirmReq.IsCollectAccepted = true;
                                                _confirmReq.IsPreApproved = false;
                                                _confirmReq.TransactionType = "Otp";
                                                _confirmReq.CredDetails = response;
                                                _confirmReq.PayerDetails = _upipayer;
                                                _confirmReq.PayerDeviceDetails = _upidevicedetail;
                                                _confirmReq.PayerAccountDetails = _upipayeraccount;
                                                _confirmReq.PayeeDetails = _upipayeedetail;

                                                _upiCollect.CollectRequestResponse = _confirmReq;

                                            }
                                            catch (Exception e1)
                                            {
                                               e1.ToString();
                                            }
                                            try
                                            {
                                                // The short delay comes before the loader appears,
                                                // after control returns from the library.
                                                await Task.Delay(500);
                                                UserDialogs.Instance.ShowLoading("Request in progress....");
                                                var jsonString = await service.ConfirmTransactionRequest(_confirmReq);
                                                UpiMainResponse log = JsonConvert.DeserializeObject<UpiMainResponse>(jsonString);
                                                // Only the response code "000" leads to the success
                                                // panel. Any other code shows the server's Response
                                                // text and then returns to the root page.
                                                if (log.ResponseCode.Equals("000"))
                                                {
                                                    try
                                                    {
                                                        UserDialogs.Instance.HideLoading();
                                                        // On success the page stays open and swaps the form
                                                        // for a summary panel filled from the pending
                                                        // request.
                                                        normalstack.IsVisible = false;
                                                        benificiaryvirtualID.IsVisible = true;
                                                        benevirtualID.Text = pendinValue.PayeeAddress;
                                                        benename.Text = pendinValue.PayeeName;
                                                        beneamount.Text =pendinValue.Amount;

                                                        // A new player is created for each success to play
                                                        // the bundled sound. A failure here still hides the
                                                        // loader.
                                                        ISimpleAudioPlayer player = CrossSimpleAudioPlayer.CreateSimpleAudioPlayer();
                                                        player.Load("UPI_Welrovo_3_sec.mp3");
                                                        player.Play();
                                                    }
                                                    catch(Exception ex)
                                                    {
                                                        ex.ToString();
                                                        UserDialogs.Instance.HideLoading();
                                                    }
                                                    
                                                }
                                                else
                                                {
                                                    UserDialogs.Instance.HideLoading();
                                                    await DisplayAlert(FinUPIData.BankName, log.Response, FinUPIData.msgOK);
                                                    await Navigation.PopToRootAsync();
                                                }

                                            }
                                            catch (Exception )
                                            {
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
                            catch (Exception e1)
                            {
                                // This catch and the one below both hide the loader, because an
                                // exception may occur after ShowLoading and before any
                                // HideLoading.
                                UserDialogs.Instance.HideLoading();
                               e1.ToString();
                            }


                        }

                    }
                    catch (Exception ex)
                    {
                        UserDialogs.Instance.HideLoading();
                         ex.ToString();

                        ErrorLine.IsVisible = true;
                    }
                }
                else
                {
                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                }
            }
        }
        /// <summary>
        /// Runs each time the page appears, so the account list is fetched again and the picker
        /// state reset on every return to this page.
        /// </summary>
        protected override async void OnAppearing()
        {

            base.OnAppearing();

            try
            {
                // Shows the user's own UPI ID, read from secure storage under the key as spelled.
                upiidtext.Text = "UPI ID: " + CrossSecureStorage.Current.GetValue("VirtaulSetting");
                dataa = "1";

                UserDialogs.Instance.ShowLoading("Loading data in progress....");
                // The masked accounts are bound only after the view model has loaded them. The
                // loader is hidden on both the success path and the error path.
                await payeevm.GetAllDetails();
                vpaPayees_.ItemsSource = payeevm.MaskedAccounts;

                UserDialogs.Instance.HideLoading();
            }
            catch (Exception ex)
            {
                ex.ToString();
                UserDialogs.Instance.HideLoading();
            }



        }
    }
}
