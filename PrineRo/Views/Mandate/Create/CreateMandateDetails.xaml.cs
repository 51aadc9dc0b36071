/*
 * Shows the details of a UPI mandate in a popup for the user to confirm, then submits the request
 * to create it. The constructor fills the on-screen fields and keeps the VPA, account number,
 * share flag, formatted dates and day count in fields for later use. On Confirm, the handler
 * checks the session and asks the user to proceed. It then collects credentials through the
 * platform IClService library and builds a UpiMainRequest from payer, payee, device and mandate
 * parts, which DataServices.GetMandatePayment sends. A "000" response code reloads the active
 * mandate list and pushes the success page; any other response shows the server's message and
 * returns to the root page.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Acr.UserDialogs;
using PrineRo.Components;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Interface;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.Mandate.Create
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreateMandateDetails : PopupPage
    {
        /// <summary>
        /// Used only to look up the chosen account's bank name, allowed credentials and VPA before
        /// the credential library opens.
        /// </summary>
        private PayeeVM payeevm = new PayeeVM();
        /// <summary>
        /// Reloaded after a successful creation so that its active mandate list can feed the
        /// success page.
        /// </summary>
        private MandateListViewModel mlvm = new MandateListViewModel();
        /// <summary>
        /// From and To are filled only at confirm time, as fromDate and toDate with their
        /// separators removed; days holds the text taken from the span between the two dates.
        /// </summary>
        private string UPIID, fromDate, toDate, days, AccNo, PayeeName, From, To, Checked;
        private PyaInfoData paydata;
        private UpiMainResponse _upiresponse;
        private Model.PublicService.Response.UpiRegisteredAccounts _accdetails;
        private DataServices service = new DataServices(new RestClient());
        private DBAccountDetails _dbViewModel;

        public CreateMandateDetails(string Name, string VirtualID, string Amount, string Frequency, DateTime FromDate, DateTime ToDate, string Remarks, string AccountNo, string Check)
        {
            InitializeComponent();
            _dbViewModel = new DBAccountDetails();
            paydata = new PyaInfoData();
            upiName.Text = Name;
            amount.FinEntryText = Amount;
            UPIID = VirtualID;
            Checked = Check;
            AccNo = AccountNo;
            // The frequency field always shows ONETIME, whatever Frequency value is passed in.
            frequency.FinEntryText = "ONETIME";
            // TimeSpan.ToString gives "d.hh:mm:ss" when the span has whole days, so splitting on
            // '.' keeps the day count: a five-day span gives "5.00:00:00" and then "5". A span
            // under one day has no day part, so the whole "hh:mm:ss" remains; for equal dates that
            // is "00:00:00".
            days = (ToDate - FromDate).ToString().Split('.')[0];
            // In a custom format string, '/' is replaced by the current culture's date separator,
            // so the text may come out as dd-MM-yyyy; the '-' branch in the confirm handler
            // handles that case.
            fromDate = FromDate.ToString("dd/MM/yyyy").Split(' ')[0];
            toDate = ToDate.ToString("dd/MM/yyyy").Split(' ')[0];
            validity.FinEntryText = fromDate + " to " + toDate;

            // An empty or null remark falls back to a default note, so the request never carries
            // an empty note.
            if (!String.IsNullOrEmpty(Remarks))
            {
                remarks.FinEntryText = Remarks;
            }
            else
            {
                remarks.FinEntryText = "UPI Mandate";
            }

            cancelBtn.Clicked += CancelBtn_Clicked;
            confirmBtn.Clicked += ConfirmBtn_Clicked;
        }

        private async void ConfirmBtn_Clicked(object sender, EventArgs e)
        {
            // When the session has expired, the whole navigation stack is replaced by a fresh
            // login page, and nothing is submitted.
            bool isValidSession = TSession.sessionTimeOut(FinUPIData.setOlderDate);
            if (!isValidSession)
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
                return;
            }
            String Payee = "Payee VPA : " + UPIID + Environment.NewLine +
                "Amount : " + amount.FinEntryText + Environment.NewLine +
                 "From : " + fromDate + " To : " + toDate + 
                 Environment.NewLine + Environment.NewLine + "Note : " + amount.FinEntryText + " will be blocked from your account.";

            try
            {
                // The request is built only when the user answers Yes; No ends the handler with no
                // further action.
                if (await DisplayAlert("Do you want to proceed ? ", Payee, "Yes", "No"))
                {                    
                    paydata.accNum = AccNo;
                    // This lookup supplies the bank name and allowed credential types for the
                    // library call. The record is fetched again from DBAccountDetails after the
                    // library returns, and that second copy supplies the payer fields.
                    Model.PublicService.Response.UpiRegisteredAccounts _getAccDetails = payeevm.GetAccountCredAllowed(AccNo);
                    paydata.BankName = _getAccDetails.BankName;
                    paydata.amount = MainUtility.FormatAmount(amount.FinEntryText);
                    paydata.txnType = null;
                    paydata.txnNote = "Transfer";
                    paydata.payeeName = UPIID;
                    // These shared static values are set before the library opens. The transaction
                    // id made here is reused below as the request's TransactionId, MessageId and
                    // ReferenceId, so all three match the id given to the library.
                    FinUPIData.LibcredAlowed = _getAccDetails.CredsAllowed;
                    FinUPIData.LibCallType = FinUPIData.SENDMONEY;
                    FinUPIData.transactionId = MainUtility.GenerateUUID();
                    var _ObjectTxnId = new[] { FinUPIData.transactionId };

                    // The salt tells the library which transaction the credentials are for: the
                    // payee and payer VPAs, the amount, the one transaction id and the "mandate"
                    // credential type.
                    Salt _objectSalt = new Salt()
                    {
                        appId = FinUPIData.applicationid,
                        payeeAddr = paydata.payeeName,
                        payerAddr = _getAccDetails.VirtualId,                                        
                        deviceId = FinUPIData.deviceId,
                        mobileNumber = FinUPIData.mobileNo,
                        txnAmount = paydata.amount,
                        txnId = _ObjectTxnId,
                        credType = new[] { "mandate" }
                    };

                    // When the library is not ready, the handler ends silently and the user sees
                    // no message.
                    if (MainUtility.IsReadyToOpenLib() == true)
                    {
                        // The credential blocks returned here are attached unchanged to the
                        // request as CredDetails.
                        List<UpiCredDetails> saltKeys = await DependencyService.Get<IClService>().openUPILibray(_objectSalt, paydata, FinUPIData.deviceId, FinUPIData.mobileNo);

                        //From DB - Get the VPA and Cred Allowed
                        _getAccDetails = _dbViewModel.getAccountCredAllowed(AccNo);
                        UpiMainRequest _ObjectPayRequest = new UpiMainRequest();
                        UpiPayerAccountDetails _objPayerAccountDetails = new UpiPayerAccountDetails();
                        UpiPayeeAccountDetails _objPayeeAccountDetails = new UpiPayeeAccountDetails();
                        UpiPayerDetails _ObjectPayerDetails = new UpiPayerDetails();
                        UpiDeviceDetails _ObjectDeviceDetails = new UpiDeviceDetails();
                        UpiMandateRequest _ObjMandateRequest = new UpiMandateRequest();
                        Validity _ObjValidity = new Validity();
                        UpiMandateTxn _ObjMandateTxn = new UpiMandateTxn();
                        List<UpiPayeeDetails> _ObjListPayeeDetails = new List<UpiPayeeDetails>();

                        // Both dates are stripped of whichever separator the culture produced, so
                        // dd/MM/yyyy and dd-MM-yyyy both become ddMMyyyy for the validity start
                        // and end.
                        if (fromDate.Contains("-"))
                        {
                            From = fromDate.Replace("-", "");
                            To = toDate.Replace("-", "");
                        }
                        else
                        {
                            From = fromDate.Replace("/", "");
                            To = toDate.Replace("/", "");
                        }

                        _ObjMandateRequest.acNum = _getAccDetails.AccountNumber;
                        _ObjMandateRequest.IFSC = _getAccDetails.Ifsc;
                        // The mandate number is left empty, since this request creates the mandate
                        // rather than referring to an existing one.
                        _ObjMandateRequest.umn = "";
                        _ObjValidity.start = From;
                        _ObjValidity.end = To;
                        _ObjMandateRequest.Validity = _ObjValidity;
                        _ObjMandateTxn.initiatedBy = "PAYER";
                        _ObjMandateTxn.type = "CREATE";
                        _ObjMandateTxn.isSEBI = "N";
                        _ObjMandateTxn.initiationMode = "ITEM00";
                        // The share flag is the Check string passed to the constructor, sent
                        // unchanged.
                        _ObjMandateTxn.shareToPayee = Checked;
                        _ObjectDeviceDetails.APP = FinUPIData.applicationid;
                        _ObjectDeviceDetails.CAPABILITY = FinUPIData.CAPABILITY;
                        _ObjectDeviceDetails.MOBILE = FinUPIData.mobileNo;
                        _ObjectDeviceDetails.IP = FinUPIData.ip;
                        _ObjectDeviceDetails.LOCATION = FinUPIData.location;
                        _ObjectDeviceDetails.OS = FinUPIData.appOs;
                        _ObjectDeviceDetails.TYPE = FinUPIData.deviceType;
                        _ObjectDeviceDetails.GEOCODE = FinUPIData.geoCode;
                        _ObjectDeviceDetails.ID = FinUPIData.deviceId;
                        _ObjectPayerDetails.Address = _getAccDetails.VirtualId;
                        _ObjectPayerDetails.SequenceNumber = FinUPIData.payerSeqNum;
                        _ObjectPayerDetails.Type = FinUPIData.PERSON;
                        _ObjectPayerDetails.Code = FinUPIData.payerCode;
                        _ObjectPayerDetails.Name = _getAccDetails.CustomerName;
                        //PayerAccountDetails
                        _objPayerAccountDetails.AccountNumber = _getAccDetails.AccountNumber; // get from DB with VPA Name Matching
                        _objPayerAccountDetails.AccountType = _getAccDetails.AccountType; //Get from DB with VPA Name Matching
                        _objPayerAccountDetails.AddressType = UpiAddressType.ACCOUNT;
                        _objPayerAccountDetails.Ifsc = _getAccDetails.Ifsc;// get from DB with VPA Name Matching

                        // PayeeAccountDetails
                        _objPayeeAccountDetails.AccountNumber = "";
                        _objPayeeAccountDetails.AccountType = "";
                        _objPayeeAccountDetails.Ifsc = "";

                        // PayeeDetails
                        _ObjListPayeeDetails.Add(new UpiPayeeDetails()
                        {
                            Address = UPIID,
                            Type = FinUPIData.PERSON,
                            SequenceNumber = FinUPIData.payerSeqNum,
                            Code = FinUPIData.payerCode,
                            Amount = MainUtility.FormatAmount(amount.FinEntryText),
                            Name = upiName.Text,
                            PayeeAccountDetails = _objPayeeAccountDetails
                        });

                        //Request
                        _ObjectPayRequest.Amount = MainUtility.FormatAmount(amount.FinEntryText);
                        _ObjectPayRequest.TransactionId = FinUPIData.transactionId;
                        _ObjectPayRequest.MessageId = FinUPIData.transactionId;
                        _ObjectPayRequest.ReferenceId = FinUPIData.transactionId;
                        _ObjectPayRequest.MobRegFormat = "0";
                        _ObjectPayRequest.Note = remarks.FinEntryText;
                        _ObjectPayRequest.TransactionType = "COLLECT";
                        _ObjectPayRequest.CredDetails = saltKeys;

                        // A span shorter than a day starts with "00" (for example "00:00:00" for
                        // equal dates), and the expiry then becomes one day. Otherwise the day
                        // count from the constructor is used.
                        if (days.StartsWith("00"))
                        {
                            _ObjectPayRequest.CollectExpiryAfter = "1";
                        }
                        else
                        {
                            _ObjectPayRequest.CollectExpiryAfter = days;
                        }
                        _ObjectPayRequest.MinAmount = MainUtility.FormatAmount(amount.FinEntryText);
                        _ObjectPayRequest.PayerDetails = _ObjectPayerDetails;
                        _ObjectPayRequest.PayerDeviceDetails = _ObjectDeviceDetails;
                        _ObjectPayRequest.PayerAccountDetails = _objPayerAccountDetails;
                        _ObjectPayRequest.PayeeDetails = _ObjListPayeeDetails;
                        _ObjectPayRequest.MandateReq = _ObjMandateRequest;
                        _ObjectPayRequest.MandateTxn = _ObjMandateTxn;
                        var _objrequest = JsonConvert.SerializeObject(_ObjectPayRequest);
                        await Task.Delay(1000);
                        UserDialogs.Instance.ShowLoading("Mandate Request in progress....");

                        // The loading indicator stays up until this call returns, and it is hidden
                        // before the response is parsed.
                        string response = await service.GetMandatePayment(_ObjectPayRequest);
                        UserDialogs.Instance.HideLoading();
                        // A body that cannot be parsed is treated the same as a missing one.
                        try
                        {
                            _upiresponse = JsonConvert.DeserializeObject<UpiMainResponse>(response);
                        }
                        catch (Exception)
                        {
                            _upiresponse = null;
                        }
                        // A substitute response makes the ResponseCode check below safe from null,
                        // and the network message becomes the text shown to the user in the
                        // failure branch.
                        if (_upiresponse == null)
                        {
                            _upiresponse = new UpiMainResponse();
                            _upiresponse.ResponseCode = "Poor Network connectivity";
                            _upiresponse.Response = "Poor Network connectivity";
                        }
                        // Only the exact code "000" counts as success; every other code, including
                        // the substitute one, goes to the failure branch.
                        if (_upiresponse.ResponseCode.Equals("000"))
                        {
                            await DisplayAlert(FinUPIData.BankName, "Mandate Created Successfully", FinUPIData.msgOK);

                            UserDialogs.Instance.ShowLoading(null);
                            // The active list is reloaded so that the success page gets fresh data
                            // from the server.
                            await mlvm.mandateActiveHistory();
                            UserDialogs.Instance.HideLoading();

                            //Pass Mandate Active List 0 and status active
                            await Navigation.PushAsync(new CreateMandateSuccessDetails(mlvm.ActiveMandateList[0], "Active"));
                            // The flag is set as a string, and only after the success page has
                            // been pushed.
                            FinUPIData.MandatePopFlag = "true";
                        }
                        else
                        {
                            await DisplayAlert(FinUPIData.BankName, _upiresponse.Response, FinUPIData.msgOK);
                            // After a failure the navigation stack is popped to its root, leaving
                            // the mandate creation pages.
                            await Navigation.PopToRootAsync();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The loading indicator may still be showing when the exception occurs, so it is
                // hidden before the common error message appears.
                UserDialogs.Instance.HideLoading();
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.COMMON_ERROR, FinUPIData.msgOK);
            }
        }

        private void CancelBtn_Clicked(object sender, EventArgs e)
        {
            // The pop is not awaited, so the handler returns at once and no mandate request is
            // made.
            Navigation.PopAsync();
        }

        /// <summary>
        /// Back-button handling is left entirely to the base popup page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return base.OnBackButtonPressed();
        }
    }
}
