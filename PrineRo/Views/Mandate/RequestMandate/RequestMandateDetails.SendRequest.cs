/*
 * Handles the submit button of the request-mandate page: after a session check, a connectivity
 * check and field validation, it builds a UPI collect request that carries mandate data and sends
 * it through service.RequestMandateCollect. Control passes through ordered guards (virtual id,
 * amount text, account text, dates), each returning early after flagging the failing entry, then
 * splits on Payeeselect and on whether vpaPayeeEntry matches a saved favourite's name. Every path
 * that reaches sending shows a confirm dialog, fills the same request shape from the date values,
 * _accdetails and the static FinUPIData values, and stores a fresh id in FinUPIData.transactionId.
 * After a successful reply the page may offer to save the entered address as a favourite through
 * _fav, guarded by the Payeesthere field on all but the empty-favourites path, and then pops
 * itself from the navigation stack.
 */
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.RequestModel;
using PrineRo.Services;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.SecureStorage;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Acr.UserDialogs.UserDialogs;

namespace PrineRo.Views.Mandate.RequestMandate
{
    public partial class RequestMandateDetails : ContentPage
    {
        /// <summary>
        /// Click handler for the next button. As an async void event handler it returns to the
        /// caller at the first await, so the dialogs, the one-second delay, the service call and
        /// PopAsync all complete after the click has been handled; the user can still tap again
        /// while a request is in flight.
        /// </summary>
        async void NxtBtn_Clicked(object sender, EventArgs e)
        {

            // sessionTimeOut receives FinUPIData.setOlderDate and its boolean result decides
            // everything else: false is treated as an expired session and nothing below the check
            // runs.
            bool value = TSession.sessionTimeOut(FinUPIData.setOlderDate);
            if (value == false)
            {
                // Replaces the application's main page instead of pushing, so the whole back
                // stack, this page included, is discarded and the user lands on NewLogin wrapped
                // in a new NavigationPage.
                Application.Current.MainPage = new NavigationPage(new NewLogin());
            }
            else
            {
                // Everything after the session check runs inside this try; an exception not
                // handled by one of the inner catch blocks, for example a null creditAcc.Text
                // reaching ToString, ends in the catch at the bottom, which shows ErrorLine
                // instead of a dialog.
                try
                {
                    // string.Format without a provider uses the current culture, so the month
                    // abbreviation and the AM/PM designator follow the device settings; these two
                    // strings are only tested for emptiness below, while the request itself uses
                    // dd/MM/yyyy strings built separately inside each send path.
                    string fromDate = string.Format("{0:dd MMM yyyy hh:mm:ss tt}", fromdate.Date);
                    string toDate = string.Format("{0:dd MMM yyyy hh:mm:ss tt}", todate.Date);
                    // check network
                    if (CrossConnectivity.Current.IsConnected)
                    {

                        // _virtualid captures the entered address before validation and is later
                        // used both in the confirm dialog text and as the payer address of the
                        // request, so it always matches what the user typed at the moment of the
                        // tap.
                        var _virtualid = virtualAdd.FinEntryText;
                        // string.IsNullOrEmpty does not treat whitespace as empty, so an address
                        // made only of spaces passes this check and moves on to the own-address
                        // comparison.
                        if (string.IsNullOrEmpty(virtualAdd.FinEntryText))
                        {
                            // Every rejection in this method writes FinIsValid false and then
                            // true, leaving it true, then sets FinErrorText and returns; because
                            // each check returns, only the first failing field shows a message and
                            // no request is built.
                            virtualAdd.FinIsValid = false;
                            virtualAdd.FinIsValid = true;
                            virtualAdd.FinErrorText = "Please Enter your virtual id";
                            return;
                        }
                        else if (virtualAdd.FinEntryText == CrossSecureStorage.Current.GetValue("VirtaulSetting"))
						{
                            // The entered address is compared with the value stored in secure
                            // storage under the key 'VirtaulSetting' using ordinary string
                            // equality, which is exact and case-sensitive, so a different letter
                            // case or an extra space would not be caught here.
                            virtualAdd.FinIsValid = false;
                            virtualAdd.FinIsValid = true;
                            virtualAdd.FinErrorText = "You cannot use your own Virtual ID";
                            return;
                        }
                        
                            // Amount checks run in a fixed order: empty text, bare currency
                            // prefix, leading zero after formatting, the general pattern, then the
                            // upper limit; each later check relies on the earlier ones having
                            // passed, and the first failure returns with its own message.
                            if (string.IsNullOrEmpty(reqAmnt.FinEntryText))
                            {
                                reqAmnt.FinIsValid = false;
                                reqAmnt.FinIsValid = true;
                                reqAmnt.FinErrorText = "Please Enter amount";
                                return;
                            }
                        else if (reqAmnt.FinEntryText.StartsWith("₹.") || reqAmnt.FinEntryText.StartsWith("₹ .")
                                    || reqAmnt.FinEntryText.EndsWith("₹ "))
                        {
                            // Rejects text that is only the prefix with nothing after it ('₹ '),
                            // or a prefix followed directly by a decimal point such as '₹.5' or '₹
                            // .5', before MainUtility.FormatAmount ever sees it.
                            reqAmnt.FinIsValid = false;
                            reqAmnt.FinIsValid = true;
                            reqAmnt.FinErrorText = "Please Enter a valid amount";
                            return;
                        }
                        else if (MainUtility.FormatAmount(reqAmnt.FinEntryText).StartsWith("0"))
                            {
                                // This decision is made on the output of MainUtility.FormatAmount
                                // rather than on the raw entry text: any formatted amount whose
                                // first character is '0' is rejected with the greater-than-zero
                                // message.
                                reqAmnt.FinIsValid = false;
                                reqAmnt.FinIsValid = true;
                                reqAmnt.FinErrorText = "Please Enter Amount Greater Than ₹ 0";
                                return;
                            }
                            else if (MainUtility.FormatAmount(reqAmnt.FinEntryText).StartsWith("0.0"))
                            {
                                reqAmnt.FinIsValid = false;
                                reqAmnt.FinIsValid = true;
                                reqAmnt.FinErrorText = "Please Enter Amount Greater Than ₹ 0";
                                return;
                            }
                            else if (!Regex.IsMatch(reqAmnt.FinEntryText, "^(₹ )(\\d{0,6}|(\\d))(\\.\\d{0,2})?$"))
                            {
                                // The pattern requires the literal '₹ ' prefix, then at most six
                                // digits, then optionally a point with up to two decimals: '₹
                                // 123456.78' passes, while '₹ 1234567' (seven digits) and '₹
                                // 12.345' (three decimals) fail with the valid-amount message.
                                reqAmnt.FinIsValid = false;
                                reqAmnt.FinIsValid = true;
                                reqAmnt.FinErrorText = "Please Enter valid amount";
                                return;

                            }
                            else if (!Regex.IsMatch(reqAmnt.FinEntryText, "^(₹ )(\\d{0,5}|1\\d{5}|200000)(\\.\\d{0,2})?$"))
                            {
                                // The second pattern narrows the whole part to at most five
                                // digits, a 1 followed by five digits, or exactly 200000: '₹
                                // 150000.75' passes, while '₹ 250000' passed the previous pattern
                                // but fails here and gets the two lakh message.
                                reqAmnt.FinIsValid = false;
                                reqAmnt.FinIsValid = true;
                                reqAmnt.FinErrorText = "Please enter an amount less than Rs. 2 Lakh";
                                return;

                            }
                            else
							{

                            // Unlike the checks above, an empty creditAcc text returns silently
                            // without setting any error text; calling ToString on a null Text
                            // throws instead, which is caught by the outer handler and shows
                            // ErrorLine.
                            if (string.IsNullOrEmpty(creditAcc.Text.ToString()))
							{
                                return;
                            }
                            else
                        
                        {
                            
                        
                        if (string.IsNullOrEmpty(fromDate))
                            {
                                Acr.UserDialogs.UserDialogs.Instance.Toast("Select From Date");
                                return;
                            }
                            if (string.IsNullOrEmpty(toDate))
                            {
                                Acr.UserDialogs.UserDialogs.Instance.Toast("Select To Date");
                                return;
                            }
                        
                            // Payeeselect is a page field; when true, the typed payee is matched
                            // against payeevm.AllPayees before sending, and when false the request
                            // goes straight to confirmation in the else branch near the end of the
                            // method.
                            if (Payeeselect == true)
                            {
                            // sPayee receives each favourite's Name inside the loop before it is
                            // compared, so its starting text never takes part in a comparison.
                            string sPayee = "test";
                            // onetime becomes true after each loop pass whose favourite name did
                            // not match a non-empty vpaPayeeEntry; notfound becomes true only when
                            // a name matched. Together they decide whether the 'Please Select
                            // valid payee' message is shown after the loop.
                            bool onetime = false;
                            bool notfound = false;
                            // livePayee is read once here and is the collection walked by the
                            // enumerator in the else branch, while the count test just below reads
                            // payeevm.AllPayees directly.
                            var livePayee = payeevm.AllPayees;
                            //// check with agent list
                            if (payeevm.AllPayees.Count == 0)
                            {
                                // With no saved favourites there is nothing to match against, so
                                // this path confirms and sends directly; amount holds the
                                // formatted amount and is reused both in the dialog text and in
                                // the later favourite call.
                                string amount = MainUtility.FormatAmount(reqAmnt.FinEntryText);
                                PyaInfoData pyaResMobileNo = new PyaInfoData();
                                // An empty remark is replaced by 'UPI Payment ' and written back
                                // into the entry itself, so the same text appears in the confirm
                                // dialog and later becomes the request Note.
                                if (string.IsNullOrEmpty(reqNote.FinEntryText))
                                {
                                    reqNote.FinEntryText = "UPI Payment ";
                                    pyaResMobileNo.txnNote = reqNote.FinEntryText;
                                }
                                // DisplayAlert with accept and cancel labels returns true only for
                                // Confirm; the message lists the entered virtual address, the
                                // amount passed through MainUtility.PrepareAmount, the remark and
                                // the creditAcc text. Cancelling leaves the page as it is and
                                // sends nothing.
                                bool isConfirmed = await DisplayAlert("Confirm Details", "Virtual Address: " + _virtualid + Environment.NewLine + "Amount : "
                                        + MainUtility.PrepareAmount(amount) + Environment.NewLine + "Remark : " + reqNote.FinEntryText
                                        + Environment.NewLine + "Account No : " + creditAcc.Text.ToString() + Environment.NewLine + "Do you want to proceed?", "Confirm", "Cancel");
                                    if (isConfirmed)
                                    {
                                    // The request graph is built from fresh objects on each
                                    // confirmation, so nothing from an earlier attempt is carried
                                    // over except the static FinUPIData values and the page fields
                                    // From and To.
                                    UpiMainRequest _ObjectPayRequest = new UpiMainRequest();
                                    UpiPayerAccountDetails pyacntInfo = new UpiPayerAccountDetails();
                                    UpiPayeeAccountDetails pyeeAccInfo = new UpiPayeeAccountDetails();
                                    UpiPayerDetails pyerInfo = new UpiPayerDetails();
                                    UpiDeviceDetails device = new UpiDeviceDetails();
                                    UpiMandateRequest mndReq = new UpiMandateRequest();
                                    Validity validity = new Validity();
                                    UpiMandateTxn mndReqTxn = new UpiMandateTxn();
                                    List<UpiPayeeDetails> payeeinfo = new List<UpiPayeeDetails>();
                                    // A new id from MainUtility.GenerateUUID is stored in the
                                    // shared FinUPIData.transactionId before building, so other
                                    // code reading that field sees this attempt's id even if
                                    // building or sending later fails; the same value fills
                                    // TransactionId, MessageId and ReferenceId below.
                                    FinUPIData.transactionId = MainUtility.GenerateUUID();
                                    // Building is wrapped in its own try so a failure while
                                    // assembling the request shows the try-again alert and returns
                                    // before any network call is made.
                                    try
                                    {
                                        var FromDate = fromdate.Date;
                                        // With InvariantCulture the '/' in the pattern stays a
                                        // literal slash, so a start on 5 March renders as
                                        // 05/03/YYYY regardless of the device settings.
                                        var fromDate1 = FromDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                                        var Time = todate.Date;
                                        var toDate1 = Time.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                                        // The rendered strings are parsed back with the same
                                        // pattern, giving midnight values, so their difference is
                                        // a whole number of days with no time part.
                                        var Todates = DateTime.ParseExact(fromDate1, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                        var TodateDates = DateTime.ParseExact(toDate1, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                        TimeSpan Result = (TodateDates - Todates);
                                        // TimeSpan.ToString gives 'd.hh:mm:ss' when at least one
                                        // whole day is present and 'hh:mm:ss' otherwise; taking
                                        // the part before the first '.' yields the day count. A
                                        // 10-day span prints '10.00:00:00' and gives '10'; a
                                        // same-day span prints '00:00:00', which has no '.', and
                                        // stays whole.
                                        var Costtt = Result.ToString().Split('.')[0];
                                        // Invariant formatting always yields slashes here, so the
                                        // '/' branch runs; either branch strips the separators,
                                        // turning 05/03/YYYY into the eight-character DDMMYYYY
                                        // form 0503YYYY used for the validity range.
                                        if (fromDate1.Contains("-"))
                                        {
                                            // From and To are page fields rather than locals, so
                                            // they keep the most recently submitted range after
                                            // the handler returns.
                                            From = fromDate1.Replace("-", "");
                                            To = toDate1.Replace("-", "");
                                        }
                                        else
                                        {
                                            From = fromDate1.Replace("/", "");
                                            To = toDate1.Replace("/", "");
                                        }
                                        // The mandate points at the page's own account and IFSC
                                        // from _accdetails, and umn is sent as an empty string for
                                        // this CREATE request.
                                        mndReq.acNum = _accdetails.AccountNumber;
                                        mndReq.IFSC = _accdetails.Ifsc;
                                        mndReq.umn = "";
                                        validity.start = From;
                                        validity.end = To;
                                        mndReq.Validity = validity;
                                        // The four mandate transaction values are fixed text:
                                        // initiated by the payee, type CREATE, isSEBI 'N' and
                                        // initiationMode 'ITEM00'; every send path in this method
                                        // writes the same constants.
                                        mndReqTxn.initiatedBy = "PAYEE";
                                        mndReqTxn.type = "CREATE";
                                        mndReqTxn.isSEBI = "N";
                                        mndReqTxn.initiationMode = "ITEM00";
                                        // Device details are copied field by field from the static
                                        // FinUPIData values; this one device object is later
                                        // attached both as the payer's device and inside the
                                        // single payee entry.
                                        device.APP = FinUPIData.applicationid;
                                        device.CAPABILITY = FinUPIData.CAPABILITY;
                                        device.MOBILE = FinUPIData.mobileNo;
                                        device.IP = FinUPIData.ip;
                                        device.LOCATION = FinUPIData.location;
                                        device.OS = FinUPIData.appOs;
                                        device.TYPE = FinUPIData.deviceType;
                                        device.GEOCODE = FinUPIData.geoCode;
                                        device.ID = FinUPIData.deviceId;
                                        // The payer is the entered virtual address with the typed
                                        // payer name, so the collect request asks that address to
                                        // pay into the account described by _accdetails.
                                        pyerInfo.Address = _virtualid;
                                        // SequenceNumber, Type and Code for the payer come from
                                        // FinUPIData.payerSeqNum, FinUPIData.PERSON and
                                        // FinUPIData.payerCode; the payee entry below reuses the
                                        // same three values.
                                        pyerInfo.SequenceNumber = FinUPIData.payerSeqNum;
                                        pyerInfo.Type = FinUPIData.PERSON;
                                        pyerInfo.Code = FinUPIData.payerCode;
                                        pyerInfo.Name = payerNameEntry.FinEntryText;
                                        // Payee account details repeat the account number, account
                                        // type and IFSC from _accdetails, with AddressType set to
                                        // UpiAddressType.ACCOUNT.
                                        pyeeAccInfo.AccountNumber = _accdetails.AccountNumber;
                                        pyeeAccInfo.AccountType = _accdetails.AccountType;
                                        pyeeAccInfo.AddressType = UpiAddressType.ACCOUNT;
                                        pyeeAccInfo.Ifsc = _accdetails.Ifsc;
                                        // The payee list holds exactly one entry: the own virtual
                                        // id and customer name from _accdetails, the formatted
                                        // amount, and the account and device objects filled above.
                                        payeeinfo.Add(new UpiPayeeDetails { Address = _accdetails.VirtualId, Type = FinUPIData.PERSON, SequenceNumber = FinUPIData.payerSeqNum, Code = FinUPIData.payerCode, Amount = MainUtility.FormatAmount(reqAmnt.FinEntryText), Name = _accdetails.CustomerName, PayeeAccountDetails = pyeeAccInfo, PayeeDeviceDetails = device });
                                        // IsPreApproved is set true and TransactionType is the
                                        // fixed text 'COLLECT' on every send path.
                                        _ObjectPayRequest.IsPreApproved = true;
                                        _ObjectPayRequest.Amount = MainUtility.FormatAmount(reqAmnt.FinEntryText); ;
                                        _ObjectPayRequest.TransactionId = FinUPIData.transactionId;
                                        _ObjectPayRequest.MessageId = FinUPIData.transactionId;
                                        _ObjectPayRequest.ReferenceId = FinUPIData.transactionId;
                                        _ObjectPayRequest.Note = reqNote.FinEntryText;
                                        _ObjectPayRequest.TransactionType = "COLLECT";
                                        // CollectExpiryAfter receives the day count as text; any
                                        // span shorter than one day prints as 'hh:mm:ss' starting
                                        // with '00' and is replaced by '1'. Equal dates give '1',
                                        // a 5-day range gives '5', a 10-day range gives '10'.
                                        if (Costtt.StartsWith("00"))
                                        {
                                            _ObjectPayRequest.CollectExpiryAfter = "1";
                                        }
                                        else
                                        {
                                            _ObjectPayRequest.CollectExpiryAfter = Costtt;
                                        }
                                        // MinAmount receives the same formatted amount as Amount.
                                        _ObjectPayRequest.MinAmount = MainUtility.FormatAmount(reqAmnt.FinEntryText);                            
                                        _ObjectPayRequest.PayerDetails = pyerInfo;
                                        _ObjectPayRequest.PayerDeviceDetails = device;
                                        // PayerAccountDetails is attached as a newly created
                                        // object whose fields this method never sets.
                                        _ObjectPayRequest.PayerAccountDetails = pyacntInfo;
                                        _ObjectPayRequest.PayeeDetails = payeeinfo;
                                        _ObjectPayRequest.MandateReq = mndReq;
                                        _ObjectPayRequest.MandateTxn = mndReqTxn;
                                    }
                                    catch (Exception)
                                        {
                                        // Shows the generic try-again text from FINUPIMSG; by this
                                        // point FinUPIData.transactionId has already been replaced
                                        // even though nothing was sent.
                                        await DisplayAlert(FinUPIData.BankName, FINUPIMSG.TRYAGAIN, FinUPIData.msgOK);
                                        return;
                                        }
                                        var ValueReqData = JsonConvert.SerializeObject(_ObjectPayRequest);

                                        try
                                        {
                                        // Waits one second after the confirm dialog closes before
                                        // showing the loading overlay and calling the service.
                                        await Task.Delay(1000);
                                        Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Request in progress....");
                                        // RequestMandateCollect takes the request object and
                                        // returns the raw reply as a string, which Json.NET then
                                        // parses into UpiMainResponse on the next lines.
                                        string response = await service.RequestMandateCollect(_ObjectPayRequest);
                                        // HideLoading runs right after the call returns; if the
                                        // call throws instead, the catch below hides the overlay
                                        // so it does not stay on screen.
                                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                        UpiMainResponse mandateResponse = JsonConvert.DeserializeObject<UpiMainResponse>(response);
                                        // '000' is the only code treated as success. A null parsed
                                        // reply or a null ResponseCode makes this line throw,
                                        // which lands in the catch with the try-again message and
                                        // leaves the page open.
                                        if (mandateResponse.ResponseCode.Equals("000"))
                                        {
                                            // On success the server's Response text is shown
                                            // before any favourite prompt.
                                            await DisplayAlert(FinUPIData.BankName, mandateResponse.Response, FinUPIData.msgOK);
                                            // On this path the save prompt is shown without
                                            // consulting Payeesthere, since the favourites list
                                            // was empty when the path was chosen.
                                            if (await DisplayAlert(FinUPIData.BankName, "Do you want to add this beneficiary?", FinUPIData.msgOK, FinUPIData.msgCancel))
                                            {
                                                Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Request in progress....");
                                                // AdFavbeneficiary receives the typed payer name,
                                                // the entered virtual address and the formatted
                                                // amount, with the remaining arguments fixed; its
                                                // returned string is shown unchanged as the result
                                                // of the save.
                                                string Getstatus = await _fav.AdFavbeneficiary(5, payerNameEntry.FinEntryText, "", "", "", "", "", "", virtualAdd.FinEntryText, amount, "", 0);
                                                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                                await DisplayAlert(FinUPIData.BankName, Getstatus, FinUPIData.msgOK);
                                            }
                                            // The page pops after both success and failure
                                            // replies; only the try-again catch paths leave the
                                            // user on this page for another attempt.
                                            await Navigation.PopAsync();
                                            return;
                                        }
                                        // Any code other than '000' shows ResponseMessage rather
                                        // than Response.
                                        await DisplayAlert(FinUPIData.BankName, mandateResponse.ResponseMessage, FinUPIData.msgOK);
                                        await Navigation.PopAsync();
                                        return;
                                    }
                                    catch (Exception)
                                    {
                                        // Reached when the service call, the parse, the code
                                        // check, the favourite call or PopAsync throws; hiding the
                                        // overlay here covers a throw that happened between
                                        // ShowLoading and HideLoading.
                                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                        await DisplayAlert(FinUPIData.BankName, FINUPIMSG.TRYAGAIN, FinUPIData.msgOK);
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                // Walks the saved favourites in list order, comparing
                                // vpaPayeeEntry.Text with each favourite's Name rather than with
                                // its virtual address.
                                IEnumerator<UpiFavoriteBeneficiaryDetails> ie = livePayee.GetEnumerator();
                                while (ie.MoveNext())
                                {
                                    sPayee = ie.Current.Name;
                                    // An exact, case-sensitive name match selects this favourite;
                                    // the first match wins and the loop ends at the break after
                                    // the send.
                                    if (vpaPayeeEntry.Text == sPayee)
                                    {
                                        // agent present
                                        string amount = MainUtility.FormatAmount(reqAmnt.FinEntryText);                                       
                                        PyaInfoData pyaResMobileNo = new PyaInfoData();
                                        if (string.IsNullOrEmpty(reqNote.FinEntryText))
                                        {
                                            reqNote.FinEntryText = "UPI Payment ";
                                            pyaResMobileNo.txnNote = reqNote.FinEntryText;
                                        }
                                        // The dialog shows _virtualid, the address typed into
                                        // virtualAdd, not an address taken from the matched
                                        // favourite, so the request goes to whatever was typed
                                        // even when a name matched.
                                        bool isConfirmed = await DisplayAlert("Confirm Details", "Virtual Address: " + _virtualid + Environment.NewLine + "Amount : "
                                            + MainUtility.PrepareAmount(amount) + Environment.NewLine + "Remark : " + reqNote.FinEntryText
                                            + Environment.NewLine + "Account No : " + creditAcc.Text.ToString() + Environment.NewLine + "Do you want to proceed?", "Confirm", "Cancel");
                                        if (isConfirmed)
                                        {
                                            // From here the request is assembled as in the
                                            // empty-favourites path, except that the day span is
                                            // taken directly from the two Date values instead of
                                            // through a format-and-parse round trip.
                                            UpiMainRequest _ObjectPayRequest = new UpiMainRequest();
                                            UpiPayerAccountDetails pyacntInfo = new UpiPayerAccountDetails();
                                            UpiPayeeAccountDetails pyeeAccInfo = new UpiPayeeAccountDetails();
                                            UpiPayerDetails pyerInfo = new UpiPayerDetails();
                                            UpiDeviceDetails device = new UpiDeviceDetails();
                                            UpiMandateRequest mndReq = new UpiMandateRequest();
                                            Validity validity = new Validity();
                                            UpiMandateTxn mndReqTxn = new UpiMandateTxn();
                                            List<UpiPayeeDetails> payeeinfo = new List<UpiPayeeDetails>();
                                            FinUPIData.transactionId = MainUtility.GenerateUUID();
                                            try
                                            {
                                                var FromDate = fromdate.Date;
                                                // Invariant formatting again keeps literal slashes,
                                                // so From and To below become DDMMYYYY strings in
                                                // the same form as the empty-favourites path.
                                                var fromDate1 = FromDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                                                var Time = todate.Date;
                                                var toDate1 = Time.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);


                                                // Subtracting the two Date values gives the span for
                                                // CollectExpiryAfter: a from date on the 1st and a
                                                // to date on the 31st of the same month give
                                                // '30.00:00:00', so Costtt is '30'.
                                                TimeSpan Result = Time - FromDate;
                                                var Costtt = Result.ToString().Split('.')[0];
                                                if (fromDate1.Contains("-"))
                                                {
                                                    From = fromDate1.Replace("-", "");
                                                    To = toDate1.Replace("-", "");
                                                }
                                                else
                                                {
                                                    From = fromDate1.Replace("/", "");
                                                    To = toDate1.Replace("/", "");
                                                }
                                                mndReq.acNum = _accdetails.AccountNumber;
                                                mndReq.IFSC = _accdetails.Ifsc;
                                                mndReq.umn = "";
                                                validity.start = From;
                                                validity.end = To;
                                                mndReq.Validity = validity;
                                                mndReqTxn.initiatedBy = "PAYEE";
                                                mndReqTxn.type = "CREATE";
                                                mndReqTxn.isSEBI = "N";
                                                mndReqTxn.initiationMode = "ITEM00";
                                                device.APP = FinUPIData.applicationid;
                                                device.CAPABILITY = FinUPIData.CAPABILITY;
                                                device.MOBILE = FinUPIData.mobileNo;
                                                device.IP = FinUPIData.ip;
                                                device.LOCATION = FinUPIData.location;
                                                device.OS = FinUPIData.appOs;
                                                device.TYPE = FinUPIData.deviceType;
                                                device.GEOCODE = FinUPIData.geoCode;
                                                device.ID = FinUPIData.deviceId;
                                                pyerInfo.Address = _virtualid;
                                                pyerInfo.SequenceNumber = FinUPIData.payerSeqNum;
                                                pyerInfo.Type = FinUPIData.PERSON;
                                                pyerInfo.Code = FinUPIData.payerCode;
                                                pyerInfo.Name = payerNameEntry.FinEntryText;
                                                pyeeAccInfo.AccountNumber = _accdetails.AccountNumber;
                                                pyeeAccInfo.AccountType = _accdetails.AccountType;
                                                pyeeAccInfo.AddressType = UpiAddressType.ACCOUNT;
                                                pyeeAccInfo.Ifsc = _accdetails.Ifsc;
                                                payeeinfo.Add(new UpiPayeeDetails { Address = _accdetails.VirtualId, Type = FinUPIData.PERSON, SequenceNumber = FinUPIData.payerSeqNum, Code = FinUPIData.payerCode, Amount = MainUtility.FormatAmount(reqAmnt.FinEntryText), Name = _accdetails.CustomerName, PayeeAccountDetails = pyeeAccInfo, PayeeDeviceDetails = device });
                                                _ObjectPayRequest.IsPreApproved = true;
                                                _ObjectPayRequest.Amount = MainUtility.FormatAmount(reqAmnt.FinEntryText); ;
                                                _ObjectPayRequest.TransactionId = FinUPIData.transactionId;
                                                _ObjectPayRequest.MessageId = FinUPIData.transactionId;
                                                _ObjectPayRequest.ReferenceId = FinUPIData.transactionId;
                                                _ObjectPayRequest.Note = reqNote.FinEntryText;
                                                _ObjectPayRequest.TransactionType = "COLLECT";
                                                // Same expiry rule as the other paths: equal from
                                                // and to dates produce '00:00:00', which starts with
                                                // '00' and is sent as '1'.
                                                if (Costtt.StartsWith("00"))
                                                {
                                                    _ObjectPayRequest.CollectExpiryAfter = "1";
                                                }
                                                else
                                                {
                                                    _ObjectPayRequest.CollectExpiryAfter = Costtt;
                                                }
                                                _ObjectPayRequest.MinAmount = MainUtility.FormatAmount(reqAmnt.FinEntryText);                                                
                                                _ObjectPayRequest.PayerDetails = pyerInfo;
                                                _ObjectPayRequest.PayerDeviceDetails = device;
                                                _ObjectPayRequest.PayerAccountDetails = pyacntInfo;
                                                _ObjectPayRequest.PayeeDetails = payeeinfo;
                                                _ObjectPayRequest.MandateReq = mndReq;
                                                _ObjectPayRequest.MandateTxn = mndReqTxn;

                                            }
                                            catch (Exception)
                                            {
                                                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.TRYAGAIN, FinUPIData.msgOK);
                                                return;
                                            }
                                            // The request object itself, not this serialized text,
                                            // is what gets passed to the service below.
                                            var ValueReqData = JsonConvert.SerializeObject(_ObjectPayRequest);
                                            try
                                            {
                                            await Task.Delay(1000);
                                            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Request in progress....");
                                            string response = await service.RequestMandateCollect(_ObjectPayRequest);
                                            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                            UpiMainResponse mandateResponse = JsonConvert.DeserializeObject<UpiMainResponse>(response);
                                            if (mandateResponse.ResponseCode.Equals("000"))
                                            {
                                                await DisplayAlert(FinUPIData.BankName, mandateResponse.Response, FinUPIData.msgOK);
                                                // After success, scans the favourites for an entry
                                                // whose FavoriteVirtualAddress equals the entered
                                                // address; a match sets the page field Payeesthere,
                                                // which suppresses the save prompt. Exceptions
                                                // during the scan are swallowed so the prompt
                                                // decision still runs with whatever value
                                                // Payeesthere has.
                                                try
                                                {
                                                    var livePayees = payeevm.AllPayees;
                                                    var beneficaryVirtualdetails = "";
                                                    foreach (var item in livePayees)
                                                    {
                                                        beneficaryVirtualdetails = item.FavoriteVirtualAddress;
                                                        if (virtualAdd.FinEntryText == beneficaryVirtualdetails)
                                                        {
                                                            // This method only ever sets Payeesthere to true and
                                                            // never writes false, so the check below depends on
                                                            // the field's value before this handler ran as well
                                                            // as on this scan.
                                                            Payeesthere = true;
                                                            break;
                                                        }
                                                    }
                                                }
                                                catch (Exception)
                                                { }
                                                // Only when Payeesthere is false is the user asked
                                                // whether to save the entered virtual address as a
                                                // favourite.
                                                if (Payeesthere == false)
                                                {
                                                    if (await DisplayAlert(FinUPIData.BankName, "Do you want to add this beneficiary?", FinUPIData.msgOK, FinUPIData.msgCancel))
                                                    {
                                                        Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Request in progress....");
                                                        string Getstatus = await _fav.AdFavbeneficiary(5, payerNameEntry.FinEntryText, "", "", "", "", "", "", virtualAdd.FinEntryText, amount, "", 0);
                                                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                                        await DisplayAlert(FinUPIData.BankName, Getstatus, FinUPIData.msgOK);
                                                    }
                                                }
                                                // The page is popped whether or not a favourite was
                                                // added or the user declined the prompt.
                                                await Navigation.PopAsync();
                                            }
                                            else
                                            {
                                                // A non-success reply shows ResponseMessage and pops
                                                // the page without offering to save a favourite.
                                                await DisplayAlert(FinUPIData.BankName, mandateResponse.ResponseMessage, FinUPIData.msgOK);
                                                await Navigation.PopAsync();
                                            }
                                        }
                                            catch (Exception)
                                            {
                                                // Any exception in the send or favourite steps hides
                                                // the overlay, shows the try-again alert and
                                                // returns, so notfound is not set and the loop is
                                                // left by the return itself.
                                                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.TRYAGAIN, FinUPIData.msgOK);
                                                return;
                                            }
                                        }
                                        // Reached after this favourite's branch whether the user
                                        // confirmed or cancelled; notfound true marks that a name
                                        // matched, which stops the after-loop message, and the
                                        // break ends the walk over favourites.
                                        notfound = true;
                                        break;
                                    }
                                    else
                                    {
                                        // With an empty payee name, the entered virtual address
                                        // must not already belong to any favourite; a non-empty
                                        // name that does not match skips this block and continues
                                        // to the next favourite instead.
                                        if (vpaPayeeEntry.Text == "")
                                        {
                                        var beneficaryList = payeevm.AllPayees;
                                        var virtualdetails = "";
                                        // Isproceed ends true only when the scan finishes without
                                        // a match: each non-matching favourite sets it true, and a
                                        // matching one sets it false and breaks out of the scan.
                                        bool Isproceed = false;
                                        foreach (var item in beneficaryList)
                                        {
                                            virtualdetails = item.FavoriteVirtualAddress;
                                            if (virtualAdd.FinEntryText == virtualdetails)
                                            {

                                                // A duplicate address clears the payer name and
                                                // virtual address entries and sends nothing; the
                                                // user is told to pick the payee from the list
                                                // instead.
                                                await DisplayAlert(FinUPIData.BankName, "Payee Already Exist.Please Select payee from List!!!", FinUPIData.msgOK);
                                                payerNameEntry.FinEntryText = "";
                                                virtualAdd.FinEntryText = "";
                                                Isproceed=false;
                                                break;
                                            }
                                            else
                                            {
                                                Isproceed = true;
                                            }
                                        }
                                        // When no favourite holds the address, the same confirm,
                                        // build and send steps run as in the name-matched branch.
                                        if (Isproceed)
                                        {
                                            string amount = MainUtility.FormatAmount(reqAmnt.FinEntryText);
                                            
                                            PyaInfoData pyaResMobileNo = new PyaInfoData();
                                            if (string.IsNullOrEmpty(reqNote.FinEntryText))
                                            {
                                                reqNote.FinEntryText = "UPI Payment ";
                                                pyaResMobileNo.txnNote = reqNote.FinEntryText;
                                            }
                                            bool isConfirmed = await DisplayAlert("Confirm Details", "Virtual Address: " + _virtualid + Environment.NewLine + "Amount : "
                                                + MainUtility.PrepareAmount(amount) + Environment.NewLine + "Remark : " + reqNote.FinEntryText
                                                + Environment.NewLine + "Account No : " + creditAcc.Text.ToString() + Environment.NewLine + "Do you want to proceed?", "Confirm", "Cancel");
                                            if (isConfirmed)
                                            {
                                                UpiMainRequest _ObjectPayRequest = new UpiMainRequest();
                                                UpiPayerAccountDetails pyacntInfo = new UpiPayerAccountDetails();
                                                UpiPayeeAccountDetails pyeeAccInfo = new UpiPayeeAccountDetails();
                                                UpiPayerDetails pyerInfo = new UpiPayerDetails();
                                                UpiDeviceDetails device = new UpiDeviceDetails();
                                                UpiMandateRequest mndReq = new UpiMandateRequest();
                                                Validity validity = new Validity();
                                                UpiMandateTxn mndReqTxn = new UpiMandateTxn();
                                                List<UpiPayeeDetails> payeeinfo = new List<UpiPayeeDetails>();
                                                FinUPIData.transactionId = MainUtility.GenerateUUID();
                                                try
                                                {
                                                    // Dates are rendered with InvariantCulture, so From
                                                    // and To again become eight-character DDMMYYYY
                                                    // strings with the slashes removed.
                                                    var FromDate = fromdate.Date;
                                                    var fromDate1 = FromDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                                                    var Time = todate.Date;
                                                    var toDate1 = Time.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);


                                                    TimeSpan Result = Time - FromDate;
                                                    var Costtt = Result.ToString().Split('.')[0];
                                                    if (fromDate1.Contains("-"))
                                                    {
                                                        From = fromDate1.Replace("-", "");
                                                        To = toDate1.Replace("-", "");
                                                    }
                                                    else
                                                    {
                                                        From = fromDate1.Replace("/", "");
                                                        To = toDate1.Replace("/", "");
                                                    }
                                                    mndReq.acNum = _accdetails.AccountNumber;
                                                    mndReq.IFSC = _accdetails.Ifsc;
                                                    mndReq.umn = "";
                                                    validity.start = From;
                                                    validity.end = To;
                                                    mndReq.Validity = validity;
                                                    mndReqTxn.initiatedBy = "PAYEE";
                                                    mndReqTxn.type = "CREATE";
                                                    mndReqTxn.isSEBI = "N";
                                                    mndReqTxn.initiationMode = "ITEM00";
                                                    device.APP = FinUPIData.applicationid;
                                                    device.CAPABILITY = FinUPIData.CAPABILITY;
                                                    device.MOBILE = FinUPIData.mobileNo;
                                                    device.IP = FinUPIData.ip;
                                                    device.LOCATION = FinUPIData.location;
                                                    device.OS = FinUPIData.appOs;
                                                    device.TYPE = FinUPIData.deviceType;
                                                    device.GEOCODE = FinUPIData.geoCode;
                                                    device.ID = FinUPIData.deviceId;
                                                    pyerInfo.Address = _virtualid;
                                                    pyerInfo.SequenceNumber = FinUPIData.payerSeqNum;
                                                    pyerInfo.Type = FinUPIData.PERSON;
                                                    pyerInfo.Code = FinUPIData.payerCode;
                                                    pyerInfo.Name = payerNameEntry.FinEntryText;
                                                    pyeeAccInfo.AccountNumber = _accdetails.AccountNumber;
                                                    pyeeAccInfo.AccountType = _accdetails.AccountType;
                                                    pyeeAccInfo.AddressType = UpiAddressType.ACCOUNT;
                                                    pyeeAccInfo.Ifsc = _accdetails.Ifsc;
                                                    payeeinfo.Add(new UpiPayeeDetails { Address = _accdetails.VirtualId, Type = FinUPIData.PERSON, SequenceNumber = FinUPIData.payerSeqNum, Code = FinUPIData.payerCode, Amount = MainUtility.FormatAmount(reqAmnt.FinEntryText), Name = _accdetails.CustomerName, PayeeAccountDetails = pyeeAccInfo, PayeeDeviceDetails = device });
                                                    // Same fixed request flags as the other paths:
                                                    // pre-approved, COLLECT, and one transaction id in
                                                    // three fields.
                                                    _ObjectPayRequest.IsPreApproved = true;
                                                    _ObjectPayRequest.Amount = MainUtility.FormatAmount(reqAmnt.FinEntryText); ;
                                                    _ObjectPayRequest.TransactionId = FinUPIData.transactionId;
                                                    _ObjectPayRequest.MessageId = FinUPIData.transactionId;
                                                    _ObjectPayRequest.ReferenceId = FinUPIData.transactionId;
                                                    _ObjectPayRequest.Note = reqNote.FinEntryText;
                                                    _ObjectPayRequest.TransactionType = "COLLECT";
                                                    if (Costtt.StartsWith("00"))
                                                    {
                                                        _ObjectPayRequest.CollectExpiryAfter = "1";
                                                    }
                                                    else
                                                    {
                                                        _ObjectPayRequest.CollectExpiryAfter = Costtt;
                                                    }
                                                    _ObjectPayRequest.MinAmount = MainUtility.FormatAmount(reqAmnt.FinEntryText);                                                    
                                                    _ObjectPayRequest.PayerDetails = pyerInfo;
                                                    _ObjectPayRequest.PayerDeviceDetails = device;
                                                    _ObjectPayRequest.PayerAccountDetails = pyacntInfo;
                                                    _ObjectPayRequest.PayeeDetails = payeeinfo;
                                                    _ObjectPayRequest.MandateReq = mndReq;
                                                    _ObjectPayRequest.MandateTxn = mndReqTxn;

                                                }
                                                catch (Exception)
                                                {
                                                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.TRYAGAIN, FinUPIData.msgOK);
                                                    return;
                                                }
                                                var ValueReqData = JsonConvert.SerializeObject(_ObjectPayRequest);

                                                try
                                                {
                                                    await Task.Delay(1000);
                                                    Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Request in progress....");
                                                    string response = await service.RequestMandateCollect(_ObjectPayRequest);
                                                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                                    UpiMainResponse mandateResponse = JsonConvert.DeserializeObject<UpiMainResponse>(response);
                                                    if (mandateResponse.ResponseCode.Equals("000"))
                                                    {
                                                        await DisplayAlert(FinUPIData.BankName, mandateResponse.Response, FinUPIData.msgOK);
                                                        try
                                                        {
                                                            var livePayees = payeevm.AllPayees;
                                                            var beneficaryVirtualdetails = "";
                                                            foreach (var item in livePayees)
                                                            {
                                                                beneficaryVirtualdetails = item.FavoriteVirtualAddress;
                                                                if (virtualAdd.FinEntryText == beneficaryVirtualdetails)
                                                                {
                                                                    Payeesthere = true;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        catch (Exception)
                                                        { }
                                                        // Same guard as the name-matched path: the save
                                                        // prompt appears only while Payeesthere is false.
                                                        if (Payeesthere == false)
                                                        {
                                                            if (await DisplayAlert(FinUPIData.BankName, "Do you want to add this beneficiary?", FinUPIData.msgOK, FinUPIData.msgCancel))
                                                            {
                                                                Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Request in progress....");
                                                                string Getstatus = await _fav.AdFavbeneficiary(5, payerNameEntry.FinEntryText, "", "", "", "", "", "", virtualAdd.FinEntryText, amount, "", 0);
                                                                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                                                await DisplayAlert(FinUPIData.BankName, Getstatus, FinUPIData.msgOK);
                                                            }
                                                        }
                                                        await Navigation.PopAsync();
                                                    }
                                                    else
                                                    {
                                                        await DisplayAlert(FinUPIData.BankName, mandateResponse.ResponseMessage, FinUPIData.msgOK);
                                                        await Navigation.PopAsync();
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    // Unlike the other send paths this catch does not
                                                    // return, but control then reaches the break below
                                                    // and leaves the loop, and the after-loop message is
                                                    // skipped because onetime is still false.
                                                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.TRYAGAIN, FinUPIData.msgOK);
                                                }
                                                
                                               
                                            }
                                           }
                                            // Ends the favourites loop after handling an empty
                                            // payee name, whether the address was a duplicate, the
                                            // user cancelled, or the request was sent. Every
                                            // earlier pass with an empty name would also have
                                            // broken here, so onetime is still false and no
                                            // 'select valid payee' message follows.
                                            break;

                                        }
                                        
                                    }
                                    // Set only after a pass whose favourite name did not match a
                                    // non-empty vpaPayeeEntry; the loop then moves on to the next
                                    // favourite.
                                    onetime = true;
                                }
                                // After the loop, a non-empty name that matched no favourite
                                // leaves onetime true and notfound false. Example: favourites
                                // named 'A' and 'B' with 'C' typed give two unmatched passes, so
                                // both entries are cleared and the user is asked to pick a payee
                                // from the list.
                                if (onetime)
                                {
                                    if (notfound == false)
                                    {
                                        payerNameEntry.FinEntryText = "";
                                        virtualAdd.FinEntryText = "";
                                        await DisplayAlert(FinUPIData.BankName, "Please Select valid payee from List!!!", FinUPIData.msgOK);
                                        return;
                                    }
                                }
                            }
                          }
                            else
                            {
                                // Direct path when Payeeselect is false: no favourite matching
                                // happens before confirmation, and favourites are consulted only
                                // after a successful reply to decide on the save prompt.
                                string amount = MainUtility.FormatAmount(reqAmnt.FinEntryText);
                               
                                PyaInfoData pyaResMobileNo = new PyaInfoData();
                                if (string.IsNullOrEmpty(reqNote.FinEntryText))
                                {
                                    reqNote.FinEntryText = "UPI Payment ";
                                    pyaResMobileNo.txnNote = reqNote.FinEntryText;
                                }
                                bool isConfirmed = await DisplayAlert("Confirm Details", "Virtual Address: " + _virtualid + Environment.NewLine + "Amount : "
                                    + MainUtility.PrepareAmount(amount) + Environment.NewLine + "Remark : " + reqNote.FinEntryText
                                    + Environment.NewLine + "Account No : " + creditAcc.Text.ToString() + Environment.NewLine + "Do you want to proceed?", "Confirm", "Cancel");
                                if (isConfirmed)
                                {
                                    UpiMainRequest _ObjectPayRequest = new UpiMainRequest();
                                    UpiPayerAccountDetails pyacntInfo = new UpiPayerAccountDetails();
                                    UpiPayeeAccountDetails pyeeAccInfo = new UpiPayeeAccountDetails();
                                    UpiPayerDetails pyerInfo = new UpiPayerDetails();
                                    UpiDeviceDetails device = new UpiDeviceDetails();
                                    UpiMandateRequest mndReq = new UpiMandateRequest();
                                    Validity validity = new Validity();
                                    UpiMandateTxn mndReqTxn = new UpiMandateTxn();
                                    List<UpiPayeeDetails> payeeinfo = new List<UpiPayeeDetails>();
                                    FinUPIData.transactionId = MainUtility.GenerateUUID();
                                    try
                                    {
                                        var FromDate = fromdate.Date;
                                        // These two ToString calls pass no culture, so the '/' in
                                        // the pattern becomes the current culture's date
                                        // separator; with a '-' separator the text reads
                                        // 05-03-YYYY instead of 05/03/YYYY.
                                        var fromDate1 = FromDate.ToString("dd/MM/yyyy");
                                        var Time = todate.Date;
                                        var toDate1 = Time.ToString("dd/MM/yyyy");


                                        TimeSpan Result = Time - FromDate;
                                        var Costtt = Result.ToString().Split('.')[0];
                                        // The '-' branch exists for that culture-dependent output;
                                        // with either a '-' or a '/' separator, From and To end up
                                        // as DDMMYYYY with the separators removed.
                                        if (fromDate1.Contains("-"))
                                        {
                                            From = fromDate1.Replace("-", "");
                                            To = toDate1.Replace("-", "");
                                        }
                                        else
                                        {
                                            From = fromDate1.Replace("/", "");
                                            To = toDate1.Replace("/", "");
                                        }
                                        mndReq.acNum = _accdetails.AccountNumber;
                                        mndReq.IFSC = _accdetails.Ifsc;
                                        mndReq.umn = "";
                                        validity.start = From;
                                        validity.end = To;
                                        mndReq.Validity = validity;
                                        mndReqTxn.initiatedBy = "PAYEE";
                                        mndReqTxn.type = "CREATE";
                                        mndReqTxn.isSEBI = "N";
                                        mndReqTxn.initiationMode = "ITEM00";
                                        device.APP = FinUPIData.applicationid;
                                        device.CAPABILITY = FinUPIData.CAPABILITY;
                                        device.MOBILE = FinUPIData.mobileNo;
                                        device.IP = FinUPIData.ip;
                                        device.LOCATION = FinUPIData.location;
                                        device.OS = FinUPIData.appOs;
                                        device.TYPE = FinUPIData.deviceType;
                                        device.GEOCODE = FinUPIData.geoCode;
                                        device.ID = FinUPIData.deviceId;
                                        pyerInfo.Address = _virtualid;
                                        pyerInfo.SequenceNumber = FinUPIData.payerSeqNum;
                                        pyerInfo.Type = FinUPIData.PERSON;
                                        pyerInfo.Code = FinUPIData.payerCode;
                                        pyerInfo.Name = payerNameEntry.FinEntryText;
                                        pyeeAccInfo.AccountNumber = _accdetails.AccountNumber;
                                        pyeeAccInfo.AccountType = _accdetails.AccountType;
                                        pyeeAccInfo.AddressType = UpiAddressType.ACCOUNT;
                                        pyeeAccInfo.Ifsc = _accdetails.Ifsc;
                                        // Same single payee entry as on the other paths: own
                                        // virtual id, customer name and formatted amount from the
                                        // page state.
                                        payeeinfo.Add(new UpiPayeeDetails { Address = _accdetails.VirtualId, Type = FinUPIData.PERSON, SequenceNumber = FinUPIData.payerSeqNum, Code = FinUPIData.payerCode, Amount = MainUtility.FormatAmount(reqAmnt.FinEntryText), Name = _accdetails.CustomerName, PayeeAccountDetails = pyeeAccInfo, PayeeDeviceDetails = device });
                                        _ObjectPayRequest.IsPreApproved = true;
                                        _ObjectPayRequest.Amount = MainUtility.FormatAmount(reqAmnt.FinEntryText); ;
                                        _ObjectPayRequest.TransactionId = FinUPIData.transactionId;
                                        _ObjectPayRequest.MessageId = FinUPIData.transactionId;
                                        _ObjectPayRequest.ReferenceId = FinUPIData.transactionId;
                                        _ObjectPayRequest.Note = reqNote.FinEntryText;
                                        _ObjectPayRequest.TransactionType = "COLLECT";
                                        // A span under one day again becomes '1'; whole-day spans
                                        // send their day count as text.
                                        if (Costtt.StartsWith("00"))
                                        {
                                            _ObjectPayRequest.CollectExpiryAfter = "1";
                                        }
                                        else
                                        {
                                            _ObjectPayRequest.CollectExpiryAfter = Costtt;
                                        }
                                        _ObjectPayRequest.MinAmount = MainUtility.FormatAmount(reqAmnt.FinEntryText);                                        
                                        _ObjectPayRequest.PayerDetails = pyerInfo;
                                        _ObjectPayRequest.PayerDeviceDetails = device;
                                        _ObjectPayRequest.PayerAccountDetails = pyacntInfo;
                                        _ObjectPayRequest.PayeeDetails = payeeinfo;
                                        _ObjectPayRequest.MandateReq = mndReq;
                                        _ObjectPayRequest.MandateTxn = mndReqTxn;

                                    }
                                    catch (Exception)
                                    {
                                        await DisplayAlert(FinUPIData.BankName, FINUPIMSG.TRYAGAIN, FinUPIData.msgOK);
                                        return;
                                    }
                                    var ValueReqData = JsonConvert.SerializeObject(_ObjectPayRequest);
                                    try
                                    {
                                        await Task.Delay(1000);
                                        Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Request in progress....");
                                        // The reply is handled as on the other paths: parse into
                                        // UpiMainResponse, then branch on the '000' code.
                                        string response = await service.RequestMandateCollect(_ObjectPayRequest);
                                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                        UpiMainResponse mandateResponse = JsonConvert.DeserializeObject<UpiMainResponse>(response);
                                        if (mandateResponse.ResponseCode.Equals("000"))
                                        {
                                            await DisplayAlert(FinUPIData.BankName, mandateResponse.Response, FinUPIData.msgOK);
                                            try
                                            {
                                                var livePayees = payeevm.AllPayees;
                                                var beneficaryVirtualdetails = "";
                                                foreach (var item in livePayees)
                                                {
                                                    beneficaryVirtualdetails = item.FavoriteVirtualAddress;
                                                    if (virtualAdd.FinEntryText == beneficaryVirtualdetails)
                                                    {
                                                        Payeesthere = true;
                                                        break;
                                                    }
                                                }
                                            }
                                            catch (Exception)
                                            { }
                                            // As on the favourites-aware paths, the save prompt
                                            // depends on Payeesthere, which the scan above can
                                            // only turn true.
                                            if (Payeesthere == false)
                                            {
                                                if (await DisplayAlert(FinUPIData.BankName, "Do you want to add this beneficiary?", FinUPIData.msgOK, FinUPIData.msgCancel))
                                                {
                                                    Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Request in progress....");
                                                    string Getstatus = await _fav.AdFavbeneficiary(5, payerNameEntry.FinEntryText, "", "", "", "", "", "", virtualAdd.FinEntryText, amount, "", 0);
                                                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                                    await DisplayAlert(FinUPIData.BankName, Getstatus, FinUPIData.msgOK);
                                                }
                                            }
                                            // On success the handler returns right after popping;
                                            // a failure reply falls through to the ResponseMessage
                                            // alert below and also pops the page.
                                            await Navigation.PopAsync();
                                            return;
                                        }
                                        await DisplayAlert(FinUPIData.BankName, mandateResponse.ResponseMessage, FinUPIData.msgOK);
                                        await Navigation.PopAsync();
                                        return;
                                    }
                                    catch (Exception)
                                    {
                                        // Hides the overlay in case the throw happened while it
                                        // was still shown, then keeps the page open so the user
                                        // can tap again.
                                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                        await DisplayAlert(FinUPIData.BankName, FINUPIMSG.TRYAGAIN, FinUPIData.msgOK);
                                        return;
                                    }
                                }

                            }
                        }
                            }
                    }
                    else
                    {
                        // Offline: shows the network error text with FinUPIData.TryAgain as the
                        // button label; nothing is validated or sent, and the entries keep their
                        // values.
                        await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception not handled closer to its source makes ErrorLine visible
                    // instead of showing a dialog, and the page stays open with its entries
                    // unchanged.
                    ErrorLine.IsVisible = true;
                    ex.ToString();
                }
            }
        }
    }
}
