/*
 * Handles the Send button on the favourite-beneficiary send-money page. The current index picks
 * one of five ways to address the payee: a virtual address, account plus IFSC, mobile plus MMID,
 * Aadhaar plus IIN, or Aadhaar alone. The matching entry fields are checked in order, stopping at
 * the first failure, and a passing mode builds the payee address, fills the shared payinfo object
 * and sets FinUPIData.SENDMONEY_TYPE. After the user confirms a summary, the UPI library is opened
 * with salt data to collect credentials, and those credentials go into a UpiMainRequest posted
 * through service.GetUpiPayment. Response code "000" switches the page to a success panel and
 * plays a sound; any other code shows the server message and returns to the root page.
 */
using Acr.UserDialogs;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Interface;
using PrineRo.Model.RequestModel;
using Newtonsoft.Json;
using Plugin.SimpleAudioPlayer;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.SendMoney
{
    public partial class FavBenSendMoney : ContentPage
    {
      
        /// <summary>
        /// Validates the fields of the mode chosen by index, then, after confirmation, runs the UPI
        /// credential step and posts the payment. As an async void event handler it has no caller
        /// to observe a failure, and exceptions outside the two try blocks below are not caught
        /// here.
        /// </summary>
        private async void SendBtn_Clicked(object sender, EventArgs e)
        {
            // These stay null unless a case reaches its final else branch. They are read later
            // only when isValid is still true, which only that branch allows.
            string payeeAddr = null; string amount = null; string note = null;
            // Starts true. Each failing check clears it, and the default case clears it for any
            // index outside 0 to 4, so the send step runs only after one case reaches its final
            // else.
            bool isValid = true;
            // index picks the address form: 0 virtual address, 1 account with IFSC, 2 mobile with
            // MMID, 3 Aadhaar with IIN, 4 Aadhaar alone. Each case repeats the same amount checks
            // on its own entry controls.
            switch (index)
            {
                case 0:
                    // Only mode 0 checks the debit account up front; the other modes reach the
                    // same check after the switch.
                    if (string.IsNullOrEmpty(AccDebitlist.FinSelectedItem))
                    {
                        // Pattern used by every failing check: FinIsValid is set false and then
                        // true, ending true, and FinErrorText receives the message. isValid is
                        // then cleared, so the else-if chain stops at this first problem.
                        AccDebitlist.FinIsValid = false; AccDebitlist.FinIsValid = true; AccDebitlist.FinErrorText = "Please select Account Number"; isValid = false;
                    }
                    else if (string.IsNullOrEmpty(virtualidEntry.FinEntryText))
                    {
                        virtualidEntry.FinIsValid = false; virtualidEntry.FinIsValid = true; virtualidEntry.FinErrorText = "Please enter virtualId"; isValid = false;
                    }
                    else if (string.IsNullOrEmpty(nameEntry.FinEntryText))
                    {
                        nameEntry.FinIsValid = false; nameEntry.FinIsValid = true; nameEntry.FinErrorText = "Please enter Name"; isValid = false;
                    }
                    else if (string.IsNullOrEmpty(amountEntry.FinEntryText))
                    {
                        amountEntry.FinIsValid = false; amountEntry.FinIsValid = true; amountEntry.FinErrorText = "Please enter Amount"; isValid = false;
                    }
                     else if (amountEntry.FinEntryText.StartsWith("₹.") || amountEntry.FinEntryText.StartsWith("₹ .") || amountEntry.FinEntryText.EndsWith("₹ "))
                    {
                        amountEntry.FinIsValid = false; amountEntry.FinIsValid = true; amountEntry.FinErrorText = "Please Enter a valid amount"; isValid = false;
                    }
                    else if (MainUtility.FormatAmount(amountEntry.FinEntryText).StartsWith("0"))
                    {
                        amountEntry.FinIsValid = false; amountEntry.FinIsValid = true; amountEntry.FinErrorText = "Please Enter Amount Greater Than ₹ 0"; isValid = false;
                    }
                    else if (MainUtility.FormatAmount(amountEntry.FinEntryText).StartsWith("0.0"))
                    {
                        amountEntry.FinIsValid = false; amountEntry.FinIsValid = true; amountEntry.FinErrorText = "Please Enter Amount Greater Than ₹ 0"; isValid = false;
                    }
                    else if (!Regex.IsMatch(amountEntry.FinEntryText, @"^(₹ )(\d{0,6}|(\d))(\.\d{0,2})?$"))
                    {
                        amountEntry.FinIsValid = false; amountEntry.FinIsValid = true; amountEntry.FinErrorText = "Please Enter valid amount"; isValid = false;
                    }
                    else if (!Regex.IsMatch(amountEntry.FinEntryText, @"^(₹ )(\d{0,5}|100000)(\.\d{0,2})?$"))
                    {
                        amountEntry.FinIsValid = false; amountEntry.FinIsValid = true; amountEntry.FinErrorText = "Please enter an amount less than Rs. 1 Lakh"; isValid = false;
                    }
                    else
                    {
                        PyaInfoData noteInfo = new PyaInfoData();

                        // An empty note is replaced with the default "UPI Payment " and written
                        // back into the entry, so note below picks it up. Modes 1 to 4 instead
                        // fail validation when the note is empty.
                        if (string.IsNullOrEmpty(noteEntry.FinEntryText))
                        {
                            noteEntry.FinEntryText = "UPI Payment ";
                            noteInfo.txnNote = noteEntry.FinEntryText;
                        }
                        // The virtual address is used exactly as typed, with no domain suffix
                        // added as in the other modes.
                        payeeAddr = virtualidEntry.FinEntryText;
                        amount = amountEntry.FinEntryText;
                        string name = nameEntry.FinEntryText;
                        note = noteEntry.FinEntryText;
                        isValid = true;
                        // payinfo is page state passed to the UPI library later. Its payeeName
                        // receives the payee address string, and its amount holds the FormatAmount
                        // form also used in the salt and the request.
                        payinfo.payeeName = payeeAddr;
                        payinfo.amount = MainUtility.FormatAmount(amount);
                        payinfo.txnNote = note;
                        // The chosen mode is recorded on FinUPIData, alongside the other shared
                        // UPI values set after confirmation.
                        FinUPIData.SENDMONEY_TYPE = FinUPIData.SENDMONEY_WITH_VIRTUAL;
                    }
                    break;
                case 1:

                    // Mode 1 checks account, IFSC, amount and note, in that order. The amount
                    // checks match mode 0 but run on accIfscamountEntry.
                    if (string.IsNullOrEmpty(benAccountEntry.FinEntryText))
                    {
                        benAccountEntry.FinIsValid = false; benAccountEntry.FinIsValid = true; benAccountEntry.FinErrorText = "Please Enter Beneficiary Account"; isValid = false;
                    }
                    else if (string.IsNullOrEmpty(benIFSCEntry.FinEntryText))
                    {
                        benIFSCEntry.FinIsValid = false; benIFSCEntry.FinIsValid = true; benIFSCEntry.FinErrorText = "Please Enter Beneficiary IFSC"; isValid = false;
                    }
                    else if (string.IsNullOrEmpty(accIfscamountEntry.FinEntryText))
                    {
                        accIfscamountEntry.FinIsValid = false; accIfscamountEntry.FinIsValid = true; accIfscamountEntry.FinErrorText = "Please enter Amount"; isValid = false;
                    }
                    else if (accIfscamountEntry.FinEntryText.StartsWith("₹.") || accIfscamountEntry.FinEntryText.StartsWith("₹ .") || accIfscamountEntry.FinEntryText.EndsWith("₹ "))
                    {
                        accIfscamountEntry.FinIsValid = false; accIfscamountEntry.FinIsValid = true; accIfscamountEntry.FinErrorText = "Please Enter a valid amount"; isValid = false;
                    }
                    else if (MainUtility.FormatAmount(accIfscamountEntry.FinEntryText).StartsWith("0"))
                    {
                        accIfscamountEntry.FinIsValid = false; accIfscamountEntry.FinIsValid = true; accIfscamountEntry.FinErrorText = "Please Enter Amount Greater Than ₹ 0"; isValid = false;
                    }
                    else if (MainUtility.FormatAmount(accIfscamountEntry.FinEntryText).StartsWith("0.0"))
                    {
                        accIfscamountEntry.FinIsValid = false; accIfscamountEntry.FinIsValid = true; accIfscamountEntry.FinErrorText = "Please Enter Amount Greater Than ₹ 0"; isValid = false;
                    }
                    else if(!Regex.IsMatch(accIfscamountEntry.FinEntryText, @"^(₹ )(\d{0,6}|(\d))(\.\d{0,2})?$"))
                    {
                        isValid = false; accIfscamountEntry.FinIsValid = false; accIfscamountEntry.FinIsValid = true; accIfscamountEntry.FinErrorText = "Please Enter valid amount ";
                       
                    }
                    else if (!Regex.IsMatch(accIfscamountEntry.FinEntryText, @"^(₹ )(\d{0,5}|100000)(\.\d{0,2})?$"))
                    {
                        isValid = false;accIfscamountEntry.FinIsValid = false; accIfscamountEntry.FinIsValid = true; accIfscamountEntry.FinErrorText = "Please enter an amount less than Rs. 1 Lakh";
                    }
                    else if (string.IsNullOrEmpty(accIfscNoteEntry.FinEntryText))
                    {
                        accIfscNoteEntry.FinIsValid = false; accIfscNoteEntry.FinIsValid = true; accIfscNoteEntry.FinErrorText = "Please enter Note"; isValid = false;
                    }
                    else
                    {

                        payeeAddr = benAccountEntry.FinEntryText + "@" + benIFSCEntry.FinEntryText + ".ifsc.alberix";
                        amount = accIfscamountEntry.FinEntryText;
                        string name = nameEntry.FinEntryText;
                        note = accIfscNoteEntry.FinEntryText;
                        isValid = true;
                        payinfo.payeeName = payeeAddr;
                        payinfo.amount = MainUtility.FormatAmount(amount);
                        payinfo.txnNote = note;
                        // The IFSC is also kept as its own field on payinfo for the UPI library.
                        payinfo.ifsc = benIFSCEntry.FinEntryText;
                        FinUPIData.SENDMONEY_TYPE = FinUPIData.SENDMONEY_WITH_IFSC;
                    }
                    break;
                case 2:
                    // Mode 2 validates beneficiary mobile number, MMID, amount and note, in that
                    // order.
                    if (string.IsNullOrEmpty(benMobileNoEntry.FinEntryText))
                    {
                        benMobileNoEntry.FinIsValid = false; benMobileNoEntry.FinIsValid = true; benMobileNoEntry.FinErrorText = "Please Enter Beneficiary MobileNo"; isValid = false;
                    }
                    else if (string.IsNullOrEmpty(benMMIDEntry.FinEntryText))
                    {
                        benMMIDEntry.FinIsValid = false; benMMIDEntry.FinIsValid = true; benMMIDEntry.FinErrorText = "Please Enter MMID MobileNo"; isValid = false;
                    }
                    else if (string.IsNullOrEmpty(bymobileamountEntry.FinEntryText))
                    {
                        bymobileamountEntry.FinIsValid = false; bymobileamountEntry.FinIsValid = true; bymobileamountEntry.FinErrorText = "Please Enter Amount"; isValid = false;
                    }
                    else if (bymobileamountEntry.FinEntryText.StartsWith("₹.") || bymobileamountEntry.FinEntryText.StartsWith("₹ .") || bymobileamountEntry.FinEntryText.EndsWith("₹ "))
                    {
                        bymobileamountEntry.FinIsValid = false; bymobileamountEntry.FinIsValid = true; bymobileamountEntry.FinErrorText = "Please Enter a valid amount"; isValid = false;
                    }
                    else if (MainUtility.FormatAmount(bymobileamountEntry.FinEntryText).StartsWith("0"))
                    {
                        bymobileamountEntry.FinIsValid = false; bymobileamountEntry.FinIsValid = true; bymobileamountEntry.FinErrorText = "Please Enter Amount Greater Than ₹ 0"; isValid = false;
                    }
                    else if (MainUtility.FormatAmount(bymobileamountEntry.FinEntryText).StartsWith("0.0"))
                    {
                        bymobileamountEntry.FinIsValid = false; bymobileamountEntry.FinIsValid = true; bymobileamountEntry.FinErrorText = "Please Enter Amount Greater Than ₹ 0"; isValid = false;
                    }
                    else if (!Regex.IsMatch(bymobileamountEntry.FinEntryText, @"^(₹ )(\d{0,6}|(\d))(\.\d{0,2})?$"))
                    {
                        isValid = false; bymobileamountEntry.FinIsValid = false; bymobileamountEntry.FinIsValid = true; bymobileamountEntry.FinErrorText = "Please Enter valid amount ";
                    }

                    else if (!Regex.IsMatch(bymobileamountEntry.FinEntryText, @"^(₹ )(\d{0,5}|100000)(\.\d{0,2})?$"))
                    {
                        isValid = false; bymobileamountEntry.FinIsValid = false; bymobileamountEntry.FinIsValid = true; bymobileamountEntry.FinErrorText = "Please enter an amount less than Rs. 1 Lakh";
                    }
                    else if (string.IsNullOrEmpty(bymobileNoteEntry.FinEntryText))
                    {
                        bymobileNoteEntry.FinIsValid = false; bymobileNoteEntry.FinIsValid = true; bymobileNoteEntry.FinErrorText = "Please enter Note"; isValid = false;
                    }

                    else
                    {

                        payeeAddr = "91" + benMobileNoEntry.FinEntryText + "@" + benMMIDEntry.FinEntryText + ".mmid.alberix";
                        amount = bymobileamountEntry.FinEntryText;
                        string name = nameEntry.FinEntryText;
                        note = bymobileNoteEntry.FinEntryText;
                        isValid = true;
                        payinfo.payeeName = payeeAddr;
                        payinfo.amount = MainUtility.FormatAmount(amount);
                        payinfo.txnNote = note;
                        payinfo.mobileNo = "91" + benMobileNoEntry.FinEntryText;
                        payinfo.mmid = benMMIDEntry.FinEntryText;
                        FinUPIData.SENDMONEY_TYPE = FinUPIData.SENDMONEY_WITH_MOBILE;
                    }
                    break;
                case 3:
                    // Mode 3 validates the Aadhaar number, amount and note; the IIN is read from
                    // IINEntery only when the address is built.
                    if (string.IsNullOrEmpty(benIINAdharNoEntry.FinEntryText))
                    {
                        benIINAdharNoEntry.FinIsValid = false; benIINAdharNoEntry.FinIsValid = true; benIINAdharNoEntry.FinErrorText = "Please Enter Beneficiary AdharNo"; isValid = false;
                    }
                    else if (string.IsNullOrEmpty(byAdharIINAmountEntry.FinEntryText))
                    {
                        byAdharIINAmountEntry.FinIsValid = false; byAdharIINAmountEntry.FinIsValid = true; byAdharIINAmountEntry.FinErrorText = "Please Enter Amount"; isValid = false;
                    }
                    else if (byAdharIINAmountEntry.FinEntryText.StartsWith("₹.") || byAdharIINAmountEntry.FinEntryText.StartsWith("₹ .") || byAdharIINAmountEntry.FinEntryText.EndsWith("₹ "))
                    {
                        byAdharIINAmountEntry.FinIsValid = false; byAdharIINAmountEntry.FinIsValid = true; byAdharIINAmountEntry.FinErrorText = "Please Enter a valid amount"; isValid = false;
                    }
                    else if (MainUtility.FormatAmount(byAdharIINAmountEntry.FinEntryText).StartsWith("0"))
                    {
                        byAdharIINAmountEntry.FinIsValid = false; byAdharIINAmountEntry.FinIsValid = true; byAdharIINAmountEntry.FinErrorText = "Please Enter Amount Greater Than ₹ 0"; isValid = false;
                    }
                    else if (MainUtility.FormatAmount(byAdharIINAmountEntry.FinEntryText).StartsWith("0.0"))
                    {
                        byAdharIINAmountEntry.FinIsValid = false; byAdharIINAmountEntry.FinIsValid = true; byAdharIINAmountEntry.FinErrorText = "Please Enter Amount Greater Than ₹ 0"; isValid = false;
                    }
                    else if (!Regex.IsMatch(byAdharIINAmountEntry.FinEntryText, @"^(₹ )(\d{0,6}|(\d))(\.\d{0,2})?$"))
                    {
                        isValid = false; byAdharIINAmountEntry.FinIsValid = false; byAdharIINAmountEntry.FinIsValid = true; byAdharIINAmountEntry.FinErrorText = "Please Enter valid amount "; 
                    }
                    else if (!Regex.IsMatch(byAdharIINAmountEntry.FinEntryText, @"^(₹ )(\d{0,5}|100000)(\.\d{0,2})?$"))
                    {
                        byAdharIINAmountEntry.FinIsValid = false; byAdharIINAmountEntry.FinIsValid = true; byAdharIINAmountEntry.FinErrorText = "Please enter an amount less than Rs. 1 Lakh"; isValid = false;
                    }
                    else if (string.IsNullOrEmpty(byAdharIINNoteEntry.FinEntryText))
                    {
                        byAdharIINNoteEntry.FinIsValid = false; byAdharIINNoteEntry.FinIsValid = true; byAdharIINNoteEntry.FinErrorText = "Please enter Note"; isValid = false;
                    }

                    else
                    {
                        // The address is the Aadhaar number, "@", the IIN and ".iin.alberix",
                        // giving "<aadhaar>@<iin>.iin.alberix". Both parts are also copied to
                        // payinfo.
                        payeeAddr = benIINAdharNoEntry.FinEntryText + "@" + IINEntery.FinEntryText + ".iin.alberix";
                        amount = byAdharIINAmountEntry.FinEntryText;
                        string name = nameEntry.FinEntryText;
                        note = byAdharIINNoteEntry.FinEntryText;
                        isValid = true;
                        payinfo.payeeName = payeeAddr;
                        payinfo.amount = MainUtility.FormatAmount(amount);
                        payinfo.txnNote = note;
                        payinfo.adharno = benIINAdharNoEntry.FinEntryText;
                        payinfo.iin = IINEntery.FinEntryText;
                        FinUPIData.SENDMONEY_TYPE = FinUPIData.SENDMONEY_WITH_ADHAR_IIN;
                    }
                    break;
                case 4:
                    // Mode 4 validates the Aadhaar number, amount and note, in that order.
                    if (string.IsNullOrEmpty(benAdharNoEntry.FinEntryText))
                    {
                        benAdharNoEntry.FinIsValid = false; benAdharNoEntry.FinIsValid = true; benAdharNoEntry.FinErrorText = "Please Enter Beneficiary AdharNo"; isValid = false;
                    }
                    else if (string.IsNullOrEmpty(byAdharAmountEntry.FinEntryText))
                    {
                        byAdharAmountEntry.FinIsValid = false; byAdharAmountEntry.FinIsValid = true; byAdharAmountEntry.FinErrorText = "Please Enter Amount"; isValid = false;
                    }
                    else if (byAdharAmountEntry.FinEntryText.StartsWith("₹.") || byAdharAmountEntry.FinEntryText.StartsWith("₹ .") || byAdharAmountEntry.FinEntryText.EndsWith("₹ "))
                    {
                        byAdharAmountEntry.FinIsValid = false; byAdharAmountEntry.FinIsValid = true; byAdharAmountEntry.FinErrorText = "Please Enter a valid amount"; isValid = false;
                    }
                    else if (MainUtility.FormatAmount(byAdharAmountEntry.FinEntryText).StartsWith("0"))
                    {
                        byAdharAmountEntry.FinIsValid = false; byAdharAmountEntry.FinIsValid = true; byAdharAmountEntry.FinErrorText = "Please Enter Amount Greater Than ₹ 0"; isValid = false;
                    }
                    else if (MainUtility.FormatAmount(byAdharAmountEntry.FinEntryText).StartsWith("0.0"))
                    {
                        byAdharAmountEntry.FinIsValid = false; byAdharAmountEntry.FinIsValid = true; byAdharAmountEntry.FinErrorText = "Please Enter Amount Greater Than ₹ 0"; isValid = false;
                    }
                    else if (!Regex.IsMatch(byAdharAmountEntry.FinEntryText, @"^(₹ )(\d{0,6}|(\d))(\.\d{0,2})?$"))
                    {
                       isValid = false; byAdharAmountEntry.FinIsValid = false; byAdharAmountEntry.FinIsValid = true; byAdharAmountEntry.FinErrorText = "Please Enter valid amount ";
                    }
                    else if (!Regex.IsMatch(byAdharAmountEntry.FinEntryText,@"^(₹ )(\d{0,5}|100000)(\.\d{0,2})?$"))
                    {
                        isValid = false; byAdharAmountEntry.FinIsValid = false; byAdharAmountEntry.FinIsValid = true; byAdharAmountEntry.FinErrorText = "Please enter an amount less than Rs. 1 Lakh";
                    }
                    else if (string.IsNullOrEmpty(byAdharNoteWordEntry.FinEntryText))
                    {
                        byAdharNoteWordEntry.FinIsValid = false; byAdharNoteWordEntry.FinIsValid = true; byAdharNoteWordEntry.FinErrorText = "Please enter Note"; isValid = false;
                    }

                    else
                    {
                        // The domain here is fixed, so only the Aadhaar number varies:
                        // "<aadhaar>@aadhaar.alberix".
                        payeeAddr = benAdharNoEntry.FinEntryText + "@aadhaar.alberix";
                        amount = byAdharAmountEntry.FinEntryText;
                        string name = nameEntry.FinEntryText;
                        note = byAdharNoteWordEntry.FinEntryText;
                        isValid = true;
                        payinfo.payeeName = payeeAddr;
                        payinfo.amount = MainUtility.FormatAmount(amount);
                        payinfo.txnNote = note;
                        payinfo.adharno = benAdharNoEntry.FinEntryText;
                        FinUPIData.SENDMONEY_TYPE = FinUPIData.SENDMONEY_WITH_ADHAR;
                    }
                    break;
                default:
                    // For any index outside 0 to 4, the handler does nothing further and shows no
                    // message.
                    isValid = false;
                    break;
            }
            if (isValid)
            {

                // Checked again after the switch, so modes 1 to 4, which never look at the debit
                // account earlier, still need one selected before anything is sent.
                if (string.IsNullOrEmpty(AccDebitlist.FinSelectedItem))
                {
                    AccDebitlist.FinIsValid = false; AccDebitlist.FinIsValid = true; AccDebitlist.FinErrorText = "Please Select Account Number "; isValid = false;
                }

                else
                {
                    // displayFavMsg receives index as acc, together with the text of every
                    // beneficiary entry on the page whatever the active mode, plus the formatted
                    // amount.
                    int acc = index;
                    string vurtualId = virtualidEntry.FinEntryText;
                    string name = nameEntry.FinEntryText;
                    string iin_mobilenumber = benIINAdharNoEntry.FinEntryText;
                    string aadharNo = benAdharNoEntry.FinEntryText;
                    string mobileno = benMobileNoEntry.FinEntryText;
                    string MMID = benMMIDEntry.FinEntryText;
                    string IFSC = benIFSCEntry.FinEntryText;
                    string iin = IINEntery.FinEntryText;
                    string account = benAccountEntry.FinEntryText;
                    string sendMoneyAmount = MainUtility.FormatAmount(amount);
                    string message = MainUtility.displayFavMsg(acc, vurtualId, name, iin_mobilenumber, aadharNo, mobileno, IFSC, iin, MMID, account, sendMoneyAmount);
                    // DisplayAlert returns true for "Yes". Choosing "No" leaves the page as it is,
                    // with the button still enabled.
                    var result = await DisplayAlert("Do you want to proceed ? ", message, "Yes", "No");
                    if (result)
                    {
                        // The button is disabled before any of the awaits below, so further taps
                        // are ignored while this payment runs. It is enabled again when no
                        // credentials come back or when the request throws.
                        UserDialogs.Instance.ShowLoading("Request in progress....");
                        sendBtn.IsEnabled = false;
                        UpiMainRequest _ObjectPayRequest = new UpiMainRequest();
                        UpiPayerAccountDetails _upipayeraccount = new UpiPayerAccountDetails();
                        UpiPayerDetails _upipayer = new UpiPayerDetails();
                        UpiDeviceDetails _upidevicedetail = new UpiDeviceDetails();
                        List<UpiPayeeDetails> _upipayeedetail = new List<UpiPayeeDetails>();
                        UpiPaymentTxn _upiPayment = new UpiPaymentTxn();
                        // Loads the stored record for the selected debit account. Its allowed
                        // credential types, bank name, virtual address, account number, account
                        // type and IFSC feed the salt and the request below.
                        _accdetails = _dbViewModel.getAccountCredAllowed(AccDebitlist.FinSelectedItem);
                        // The allowed credential types and the SENDMONEY call type are written to
                        // FinUPIData before openUPILibray is called.
                        FinUPIData.LibcredAlowed = _accdetails.CredsAllowed;
                        FinUPIData.LibCallType = FinUPIData.SENDMONEY;
                        // One new UUID is used both in the salt's txnId array and as the request's
                        // TransactionId, so the credentials and the request carry the same
                        // transaction id.
                        FinUPIData.transactionId = MainUtility.GenerateUUID();
                        string[] txnIds = { FinUPIData.transactionId };
                        // payinfo gains the debit account and bank name here, so it holds both
                        // payer and payee details when handed to the library.
                        payinfo.accNum = AccDebitlist.FinSelectedItem;
                        payinfo.BankName = _accdetails.BankName;

                        // Salt gathers the values the UPI library receives with payinfo: app id,
                        // payee and payer addresses, device id, mobile number, formatted amount,
                        // the transaction id array and the cred field.
                        Salt saltdata = new Salt();
                        saltdata.appId = FinUPIData.applicationid;
                        saltdata.payeeAddr = payeeAddr;
                        saltdata.payerAddr = _accdetails.VirtualId;
                        saltdata.deviceId = FinUPIData.deviceId;
                        saltdata.mobileNumber = FinUPIData.mobileNo;
                        saltdata.txnAmount = MainUtility.FormatAmount(amount);
                        saltdata.txnId = txnIds;
                        saltdata.credType = cred;
                        // When IsReadyToOpenLib returns false, the library is not opened; the
                        // loading overlay is hidden and the common error toast is shown.
                        if (MainUtility.IsReadyToOpenLib())
                        {
                            // Resolved through DependencyService, so the platform's IClService
                            // implementation opens the library and returns the credential list. An
                            // empty list ends the attempt.
                            List<UpiCredDetails> udHmac = await DependencyService.Get<IClService>().openUPILibray(saltdata, payinfo, FinUPIData.deviceId, FinUPIData.mobileNo);
                            if (udHmac.Count>0)
                            {
                                // Fills the device, payer, payer account, payee and transaction
                                // parts of the request. An exception here is caught, and the send
                                // below still runs with whatever was already set.
                                try
                                {
                                 
                                    // Every device field comes from the values held on FinUPIData,
                                    // not from this page.
                                    _upidevicedetail.APP = FinUPIData.applicationid;
                                    _upidevicedetail.CAPABILITY = FinUPIData.CAPABILITY;
                                    _upidevicedetail.MOBILE = FinUPIData.mobileNo;
                                    _upidevicedetail.IP = FinUPIData.ip;
                                    _upidevicedetail.LOCATION = FinUPIData.location;
                                    _upidevicedetail.OS = FinUPIData.appOs;
                                    _upidevicedetail.TYPE = FinUPIData.deviceType;
                                    _upidevicedetail.GEOCODE = FinUPIData.geoCode;
                                    _upidevicedetail.ID = FinUPIData.deviceId;


                                    // The payer is identified by the virtual address of the chosen
                                    // debit account, not by anything typed on this page.
                                    _upipayer.Address = _accdetails.VirtualId;
                                    _upipayer.SequenceNumber = FinUPIData.payerSeqNum;
                                    _upipayer.Type = FinUPIData.PERSON;
                                    _upipayer.Code = FinUPIData.payerCode;
                                    _upipayer.Name = FinUPIData.payermame;

                                    _upipayeraccount.AccountNumber = _accdetails.AccountNumber;
                                    _upipayeraccount.AccountType = _accdetails.AccountType;
                                    _upipayeraccount.AddressType = UpiAddressType.ACCOUNT;
                                    _upipayeraccount.Ifsc = _accdetails.Ifsc;

                                        // Exactly one payee entry is added, carrying the built
                                        // address and the same formatted amount as the request.
                                        // Its sequence number and code come from the payer values
                                        // on FinUPIData.
                                        _upipayeedetail.Add(new UpiPayeeDetails
                                        {
                                            Address = payeeAddr,
                                            Type = FinUPIData.PERSON,
                                            SequenceNumber = FinUPIData.payerSeqNum,
                                            Code = FinUPIData.payerCode,
                                            Amount = MainUtility.FormatAmount(amount)

                                        });
                                        _upiPayment.initiationMode = "00";
                                    _upiPayment.purpose = "00";
                                    // Amount, transaction id and note repeat the values already
                                    // placed in the salt, so the request matches what the library
                                    // was given.
                                    _ObjectPayRequest.Amount = MainUtility.FormatAmount(amount);
                                    _ObjectPayRequest.TransactionId = FinUPIData.transactionId;
                                    _ObjectPayRequest.Note = note;
                                    // Every mode sends a "PAY" transaction; the mode changes only
                                    // the payee address.
                                    _ObjectPayRequest.TransactionType = "PAY";
                                    // The credential list from the library is placed in
                                    // CredDetails as returned.
                                    _ObjectPayRequest.CredDetails = udHmac;
                                    _ObjectPayRequest.PayerDetails = _upipayer;
                                    _ObjectPayRequest.PayerDeviceDetails = _upidevicedetail;
                                    _ObjectPayRequest.PayerAccountDetails = _upipayeraccount;
                                    _ObjectPayRequest.PayeeDetails = _upipayeedetail;
                                    _ObjectPayRequest.PaymentTxn = _upiPayment;
                                }
                                catch (Exception ex)
                                {
                                    ex.ToString();
                                }
                                try
                                {
                                    // Waits one second and shows the loading overlay again before
                                    // posting the request.
                                    await Task.Delay(1000);
                                     UserDialogs.Instance.ShowLoading("Request in progress....");
                                // GetUpiPayment returns the raw response text, which is
                                // deserialized into UpiMainResponse. A malformed body, or a result
                                // without ResponseCode, throws into the catch below.
                                string Response = await service.GetUpiPayment(_ObjectPayRequest);
                                var ObjectResult = JsonConvert.DeserializeObject<UpiMainResponse>(Response);
                                    // "000" is the only code treated as success; any other code
                                    // shows the server's Response text in an alert.
                                    if (ObjectResult.ResponseCode.Equals("000"))
                                    {
                                        UserDialogs.Instance.HideLoading();
                                        // The success panel is chosen by the saved favourite's
                                        // TransactionType, not by index. A value of 0 shows the
                                        // virtual address panel with amountEntry's text; anything
                                        // else shows the account and IFSC panel with
                                        // accIfscamountEntry's text.
                                        if (allData.TransactionType == 0)
                                        {
                                            normalstack.IsVisible = false;
                                            benificiaryvirtualID.IsVisible = true;
                                            benevirtualID.Text = allData.FavoriteVirtualAddress;
                                            benename.Text = allData.Name;
                                            beneamount.Text = amountEntry.FinEntryText.ToString();
                                            // A new player is created on each success and plays
                                            // the bundled "UPI_Mogo_3_sec.mp3".
                                            var audio = CrossSimpleAudioPlayer.CreateSimpleAudioPlayer();
                                            audio.Load("UPI_Mogo_3_sec.mp3");
                                            audio.Play();
                                        }
                                        else
                                        {
                                            normalstack.IsVisible = false;
                                            benificiaryAccno.IsVisible = true;
                                            beneAccNo.Text = allData.AccountNumber;
                                            beneifsccode.Text = allData.Ifsc;
                                            beneifscamount.Text = accIfscamountEntry.FinEntryText.ToString();
                                            var audio = CrossSimpleAudioPlayer.CreateSimpleAudioPlayer();
                                            audio.Load("UPI_Mogo_3_sec.mp3");
                                            audio.Play();
                                        }

                                    }
                                    else
                                    {
                                        UserDialogs.Instance.HideLoading();
                                        await DisplayAlert(FinUPIData.BankName, ObjectResult.Response, FinUPIData.msgOK);
                                        // On a non-success code, the page stack is popped back to
                                        // its root once the alert is dismissed.
                                        await Navigation.PopToRootAsync();
                                    }
                                } catch(Exception ep)
                                {
                                    // Network, parsing or missing-field failures hide the overlay,
                                    // show the common error toast and re-enable the button so the
                                    // user can try again.
                                    ep.ToString();
                                    UserDialogs.Instance.HideLoading();
                                    UserDialogs.Instance.Toast(FINUPIMSG.COMMON_ERROR);
                                    sendBtn.IsEnabled = true;
                                }
                            }
                            else
                            {
                                // No credentials came back from the library, so nothing is sent
                                // and the button is enabled again.
                                UserDialogs.Instance.HideLoading();
                                sendBtn.IsEnabled = true;
                            }
                            
                        }
                        else
                        {
                            UserDialogs.Instance.HideLoading();
                            UserDialogs.Instance.Toast(FINUPIMSG.COMMON_ERROR);
                        }

                    }
                }
            }
        }
    }
}
