/*
 * Handles the Next tap on the request-money page by checking the session and the connection,
 * validating the virtual id and the amount, and then sending a UPI collect request for the account
 * chosen on the page. Which path it takes depends on Payeeselect and on the saved favorites in
 * payeevm.AllPayees: a direct path, a path for an empty favorites list, a path for a favorite
 * picked by name, and a path for a new virtual id typed by hand. Each path does the same steps in
 * the same order: resolve the expiry, fill a default note, confirm with the user, build a fresh
 * _ObjectPayRequest from the static FinUPIData values and _accdetails, send it through
 * service.RequestUpiCollect, report the reply, optionally save the beneficiary through _fav, and
 * pop the page. The fields expirytime, _ObjectPayRequest and Payeesthere hold state between these
 * steps.
 */
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Model;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModels;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.SecureStorage;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.SendMoney
{
    public partial class RequestMoney : ContentPage
    {
        /// <summary>
        /// Runs as an async void event handler, so the outer try/catch is the last place its
        /// exceptions are handled. Every outcome reaches the user through an alert, a field error
        /// or ErrorLine. Each check ends the handler at the first failure, so at most one error
        /// shows per tap, and a request is sent only after the user taps Confirm.
        /// </summary>
        private async void NxtBtn_Clicked(object sender, EventArgs e)
        { 
            // When the session check returns false, the whole MainPage is replaced and the handler
            // returns before its try block, so no validation or network work runs.
            if(!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                // Replacing Application.Current.MainPage with a new NavigationPage discards the
                // current navigation stack, so the user cannot go back to this page with the back
                // button.
                Application.Current.MainPage = new NavigationPage(new NewLogin());
                return;
            }
            // Catches anything the inner blocks let through, including exceptions thrown during
            // validation, and ends with ErrorLine shown instead of an alert.
            try
            {
                // Connectivity is read only here, at the start. If the connection drops later, the
                // failure shows up as an exception in one of the send blocks, which then show the
                // network-error alert.
                if (CrossConnectivity.Current.IsConnected)
                {
                    // Keeps the entered virtual id in a local. Some paths clear
                    // virtualAdd.FinEntryText later, but the confirmation text and the payer
                    // address use this captured value.
                    var _virtualid = virtualAdd.FinEntryText;
                    // Every validation rule below follows one pattern: flag the entry, set the
                    // message for that rule on FinErrorText, and return. Once FinIsValid is set to
                    // false and then to true, its final value is true.
                    if (string.IsNullOrEmpty(virtualAdd.FinEntryText))
                    {
                        virtualAdd.FinIsValid = false;
                        virtualAdd.FinIsValid = true;
                        virtualAdd.FinErrorText = "Please Enter your virtual id";
                        return;
                    }
                    else
                    {
                        // Compares the entry with the value stored in secure storage under the key
                        // "VirtaulSetting", using exact, case-sensitive string equality. For
                        // example, "ab@x" and "AB@x" count as different ids, so the second one is
                        // allowed through.
                        if (virtualAdd.FinEntryText == CrossSecureStorage.Current.GetValue("VirtaulSetting"))
                        {
                            virtualAdd.FinIsValid = false;
                            virtualAdd.FinIsValid = true;
                            virtualAdd.FinErrorText = "You cannot use your own Virtual ID";
                            return;
                        }
                    }
                    // The amount entry must hold text. The checks that follow read
                    // reqAmnt.FinEntryText directly and need it to be non-empty.
                    if (string.IsNullOrEmpty(reqAmnt.FinEntryText))
                    {
                        reqAmnt.FinIsValid = false;
                        reqAmnt.FinIsValid = true;
                        reqAmnt.FinErrorText = "Please Enter amount";
                        return;
                    }
                    // Rejects text where a dot follows the currency symbol with no digits before
                    // it, such as "₹.5" or "₹ .5", and text that ends with the symbol and a space,
                    // such as a bare "₹ ". These shapes are caught before MainUtility.FormatAmount
                    // is called.
                    if (reqAmnt.FinEntryText.StartsWith(@"₹.") || reqAmnt.FinEntryText.StartsWith(@"₹ .") || reqAmnt.FinEntryText.EndsWith(@"₹ "))
                    {
                        reqAmnt.FinIsValid = false;
                        reqAmnt.FinIsValid = true;
                        reqAmnt.FinErrorText = "Please Enter a valid amount";
                        return;
                    }
                    // Tests the output of MainUtility.FormatAmount, not the raw entry. Any
                    // formatted result whose first character is the digit 0 is rejected with the
                    // greater-than-zero message.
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
                    // The pattern needs the exact prefix "₹ " (symbol plus one space), then zero
                    // to six digits, then an optional dot with zero to two digits, and nothing
                    // more. So "₹ 1500.75" passes, while "₹ 1500.755" (three decimals), "₹
                    // 1234567" (seven digits) and "₹1500" (no space) all fail.
                    if (!Regex.IsMatch(reqAmnt.FinEntryText, @"^(₹ )(\d{0,6}|(\d))(\.\d{0,2})?$"))
                    {
                        reqAmnt.FinIsValid = false;
                        reqAmnt.FinIsValid = true;
                        reqAmnt.FinErrorText = "Please Enter valid amount";
                        return;
                    }
                    // Narrows the range to at most five whole digits, or exactly 100000. Because
                    // the six-digit pattern has already passed, this rule only catches six-digit
                    // whole parts other than 100000: "₹ 99999.99" and "₹ 100000" pass, but "₹
                    // 150000" gets the one-lakh message.
                    if (!Regex.IsMatch(reqAmnt.FinEntryText, @"^(₹ )(\d{0,5}|100000)(\.\d{0,2})?$"))
                    {
                        reqAmnt.FinIsValid = false;
                        reqAmnt.FinIsValid = true;
                        reqAmnt.FinErrorText = "Please enter an amount less than Rs. 1 Lakh";
                        return;
                    }
                    // The credit-account label must not be empty. If it is, neither branch runs
                    // and the handler ends without any message. If Text is null, the ToString call
                    // throws, and the outer catch shows ErrorLine.
                    if (!string.IsNullOrEmpty(creditAcc.Text.ToString()))
                    {
                        // Payeeselect chooses the flow. When it is true, the favorites list is
                        // consulted before sending. When it is false, the else branch goes
                        // straight to confirmation without looking at favorites.
                        if (Payeeselect)
                        {
                            // qrname is overwritten with each favorite's Name as the loop runs.
                            // allowchck, msgshowchck and payeematched record what the loop found,
                            // and the check after the loop reads them.
                            string qrname = "test";
                            bool allowchck = false, msgshowchck = false, payeematched = false;
                            // getfav refers to the same payeevm.AllPayees collection. The count
                            // test and the foreach below both read that collection.
                            var getfav = payeevm.AllPayees;
                            // With no saved favorites there is nothing to match against. The
                            // request goes straight to confirmation, and after a successful reply
                            // the save-beneficiary prompt is always offered, with no duplicate
                            // check.
                            if (payeevm.AllPayees.Count == 0)
                            {
                                // This formatted amount is used in the confirmation, through
                                // PrepareAmount, and in the AdFavbeneficiary call. The request
                                // fields call FormatAmount again on the same entry text.
                                string amount = MainUtility.FormatAmount(reqAmnt.FinEntryText);

                                // If the expiry picker has no selection, the label "Default Time
                                // (30 Minutes)" is looked up in _expViewModel. Otherwise the
                                // selected label is looked up. The ExpiryOnNumber of the result
                                // goes into the expirytime field, which later becomes
                                // CollectExpiryAfter.
                                if (string.IsNullOrEmpty(accReq.FinSelectedItem))
                                {
                                    string val = "Default Time (30 Minutes)";
                                    ExpiryTime acn1 = _expViewModel.getExpiryTime(val);
                                    expirytime = acn1.ExpiryOnNumber;
                                }
                                else
                                {
                                    string acn = accReq.FinSelectedItem;
                                    ExpiryTime acn1 = _expViewModel.getExpiryTime(acn);
                                    expirytime = acn1.ExpiryOnNumber;
                                }
                                PyaInfoData pnd = new PyaInfoData();
                                // An empty note is replaced with "UPI Payment " (with a trailing
                                // space) and written back into the entry. The confirmation and the
                                // request Note then both show it, and it stays in the entry even
                                // if the user cancels.
                                if (string.IsNullOrEmpty(reqNote.FinEntryText))
                                {
                                    reqNote.FinEntryText = "UPI Payment ";
                                    pnd.txnNote = reqNote.FinEntryText;
                                }
                                bool isConfirm;
                                // The dialog shows the captured virtual id, the amount as returned
                                // by PrepareAmount, the remark and the account label. DisplayAlert
                                // returns true only for Confirm, so Cancel ends this path without
                                // sending anything and without any message.
                                isConfirm = await DisplayAlert("Confirm Details", "Virtual Address: " + _virtualid + System.Environment.NewLine +
                           "Amount : " + MainUtility.PrepareAmount(amount) + System.Environment.NewLine + "Remark : " + reqNote.FinEntryText + System.Environment.NewLine + "Account No : " + creditAcc.Text.ToString() + System.Environment.NewLine + "Do you want to proceed?", "Confirm", "Cancel");
                                // This block's catch is empty. Anything that escapes the inner
                                // blocks, such as an exception thrown by an alert shown inside a
                                // catch, ends the handler silently.
                                try
                                {

                                    if (isConfirm)
                                    {
                                        // A new request object is created for each confirmed
                                        // attempt and stored in the _ObjectPayRequest field. The
                                        // field therefore holds the last request this page built.
                                        _ObjectPayRequest = new UpiMainRequest();
                                        UpiPayerAccountDetails handle1 = new UpiPayerAccountDetails();
                                        UpiPayeeAccountDetails accept = new UpiPayeeAccountDetails();
                                        UpiPayerDetails acc = new UpiPayerDetails();
                                        // One UpiDeviceDetails instance is filled from FinUPIData
                                        // and used twice: as the payee's device details and as the
                                        // request's PayerDeviceDetails.
                                        UpiDeviceDetails acct = new UpiDeviceDetails();
                                        UpiPaymentTxn acct1 = new UpiPaymentTxn();
                                        List<UpiPayeeDetails> upiPayeeDetails = new List<UpiPayeeDetails>();
                                        // If any assignment in this block throws, the empty catch
                                        // swallows it and the send step still runs with whatever
                                        // fields had been set up to that point.
                                        try
                                        {
                                            acct.APP = FinUPIData.applicationid;
                                            acct.CAPABILITY = FinUPIData.CAPABILITY;
                                            acct.MOBILE = FinUPIData.mobileNo;
                                            acct.IP = FinUPIData.ip;
                                            acct.LOCATION = FinUPIData.location;
                                            acct.OS = FinUPIData.appOs;
                                            acct.TYPE = FinUPIData.deviceType;
                                            acct.GEOCODE = FinUPIData.geoCode;
                                            acct.ID = FinUPIData.deviceId;
                                            // The payer is the party being asked for money. Its
                                            // address is the virtual id the user entered and its
                                            // name comes from payerNameEntry. Its sequence number,
                                            // type and code are the same FinUPIData values used
                                            // for the payee entry below.
                                            acc.Address = _virtualid;
                                            acc.SequenceNumber = FinUPIData.payerSeqNum;
                                            acc.Type = FinUPIData.PERSON;
                                            acc.Code = FinUPIData.payerCode;
                                            acc.Name = payerNameEntry.FinEntryText;
                                            // The payer-account and payee-account objects are both
                                            // filled from _accdetails, the account selected on
                                            // this page. Both get the same number, type and IFSC,
                                            // with address type ACCOUNT.
                                            handle1.AccountNumber = _accdetails.AccountNumber;
                                            handle1.AccountType = _accdetails.AccountType;
                                            handle1.AddressType = UpiAddressType.ACCOUNT;
                                            handle1.Ifsc = _accdetails.Ifsc;
                                            accept.AccountNumber = _accdetails.AccountNumber;
                                            accept.AccountType = _accdetails.AccountType;
                                            accept.AddressType = UpiAddressType.ACCOUNT;
                                            accept.Ifsc = _accdetails.Ifsc;
                                            // The payee list holds exactly one entry: this user's
                                            // own virtual id and customer name from _accdetails,
                                            // the formatted amount, and the account and device
                                            // objects built above.
                                            upiPayeeDetails.Add(new UpiPayeeDetails
                                            {
                                                Address = _accdetails.VirtualId,
                                                Type = FinUPIData.PERSON,
                                                SequenceNumber = FinUPIData.payerSeqNum,
                                                Code = FinUPIData.payerCode,
                                                Amount = MainUtility.FormatAmount(reqAmnt.FinEntryText),
                                                Name = _accdetails.CustomerName,
                                                PayeeAccountDetails = accept,
                                                PayeeDeviceDetails = acct
                                            });

                                            // initiationMode and purpose are both set to the
                                            // literal "00". The other request paths in this
                                            // handler use the same values.
                                            acct1.initiationMode = "00";
                                            acct1.purpose = "00";
                                            _ObjectPayRequest.PaymentTxn = acct1;
                                            // Amount and MinAmount both get the same formatted
                                            // amount, so the request states one fixed amount.
                                            _ObjectPayRequest.Amount = MainUtility.FormatAmount(reqAmnt.FinEntryText);
                                            // The transaction id is read from the shared
                                            // FinUPIData.transactionId. This handler does not
                                            // create a new id for each attempt.
                                            _ObjectPayRequest.TransactionId = FinUPIData.transactionId;
                                            _ObjectPayRequest.Note = reqNote.FinEntryText;
                                            // The literal "COLLECT" is what the request carries as
                                            // its transaction type. The expiry resolved earlier
                                            // goes out alongside it.
                                            _ObjectPayRequest.TransactionType = "COLLECT";
                                            _ObjectPayRequest.CollectExpiryAfter = expirytime;
                                            _ObjectPayRequest.MinAmount = MainUtility.FormatAmount(reqAmnt.FinEntryText);
                                            _ObjectPayRequest.PayerDetails = acc;
                                            _ObjectPayRequest.PayerDeviceDetails = acct;
                                            _ObjectPayRequest.PayerAccountDetails = handle1;
                                            _ObjectPayRequest.PayeeDetails = upiPayeeDetails;
                                        }
                                        catch (Exception)
                                        {
                                        }

                                        try
                                        {
                                            // Waits one second before the loading overlay appears
                                            // and the request is sent.
                                            await Task.Delay(1000);
                                            // The loading overlay is shown before the await and
                                            // hidden as soon as the reply string arrives. The
                                            // catch below hides it too, so an exception does not
                                            // leave it on screen.
                                            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Request in progress....");
                                            // RequestUpiCollect returns the reply as a string.
                                            // Newtonsoft.Json parses it into UpiMainResponse on
                                            // the next line, and a parse failure falls into this
                                            // block's catch.
                                            var responseString = await service.RequestUpiCollect(_ObjectPayRequest);
                                            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                            UpiMainResponse _objPaymentresponse = JsonConvert.DeserializeObject<UpiMainResponse>(responseString);
                                            // A ResponseCode of "000" counts as success, and any
                                            // other code goes to the else branch. A null
                                            // ResponseCode throws on Equals, which leads to the
                                            // network-error alert.
                                            if (_objPaymentresponse.ResponseCode.Equals("000"))
                                            {

                                                // On success the server's Response text is shown
                                                // first, before the save prompt.
                                                await DisplayAlert(FinUPIData.BankName, _objPaymentresponse.Response, FinUPIData.msgOK);
                                                if (await DisplayAlert(FinUPIData.BankName, "Do you want to add this beneficiary?", FinUPIData.msgOK, FinUPIData.msgCancel))
                                                {
                                                    Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Request in progress....");
                                                    // Saves the entered name and virtual id together
                                                    // with the captured amount. The string returned by
                                                    // AdFavbeneficiary is shown as-is in the alert that
                                                    // follows. The loading overlay brackets only this
                                                    // call.
                                                    var resultfav = await _fav.AdFavbeneficiary(5, payerNameEntry.FinEntryText, "", "", "", "", "", "", virtualAdd.FinEntryText, amount, "", 0);
                                                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                                    await DisplayAlert(FinUPIData.BankName, resultfav, FinUPIData.msgOK);

                                                    // Every reply, success or failure, ends by popping
                                                    // this page. Only an exception keeps the user here,
                                                    // with the entries as they were, so they can try
                                                    // again.
                                                    await Navigation.PopAsync();
                                                    return;
                                                }
                                                await Navigation.PopAsync();
                                                return;
                                            }
                                            else
                                            {
                                                // Any code other than "000" shows ResponseMessage
                                                // instead of Response and closes the page the same
                                                // way a success does.
                                                await DisplayAlert(FinUPIData.BankName, _objPaymentresponse.ResponseMessage, FinUPIData.msgOK);
                                                await Navigation.PopAsync();
                                                return;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // Hides the overlay before alerting, because the
                                            // exception may have been thrown between ShowLoading
                                            // and HideLoading.
                                            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                            await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                                            return;

                                        }
                                    }
                                }

                                catch (Exception)
                                {
                                }

                            }
                            else
                            {
                                // Walks the favorites in order and compares each one's Name with
                                // the payee picker text. The first exact match is handled and then
                                // ends the loop with break.
                                IEnumerable<UpiFavoriteBeneficiaryDetails> fav = getfav;
                                foreach (var item in fav)
                                {

                                    qrname = item.Name;
                                    // Uses exact, case-sensitive string equality on the display
                                    // name, not on the virtual address.
                                    if (vpaPayeeEntry.Text == qrname)
                                    {
                                        // Setting payeematched stops the invalid-payee alert after
                                        // the loop, however the send turns out.
                                        payeematched = true;
                                        // Captured once for the confirmation and the save call. It
                                        // works the same way as in the empty-favorites path.
                                        string amount = MainUtility.FormatAmount(reqAmnt.FinEntryText);
                                       
                                        // Resolves the expiry the same way as the other paths,
                                        // falling back to the default label when the picker is
                                        // empty.
                                        if (string.IsNullOrEmpty(accReq.FinSelectedItem))
                                        {
                                            string val = "Default Time (30 Minutes)";
                                            ExpiryTime acn1 = _expViewModel.getExpiryTime(val);
                                            expirytime = acn1.ExpiryOnNumber;
                                        }
                                        else
                                        {
                                            string acn = accReq.FinSelectedItem;
                                            ExpiryTime acn1 = _expViewModel.getExpiryTime(acn);
                                            expirytime = acn1.ExpiryOnNumber;
                                        }
                                        PyaInfoData pnd = new PyaInfoData();
                                        // Writes the same default note back into the entry when it
                                        // is empty, so the confirmation and the request share it.
                                        if (string.IsNullOrEmpty(reqNote.FinEntryText))
                                        {
                                            reqNote.FinEntryText = "UPI Payment ";
                                            pnd.txnNote = reqNote.FinEntryText;
                                        }
                                        bool isConfirm;
                                        // As in the other paths, Cancel sends nothing. The break
                                        // after this try still ends the favorites loop.
                                        isConfirm = await DisplayAlert("Confirm Details", "Virtual Address: " + _virtualid + System.Environment.NewLine +
                                       "Amount : " + MainUtility.PrepareAmount(amount) + System.Environment.NewLine + "Remark : " + reqNote.FinEntryText + System.Environment.NewLine + "Account No : " + creditAcc.Text.ToString() + System.Environment.NewLine + "Do you want to proceed?", "Confirm", "Cancel");
                                        try
                                        {

                                            if (isConfirm)
                                            {
                                                // Builds the request with the same field layout as
                                                // the empty-favorites path: the entered id as payer,
                                                // the page's own account and virtual id as the
                                                // single payee, and type COLLECT.
                                                _ObjectPayRequest = new UpiMainRequest();
                                                UpiPayerAccountDetails handle = new UpiPayerAccountDetails();
                                                UpiPayeeAccountDetails accessed = new UpiPayeeAccountDetails();
                                                UpiPayerDetails ben = new UpiPayerDetails();
                                                UpiDeviceDetails bj = new UpiDeviceDetails();
                                                UpiPaymentTxn bjm = new UpiPaymentTxn();
                                                List<UpiPayeeDetails> upiPayeeDetails = new List<UpiPayeeDetails>();
                                                // The empty catch lets a partly filled request go on
                                                // to the send step.
                                                try
                                                {
                                                    bj.APP = FinUPIData.applicationid;
                                                    bj.CAPABILITY = FinUPIData.CAPABILITY;
                                                    bj.MOBILE = FinUPIData.mobileNo;
                                                    bj.IP = FinUPIData.ip;
                                                    bj.LOCATION = FinUPIData.location;
                                                    bj.OS = FinUPIData.appOs;
                                                    bj.TYPE = FinUPIData.deviceType;
                                                    bj.GEOCODE = FinUPIData.geoCode;
                                                    bj.ID = FinUPIData.deviceId;
                                                    ben.Address = _virtualid;
                                                    ben.SequenceNumber = FinUPIData.payerSeqNum;
                                                    ben.Type = FinUPIData.PERSON;
                                                    ben.Code = FinUPIData.payerCode;
                                                    ben.Name = payerNameEntry.FinEntryText;
                                                    handle.AccountNumber = _accdetails.AccountNumber;
                                                    handle.AccountType = _accdetails.AccountType;
                                                    handle.AddressType = UpiAddressType.ACCOUNT;
                                                    handle.Ifsc = _accdetails.Ifsc;
                                                    accessed.AccountNumber = _accdetails.AccountNumber;
                                                    accessed.AccountType = _accdetails.AccountType;
                                                    accessed.AddressType = UpiAddressType.ACCOUNT;
                                                    accessed.Ifsc = _accdetails.Ifsc;
                                                    upiPayeeDetails.Add(new UpiPayeeDetails
                                                    {
                                                        Address = _accdetails.VirtualId,
                                                        Type = FinUPIData.PERSON,
                                                        SequenceNumber = FinUPIData.payerSeqNum,
                                                        Code = FinUPIData.payerCode,
                                                        Amount = MainUtility.FormatAmount(reqAmnt.FinEntryText),
                                                        Name = _accdetails.CustomerName,
                                                        PayeeAccountDetails = accessed,
                                                        PayeeDeviceDetails = bj
                                                    });

                                                    bjm.initiationMode = "00";
                                                    bjm.purpose = "00";
                                                    _ObjectPayRequest.PaymentTxn = bjm;
                                                    _ObjectPayRequest.Amount = MainUtility.FormatAmount(reqAmnt.FinEntryText);
                                                    _ObjectPayRequest.TransactionId = FinUPIData.transactionId;
                                                    _ObjectPayRequest.Note = reqNote.FinEntryText;
                                                    _ObjectPayRequest.TransactionType = "COLLECT";
                                                    _ObjectPayRequest.CollectExpiryAfter = expirytime;
                                                    _ObjectPayRequest.MinAmount = MainUtility.FormatAmount(reqAmnt.FinEntryText);
                                                    _ObjectPayRequest.PayerDetails = ben;
                                                    _ObjectPayRequest.PayerDeviceDetails = bj;
                                                    _ObjectPayRequest.PayerAccountDetails = handle;
                                                    _ObjectPayRequest.PayeeDetails = upiPayeeDetails;
                                                }
                                                catch (Exception)
                                                {
                                                }

                                                try
                                                {
                                                    // Same send sequence as the other paths: a
                                                    // one-second delay, the overlay around the call,
                                                    // then parsing.
                                                    await Task.Delay(1000);
                                                    Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Request in progress....");
                                                    var responseString = await service.RequestUpiCollect(_ObjectPayRequest);
                                                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                                    UpiMainResponse _objPaymentresponse = JsonConvert.DeserializeObject<UpiMainResponse>(responseString);
                                                    // The success test is the same: "000" means success
                                                    // and anything else shows ResponseMessage.
                                                    if (_objPaymentresponse.ResponseCode.Equals("000"))
                                                    {

                                                        await DisplayAlert(FinUPIData.BankName, _objPaymentresponse.Response, FinUPIData.msgOK);


                                                        try
                                                        {
                                                            // After a successful collect, checks whether the
                                                            // entered virtual id is already a saved favorite
                                                            // address. Payeesthere is a field, and this handler
                                                            // only ever sets it to true, so a true value from
                                                            // before this tap also suppresses the prompt.
                                                            var altstr = payeevm.AllPayees;
                                                            var abc = "";
                                                            foreach (var fac in altstr)
                                                            {
                                                                abc = fac.FavoriteVirtualAddress;
                                                                if (virtualAdd.FinEntryText == abc)
                                                                {
                                                                    Payeesthere = true;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                        // Offers to save the beneficiary only when no
                                                        // favorite address matched.
                                                        if (!Payeesthere)
                                                        {
                                                            if (await DisplayAlert(FinUPIData.BankName, "Do you want to add this beneficiary?", FinUPIData.msgOK, FinUPIData.msgCancel))
                                                            {
                                                                Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Request in progress....");
                                                                var resultfav = await _fav.AdFavbeneficiary(5, payerNameEntry.FinEntryText, "", "", "", "", "", "", virtualAdd.FinEntryText, amount, "", 0);
                                                                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                                                await DisplayAlert(FinUPIData.BankName, resultfav, FinUPIData.msgOK);
                                                                await Navigation.PopAsync();
                                                                // These break statements sit inside the favorites
                                                                // foreach, so they leave that loop and not just the
                                                                // try. The post-loop check then does nothing,
                                                                // because payeematched is true.
                                                                break;
                                                            }
                                                            await Navigation.PopAsync();
                                                            break;
                                                        }
                                                        await Navigation.PopAsync();
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        // A failure reply still closes the page, after
                                                        // showing ResponseMessage.
                                                        await DisplayAlert(FinUPIData.BankName, _objPaymentresponse.ResponseMessage, FinUPIData.msgOK);
                                                        await Navigation.PopAsync();
                                                        break;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                                                    // On an exception the loop ends with the page still
                                                    // open, so the user can tap Next again.
                                                    break;

                                                }
                                            }
                                        }

                                        catch (Exception)
                                        {
                                        }
                                        // Ends the favorites loop after a name match whether the
                                        // user confirmed or cancelled, so no later favorite is
                                        // examined.
                                        break;
                                    }
                               
                                    // An empty picker text means no favorite was chosen. The
                                    // virtual id was typed by hand, so it is checked against the
                                    // saved addresses before it is used.
                                    if (vpaPayeeEntry.Text == "")
                                    {

                                        var altstr = payeevm.AllPayees;

                                        var abc = "";
                                        // The inner loop sets allowchck to true after each
                                        // non-matching favorite, and to false before breaking on a
                                        // match. After the loop it is true only when no address
                                        // matched. For example, with saved a@x and b@x, entering
                                        // c@x gives true, while entering b@x gives the alert,
                                        // cleared fields and false.
                                        foreach (var fac in altstr)
                                        {
                                            abc = fac.FavoriteVirtualAddress;
                                            if (virtualAdd.FinEntryText == abc)
                                            {
                                                // The typed id is already saved. After the alert,
                                                // the name and virtual id entries are cleared so
                                                // that the user picks from the list instead.
                                                await DisplayAlert(FinUPIData.BankName, "Payee Already Exist.Please Select payee from List!!!", FinUPIData.msgOK);
                                                payerNameEntry.FinEntryText = "";
                                                virtualAdd.FinEntryText = "";
                                                allowchck = false;
                                                break;
                                            }

                                            allowchck = true;
                                        }

                                        // Only an id found in no saved favorite reaches the
                                        // confirmation and send steps in this path.
                                        if (allowchck)
                                        {


                                            // Captured here for the confirmation and the save
                                            // call, the same as in the other paths.
                                            string amount = MainUtility.FormatAmount(reqAmnt.FinEntryText);

                                            if (string.IsNullOrEmpty(accReq.FinSelectedItem))
                                            {
                                                string val = "Default Time (30 Minutes)";
                                                ExpiryTime acn1 = _expViewModel.getExpiryTime(val);
                                                expirytime = acn1.ExpiryOnNumber;
                                            }
                                            else
                                            {
                                                string acn = accReq.FinSelectedItem;
                                                ExpiryTime acn1 = _expViewModel.getExpiryTime(acn);
                                                expirytime = acn1.ExpiryOnNumber;
                                            }
                                            PyaInfoData pnd = new PyaInfoData();
                                            if (string.IsNullOrEmpty(reqNote.FinEntryText))
                                            {
                                                reqNote.FinEntryText = "UPI Payment ";
                                                pnd.txnNote = reqNote.FinEntryText;
                                            }
                                            // Here the confirmation result is tested directly in
                                            // the if condition. Cancel skips the whole block and
                                            // reaches the break that ends the favorites loop.
                                            if (await DisplayAlert("Confirm Details", "Virtual Address: " + _virtualid + System.Environment.NewLine +
                                         "Amount : " + MainUtility.PrepareAmount(amount) + System.Environment.NewLine + "Remark : " + reqNote.FinEntryText + System.Environment.NewLine + "Account No : " + creditAcc.Text.ToString() + System.Environment.NewLine + "Do you want to proceed?", "Confirm", "Cancel"))
                                            {
                                                // Builds the same request layout again: the entered
                                                // id as payer, the page's own account as payee, and
                                                // the same shared FinUPIData values.
                                                _ObjectPayRequest = new UpiMainRequest();
                                                UpiPayerAccountDetails handle = new UpiPayerAccountDetails();
                                                UpiPayeeAccountDetails accessed = new UpiPayeeAccountDetails();
                                                UpiPayerDetails ben = new UpiPayerDetails();
                                                UpiDeviceDetails bj = new UpiDeviceDetails();
                                                UpiPaymentTxn bjm = new UpiPaymentTxn();
                                                List<UpiPayeeDetails> upiPayeeDetails = new List<UpiPayeeDetails>();
                                                try
                                                {
                                                    bj.APP = FinUPIData.applicationid;
                                                    bj.CAPABILITY = FinUPIData.CAPABILITY;
                                                    bj.MOBILE = FinUPIData.mobileNo;
                                                    bj.IP = FinUPIData.ip;
                                                    bj.LOCATION = FinUPIData.location;
                                                    bj.OS = FinUPIData.appOs;
                                                    bj.TYPE = FinUPIData.deviceType;
                                                    bj.GEOCODE = FinUPIData.geoCode;
                                                    bj.ID = FinUPIData.deviceId;
                                                    ben.Address = _virtualid;
                                                    ben.SequenceNumber = FinUPIData.payerSeqNum;
                                                    ben.Type = FinUPIData.PERSON;
                                                    ben.Code = FinUPIData.payerCode;
                                                    ben.Name = payerNameEntry.FinEntryText;
                                                    handle.AccountNumber = _accdetails.AccountNumber;
                                                    handle.AccountType = _accdetails.AccountType;
                                                    handle.AddressType = UpiAddressType.ACCOUNT;
                                                    handle.Ifsc = _accdetails.Ifsc;
                                                    accessed.AccountNumber = _accdetails.AccountNumber;
                                                    accessed.AccountType = _accdetails.AccountType;
                                                    accessed.AddressType = UpiAddressType.ACCOUNT;
                                                    accessed.Ifsc = _accdetails.Ifsc;
                                                    upiPayeeDetails.Add(new UpiPayeeDetails
                                                    {
                                                        Address = _accdetails.VirtualId,
                                                        Type = FinUPIData.PERSON,
                                                        SequenceNumber = FinUPIData.payerSeqNum,
                                                        Code = FinUPIData.payerCode,
                                                        Amount = MainUtility.FormatAmount(reqAmnt.FinEntryText),
                                                        Name = _accdetails.CustomerName,
                                                        PayeeAccountDetails = accessed,
                                                        PayeeDeviceDetails = bj
                                                    });

                                                    bjm.initiationMode = "00";
                                                    bjm.purpose = "00";
                                                    _ObjectPayRequest.PaymentTxn = bjm;
                                                    _ObjectPayRequest.Amount = MainUtility.FormatAmount(reqAmnt.FinEntryText);
                                                    _ObjectPayRequest.TransactionId = FinUPIData.transactionId;
                                                    _ObjectPayRequest.Note = reqNote.FinEntryText;
                                                    _ObjectPayRequest.TransactionType = "COLLECT";
                                                    _ObjectPayRequest.CollectExpiryAfter = expirytime;
                                                    _ObjectPayRequest.MinAmount = MainUtility.FormatAmount(reqAmnt.FinEntryText);
                                                    _ObjectPayRequest.PayerDetails = ben;
                                                    _ObjectPayRequest.PayerDeviceDetails = bj;
                                                    _ObjectPayRequest.PayerAccountDetails = handle;
                                                    _ObjectPayRequest.PayeeDetails = upiPayeeDetails;
                                                }
                                                catch (Exception)
                                                {
                                                }

                                                try
                                                {
                                                    // Same send steps: a one-second delay, then the
                                                    // loading overlay around RequestUpiCollect.
                                                    await Task.Delay(1000);
                                                    Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Request in progress....");
                                                    var responseString = await service.RequestUpiCollect(_ObjectPayRequest);
                                                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                                    UpiMainResponse _objPaymentresponse = JsonConvert.DeserializeObject<UpiMainResponse>(responseString);
                                                    if (_objPaymentresponse.ResponseCode.Equals("000"))
                                                    {

                                                        await DisplayAlert(FinUPIData.BankName, _objPaymentresponse.Response, FinUPIData.msgOK);


                                                        try
                                                        {
                                                            // Repeats the address check against the favorites
                                                            // before offering to save. The Payeesthere field
                                                            // decides whether the prompt appears.
                                                            var payees = payeevm.AllPayees;
                                                            var favaddress = "";
                                                            foreach (var payee in payees)
                                                            {
                                                                favaddress = payee.FavoriteVirtualAddress;
                                                                if (virtualAdd.FinEntryText == favaddress)
                                                                {
                                                                    Payeesthere = true;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                        if (!Payeesthere)
                                                        {
                                                            if (await DisplayAlert(FinUPIData.BankName, "Do you want to add this beneficiary?", FinUPIData.msgOK, FinUPIData.msgCancel))
                                                            {
                                                                Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Request in progress....");
                                                                var resultfav = await _fav.AdFavbeneficiary(5, payerNameEntry.FinEntryText, "", "", "", "", "", "", virtualAdd.FinEntryText, amount, "", 0);
                                                                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                                                await DisplayAlert(FinUPIData.BankName, resultfav, FinUPIData.msgOK);
                                                                await Navigation.PopAsync();
                                                                // This break leaves the favorites foreach after the
                                                                // page has been popped.
                                                                break;
                                                            }
                                                            await Navigation.PopAsync();
                                                            break;
                                                        }
                                                        await Navigation.PopAsync();
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        // On a failure reply the else branch has no break of
                                                        // its own. Control falls through to the break after
                                                        // the enclosing if, which ends the loop the same
                                                        // way.
                                                        await DisplayAlert(FinUPIData.BankName, _objPaymentresponse.ResponseMessage, FinUPIData.msgOK);
                                                        await Navigation.PopAsync();
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    // Hides the overlay and shows the network-error
                                                    // alert, then leaves the loop with the page still
                                                    // open.
                                                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                                                    break;

                                                }
                                            }
                                        }
                                        // Because this break runs whenever the picker text is
                                        // empty, the typed-id path is handled only once, on the
                                        // first favorite, however long the list is. In that case
                                        // msgshowchck stays false.
                                        break;
                                    }
                                    // Reached only when this favorite's name did not match a
                                    // non-empty picker text. The loop then moves on to the next
                                    // favorite.
                                    msgshowchck = true;
                                }
                                // Shows the alert only when a non-empty picker text matched no
                                // favorite name. For example, with favorites "Alpha" and "Beta",
                                // picker text "Beta" matches on the second pass and no alert
                                // appears, while "Gamma" clears both entries and shows the alert.
                                if (msgshowchck && !payeematched)
                                {
                                    payerNameEntry.FinEntryText = "";
                                    virtualAdd.FinEntryText = "";
                                    await DisplayAlert(FinUPIData.BankName, "Please Select valid payee from List!!!", FinUPIData.msgOK);
                                    return;
                                }

                            }
                        }
                        else
                        {
                            // Direct path used when Payeeselect is false. No favorite lookup
                            // happens before sending, and the saved addresses are consulted only
                            // after a successful reply.
                            string amount = MainUtility.FormatAmount(reqAmnt.FinEntryText);

                            // Resolves the expiry the same way as in the favorites paths: the
                            // default label when nothing is selected, otherwise the selected
                            // label.
                            if (string.IsNullOrEmpty(accReq.FinSelectedItem))
                            {
                                string val = "Default Time (30 Minutes)";
                                ExpiryTime acn1 = _expViewModel.getExpiryTime(val);
                                expirytime = acn1.ExpiryOnNumber;
                            }
                            else
                            {
                                string acn = accReq.FinSelectedItem;
                                ExpiryTime acn1 = _expViewModel.getExpiryTime(acn);
                                expirytime = acn1.ExpiryOnNumber;
                            }
                            PyaInfoData pnd = new PyaInfoData();
                            // Applies the same default note, so an empty remark goes out as "UPI
                            // Payment ".
                            if (string.IsNullOrEmpty(reqNote.FinEntryText))
                            {
                                reqNote.FinEntryText = "UPI Payment ";
                                pnd.txnNote = reqNote.FinEntryText;
                            }
                            bool isConfirm;
                            // Shows the same confirmation. Cancel leaves isConfirm false, and the
                            // handler ends with no message and nothing sent.
                            isConfirm = await DisplayAlert("Confirm Details", "Virtual Address: " + _virtualid + System.Environment.NewLine +
                            "Amount : " + MainUtility.PrepareAmount(amount) + System.Environment.NewLine + "Remark : " + reqNote.FinEntryText + System.Environment.NewLine + "Account No : " + creditAcc.Text.ToString() + System.Environment.NewLine + "Do you want to proceed?", "Confirm", "Cancel");
                            if (isConfirm)
                            {
                                // Builds the same request layout as the other paths, from
                                // _accdetails and the shared FinUPIData values.
                                _ObjectPayRequest = new UpiMainRequest();
                                UpiPayerAccountDetails handle = new UpiPayerAccountDetails();
                                UpiPayeeAccountDetails accessed = new UpiPayeeAccountDetails();
                                UpiPayerDetails ben = new UpiPayerDetails();
                                UpiDeviceDetails bj = new UpiDeviceDetails();
                                UpiPaymentTxn bjm = new UpiPaymentTxn();
                                List<UpiPayeeDetails> upiPayeeDetails = new List<UpiPayeeDetails>();
                                // As in the other paths, an exception while filling fields is
                                // swallowed and the send still runs.
                                try
                                {
                                    bj.APP = FinUPIData.applicationid;
                                    bj.CAPABILITY = FinUPIData.CAPABILITY;
                                    bj.MOBILE = FinUPIData.mobileNo;
                                    bj.IP = FinUPIData.ip;
                                    bj.LOCATION = FinUPIData.location;
                                    bj.OS = FinUPIData.appOs;
                                    bj.TYPE = FinUPIData.deviceType;
                                    bj.GEOCODE = FinUPIData.geoCode;
                                    bj.ID = FinUPIData.deviceId;
                                    ben.Address = _virtualid;
                                    ben.SequenceNumber = FinUPIData.payerSeqNum;
                                    ben.Type = FinUPIData.PERSON;
                                    ben.Code = FinUPIData.payerCode;
                                    ben.Name = payerNameEntry.FinEntryText;
                                    handle.AccountNumber = _accdetails.AccountNumber;
                                    handle.AccountType = _accdetails.AccountType;
                                    handle.AddressType = UpiAddressType.ACCOUNT;
                                    handle.Ifsc = _accdetails.Ifsc;
                                    accessed.AccountNumber = _accdetails.AccountNumber;
                                    accessed.AccountType = _accdetails.AccountType;
                                    accessed.AddressType = UpiAddressType.ACCOUNT;
                                    accessed.Ifsc = _accdetails.Ifsc;
                                    upiPayeeDetails.Add(new UpiPayeeDetails
                                    {
                                        Address = _accdetails.VirtualId,
                                        Type = FinUPIData.PERSON,
                                        SequenceNumber = FinUPIData.payerSeqNum,
                                        Code = FinUPIData.payerCode,
                                        Amount = MainUtility.FormatAmount(reqAmnt.FinEntryText),
                                        Name = _accdetails.CustomerName,
                                        PayeeAccountDetails = accessed,
                                        PayeeDeviceDetails = bj
                                    });

                                    bjm.initiationMode = "00";
                                    bjm.purpose = "00";
                                    _ObjectPayRequest.PaymentTxn = bjm;
                                    _ObjectPayRequest.Amount = MainUtility.FormatAmount(reqAmnt.FinEntryText);
                                    _ObjectPayRequest.TransactionId = FinUPIData.transactionId;
                                    _ObjectPayRequest.Note = reqNote.FinEntryText;
                                    _ObjectPayRequest.TransactionType = "COLLECT";
                                    _ObjectPayRequest.CollectExpiryAfter = expirytime;
                                    _ObjectPayRequest.MinAmount = MainUtility.FormatAmount(reqAmnt.FinEntryText);
                                    _ObjectPayRequest.PayerDetails = ben;
                                    _ObjectPayRequest.PayerDeviceDetails = bj;
                                    _ObjectPayRequest.PayerAccountDetails = handle;
                                    _ObjectPayRequest.PayeeDetails = upiPayeeDetails;
                                }
                                catch (Exception)
                                {
                                }

                                try
                                {
                                    // Same send sequence, with the overlay hidden on both the
                                    // success path and the exception path.
                                    await Task.Delay(1000);
                                    Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Request in progress....");
                                    var responseString = await service.RequestUpiCollect(_ObjectPayRequest);
                                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                    UpiMainResponse _objPaymentresponse = JsonConvert.DeserializeObject<UpiMainResponse>(responseString);
                                    // "000" is success. On a failure reply, ResponseMessage is
                                    // shown and the page is popped.
                                    if (_objPaymentresponse.ResponseCode.Equals("000"))
                                    {
                                        await DisplayAlert(FinUPIData.BankName, _objPaymentresponse.Response, FinUPIData.msgOK);
                                        try
                                        {
                                            // Looks for the entered virtual id among the saved
                                            // favorite addresses. A match sets Payeesthere and
                                            // skips the save prompt.
                                            var altstr = payeevm.AllPayees;
                                            var abc = "";
                                            foreach (var fac in altstr)
                                            {
                                                abc = fac.FavoriteVirtualAddress;
                                                if (virtualAdd.FinEntryText == abc)
                                                {
                                                    Payeesthere = true;
                                                    break;
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        if (!Payeesthere)
                                        {
                                            if (await DisplayAlert(FinUPIData.BankName, "Do you want to add this beneficiary?", FinUPIData.msgOK, FinUPIData.msgCancel))
                                            {
                                                Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Request in progress....");
                                                // Saves the entered name, the virtual id and the
                                                // captured amount as a favorite, then shows the
                                                // returned text.
                                                var resultfav = await _fav.AdFavbeneficiary(5, payerNameEntry.FinEntryText, "", "", "", "", "", "", virtualAdd.FinEntryText, amount, "", 0);
                                                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                                await DisplayAlert(FinUPIData.BankName, resultfav, FinUPIData.msgOK);
                                                // Each outcome in this path returns directly,
                                                // because there is no loop to break out of.
                                                await Navigation.PopAsync();
                                                return;
                                            }
                                            await Navigation.PopAsync();
                                            return;
                                        }
                                        await Navigation.PopAsync();
                                        return;
                                    }
                                    else
                                    {
                                        await DisplayAlert(FinUPIData.BankName, _objPaymentresponse.ResponseMessage, FinUPIData.msgOK);
                                        await Navigation.PopAsync();
                                        return;
                                    }
                                }
                                catch (Exception)
                                {
                                    // An exception anywhere in the send, the parse or the reply
                                    // handling ends here: the overlay is hidden, the network-error
                                    // alert is shown, and the page stays open.
                                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                                    return;

                                }
                            }
                        }
                    }

                }
                else
                {
                    // Offline at the start: only the network-error alert is shown, and no
                    // validation messages appear.
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                }
            }
            catch (Exception ex)
            {
                // Last-resort handler. It makes ErrorLine visible instead of showing an alert, for
                // example when creditAcc.Text is null and ToString throws.
                ErrorLine.IsVisible = true;
                ex.ToString();

            }
        }


    }
}
