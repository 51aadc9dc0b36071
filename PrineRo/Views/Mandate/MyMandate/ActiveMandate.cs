/*
 * Shows one UPI mandate in detail and lets the user act on it. The constructor fills the labels
 * from the UpiMandateList, builds a collect URI, renders that URI as a QR code and wires the four
 * action buttons. OnAppearing sets which buttons, QR area, invoice link and accept button are
 * visible, based on the flag passed in, the merchant reference and the start date. The accept,
 * payee-revoke and payer-revoke handlers each build a UpiMainRequest from the mandate, an account
 * lookup and static FinUPIData values, post it through DataServices and report the outcome by
 * response code. The save and share handlers turn the same URI into an image or PDF through
 * platform services, while the handlers share the slash-formatted dates, the days field and
 * FinUPIData.transactionId.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Acr.UserDialogs;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Interface;
using PrineRo.Model.RequestModel;
using PrineRo.Model.PublicService.Response;
using PrineRo.ViewModel;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Text;
using ZXing;
using ZXing.Net.Mobile.Forms;

namespace PrineRo.Views.Mandate.MyMandate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActiveMandate : ContentPage
    {
        /// <summary>
        /// Page mode passed in by the caller. OnAppearing compares it with "Active" and "Pending"
        /// and treats any other value as a view with every action hidden.
        /// </summary>
        string buttonFlag;
        /// <summary>
        /// Posts the built requests: RequestUpiCollect for accept, and GetMandatePayment for both
        /// revoke paths.
        /// </summary>
        private DataServices service = new DataServices(new RestClient());
        /// <summary>
        /// Account lookup by account number. OnAppearing awaits its GetAllDetails before the
        /// handlers call GetAccountDetailsAllowed on it.
        /// </summary>
        PayeeVM payeevm = new PayeeVM();
        MandateListViewModel mlvm = new MandateListViewModel();
        /// <summary>
        /// Payment context shared across handlers. Its txnNote becomes the request Note in accept
        /// and payee revoke, and the payer revoke fills it before passing it to the credential
        /// library.
        /// </summary>
        PyaInfoData paydata = new PyaInfoData();

        /// <summary>
        /// Response of the payer revoke. It is a field, so the parse-failure branch reuses an
        /// instance left by an earlier revoke instead of allocating a new one.
        /// </summary>
        Model.RequestModel.UpiMainResponse _upiresponse;
        /// <summary>
        /// The mandate shown on this page. Every handler reads its addresses, amount, UMN and dates
        /// from here.
        /// </summary>
        UpiMandateList name;
        Model.PublicService.Response.UpiRegisteredAccounts _accdetails = new UpiRegisteredAccounts();
        /// <summary>
        /// Used only by the payer revoke, to reload the payer account after the credential library
        /// returns.
        /// </summary>
        DBAccountDetails _dbViewModel = new DBAccountDetails();
        ZXingBarcodeImageView barcode;
        /// <summary>
        /// Start and end dates rebuilt as dd/MM/yyyy in the constructor. Every handler parses them
        /// back with that exact pattern, so a mandate date that does not become dd/MM/yyyy makes
        /// ParseExact throw.
        /// </summary>
        string FromDate;
        string ToDate;
        /// <summary>
        /// Whole days between start and end, kept as text. Each request handler recomputes it just
        /// before it sets CollectExpiryAfter.
        /// </summary>
        string days;
        /// <summary>
        /// Collect URI encoded in the QR code and reused by every save and share path.
        /// </summary>
        string url;

        public ActiveMandate(UpiMandateList mandateData, string flag)
        {
            InitializeComponent();
            buttonFlag = flag;
            name = mandateData;
            // Amount is shown as received, only prefixed with the rupee sign.
            MainName.Text = "₹"+mandateData.Amount;
            // The slashes go in two steps: "ddMMyyyy" becomes "dd/MMyyyy", then "dd/MM/yyyy". The
            // second insert is at index 5 because the first slash shifted the month right by one.
            FromDate = mandateData.StartDate.Insert(2, "/");
            FromDate = FromDate.Insert(5, "/");
            ToDate = mandateData.EndDate.Insert(2, "/");
            ToDate = ToDate.Insert(5, "/");
            startDateValue.Text = FromDate;
            endDateValue.Text = ToDate;
            // The remaining labels show the mandate fields unchanged, with no null or empty
            // checks.
            umnValue.Text = mandateData.UMN;
            remarksValue.Text = mandateData.Remarks;
            custIDValue.Text = mandateData.CustomerRefNumber;
            benefnameValue.Text = mandateData.PayeeName;
            benefVirtualValue.Text = mandateData.PayeeAddress;
            remitterVirtualValue.Text = mandateData.PayerAddress;
            transIDValue.Text = mandateData.TransactionId;

            // Handlers are attached once per page instance here, so each tap runs its handler
            // once.
            acceptBtn.Clicked += AcceptBtn_Clicked;
            updateBtn.Clicked += UpdateBtn_Clicked;
            revokeBtn.Clicked += RevokeBtn_Clicked;
            revokeOtherBtn.Clicked += RevokeOtherBtn_Clicked;

            // Builds the collect URI from raw mandate fields: payee address and name, transaction
            // id, amount, UMN, and validity start and end in their original undivided form rather
            // than the slashed copies. It adds fixed recur, amount-rule, mode and purpose
            // parameters and carries the mandate's Creds value as sign.
            url = "upi://collect?pa=" + name.PayeeAddress +"&pn="+ name.PayeeName+"&mc=000&tid=" + name.TransactionId +"&am="+ name.Amount + "&umn="+name.UMN+"&validitystart="+ name.StartDate+ "&validityend="+name.EndDate + "&recur=ONETIME&amrule=EXACT&mode=00&purpose=00&tn=" +name.Remarks+ "&orgid=189999&sign="+name.Creds+"";
            try
            {
                // The loading dialog covers QR construction and is hidden as the try block's last
                // step.
                UserDialogs.Instance.ShowLoading("Request in Progress....");
                barcode = new ZXingBarcodeImageView
                {
                    AutomationId = "zxingBarcodeImageView",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                };
                barcode.BarcodeFormat = BarcodeFormat.QR_CODE;
                // Android renders the QR at 400 by 400; every other platform renders it at 200 by
                // 200.
                if (Device.RuntimePlatform == "Android")
                {
                    barcode.BarcodeOptions.Width = 400;
                    barcode.BarcodeOptions.Height = 400;
                }
                else
                {
                    barcode.BarcodeOptions.Width = 200;
                    barcode.BarcodeOptions.Height = 200;
                }
                barcode.HorizontalOptions = LayoutOptions.FillAndExpand;
                // A margin of 1 keeps a thin quiet border around the code.
                barcode.BarcodeOptions.Margin = 1;
                // Assigning BarcodeValue is what makes the view encode and draw the URI.
                barcode.BarcodeValue = url;
                // The QR view is always added, but OnAppearing shows its container only for
                // "Active" mandates.
                QrViewStack.Children.Add(barcode);
                UserDialogs.Instance.HideLoading();
            }
            catch(System.Exception ex)
            {

            }
        }
        /// <summary>
        /// Revokes a mandate in the role of payee. It marks MandateTxn as initiated by PAYEE,
        /// attaches a fixed PIN credential block instead of collecting one from the user, and posts
        /// through GetMandatePayment. On "000" it shows Response; otherwise it shows
        /// ResponseMessage. Either way it pops this page. A failure while sending or parsing shows
        /// a connectivity alert and keeps the page; any earlier exception, such as a date parse
        /// failure, ends silently in the outer catch.
        /// </summary>
        private async void RevokeOtherBtn_Clicked(object sender, EventArgs e)
        {
            UpiMainRequest _ObjectPayRequest = new UpiMainRequest();
            UpiPayerAccountDetails _payeracc = new UpiPayerAccountDetails();
            UpiPayeeAccountDetails _payeeacc = new UpiPayeeAccountDetails();
            UpiPayerDetails _payerDetails = new UpiPayerDetails();
            UpiDeviceDetails _payerdeviceDetails = new UpiDeviceDetails();
            UpiMandateTxn _mandatetxn = new UpiMandateTxn();
            UpiPaymentTxn _paymentTxn = new UpiPaymentTxn();
            UpiMandateRequest _mandaterequest = new UpiMandateRequest();
            Validity _valdity = new Validity();
            List<UpiCredDetails> _credDetails = new List<UpiCredDetails>();
            UpiCredBlockData _creddata = new UpiCredBlockData();
            List<UpiPayeeDetails> _payeedetails = new List<UpiPayeeDetails>();
            // A fresh UUID is stored in the shared FinUPIData, so TransactionId below uses the
            // same id that other readers of FinUPIData see.
            FinUPIData.transactionId = MainUtility.GenerateUUID();


            // Lookup keyed by the payee account number. Its account number, IFSC, type and
            // customer name fill the mandate request and both account blocks.
            var _payer = payeevm.GetAccountDetailsAllowed((name.PayeeAccountNumber));
            try
            {
                DateTime mDate = DateTime.ParseExact(FromDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                DateTime yDate = DateTime.ParseExact(ToDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                // TimeSpan text is "d.hh:mm:ss", so a 30-day span gives "30.00:00:00" and
                // splitting on the dot leaves "30". A span under one day has no dot, so the result
                // stays "00:00:00".
                days = (yDate - mDate).ToString().Split('.')[0];
                _mandaterequest.acNum = _payer.AccountNumber;
                _mandaterequest.IFSC = _payer.Ifsc;
                _mandaterequest.umn = name.UMN;
                // Validity uses the raw mandate dates, not the slashed display copies.
                _valdity.start = name.StartDate;
                _valdity.end = name.EndDate;
                _mandaterequest.Validity = _valdity;
                // REVOKE initiated by PAYEE, which separates this path from the payer revoke,
                // whose initiatedBy is "PAYER".
                _mandatetxn.initiatedBy = "PAYEE";
                _mandatetxn.type = "REVOKE";
                _mandatetxn.isSEBI = "N";
                _mandatetxn.initiationMode = "ITEM00";
                _payerdeviceDetails.APP = FinUPIData.applicationid;
                _payerdeviceDetails.CAPABILITY = FinUPIData.CAPABILITY;
                _payerdeviceDetails.MOBILE = FinUPIData.mobileNo;
                _payerdeviceDetails.IP = FinUPIData.ip;
                _payerdeviceDetails.LOCATION = FinUPIData.location;
                _payerdeviceDetails.OS = FinUPIData.appOs;
                _payerdeviceDetails.TYPE = FinUPIData.deviceType;
                _payerdeviceDetails.GEOCODE = FinUPIData.geoCode;
                _payerdeviceDetails.ID = FinUPIData.deviceId;
                // Payer address comes from the mandate's PayeePayerAddress field.
                _payerDetails.Address = name.PayeePayerAddress;
                _payerDetails.SequenceNumber = FinUPIData.payerSeqNum;
                _payerDetails.Type = FinUPIData.PERSON;
                _payerDetails.Code = FinUPIData.payerCode;
                _payerDetails.Name = _payer.CustomerName;
                // Payer account number is taken from the mandate, while its type and IFSC come
                // from the looked-up account.
                _payeracc.AccountNumber = name.PayerAccountNumber;
                _payeracc.AccountType = _payer.AccountType;
                _payeracc.AddressType = UpiAddressType.ACCOUNT;
                _payeracc.Ifsc = _payer.Ifsc;
                _payeeacc.AccountNumber = _payer.AccountNumber;
                _payeeacc.AccountType = _payer.AccountType;
                _payeeacc.AddressType = UpiAddressType.ACCOUNT;
                _payeeacc.Ifsc = _payer.Ifsc;
                // One payee entry carries the amount, the looked-up account details and the same
                // device details sent for the payer.
                _payeedetails.Add(new UpiPayeeDetails
                {
                    Address = name.PayeeAddress,
                    Name = name.PayeeName,
                    Type = FinUPIData.PERSON,
                    SequenceNumber = FinUPIData.payerSeqNum,
                    Code = FinUPIData.payerCode,
                    Amount = name.Amount,
                    PayeeAccountDetails = _payeeacc,
                    PayeeDeviceDetails = _payerdeviceDetails
                });



                _paymentTxn.initiationMode = "00";
                _paymentTxn.purpose = "00";
                _ObjectPayRequest.MandateTxn = _mandatetxn;
                _ObjectPayRequest.Amount = name.Amount;
                _ObjectPayRequest.TransactionId = FinUPIData.transactionId;
                _ObjectPayRequest.Note = paydata.txnNote;
                _ObjectPayRequest.TransactionType = "REVOKE";
                // Same-day spans give "00:00:00", which would be a meaningless expiry, so expiry
                // is forced to "1". Otherwise the whole-day count from above is sent.
                if (days.StartsWith("00", StringComparison.Ordinal))
                {
                    _ObjectPayRequest.CollectExpiryAfter = "1";
                }

                else
                {
                    _ObjectPayRequest.CollectExpiryAfter = days;
                }

                // Credential block values are fixed literals here rather than returned by the
                // credential library as in RevokeBtn_Clicked.
                _creddata.code = "ALBERIX";
                _creddata.ki = "20150822";
                _credDetails.Add(new UpiCredDetails
                {
                    type = "PIN",
                    subType = "MPIN",
                    data = _creddata
                });
                _ObjectPayRequest.MinAmount = name.Amount;
                _ObjectPayRequest.PayerDetails = _payerDetails;
                _ObjectPayRequest.PayerDeviceDetails = _payerdeviceDetails;
                _ObjectPayRequest.PayerAccountDetails = _payeracc;
                _ObjectPayRequest.PayeeDetails = _payeedetails;
                _ObjectPayRequest.PaymentTxn = _paymentTxn;
                _ObjectPayRequest.MandateReq = _mandaterequest;
                _ObjectPayRequest.MandateTxn = _mandatetxn;
                _ObjectPayRequest.CredDetails = _credDetails;
                try
                {
                    // One-second pause before the loading dialog and the network call.
                    await Task.Delay(1000);
                    UserDialogs.Instance.ShowLoading("Request in progress....");
                    var ansPayStatus = await service.GetMandatePayment(_ObjectPayRequest);
                    UserDialogs.Instance.HideLoading();
                    // Parsed as UpiMainResponse. A parse failure or a null ResponseCode throws
                    // into the catch below, so it reports poor connectivity.
                    UpiMainResponse responsePayStatus = JsonConvert.DeserializeObject<PrineRo.Model.RequestModel.UpiMainResponse>(ansPayStatus);
                    if(responsePayStatus.ResponseCode.Equals("000"))
                    {
                        await DisplayAlert(FinUPIData.BankName, responsePayStatus.Response, FinUPIData.msgOK);
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        await DisplayAlert(FinUPIData.BankName, responsePayStatus.ResponseMessage, FinUPIData.msgOK);
                        await Navigation.PopAsync();
                    }
                    
                }
                catch (System.Exception ex)
                {
                    // Hides the loading dialog first so it does not stay over the alert.
                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert(FinUPIData.BankName, "Poor Network connectivity", FinUPIData.msgOK);
                }
            }
            catch
            {

            }
           
        }

        /// <summary>
        /// Sends the mandate as a COLLECT request through RequestUpiCollect. Unlike both revoke
        /// paths, it sets no MandateReq and passes an empty MandateTxn, so only parties, devices,
        /// amount and expiry are sent. It alerts with Response on "000" or ResponseMessage
        /// otherwise, then pops the page in both cases.
        /// </summary>
        private async void AcceptBtn_Clicked(object sender, EventArgs e)
        {
            UpiMainRequest _ObjectPayRequest = new UpiMainRequest();
            UpiPayerAccountDetails _payeracc = new UpiPayerAccountDetails();
            UpiPayeeAccountDetails _payeeacc = new UpiPayeeAccountDetails();
            UpiPayerDetails _payerDetails = new UpiPayerDetails();
            UpiDeviceDetails _payerdeviceDetails = new UpiDeviceDetails();
            UpiMandateTxn _mandatetxn = new UpiMandateTxn();
            UpiPaymentTxn _paymentTxn = new UpiPaymentTxn();
            List<UpiPayeeDetails> _payeedetails = new List<UpiPayeeDetails>();
            FinUPIData.transactionId = MainUtility.GenerateUUID();

            
            // Lookup keyed by the payee account number. Its name, type and IFSC fill both the
            // payer and payee blocks below.
            var _payee = payeevm.GetAccountDetailsAllowed((name.PayeeAccountNumber));

            try
            {
                // Both dates are parsed with the pattern the constructor produced, so the days
                // value matches the displayed range.
                DateTime mDate = DateTime.ParseExact(FromDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                DateTime yDate = DateTime.ParseExact(ToDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);               
                days = (yDate - mDate).ToString().Split('.')[0];
                _payerdeviceDetails.APP = FinUPIData.applicationid;
                _payerdeviceDetails.CAPABILITY = FinUPIData.CAPABILITY;
                _payerdeviceDetails.MOBILE = FinUPIData.mobileNo;
                _payerdeviceDetails.IP = FinUPIData.ip;
                _payerdeviceDetails.LOCATION = FinUPIData.location;
                _payerdeviceDetails.OS = FinUPIData.appOs;
                _payerdeviceDetails.TYPE = FinUPIData.deviceType;
                _payerdeviceDetails.GEOCODE = FinUPIData.geoCode;
                _payerdeviceDetails.ID = FinUPIData.deviceId;
                // Payer Address is filled with the mandate's UMN.
                _payerDetails.Address = name.UMN;
                _payerDetails.SequenceNumber = FinUPIData.payerSeqNum;
                _payerDetails.Type = FinUPIData.PERSON;
                _payerDetails.Code = FinUPIData.payerCode;
                _payerDetails.Name = _payee.CustomerName;
                // Only the account number comes from the mandate; the other payer account fields
                // come from the lookup.
                _payeracc.AccountNumber = (name.PayerAccountNumber);
                _payeracc.AccountType = _payee.AccountType;
                _payeracc.AddressType = UpiAddressType.ACCOUNT;
                _payeracc.Ifsc = _payee.Ifsc;
                _payeeacc.AccountNumber = _payee.AccountNumber;
                _payeeacc.AccountType = _payee.AccountType;
                _payeeacc.AddressType = UpiAddressType.ACCOUNT;
                _payeeacc.Ifsc = _payee.Ifsc;
                _payeedetails.Add(new UpiPayeeDetails
                {
                    Address = name.PayeeAddress,
                    Name = name.PayeeName,
                    Type = FinUPIData.PERSON,
                    SequenceNumber = FinUPIData.payerSeqNum,
                    Code = FinUPIData.payerCode,
                    Amount = name.Amount,
                    PayeeAccountDetails = _payeeacc,
                    PayeeDeviceDetails = _payerdeviceDetails
                });

                _paymentTxn.initiationMode = "00";
                _paymentTxn.purpose = "00";
                _ObjectPayRequest.MandateTxn = _mandatetxn;
                _ObjectPayRequest.Amount = name.Amount;
                _ObjectPayRequest.TransactionId = FinUPIData.transactionId;
                _ObjectPayRequest.Note = paydata.txnNote;
                // COLLECT is the only field that marks this request type; its expiry rule matches
                // the revoke paths.
                _ObjectPayRequest.TransactionType = "COLLECT";
                if (days.StartsWith("00", StringComparison.Ordinal))
                {
                    _ObjectPayRequest.CollectExpiryAfter = "1";
                }

                else
                {
                    _ObjectPayRequest.CollectExpiryAfter = days;
                }
                // MinAmount equals Amount, so the request asks for exactly the mandate amount.
                _ObjectPayRequest.MinAmount = name.Amount;
                _ObjectPayRequest.PayerDetails = _payerDetails;
                _ObjectPayRequest.PayerDeviceDetails = _payerdeviceDetails;
                _ObjectPayRequest.PayerAccountDetails = _payeracc;
                _ObjectPayRequest.PayeeDetails = _payeedetails;
                _ObjectPayRequest.PaymentTxn = _paymentTxn;
                try
                {
                    await Task.Delay(1000);
                    UserDialogs.Instance.ShowLoading("Request in progress....");
                    // RequestUpiCollect is used only by this handler.
                    var ansPayStatus = await service.RequestUpiCollect(_ObjectPayRequest);
                    UserDialogs.Instance.HideLoading();
                    UpiMainResponse responsePayStatus = JsonConvert.DeserializeObject<PrineRo.Model.RequestModel.UpiMainResponse>(ansPayStatus);
                    // "000" is the only success code checked.
                    if (responsePayStatus.ResponseCode.Equals("000"))
                    {
                        await DisplayAlert(FinUPIData.BankName, responsePayStatus.Response, FinUPIData.msgOK);
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        await DisplayAlert(FinUPIData.BankName, responsePayStatus.ResponseMessage, FinUPIData.msgOK);
                        await Navigation.PopAsync();
                    }

                }
                catch (System.Exception ex)
                {
                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert(FinUPIData.BankName, "Poor Network connectivity", FinUPIData.msgOK);
                }
            }
            catch
            {

            }

        }
        /// <summary>
        /// Revokes the mandate in the role of payer, after confirmation. It hands a Salt and
        /// paydata to the credential library to collect the user's credentials, then sends a REVOKE
        /// initiated by PAYER with those credentials through GetMandatePayment. On "000" it shows a
        /// fixed success message and returns to the root page. Otherwise it shows the response text
        /// and stays on this page.
        /// </summary>
        private async void RevokeBtn_Clicked(object sender, EventArgs e)
        {
            // The summary shows payee address, amount and the displayed date range. Its note line
            // repeats the amount as the sum that will be unblocked.
            string confirmationMessage =
                "Payee VPA : " + name.PayeeAddress + System.Environment.NewLine +
                "Amount : " + name.Amount + System.Environment.NewLine +
                "From : " + startDateValue.Text + " To : " + endDateValue.Text + System.Environment.NewLine + System.Environment.NewLine +
                "Note : " + name.Amount + " will be unblocked from the account.";
            try
            {
                bool answer = await DisplayAlert("Do you want to proceed ? ", confirmationMessage, "Yes", "No");
                // Choosing "No" returns without changing any state.
                if (answer == true)
                {
                    // paydata and the FinUPIData call settings are filled before the library
                    // opens, since the library receives paydata and reads the shared flags.
                    paydata.accNum = name.PayerAccountNumber;
                    var _dbResponse = payeevm.GetAccountDetailsAllowed(name.PayerAccountNumber);
                    paydata.BankName = _dbResponse.BankName;
                    paydata.amount = name.Amount;
                    paydata.txnType = null;
                    paydata.txnNote = "Transfer";
                    paydata.payeeName = name.PayeeName;
                    // Credential types allowed for the payer account are copied into shared state
                    // for the library.
                    FinUPIData.LibcredAlowed = _dbResponse.CredsAllowed;
                    FinUPIData.LibCallType = FinUPIData.SENDMONEY;
                    FinUPIData.transactionId = MainUtility.GenerateUUID();
                    // The Salt carries a single-element id array holding the fresh transaction id,
                    // which is later reused for TransactionId, MessageId and ReferenceId.
                    string[] _txnId = { FinUPIData.transactionId };
                    Salt salt = new Salt()
                    {
                        appId = FinUPIData.applicationid,
                        payeeAddr = name.PayeeAddress,
                        payerAddr = _dbResponse.VirtualId,
                        deviceId = FinUPIData.deviceId,
                        mobileNumber = FinUPIData.mobileNo,
                        txnAmount = paydata.amount,
                        txnId = _txnId,
                        credType = new[] { "mandate" }
                    };
                    // If the library is not ready, the handler ends with no request and no
                    // message.
                    bool _libReadToOpen = MainUtility.IsReadyToOpenLib();
                    if (_libReadToOpen)
                    {
                        IClService _objClService = DependencyService.Get<IClService>();
                        // Waits for the user to finish credential entry. The returned list is
                        // attached unchanged as CredDetails.
                        List<UpiCredDetails> _credDetails = await _objClService.openUPILibray(salt, paydata, FinUPIData.deviceId, FinUPIData.mobileNo);
                        // Reloads the payer account through DBAccountDetails after the library
                        // returns; the fields below use this second lookup.
                        _dbResponse = _dbViewModel.getAccountDetailsAllowed(name.PayerAccountNumber);
                        DateTime mDate = DateTime.ParseExact(FromDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        DateTime yDate = DateTime.ParseExact(ToDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        days = (yDate - mDate).ToString().Split('.')[0];
                        UpiMainRequest _ObjectPayRequest = new UpiMainRequest();

                        UpiPayerAccountDetails _payerAcc = new UpiPayerAccountDetails();
                        UpiPayeeAccountDetails _paybeeAcc = new UpiPayeeAccountDetails();
                        UpiPayerDetails _payerDetails = new UpiPayerDetails();
                        UpiDeviceDetails _payerDeviceDetails = new UpiDeviceDetails();
                        UpiMandateRequest _mandaterequest = new UpiMandateRequest();
                        Validity _valdity = new Validity();
                        UpiMandateTxn _mandateTxn = new UpiMandateTxn();


                        List<UpiPayeeDetails> _payeedetails = new List<UpiPayeeDetails>();

                        // The mandate request names the payer's own account and IFSC along with
                        // the UMN and raw validity dates.
                        _mandaterequest.acNum = _dbResponse.AccountNumber;
                        _mandaterequest.IFSC = _dbResponse.Ifsc;
                        _mandaterequest.umn = name.UMN;
                        _valdity.start = name.StartDate;
                        _valdity.end = name.EndDate;
                        _mandaterequest.Validity = _valdity;

                        // PAYER here versus PAYEE in RevokeOtherBtn_Clicked is the only difference
                        // in MandateTxn between the two revoke paths.
                        _mandateTxn.initiatedBy = "PAYER";
                        _mandateTxn.type = "REVOKE";
                        _mandateTxn.isSEBI = "N";
                        _mandateTxn.initiationMode = "ITEM00";
                        _payerDeviceDetails.APP = FinUPIData.applicationid;
                        _payerDeviceDetails.CAPABILITY = FinUPIData.CAPABILITY;
                        _payerDeviceDetails.MOBILE = FinUPIData.mobileNo;
                        _payerDeviceDetails.IP = FinUPIData.ip;
                        _payerDeviceDetails.LOCATION = FinUPIData.location;
                        _payerDeviceDetails.OS = FinUPIData.appOs;
                        _payerDeviceDetails.TYPE = FinUPIData.deviceType;
                        _payerDeviceDetails.GEOCODE = FinUPIData.geoCode;
                        _payerDeviceDetails.ID = FinUPIData.deviceId;
                        // Payer address is the account's VirtualId, the same value passed to the
                        // library as payerAddr.
                        _payerDetails.Address = _dbResponse.VirtualId;
                        _payerDetails.SequenceNumber = FinUPIData.payerSeqNum;
                        _payerDetails.Type = FinUPIData.PERSON;
                        _payerDetails.Code = FinUPIData.payerCode;
                        _payerDetails.Name = _dbResponse.CustomerName;
                        _payerAcc.AccountNumber = _dbResponse.AccountNumber;
                        _payerAcc.AccountType = _dbResponse.AccountType;
                        _payerAcc.AddressType = UpiAddressType.ACCOUNT;
                        _payerAcc.Ifsc = _dbResponse.Ifsc;
                        // Payee account details are sent as empty strings, since only the payee
                        // address and name identify the payee here.
                        _paybeeAcc.AccountNumber = "";
                        _paybeeAcc.AccountType = "";
                        _paybeeAcc.Ifsc = "";
                        _payeedetails.Add(new UpiPayeeDetails
                        {
                            Address = name.PayeeAddress,
                            Type = FinUPIData.PERSON,
                            SequenceNumber = FinUPIData.payerSeqNum,
                            Code = FinUPIData.payerCode,
                            Amount = name.Amount,
                            Name = name.PayeeName,
                            PayeeAccountDetails = _paybeeAcc
                        });

                        _ObjectPayRequest.Amount = name.Amount;
                        _ObjectPayRequest.TransactionId = FinUPIData.transactionId;
                        // One id fills TransactionId, MessageId and ReferenceId, matching the id
                        // given to the library in the Salt.
                        _ObjectPayRequest.MessageId = FinUPIData.transactionId;
                        _ObjectPayRequest.ReferenceId = FinUPIData.transactionId;
                        _ObjectPayRequest.MobRegFormat = "0";
                        // Note comes from the mandate remarks, not from paydata.txnNote.
                        _ObjectPayRequest.Note = name.Remarks;
                        _ObjectPayRequest.TransactionType = "REVOKE";
                        _ObjectPayRequest.CredDetails = _credDetails;
                        if (days.StartsWith("00", StringComparison.Ordinal))
                        {
                            _ObjectPayRequest.CollectExpiryAfter = "1";
                        }

                        else
                        {
                            _ObjectPayRequest.CollectExpiryAfter = days;
                        }

                        _ObjectPayRequest.MinAmount = name.Amount;
                        _ObjectPayRequest.PayerDetails = _payerDetails;
                        _ObjectPayRequest.PayerDeviceDetails = _payerDeviceDetails;
                        _ObjectPayRequest.PayerAccountDetails = _payerAcc;
                        _ObjectPayRequest.PayeeDetails = _payeedetails;

                        _ObjectPayRequest.MandateReq = _mandaterequest;
                        _ObjectPayRequest.MandateTxn = _mandateTxn;
                        // One-second pause before the loading dialog and the network call.
                        await Task.Delay(1000);

                        UserDialogs.Instance.ShowLoading("Revoke Request in progress....");
                        var ansPayStatus = await service.GetMandatePayment(_ObjectPayRequest);
                        UserDialogs.Instance.HideLoading();
                        try
                        {
                            // Only deserialization is guarded here. A failure turns into a
                            // synthetic response instead of reaching the outer catch.
                            _upiresponse = JsonConvert.DeserializeObject<PrineRo.Model.RequestModel.UpiMainResponse>(ansPayStatus);
                        }
                        catch (Exception ex)
                        {
                            // If an earlier revoke left a response in the field, that instance is
                            // reused and its code and text are overwritten.
                            if (_upiresponse == null)
                            {
                                _upiresponse = new PrineRo.Model.RequestModel.UpiMainResponse();
                            }
                            // The code is set to the message text, so it can never equal "000" and
                            // the alert below shows the same text as Response.
                            _upiresponse.ResponseCode = "Poor Network connectivity";
                            _upiresponse.Response = "Poor Network connectivity";
                        }

                        if (_upiresponse.ResponseCode.Equals("000"))
                        {
                            await DisplayAlert(FinUPIData.BankName, "Mandate Revoked Successfully", FinUPIData.msgOK);
                            // Success returns to the navigation root, leaving both this page and
                            // the mandate list behind. Failure keeps the user here.
                            await Navigation.PopToRootAsync();
                        }
                        else
                        {
                            await DisplayAlert(FinUPIData.BankName, _upiresponse.Response, FinUPIData.msgOK);
                        }
                    }

                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Sets the shared MandatePopFlag to "false" before pushing the update page for this same
        /// mandate.
        /// </summary>
        private async void UpdateBtn_Clicked(object sender, EventArgs e)
        {
            FinUPIData.MandatePopFlag = "false";
            await Navigation.PushAsync(new UpdateMandateDetails(name));
        }

        /// <summary>
        /// Reloads account data, then sets visibility. "Active" shows the main buttons and QR code,
        /// and allows updates only when there is no merchant reference. "Pending" shows only the
        /// other button stack. Any other flag hides all action areas. After that it decides invoice
        /// visibility and hides accept until the start date is reached. Any exception stops the
        /// remaining steps silently.
        /// </summary>
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // Awaited first so that later GetAccountDetailsAllowed calls in the handlers run
                // after the details are loaded.
                await payeevm.GetAllDetails();

                if (buttonFlag.Equals("Active"))
                {
                    buttonStack.IsVisible = true;
                    // A mandate without a merchant reference can be updated. With one, the
                    // reference row replaces the update button.
                    if (name.MerchantRefId == null || name.MerchantRefId == "")
                    {
                        updateBtn.IsVisible = true;
                        merchantLabel.IsVisible = false;
                        merchantColon.IsVisible = false;
                        merchantRef.IsVisible = false;
                    }
                    else
                    {
                        updateBtn.IsVisible = false;
                        merchantLabel.IsVisible = true;
                        merchantColon.IsVisible = true;
                        merchantRef.IsVisible = true;
                        merchantRef.Text = name.MerchantRefId;
                    }
                    // The QR container is shown only in this branch; OnDisappearing hides it
                    // again.
                    QrViewStack.IsVisible = true;
                    otherbuttonStack.IsVisible = false;

                }
                else if (buttonFlag.Equals("Pending"))
                {
                    // Pending mandates get only the other button stack, which holds the accept and
                    // payee-revoke buttons.
                    buttonStack.IsVisible = false;
                    updateBtn.IsVisible = false;
                    QrViewStack.IsVisible = false;
                    otherbuttonStack.IsVisible = true;
                }
                else
                {
                    // Any other flag value hides every action area and the QR code.
                    buttonStack.IsVisible = false;
                    QrViewStack.IsVisible = false;
                    updateBtn.IsVisible = false;
                    otherbuttonStack.IsVisible = false;
                }

                // The invoice link needs a PayeeType. It is then shown for "ENTITY" payees or
                // whenever a merchant reference exists.
                if (String.IsNullOrEmpty(name.PayeeType))
                {
                    viewInvoice.IsVisible = false;
                }

                else if (name.PayeeType.Equals("ENTITY") || !String.IsNullOrEmpty(name.MerchantRefId))
                {
                    viewInvoice.IsVisible = true;
                }

                else
                {
                    viewInvoice.IsVisible = false;
                }

                // Compares today with the start date only. For example, a start date tomorrow
                // hides accept, while today or any past date shows it; the end date is not
                // checked.
                string mDate = "dd/MM/yyyy";
                DateTime tDate = DateTime.Today;
                DateTime yDate = DateTime.ParseExact(FromDate, mDate, System.Globalization.CultureInfo.InvariantCulture);
                if (tDate < yDate)
                {
                    acceptBtn.IsVisible = false;
                }
                else if (tDate == yDate)
                {
                    acceptBtn.IsVisible = true;
                }
                else
                {
                    acceptBtn.IsVisible = true;
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Hides the QR container on leaving; OnAppearing shows it again only for "Active"
        /// mandates.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            QrViewStack.IsVisible = false;
        }

        /// <summary>
        /// Opens a fixed web address in the system browser.
        /// </summary>
        public async void OnURLClick(object sender, EventArgs e)
        {
            Device.OpenUri(new System.Uri ("https://www.bank.example/"));
        }

        /// <summary>
        /// Shows loading while the complaint page for this mandate is pushed without animation.
        /// </summary>
        public async void OnAddComplaintClick(object sender, EventArgs e)
        {
            UserDialogs.Instance.ShowLoading("loading in progress....");
            await Navigation.PushAsync(new MandateComplain(name),false);
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Saves the QR code as an image or PDF. Android uses IFileUtility and PDFGeneration; other
        /// platforms use IPDFGeneration. "Cancel" or dismissing the sheet matches neither branch,
        /// so nothing happens.
        /// </summary>
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // An empty string is passed as the destructive-button text.
            string action = await DisplayActionSheet("Save As", "Cancel", "", "Image", "PDF");
            if (action == "PDF")
            {
                if (Device.RuntimePlatform == "Android")
                {
                    try
                    {
                        // An empty URI is reported and nothing is saved.
                        if (string.IsNullOrEmpty(url))
                        {
                            UserDialogs.Instance.Toast("Your QR Code Data is Empty.");
                            return;
                        }
                        
                        UserDialogs.Instance.ShowLoading("Downloading in Progress...");
                        // The QR is first saved as an image, and the returned path becomes the
                        // PDF's image source.
                        string path = await DependencyService.Get<IFileUtility>().SaveQRAsImage(url);
                        UserDialogs.Instance.HideLoading();
                        if (!string.IsNullOrEmpty(path))
                        {
                            UserDialogs.Instance.Toast("QR Code is Saved On " + path);
                            string info = string.Empty;
                            StringBuilder strSuccessInfo = new StringBuilder();
                            // Tabs and line breaks pad the text block that GeneratePDF writes with
                            // the image: a caption, then the payee address and name.
                            strSuccessInfo.Append("\t\t\t\n\n\n\n\n");
                            strSuccessInfo.Append("\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t" + "Or Pay to VPA" + "\n");
                            strSuccessInfo.Append("\t\t\t\t\t\t\t\t\t\t\t\t\t\t" + name.PayeeAddress + "\n");
                            strSuccessInfo.Append("\t\t\t\t\t\t\t" + name.PayeeName + "\n");
                            info = strSuccessInfo.ToString();
                            string file = DependencyService.Get<PDFGeneration>().GeneratePDF(path, info);
                            // The PDF is already written at this point; the answer only decides
                            // whether it is opened.
                            bool _OpenPdf = await DisplayAlert(FinUPIData.BankName, "PDF Saved Succssessfully Do You want to Open It ?", "Yes", "No");
                            
                            if (_OpenPdf)
                            {
                                DependencyService.Get<PDFGeneration>().OpenPdf(file);
                            }
                            UserDialogs.Instance.Toast("PDF downloaded in internal storage");
                        }
                        
                    }
                    catch (System.Exception ex)
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                }
                else
                {
                    try
                    {
                        UserDialogs.Instance.ShowLoading("Downloading in Progress...");
                        string path = await DependencyService.Get<IPDFGeneration>().SaveQRAsImage(url);
                        UserDialogs.Instance.HideLoading();

                        if (!string.IsNullOrEmpty(path))
                        {
                            UserDialogs.Instance.Toast("PDF downloaded in internal storage");
                            // Both names point to the same embedded resource, so the two
                            // separately opened streams hold the same image.
                            string appPath = "PrineRo.Assests.dns_pay.png", logoPath = "PrineRo.Assests.dns_pay.png";

                            var assembly = typeof(App).GetTypeInfo().Assembly;

                            Stream appStream = assembly.GetManifestResourceStream(logoPath);
                            Stream imgStream = assembly.GetManifestResourceStream(appPath);
                            // The PDF is built from the two resource streams and payee details,
                            // not from the saved path.
                            DependencyService.Get<IPDFGeneration>().GeneratePDF(imgStream, appStream, name.PayeeAddress, name.PayeeName);
                        }
                    }
                    catch (System.Exception)
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                }
            }
            else if (action == "Image")
            {
                // Image save on Android. The path returned by SaveQRAsImage is not used, and the
                // toast reports the gallery.
                if ( Device.RuntimePlatform == "Android" )
                {
                    try
                    {
                        if(string.IsNullOrEmpty(url))
                        {
                            UserDialogs.Instance.Toast("Your QR Code Data is Empty.");
                            return;
                        }
                        UserDialogs.Instance.ShowLoading("Loading in Progress...");
                        await Task.Delay(1000);
                        await DependencyService.Get<IFileUtility>().SaveQRAsImage(url);
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.Toast("Image saved in the gallery");
                    }
                    catch (System.Exception ex)
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                }
                else
                {
                    try
                    {
                        if (string.IsNullOrEmpty(url))
                        {
                            UserDialogs.Instance.Toast("Your QR Code Data is Empty.");
                            return;
                        }
                        // Other platforms save through SaveQRAsImageNew after the same empty-URI
                        // check and one-second pause.
                        UserDialogs.Instance.ShowLoading("Loading in Progress...");
                        await Task.Delay(1000);
                        await DependencyService.Get<IPDFGeneration>().SaveQRAsImageNew(url);
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.Toast("Image saved in the gallery");
                    }
                    catch (System.Exception)
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                }
            }
        }

        /// <summary>
        /// Shares the QR code as an image or PDF, choosing the platform service the same way as the
        /// save handler does.
        /// </summary>
        private async void TapGestureRecognizer_ShareTap(object sender, EventArgs e)
        {
            string action = await DisplayActionSheet("Share As", "Cancel", "", "Image", "PDF");
            if (action == "PDF")
            {
                if (Device.RuntimePlatform == "Android")
                {
                    try
                    {
                        UserDialogs.Instance.ShowLoading();
                        await Task.Delay(1000);
                        // Sets the shared isALBERIXLibOpened flag before saving the image.
                        FinUPIData.isALBERIXLibOpened = true;
                        string path = await DependencyService.Get<IFileUtility>().SaveQRAsImage(url);
                        // This path checks the saved image path instead of the URI. An empty path
                        // is reported as empty QR data.
                        if(string.IsNullOrEmpty(path))
                        {
                            UserDialogs.Instance.HideLoading();
                            UserDialogs.Instance.Toast("Your QR Code Data is Empty.");
                            return;
                        }
                      
                        UserDialogs.Instance.ShowLoading("Loading Please Wait...");
                        string info = string.Empty;
                        StringBuilder strSuccessInfo = new StringBuilder();
                        strSuccessInfo.Append("\t\t\t\n\n\n\n\n");
                        strSuccessInfo.Append("\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t" + "Or Pay to VPA" + "\n");
                        strSuccessInfo.Append("\t\t\t\t\t\t\t\t\t\t\t\t\t\t" + name.PayeeAddress + "\n");
                        strSuccessInfo.Append("\t\t\t\t\t\t\t" + name.PayeeName + "\n");


                        info = strSuccessInfo.ToString();
                        // Uses the three-argument GeneratePDF overload, passing the same text
                        // block twice, and shares the returned file.
                        string file = DependencyService.Get<PDFGeneration>().GeneratePDF(path, info, info);
                        UserDialogs.Instance.HideLoading();
                        await DependencyService.Get<IIShare>().Share("QR code", FinUPIData.BankName, file);
                    }
                    catch (System.Exception ex)
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                }
                else
                {
                    try
                    {
                        UserDialogs.Instance.ShowLoading("Downloading in Progress...");
                        string path = await DependencyService.Get<IPDFGeneration>().SaveQRAsImage(url);
                        UserDialogs.Instance.HideLoading();
                        if(!string.IsNullOrEmpty(path))
                        {
                            UserDialogs.Instance.Toast("PDF downloaded in internal storage");
                            // As in the save handler, both streams open the same embedded
                            // resource.
                            string appPath = "PrineRo.Assests.dns_pay.png", logoPath = "PrineRo.Assests.dns_pay.png";
                            var assembly = typeof(App).GetTypeInfo().Assembly;
                            Stream logoStream = assembly.GetManifestResourceStream(appPath);
                            Stream imgStream = assembly.GetManifestResourceStream(logoPath);

                            DependencyService.Get<IPDFGeneration>().GeneratePDF(logoStream, imgStream, name.PayeeAddress, name.PayeeName);
                        }
                    }
                    catch (System.Exception)
                    {
                        UserDialogs.Instance.HideLoading();
                    }

                }
            }
            else if (action == "Image")
            {
                if (Device.RuntimePlatform == "Android")
                {
                    try
                    {
                        // An empty URI is reported before anything is saved or shared.
                        if (string.IsNullOrEmpty(url))
                        {
                            UserDialogs.Instance.Toast("Your QR Code Data is Empty.");
                            return;
                        }
                        UserDialogs.Instance.ShowLoading("Loading in Progress...");
                        await Task.Delay(1000);
                        string path = await DependencyService.Get<IFileUtility>().SaveQRAsImage(url);

                        UserDialogs.Instance.HideLoading();
                        // The saved image path is passed directly to the share service.
                        await DependencyService.Get<IIShare>().Share("QR code", FinUPIData.BankName, path);
                    }
                    catch (System.Exception ex)
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                }
                else
                {
                    try
                    {
                        UserDialogs.Instance.ShowLoading("Loading in Progress...");
                        await Task.Delay(1000);
                        // The QR is saved first, then ShareQRAsImageNew receives that path.
                        string path = await DependencyService.Get<IPDFGeneration>().SaveQRAsImage(url);
                        DependencyService.Get<IPDFGeneration>().ShareQRAsImageNew(path);
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.Toast("Image saved in the gallery");
                    }
                    catch (System.Exception)
                    {
                        UserDialogs.Instance.HideLoading();
                        // Only this branch shows a failure toast; the other catches just hide the
                        // loading dialog.
                        UserDialogs.Instance.Toast("Unable to share the QR code.");
                    }
                }
            }
        }
    }
}
