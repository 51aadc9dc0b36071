/*
 * A popup for editing an existing UPI mandate. The constructor fills the amount, payee name, date
 * range and remarks from the chosen mandate. On confirm, NextBtn_Clicked checks the amount and
 * asks the user to proceed. It then fetches credentials from the platform IClService and sends an
 * UPDATE request through DataServices. A "000" response reloads the active mandates, opens the
 * success page for the same UMN and sets FinUPIData.MandatePopFlag, which OnAppearing reads to pop
 * to the root; otherwise OnAppearing loads payee details into payeevm.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Acr.UserDialogs;
using PrineRo.DataService;
using PrineRo.Helpers;
using PrineRo.Interface;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PrineRo.ObvaTro;
using System.Globalization;

namespace PrineRo.Views.Mandate.MyMandate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdateMandateDetails : PopupPage
    {
        /// <summary>
        /// Sends the finished UpiMainRequest through GetMandatePayment, which returns a JSON
        /// string.
        /// </summary>
        private DataServices service = new DataServices(new RestClient());
        /// <summary>
        /// Day count of the date range as text, cut from TimeSpan.ToString(); the constructor sets
        /// it and the confirm handler recomputes it from the edited dates.
        /// </summary>
        string days;
        /// <summary>
        /// Supplies the payer account lookup on confirm, after OnAppearing has run GetAllDetails on
        /// it.
        /// </summary>
        PayeeVM payeevm = new PayeeVM();
        PyaInfoData paydata;
        /// <summary>
        /// After a successful update, reloads the active mandates and finds the updated one by UMN.
        /// </summary>
        MandateListViewModel mlvm = new MandateListViewModel();
        UpiMainResponse _upiresponse;
        /// <summary>
        /// The mandate being edited; its payee address, payer account number, UMN and ShareToPayee
        /// feed the request.
        /// </summary>
        UpiMandateList name;
        UpiRegisteredAccounts _accdetails;
        DBAccountDetails _dbViewModel;
        /// <summary>
        /// Passed to the credentials library as the credential type list.
        /// </summary>
        public string[] cred = new string[] { "mandate" };
        public UpdateMandateDetails(UpiMandateList mandateData)
        {
            InitializeComponent();

            name = mandateData;
            paydata = new PyaInfoData();
            _dbViewModel = new DBAccountDetails();
            _accdetails = new UpiRegisteredAccounts();
            // Keeps only the text before the first '.', so "250.00" shows as "250" and any paise
            // are dropped.
            amount.FinEntryText = mandateData.Amount.Split('.')[0];
            upiName.Text = mandateData.PayeeName;
            
            // Stored dates are eight digits in ddMMyyyy form; inserting '/' at index 2 and then at
            // index 5 gives dd/MM/yyyy. ParseExact throws if the input has any other shape.
            string start = mandateData.StartDate.Insert(2, "/");
            start = start.Insert(5, "/");
            string end = mandateData.EndDate.Insert(2, "/");
            end = end.Insert(5, "/");

            fromdate.Date = DateTime.ParseExact(start, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            todate.Date = DateTime.ParseExact(end, "dd/MM/yyyy", CultureInfo.InvariantCulture);


            remarks.FinEntryText = mandateData.Remarks;
            // The end date can be picked at most 90 days from today; no minimum is set here.
            todate.MaximumDate = DateTime.Now.AddDays(90);

            confirmBtn.Clicked += NextBtn_Clicked;
            DateTime startDate = DateTime.ParseExact(start, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            DateTime endDate = DateTime.ParseExact(end, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            // TimeSpan.ToString() gives "d.hh:mm:ss", so splitting on '.' keeps the day count, for
            // example "30.00:00:00" becomes "30". A span under one day prints as "00:00:00" with
            // no '.', and the whole string is kept.
            TimeSpan diffResult = endDate - startDate;
            days = diffResult.ToString().Split('.')[0];
        }

       
        private async void NextBtn_Clicked(object sender, EventArgs e)
        {
            try
            {
                string fromDate = string.Format("{0:dd MMM yyyy hh:mm:ss tt}", fromdate.Date);
                string toDate = string.Format("{0:dd MMM yyyy hh:mm:ss tt}", todate.Date);
                // Each failed amount check writes its error text on the entry and returns before
                // any dialog appears.
                if (string.IsNullOrEmpty(amount.FinEntryText))
                {
                    amount.FinIsValid = false;
                    amount.FinIsValid = true;
                    amount.FinErrorText = "Please enter an amount";
                    return;
                }
                // The entry text may carry a rupee prefix, so a bare symbol followed by a dot, or
                // text ending in the symbol and a space, counts as invalid.
                if (amount.FinEntryText.StartsWith("₹.") || amount.FinEntryText.StartsWith("₹ .") || amount.FinEntryText.EndsWith("₹ "))
                {
                    amount.FinIsValid = false;
                    amount.FinIsValid = true;
                    amount.FinErrorText = "Please Enter a valid amount";
                    return;
                }
                // Any leading zero is rejected, which covers "0", "05" and "0.5".
                if (amount.FinEntryText.StartsWith("0"))
                {
                    amount.FinIsValid = false;
                    amount.FinIsValid = true;
                    amount.FinErrorText = "Please Enter Amount Greater Than ₹ 0";
                    return;
                }
                if (amount.FinEntryText.StartsWith("0.0"))
                {
                    amount.FinIsValid = false;
                    amount.FinIsValid = true;
                    amount.FinErrorText = "Please Enter Amount Greater Than ₹ 0";
                    return;
                }
                if (string.IsNullOrEmpty(fromDate))
                {
                    UserDialogs.Instance.Toast("Select From Date");
                    return;
                }
                if (string.IsNullOrEmpty(toDate))
                {
                    UserDialogs.Instance.Toast("Select To Date");
                    return;
                }

                // Builds the text shown in the Yes/No confirmation, with the amount that will be
                // blocked.
                var message = "Payee VPA : " + name.PayeeAddress + Environment.NewLine
                    + "Amount : " + amount.FinEntryText + Environment.NewLine
                    + "From : " + fromdate.Date.ToString("dd/MM/yyyy").Split(' ')[0] + " To : " + todate.Date.ToString("dd/MM/yyyy").Split(' ')[0] + Environment.NewLine + Environment.NewLine
                    + "Note : " + amount.FinEntryText + " will be blocked from your account.";

                // Choosing "No" ends the handler without sending anything.
                if (await DisplayAlert("Do you want to proceed ? ", message, "Yes", "No"))
                {
                   
                    paydata.accNum = name.PayerAccountNumber;
                    // Account details from payeevm supply the bank name, the allowed credentials
                    // and the payer virtual id for the library call.
                    var acc = payeevm.GetAccountDetailsAllowed(name.PayerAccountNumber);
                    paydata.BankName = acc.BankName;
                    paydata.amount = MainUtility.FormatAmountNew(amount.FinEntryText);
                    paydata.txnType = null;
                    paydata.txnNote = "Transfer";
                    paydata.payeeName = name.PayeeName;
                    // Sets shared static state: call type SENDMONEY and a fresh UUID. The UUID is
                    // also the transaction, message and reference id of the request built below.
                    FinUPIData.LibcredAlowed = acc.CredsAllowed;
                    FinUPIData.LibCallType = FinUPIData.SENDMONEY;
                    FinUPIData.transactionId = MainUtility.GenerateUUID();
                    string[] list = { FinUPIData.transactionId };

                    // Collects what the credentials library needs: app, payee and payer addresses,
                    // device, mobile, amount, transaction id array and credential type.
                    Salt convertModel = new Salt();
                    convertModel.appId = FinUPIData.applicationid;
                    convertModel.payeeAddr = name.PayeeAddress;
                    convertModel.payerAddr = acc.VirtualId;
                    convertModel.deviceId = FinUPIData.deviceId;
                    convertModel.mobileNumber = FinUPIData.mobileNo;
                    convertModel.txnAmount = paydata.amount;
                    convertModel.txnId = list;
                    convertModel.credType = cred;
                    // If the library is not ready, the handler ends silently with no request and
                    // no message.
                    if (MainUtility.IsReadyToOpenLib())
                    {
                        // The platform IClService returns the captured credentials, which become
                        // CredDetails of the request.
                        var credentialsList = await DependencyService.Get<IClService>()
                            .openUPILibray(convertModel, paydata, FinUPIData.deviceId, FinUPIData.mobileNo);

                        // Reloads the account from the local DB model, which replaces the payeevm
                        // result. This record supplies the account number, IFSC, account type and
                        // customer name.
                        acc = _dbViewModel.getAccountDetailsAllowed(name.PayerAccountNumber);
                        UpiMainRequest _ObjectPayRequest = new UpiMainRequest();
                        UpiPayerAccountDetails PayerAccountDetails = new UpiPayerAccountDetails();
                        UpiPayeeAccountDetails payeeAccountDetails = new UpiPayeeAccountDetails();
                        UpiPayerDetails upiPayerDetails = new UpiPayerDetails();
                        UpiDeviceDetails upiDeviceDetails = new UpiDeviceDetails();
                        UpiMandateRequest _mandateReq = new UpiMandateRequest();
                        Validity validity = new Validity();
                        UpiMandateTxn _txn = new UpiMandateTxn();
                        var _payeeDetails = new List<UpiPayeeDetails>();

                        _mandateReq.acNum = acc.AccountNumber;
                        _mandateReq.IFSC = acc.Ifsc;
                        _mandateReq.umn = name.UMN;

                        // A custom "/" in a .NET format string becomes the culture's date
                        // separator. So "dd/MM/yyyy" may render as dd-MM-yyyy, and each branch
                        // strips whichever separator appears, giving ddMMyyyy like the stored
                        // dates.
                        if (fromdate.Date.ToString().Split(' ')[0].Contains("-"))
                        {
                            validity.start = fromdate.Date.ToString("dd/MM/yyyy").Split(' ')[0].Replace("-", "");
                            validity.end = todate.Date.ToString("dd/MM/yyyy").Split(' ')[0].Replace("-", "");
                        }
                        else
                        {
                            validity.start = fromdate.Date.ToString("dd/MM/yyyy").Split(' ')[0].Replace("/", "");
                            validity.end = todate.Date.ToString("dd/MM/yyyy").Split(' ')[0].Replace("/", "");
                        }
                        _mandateReq.Validity = validity;
                        // These fixed values mark a payer-initiated UPDATE; shareToPayee is copied
                        // unchanged from the existing mandate.
                        _txn.initiatedBy = "PAYER";
                        _txn.type = "UPDATE";
                        _txn.isSEBI = "N";
                        _txn.initiationMode = "ITEM00";
                        _txn.shareToPayee = name.ShareToPayee;

                        upiDeviceDetails.APP = FinUPIData.applicationid;
                        upiDeviceDetails.CAPABILITY = FinUPIData.CAPABILITY;
                        upiDeviceDetails.MOBILE = FinUPIData.mobileNo;
                        upiDeviceDetails.IP = FinUPIData.ip;
                        upiDeviceDetails.LOCATION = FinUPIData.location;
                        upiDeviceDetails.OS = FinUPIData.appOs;
                        upiDeviceDetails.TYPE = FinUPIData.deviceType;
                        upiDeviceDetails.GEOCODE = FinUPIData.geoCode;
                        upiDeviceDetails.ID = FinUPIData.deviceId;
                        upiPayerDetails.Address = acc.VirtualId;
                        upiPayerDetails.SequenceNumber = FinUPIData.payerSeqNum;
                        upiPayerDetails.Type = FinUPIData.PERSON;
                        upiPayerDetails.Code = FinUPIData.payerCode;
                        upiPayerDetails.Name = acc.CustomerName;

                        PayerAccountDetails.AccountNumber = acc.AccountNumber;
                        PayerAccountDetails.AccountType = acc.AccountType;
                        PayerAccountDetails.AddressType = UpiAddressType.ACCOUNT;
                        PayerAccountDetails.Ifsc = acc.Ifsc;
                        // The payee is identified by address only, so its account fields are sent
                        // as empty strings.
                        payeeAccountDetails.AccountNumber = "";
                        payeeAccountDetails.AccountType = "";
                        payeeAccountDetails.Ifsc = "";

                        // Exactly one payee entry is sent, and it reuses the payer sequence number
                        // and code.
                        _payeeDetails.Add(new UpiPayeeDetails
                        {
                            Address = name.PayeeAddress,
                            Type = FinUPIData.PERSON,
                            SequenceNumber = FinUPIData.payerSeqNum,
                            Code = FinUPIData.payerCode,
                            Amount = MainUtility.FormatAmountNew(amount.FinEntryText),
                            Name = name.PayeeName,
                            PayeeAccountDetails = payeeAccountDetails
                        });

                        // Amount, MinAmount and the payee amount all carry the same formatted
                        // value from the entry.
                        _ObjectPayRequest.Amount = MainUtility.FormatAmountNew(amount.FinEntryText);
                        _ObjectPayRequest.TransactionId = FinUPIData.transactionId;
                        _ObjectPayRequest.MessageId = FinUPIData.transactionId;
                        _ObjectPayRequest.ReferenceId = FinUPIData.transactionId;
                        _ObjectPayRequest.MobRegFormat = "0";
                        _ObjectPayRequest.Note = remarks.FinEntryText;
                        _ObjectPayRequest.TransactionType = "UPDATE";
                        _ObjectPayRequest.CredDetails = credentialsList;
                        // Recomputed from the edited dates. A 30-day span gives "30"; a same-day
                        // span prints "00:00:00", starts with "00", and sets the expiry to "1".
                        days = (todate.Date - fromdate.Date).ToString().Split('.')[0];
                        if (days.StartsWith("00"))
                        {
                            _ObjectPayRequest.CollectExpiryAfter = "1";
                        }
                        else
                        {
                            _ObjectPayRequest.CollectExpiryAfter = days;
                        }
                        _ObjectPayRequest.MinAmount = MainUtility.FormatAmountNew(amount.FinEntryText);
                        _ObjectPayRequest.PayerDetails = upiPayerDetails;
                        _ObjectPayRequest.PayerDeviceDetails = upiDeviceDetails;
                        _ObjectPayRequest.PayerAccountDetails = PayerAccountDetails;
                        _ObjectPayRequest.PayeeDetails = _payeeDetails;
                        _ObjectPayRequest.MandateReq = _mandateReq;
                        _ObjectPayRequest.MandateTxn = _txn;
                        var obj = JsonConvert.SerializeObject(_ObjectPayRequest);
                        await Task.Delay(1000);

                        UserDialogs.Instance.ShowLoading("Update Request in progress....");
                        // The loading indicator covers only the network call; it is hidden before
                        // parsing.
                        var _data = await service.GetMandatePayment(_ObjectPayRequest);
                        UserDialogs.Instance.HideLoading();
                        // If parsing fails, the response is replaced with one whose code and text
                        // are "Poor Network connectivity". That fails the "000" check, so the text
                        // is shown to the user.
                        try
                        {
                            _upiresponse = JsonConvert.DeserializeObject<UpiMainResponse>(_data);
                        }
                        catch (Exception)
                        {
                            _upiresponse = new UpiMainResponse();
                            _upiresponse.ResponseCode = "Poor Network connectivity";
                            _upiresponse.Response = "Poor Network connectivity";
                        }

                        if (_upiresponse.ResponseCode.Equals("000"))
                        {
                            // On success the active list is reloaded before the UMN lookup, so the
                            // success page gets the mandate's refreshed data.
                            await DisplayAlert(FinUPIData.BankName, "Mandate Updated Successfully", FinUPIData.msgOK);
                            UserDialogs.Instance.ShowLoading();
                            await mlvm.mandateActiveHistory();
                            UpiMandateList mandateData = mlvm.GetDetailsBasedOnUMN(_mandateReq.umn);
                            UserDialogs.Instance.HideLoading();
                            await Navigation.PushAsync(new Create.CreateMandateSuccess(mandateData));
                            // Set after the success page is pushed; OnAppearing treats it as the
                            // signal to leave this popup.
                            FinUPIData.MandatePopFlag = "true";
                        }
                        else
                        {
                            // Any non-"000" code shows the server's Response text.
                            await DisplayAlert(FinUPIData.BankName, _upiresponse.Response, FinUPIData.msgOK);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception, including one thrown while the loading indicator is up, lands
                // here. Hiding the loader first keeps it from staying on screen behind the error
                // alert.
                UserDialogs.Instance.HideLoading();
                await DisplayAlert(FinUPIData.BankName, "Unable to update mandate. Please try again.", FinUPIData.msgOK);
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Each time the page appears after a successful update, the whole navigation stack is
            // popped back to the root.
            if (FinUPIData.MandatePopFlag.Equals("true"))
            {
                await Navigation.PopToRootAsync();
            }
            else
            {
                // Otherwise payee data is loaded into payeevm, which the confirm handler later
                // queries for the payer account.
                await payeevm.GetAllDetails();
            }
        }
    }
}
