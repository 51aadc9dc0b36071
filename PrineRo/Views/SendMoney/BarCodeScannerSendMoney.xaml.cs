/*
 * A payment screen that a scanned code opens: the raw scan text is kept at construction and only
 * parsed in OnAppearing. OnAppearing turns it into the sacndataDict key/value map and pre-fills
 * and locks the payee, name, amount and remark fields. SendButton_Clicked later reads that same
 * map together with MainAmount, Minimumamount, A1 and A2. SendButton_Clicked validates the amount
 * text and asks the server to validate it. It then collects credentials from the platform library
 * through IClService, posts the payment and shows either a success panel or the server's message.
 * The payer account is picked from a list that opens when vpaPayeeEntry loses focus, and tapping
 * an account fetches a name through reqValAdd.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using PrineRo.Model.RequestModel;
using PrineRo.Model.PublicService.Response;
using PrineRo.ViewModel;
using Plugin.SecureStorage;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using Acr.UserDialogs;
using Newtonsoft.Json;
using PrineRo.Interface;
using PrineRo.Helpers;
using Plugin.Connectivity;
using Plugin.SimpleAudioPlayer;
namespace PrineRo.Views.SendMoney
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BarCodeScannerSendMoney : ContentPage
    {
        /// <summary>
        /// Upper bound of the allowed amount, copied from the scanned setAm value in OnAppearing
        /// and compared against in SendButton_Clicked to compute A2.
        /// </summary>
        public string MainAmount;
        /// <summary>
        /// Lower bound copied from the scanned setMam value in OnAppearing. SendButton_Clicked
        /// replaces null, empty or the text "null" with "0" before comparing against it.
        /// </summary>
        public string Minimumamount;
        DBAccountDetails _dbViewModel;
        FavbenefAddrViewModel _fav;
        DataServices service;
        /// <summary>
        /// Raw scan text passed to the constructor; it is parsed into sacndataDict only when the
        /// page appears.
        /// </summary>
        string scandata;
        List<string> sendmoneytype = new List<string>();
        public int index = 1;
        /// <summary>
        /// Starts empty and is replaced by the parsed scan result in OnAppearing, so handlers that
        /// index it with keys like "setPa" rely on OnAppearing having already run.
        /// </summary>
        Dictionary<string, string> sacndataDict = new Dictionary<string, string>();
        PyaInfoData _payinfo;
        /// <summary>
        /// Loads the saved accounts whose MaskedAccounts list feeds the vpaPayees_ picker in
        /// OnAppearing.
        /// </summary>
        PayeeVM payeevm=new PayeeVM();
        ValAddViewModel _valViewModel;
        /// <summary>
        /// Focus flag: "2" after vpaPayeeEntry gains focus, and reset to "1" by the constructor and
        /// by OnAppearing; the unfocus handler shows the account list only when it reads "2".
        /// </summary>
        public string dataa = "1";
        /// <summary>
        /// Passed as credType in the Salt sent to the platform library, so the library is asked
        /// only for the "pay" credential type.
        /// </summary>
        public string[] cred = new string[] { "pay"};

        /// <summary>
        /// Account chosen in vpaPayeeList_ItemTapped; SendButton_Clicked looks its own copy up
        /// again from the entry text instead of reading this field.
        /// </summary>
        UpiRegisteredAccounts _accdetails;
        /// <summary>
        /// Builds the services and view models and wires the button and entry events; no scan data
        /// is parsed here.
        /// </summary>
        public BarCodeScannerSendMoney(string sacndata)

        {
            scandata = sacndata;

            InitializeComponent();
            service = new DataServices(new RestClient());
            _dbViewModel = new DBAccountDetails();
            sendButton.Clicked += SendButton_Clicked;




            _payinfo = new PyaInfoData();
            _valViewModel = new ValAddViewModel();
            _accdetails = new UpiRegisteredAccounts();
            vpaPayeeEntry.Focused += VpaPayeeEntry_Focused;
            vpaPayeeEntry.Unfocused += VpaPayeeEntry_Unfocused;
            dataa = "1";

            backbtn.Clicked += Backbtn_Clicked;

        }
        /// <summary>
        /// Pops back to the root page rather than one level, discarding every page pushed after it.
        /// </summary>
        private async void Backbtn_Clicked(object sender, EventArgs e)
        {
            await this.Navigation.PopToRootAsync();

        }

        /// <summary>
        /// Runs after the focus handler has set dataa to "2", so leaving vpaPayeeEntry opens the
        /// vpaPayees_ account list; the entry acts as a trigger for the list rather than as a text
        /// field.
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
        /// Hides the soft keyboard as soon as the entry is focused, so the user picks an account
        /// from the list instead of typing, and marks dataa so the unfocus handler shows the list.
        /// </summary>
        private void VpaPayeeEntry_Focused(object sender, FocusEventArgs e)
        {
            DependencyService.Get<IKeyboardHide>().HideKeyboard();
            dataa = "2";

        }
        
        /// <summary>
        /// Puts the tapped account text into vpaPayeeEntry and closes the list. It then looks the
        /// account up and sends it with the scanned setPa value to reqValAdd, so the name field is
        /// filled from the server.
        /// </summary>
        async  void vpaPayeeList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            vpaPayeeEntry.Text = (e.Item).ToString();
            ErrorLine.IsVisible = false;
            vpaPayees_.IsVisible = false;
            // The account key is the text before the first '('; for an item shown as
            // "1234XXXX(Bank)" the lookup uses "1234XXXX", and text with no '(' is used whole.
            String[] payeevirtualid = vpaPayeeEntry.Text.Split(new char[] { '(' });
            string accountno = payeevirtualid[0];

            UserDialogs.Instance.ShowLoading("Fetching Payer Name....");
            _accdetails = _dbViewModel.getAccountCredAllowed(accountno);
            // Indexes sacndataDict["setPa"], so a tap before OnAppearing has filled the map throws
            // KeyNotFoundException.
            UpiMainResponse _fetchresponse = await _valViewModel.reqValAdd(_accdetails, sacndataDict["setPa"]);
            UserDialogs.Instance.HideLoading();
            // Only the "000" code fills the name and locks the field; any other code leaves
            // nameEntry as it was, with no message.
            if (_fetchresponse.ResponseCode.Equals("000"))
            {
                nameEntry.FinEntryText = _fetchresponse.Response;
                nameEntry.FinIsEnabled = false;
            }
        }
        /// <summary>
        /// Validates the form in a fixed order, stopping at the first failure with an error on the
        /// related field. It then makes two server calls: ValidateAmount1Lac first, and
        /// GetUpiPayment only if that returns "000" and the platform library returns credentials.
        /// </summary>
        async void SendButton_Clicked(object sender, EventArgs e)
        {
            // An empty amount field stops the handler before any parsing; FinIsValid is set false
            // then true before FinErrorText at every validation failure in this handler.
            if (string.IsNullOrEmpty(v_amountEntry.FinEntryText))
            {
                v_amountEntry.FinIsValid = false;
                v_amountEntry.FinIsValid = true;
                v_amountEntry.FinErrorText = "Please enter valid Amount";
                return;
            }
            // Rejects text where the currency symbol is followed by a bare point or by nothing.
            // For example "₹.5", "₹ .5" and "₹ " are all refused here before any number is parsed.
            if (v_amountEntry.FinEntryText.StartsWith("₹.") || v_amountEntry.FinEntryText.EndsWith("₹") || v_amountEntry.FinEntryText.StartsWith("₹ .") || v_amountEntry.FinEntryText.EndsWith("₹ "))
            {
                v_amountEntry.FinIsValid = false;
                v_amountEntry.FinIsValid = true;
                v_amountEntry.FinErrorText = "Please Enter a valid amount";
                return;
            }

            try
            {
                string AmountNew = v_amountEntry.FinEntryText;
                // Strips the first two characters, the "₹ " prefix that OnAppearing puts in front
                // of pre-filled amounts, so "₹ 250.00" becomes "250.00". Shorter text makes Remove
                // throw, and the outer empty catch then ends the handler.
                AmountNew = AmountNew.Remove(0, 2);

                // When the session check fails the whole navigation stack is replaced by a new
                // login page, and nothing after this runs.
                if (!TSession.sessionTimeOut(ObvaTro.FinUPIData.setOlderDate))
                {
                    Application.Current.MainPage = new NavigationPage(new Views.NewLogin());
                    return;
                }


                try
                {
                    // Every validation and network step sits inside this check; when offline only
                    // the network alert is shown.
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        if (Minimumamount == "null" || string.IsNullOrEmpty(Minimumamount))
                        {
                            Minimumamount = "0";
                        }
                        if (string.IsNullOrEmpty(Minimumamount))
                        {
                            Minimumamount = "0";
                        }
                        if (!string.IsNullOrEmpty(Minimumamount))
                        {
                            // A1 is true when the amount reaches the minimum, with "absent"
                            // treated as 0. For Minimumamount "100", an amount of "50" gives A1
                            // false and "150" gives true.
                            A1 = Convert.ToDouble(AmountNew) >= Convert.ToDouble(Minimumamount.Equals("absent") ? "0" : Minimumamount);
                        }
                        // A2 is only recomputed when MainAmount has a value; otherwise it keeps
                        // its earlier value, which starts as false.
                        if (!string.IsNullOrEmpty(MainAmount))
                        {
                            A2 = Convert.ToDouble(AmountNew) <= Convert.ToDouble(MainAmount.Equals("absent") ? "0" : MainAmount);
                        }
                        // Writes "0" back into sacndataDict itself, so the normalised value is
                        // also what later clicks see.
                        if (sacndataDict["setMam"] == "null" || string.IsNullOrEmpty(sacndataDict["setMam"]))
                        {
                            sacndataDict["setMam"] = "0";
                        }
                        // The checks below form one else-if chain: the first failing one shows its
                        // message and returns, so later checks never run for that click.
                        if (string.IsNullOrEmpty(vpaPayeeEntry.Text.ToString()))
                        {
                            ErrorLine.IsVisible = true;
                            return;
                        }
                        else if (string.IsNullOrEmpty(virtualEntry.FinEntryText))
                        {
                            virtualEntry.FinIsValid = false;
                            virtualEntry.FinIsValid = true;
                            virtualEntry.FinErrorText = "Please enter virtualId";
                            return;

                        }

                        else if (string.IsNullOrEmpty(nameEntry.FinEntryText))
                        {
                            nameEntry.FinIsValid = false;
                            nameEntry.FinIsValid = true;
                            nameEntry.FinErrorText = "Please enter Name";
                            return;
                        }
                        else if (string.IsNullOrEmpty(AmountNew))
                        {
                            v_amountEntry.FinIsValid = false;
                            v_amountEntry.FinIsValid = true;
                            v_amountEntry.FinErrorText = "Please enter Amount";
                            return;
                        }
                        else if (MainUtility.FormatAmount(v_amountEntry.FinEntryText).StartsWith("0"))
                        {
                            v_amountEntry.FinIsValid = false;
                            v_amountEntry.FinIsValid = true;
                            v_amountEntry.FinErrorText = "Please Enter Amount Greater Than ₹ 0";
                            return;
                        }
                        else if (MainUtility.FormatAmount(v_amountEntry.FinEntryText).StartsWith("0.0"))
                        {
                            v_amountEntry.FinIsValid = false;
                            v_amountEntry.FinIsValid = true;
                            v_amountEntry.FinErrorText = "Please Enter Amount Greater Than ₹ 0";
                            return;
                        }
                        else if (Convert.ToDouble(AmountNew) > Convert.ToDouble("100000"))
                        {
                            v_amountEntry.FinIsValid = false;
                            v_amountEntry.FinIsValid = true;
                            v_amountEntry.FinErrorText = "Enter amount upto 1 Lac";
                            return;
                        }
                        else if (!Regex.IsMatch(AmountNew, @"^(?:[1-9][0-9]{0,4}(?:\.\d{1,2})?|100000|100000.00)$"))
                        {
                            v_amountEntry.FinIsValid = false;
                            v_amountEntry.FinIsValid = true;
                            v_amountEntry.FinErrorText = "Please Enter amount upto 1 Lac ";
                            return;
                        }
                        else if ((!A1 || !A2))
                        {
                            if (!string.IsNullOrEmpty(Minimumamount) && !string.IsNullOrEmpty(MainAmount))
                            {
                                v_amountEntry.FinIsValid = false;
                                v_amountEntry.FinIsValid = true;
                                v_amountEntry.FinErrorText = "Please Enter amount between " + Minimumamount + " and " + MainAmount;
                                return;
                            }

                        }
                        // For an open-amount code (setAm "0", "0.00" or "null") a real setMam
                        // still sets a floor: with setMam "10", an amount of "5" shows "greater
                        // than 10" and stops.
                        if (sacndataDict["setAm"].Equals("0") || sacndataDict["setAm"].Equals("0.00") || sacndataDict["setAm"].Equals("null"))
                        {
                            
                            if (!(sacndataDict["setMam"].Equals("0") || sacndataDict["setMam"].Equals("0.00") || sacndataDict["setMam"].Equals("null") || sacndataDict["setMam"] == "absent"))

                            {
                                if (Convert.ToDouble(AmountNew) < Convert.ToDouble(sacndataDict["setMam"].Equals("absent") ? "0" : sacndataDict["setMam"]))
                                {
                                    v_amountEntry.FinIsValid = false;
                                    v_amountEntry.FinIsValid = true;
                                    v_amountEntry.FinErrorText = "Please enter amount greater than " + sacndataDict["setMam"];
                                    return;
                                }

                            }

                            
                        }
                        
                        

                        try
                        {
                            // Same account-key extraction as in the list tap handler: the text
                            // before the first '('.
                            String[] payeevirtualid = vpaPayeeEntry.Text.Split(new char[] { '(' });
                            string accountno = payeevirtualid[0];
                            // Server-side check of the payee and amount before any credentials are
                            // collected; the amount goes through MainUtility.PrepareAmount, the
                            // same form used later in the salt and request.
                            string _responseData = await service.ValidateAmount1Lac(virtualEntry.FinEntryText, MainUtility.PrepareAmount(AmountNew));

                            UpiCommonResponse _objres = JsonConvert.DeserializeObject<UpiCommonResponse>(_responseData);
                            // Only "000" continues; any other code shows the server's
                            // ResponseMessage and ends the attempt.
                            if (_objres.ResponseCode == "000")
                            {
                                UpiMainRequest _ObjectPayRequest = new UpiMainRequest();


                                UpiPayerAccountDetails _upipayeraccount = new UpiPayerAccountDetails();
                                UpiPayerDetails _upipayer = new UpiPayerDetails();
                                UpiDeviceDetails _upidevicedetail = new UpiDeviceDetails();
                                UpiPaymentTxn _upiPayment = new UpiPaymentTxn();
                                var _upipayeedetail = new List<UpiPayeeDetails>();

                                // This local hides the _accdetails field, so the account found
                                // here is used for the rest of the request and the field is left
                                // unchanged.
                                var _accdetails = _dbViewModel.getAccountCredAllowed(accountno);
                                try
                                {
                                    // Static FinUPIData values are set before the library call; a
                                    // failure reading CredsAllowed is swallowed and the flow goes
                                    // on.
                                    FinUPIData.LibcredAlowed = _accdetails.CredsAllowed;
                                    FinUPIData.LibCallType = FinUPIData.SENDMONEY;
                                }
                                catch (Exception ex)
                                {
                                    ex.ToString();
                                }
                                FinUPIData.SENDMONEY_TYPE = FinUPIData.SENDMONEY_WITH_VIRTUAL;
                                // _payinfo carries the display details passed to the platform
                                // library along with the salt.
                                _payinfo.amount = MainUtility.PrepareAmount(AmountNew);
                                _payinfo.payeeName = virtualEntry.FinEntryText;
                                _payinfo.accNum = accountno;
                                _payinfo.BankName = _accdetails.BankName;
                                _payinfo.txnNote = (string.IsNullOrEmpty(v_remarkEntry.FinEntryText)) ? "Fund Transfer" : v_remarkEntry.FinEntryText;


                                string[] transactionid = { FinUPIData.transactionId };
                                // The salt combines app, device, mobile, payer and payee
                                // addresses, amount and the current FinUPIData.transactionId,
                                // which OnAppearing set from the scan or generated.
                                Salt mysalt = new Salt
                                {
                                    appId = FinUPIData.applicationid,
                                    payeeAddr = virtualEntry.FinEntryText,
                                    payerAddr = _accdetails.VirtualId,
                                    deviceId = FinUPIData.deviceId,
                                    mobileNumber = FinUPIData.mobileNo,
                                    txnAmount = MainUtility.PrepareAmount(AmountNew),
                                    txnId = transactionid,
                                    credType = cred
                                };
                                // If the library is not ready, only a common-error toast is shown
                                // and nothing is sent.
                                if (MainUtility.IsReadyToOpenLib())
                                {
                                    // The platform library returns the credential blocks; an empty
                                    // list means none were captured and leads to the try-again
                                    // toast below.
                                    List<UpiCredDetails> _CredRes = await DependencyService.Get<IClService>().openUPILibray(mysalt, _payinfo, FinUPIData.deviceId, FinUPIData.mobileNo);
                                    if (_CredRes.Count > 0)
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

                                            _upipayer.Address = _accdetails.VirtualId;
                                            _upipayer.SequenceNumber = FinUPIData.payerSeqNum;
                                            _upipayer.Type = FinUPIData.PERSON;
                                            _upipayer.Code = FinUPIData.payerCode;
                                            _upipayer.Name = FinUPIData.payermame;

                                            _upipayeraccount.AccountNumber = _accdetails.AccountNumber;
                                            _upipayeraccount.AccountType = _accdetails.AccountType;
                                            _upipayeraccount.AddressType = UpiAddressType.ACCOUNT;
                                            _upipayeraccount.Ifsc = _accdetails.Ifsc;
                                            // The merchant code comes from the scanned setMc value
                                            // or falls back to the payer code; any code other than
                                            // "0000" makes the payee type "ENTITY" instead of
                                            // PERSON.
                                            string MccCode = string.IsNullOrEmpty(sacndataDict["setMc"]) ? FinUPIData.payerCode : sacndataDict["setMc"];
                                            string MccType = FinUPIData.PERSON;
                                            if (MccCode != "0000")
                                            {
                                                
                                                MccType = "ENTITY";
                                            }

                                            _upipayeedetail.Add(new UpiPayeeDetails
                                            {
                                                Address = virtualEntry.FinEntryText,
                                                Type = MccType,
                                                SequenceNumber = FinUPIData.payerSeqNum,
                                                Code = MccCode,
                                                Amount = MainUtility.PrepareAmount(AmountNew),
                                                Name = nameEntry.FinEntryText
                                            });


                                            // Fixed initiation mode and purpose values of "00" are
                                            // sent with every payment from this screen.
                                            _upiPayment.initiationMode = "00";
                                            _upiPayment.purpose = "00";
                                            _ObjectPayRequest.PaymentTxn = _upiPayment;
                                            _ObjectPayRequest.Amount = MainUtility.PrepareAmount(AmountNew);
                                            _ObjectPayRequest.TransactionId = FinUPIData.transactionId;
                                            _ObjectPayRequest.Note = (string.IsNullOrEmpty(v_remarkEntry.FinEntryText)) ? "Fund Transfer" : v_remarkEntry.FinEntryText;
                                            _ObjectPayRequest.TransactionType = "PAY";
                                            _ObjectPayRequest.CredDetails = _CredRes;
                                            _ObjectPayRequest.PayerDetails = _upipayer;
                                            _ObjectPayRequest.PayerDeviceDetails = _upidevicedetail;
                                            _ObjectPayRequest.PayerAccountDetails = _upipayeraccount;
                                            _ObjectPayRequest.PayeeDetails = _upipayeedetail;
                                            // Reference URL and reference id come from the scan
                                            // when present, else empty strings.
                                            _ObjectPayRequest.ReferenceUrl = (string.IsNullOrEmpty(sacndataDict["setUrl"])) ? "" : sacndataDict["setUrl"];
                                            _ObjectPayRequest.ReferenceId = (string.IsNullOrEmpty(sacndataDict["setTr"])) ? "" : sacndataDict["setTr"];

                                            // After the normalisation earlier in this handler
                                            // Minimumamount is at least "0", so MinAmount is set
                                            // on every request that gets here.
                                            if (!string.IsNullOrEmpty(Minimumamount))
                                            {
                                                _ObjectPayRequest.MinAmount = Minimumamount;
                                            }
                                         
                                        }
                                        catch (Exception ex)
                                        {
                                            ex.ToString();
                                        }

                                        try
                                        {

                                            // Waits one second after the library returns before
                                            // showing the progress dialog and posting the payment.
                                            await Task.Delay(1000);
                                            UserDialogs.Instance.ShowLoading("Request in progress....");
                                            var _responseData2 = await service.GetUpiPayment(_ObjectPayRequest);
                                            UserDialogs.Instance.HideLoading();
                                            UpiMainResponse _objres2 = JsonConvert.DeserializeObject<UpiMainResponse>(_responseData2);
                                            // On "000" the entry stack and buttons are hidden and
                                            // the beneficiary summary is shown in their place,
                                            // repeating the entered payee, name and amount.
                                            if (_objres2.ResponseCode.Equals("000"))
                                            {
                                                virtualIdstack.IsVisible = false;
                                                benificiaryvirtualID.IsVisible = true;
                                                subButtonStack.IsVisible = false;
                                                benevirtualID.Text = virtualEntry.FinEntryText.ToString();
                                                benename.Text = nameEntry.FinEntryText.ToString();
                                                beneamount.Text = v_amountEntry.FinEntryText.ToString();
                                                // Plays the bundled confirmation sound once the
                                                // payment succeeds.
                                                var _Vol = CrossSimpleAudioPlayer.CreateSimpleAudioPlayer();
                                                _Vol.Load("UPI_Mogo_3_sec.mp3");
                                                _Vol.Play();
                                            }
                                            else
                                            {
                                                // Any other response code shows the server message
                                                // and then returns to the root page.
                                                await DisplayAlert(FinUPIData.BankName, _objres2.Response, FinUPIData.msgOK);
                                                await this.Navigation.PopToRootAsync();
                                            }

                                        }
                                        catch (Exception ex)
                                        {
                                            // A failure while posting or parsing the payment hides
                                            // the progress dialog and shows a generic toast; the
                                            // page stays where it is.
                                            ex.ToString();
                                            UserDialogs.Instance.HideLoading();
                                            UserDialogs.Instance.Toast(FINUPIMSG.COMMON_ERROR);
                                        }
                                    }
                                    else
                                    {
                                        // Reached when the library returned no credentials.
                                        UserDialogs.Instance.HideLoading();
                                        UserDialogs.Instance.Toast(FINUPIMSG.TRYAGAIN);
                                    }

                                }
                                else
                                {
                                    // Reached when MainUtility.IsReadyToOpenLib returns false.
                                    UserDialogs.Instance.HideLoading();
                                    UserDialogs.Instance.Toast(FINUPIMSG.COMMON_ERROR);
                                }

                            }
                            else
                            {
                                // Server validation rejected the payee or amount; the form stays
                                // open for another attempt.
                                await DisplayAlert(FinUPIData.BankName, _objres.ResponseMessage, "OK");
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.ToString();
                        }

                    }
                    else
                    {
                        // Offline: only this alert is shown, and no validation past the prefix
                        // checks has run.
                        await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK, "OK");
                    }
                }

                catch (Exception ex)
                {
                    ex.ToString();
                    UserDialogs.Instance.Toast(ex.ToString());
                    ErrorLine.IsVisible = true;
                }
            }
            catch (Exception) { }

        }
        /// <summary>
        /// Set in SendButton_Clicked and read in the same call; because they are fields, a bound
        /// that is not recomputed keeps its value from an earlier click.
        /// </summary>
        bool A1, A2;
        /// <summary>
        /// Loads the account list and parses the scan into sacndataDict. The map then drives which
        /// fields are pre-filled and locked, with "Regular" codes and all other types following
        /// separate rules. Any exception, such as a missing key, is caught by the empty handler,
        /// and setup silently stops at that point.
        /// </summary>
        protected override async void OnAppearing()
        {
            try
            {
                dataa = "1";
                // The user's own ID is read from secure storage under "VirtaulSetting", and the
                // same value is compared with the scanned setPa below.
                upiidtext.Text = "UPI ID: " + CrossSecureStorage.Current.GetValue("VirtaulSetting");
                await payeevm.GetAllDetails();
                vpaPayees_.ItemsSource = payeevm.MaskedAccounts;
                // Replaces the empty map built at construction with the platform helper's parse of
                // the raw scan text.
                sacndataDict = await DependencyService.Get<IPlatFormHelper>().getScannerData(scandata);
                // The "Regular" branch and the else branch apply different rules for zero amounts,
                // remarks and transaction ids.
                if (sacndataDict["QrType"] == "Regular")
                {
                    string pa = (string.IsNullOrEmpty(sacndataDict["setPa"])) ? "" : sacndataDict["setPa"];
                    // Scanning one's own ID shows an alert and pops this page; the return stops
                    // the rest of setup.
                    if (CrossSecureStorage.Current.GetValue("VirtaulSetting") == pa)
                    {
                        await DisplayAlert(ObvaTro.FinUPIData.BankName, "You can not use your own Virtual ID", FinUPIData.msgOK);
                        await this.Navigation.PopAsync();
                        return;
                    }
                    else
                    {
                        virtualEntry.FinEntryText = (string.IsNullOrEmpty(sacndataDict["setPa"])) ? "" : sacndataDict["setPa"];
                        virtualEntry.FinIsEnabled = false;
                    }

                  

                    // Amount rules: a real setAm pre-fills "₹ " plus the prepared amount and sets
                    // MainAmount. The field stays editable only when a real setMam exists and
                    // differs from setAm, e.g. setAm "500" with setMam "100" lets the user pick
                    // within 100 to 500. With setAm "500" and no usable setMam the field is locked
                    // at ₹ 500.
                    if (sacndataDict.ContainsKey("setAm") || sacndataDict.ContainsKey("setMam"))
                    {
                        if (sacndataDict["setAm"] != "null" && sacndataDict["setAm"] != ""&&!sacndataDict["setAm"].Equals("0")&&!sacndataDict["setAm"].Equals("0.00")&&sacndataDict["setAm"] != "absent")
                        {
                            // The "₹ " prefix added here is what SendButton_Clicked strips with
                            // Remove(0, 2).
                            v_amountEntry.FinEntryText = MainUtility.PrepareAmount(sacndataDict["setAm"]);

                            v_amountEntry.FinEntryText =  "₹ " +v_amountEntry.FinEntryText;
                            MainAmount = sacndataDict["setAm"];
                            if (sacndataDict.ContainsKey("setMam"))
                            {
                                Minimumamount = sacndataDict["setMam"];

                                if (sacndataDict["setMam"] != null)
                                {
                                    if (sacndataDict["setMam"] != "null" && sacndataDict["setMam"] != "" && !sacndataDict["setMam"].Equals("0") && !sacndataDict["setMam"].Equals("0.00") && sacndataDict["setMam"] != "absent")
                                    {
                                        // Equal setAm and setMam leave only one valid amount, so
                                        // the field is locked.
                                        if(sacndataDict["setAm"].Equals(sacndataDict["setMam"]))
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

                        else if (sacndataDict["setAm"] != "null" && sacndataDict["setAm"].Equals("0"))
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

                    if (sacndataDict.ContainsKey("setPn"))
                    {
                        nameEntry.FinEntryText = (string.IsNullOrEmpty(sacndataDict["setPn"])) ? "" : sacndataDict["setPn"];
                    }

                    if (sacndataDict.ContainsKey("setTn"))
                    {
                        v_remarkEntry.FinEntryText = (string.IsNullOrEmpty(sacndataDict["setTn"])) ? "" : sacndataDict["setTn"];
                    }
                    // A scanned setTid becomes the transaction id, or a fresh UUID when it is
                    // empty. Without the key, FinUPIData.transactionId keeps whatever value it
                    // already held.
                    if (sacndataDict.ContainsKey("setTid"))
                    {
                        FinUPIData.transactionId = (string.IsNullOrEmpty(sacndataDict["setTid"])) ?
                        MainUtility.GenerateUUID() : sacndataDict["setTid"];
                    }
                    // Ids or references longer than 35 characters show an alert and return to the
                    // root page.
                    if (sacndataDict.ContainsKey("setTid")&&sacndataDict["setTid"].Length > 35)
                    {
                        await DisplayAlert(FinUPIData.BankName, "Transaction ID should not be greater than 35", FinUPIData.msgOK);
                        await this.Navigation.PopToRootAsync();
                    }

                    if (sacndataDict["setTr"].Length > 35)
                    {
                        await DisplayAlert(FinUPIData.BankName, "Transaction Reference Number should not be greater than 35", FinUPIData.msgOK);
                        await this.Navigation.PopToRootAsync();
                    }

                    // In the "Regular" branch the remark always stays editable, even when setTn
                    // pre-filled it.
                    v_remarkEntry.FinIsEnabled = true;
                }
                else
                {
                    // Non-"Regular" codes repeat the own-ID check against the stored
                    // "VirtaulSetting" value.
                    string pa = (string.IsNullOrEmpty(sacndataDict["setPa"])) ? "" : sacndataDict["setPa"];
                    if (CrossSecureStorage.Current.GetValue("VirtaulSetting") == pa)
                    {
                        await DisplayAlert(ObvaTro.FinUPIData.BankName, "You can not use your own Virtual ID", FinUPIData.msgOK);
                        await this.Navigation.PopAsync();

                    }
                    if (sacndataDict.ContainsKey("setAm") || sacndataDict.ContainsKey("setMam"))
                    {
                        // Same amount rules as the "Regular" branch, except "0.0" is also treated
                        // as no amount alongside "0" and "0.00".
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

                            // Without a usable setAm the field is always left editable; "0" or
                            // "0.0" additionally pre-fill a zero amount.
                            if(sacndataDict["setAm"] != "null")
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

                    // With no setPa value the code is only rejected for setMc "0000" or a missing
                    // setTr; otherwise setup continues with an empty payee field.
                    if (string.IsNullOrEmpty(sacndataDict["setPa"]))
                    {

                        if (sacndataDict["setMc"] == "0000")
                        {
                            await DisplayAlert(ObvaTro.FinUPIData.BankName, "Merchant details incorrect! Cannot proceed!", FinUPIData.msgOK);
                            await this.Navigation.PopToRootAsync();
                        }
                        else if (string.IsNullOrEmpty(sacndataDict["setTr"]))
                        {
                            await DisplayAlert(ObvaTro.FinUPIData.BankName, "Incomplete transaction details! Cannot proceed!", FinUPIData.msgOK);
                            await this.Navigation.PopToRootAsync();
                        }

                    }

                    if (sacndataDict.ContainsKey("setPa"))
                    {
                        virtualEntry.FinEntryText = (string.IsNullOrEmpty(sacndataDict["setPa"])) ? "" : sacndataDict["setPa"];
                        virtualEntry.FinIsEnabled = false;
                    }

                    if (sacndataDict.ContainsKey("setPn"))
                    {
                        nameEntry.FinEntryText = (string.IsNullOrEmpty(sacndataDict["setPn"])) ? "" : sacndataDict["setPn"];
                    }

                    // An empty remark or "***" leaves the remark blank and editable; any other
                    // setTn is shown and locked.
                    if (sacndataDict.ContainsKey("setTn"))
                    {
                        if (string.IsNullOrEmpty(sacndataDict["setTn"]))
                        {
                            v_remarkEntry.FinEntryText = "";
                            v_remarkEntry.FinIsEnabled = true;
                        }
                        else if (sacndataDict["setTn"] == "***") 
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

                    // Same 35-character limit on setTr as the "Regular" branch.
                    if (sacndataDict["setTr"].Length > 35)
                    {
                        await DisplayAlert(FinUPIData.BankName, "Transaction Reference Number should not be greater than 35", FinUPIData.msgOK);
                        await this.Navigation.PopToRootAsync();
                    }

                    // Non-"Regular" codes always get a freshly generated transaction id, so any
                    // scanned setTid is not used in this branch.
                    FinUPIData.transactionId = MainUtility.GenerateUUID();
                }



            }
                catch (Exception)
                {
                }

        }




    }
}
