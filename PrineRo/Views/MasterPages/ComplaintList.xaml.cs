/*
 * Lets a user raise a complaint about one transaction passed in from the history list. OnAppearing
 * fills the form from that record and decides which reasons the picker offers. The submit button
 * checks the session and the network, validates the fields in a fixed order, asks for
 * confirmation, then makes two server calls in sequence. The first call sends a flat
 * UpiTransactionHistory built from the form. Only when its JSON reply carries response code "000"
 * is a nested ComplaintRequest built and sent as the second call. A separate toggle shows or hides
 * a tracker whose text depends on the static TransactionViewModel.Status rather than on the passed
 * record.
 */
using Acr.UserDialogs;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Model.PublicService.Response;
using PrineRo.ViewModel;
using Newtonsoft.Json;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.MasterPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ComplaintList : ContentPage
    {
        /// <summary>
        /// The record the complaint is about. OnAppearing copies its values into the form, and
        /// submission reads its ResponseCode, ReferenceId and TransactionDate.
        /// </summary>
        private UpiTransactionHistory histroyitem;
        readonly DataServices service;
        /// <summary>
        /// Reasons offered in the picker when the party types don't force a fixed reason. The
        /// submit handler maps each string to its own adjustment code by exact comparison, so any
        /// change in wording here must also be made in those comparisons.
        /// </summary>
        private string[] reasons = { "Goods & services not provided/received", "Credit not processed for cancelled or returned goods & services", "Account debited but transaction confirmation not received at merchant location","Duplicate / Multiple Transaction" };
        /// <summary>
        /// Preset reason for person-to-person payments. It differs from reasonP2M only by the
        /// missing trailing period, and the submit handler uses that period to choose between
        /// "U005" and "U009".
        /// </summary>
        private string reasonsP2P = "Amount was debited, but was not credited into the payee’s account";
        /// <summary>
        /// Preset reason for a failed payment from a person to an entity. Its trailing period is
        /// what maps it to "U009" rather than "U005".
        /// </summary>
        private string reasonP2M = "Amount was debited, but was not credited into the payee’s account.";
        /// <summary>
        /// Counts presses of the status toggle. An even value means the next press shows the
        /// tracker, and an odd value means it hides it.
        /// </summary>
        public int check;
        public string statuscheck;
        /// <summary>
        /// Stores the record and wires up both buttons. The form fields are filled later in
        /// OnAppearing, not here.
        /// </summary>
        public ComplaintList(UpiTransactionHistory histroyitem)
        {
            this.histroyitem = histroyitem;
            InitializeComponent();
            chngPass.Clicked += ChngPass_Clicked;            
            goToHomePage.Clicked += GoToHomePage_Clicked;

            _transViewModel = new TransactionViewModel();
            // This single service instance serves both the first and the second complaint call.
            service = new DataServices(new RestClient());

        }
        TransactionViewModel _transViewModel;
        private async void ChngPass_Clicked(object sender, EventArgs e)
        {
            // When sessionTimeOut returns false, the page stack is replaced by a login page and
            // nothing is validated or sent.
            if(TSession.sessionTimeOut(FinUPIData.setOlderDate) == false)
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
            }
            else
            {
                // Offline presses skip validation entirely and fall through to the network error
                // alert at the end.
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    // The checks form one else-if chain, so each press marks at most one field:
                    // the first failing one, in the order name, virtual id, mobile, transaction
                    // id, reference, amount, message, reason.
                    if (string.IsNullOrEmpty(complainName.FinEntryText))
                    {
                        complainName.FinIsValid = true;
                        complainName.FinErrorText = "Please enter your name";
                    }
                    else if (Regex.IsMatch(complainName.FinEntryText, @"^[0-9]*$"))
                    {
                        // The pattern ^[0-9]*$ would also match an empty string, but empty names
                        // were already caught above. So this branch rejects names made only of
                        // digits, such as "12345".
                        complainName.FinIsValid = false;
                        complainName.FinIsValid = true;
                        complainName.FinErrorText = "Please enter valid name";
                    }
                    else if (string.IsNullOrEmpty(virtualID.FinEntryText))
                    {
                        virtualID.FinIsValid = true;
                        virtualID.FinErrorText = "Please enter your virtual id";
                    }
                    else if (virtualID.IsValid.Equals(false))
                    {
                        // This branch depends on the control's own IsValid flag and only sets the
                        // error text.
                        virtualID.FinErrorText = "Please enter valid virtual id";
                    }
                    else if (string.IsNullOrEmpty(complainMobNo.FinEntryText))
                    {
                        complainMobNo.FinIsValid = true;
                        complainMobNo.FinErrorText = "Please enter your mobile number";
                    }
                    else if (string.IsNullOrEmpty(complainTranID.FinEntryText))
                    {
                        complainTranID.FinIsValid = true;
                        complainTranID.FinErrorText = "Please enter your transaction id";
                    }
                    else if (string.IsNullOrEmpty(complainRef.FinEntryText))
                    {
                        complainRef.FinIsValid = true;
                        complainRef.FinErrorText = "Please enter customer reference number";
                    }
                    else if (!Regex.IsMatch(complainRef.FinEntryText, @"^[0-9]{12}$"))
                    {
                        // The reference must be exactly twelve digits. "123456789012" passes;
                        // eleven digits, or any letter or space, fails.
                        complainRef.FinIsValid = false;
                        complainRef.FinIsValid = true;
                        complainRef.FinErrorText = "Please enter valid reference number";
                    }
                    else if (string.IsNullOrEmpty(complainAmnt.FinEntryText))
                    {
                        complainAmnt.FinIsValid = true;
                        complainAmnt.FinErrorText = "Please enter amount";
                    }
                    else if (!Regex.IsMatch(complainAmnt.FinEntryText, @"^(\d{0,13}|(\d))(\.\d{0,2})?$"))
                    {
                        // Accepts up to thirteen integer digits with an optional dot and up to two
                        // decimals. "250.50", "1." and ".5" pass. "250.505" and any fourteen-digit
                        // number fail.
                        complainAmnt.FinIsValid = false;
                        complainAmnt.FinIsValid = true;
                        complainAmnt.FinErrorText = "Please enter valid amount";
                    }
                    else if (string.IsNullOrEmpty(complainMsg.FinEntryText))
                    {
                        complainMsg.FinIsValid = true;
                        complainMsg.FinErrorText = "Please enter some message";
                    }
                    else if (complainMsg.FinEntryText.StartsWith(" "))
                    {
                        // Only the first character is checked, so a message starting with a space
                        // counts as empty, while one that merely ends with a space passes.
                        complainMsg.FinIsValid = true;
                        complainMsg.FinErrorText = "Please enter some message";
                    }
                    else if (string.IsNullOrEmpty(reason.FinSelectedItem))
                    {
                        // When OnAppearing has preset a hidden reason, this check passes without
                        // the user choosing anything.
                        reason.FinIsValid = false;
                        reason.FinIsValid = true;
                        reason.FinErrorText = "Please select a reason";
                    }
                    else
                    {
                        // Tapping No leaves the form as it is and sends nothing.
                        bool answer = await DisplayAlert("Confirmation Screen", "Do you want to register complaint with us?", "Yes", "No");
                        if (answer)
                        {
                            // MobileNumber is taken from the session value, not from the
                            // complainMobNo field, so edits to that field are not sent.
                            var compvalue = new UpiTransactionHistory()
                            {
                                VirtualId = virtualID.FinEntryText,
                                MobileNumber = FinUPIData.mobileNo,
                                Name = complainName.FinEntryText,
                                TransactionId = complainTranID.FinEntryText,
                                CustomerRefNo = complainRef.FinEntryText,
                                Amount = complainAmnt.FinEntryText,
                                Reason = reason.FinSelectedItem
                            };
                            // A fresh UUID is stored in the shared FinUPIData.transactionID. The
                            // second request later reuses it as both id and refId.
                            FinUPIData.transactionID = MainUtility.GenerateUUID();
                            // Maps the record's status words to codes. Any other status is passed
                            // through unchanged, so "PENDING" is sent as "PENDING".
                            if(histroyitem.ResponseCode == "SUCCESS")
                            {
                                compvalue.ResponseCode = "U010";
                            }
                            else if (histroyitem.ResponseCode == "FAILURE")
                            {
                                compvalue.ResponseCode = "U005";
                            }
                            else
                            {
                                compvalue.ResponseCode = histroyitem.ResponseCode;
                            }
                            compvalue.Remark = complainMsg.FinEntryText;

                            UserDialogs.Instance.ShowLoading("Loading in progress....");
                            // ss stays null when the call or the deserialization throws, because
                            // the catch block only swallows the exception. The null check below
                            // then shows the generic error.
                            UpiListKeysResponse ss = null;
                            try
                            {
                                var response = await service.Reqcomplaint(compvalue);
                                ss = JsonConvert.DeserializeObject<UpiListKeysResponse>(response);
                            }
                            catch (Exception ex)
                            {
                                ex.ToString();
                            }
                            // This runs after the try/catch, so the loader closes whether or not
                            // the first call succeeded.
                            UserDialogs.Instance.HideLoading();

                            // A missing reply or a reply without a code shows a generic alert and
                            // leaves the page open for another try.
                            if (ss == null || ss.ResponseCode == null)
                            {
                                await DisplayAlert($"{FinUPIData.BankName}", "Somethine went wrong!!", $"{FinUPIData.msgOK}");
                            }
                            else if (ss.ResponseCode.Equals("000"))
                            {
                               // Every step of the second stage shares this try. Its catch hides
                               // the loader, shows an alert and pops back to the navigation root.
                               try
                                {
                                    UserDialogs.Instance.ShowLoading("Complaint Raised...");
                                    // The two-second pause keeps "Complaint Raised..." on screen
                                    // before the next loader message replaces it.
                                    await Task.Delay(2000);

                                    // The outer ids are blank and MessageId is fixed. The original
                                    // transaction is identified through the org fields of Txn
                                    // built below.
                                    UpiTransactionHistory.ComplaintRequest value = new UpiTransactionHistory.ComplaintRequest();
                                    value.TransactionId = "";
                                    value.ReferenceId = "";
                                    value.MessageId = "12";

                                    UpiTransactionHistory.ComplaintC complaint = new UpiTransactionHistory.ComplaintC();
                                    complaint.reqAdjFlag = "PBRB";
                                    // Maps the selected reason to an adjustment code by exact
                                    // string comparison, and any text not matched falls to "U010".
                                    // For example, the P2M preset with its trailing period yields
                                    // "U009", and the P2P preset without it yields "U005".
                                    if (reason.FinSelectedItem == "Goods & services not provided/received")
                                    {
                                        complaint.reqAdjCode = "U008";
                                    }
                                    else if (reason.FinSelectedItem == "Credit not processed for cancelled or returned goods & services")
                                    {
                                        complaint.reqAdjCode = "U021";
                                    }
                                    else if (reason.FinSelectedItem == "Account debited but transaction confirmation not received at merchant location")
                                    {
                                        complaint.reqAdjCode = "U022";
                                    }
                                    else if (reason.FinSelectedItem == "Duplicate / Multiple Transaction")
                                    {
                                        complaint.reqAdjCode = "U023";
                                    }
                                    else if (reason.FinSelectedItem == "Amount was debited, but was not credited into the payee’s account")
                                    {
                                        complaint.reqAdjCode = "U005";
                                    }
                                    else if (reason.FinSelectedItem == "Amount was debited, but was not credited into the payee’s account.")
                                    {
                                        complaint.reqAdjCode = "U009";
                                    }
                                    else
                                    {
                                        complaint.reqAdjCode = "U010";
                                    }
                                    // The amount is sent as the raw text that passed the amount
                                    // pattern above.
                                    complaint.reqAdjAmount = complainAmnt.FinEntryText;
                                    complaint.orgSettRespCode = "RB";
                                    complaint.currCycle = "N";

                                    UpiTransactionHistory.Txn txn = new UpiTransactionHistory.Txn();
                                    txn.id = FinUPIData.transactionID;
                                    txn.refId = FinUPIData.transactionID;
                                    txn.note = complainMsg.FinEntryText;
                                    txn.refCategory = "00";
                                    txn.initiationMode = "U1";
                                    txn.purpose = "00";
                                    txn.type = "COMPLAINT";
                                    txn.subType = "10";
                                    // orgTxnId comes from the possibly edited form field, while
                                    // orgRrn and orgTxnDate come straight from the history record.
                                    txn.orgTxnId = compvalue.TransactionId;
                                    txn.orgRrn = histroyitem.ReferenceId;
                                    txn.orgTxnDate = histroyitem.TransactionDate;
                                    txn.refUrl = "http://www.alberix.org.in/";

                                    value.Txn = txn;
                                    value.Complaint = complaint;

                                    UserDialogs.Instance.ShowLoading("Complaint Resolution in progress...");
                                    // This reply is deserialized and read without a null check. A
                                    // missing body or code therefore throws into the catch below
                                    // instead of reaching the else branch.
                                    var complaintResponse = await service.ReqcomplaintALBERIX(value);
                                    UpiListKeysResponse s = JsonConvert.DeserializeObject<UpiListKeysResponse>(complaintResponse);

                                    // On "000" the page switches to its finished state: the
                                    // complaint image and home button are shown, and the submit
                                    // button and transaction texts are hidden.
                                    if (s.ResponseCode.Equals("000"))
                                    {
                                        UserDialogs.Instance.ShowLoading("Complaint Resolved");
                                        await Task.Delay(2000);
                                        UserDialogs.Instance.HideLoading();
                                        complaintStatusimg.IsVisible = true;
                                        transactionStatus.IsVisible = false;
                                        transactionDetail.IsVisible = false;
                                        goToHomePage.IsVisible = true;
                                        chngPass.IsVisible = false;

                                        // Only the four picker reasons get a closing message. The
                                        // P2P and P2M presets finish with no alert.
                                        if (reason.FinSelectedItem == "Goods & services not provided/received")
                                        {
                                            await DisplayAlert($"{FinUPIData.BankName}", "Merchant has confirmed delivery of goods / services ref:(remark).For further concerns, please contact your bank", $"{FinUPIData.msgOK}");
                                        }
                                        else if (reason.FinSelectedItem == "Credit not processed for cancelled or returned goods & services")
                                        {
                                            await DisplayAlert($"{FinUPIData.BankName}", "Merchant has refunded the amount for this transaction.Money will be credited in your account.If not credited, you may contact your bank/ raise a dispute", $"{FinUPIData.msgOK}");
                                        }
                                        else if (reason.FinSelectedItem == "Account debited but transaction confirmation not received at merchant location")
                                        {
                                            await DisplayAlert($"{FinUPIData.BankName}", "Merchant has reversed the amount for this transaction.Money will be credited in your account.If not credited, you may contact your bank/ raise a dispute", $"{FinUPIData.msgOK}");
                                        }
                                        else if (reason.FinSelectedItem == "Duplicate / Multiple Transaction")
                                        {
                                            await DisplayAlert($"{FinUPIData.BankName}", "Merchant has reversed the amount for this transaction.Money will be credited in your account.If not credited, you may contact your bank/ raise a dispute", $"{FinUPIData.msgOK}");
                                        }
                                    }                                    
                                    else
                                    {
                                        // The loader must close before the server's Response text
                                        // is shown. After that, the home page replaces the main
                                        // page without a NavigationPage wrapper.
                                        UserDialogs.Instance.HideLoading();
                                        await DisplayAlert($"{FinUPIData.BankName}", s.Response, $"{FinUPIData.msgOK}");
                                        App.current.MainPage = new Views.MasterViews.MasterMainPage();
                                    }
                                    // Runs after both branches, closing any loader still open.
                                    UserDialogs.Instance.HideLoading();
                                }
                                catch (Exception ex)
                                {
                                    UserDialogs.Instance.HideLoading();
                                    await DisplayAlert($"{FinUPIData.BankName}", "Somethine went wrong!!", $"{FinUPIData.msgOK}");
                                    await Navigation.PopToRootAsync();
                                    ex.ToString();
                                }
                            }
                            else
                            {
                                // When the first call is rejected, the server's own Response text
                                // is shown. The home page then becomes the main page, wrapped in a
                                // NavigationPage.
                                await DisplayAlert($"{FinUPIData.BankName}", ss.Response, $"{FinUPIData.msgOK}");
                                App.current.MainPage = new NavigationPage(new Views.MasterViews.MasterMainPage());
                            }
                        }
                    }
                }
                else
                {
                    await DisplayAlert($"{FinUPIData.BankName}", $"{FINUPIMSG.NETWORK_ERROR}", $"{FinUPIData.TryAgain}");
                }
            }
        }

        /// <summary>
        /// This runs each time the page appears, so these fields are reset to the record's values
        /// and earlier edits are overwritten.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            complainMobNo.FinEntryText = FinUPIData.mobileNo;
            complainName.FinEntryText = histroyitem.PayerName;
            virtualID.FinEntryText = histroyitem.PayerAddress;
            complainTranID.FinEntryText = histroyitem.TransactionId;
            complainAmnt.FinEntryText = histroyitem.Amount;
            complainRef.FinEntryText = histroyitem.ReferenceId;
            // The tracker image follows the static TransactionViewModel.Status, not the record
            // passed to this page.
            if (TransactionViewModel.Status == "DEEMED" || TransactionViewModel.Status == "PENDING")
            {
                TransactionTracker.Source = "PendingTransactionStatusThird.png";
            }
            else if (TransactionViewModel.Status == "FAILURE")
            {
                TransactionTracker.Source = "PendingTransactionStatus.png";
            }
            else
            {
                TransactionTracker.Source = "SuccessfulTransactionStatus.png";
            }

            // The two if/else blocks run one after the other. Traced for entity payee, person
            // payer and "FAILURE": the first block hides the picker and presets reasonP2M, then
            // the second block's else also assigns the list, but the picker stays hidden. For
            // person to person with "SUCCESS", the first block's else shows the list and the
            // second block changes nothing.
            if (histroyitem.PayeeType == "ENTITY" && histroyitem.PayerType == "PERSON")
            {
                if (histroyitem.ResponseCode == "FAILURE")
                {
                    reason.IsVisible = false;
                    reason.FinSelectedItem = reasonP2M;
                }
            }
            else
            {
                reason.FinItemSource = reasons;
            }
            // For person to person with "FAILURE", "DEEMED" or "PENDING", the picker is hidden and
            // reasonsP2P is preset. Mixed party types reach the else and get the full list.
            if (histroyitem.PayeeType == "PERSON" && histroyitem.PayerType == "PERSON")
            {
                if (histroyitem.ResponseCode == "FAILURE" || histroyitem.ResponseCode == "DEEMED" || histroyitem.ResponseCode == "PENDING")
                {
                    reason.IsVisible = false;
                    reason.FinSelectedItem = reasonsP2P;
                }
            }
            else
            {
                reason.FinItemSource = reasons;
            }
        }

        /// <summary>
        /// The first press (check 0) shows the tracker and refreshes its texts from the static
        /// status; the second press (check 1) hides it; the pattern repeats. The status texts are
        /// rewritten each time the tracker is shown.
        /// </summary>
        private async void Check_Status_Clicked(object sender, EventArgs e)
        {
            if (check % 2 == 0)
            {
                complaintTracker.IsVisible = true;
                if (TransactionViewModel.Status == "DEEMED" || TransactionViewModel.Status == "PENDING")
                {
                    transactionStatus.Text = "Transaction Pending";
                    transactionDetail.Text = "Your transaction status is pending.Money will get credited in receiver‘s A/C within a day.If not credited, you may contact your Bank / raise a complaint";
                }
                else if (TransactionViewModel.Status == "FAILURE")
                {
                    transactionStatus.Text = "Transaction Failed";
                    transactionDetail.Text = "This transaction has failed. If any amount is deducted, it will be reversed in your a/ c within a day.If not reversed, you may contact your Bank / raise a complaint";
                }
                else
                {
                    transactionStatus.Text = "Transaction Successful";
                    transactionDetail.Text = "Your transaction status is successful.In case of any issue, you may contact your bank / raise a complaint.";
                }
                check++;
            }
            else
            {
                complaintTracker.IsVisible = false;
                check++;
            }
        }
        /// <summary>
        /// Replaces the whole main page with the home page instead of popping, so this page is
        /// dropped.
        /// </summary>
        private async void GoToHomePage_Clicked(object sender, EventArgs e)
        {
            App.current.MainPage = new Views.MasterViews.MasterMainPage();
        }
    }
}
