/*
 * Builds and sends a UPI collect request that asks a saved favourite beneficiary to pay into one
 * of the user's own accounts. The constructor prefills the favourite's virtual address and name
 * and wires two pickers. Their selection handlers store the chosen expiry value and the chosen
 * credit account in fields. NxtBtn_Clicked checks the session and connectivity, validates each
 * input in turn, and asks the user to confirm. It then assembles a UpiMainRequest from those
 * fields and FinUPIData, sends it through DataServices, shows the server's reply and returns to
 * the root page.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Model;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using Xamarin.Forms;

namespace PrineRo.Views.SendMoney
{
    public partial class FvaBenefCollectMoney : ContentPage
    {
        DataServices service;
        DBAccountDetails _dbViewModel;
        /// <summary>
        /// The favourite passed to the constructor; its address and name are only used to prefill
        /// the entries, so later edits by the user win.
        /// </summary>
        UpiFavoriteBeneficiaryDetails favDetails;
        /// <summary>
        /// Supplies the expiry choices shown in accReq and maps a chosen label back to its numeric
        /// expiry.
        /// </summary>
        ExpDateTimeVieModel _expViewModel ;
        FavbenefAddrViewModel _fav;
        /// <summary>
        /// Starts as an empty instance and is replaced each time an account is picked in
        /// accToCredit; both payer and payee account details are later copied from it.
        /// </summary>
        UpiRegisteredAccounts _accdetails;
        /// <summary>
        /// Set only by AccReq_FinSelectionIndexChanged and read when the request's
        /// CollectExpiryAfter is filled.
        /// </summary>
        string expirytime;
        PyaInfoData _payinfo;
        string newVirtualid ;
        /// <summary>
        /// Prefills the virtual address and payer name from the favourite, fills the expiry picker
        /// and subscribes the button and both picker handlers.
        /// </summary>
        public FvaBenefCollectMoney(UpiFavoriteBeneficiaryDetails favdata)
        {
            favDetails = favdata;
            InitializeComponent();
            service = new DataServices(new RestClient());

            _dbViewModel = new DBAccountDetails();
            _expViewModel = new ExpDateTimeVieModel();
            _fav = new FavbenefAddrViewModel();
            _accdetails = new UpiRegisteredAccounts();

            accReq.FinItemSource = _expViewModel.ExpiryTimeArray;
            requestButton.Clicked += NxtBtn_Clicked;
            virtualAdd.FinEntryText = favDetails.FavoriteVirtualAddress;
            payerNameEntry.FinEntryText = favDetails.Name;

            accReq.FinSelectionIndexChanged += AccReq_FinSelectionIndexChanged;
            accToCredit.FinSelectionIndexChanged += AccToCredit_FinSelectionIndexChanged;
        }

        private void AccToCredit_FinSelectionIndexChanged(object sender, EventArgs e)
        {
            // Looks up the full account record for the masked account text shown in the picker, so
            // the request can carry the account number, type, IFSC and virtual id.
            _accdetails = _dbViewModel.getAccountCredAllowed(accToCredit.FinSelectedItem);
        }

        private void AccReq_FinSelectionIndexChanged(object sender, EventArgs e)
        {
            // Turns the selected expiry label into its numeric form; only ExpiryOnNumber is kept,
            // and it is what the request sends.
            var _expObj = _expViewModel.getExpiryTime(accReq.FinSelectedItem);
            expirytime = _expObj.ExpiryOnNumber;
        }


        protected override void OnAppearing()
        {
           // Reassigned on every appearance, so the account list is rebuilt whenever the user
           // navigates back to this page.
           accToCredit.FinItemSource = _dbViewModel._maskedAccNumbersource;

            // Preselects the third expiry option, so a default expiry is in place without the user
            // touching the picker.
            accReq.FinSelectedIndex = 2;
        } 
        async void NxtBtn_Clicked(object sender, EventArgs e)
        {
            // When the session check fails, the whole navigation stack is replaced by a fresh
            // login page and nothing is sent.
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                Xamarin.Forms.Application.Current.MainPage = new Xamarin.Forms.NavigationPage(new NewLogin());
                return;
            }
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                // Captured before validation and used later as the payer address, i.e. the party
                // being asked to pay.
                string _virtualid = virtualAdd.FinEntryText;

                if (string.IsNullOrEmpty(virtualAdd.FinEntryText))
                {
                    virtualAdd.FinIsValid = false;
                    virtualAdd.FinIsValid = true;
                    virtualAdd.FinErrorText = "Please enter your virtual id";
                    return;
                }
                if (string.IsNullOrEmpty(reqAmnt.FinEntryText))
                {
                    reqAmnt.FinIsValid = false;
                    reqAmnt.FinIsValid = true;
                    reqAmnt.FinErrorText = "Please Enter amount";
                    return;
                }

                // Rejects an amount that is only the currency prefix or starts with a bare decimal
                // point, e.g. "₹.5" or "₹ .5".
                if (reqAmnt.FinEntryText.StartsWith("₹.") || reqAmnt.FinEntryText.StartsWith("₹ .") || reqAmnt.FinEntryText.EndsWith("₹ "))
                {
                    reqAmnt.FinIsValid = false;
                    reqAmnt.FinIsValid = true;
                    reqAmnt.FinErrorText = "Please Enter a valid amount";
                    return;
                }

                // Rejects any amount whose formatted text begins with "0".
                if (MainUtility.FormatAmount(reqAmnt.FinEntryText).StartsWith("0"))
                {
                    reqAmnt.FinIsValid = false;
                    reqAmnt.FinIsValid = true;
                    reqAmnt.FinErrorText = "Please Enter Amount Greater Than ₹ 0";
                    return;
                }

                if (MainUtility.FormatAmount(reqAmnt.FinEntryText).StartsWith("0.0"))
                {
                    reqAmnt.FinIsValid = false;
                    reqAmnt.FinIsValid = true;
                    reqAmnt.FinErrorText = "Please Enter Amount Greater Than ₹ 0";
                    return;
                }

                // Requires the "₹ " prefix, at most six digits and at most two decimals: "₹
                // 500.25" passes, "₹ 1234567" and "₹ 5.123" fail.
                var regexItem2 = new Regex("^(₹ )(\\d{0,6}|(\\d))(\\.\\d{0,2})?$");

                if (!regexItem2.IsMatch(reqAmnt.FinEntryText))
                {
                    reqAmnt.FinIsValid = false;
                    reqAmnt.FinIsValid = true;
                    reqAmnt.FinErrorText = "Please Enter valid amount";
                    return;
                }

                // Narrows to at most five digits or exactly 100000, again with up to two decimals:
                // "₹ 123456" fails here, but "₹ 100000.50" still passes.
                var regexItem5 = new Regex("^(₹ )(\\d{0,5}|100000)(\\.\\d{0,2})?$");
                if (!regexItem5.IsMatch(reqAmnt.FinEntryText))
                {
                    reqAmnt.FinIsValid = false;
                    reqAmnt.FinIsValid = true;
                    reqAmnt.FinErrorText = "Please enter an amount less than Rs. 1 Lakh";
                    return;
                }

                // Catches what the pattern lets through above the limit: "₹ 100000.50" formats to
                // 100000.50, which is greater than 100000 and is rejected.
                if (Convert.ToDouble(MainUtility.FormatAmount(reqAmnt.FinEntryText)) > Convert.ToDouble("100000"))
                {
                    reqAmnt.FinIsValid = false;
                    reqAmnt.FinIsValid = true;
                    reqAmnt.FinErrorText = "Enter amount upto 1 Lac";
                    return;
                }
                // Only checks that some account text is selected; the account record itself comes
                // from the picker handler.
                if
               (string.IsNullOrEmpty(accToCredit.FinSelectedItem))
                {
                    accToCredit.FinIsValid = false;
                    accToCredit.FinIsValid = true;
                    accToCredit.FinErrorText = "Please select the account number";
                    return;
                }

                if
              (string.IsNullOrEmpty(accReq.FinSelectedItem))
                {
                    accReq.FinIsValid = false;
                    accReq.FinIsValid = true;
                    accReq.FinErrorText = "Please select request time out time";
                    return;
                }

                PyaInfoData _payinfo = new PyaInfoData();

                // An empty note is replaced by a default and written back into the entry, so the
                // confirmation text and the request Note both carry it.
                if (string.IsNullOrEmpty(reqNote.FinEntryText))
                {
                    reqNote.FinEntryText = "UPI Payment ";
                    _payinfo.txnNote = reqNote.FinEntryText;
                }

                var amount = MainUtility.FormatAmount(reqAmnt.FinEntryText);
                var remarks = reqNote.FinEntryText;
                // This local shadows the field; the request below reads this.expirytime, the
                // numeric value, not this label.
                var expirytime = accReq.FinSelectedItem;

                // Lets the user review the address, formatted amount, remark and account before
                // anything is sent; the result decides between sending and leaving the page.
                bool answer = await DisplayAlert("Confirm Details", "Virtual Address: " + virtualAdd.FinEntryText
                    + System.Environment.NewLine + "Amount : " + amount
                    + System.Environment.NewLine + "Remark : " + reqNote.FinEntryText
                    + System.Environment.NewLine + "Account No : " + accToCredit.FinSelectedItem + System.Environment.NewLine + "Do you want to proceed?", "Confirm", "Cancel");
                if (answer)
                {
                    UpiMainRequest _ObjectPayRequest = new UpiMainRequest();
                    UpiPayerAccountDetails _ObjectPayerAccountDetails = new UpiPayerAccountDetails();
                    UpiPayeeAccountDetails _objectPayeeAccountDetails = new UpiPayeeAccountDetails();
                    UpiPayerDetails _ObjectPayerDetails = new UpiPayerDetails();
                    UpiDeviceDetails _ObjectDeviceDetails = new UpiDeviceDetails();
                    List<UpiPayeeDetails> _ObjectPayeeDetails = new List<UpiPayeeDetails>();
                    UpiPaymentTxn _ObjectPayTxn = new UpiPaymentTxn();

                    try
                    {
                        _ObjectDeviceDetails.APP = FinUPIData.applicationid;
                        _ObjectDeviceDetails.CAPABILITY = FinUPIData.CAPABILITY;
                        _ObjectDeviceDetails.MOBILE = FinUPIData.mobileNo;
                        _ObjectDeviceDetails.IP = FinUPIData.ip;
                        _ObjectDeviceDetails.LOCATION = FinUPIData.location;
                        _ObjectDeviceDetails.OS = FinUPIData.appOs;
                        _ObjectDeviceDetails.TYPE = FinUPIData.deviceType;
                        _ObjectDeviceDetails.GEOCODE = FinUPIData.geoCode;
                        _ObjectDeviceDetails.ID = FinUPIData.deviceId;

                        // The payer is the entered virtual address, because a collect request asks
                        // that party to pay.
                        _ObjectPayerDetails.Address = _virtualid;
                        _ObjectPayerDetails.SequenceNumber = FinUPIData.payerSeqNum;
                        _ObjectPayerDetails.Type = FinUPIData.PERSON;
                        _ObjectPayerDetails.Code = FinUPIData.payerCode;
                        _ObjectPayerDetails.Name = payerNameEntry.FinEntryText;

                        _ObjectPayerAccountDetails.AccountNumber = _accdetails.AccountNumber;
                        _ObjectPayerAccountDetails.AccountType = _accdetails.AccountType;
                        _ObjectPayerAccountDetails.AddressType = UpiAddressType.ACCOUNT;
                        _ObjectPayerAccountDetails.Ifsc = _accdetails.Ifsc;

                        // Payee account details mirror the payer account details; both come from
                        // the selected account in _accdetails.
                        _objectPayeeAccountDetails.AccountNumber = _accdetails.AccountNumber;
                        _objectPayeeAccountDetails.AccountType = _accdetails.AccountType;
                        _objectPayeeAccountDetails.AddressType = UpiAddressType.ACCOUNT;
                        _objectPayeeAccountDetails.Ifsc = _accdetails.Ifsc;

                        // One payee entry: the user's own selected account, addressed by its
                        // virtual id and carrying the same device details as the payer.
                        _ObjectPayeeDetails.Add(new UpiPayeeDetails()
                        {
                            Address = _accdetails.VirtualId,
                            Type = FinUPIData.PERSON,
                            SequenceNumber = FinUPIData.payerSeqNum,
                            Code = FinUPIData.payerCode,
                            Amount = MainUtility.FormatAmount(reqAmnt.FinEntryText),
                            Name = FinUPIData.payermame,
                            PayeeAccountDetails = _objectPayeeAccountDetails,
                            PayeeDeviceDetails = _ObjectDeviceDetails
                        });

                        _ObjectPayTxn.initiationMode = "00";
                        _ObjectPayTxn.purpose = "00";

                        // Amount and MinAmount are both set to the same formatted amount.
                        _ObjectPayRequest.Amount = MainUtility.FormatAmount(reqAmnt.FinEntryText);
                        _ObjectPayRequest.TransactionId = FinUPIData.transactionId;
                        _ObjectPayRequest.Note = reqNote.FinEntryText;
                        // Marks the request as a collect, with CollectExpiryAfter taken from the
                        // expiry picker's numeric value.
                        _ObjectPayRequest.TransactionType = "COLLECT";
                        _ObjectPayRequest.CollectExpiryAfter = this.expirytime;
                        _ObjectPayRequest.MinAmount = MainUtility.FormatAmount(reqAmnt.FinEntryText);
                        _ObjectPayRequest.PayerDetails = _ObjectPayerDetails;
                        _ObjectPayRequest.PayerDeviceDetails = _ObjectDeviceDetails;
                        _ObjectPayRequest.PayerAccountDetails = _ObjectPayerAccountDetails;
                        _ObjectPayRequest.PayeeDetails = _ObjectPayeeDetails;
                        _ObjectPayRequest.PaymentTxn = _ObjectPayTxn;
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        await Task.Delay(1000); 
                        Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Request in progress....");
                        // Sends the request; the loading dialog is shown first and hidden as soon
                        // as the raw reply returns, before it is parsed.
                        var masterRes = await service.RequestUpiCollect(_ObjectPayRequest);
                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                        // Parses the raw reply text into UpiMainResponse, whose ResponseCode and
                        // Response fields decide and fill the message shown next.
                        var response = Newtonsoft.Json.JsonConvert.DeserializeObject<UpiMainResponse>(masterRes);
                        //collect money
                        if (response.ResponseCode.Equals("000"))
                        {
                            await DisplayAlert(FinUPIData.BankName, response.Response, FinUPIData.msgOK);
                            await Navigation.PopToRootAsync();
                        }
                        else
                        {
                            await DisplayAlert(FinUPIData.BankName, response.Response, FinUPIData.msgOK);
                            await Navigation.PopToRootAsync();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure in sending, parsing or reading the reply lands here; the
                        // loader is hidden and the user stays on this page to retry.
                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                        await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                    }
                }
                else
                {
                    // Choosing Cancel in the confirmation leaves the page entirely rather than
                    // returning to the filled-in form.
                    await Navigation.PopToRootAsync();
                }
            }
            else
            {
                // Offline: only the network error is shown and the inputs are left as they are.
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);

            }
        }
    }

}
