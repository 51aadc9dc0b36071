/*
 * Pays a beneficiary taken from scanned data, either by bank account plus IFSC or by Aadhaar
 * number, through a UPI pay request. The constructor keeps the raw scan text and the transaction
 * type ("Acc" or "Adh"). OnAppearing parses that text into a key/value dictionary, prefills and
 * locks fields from it, stores the amount limits and creates a fresh transaction id. The send
 * handler checks the form against those limits, opens the native UPI library to collect
 * credentials, then builds and posts the request, shows the server reply and returns to the root
 * page.
 */
using Acr.UserDialogs;
using PrineRo.DataService;
using PrineRo.Helpers;
using PrineRo.Interface;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using Newtonsoft.Json;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.SendMoney
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BarCodeScannerAccount : ContentPage
    {
        public string MainAmount;
        /// <summary>
        /// Lower bound for the typed amount, copied from the scanned "setMam" value. The send
        /// handler turns null, empty, "null" or "absent" into "0" before comparing.
        /// </summary>
        public string Minimumamount;
        private List<string> sendmoneytype = new List<string>();
        DBAccountDetails _dbViewModel;
        FavbenefAddrViewModel _fav;
        DataServices service;
        public int index = 1;
        private string scandata;
        /// <summary>
        /// Scanned fields by key, such as setAm, setMam, setPa, setMc, setTr, setPn, setTn, setUrl,
        /// setAccData and setAadhaarData. It is replaced in OnAppearing. The send handler reads
        /// setMam, setAm, setMc, setUrl and setTr by indexer, so a missing key throws and ends in
        /// the outer catch.
        /// </summary>
        private Dictionary<string, string> sacndataDict = new Dictionary<string, string>();
        /// <summary>
        /// Credential type list passed to the UPI library through the salt's credType.
        /// </summary>
        public string[] cred = { "pay" };
        private PyaInfoData _payinfo;
        private ValAddViewModel _valViewModel;
        private Model.PublicService.Response.UpiRegisteredAccounts _accdetails;
        /// <summary>
        /// Either "Acc" (account number plus IFSC) or "Adh" (Aadhaar number). It chooses which
        /// beneficiary fields are checked, how the payee address is built and which input stack is
        /// shown.
        /// </summary>
        private string TransactionType;

        /// <summary>
        /// Only stores the inputs and builds the collaborators. The scan text is not parsed until
        /// OnAppearing runs.
        /// </summary>
        public BarCodeScannerAccount(string sacndata, string transactiontype)
        {
            scandata = sacndata;
            InitializeComponent();
            service = new DataServices(new RestClient());
            _dbViewModel = new DBAccountDetails();
            // The click handler is wired here in code, so sendButton_Clicked runs once per tap.
            sendButton.Clicked += sendButton_Clicked;
            _payinfo = new PyaInfoData();
            _valViewModel = new ValAddViewModel();
            _accdetails = new Model.PublicService.Response.UpiRegisteredAccounts();
            this.TransactionType = transactiontype;
            this.Title = "Pay";
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, which sets that field's error text
        /// and returns. Only a fully valid form reaches the UPI library and the network call. Any
        /// exception, including a failed number conversion or a missing scan key, is caught by the
        /// outermost catch and dropped without a message.
        /// </summary>
        async void sendButton_Clicked(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(v_amountEntry.FinEntryText))
            {
                v_amountEntry.FinIsValid = false;
                v_amountEntry.FinIsValid = true;
                v_amountEntry.FinErrorText = "please enter valid Amount";
            }
            else
            {
                try
                {
                    var AmountNew = v_amountEntry.FinEntryText;
                    // The entry text carries a two-character "₹ " prefix, so dropping the first
                    // two characters leaves the number. For example, "₹ 250.50" becomes "250.50".
                    AmountNew = AmountNew.Remove(0, 2);
                    // An expired session sends the user to a new login page as the app's main
                    // page, before any validation or network work.
                    if (!TSession.sessionTimeOut(ObvaTro.FinUPIData.setOlderDate))
                    {
                        Application.Current.MainPage = new NavigationPage(new NewLogin());
                        return;
                    }

                    if (CrossConnectivity.Current.IsConnected)
                    {
                        if (string.IsNullOrEmpty(Minimumamount) || Minimumamount == "null" || Minimumamount == "absent")
                        {
                            Minimumamount = "0";
                        }

                        // Both range flags are computed here and used later at the range check. A
                        // non-numeric amount throws here, before any field message is shown.
                        // Example: amount 250 with minimum "100" and MainAmount "500" makes both
                        // flags true.
                        var AmountValidation = Convert.ToDouble(AmountNew) >= Convert.ToDouble(Minimumamount);
                        var AmountValidation1 = Convert.ToDouble(AmountNew) <= Convert.ToDouble(MainAmount);
                        // The scanned minimum is normalised the same way, so the later comparison
                        // with setMam can convert it to a number.
                        if (sacndataDict["setMam"] == "null" || sacndataDict["setMam"] == "absent")
                        {
                            sacndataDict["setMam"] = "0";
                        }
                        if (string.IsNullOrEmpty(accountpicker.FinSelectedItem))
                        {
                            accountpicker.FinIsValid = false;
                            accountpicker.FinIsValid = true;
                            accountpicker.FinErrorText = "Please Choose Account Number";
                            return;
                        }
                        // The beneficiary account and IFSC are required only for "Acc" transfers,
                        // and the Aadhaar number only for "Adh" transfers.
                        if (string.IsNullOrEmpty(benAccountEntry.FinEntryText) && TransactionType == "Acc")
                        {
                            benAccountEntry.FinIsValid = false;
                            benAccountEntry.FinIsValid = true;
                            benAccountEntry.FinErrorText = "Please enter Beneficiary Account Number";
                            return;
                        }
                        if (string.IsNullOrEmpty(benIFSCEntry.FinEntryText) && TransactionType == "Acc")
                        {
                            benIFSCEntry.FinIsValid = false;
                            benIFSCEntry.FinIsValid = true;
                            benIFSCEntry.FinErrorText = "Please enter Beneficiary IFSC Code";
                            return;
                        }
                        if (string.IsNullOrEmpty(benAdharNoEntry.FinEntryText) && TransactionType == "Adh")
                        {
                            benAdharNoEntry.FinIsValid = false;
                            benAdharNoEntry.FinIsValid = true;
                            benAdharNoEntry.FinErrorText = "Please enter Beneficiary Aadhar Number";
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

                        // These three prefix and suffix checks reject entries that hold only the
                        // currency sign or begin with a bare decimal point, such as "₹." or "₹
                        // .5".
                        if (v_amountEntry.FinEntryText.StartsWith("₹."))
                        {
                            v_amountEntry.FinIsValid = false;
                            v_amountEntry.FinIsValid = true;
                            v_amountEntry.FinErrorText = "Please Enter a valid amount";
                            return;
                        }

                        if (v_amountEntry.FinEntryText.StartsWith("₹ ."))
                        {
                            v_amountEntry.FinIsValid = false;
                            v_amountEntry.FinIsValid = true;
                            v_amountEntry.FinErrorText = "Please Enter a valid amount";
                            return;
                        }
                        if (v_amountEntry.FinEntryText.EndsWith("₹ "))
                        {
                            v_amountEntry.FinIsValid = false;
                            v_amountEntry.FinIsValid = true;
                            v_amountEntry.FinErrorText = "Please Enter a valid amount";
                            return;
                        }


                        // Rejects amounts whose formatted form begins with "0", so zero and
                        // sub-rupee values such as 0.50 do not pass.
                        if (MainUtility.FormatAmount(v_amountEntry.FinEntryText).StartsWith("0"))
                        {
                            v_amountEntry.FinIsValid = false;
                            v_amountEntry.FinIsValid = true;
                            v_amountEntry.FinErrorText = "Please Enter Amount Greater Than ₹ 0";
                            return;
                        }
                        if (MainUtility.FormatAmount(v_amountEntry.FinEntryText).StartsWith("0.0"))
                        {
                            v_amountEntry.FinIsValid = false;
                            v_amountEntry.FinIsValid = true;
                            v_amountEntry.FinErrorText = "Please Enter Amount Greater Than ₹ 0";
                            return;
                        }

                        // Caps the transfer at 100000.
                        if (Convert.ToDouble(AmountNew) > Convert.ToDouble("100000"))
                        {
                            v_amountEntry.FinIsValid = false;
                            v_amountEntry.FinIsValid = true;
                            v_amountEntry.FinErrorText = "Enter amount upto 1 Lac";
                            return;
                        }

                        // Allows 1 to 99999 with at most two decimals, or exactly 100000 or
                        // 100000.00. For example, "250.5" passes, while "0.50" and "250.505" fail.
                        if (!Regex.IsMatch(AmountNew, @"^(?:[1-9][0-9]{0,4}(?:\.\d{1,2})?|100000|100000.00)$"))
                        {
                            v_amountEntry.FinIsValid = false;
                            v_amountEntry.FinIsValid = true;
                            v_amountEntry.FinErrorText = "Please Enter amount upto 1 Lac ";
                            return;
                        }

                        // Out-of-range amounts are reported only when both bounds are non-empty.
                        // When MainAmount is null it converts to 0, so most amounts fail the upper
                        // flag, but the message is then skipped because MainAmount is empty. For
                        // example, with minimum 100 and MainAmount 500, an amount of 600 shows
                        // "between 100 and 500".
                        if (!(AmountValidation & AmountValidation1))
                        {
                            if (!string.IsNullOrEmpty(Minimumamount))
                            {
                                if (!string.IsNullOrEmpty(MainAmount))
                                {
                                    v_amountEntry.FinIsValid = false;
                                    v_amountEntry.FinIsValid = true;
                                    v_amountEntry.FinErrorText = "Please Enter amount between " + Minimumamount + " and " + MainAmount;
                                    return;
                                }
                            }
                        }

                        // When the scan gave no fixed amount ("0", "0.00" or "null"), the typed
                        // amount must still not be below the scanned minimum. For example, setMam
                        // "50" with an amount of 20 is rejected.
                        if (sacndataDict["setAm"].Equals("0") || sacndataDict["setAm"].Equals("0.00") || sacndataDict["setAm"].Equals("null"))
                        {
                            if (!sacndataDict["setMam"].Equals("0") || !sacndataDict["setMam"].Equals("0.00") || !sacndataDict["setMam"].Equals("null"))
                            {
                                if (Convert.ToDouble(AmountNew) < Convert.ToDouble(sacndataDict["setMam"]))
                                {
                                    v_amountEntry.FinIsValid = false;
                                    v_amountEntry.FinIsValid = true;
                                    v_amountEntry.FinErrorText = "Please enter amount greater than " + sacndataDict["setMam"];
                                    return;
                                }
                            }
                        }

                        string payeeAddr = null;

                        if (TransactionType == "Acc")
                        {
                            payeeAddr = benAccountEntry.FinEntryText + "@" + benIFSCEntry.FinEntryText + ".ifsc.alberix";
                        }
                        if (TransactionType == "Adh")
                        {
                            payeeAddr = benAdharNoEntry.FinEntryText + "@aadhaar.alberix";
                        }
                        UpiMainRequest _ObjectPayRequest = new UpiMainRequest();

                        UpiPayerAccountDetails _upipayeraccount = new UpiPayerAccountDetails();
                        UpiPayerDetails _upipayer = new UpiPayerDetails();
                        UpiDeviceDetails _upidevicedetail = new UpiDeviceDetails();
                        List<UpiPayeeDetails> _upipayeedetail = new List<UpiPayeeDetails>();
                        UpiPaymentTxn _upiPayment = new UpiPaymentTxn();
                        // Looks up the stored details of the chosen payer account using the
                        // picker's selected item. These details supply the payer's virtual id,
                        // bank name, account number, type and IFSC used below.
                        _accdetails = _dbViewModel.getAccountCredAllowed(accountpicker.FinSelectedItem);

                        // Failures while copying the allowed credential types or the call type are
                        // ignored, and the flow continues.
                        try
                        {
                            ObvaTro.FinUPIData.LibcredAlowed = _accdetails.CredsAllowed;
                            ObvaTro.FinUPIData.LibCallType = ObvaTro.FinUPIData.SENDMONEY;
                        }
                        catch (Exception)
                        {

                        }
                        // Marks the send as a virtual-address payment in the shared UPI state
                        // before the library is opened.
                        ObvaTro.FinUPIData.SENDMONEY_TYPE = ObvaTro.FinUPIData.SENDMONEY_WITH_VIRTUAL;
                        
                        _payinfo.amount = MainUtility.PrepareAmount(AmountNew);
                        _payinfo.payeeName = payeeAddr;
                        _payinfo.accNum = accountpicker.FinSelectedItem;
                        _payinfo.BankName = _accdetails.BankName;
                        _payinfo.txnNote = string.IsNullOrEmpty(v_remarkEntry.FinEntryText) ? "Fund Transfer" : v_remarkEntry.FinEntryText;
                        // The transaction id was generated in OnAppearing. That run must come
                        // first, because the same id is put into both the salt and the final
                        // request.
                        String[] txnIdArray = { ObvaTro.FinUPIData.transactionId };
                        // The salt carries the payer, payee, device, amount and transaction id for
                        // the credential capture. It uses the same prepared amount that is sent in
                        // the request, so the two match.
                        Salt salt = new Salt();
                        salt.appId = ObvaTro.FinUPIData.applicationid;
                        salt.payeeAddr = payeeAddr;
                        salt.payerAddr = _accdetails.VirtualId;
                        salt.deviceId = ObvaTro.FinUPIData.deviceId;
                        salt.mobileNumber = ObvaTro.FinUPIData.mobileNo;
                        salt.txnAmount = MainUtility.PrepareAmount(AmountNew); 
                        salt.txnId = txnIdArray;
                        salt.credType = cred;

                        // The native UPI library is opened only when the shared state says it is
                        // ready. Otherwise the user gets a generic error toast.
                        if (MainUtility.IsReadyToOpenLib())
                        {
                            var fetchCI = await DependencyService.Get<IClService>().openUPILibray(salt, _payinfo, ObvaTro.FinUPIData.deviceId, ObvaTro.FinUPIData.mobileNo);
                            // An empty credential collection means the user did not complete
                            // capture, so nothing is sent and the user is asked to try again.
                            if (fetchCI.Count > 0)
                            {
                                // This block builds the device, payer, payer-account and payee
                                // parts of the request from shared UPI state and the chosen
                                // account. An exception here is dropped, and the partly filled
                                // request is still posted below.
                                try
                                {

                                    _upidevicedetail.APP = ObvaTro.FinUPIData.applicationid;
                                    _upidevicedetail.CAPABILITY = ObvaTro.FinUPIData.CAPABILITY;
                                    _upidevicedetail.MOBILE = ObvaTro.FinUPIData.mobileNo;
                                    _upidevicedetail.IP = ObvaTro.FinUPIData.ip;
                                    _upidevicedetail.LOCATION = ObvaTro.FinUPIData.location;
                                    _upidevicedetail.OS = ObvaTro.FinUPIData.appOs;
                                    _upidevicedetail.TYPE = ObvaTro.FinUPIData.deviceType;
                                    _upidevicedetail.GEOCODE = ObvaTro.FinUPIData.geoCode;
                                    _upidevicedetail.ID = ObvaTro.FinUPIData.deviceId;

                                    _upipayer.Address = _accdetails.VirtualId;
                                    _upipayer.SequenceNumber = ObvaTro.FinUPIData.payerSeqNum;
                                    _upipayer.Type = ObvaTro.FinUPIData.PERSON;
                                    _upipayer.Code = ObvaTro.FinUPIData.payerCode;
                                    _upipayer.Name = ObvaTro.FinUPIData.payermame;

                                    _upipayeraccount.AccountNumber = _accdetails.AccountNumber;
                                    _upipayeraccount.AccountType = _accdetails.AccountType;
                                    _upipayeraccount.AddressType = UpiAddressType.ACCOUNT;
                                    _upipayeraccount.Ifsc = _accdetails.Ifsc;


                                    //Configure Benef Details
                                    var setmsac = string.IsNullOrEmpty(sacndataDict["setMc"]) ? ObvaTro.FinUPIData.payerCode : sacndataDict["setMc"];
                                    string codetype = ObvaTro.FinUPIData.PERSON;
                                    // "0000" marks a person payee, and any other code marks the
                                    // payee as "ENTITY". For example, setMc "5411" gives ENTITY,
                                    // while an empty setMc falls back to the payer code and is
                                    // tested the same way.
                                    if (setmsac != "0000")
                                    {
                                        codetype = "ENTITY";
                                    }

                                    _upipayeedetail.Add(new UpiPayeeDetails()
                                    {
                                        Address = payeeAddr,
                                        Type = codetype,
                                        SequenceNumber = ObvaTro.FinUPIData.payerSeqNum,
                                        Code = setmsac,
                                        Amount = MainUtility.PrepareAmount(AmountNew),
                                        Name = nameEntry.FinEntryText
                                    });

                                    _upiPayment.initiationMode = "00";
                                    _upiPayment.purpose = "00";

                                    _ObjectPayRequest.Amount = MainUtility.PrepareAmount(AmountNew);
                                    _ObjectPayRequest.TransactionId = ObvaTro.FinUPIData.transactionId;
                                    _ObjectPayRequest.Note = string.IsNullOrEmpty(v_remarkEntry.FinEntryText) ? "Fund Transfer" : v_remarkEntry.FinEntryText;
                                    _ObjectPayRequest.TransactionType = "PAY";
                                    // The credentials captured by the UPI library go into the
                                    // request unchanged.
                                    _ObjectPayRequest.CredDetails = fetchCI;
                                    _ObjectPayRequest.PayerDetails = _upipayer;
                                    _ObjectPayRequest.PayerDeviceDetails = _upidevicedetail;
                                    _ObjectPayRequest.PayerAccountDetails = _upipayeraccount;
                                    _ObjectPayRequest.PayeeDetails = _upipayeedetail;
                                    _ObjectPayRequest.PaymentTxn = _upiPayment;
                                    // The reference URL and id come from the scan and are sent as
                                    // empty strings when absent.
                                    _ObjectPayRequest.ReferenceUrl = string.IsNullOrEmpty(sacndataDict["setUrl"]) ? "" : sacndataDict["setUrl"];
                                    _ObjectPayRequest.ReferenceId = string.IsNullOrEmpty(sacndataDict["setTr"]) ? "" : sacndataDict["setTr"];

                                    // Minimumamount is non-empty here because it was normalised
                                    // earlier, so the minimum is always attached in practice.
                                    if (!string.IsNullOrEmpty(Minimumamount))
                                    {
                                        _ObjectPayRequest.MinAmount = Minimumamount;
                                    }
                                }
                                catch (Exception)
                                {

                                }

                                try
                                {
                                    // The handler waits one second before showing the loading
                                    // dialog and posting the request.
                                    await Task.Delay(1000);
                                    UserDialogs.Instance.ShowLoading("Request in progress....");
                                    
                                    var _respo = await service.GetUpiPayment(_ObjectPayRequest);
                                    UserDialogs.Instance.HideLoading();
                                    // The reply is read as JSON. Code "000" and every other code
                                    // lead to the same outcome: the server's message is shown and
                                    // the app returns to the root page.
                                    var ResObj = JsonConvert.DeserializeObject<UpiMainResponse>(_respo);

                                    if (ResObj.ResponseCode.Equals("000"))
                                    {
                                        await DisplayAlert(ObvaTro.FinUPIData.BankName, ResObj.Response, ObvaTro.FinUPIData.msgOK);

                                        await Navigation.PopToRootAsync();

                                    }
                                    else
                                    {
                                        await DisplayAlert(ObvaTro.FinUPIData.BankName, ResObj.Response, ObvaTro.FinUPIData.msgOK);
                                        await Navigation.PopToRootAsync();
                                    }
                                }
                                catch (Exception)
                                {
                                    UserDialogs.Instance.HideLoading();
                                    UserDialogs.Instance.Toast(ObvaTro.FINUPIMSG.COMMON_ERROR, default(TimeSpan?));
                                }
                            }
                            else
                            {
                                UserDialogs.Instance.HideLoading();
                                UserDialogs.Instance.Toast(ObvaTro.FINUPIMSG.TRYAGAIN, default(TimeSpan?));
                            }
                        }
                        else
                        {
                            UserDialogs.Instance.HideLoading();
                            UserDialogs.Instance.Toast(ObvaTro.FINUPIMSG.COMMON_ERROR, default(TimeSpan?));
                        }
                    }
                    else
                    {
                        await DisplayAlert(ObvaTro.FinUPIData.BankName, ObvaTro.FINUPIMSG.NETWORK, "OK");
                    }
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// This runs each time the page appears. It parses the scan text through the platform
        /// helper, then sets the amount, beneficiary, name and remark fields from the resulting
        /// keys, deciding which fields stay editable. It also checks the merchant and reference
        /// data, and finally creates a new transaction id. Any exception stops the remaining steps,
        /// including id generation.
        /// </summary>
        protected override async void OnAppearing()
        {
            try
            {
                // Fills the payer account picker with the masked account numbers from the local
                // database.
                accountpicker.FinItemSource = _dbViewModel._maskedAccNumbersource;
                sacndataDict = await DependencyService.Get<IPlatFormHelper>().getScannerData(scandata);

                if (sacndataDict.ContainsKey("setAm") || sacndataDict.ContainsKey("setMam"))
                {
                    // A real, non-zero scanned amount is shown as "₹ " plus the prepared amount
                    // and becomes MainAmount. The field stays editable only when a non-zero
                    // minimum different from that amount is also present. For example, setAm "500"
                    // with setMam "100" is editable within 100 to 500, while setMam "500", "0" or
                    // a missing setMam locks it.
                    if (sacndataDict["setAm"] != "null" && sacndataDict["setAm"] != "" && !sacndataDict["setAm"].Equals("0") && !sacndataDict["setAm"].Equals("0.00") && !sacndataDict["setAm"].Equals("0.0") && sacndataDict["setAm"] != "absent")
                    {
                        v_amountEntry.FinEntryText = MainUtility.PrepareAmount(sacndataDict["setAm"]);
                        v_amountEntry.FinEntryText = "₹ " + v_amountEntry.FinEntryText;
                        MainAmount = sacndataDict["setAm"];
                        if (sacndataDict.ContainsKey("setMam"))
                        {
                            Minimumamount = sacndataDict["setMam"];
                            if (sacndataDict["setMam"] != null)
                            {
                                if (sacndataDict["setMam"] != "null" && sacndataDict["setMam"] != "" && !sacndataDict["setMam"].Equals("0") && !sacndataDict["setMam"].Equals("0.00") && !sacndataDict["setMam"].Equals("0.0") && sacndataDict["setMam"] != "absent")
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
                            v_amountEntry.FinIsEnabled = false;
                        }
                    }
                    else
                    {
                        // A zero scanned amount is shown formatted, and any other non-usable value
                        // leaves the field blank. In both cases the user must type the amount.
                        if (sacndataDict["setAm"] != "null")
                        {
                            if (sacndataDict["setAm"].Equals("0") || sacndataDict["setAm"].Equals("0.0"))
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

                // With no payee address in the scan, merchant code "0000" or an empty reference is
                // treated as bad data. The user is alerted and sent back to the root page.
                if (string.IsNullOrEmpty(sacndataDict["setPa"]))
                {
                    if (sacndataDict["setMc"] == "0000")
                    {
                        await DisplayAlert(ObvaTro.FinUPIData.BankName, "Merchant details incorrect! Cannot proceed!", ObvaTro.FinUPIData.msgOK);
                        await Navigation.PopToRootAsync();
                    }
                    else if (string.IsNullOrEmpty(sacndataDict["setTr"]))
                    {
                        await DisplayAlert(ObvaTro.FinUPIData.BankName, "Incomplete transaction details! Cannot proceed!", ObvaTro.FinUPIData.msgOK);
                        await Navigation.PopToRootAsync();
                    }
                }

                // The account data holds the 11-character IFSC first and the account number after
                // it. For example, "ABCD0123456987654" gives IFSC "ABCD0123456" and account
                // "987654". Both fields are locked unless the data is empty or shorter than 11
                // characters, in which case the user types them.
                if (sacndataDict.ContainsKey("setAccData") && TransactionType == "Acc")
                {
                    if (!string.IsNullOrEmpty(sacndataDict["setAccData"]) && sacndataDict["setAccData"].Length >= 11)
                    {
                        benAccountEntry.FinEntryText = sacndataDict["setAccData"].Substring(11);
                        benIFSCEntry.FinEntryTextOther = sacndataDict["setAccData"].Substring(0, 11);
                    }
                    AccStack.IsVisible = true;
                    AdhStack.IsVisible = false;
                    benAccountEntry.FinIsVisible = true;
                    benIFSCEntry.FinIsVisible = true;
                    benAccountEntry.FinIsEnabled = false;
                    benIFSCEntry.FinIsEnabled = false;
                    benAdharNoEntry.FinIsVisible = false;
                    benAdharNoEntry.FinIsEnabled = true;
                    if (string.IsNullOrEmpty(sacndataDict["setAccData"]) || sacndataDict["setAccData"].Length < 11)
                    {
                        benAccountEntry.FinIsEnabled = true;
                        benIFSCEntry.FinIsEnabled = true;
                    }
                }
                // A scanned Aadhaar number is prefilled and locked, and the Aadhaar stack replaces
                // the account stack. An empty value leaves the field editable.
                if (sacndataDict.ContainsKey("setAadhaarData") && TransactionType == "Adh")
                {
                    benAdharNoEntry.FinEntryText = sacndataDict["setAadhaarData"];
                    AccStack.IsVisible = false;
                    AdhStack.IsVisible = true;
                    benAccountEntry.FinIsVisible = false;
                    benIFSCEntry.FinIsVisible = false;
                    benAccountEntry.FinIsEnabled = true;
                    benIFSCEntry.FinIsEnabled = true;
                    benAdharNoEntry.FinIsVisible = true;
                    benAdharNoEntry.FinIsEnabled = false;
                    if (string.IsNullOrEmpty(sacndataDict["setAadhaarData"]))
                    {
                        benAdharNoEntry.FinIsEnabled = true;
                    }
                }
                // A scanned payee name is shown read-only. An empty name lets the user type one.
                if (sacndataDict.ContainsKey("setPn"))
                {
                    if (string.IsNullOrEmpty(sacndataDict["setPn"]))
                    {
                        nameEntry.FinEntryText = "";
                        nameEntry.FinIsEnabled = true;
                    }
                    else
                    {
                        nameEntry.FinEntryText = sacndataDict["setPn"];
                        nameEntry.FinIsEnabled = false;
                    }
                }
                // A scanned note is shown read-only. An empty note or "***" leaves the remark
                // blank and editable, and the send handler then uses "Fund Transfer".
                if (sacndataDict.ContainsKey("setTn"))
                {
                    if (string.IsNullOrEmpty(sacndataDict["setTn"]))
                    {
                        v_remarkEntry.FinEntryText = "";
                        v_remarkEntry.FinIsEnabled = true;
                    }
                    else
                    {
                        if (sacndataDict["setTn"] == "***")
                        {
                            v_remarkEntry.FinEntryText = "";
                            v_remarkEntry.FinIsEnabled = true;
                        }
                        else
                        {
                            v_remarkEntry.FinEntryText = sacndataDict["setTn"];
                            v_remarkEntry.FinIsEnabled = false;
                        }
                    }
                }

                // Scanned references longer than 35 characters are refused with an alert and a
                // return to the root page.
                if (sacndataDict["setTr"].Length > 35)
                {
                    await DisplayAlert(ObvaTro.FinUPIData.BankName, "Transaction Reference Number should not be greater than 35", ObvaTro.FinUPIData.msgOK);
                    await Navigation.PopToRootAsync();
                }
                // Each appearance replaces the shared transaction id. The send handler reads it
                // into both the salt and the request, so a payment always uses the id from the
                // latest appearance.
                ObvaTro.FinUPIData.transactionId = MainUtility.GenerateUUID();
            }
            catch (Exception)
            {

            }
        }
    }
}
