/*
 * Runs a UPI payment screen opened from an external payment intent. The raw intent string given to
 * the constructor is parsed by a platform helper when the page appears, and its payee address,
 * name, amount bounds, note and transaction ids prefill and partly lock the form. Choosing a payer
 * account makes the server validate the payee address and fill in the payee name. Pressing send
 * checks the session, connectivity, fields, the intent's amount bounds and a 100000 ceiling, then
 * asks the server to accept the amount, opens the platform UPI library for credentials and posts
 * the payment. Once that request has been attempted, every page titled "Pay" is removed, a result
 * string goes back through ClearIntent and the app closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.SecureStorage;
using PrineRo.Model.RequestModel;
using PrineRo.DataService;
using Plugin.Connectivity;
using Newtonsoft.Json;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using System.Threading.Tasks;
using PrineRo.Model.PublicService.Request;
using Acr.UserDialogs;
using PrineRo.Model.PublicService.Response;
using PrineRo.Interface;
using System.Text.RegularExpressions;


namespace PrineRo.Views.SendMoney
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IntentSendMoney : ContentPage
    {
        #region Variables

        List<string> sendmoneytype = new List<string>();
        /// <summary>
        /// Upper amount bound, copied from the intent's "setAm" in OnAppearing only when that value
        /// is a real amount; A2 is computed against it on send.
        /// </summary>
        public string MainAmount;
        /// <summary>
        /// Lower amount bound, copied from the intent's "setMam" in OnAppearing; the send handler
        /// rewrites "null" or empty to "0" before comparing, and "absent" counts as 0.
        /// </summary>
        public string Minimumamount;
        public int index = 1;
        DBAccountDetails _dbViewModel;
        FavbenefAddrViewModel _fav;
        DataServices service;
        /// <summary>
        /// Key/value pairs parsed from the intent (setPa, setPn, setAm, setMam, setMc, setTn,
        /// setTid, setTr, setUrl); filled in OnAppearing and read by both event handlers, so a
        /// missing key makes the indexer throw KeyNotFoundException.
        /// </summary>
        Dictionary<string, string> sacndataDict = new Dictionary<string, string>();
        /// <summary>
        /// Raw intent text kept until OnAppearing hands it to the platform parser.
        /// </summary>
        string scandata;
        /// <summary>
        /// Display data (amount, payee, account, bank, note) passed to the UPI library together
        /// with the Salt object.
        /// </summary>
        PyaInfoData _payinfo;
        /// <summary>
        /// Credential types requested from the UPI library; sent as Salt.credType.
        /// </summary>
        public string[] cred = new string[] { "pay" };
        /// <summary>
        /// Result of "amount &gt;= Minimumamount"; as a field it keeps its value from the previous
        /// click when its check is skipped.
        /// </summary>
        private bool A1 = false;
        /// <summary>
        /// Result of "amount &lt;= MainAmount"; it stays at its earlier value (initially false)
        /// whenever MainAmount is empty, because its check is then skipped.
        /// </summary>
        private bool A2 = false;
        private ValAddViewModel _valViewModel;
        /// <summary>
        /// Set when the account picker changes; the send handler does its own lookup into a local
        /// of the same name instead of reading this field.
        /// </summary>
        private UpiRegisteredAccounts _accdetails;
        #endregion
        #region Constructore

        /// <summary>
        /// Only stores the intent string and wires events; parsing is left to OnAppearing, so the
        /// dictionary is empty until the page has appeared.
        /// </summary>
        public IntentSendMoney(string sacndata)
        {
            scandata = sacndata;
            InitializeComponent();
            service = new DataServices(new RestClient());
            _dbViewModel = new DBAccountDetails();
            sendButton.Clicked += sendButton_Clicked;
            _payinfo = new PyaInfoData();
            _valViewModel = new ValAddViewModel();
            _accdetails = new UpiRegisteredAccounts();
            Title = "Pay";
            // The picker change triggers payee-name validation through the server.
            accountpicker.FinSelectionIndexChanged += accountpicker_FinSelectionIndexChanged;
        }

        #endregion
        #region Button Events
        /// <summary>
        /// Validates in a fixed order and stops at the first failure by setting that field's error
        /// text; only after all checks and the server amount check does it open the UPI library and
        /// send the payment.
        /// </summary>
        async void sendButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                #region validation

                string AmountNew = v_amountEntry.FinEntryText;
                // Strips the two-character "₹ " prefix that OnAppearing puts in front of prefilled
                // amounts, e.g. "₹ 150.00" becomes "150.00"; text shorter than two characters
                // throws and lands in the outer catch, which shows "Please enter Amount".
                AmountNew = AmountNew.Remove(0, 2);

                // An expired session replaces the whole navigation root with the login page, so
                // nothing below runs.
                if (TSession.sessionTimeOut(FinUPIData.setOlderDate) == false)
                {
                    Application.Current.MainPage = new NavigationPage(new NewLogin());
                    return;
                }

                if (CrossConnectivity.Current.IsConnected)
                {

                    if (Minimumamount == "null")
                    {
                        Minimumamount = "0";
                    }

                    if (string.IsNullOrEmpty(Minimumamount))
                    {
                        Minimumamount = "0";
                    }

                    if (!String.IsNullOrEmpty(Minimumamount))
                    {
                        // Example: Minimumamount "100" and amount "50" give A1 = false;
                        // Minimumamount "absent" compares against 0.
                        A1 = Convert.ToDouble(AmountNew) >= Convert.ToDouble((Minimumamount.Equals("absent") ? "0" : Minimumamount));

                    }

                    if (!String.IsNullOrEmpty(MainAmount))
                    {
                        // Example: MainAmount "500" and amount "750" give A2 = false.
                        A2 = Convert.ToDouble(AmountNew) <= Convert.ToDouble(MainAmount.Equals("absent") ? "0" : MainAmount);
                    }

                    // Rewrites the literal "null" so the later minimum comparison on "setMam" gets
                    // a number; a missing key throws here and ends in the outer catch.
                    if (sacndataDict["setMam"] == "null")
                    {
                        sacndataDict["setMam"] = "0";
                    }


                    // The checks below run in screen order, so only the first empty field gets an
                    // error per click.
                    if (string.IsNullOrEmpty(accountpicker.FinSelectedItem))
                    {
                        accountpicker.FinIsValid = false;
                        accountpicker.FinIsValid = true;
                        accountpicker.FinErrorText = "Please Choose Account Number";
                        return;
                    }


                    if (string.IsNullOrEmpty(virtualEntry.FinEntryText))
                    {
                        virtualEntry.FinIsValid = false;
                        virtualEntry.FinIsValid = true;
                        virtualEntry.FinErrorText = "Please enter virtualId";
                        return;
                    }
                    if (string.IsNullOrEmpty(nameEntry.FinEntryText))
                    {
                        nameEntry.FinIsValid = false;
                        nameEntry.FinIsValid = true;
                        nameEntry.FinErrorText = "Please enter Name";
                        return;
                    }

                    if (string.IsNullOrEmpty(AmountNew))
                    {
                        v_amountEntry.FinIsValid = false;
                        v_amountEntry.FinIsValid = true;
                        v_amountEntry.FinErrorText = "Please enter Amount";
                        return;
                    }

                    // Hard ceiling of 100000 regardless of any bound carried in the intent.
                    if (Convert.ToDouble(AmountNew) > Convert.ToDouble("100000"))
                    {
                        v_amountEntry.FinIsValid = false;
                        v_amountEntry.FinIsValid = true;
                        v_amountEntry.FinErrorText = "Enter amount upto 1 Lac";
                        return;
                    }

                    // Accepts 1 to 5 digits without a leading zero and up to two decimals, or
                    // 100000 / 100000.00; e.g. "150.5" and "99999.99" pass, while "0.50",
                    // "150.555" and "100001" fail.
                    if (!Regex.IsMatch(AmountNew, "^(?:[1-9][0-9]{0,4}(?:\\.\\d{1,2})?|100000|100000.00)$"))
                    {
                        v_amountEntry.FinIsValid = false;
                        v_amountEntry.FinIsValid = true;
                        v_amountEntry.FinErrorText = "Please Enter amount upto 1 Lac ";
                        return;
                    }

                    // Minimumamount is never empty here after the normalisation above, so the
                    // error depends on MainAmount being set; e.g. bounds 100 and 500 with amount
                    // 50 show "Please Enter amount between 100 and 500".
                    if (A1 == false || A2 == false)
                    {
                        if (!string.IsNullOrEmpty(Minimumamount) && !string.IsNullOrEmpty(MainAmount))
                        {
                            v_amountEntry.FinIsValid = false;
                            v_amountEntry.FinIsValid = true;
                            v_amountEntry.FinErrorText = "Please Enter amount between " + Minimumamount + " and " + MainAmount;
                            return;
                        }
                    }

                    // When the intent has no fixed amount, the entered amount is still held to
                    // "setMam" as a minimum.
                    if (sacndataDict["setAm"].Equals("0") || sacndataDict["setAm"].Equals("0.00") || sacndataDict["setAm"].Equals("null"))
                    {
                        if (!sacndataDict["setMam"].Equals("0") || !sacndataDict["setMam"].Equals("0.00") || !sacndataDict["setMam"].Equals("null") || sacndataDict["setMam"] != "absent")
                        {
                            // "setMam" was already turned from "null" into "0" above, so this
                            // conversion sees a number or "absent", which counts as 0.
                            if (Convert.ToDouble(AmountNew) < Convert.ToDouble((sacndataDict["setMam"].Equals("absent") ? "0" : sacndataDict["setMam"])))
                            {
                                v_amountEntry.FinIsValid = false;
                                v_amountEntry.FinIsValid = true;
                                v_amountEntry.FinErrorText = "Please enter amount greater than " + sacndataDict["setMam"];
                                return;
                            }
                        }
                    }
                    #endregion
                    // The server check must return "000" before any credentials are collected; any
                    // other code only shows the server's ResponseMessage.
                    var _reqvalAdd = await service.ValidateAmount1Lac(virtualEntry.FinEntryText, MainUtility.PrepareAmount(AmountNew));
                    UpiCommonResponse _objAmountLimit = JsonConvert.DeserializeObject<UpiCommonResponse>(_reqvalAdd);
                    if (_objAmountLimit.ResponseCode == "000")
                    {

                        UpiMainRequest _ObjectPayRequest = new UpiMainRequest();
                        UpiPayerAccountDetails _upipayeraccount = new UpiPayerAccountDetails();
                        UpiPayerDetails _upipayer = new UpiPayerDetails();
                        UpiDeviceDetails _upidevicedetail = new UpiDeviceDetails();
                        List<UpiPayeeDetails> _upipayeedetail = new List<UpiPayeeDetails>();
                        UpiPaymentTxn _upiPayment = new UpiPaymentTxn();
                        // Looks up the stored account behind the selected picker text; this local
                        // hides the _accdetails field.
                        UpiRegisteredAccounts _accdetails = _dbViewModel.getAccountCredAllowed((accountpicker.FinSelectedItem));
                        // A failure reading CredsAllowed is swallowed, so the library setup
                        // continues with the previous FinUPIData values.
                        try
                        {
                            FinUPIData.LibcredAlowed = _accdetails.CredsAllowed;
                            FinUPIData.LibCallType = FinUPIData.SENDMONEY;
                        }
                        catch (Exception)
                        {
                        }

                        // start libary type initialization
                        FinUPIData.SENDMONEY_TYPE = FinUPIData.SENDMONEY_WITH_VIRTUAL;
                        // The same prepared amount string is used for the library display,
                        // Salt.txnAmount, the payee amount and the request amount, so all of them
                        // match.
                        _payinfo.amount = MainUtility.PrepareAmount(AmountNew);
                        _payinfo.payeeName = virtualEntry.FinEntryText;
                        _payinfo.accNum = (accountpicker.FinSelectedItem);
                        _payinfo.BankName = _accdetails.BankName;
                        _payinfo.txnNote = (string.IsNullOrEmpty(v_remarkEntry.FinEntryText) ? "Fund Transfer" : v_remarkEntry.FinEntryText);
                        // Salt.txnId takes an array, so the single transaction id is wrapped in a
                        // one-element array.
                        string[] _trntye = { FinUPIData.transactionId };
                        Salt _payeradd = new Salt();
                        _payeradd.appId = FinUPIData.applicationid;
                        _payeradd.payeeAddr = virtualEntry.FinEntryText;
                        _payeradd.payerAddr = _accdetails.VirtualId;
                        _payeradd.deviceId = FinUPIData.deviceId;
                        _payeradd.mobileNumber = FinUPIData.mobileNo;
                        _payeradd.txnAmount = MainUtility.PrepareAmount(AmountNew);
                        _payeradd.txnId = _trntye;
                        _payeradd.credType = cred;
                        // If the library is not ready, the handler ends with a common-error toast
                        // and no payment is sent.
                        if (MainUtility.IsReadyToOpenLib())
                        {
                            // The platform library collects the user's credentials; an empty
                            // result list ends the flow with a try-again toast.
                            List<UpiCredDetails> _res = await DependencyService.Get<IClService>().openUPILibray(_payeradd, _payinfo, FinUPIData.deviceId, FinUPIData.mobileNo);

                            if (_res.Count > 0)
                            {
                                #region fetch Device Info

                                // Any exception while filling these objects is swallowed, and the
                                // request below is still sent with whatever fields were already
                                // set.
                                try
                                {
                                    _upidevicedetail.APP = FinUPIData.applicationid;
                                    _upidevicedetail.CAPABILITY = FinUPIData.CAPABILITY;
                                    _upidevicedetail.MOBILE = (FinUPIData.mobileNo);
                                    _upidevicedetail.IP = FinUPIData.ip;
                                    _upidevicedetail.LOCATION = FinUPIData.location;
                                    _upidevicedetail.OS = FinUPIData.appOs;
                                    _upidevicedetail.TYPE = (FinUPIData.deviceType);
                                    _upidevicedetail.GEOCODE = (FinUPIData.geoCode);
                                    _upidevicedetail.ID = FinUPIData.deviceId;

                                    //  payerDetails
                                    _upipayer.Address = _accdetails.VirtualId;
                                    _upipayer.SequenceNumber = FinUPIData.payerSeqNum;
                                    _upipayer.Type = FinUPIData.PERSON;
                                    _upipayer.Code = FinUPIData.payerCode;
                                    _upipayer.Name = FinUPIData.payermame;
                                    _upipayeraccount.AccountNumber = _accdetails.AccountNumber;
                                    _upipayeraccount.AccountType = (_accdetails.AccountType);
                                    _upipayeraccount.AddressType = (UpiAddressType.ACCOUNT);
                                    _upipayeraccount.Ifsc = (_accdetails.Ifsc);


                                    // fetch beneficiary details                            

                                    var _mc = string.IsNullOrEmpty(sacndataDict["setMc"]) ? FinUPIData.payerCode : sacndataDict["setMc"];
                                    // Merchant code comes from the intent's "setMc", or from the
                                    // payer code when that is empty; code "0000" marks the payee
                                    // as PERSON and anything else as ENTITY.
                                    var _type = "";
                                    if (_mc.Equals("0000"))
                                    {
                                        _type = "PERSON";
                                    }
                                    else
                                    {
                                        _type = "ENTITY";
                                    }

                                    _upipayeedetail.Add(new UpiPayeeDetails
                                    {
                                        Address = virtualEntry.FinEntryText,
                                        Type = _type,
                                        SequenceNumber = FinUPIData.payerSeqNum,
                                        Code = (string.IsNullOrEmpty(sacndataDict["setMc"]) ? FinUPIData.payerCode : sacndataDict["setMc"]),
                                        Amount = MainUtility.PrepareAmount(AmountNew),
                                        Name = (nameEntry.FinEntryText)
                                    });

                                    _upiPayment.initiationMode = "00";
                                    _upiPayment.purpose = "00";
                                    _ObjectPayRequest.Amount = MainUtility.PrepareAmount(AmountNew);
                                    _ObjectPayRequest.TransactionId = FinUPIData.transactionId;
                                    _ObjectPayRequest.Note = string.IsNullOrEmpty(v_remarkEntry.FinEntryText) ? "Fund Transfer" : v_remarkEntry.FinEntryText;
                                    _ObjectPayRequest.TransactionType = "PAY";
                                    _ObjectPayRequest.CredDetails = _res;
                                    _ObjectPayRequest.PayerDetails = _upipayer;
                                    _ObjectPayRequest.PayerDeviceDetails = _upidevicedetail;
                                    _ObjectPayRequest.PayerAccountDetails = _upipayeraccount;
                                    _ObjectPayRequest.PayeeDetails = _upipayeedetail;
                                    _ObjectPayRequest.PaymentTxn = _upiPayment;
                                    // The intent's URL and reference fall back to empty strings
                                    // when absent, so the request never carries null in these two
                                    // fields.
                                    _ObjectPayRequest.ReferenceUrl = (string.IsNullOrEmpty(sacndataDict["setUrl"]) ? "" : sacndataDict["setUrl"]);
                                    _ObjectPayRequest.ReferenceId = (string.IsNullOrEmpty(sacndataDict["setTr"]) ? "" : sacndataDict["setTr"]);
                                    // MinAmount is attached only when a lower bound is set; after
                                    // the validation above it is at least "0".
                                    if (!string.IsNullOrEmpty(Minimumamount))
                                    {
                                        _ObjectPayRequest.MinAmount = Minimumamount;
                                    }
                                }
                                catch (Exception drr1)
                                {

                                    drr1.ToString();
                                }
                                #endregion

                                #region paymentTransactionRequest
                                try
                                {
                                    // Waits one second before showing the loader and sending the
                                    // payment.
                                    await Task.Delay(1000);
                                    UserDialogs.Instance.ShowLoading("Request in progress....");
                                    string res = await service.GetUpiPayment(_ObjectPayRequest);
                                    UserDialogs.Instance.HideLoading();
                                    UpiMainResponse _upiresponse = JsonConvert.DeserializeObject<UpiMainResponse>(res);

                                    // Response code "000" is taken as success.
                                    if (_upiresponse.ResponseCode.Equals("000"))
                                    {
                                        await DisplayAlert(FinUPIData.BankName, _upiresponse.Response, FinUPIData.msgOK);
                                        // ToList takes a snapshot, so pages can be removed from
                                        // the navigation stack while the loop runs; every page
                                        // titled "Pay", including this one, is removed.
                                        foreach (var page in Navigation.NavigationStack.ToList())
                                        {
                                            if (page.Title == "Pay")
                                            {
                                                Navigation.RemovePage(page);
                                            }
                                        }

                                        // Example: TransactionId "T1", ApprovalNumber "A9" and
                                        // ReferenceId "R5" give
                                        // "txnId=T1&responseCode=00&ApprovalRefNo=A9&Status=SUCCESS&txnRef=R5",
                                        // which is handed back to the calling app before closing.
                                        string _result = "txnId=" + _upiresponse.TransactionId + "&responseCode=00" + "&ApprovalRefNo=" +
                                            _upiresponse.ApprovalNumber + "&Status=SUCCESS&txnRef=" + _upiresponse.ReferenceId;
                                        DependencyService.Get<IClService>().ClearIntent(_result);
                                        DependencyService.Get<IPlatFormHelper>().CloseApp();
                                    }
                                    else
                                    {
                                        #region failure

                                        await DisplayAlert(FinUPIData.BankName, _upiresponse.Response, FinUPIData.msgOK);

                                        foreach (var page in Navigation.NavigationStack.ToList())
                                        {
                                            if (page.Title == "Pay")
                                            {
                                                Navigation.RemovePage(page);
                                            }
                                        }
                                        // Takes the text before the first '|' and then before the
                                        // first ':' as the code, e.g. "AB12:Declined|detail" gives
                                        // "AB12"; a null ResponseMessage throws and falls back to
                                        // ResponseCode.
                                        string _rCode = _upiresponse.ResponseMessage;
                                        try
                                        {

                                            _rCode = _rCode.Split('|')[0];
                                            _rCode = _rCode.Split(':')[0];
                                            _rCode = _rCode.Trim();
                                        }
                                        catch
                                        {
                                            _rCode = _upiresponse.ResponseCode;
                                        }

                                        // Failure results always carry ApprovalRefNo=null and
                                        // Status=FAILURE, with the extracted code in place of
                                        // "00".
                                        string _result = "txnId=" + _upiresponse.TransactionId + "&responseCode=" + _rCode + "&ApprovalRefNo=null" +
                                           "&Status=FAILURE&txnRef=" + _upiresponse.ReferenceId;
                                        DependencyService.Get<IClService>().ClearIntent(_result);
                                        DependencyService.Get<IPlatFormHelper>().CloseApp();

                                        #endregion
                                    }

                                }
                                catch (Exception)
                                {
                                    #region exception


                                    // Any exception during the payment call or response handling
                                    // still clears the "Pay" pages and returns the bare "Failure"
                                    // result before closing the app.
                                    foreach (var page in Navigation.NavigationStack.ToList())
                                    {
                                        if (page.Title == "Pay")
                                        {
                                            Navigation.RemovePage(page);
                                        }
                                    }
                                    string _result = "Failure";
                                    DependencyService.Get<IClService>().ClearIntent(_result);
                                    DependencyService.Get<IPlatFormHelper>().CloseApp();

                                    #endregion
                                }
                                #endregion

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
                        await DisplayAlert(FinUPIData.BankName, _objAmountLimit.ResponseMessage, "Ok");
                    }
                }
                else
                {
                    v_amountEntry.FinIsValid = false;
                    v_amountEntry.FinIsValid = true;
                    v_amountEntry.FinErrorText = "Please Enter amount upto 1Lac";
                    return;
                }
            }
            catch (Exception)
            {
                v_amountEntry.FinIsValid = false;
                v_amountEntry.FinIsValid = true;
                v_amountEntry.FinErrorText = "Please enter Amount";
                return;
            }
        }

        /// <summary>
        /// Validates the intent's payee address ("setPa") against the chosen payer account; on
        /// "000" the server's Response becomes the payee name and the name field is locked,
        /// otherwise the name is left as it was.
        /// </summary>
        async void accountpicker_FinSelectionIndexChanged(object sender, EventArgs e)
        {
            UserDialogs.Instance.ShowLoading("Fetching Payer Name....");
            _accdetails = _dbViewModel.getAccountCredAllowed((accountpicker.FinSelectedItem));

            UpiMainResponse _res = await _valViewModel.reqValAdd(_accdetails, sacndataDict["setPa"]);

            if (_res.ResponseCode.Equals("000"))
            {
                nameEntry.FinEntryText = _res.Response;
                nameEntry.FinIsEnabled = false;
            }
            UserDialogs.Instance.HideLoading();
        }


        #endregion
        #region Overriden/Predefined Methods

        /// <summary>
        /// Builds the form from the intent: parses it, refuses payment to the user's own VPA, then
        /// fills and locks fields. Any exception is swallowed and leaves the form partly filled.
        /// </summary>
        protected override async void OnAppearing()
        {
            try
            {
                // The payer name sent in the request is built here from the first and last names
                // in secure storage.
                FinUPIData.payermame = CrossSecureStorage.Current.GetValue("loginNameSettings") + " " + CrossSecureStorage.Current.GetValue("lastNameSettings");
                accountpicker.FinItemSource = _dbViewModel._maskedAccNumbersource;
                IPlatFormHelper _task1 = DependencyService.Get<IPlatFormHelper>();
                // The platform helper turns the raw intent text into the key/value dictionary that
                // both handlers read.
                sacndataDict = await _task1.getScannerData(scandata);
                string setVPA = string.IsNullOrEmpty(sacndataDict["setPa"]) ? "" : sacndataDict["setPa"];
                // Paying one's own stored virtual ID is refused and the page is popped before any
                // field is filled.
                if (CrossSecureStorage.Current.GetValue("VirtaulSetting") == setVPA)
                {
                    await DisplayAlert(FinUPIData.BankName, "You can not use your own Virtual ID", FinUPIData.msgOK);
                    await Navigation.PopAsync();
                    return;
                }
                virtualEntry.FinEntryText = setVPA;
                virtualEntry.FinIsEnabled = false;

                if (sacndataDict.ContainsKey("setAm") || sacndataDict.ContainsKey("setMam"))
                {
                    // A real fixed amount (not "null", empty, "0", "0.00" or "absent") is
                    // prefilled with the "₹ " prefix that the send handler strips, and becomes
                    // MainAmount.
                    if (sacndataDict["setAm"] != "null" && sacndataDict["setAm"] != "" && !sacndataDict["setAm"].Equals("0") && !sacndataDict["setAm"].Equals("0.00") && sacndataDict["setAm"] != "absent")
                    {
                        v_amountEntry.FinEntryText = MainUtility.PrepareAmount(sacndataDict["setAm"]);
                        v_amountEntry.FinEntryText = "₹ " + v_amountEntry.FinEntryText;
                        MainAmount = sacndataDict["setAm"];
                        if (sacndataDict.ContainsKey("setMam"))
                        {
                            Minimumamount = sacndataDict["setMam"];
                            if (sacndataDict["setMam"] != null)
                            {
                                // The amount stays editable only when a real minimum differs from
                                // the fixed amount; e.g. setAm "500" with setMam "100" stays
                                // editable within 100..500, setAm "500" with setMam "500" is
                                // locked, and a missing or zero minimum also locks it.
                                if (sacndataDict["setMam"] != "null" && sacndataDict["setMam"] != "" && !sacndataDict["setMam"].Equals("0") && !sacndataDict["setMam"].Equals("0.00") && sacndataDict["setMam"] != "absent")
                                {
                                    if (sacndataDict["setAm"].Equals(sacndataDict["setMam"]))
                                    {
                                        v_amountEntry.FinIsEnabled = false;
                                    }
                                    else
                                    {
                                        v_amountEntry.FinIsEnabled = true;
                                    }
                                }
                                else
                                    v_amountEntry.FinIsEnabled = false;
                            }
                            else
                            {
                                v_amountEntry.FinIsEnabled = false;
                            }

                        }
                        else
                        {
                            v_amountEntry.FinIsEnabled = false;
                        }
                    }
                    else
                    {
                        // Without a fixed amount the field is always editable; a literal "0" is
                        // additionally prefilled as "₹ " plus the prepared zero amount.
                        if (sacndataDict["setAm"] != "null")
                        {

                            if (sacndataDict["setAm"].Equals("0"))
                            {
                                v_amountEntry.FinEntryText = MainUtility.PrepareAmount(sacndataDict["setAm"]);
                                v_amountEntry.FinEntryText = "₹ " + v_amountEntry.FinEntryText;
                                v_amountEntry.FinIsEnabled = true;
                            }
                            else
                            {
                                v_amountEntry.FinIsEnabled = true;
                            }
                        }
                        else
                        {
                            v_amountEntry.FinIsEnabled = true;
                        }
                    }
                }

                // The payee name from the intent is only a prefill; choosing an account may
                // overwrite it with the validated name.
                if (sacndataDict.ContainsKey("setPn"))
                {
                    nameEntry.FinEntryText = string.IsNullOrEmpty(sacndataDict["setPn"]) ? "" : sacndataDict["setPn"];
                }
                if (sacndataDict.ContainsKey("setTn"))
                {
                    v_remarkEntry.FinEntryText = string.IsNullOrEmpty(sacndataDict["setTn"]) ? "" : sacndataDict["setTn"];
                }

                // An empty "setTid" gets a fresh UUID, so FinUPIData.transactionId is set whenever
                // the key exists.
                if (sacndataDict.ContainsKey("setTid"))
                {
                    FinUPIData.transactionId = string.IsNullOrEmpty(sacndataDict["setTid"]) ? MainUtility.GenerateUUID() : sacndataDict["setTid"];
                }

                //for validating Trn ID and Setctrf ID
                if ((sacndataDict["setTid"]).Length > 35)
                {
                    await DisplayAlert(FinUPIData.BankName, "Transaction ID should not be greater than 35", FinUPIData.msgOK);
                    await Navigation.PopToRootAsync();
                }
                if ((sacndataDict["setTr"]).Length > 35)
                {
                    await DisplayAlert(FinUPIData.BankName, "Transaction Reference Number should not be greater than 35", FinUPIData.msgOK);
                    await Navigation.PopToRootAsync();
                }

                // The remark stays editable whatever the intent carried; an empty remark is sent
                // as "Fund Transfer".
                v_remarkEntry.FinIsEnabled = true;
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
