/*
 * Presents an existing UPI mandate for editing and submits the payer's update request. The
 * constructor fills the amount, payee, date and remark fields from the passed mandate and works
 * out the day span between the dates. On the next button, the handler asks for confirmation and
 * then opens the platform UPI library through the dependency service to collect credentials. It
 * then builds a UpiMainRequest marked as an UPDATE and sends it through DataServices. Static
 * values in FinUPIData (device, mobile, app id, transaction id) feed both the library call and the
 * request. A "000" reply pops back to the root page, and any other reply shows its response text.
 */
using Acr.UserDialogs;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Interface;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.Mandate.MyMandate
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MandateUpdate : ContentPage
    {
        private DataServices service = new DataServices(new RestClient());
        /// <summary>
        /// Whole-day span between the from and to dates as text, cut from the TimeSpan string; it
        /// is recomputed before sending so edited dates are used.
        /// </summary>
        private String days;
        private PayeeVM payeevm = new PayeeVM();
        private PyaInfoData paydata;
        private UpiMainResponse _upiresponse;
        /// <summary>
        /// The mandate being edited; its payee, payer account and UMN feed both the confirmation
        /// text and the request.
        /// </summary>
        private UpiMandateList name;
        private MandateListViewModel mlvm = new MandateListViewModel();
        private UpiRegisteredAccounts _accdetails;
        private DBAccountDetails _dbViewModel;
        /// <summary>
        /// Credential type handed to the UPI library as credType in the Salt.
        /// </summary>
        public string[] cred = { "mandate" };

        public MandateUpdate(UpiMandateList mandateData)
        {
            InitializeComponent();
           
            name = mandateData;
            paydata = new PyaInfoData();
            _accdetails = new UpiRegisteredAccounts();
            // Only the part before the decimal point is shown, so an amount of "250.50" appears as
            // "250".
            virtualAmount.FinEntryText = mandateData.Amount.Split('.')[0];
            upiName.Text = mandateData.PayeeName;
            // StartDate and EndDate are expected as eight digits in ddMMyyyy order; inserting "/"
            // at index 2 and then at index 5 gives dd/MM/yyyy for ParseExact, and any other shape
            // throws here.
            String myDateString = mandateData.StartDate.Insert(2, "/");
            myDateString = myDateString.Insert(5, "/");
            String todateString = mandateData.EndDate.Insert(2, "/");
            todateString = todateString.Insert(5, "/");
            fromdate.Date = DateTime.ParseExact(myDateString, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            todate.Date = DateTime.ParseExact(todateString, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            remark.FinEntryText = mandateData.Remarks;
            // The end date picker cannot go beyond 90 days from today.
            todate.MaximumDate = DateTime.Now.AddDays(90);
            nextBtn.Clicked += NextBtn_Clicked;
            // TimeSpan text is d.hh:mm:ss when whole days exist, so a 30-day gap gives
            // "30.00:00:00" and the split keeps "30"; a gap under a day has no dot and stays
            // "00:00:00".
            days = (Convert.ToDateTime(todate.Date) - Convert.ToDateTime(fromdate.Date)).ToString().Split('.')[0];
        }

        private async void NextBtn_Clicked(object sender, EventArgs e)
        {
            // Date.ToString() follows the current culture; keeping the text before the first space
            // leaves only the date portion for display.
            string msg = "Payee VPA : "+name.PayeeAddress + Environment.NewLine + "Amount : "+virtualAmount.FinEntryText + Environment.NewLine + "From : "+fromdate.Date.ToString().Split(' ')[0]+ " To : "+todate.Date.ToString().Split(' ')[0];
            try
            {
                // Choosing No ends the handler with nothing sent.
                if (await DisplayAlert("Do you want to proceed ? ", msg, "Yes", "No"))
                {
                    paydata.accNum = name.PayerAccountNumber;
                    UpiRegisteredAccounts ua = payeevm.GetAccountDetailsAllowed(name.PayerAccountNumber);
                    paydata.BankName = ua.BankName;
                    paydata.amount = virtualAmount.FinEntryText;
                    paydata.txnType = null;
                    paydata.txnNote = "Transfer";
                    paydata.payeeName = name.PayeeName;
                    // These are static values on FinUPIData, so they are shared with whatever else
                    // reads them.
                    FinUPIData.LibcredAlowed = ua.CredsAllowed;
                    FinUPIData.LibCallType = FinUPIData.SENDMONEY;
                    // A new id is generated for each confirmed attempt; it is read back from
                    // FinUPIData below as the transaction, message and reference id.
                    FinUPIData.transactionId = MainUtility.GenerateUUID();
                    string tid = FinUPIData.transactionId;
                    String[] tna = { tid };
                    // Open UPI Library
                    Salt _sa = new Salt()
                    {
                        appId = FinUPIData.applicationid,
                        payeeAddr = name.PayeeAddress,
                        payerAddr = ua.VirtualId,
                        deviceId = FinUPIData.deviceId,
                        mobileNumber = FinUPIData.mobileNo,
                        txnAmount = paydata.amount,
                        txnId = tna,
                        credType = cred
                    };

                    // If the library is not ready, the handler ends without sending a request or
                    // showing a message.
                    if (MainUtility.IsReadyToOpenLib())
                    {
                        
                        // Awaits the platform UPI library, which takes the Salt and payment data
                        // and returns the credential blocks that become CredDetails in the
                        // request.
                        List<UpiCredDetails> ucd = await DependencyService.Get<IClService>().openUPILibray(_sa, paydata, FinUPIData.deviceId, FinUPIData.mobileNo);
                        // The payer account is looked up again after the library returns, and this
                        // result fills the request.
                        ua = payeevm.GetAccountDetailsAllowed(name.PayerAccountNumber);
                        UpiMainRequest _ObjectPayRequest = new UpiMainRequest();
                        UpiPayerAccountDetails _ObjectPayerAccountDetails = new UpiPayerAccountDetails();
                        UpiPayeeAccountDetails _ObjectPayeeAccountDetails = new UpiPayeeAccountDetails();
                        UpiPayerDetails _ObjectPayerDetails = new UpiPayerDetails();
                        UpiDeviceDetails _ObjectDeviceDetails = new UpiDeviceDetails();
                        UpiMandateRequest _ObjectMandateReq = new UpiMandateRequest();
                        Validity _ObjectValidity = new Validity();
                        UpiMandateTxn _ObjectMandateTxn = new UpiMandateTxn();
                        List<UpiPayeeDetails> _LstP = new List<UpiPayeeDetails>();
                        _ObjectMandateReq.acNum = ua.AccountNumber;
                        _ObjectMandateReq.IFSC = ua.Ifsc;
                        // The UMN identifies which existing mandate this update applies to.
                        _ObjectMandateReq.umn = name.UMN;

                        // Same culture-dependent date text as the confirmation message, cut at the
                        // first space.
                        _ObjectValidity.start = fromdate.Date.ToString().Split(' ')[0];
                        _ObjectValidity.end = todate.Date.ToString().Split(' ')[0];

                        _ObjectMandateReq.Validity = _ObjectValidity;

                        _ObjectMandateTxn.initiatedBy = "PAYER";
                        _ObjectMandateTxn.type = "UPDATE";
                        _ObjectMandateTxn.isSEBI = "N";
                        _ObjectMandateTxn.initiationMode = "ITEM00";

                        _ObjectDeviceDetails.APP = FinUPIData.applicationid;
                        _ObjectDeviceDetails.CAPABILITY = FinUPIData.CAPABILITY;
                        _ObjectDeviceDetails.MOBILE = FinUPIData.mobileNo;
                        _ObjectDeviceDetails.IP = FinUPIData.ip;
                        _ObjectDeviceDetails.LOCATION = FinUPIData.location;
                        _ObjectDeviceDetails.OS = FinUPIData.appOs;
                        _ObjectDeviceDetails.TYPE = FinUPIData.deviceType;
                        _ObjectDeviceDetails.GEOCODE = FinUPIData.geoCode;
                        _ObjectDeviceDetails.ID = FinUPIData.deviceId;

                        _ObjectPayerDetails.Address = ua.VirtualId;
                        _ObjectPayerDetails.SequenceNumber = FinUPIData.payerSeqNum;
                        _ObjectPayerDetails.Type = FinUPIData.PERSON;
                        _ObjectPayerDetails.Code = FinUPIData.payerCode;
                        _ObjectPayerDetails.Name = ua.CustomerName;

                        _ObjectPayerAccountDetails.AccountNumber = ua.AccountNumber;
                        _ObjectPayerAccountDetails.AccountType = ua.AccountType;
                        _ObjectPayerAccountDetails.AddressType = UpiAddressType.ACCOUNT;
                        _ObjectPayerAccountDetails.Ifsc = ua.Ifsc;

                        // The payee is addressed only by its VPA, so its account fields are sent
                        // as empty strings.
                        _ObjectPayeeAccountDetails.AccountNumber = "";
                        _ObjectPayeeAccountDetails.AccountType = "";
                        _ObjectPayeeAccountDetails.Ifsc = "";
                        // The list holds a single payee entry, which reuses the payer sequence
                        // number and code.
                        UpiPayeeDetails _ObjectPayee = new UpiPayeeDetails();
                        _ObjectPayee.Address = name.PayeeAddress;
                        _ObjectPayee.Type = FinUPIData.PERSON;
                        _ObjectPayee.SequenceNumber = FinUPIData.payerSeqNum;
                        _ObjectPayee.Code = FinUPIData.payerCode;
                        _ObjectPayee.Amount = virtualAmount.FinEntryText;
                        _ObjectPayee.Name = name.PayeeName;
                        _ObjectPayee.PayeeAccountDetails = _ObjectPayeeAccountDetails;
                        _LstP.Add(_ObjectPayee);

                        _ObjectPayRequest.Amount = virtualAmount.FinEntryText;
                        _ObjectPayRequest.TransactionId = FinUPIData.transactionId;
                        _ObjectPayRequest.MessageId = FinUPIData.transactionId;
                        _ObjectPayRequest.ReferenceId = FinUPIData.transactionId;
                        _ObjectPayRequest.MobRegFormat = "0";
                        _ObjectPayRequest.Note = remark.FinEntryText;
                        _ObjectPayRequest.TransactionType = "UPDATE";
                        _ObjectPayRequest.CredDetails = ucd;
                        // Recomputed so the expiry follows the dates on screen at submission; a
                        // span under one day gives "00:00:00", which is replaced by "1" below so
                        // the expiry is never zero days.
                        days = (Convert.ToDateTime(todate.Date) - Convert.ToDateTime(fromdate.Date)).ToString().Split('.')[0];
                        if (days.StartsWith("00"))
                        {
                            _ObjectPayRequest.CollectExpiryAfter = "1";
                        }
                        else
                        {
                            _ObjectPayRequest.CollectExpiryAfter = days;
                        }
                        _ObjectPayRequest.MinAmount = virtualAmount.FinEntryText;
                        // PayerDetails
                        _ObjectPayRequest.PayerDetails = _ObjectPayerDetails;
                        _ObjectPayRequest.PayerDeviceDetails = _ObjectDeviceDetails;
                        _ObjectPayRequest.PayerAccountDetails = _ObjectPayerAccountDetails;
                        _ObjectPayRequest.PayeeDetails = _LstP;
                        _ObjectPayRequest.MandateReq = _ObjectMandateReq;
                        _ObjectPayRequest.MandateTxn = _ObjectMandateTxn;
                        string code = JsonConvert.SerializeObject(_ObjectPayRequest);

                        // Waits one second after the library returns before the loading overlay
                        // appears.
                        await Task.Delay(1000);
                        UserDialogs.Instance.ShowLoading("Update Request in progress....");

                        // Returns the raw reply text, which is parsed into UpiMainResponse below.
                        string ip = await service.GetMandatePayment(_ObjectPayRequest);

                        UserDialogs.Instance.HideLoading();
                        
                        try
                        {
                            // A reply that cannot be parsed becomes a response carrying a network
                            // message, so the checks below still have a ResponseCode and a
                            // Response to show.
                            _upiresponse = JsonConvert.DeserializeObject<UpiMainResponse>(ip);
                        }
                        catch (Exception)
                        {
                            _upiresponse = new UpiMainResponse();
                            _upiresponse.ResponseCode = "Poor Network connectivity";
                            _upiresponse.Response = "Poor Network connectivity";
                        }
                        // "000" is the only code treated as success; every other code shows the
                        // returned Response text.
                        if (_upiresponse.ResponseCode.Equals("000"))
                        {
                          
                            await DisplayAlert(FinUPIData.BankName, "Mandate Updated Successfully", FinUPIData.msgOK);
                            // After success the navigation stack is cleared back to the root page.
                            await Navigation.PopToRootAsync();
                        }
                        else
                        {
                      
                            await DisplayAlert(FinUPIData.BankName, _upiresponse.Response, FinUPIData.msgOK);
                        }
                    }
                }
            }
            catch (Exception )
            {
                // Any exception in the flow lands here, including after ShowLoading; hiding first
                // keeps the loading overlay from staying on screen.
                UserDialogs.Instance.HideLoading();
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.TRYAGAIN, FinUPIData.msgOK);
            }
        }

        }
}
