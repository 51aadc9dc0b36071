/*
 * A confirmation and result page for sending money: it asks the user to confirm the details, runs
 * the payment call, then offers to save the payee as a favourite beneficiary. The constructor
 * takes the payment data, the beneficiary request and a display name, and wires every button.
 * OnAppearing fills the payer-account list, and the entry's focus handlers show that list instead
 * of a keyboard. SendBtn_Clicked confirms, gets credentials from the platform UPI library, posts
 * the payment and, when the response code is "000", swaps the form for a success panel. The two
 * save handlers then name the payee through OpenTextInputAlertDialog and post benfdata.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PrineRo.Interface;
using PrineRo.Model.RequestModel;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.PublicService.Response;
using PrineRo.ViewModel;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using PrineRo.Helpers;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using Plugin.SecureStorage;
using Rg.Plugins.Popup.Services;

namespace PrineRo.Views.SendMoney
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FundTransferAccount : ContentPage
    {
        /// <summary>
        /// Payment details shared by the confirmation text, the Salt passed to the UPI library and
        /// the payment request; SendBtn_Clicked overwrites several of its fields.
        /// </summary>
        PrineRo.DataService.PyaInfoData paydata;
        /// <summary>
        /// Beneficiary request sent by both save handlers; its AccountNumber, Ifsc and trimmed
        /// Amount also fill the account success panel.
        /// </summary>
        PrineRo.Model.PublicService.Request.UpiAddFavoriteBeneficiaryRequest benfdata;
        /// <summary>
        /// Set to true in the constructor and cleared on the first OnAppearing, so the account list
        /// and UPI ID load only once per page instance.
        /// </summary>
        private bool RanOnlyOnce;
        private string Name_;

        /// <summary>
        /// Static copy of paydata.txnType taken in the constructor. SendBtn_Clicked clears
        /// paydata.txnType, so this copy is what picks the success panel. Because it is static,
        /// each new page overwrites it for all instances.
        /// </summary>
        public static string txnMode;
        private PayeeVM payeevm = new PayeeVM();
        DataServices service = new DataServices(new RestClient());
        /// <summary>
        /// Focus flag kept as a string: "2" after the payee entry gains focus, "1" after
        /// construction and on each OnAppearing; VpaPayeeEntry_Unfocused shows the account list
        /// only for "2".
        /// </summary>
        public string dataa = "1";
        /// <summary>
        /// Passed as Salt.credType when the UPI library is opened.
        /// </summary>
        public string[] cred = { "pay" };

        /// <summary>
        /// Stores the inputs, copies the name into FinUPIData.BeneNameCL and txnType into txnMode,
        /// and wires the send, focus, save and back buttons. benfdata.Amount loses its first two
        /// characters here, so "xx250" becomes "250". A string shorter than two characters makes
        /// String.Remove throw ArgumentOutOfRangeException, and the page is never built.
        /// </summary>
        public FundTransferAccount(PrineRo.DataService.PyaInfoData payinfo, PrineRo.Model.PublicService.Request.UpiAddFavoriteBeneficiaryRequest benfinfo, string name_)
        {
            InitializeComponent();
            paydata = payinfo;
            benfdata = benfinfo;
            benfdata.Amount = benfdata.Amount.Remove(0, 2);
            sendBtn.Clicked += SendBtn_Clicked;
            RanOnlyOnce = true;
            Name_ = name_;
            FinUPIData.BeneNameCL = name_;
            txnMode = paydata.txnType;
            vpaPayeeEntry.Focused += VpaPayeeEntry_Focused;
            vpaPayeeEntry.Unfocused += VpaPayeeEntry_Unfocused;
            dataa = "1";
            #region -----Popup buttons ---
            savebenevpa.Clicked += Savebenevpa_Clicked;
            savebeneacc.Clicked += Savebeneacc_Clicked;
            backbtn.Clicked += Backbtn_Clicked;
            backbtnAcc.Clicked += BackbtnAcc_Clicked;
            #endregion
        }

        /// <summary>
        /// Back button of the account success panel; it leaves the whole send flow by popping to
        /// the root page.
        /// </summary>
        private async void BackbtnAcc_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopToRootAsync();
        }

        /// <summary>
        /// Back button of the virtual-ID success panel, with the same pop to the root.
        /// </summary>
        private async void Backbtn_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopToRootAsync();
        }

        /// <summary>
        /// Asks for a name and posts benfdata through AddFavBenef. Code "000" shows Response and
        /// pops to root. Code "100" shows ResponseMessage and asks again, at most three posts in
        /// all; any other code, or a non-"000" third reply, shows ResponseMessage and pops to root.
        /// An empty first answer (cancel) does nothing.
        /// </summary>
        public async void Savebeneacc_Clicked(object sender, EventArgs e)
        {
            try
            {
                string prm = await OpenTextInputAlertDialog();
                // OpenTextInputAlertDialog returns an empty string on cancel or failure, so this
                // check is what stops a save without a name.
                if (!string.IsNullOrEmpty(prm.ToString().ToString()))
                {
                    benfdata.Name = prm;

                    UserDialogs.Instance.ShowLoading("Saving your beneficiary....");

                    // The loading dialog opened just above must be hidden on every path; the catch
                    // below hides it again in case this call or the deserialisation throws.
                    var json = await service.AddFavBenef(benfdata);

                    UserDialogs.Instance.HideLoading();

                    UpiMainResponse addPayeesObj1 = JsonConvert.DeserializeObject<UpiMainResponse>(json);


                    // "000" is the only code treated as success; ResponseCode must be non-null or
                    // Equals throws and the catch shows the network error.
                    if (addPayeesObj1.ResponseCode.Equals("000"))
                    {
                        await DisplayAlert(FinUPIData.BankName, addPayeesObj1.Response, FinUPIData.msgOK);
                        await Navigation.PopToRootAsync();
                    }

                    else if (addPayeesObj1.ResponseCode.Equals("100"))
                    {
                        await DisplayAlert(FinUPIData.BankName, addPayeesObj1.ResponseMessage, FinUPIData.msgOK);
                        prm = await OpenTextInputAlertDialog();
                        benfdata.Name = prm;
                        UserDialogs.Instance.ShowLoading("Saving your beneficiary....");

                        var json2 = await service.AddFavBenef(benfdata);

                        UserDialogs.Instance.HideLoading();

                        addPayeesObj1 = JsonConvert.DeserializeObject<UpiMainResponse>(json2);


                        if (addPayeesObj1.ResponseCode.Equals("000"))
                        {
                            await DisplayAlert(FinUPIData.BankName, addPayeesObj1.Response, FinUPIData.msgOK);
                            await Navigation.PopToRootAsync();
                        }

                        else if (addPayeesObj1.ResponseCode.Equals("100"))
                        {
                            await DisplayAlert(FinUPIData.BankName, addPayeesObj1.ResponseMessage, FinUPIData.msgOK);
                            prm = await OpenTextInputAlertDialog();
                            benfdata.Name = prm;
                            UserDialogs.Instance.ShowLoading("Saving your beneficiary....");

                            var json3 = await service.AddFavBenef(benfdata);

                            UserDialogs.Instance.HideLoading();

                            addPayeesObj1 = JsonConvert.DeserializeObject<UpiMainResponse>(json3);


                            if (addPayeesObj1.ResponseCode.Equals("000"))
                            {
                                await DisplayAlert(FinUPIData.BankName, addPayeesObj1.Response, FinUPIData.msgOK);
                                await Navigation.PopToRootAsync();
                            }

                            else
                            {
                                await DisplayAlert(FinUPIData.BankName, addPayeesObj1.ResponseMessage, FinUPIData.msgOK);
                                await Navigation.PopToRootAsync();
                            }
                        }

                        else
                        {
                            await DisplayAlert(FinUPIData.BankName, addPayeesObj1.ResponseMessage, FinUPIData.msgOK);
                            await Navigation.PopToRootAsync();
                        }
                    }

                    else
                    {
                        await DisplayAlert(FinUPIData.BankName, addPayeesObj1.ResponseMessage, FinUPIData.msgOK);
                        await Navigation.PopToRootAsync();
                    }

                }
            }
            catch (Exception ed)
            {
                // Any exception, such as a failed call or unparsable JSON, hides the loading
                // dialog and shows the generic network message; the page stays where it is.
                ed.ToString();
                UserDialogs.Instance.HideLoading();
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.msgOK);
            }
        }

        /// <summary>
        /// Save button on the virtual-ID success panel. It follows the same three-attempt logic as
        /// Savebeneacc_Clicked and also posts the shared benfdata, with only Name changed.
        /// </summary>
        public async void Savebenevpa_Clicked(object sender, EventArgs e)
        {
            try
            {

                string prm = await OpenTextInputAlertDialog();


                // Empty means the dialog was cancelled or failed, and then nothing is posted.
                if (!string.IsNullOrEmpty(prm.ToString().ToString()))
                {

                    benfdata.Name = prm;

                    UserDialogs.Instance.ShowLoading("Saving your beneficiary....");

                    var json = await service.AddFavBenef(benfdata);

                    UserDialogs.Instance.HideLoading();

                    UpiMainResponse addPayeesObj1 = JsonConvert.DeserializeObject<UpiMainResponse>(json);


                    // "000" shows Response and pops to root; "100" reprompts; any other code shows
                    // ResponseMessage and pops to root.
                    if (addPayeesObj1.ResponseCode.Equals("000"))
                    {
                        await DisplayAlert(FinUPIData.BankName, addPayeesObj1.Response, FinUPIData.msgOK);
                        await Navigation.PopToRootAsync();
                    }

                    else if (addPayeesObj1.ResponseCode.Equals("100"))
                    {
                        await DisplayAlert(FinUPIData.BankName, addPayeesObj1.ResponseMessage, FinUPIData.msgOK);
                        prm = await OpenTextInputAlertDialog();
                        benfdata.Name = prm;
                        UserDialogs.Instance.ShowLoading("Saving your beneficiary....");

                        var json1 = await service.AddFavBenef(benfdata);

                        UserDialogs.Instance.HideLoading();

                        addPayeesObj1 = JsonConvert.DeserializeObject<UpiMainResponse>(json1);


                        if (addPayeesObj1.ResponseCode.Equals("000"))
                        {
                            await DisplayAlert(FinUPIData.BankName, addPayeesObj1.Response, FinUPIData.msgOK);
                            await Navigation.PopToRootAsync();
                        }

                        else if (addPayeesObj1.ResponseCode.Equals("100"))
                        {
                            await DisplayAlert(FinUPIData.BankName, addPayeesObj1.ResponseMessage, FinUPIData.msgOK);
                            prm = await OpenTextInputAlertDialog();
                            benfdata.Name = prm;
                            UserDialogs.Instance.ShowLoading("Saving your beneficiary....");

                            var json2 = await service.AddFavBenef(benfdata);

                            UserDialogs.Instance.HideLoading();

                            addPayeesObj1 = JsonConvert.DeserializeObject<UpiMainResponse>(json2);


                            if (addPayeesObj1.ResponseCode.Equals("000"))
                            {
                                await DisplayAlert(FinUPIData.BankName, addPayeesObj1.Response, FinUPIData.msgOK);
                                await Navigation.PopToRootAsync();
                            }

                            else
                            {
                                await DisplayAlert(FinUPIData.BankName, addPayeesObj1.ResponseMessage, FinUPIData.msgOK);
                                await Navigation.PopToRootAsync();
                            }
                        }

                        else
                        {
                            await DisplayAlert(FinUPIData.BankName, addPayeesObj1.ResponseMessage, FinUPIData.msgOK);
                            await Navigation.PopToRootAsync();
                        }
                    }

                    else
                    {
                        await DisplayAlert(FinUPIData.BankName, addPayeesObj1.ResponseMessage, FinUPIData.msgOK);
                        await Navigation.PopToRootAsync();
                    }

                }
            }
            catch (Exception ex)
            {
                // Same handling as the account version: hide any loading dialog and show the
                // network error.
                ex.ToString();
                UserDialogs.Instance.HideLoading();
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.msgOK);
            }



        }

        /// <summary>
        /// Completes the focus trick started in VpaPayeeEntry_Focused: after a focus, dataa is "2"
        /// and the account list is shown. If dataa is "1", as set in the constructor and
        /// OnAppearing, the list is hidden.
        /// </summary>
        async void VpaPayeeEntry_Unfocused(object sender, FocusEventArgs e)
        {
            if (dataa.Equals("2"))
            {
                vpaPayees_.IsVisible = true;
            }
            else
            {
                vpaPayees_.IsVisible = false;
            }
        }

        /// <summary>
        /// Hides the soft keyboard through the IKeyboardHide dependency service, so the entry works
        /// as a trigger for the account list rather than for typing. It then marks the focus for
        /// the unfocus handler.
        /// </summary>
        void VpaPayeeEntry_Focused(object sender, FocusEventArgs e)
        {
            DependencyService.Get<IKeyboardHide>().HideKeyboard();
            dataa = "2";
        }

        /// <summary>
        /// Copies the tapped item's ToString text, one of payeevm.MaskedAccounts, into the entry.
        /// SendBtn_Clicked later splits that text on '(' to find the account, so "1234(ABC)" yields
        /// the key "1234". The error line and list are hidden again.
        /// </summary>
        async void vpaPayeeList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            vpaPayeeEntry.Text = e.Item.ToString();
            ErrorLine.IsVisible = false;
            vpaPayees_.IsVisible = false;
        }
        /// <summary>
        /// Checks the session and network, validates the entry, builds a confirmation text for
        /// txnType "0" to "4" and, on Yes, runs the payment. The button is disabled while this runs
        /// and re-enabled at the end on every path, including the session-timeout one.
        /// </summary>
        async void SendBtn_Clicked(object sender, EventArgs e)
        {
            // When sessionTimeOut returns false, the whole navigation stack is replaced by a new
            // login page instead of sending.
            if (!PrineRo.Helpers.TSession.sessionTimeOut(PrineRo.ObvaTro.FinUPIData.setOlderDate))
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
            }
            else
            {
                // Blocks repeat taps while the awaits below are pending; the assignment after the
                // if/else turns it back on.
                sendBtn.IsEnabled = false;

                if (MainUtility.IsNetworkOK())
                {
                    try
                    {
                        // A null Text makes ToString throw, and the outer catch then shows
                        // ErrorLine as well, so null and empty entries both end in the same error
                        // line.
                        if (string.IsNullOrEmpty(vpaPayeeEntry.Text.ToString()))
                        {
                            ErrorLine.IsVisible = true;
                        }
                        else
                        {
                            try
                            {

                                string msg = null;
                                // txnType selects the confirmation text: "0" virtual ID with name,
                                // "1" account and IFSC, "2" mobile and MMID, "3" Aadhaar and IIN,
                                // "4" Aadhaar only. Any other value leaves msg null.
                                if (paydata.txnType == "0")
                                {
                                    msg = "Name : " + Name_ + System.Environment.NewLine + "Virtual ID : " + paydata.payeeName + System.Environment.NewLine + "Amount : " + paydata.amount;

                                }
                                else if (paydata.txnType == "1")
                                {
                                    //acc
                                    msg = "Account No : " + paydata.accNum + System.Environment.NewLine + "IFSC : " + paydata.ifsc + System.Environment.NewLine + "Amount : " + paydata.amount;

                                }
                                else if (paydata.txnType == "2")
                                {
                                    //mobile
                                    msg = "Mobile No : " + paydata.mobileNo + System.Environment.NewLine + "MMID : " + paydata.mmid + System.Environment.NewLine + "Amount : " + paydata.amount;

                                }
                                else if (paydata.txnType == "3")
                                {
                                    //aadhaar mm
                                    msg = "Aadhaar No: " + paydata.adharno + System.Environment.NewLine + "IIN : " + paydata.iin + System.Environment.NewLine + "Amount : " + paydata.amount;

                                }
                                else if (paydata.txnType == "4")
                                {
                                    //aadhaar
                                    msg = "Aadhaar No : " + paydata.adharno + System.Environment.NewLine + "Amount : " + paydata.amount;

                                }
                                // The alert returns true only for "Yes"; "No" skips the payment
                                // and falls through to re-enabling the button.
                                var action = await DisplayAlert("Do you want to proceed ? ", msg, "Yes", "No");

                                if (action)
                                {
                                    // Only the part before the first '(' is kept as the payer
                                    // account key; text without '(' is used whole.
                                    string[] payeeAcc = vpaPayeeEntry.Text.Split('(');

                                    paydata.accNum = payeeAcc[0];

                                    // Looks up the selected payer account. Its VirtualId,
                                    // CustomerName, account number, type, IFSC and CredsAllowed
                                    // feed the Salt and the request below.
                                    UpiRegisteredAccounts accountdetails = payeevm.GetAccountCredAllowed(payeeAcc[0]);

                                    paydata.BankName = accountdetails.BankName;

                                    // The formatted amount is written back to paydata, so the
                                    // Salt, the payee entry, the request and the virtual-ID
                                    // success panel all use the same string.
                                    paydata.amount = MainUtility.FormatAmount(paydata.amount);

                                    // Cleared after confirmation; the success branch relies on the
                                    // static txnMode, which still holds the constructor's value.
                                    paydata.txnType = null;

                                    // These static FinUPIData values are set before openUPILibray
                                    // is called.
                                    FinUPIData.LibcredAlowed = accountdetails.CredsAllowed;

                                    FinUPIData.LibCallType = FinUPIData.SENDMONEY;

                                    // One generated ID serves both the Salt (wrapped in a
                                    // one-element array, as its txnId field takes an array) and
                                    // the request's TransactionId.
                                    FinUPIData.transactionId = MainUtility.GenerateUUID();

                                    string[] txnID = { FinUPIData.transactionId };

                                    Salt salt2 = new Salt
                                    {
                                        appId = FinUPIData.applicationid,
                                        payeeAddr = paydata.payeeName,
                                        payerAddr = accountdetails.VirtualId,
                                        deviceId = FinUPIData.deviceId,
                                        mobileNumber = FinUPIData.mobileNo,
                                        txnAmount = paydata.amount,
                                        txnId = txnID,
                                        credType = cred
                                    };

                                    // If the library is not ready nothing else happens: no message
                                    // is shown and the button is re-enabled at the end.
                                    if (MainUtility.IsReadyToOpenLib())
                                    {
                                        // The credential list returned by the platform library
                                        // becomes the request's CredDetails, so it must come back
                                        // before the request is built.
                                        List<UpiCredDetails> udd = await DependencyService.Get<IClService>().openUPILibray(salt2, paydata, FinUPIData.deviceId, FinUPIData.mobileNo);

                                        UpiDeviceDetails udObj = new UpiDeviceDetails();
                                        UpiPayerDetails upObj = new UpiPayerDetails();
                                        UpiPayerAccountDetails upaObj = new UpiPayerAccountDetails();
                                        List<UpiPayeeDetails> upeObj = new List<UpiPayeeDetails>();
                                        UpiMainRequest _ObjectPayRequest = new UpiMainRequest();
                                        UpiPaymentTxn upt = new UpiPaymentTxn();
                                        // Fetch the device details

                                        //mandatory
                                        udObj.APP = FinUPIData.applicationid;
                                        // APP, CAPABILITY and MOBILE are the device fields marked
                                        // mandatory; the rest come from FinUPIData as they stand.
                                        udObj.CAPABILITY = FinUPIData.CAPABILITY;
                                        udObj.MOBILE = FinUPIData.mobileNo;
                                        //end

                                        udObj.IP = FinUPIData.ip;
                                        udObj.LOCATION = FinUPIData.location;
                                        udObj.OS = FinUPIData.appOs;
                                        udObj.TYPE = FinUPIData.deviceType;
                                        udObj.GEOCODE = FinUPIData.geoCode;
                                        udObj.ID = FinUPIData.deviceId;

                                        // The payer is identified by the selected account's
                                        // virtual ID, with the PERSON type and the sequence number
                                        // and code held in FinUPIData.
                                        upObj.Address = accountdetails.VirtualId;
                                        upObj.SequenceNumber = FinUPIData.payerSeqNum;
                                        upObj.Type = FinUPIData.PERSON;
                                        upObj.Code = FinUPIData.payerCode;
                                        upObj.Name = accountdetails.CustomerName;

                                        upaObj.AccountNumber = accountdetails.AccountNumber;
                                        upaObj.AccountType = accountdetails.AccountType;
                                        // The payer account is addressed by account number, type
                                        // and IFSC rather than by virtual address.
                                        upaObj.AddressType = UpiAddressType.ACCOUNT;
                                        upaObj.Ifsc = accountdetails.Ifsc;

                                        // The single payee carries the same formatted amount as
                                        // the request, and reuses the payer sequence number and
                                        // payer code.
                                        upeObj.Add(new UpiPayeeDetails
                                        {
                                            Address = paydata.payeeName,
                                            Type = FinUPIData.PERSON,
                                            SequenceNumber = FinUPIData.payerSeqNum,
                                            Code = FinUPIData.payerCode,
                                            Amount = paydata.amount
                                        });



                                        // Both payment fields are sent as "00".
                                        upt.initiationMode = "00";
                                        upt.purpose = "00";




                                        //mandatory
                                        _ObjectPayRequest.PaymentTxn = upt;
                                        _ObjectPayRequest.Amount = paydata.amount;                       //mandatory
                                        _ObjectPayRequest.TransactionId = FinUPIData.transactionId;                 //mandatory
                                        _ObjectPayRequest.Note = paydata.txnNote;                        //mandatory
                                        // Fixed "PAY" type, alongside the pay credential type
                                        // passed to the library.
                                        _ObjectPayRequest.TransactionType = "PAY";                       //mandatory
                                        _ObjectPayRequest.CredDetails = udd;                             //mandatory
                                        _ObjectPayRequest.PayerDetails = upObj;                          //mandatory
                                        _ObjectPayRequest.PayerDeviceDetails = udObj;                    //mandatory
                                        _ObjectPayRequest.PayerAccountDetails = upaObj;                  //mandatory
                                        _ObjectPayRequest.PayeeDetails = upeObj;                         //mandatory






                                        // Waits one second after the library returns, before the
                                        // loading dialog and the payment call.
                                        await Task.Delay(1000);


                                        UserDialogs.Instance.ShowLoading("Fund Transfer in progress....");
                                        // The loading dialog is hidden right after this call; if
                                        // the call throws, the inner catch hides it instead.
                                        var json = await service.GetUpiPayment(_ObjectPayRequest);
                                        UserDialogs.Instance.HideLoading();
                                        UpiMainResponse _PayResponse = JsonConvert.DeserializeObject<UpiMainResponse>(json);
                                        // Only "000" switches to a success panel; the choice
                                        // between the two panels comes from txnMode, not from
                                        // paydata.txnType, which is now null.
                                        if (_PayResponse.ResponseCode.Equals("000"))
                                        {
                                            // Virtual-ID panel: shows paydata.payeeName, Name_ and
                                            // the formatted amount, and plays the success sound.
                                            if(txnMode =="0")
                                            {
                                                try
                                                {
                                                    normalstack.IsVisible = false;
                                                    benificiaryAccno.IsVisible = false;
                                                    benificiaryvirtualID.IsVisible = true;

                                                    benevirtualID.Text = paydata.payeeName;
                                                    benename.Text = Name_;
                                                    beneamount.Text = paydata.amount;
                                                    var _sound = Plugin.SimpleAudioPlayer.CrossSimpleAudioPlayer.CreateSimpleAudioPlayer();
                                                    _sound.Load("UPI_Mogo_3_sec.mp3");
                                                    _sound.Play();
                                                    // The save button appears only when
                                                    // FundTransfer.UsedPayee is false; the back button
                                                    // is shown in both cases.
                                                    if(!FundTransfer.UsedPayee)
                                                    {
                                                        savebenevpa.IsVisible = true;
                                                        backbtn.IsVisible = true;
                                                    } 
                                                    else
                                                    {
                                                        savebenevpa.IsVisible = false;
                                                        backbtn.IsVisible = true;
                                                    }



                                                }
                                                catch (Exception efg)
                                                {
                                                    // A failure while switching panels or playing the
                                                    // sound is swallowed, leaving whatever visibility
                                                    // changes already ran.
                                                    efg.ToString();
                                                }
                                            }

                                            else
                                            {
                                                // Account panel for every other txnMode: it shows
                                                // benfdata's account number, IFSC and the amount
                                                // trimmed in the constructor, not paydata.amount.
                                                try
                                                {
                                                    normalstack.IsVisible = false;
                                                    benificiaryvirtualID.IsVisible = false;
                                                    benificiaryAccno.IsVisible = true;

                                                    beneAccNo.Text = benfdata.AccountNumber;
                                                    beneifsccode.Text = benfdata.Ifsc;
                                                    beneifscamount.Text = benfdata.Amount;
                                                    var _sound2 = Plugin.SimpleAudioPlayer.CrossSimpleAudioPlayer.CreateSimpleAudioPlayer();
                                                    _sound2.Load("UPI_Mogo_3_sec.mp3");
                                                    _sound2.Play();
                                                    if (!FundTransfer.UsedPayee)
                                                    {
                                                        savebeneacc.IsVisible = true;
                                                        backbtnAcc.IsVisible = true;
                                                    }
                                                    else
                                                    {
                                                        savebeneacc.IsVisible = false;
                                                        backbtnAcc.IsVisible = true;
                                                    }



                                                }
                                                catch (Exception fg)
                                                {
                                                    fg.ToString();
                                                }
                                            }

                                        }
                                        else
                                        {
                                            // A failed payment shows the server message and pops
                                            // only this page, unlike the save handlers, which pop
                                            // to root.
                                            await DisplayAlert(FinUPIData.BankName, _PayResponse.ResponseMessage, FinUPIData.msgOK);
                                            await Navigation.PopAsync();
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any exception from the lookup, the library or the payment call
                                // hides the loading dialog and shows the network error; the page
                                // stays.
                                ex.Message.ToString();
                                UserDialogs.Instance.HideLoading();
                                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.msgOK);
                            }


                        }
                    }
                    catch (Exception ex)
                    {
                        // Reached mainly when the entry text is null; the error line is reused for
                        // it.
                        ErrorLine.IsVisible = true;
                        ex.ToString();
                    }




                }
                else
                {
                    // No network: nothing is sent and the alert offers the TryAgain button text.
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                }
            }


            sendBtn.IsEnabled = true;
        }

        /// <summary>
        /// Shows a name popup and waits on its PageClosedTask. It returns the accepted text, or ""
        /// on cancel or on any exception, which also pops to root. OK completes the task only for
        /// text that is non-empty and does not start with '.' or a space. Otherwise a validation
        /// label is shown and the popup stays open: "abc" returns "abc", while ".abc" or " abc"
        /// shows the second label.
        /// </summary>
        private async Task<string> OpenTextInputAlertDialog()
        {
            InputAlertDialogBase<string> popup;
            string result = "";
            try
            {
                TextInputView tinput = new TextInputView("Enter the beneficiary name", "Enter here...", "OK", "Cancel", "Please Enter Name");
                popup = new InputAlertDialogBase<string>(tinput);

                tinput.CloseButtonEventHandler += (sender, obj) =>
                {
                    if (string.IsNullOrEmpty(((TextInputView)sender).TextInputResult))
                    {
                        ((TextInputView)sender).IsValidationLabelVisible = true;
                        ((TextInputView)sender).IsValidationLabelVisibleTwo = false;
                    }
                    else if (((TextInputView)sender).TextInputResult.StartsWith("."))
                    {
                        ((TextInputView)sender).IsValidationLabelVisible = false;
                        ((TextInputView)sender).IsValidationLabelVisibleTwo = true;
                    }
                    else if (((TextInputView)sender).TextInputResult.StartsWith(" "))
                    {
                        ((TextInputView)sender).IsValidationLabelVisible = false;
                        ((TextInputView)sender).IsValidationLabelVisibleTwo = true;
                    }
                    else
                    {
                        ((TextInputView)sender).IsValidationLabelVisible = false;
                        ((TextInputView)sender).IsValidationLabelVisibleTwo = false;
                        // The only path that completes with text; the first branch shows the first
                        // validation label for empty input.
                        popup.PageClosedTaskCompletionSource.SetResult(((TextInputView)sender).TextInputResult);
                    }
                };
                // Cancel starts a pop to root without awaiting it and completes the task with an
                // empty string, which callers read as "do not save".
                tinput.cancelButtonEventHandler += (sender, obj) =>
                {
                    Navigation.PopToRootAsync();
                    popup.PageClosedTaskCompletionSource.SetResult(string.Empty);
                };
                // The popup must be pushed before awaiting PageClosedTask, since only its buttons
                // complete that task.
                await PopupNavigation.PushAsync(popup, true);

                result = await popup.PageClosedTask;

                // The popup is removed only after a result arrives, whether from OK or from
                // cancel.
                await PopupNavigation.PopAsync(true);
            }
            catch (Exception e)
            {
                e.ToString();
                await Navigation.PopToRootAsync();
            }
            return result;
        }

        /// <summary>
        /// Every appearance resets the focus flag and re-enables the send button. Only the first
        /// appearance reads the stored virtual address into the UPI ID label and loads the accounts
        /// behind a loading dialog. It then binds MaskedAccounts to the list.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            dataa = "1";
            sendBtn.IsEnabled = true;
            if (RanOnlyOnce)
            {
                RanOnlyOnce = false;
                sendBtn.IsEnabled = true;
                // Reads the "VirtaulSetting" key, defaulting to null, in which case the label
                // shows only "UPI ID: ".
                var vpa = CrossSecureStorage.Current.GetValue("VirtaulSetting", null);
                upiidtext.Text = "UPI ID: " + vpa;

                UserDialogs.Instance.ShowLoading("Fetching your Accounts..");
                await payeevm.GetAllDetails();
                UserDialogs.Instance.HideLoading();

                // The list is bound only after GetAllDetails finishes, so the items the user can
                // tap always come from this load.
                vpaPayees_.ItemsSource = payeevm.MaskedAccounts;
            }
        }
    }
}
