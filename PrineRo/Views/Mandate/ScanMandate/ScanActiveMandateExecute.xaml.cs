/*
 * Shows the details of a scanned UPI mandate and sends a COLLECT request for it when the user
 * accepts. The constructor only stores the raw scan text and wires the button. OnAppearing turns
 * that text into a key/value dictionary through the platform helper, fills the labels and looks up
 * payer and payee account numbers by UMN. AcceptBtn_Clicked then builds the request from those
 * fields, the dictionary and the device values in FinUPIData, sends it, reports the result and
 * closes the page. AcceptBtn_Clicked relies on fields that only OnAppearing sets, so it works only
 * after OnAppearing has finished.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using PrineRo.DataService;
using PrineRo.Helpers;
using PrineRo.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PrineRo.Model.PublicService.Response;
using Newtonsoft.Json;
using Acr.UserDialogs;
using PrineRo.Model.RequestModel;
using PrineRo.ObvaTro;
using PrineRo.Interface;

namespace PrineRo.Views.Mandate.ScanMandate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScanActiveMandateDataExecute : ContentPage
    {
        private List<string> sendmoneytype = new List<string>();
        DBAccountDetails _dbViewModel;
        FavbenefAddrViewModel _fav;

        public string MainAmount;
        public string Minimumamount;
        public int index = 1;
        DataServices service;
        string scandata;
        PyaInfoData _payinfo;
        ValAddViewModel _valViewModel;
        UpiRegisteredAccounts _accdetails;
        PayeeVM payeevm = new PayeeVM();
        /// <summary>
        /// Payee address taken from the scan's setPa value, or empty when that value is blank.
        /// </summary>
        string virtid;
        Dictionary<string, string> sacndataDict = new Dictionary<string, string>();
        bool A1;
        bool A2;
        /// <summary>
        /// Start and end dates in dd/MM/yyyy form, made in OnAppearing by inserting slashes into
        /// the scanned digits; AcceptBtn_Clicked parses them with that exact format.
        /// </summary>
        string FromDate;
        string ToDate;
        string days;
        /// <summary>
        /// Both account numbers come from the first entry of the UMN lookup and stay null if that
        /// lookup did not return success.
        /// </summary>
        string PayeeAccountNumber;
        string PayerAccountNumber;

        /// <summary>
        /// InitializeComponent has to run before acceptBtn is used, because the XAML-defined
        /// controls are created there.
        /// </summary>
        public ScanActiveMandateDataExecute(string sacndata)
        {
            scandata = sacndata;
            InitializeComponent();
            service = new DataServices(new PrineRo.DataService.RestClient());
            _dbViewModel = new DBAccountDetails();
            acceptBtn.Clicked += AcceptBtn_Clicked;
            _payinfo = new PyaInfoData();
            _valViewModel = new ValAddViewModel();
            _accdetails = new UpiRegisteredAccounts();
        }

        async void AcceptBtn_Clicked(object sender, EventArgs e)
        {
            UpiMainRequest _ObjectPayRequest = new UpiMainRequest();

            UpiPayerAccountDetails _PayerDet = new UpiPayerAccountDetails();
            UpiPayeeAccountDetails _PayeeDet = new UpiPayeeAccountDetails();
            UpiPayerDetails _PayerAccDetails = new UpiPayerDetails();
            UpiDeviceDetails _PayeeDeviceDet = new UpiDeviceDetails();
            UpiMandateTxn _ObjMandate = new UpiMandateTxn();
            UpiPaymentTxn _pymntTxn = new UpiPaymentTxn();

            List<UpiPayeeDetails> payeelist = new List<UpiPayeeDetails>();

            // Each tap gets a fresh ID, replacing any value OnAppearing stored from setTid.
            FinUPIData.transactionId = MainUtility.GenerateUUID();

            // These account details supply the payer name and account type, the IFSC and the payee
            // account number; the call sits outside the try block below.
            UpiRegisteredAccounts _acDetails = payeevm.GetAccountDetailsAllowed(PayeeAccountNumber);
            try
            {
                //Device details
                DateTime date1 = DateTime.ParseExact(ToDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                DateTime date2 = DateTime.ParseExact(FromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);

                // TimeSpan.ToString gives "d.hh:mm:ss" only when whole days exist, so 30 days
                // gives "30.00:00:00" and then "30", while a same-day range gives "00:00:00",
                // which the check further down handles.
                days = (date1 - date2).ToString().Split('.')[0];

                _PayeeDeviceDet.APP = FinUPIData.applicationid;
                _PayeeDeviceDet.CAPABILITY = FinUPIData.CAPABILITY;
                _PayeeDeviceDet.MOBILE = FinUPIData.mobileNo;
                _PayeeDeviceDet.IP = FinUPIData.ip;
                _PayeeDeviceDet.LOCATION = FinUPIData.location;
                _PayeeDeviceDet.OS = FinUPIData.appOs;
                _PayeeDeviceDet.TYPE = FinUPIData.deviceType;
                _PayeeDeviceDet.GEOCODE = FinUPIData.geoCode;
                _PayeeDeviceDet.ID = FinUPIData.deviceId;

                // The payer address is read back from the UMN label that OnAppearing filled.
                _PayerAccDetails.Address = umnValue.Text;
                _PayerAccDetails.SequenceNumber = FinUPIData.payerSeqNum;
                _PayerAccDetails.Type = FinUPIData.PERSON;
                _PayerAccDetails.Code = FinUPIData.payerCode;
                _PayerAccDetails.Name = _acDetails.CustomerName;

                _PayerDet.AccountNumber = PayerAccountNumber;
                _PayerDet.AccountType = _acDetails.AccountType;
                _PayerDet.AddressType = UpiAddressType.ACCOUNT;
                _PayerDet.Ifsc = _acDetails.Ifsc;

                _PayeeDet.AccountNumber = _acDetails.AccountNumber;
                _PayeeDet.AccountType = _acDetails.AccountType;
                _PayeeDet.AddressType = UpiAddressType.ACCOUNT;
                _PayeeDet.Ifsc = _acDetails.Ifsc;

                // Exactly one payee is sent, built from the scanned name and amount; a missing
                // setPn or setAm key throws KeyNotFoundException and ends in the outer catch.
                payeelist.Add(new UpiPayeeDetails()
                {
                    Address = virtid,
                    Name = sacndataDict["setPn"],
                    Type = FinUPIData.PERSON,
                    SequenceNumber = FinUPIData.payerSeqNum,
                    Code = FinUPIData.payerCode,
                    Amount = sacndataDict["setAm"],
                    PayeeAccountDetails = _PayeeDet,
                    PayeeDeviceDetails = _PayeeDeviceDet

                });

                _pymntTxn.initiationMode = "00";
                _pymntTxn.purpose = "00";

                _ObjectPayRequest.PaymentTxn = _pymntTxn;
                _ObjectPayRequest.MandateTxn = _ObjMandate;
                _ObjectPayRequest.Amount = sacndataDict["setAm"];
                _ObjectPayRequest.TransactionId = FinUPIData.transactionId;
                _ObjectPayRequest.Note = remarksValue.Text;
                _ObjectPayRequest.TransactionType = "COLLECT";
                // A zero-day range has no "d." part, so days still holds "00:00:00"; expiry falls
                // back to "1" instead of sending that text.
                if (days.StartsWith("00"))
                {
                    _ObjectPayRequest.CollectExpiryAfter = "1";
                }
                else
                {
                    _ObjectPayRequest.CollectExpiryAfter = days;
                }
                // The minimum amount is set to the scanned amount itself.
                _ObjectPayRequest.MinAmount = sacndataDict["setAm"];
                _ObjectPayRequest.PayerDetails = _PayerAccDetails;
                _ObjectPayRequest.PayerDeviceDetails = _PayeeDeviceDet;
                _ObjectPayRequest.PayerAccountDetails = _PayerDet;

                _ObjectPayRequest.PayeeDetails = payeelist;
                try
                {
                    await Task.Delay(1000);
                    string s = JsonConvert.SerializeObject(_ObjectPayRequest);
                    UserDialogs.Instance.ShowLoading("Request in progress....");
                    // The loading dialog is already showing here, so every path out of this block
                    // must hide it.
                    string result = await service.RequestUpiCollect(_ObjectPayRequest);
                    UserDialogs.Instance.HideLoading();
                    UpiMainResponse ResultRes = JsonConvert.DeserializeObject<UpiMainResponse>(result);
                    // A "000" code shows the Response text, and any other code shows
                    // ResponseMessage. Both close the page, while an exception leaves it open.
                    if (ResultRes.ResponseCode.Equals("000"))
                    {
                        await DisplayAlert(FinUPIData.BankName, ResultRes.Response, FinUPIData.msgOK);
                        await Navigation.PopAsync();
                        return;
                    }
                    else
                    {
                        await DisplayAlert(FinUPIData.BankName, ResultRes.ResponseMessage, FinUPIData.msgOK);
                        await Navigation.PopAsync();
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // The request or the parsing failed after ShowLoading, so the spinner is
                    // closed before the alert.
                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.TRYAGAIN, FinUPIData.msgOK);
                    return;
                }

            }
            catch (Exception ex)
            {
                // Reached by date-parse failures (including null dates when the scan was not
                // "Regular") and missing keys, before any loading dialog was shown.
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.TRYAGAIN, FinUPIData.msgOK);
                return;
            }
        }

        /// <summary>
        /// Runs every time the page appears, so the scan is parsed again and the UMN lookup repeats
        /// each time.
        /// </summary>
        protected async override void OnAppearing()
        {
            try
            {
                // Awaited first so the payeevm data load finishes before the scan is processed.
                await payeevm.GetAllDetails();

                sacndataDict = await Xamarin.Forms.DependencyService.Get<IPlatFormHelper>().getScannerData(scandata);

                // Only "Regular" scans fill the labels, dates and payee address; other types skip
                // to the UMN lookup with those fields unset.
                if (sacndataDict["QrType"] == "Regular")
                {
                    virtid = string.IsNullOrEmpty(sacndataDict["setPa"]) ? "" : sacndataDict["setPa"];

                    // Inserting at 2 and then at 5 turns "01022024" into "01/022024" and then
                    // "01/02/2024".
                    FromDate = sacndataDict["QrValidityStart"].Insert(2, "/");
                    FromDate = FromDate.Insert(5, "/");

                    ToDate = sacndataDict["QrValidatityEnd"].Insert(2, "/");
                    ToDate = ToDate.Insert(5, "/");


                    startDateValue.Text = FromDate;
                    endDateValue.Text = ToDate;

                    umnValue.Text = sacndataDict["setUmn"];
                    // A blank note falls back to the default remark.
                    remarksValue.Text = string.IsNullOrEmpty(sacndataDict["setTn"]) ? "UPI Mandate" : sacndataDict["setTn"];

                    // setTid is optional, so it is checked with ContainsKey before it is indexed.
                    transIDValue.Text = sacndataDict.ContainsKey("setTid") ? sacndataDict["setTid"] : "";
                    MainName.Text = "₹" + sacndataDict["setAm"];

                    if (sacndataDict.ContainsKey("setTid"))
                    {
                        // An empty setTid is replaced by a generated UUID.
                        FinUPIData.transactionId = string.IsNullOrEmpty(sacndataDict["setTid"]) ? MainUtility.GenerateUUID() : sacndataDict["setTid"];
                    }
                    // IDs longer than 35 characters trigger an alert and a pop to the root page;
                    // the method does not return here, so the UMN lookup below still runs.
                    if (sacndataDict.ContainsKey("setTid") && (sacndataDict["setTid"].Length > 35))
                    {
                        await DisplayAlert(FinUPIData.BankName, "Transaction ID should not be greater than 35", FinUPIData.msgOK);
                        await Navigation.PopToRootAsync();
                    }
                }

                // The UMN is looked up for every scan type, and a missing setUmn key ends in the
                // catch block.
                UpiMandateHistoryResponse obj = JsonConvert.DeserializeObject<UpiMandateHistoryResponse>(await service.GetUpiAccountDetailsByUmn(sacndataDict["setUmn"]));

                // Contains accepts any response code that includes "000"; an empty Response list
                // would throw on index 0 and land in the catch block.
                if (obj.ResponseCode.Contains("000"))
                {
                    PayeeAccountNumber = obj.Response[0].PayeeAccountNumber;
                    PayerAccountNumber = obj.Response[0].PayerAccountNumber;
                }

            }
            catch (Exception ex)
            {
                // On failure only an alert is shown; the page stays open with whatever fields were
                // already set.
                await DisplayAlert(FinUPIData.BankName, "Unable to load mandate details. Please try again.", FinUPIData.msgOK);
            }
        }

        /// <summary>
        /// Opens a fixed web address with the device's default handler.
        /// </summary>
        public async void OnURLClick(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://www.examplebank.example/"));
        }
    }
}
