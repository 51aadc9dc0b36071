/*
 * A form page for adding a payee ("beneficiary"), identified either by a virtual payment address
 * or by an account number with IFSC. Picking an identifier type clears every entry and shows only
 * the fields that type needs. When a virtual ID is entered, the page checks it locally and then
 * asks a view model to validate it for the user's first registered account. A successful check
 * fills the name field with the returned name and locks it. The add button runs the session and
 * connectivity checks and an ordered validation chain that stops at the first failing rule. It
 * then checks whether the beneficiary already exists before sending the add request.
 */
using System;
using PrineRo.Helpers;
using System.Text.RegularExpressions;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PrineRo.DataService;
using PrineRo.Views.MasterViews;
using PrineRo.ViewModel;
using System.Net.Http;
using PrineRo.Model;
using PrineRo.Model.RequestModel;
using Xamarin.Essentials;
using Plugin.SecureStorage;
using Newtonsoft.Json;
using PrineRo.ObvaTro;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.PublicService.Response;
using Acr.UserDialogs;
using Plugin.Connectivity;

namespace PrineRo.Views.MasterPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BeneficiaryAddAccount : ContentPage
    {
        /// <summary>
        /// Holds the user's registered accounts; element 0 of bddatamainsource is the account sent
        /// with each virtual ID validation request.
        /// </summary>
        DBAccountDetails _bdModel;
        UpiResponse _upiresponse;
        DataService.DataServices service;
        /// <summary>
        /// Used by the add button, first to check whether the beneficiary already exists and then
        /// to send the add request.
        /// </summary>
        BenfViewModel benfView;
        /// <summary>
        /// Sends the virtual ID validation request; a reply with ResponseCode "000" carries the
        /// payee name in Response.
        /// </summary>
        ValAddViewModel _valViewModel;
        /// <summary>
        /// Overwritten with the first registered account before each validation call, so its
        /// initial empty instance is only a placeholder.
        /// </summary>
        UpiRegisteredAccounts _accdetails;

        /// <summary>
        /// Creates the helpers and offers two identifier types in the picker. It also wires the
        /// picker, add button, name focus and virtual ID unfocus handlers, so validation and layout
        /// changes run only through these events.
        /// </summary>
        public BeneficiaryAddAccount()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ax)
            {

            }
            service = new DataService.DataServices(new RestClient());
            benfView = new BenfViewModel();
            _bdModel = new DBAccountDetails();
            _valViewModel = new ValAddViewModel();
            _accdetails = new UpiRegisteredAccounts();
            // These strings must match the literals that the handlers below compare against
            // exactly, since layout and validation are chosen by string equality on
            // FinSelectedItem.
            string[] items = new string[]
            {
                "Virtual ID",
                "Account Number/IFSC",
            };
            pickItem.FinItemSource = items;
            pickItem.FinSelectionIndexChanged += PickItem_FinSelectionIndexChanged;
            AddAccBtn.Clicked += AddAccBtn_Clicked;
            this.textFirst.Focused += TextFirst_Focused;
            this.virtualID.FinTextUnFocussed += VirtualID_FinTextUnFocussed;
            EntryMmid.FinIsPass = false;
        }

        /// <summary>
        /// When the page leaves the screen, the picker's FinIsVisible is set to false.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            pickItem.FinIsVisible = false;
        }

        /// <summary>
        /// Runs each time the identifier type changes. It first blanks every input and re-enables
        /// the name field, so a name filled and locked by an earlier virtual ID lookup cannot carry
        /// over to a different type. It then toggles field visibility for the chosen label.
        /// </summary>
        private void PickItem_FinSelectionIndexChanged(object sender, EventArgs e)
        {
            try
            {
                virtualID.FinEntryText = "";
                textFirst.FinEntryText = "";
                textFirst.IsEnabled = true;
                EntryMmid.FinEntryText = "";
                EntryPhone.FinEntryText = "";
                textAcc.FinEntryText = "";
                ConfirmMobile.FinEntryText = "";
                confirmaccNumber.FinEntryText = "";
                BenIfscCode.FinEntryText = "";
                ConfirmMobile.IsVisible = false;
            }
            catch (Exception ex)
            {

            }
            // For "Virtual ID", only the address and name fields are shown. Lookup later fills the
            // name from the validation response.
            if (pickItem.FinSelectedItem == "Virtual ID")
            {
                stckTwo.IsVisible = true;
                stckThree.IsVisible = false;
                virtualID.IsVisible = true;
                textFirst.IsVisible = true;
                EntryMmid.IsVisible = false;
                EntryPhone.IsVisible = false;
                textAcc.IsVisible = false;
                confirmaccNumber.IsVisible = false;
                ConfirmMobile.IsVisible = false;
                BenIfscCode.IsVisible = false;
            }
            else if (pickItem.FinSelectedItem == "Mobile Number")
            {
                stckTwo.IsVisible = true;
                stckThree.IsVisible = true;
                textFirst.IsVisible = true;
                EntryMmid.IsVisible = true;
                EntryPhone.IsVisible = true;
                virtualID.IsVisible = false;
                confirmaccNumber.IsVisible = false;
                textAcc.IsVisible = false;
                ConfirmMobile.IsVisible = true;
                BenIfscCode.IsVisible = false;
            }
            else if (pickItem.FinSelectedItem == "Aadhaar/IIN")
            {
                stckTwo.IsVisible = true;
                stckThree.IsVisible = true;
                textFirst.IsVisible = true;
                virtualID.IsVisible = false;
                EntryMmid.IsVisible = false;
                EntryPhone.IsVisible = false;
                confirmaccNumber.IsVisible = false;
                textAcc.IsVisible = false;
                ConfirmMobile.IsVisible = false;
                BenIfscCode.IsVisible = false;
            }
            else if (pickItem.FinSelectedItem == "Aadhaar Number")
            {
                stckTwo.IsVisible = true;
                stckThree.IsVisible = true;
                textFirst.IsVisible = true;
                virtualID.IsVisible = false;
                EntryMmid.IsVisible = false;
                EntryPhone.IsVisible = false;
                confirmaccNumber.IsVisible = false;
                textAcc.IsVisible = false;
                ConfirmMobile.IsVisible = false;
                BenIfscCode.IsVisible = false;
            }
            else if (pickItem.FinSelectedItem == "Account Number/IFSC")
            {
                stckTwo.IsVisible = true;
                stckThree.IsVisible = true;
                textFirst.IsVisible = true;
                textAcc.IsVisible = true;
                confirmaccNumber.IsVisible = true;
                BenIfscCode.IsVisible = true;
                virtualID.IsVisible = false;
                EntryMmid.IsVisible = false;
                EntryPhone.IsVisible = false;
            }

        }

        /// <summary>
        /// Validates the virtual ID as soon as the field loses focus, so the payee name can be
        /// fetched before the user reaches the name field. Any exception hides the loading dialog
        /// and ends the lookup silently.
        /// </summary>
        private async void VirtualID_FinTextUnFocussed(object sender, EventArgs e)
        {
            try
            {

                // Every rule is checked in order and only the first failure is reported. Example:
                // "abc@bank" passes all three checks, while "abc@bank1" fails the pattern because
                // the part after '@' allows letters only.
                if (pickItem.FinSelectedItem == "Virtual ID")
                {
                    if (string.IsNullOrEmpty(virtualID.FinEntryText))
                    {
                        // Setting the flag to false and then true makes the value change each
                        // time, even if it was already true, before the error text is set.
                        virtualID.FinIsValid = false;
                        virtualID.FinIsValid = true;
                        virtualID.FinErrorText = "Please enter Virtual ID";

                    }
                    else if (virtualID.FinEntryText == CrossSecureStorage.Current.GetValue("VirtaulSetting"))
                    {
                        virtualID.FinIsValid = false;
                        virtualID.FinIsValid = true;
                        virtualID.FinErrorText = "You cannot use your own Virtual ID";

                    }
                    else if (!Regex.IsMatch(virtualID.FinEntryText, "^[a-zA-Z0-9]+@[a-zA-Z]+$"))
                    {
                        virtualID.FinIsValid = false;
                        virtualID.FinIsValid = true;
                        virtualID.FinErrorText = "Please enter a valid Virtual ID";

                    }
                    else
                    {
                        // The loading dialog is shown before the account list is indexed. If the
                        // list is empty, the index throws, and the catch below still hides the
                        // dialog.
                        UserDialogs.Instance.ShowLoading("Validation in progress....");
                        _accdetails = _bdModel.bddatamainsource[0];
                        var vpa = virtualID.FinEntryText;
                        UpiMainResponse response = await _valViewModel.reqValAdd(_accdetails, vpa);
                        UserDialogs.Instance.HideLoading();
                        // "000" is treated as success, and the name returned in Response is put
                        // into the read-only name field.
                        if (response.ResponseCode.Equals("000"))
                        {
                            textFirst.FinEntryText = response.Response;
                            textFirst.IsEnabled = false;
                        }
                        else
                        {
                            // On failure the name is cleared and left disabled, and focus goes
                            // back to the virtual ID field so the user corrects the address rather
                            // than typing a name.
                            textFirst.FinEntryText = "";
                            textFirst.IsEnabled = false;
                            await DisplayAlert(FinUPIData.BankName, response.Response, FinUPIData.msgOK);
                            virtualID.FinFocus = true;
                        }
                    }


                }

            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
            }
        }

        /// <summary>
        /// Repeats the virtual ID lookup when the name field gains focus, which covers the user
        /// tapping the name field without leaving the address field first. Unlike the unfocus path,
        /// a failed lookup leaves the name field enabled and does not move focus.
        /// </summary>
        private async void TextFirst_Focused(object sender, FocusEventArgs e)
        {
            if (pickItem.FinSelectedItem == "Virtual ID")
            {
                if (string.IsNullOrEmpty(virtualID.FinEntryText))
                {
                    virtualID.FinIsValid = false;
                    virtualID.FinIsValid = true;
                    virtualID.FinErrorText = "Please enter virtualId";

                }
                else if (virtualID.FinEntryText == CrossSecureStorage.Current.GetValue("VirtaulSetting"))
                {
                    virtualID.FinIsValid = false;
                    virtualID.FinIsValid = true;
                    virtualID.FinErrorText = "You cannot use your own Virtual ID";

                }
                else if (!Regex.IsMatch(virtualID.FinEntryText, "^[a-zA-Z0-9]+@[a-zA-Z]+$"))
                {
                    virtualID.FinIsValid = false;
                    virtualID.FinIsValid = true;
                    virtualID.FinErrorText = "Please enter a valid Virtual ID";

                }
                else
                {
                    try
                    {
                        // The account list is indexed before the loading dialog is shown, so an
                        // empty list throws into the catch without ever showing the dialog.
                        _accdetails = _bdModel.bddatamainsource[0];
                        var vpa = virtualID.FinEntryText;
                        UserDialogs.Instance.ShowLoading("Validation in progress....");
                        UpiMainResponse response = await _valViewModel.reqValAdd(_accdetails, vpa);
                        UserDialogs.Instance.HideLoading();
                        if (response.ResponseCode.Equals("000"))
                        {
                            textFirst.FinEntryText = response.Response;
                            textFirst.IsEnabled = false;
                        }
                        else
                        {
                            // Only the name is cleared on a failed lookup; the field stays
                            // editable.
                            textFirst.FinEntryText = "";
                            await DisplayAlert(FinUPIData.BankName, response.Response, FinUPIData.msgOK);
                        }
                    }
                    catch (Exception ex)
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                }

            }


        }

     

        /// <summary>
        /// Adds the beneficiary once every check passes. The order is: an expired session resets
        /// the app to the login page, and no network connection shows an alert and stops. After
        /// that, an if/else chain shows exactly one message for the first rule broken, and only
        /// when none is broken does it build and send the request.
        /// </summary>
        private async void AddAccBtn_Clicked(object sender, EventArgs e)
        {
            // When the session check fails, the whole navigation stack is replaced with a fresh
            // login page instead of pushing one, so the user cannot go back to this form.
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                App.Current.MainPage = new NavigationPage(new NewLogin());
                return;
            }

            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                return;
            }


            try
            {


                // An empty selection is reported on the picker itself; every later rule assumes a
                // type has been chosen.
                if (string.IsNullOrEmpty(pickItem.FinSelectedItem))
                {
                    pickItem.FinIsValid = true;
                    pickItem.FinErrorText = "Please select the payment type";


                }
                else if ((pickItem.FinSelectedItem == "Virtual ID" && string.IsNullOrEmpty(virtualID.FinEntryText)))
                {
                    virtualID.FinIsValid = false;
                    virtualID.FinIsValid = true;
                    virtualID.FinErrorText = "Please enter your Virtual ID";


                }
                else if ((pickItem.FinSelectedItem == "Virtual ID" && virtualID.FinEntryText == CrossSecureStorage.Current.GetValue("VirtaulSetting")))
                {
                    virtualID.FinIsValid = false;
                    virtualID.FinIsValid = true;
                    virtualID.FinErrorText = "You cannot use your own Virtual ID";


                }
                else if (pickItem.FinSelectedItem == "Virtual ID" && !Regex.IsMatch(virtualID.FinEntryText, "^[a-zA-Z0-9]+@[a-zA-Z]+$"))
                {
                    virtualID.FinIsValid = false;
                    virtualID.FinIsValid = true;
                    virtualID.FinErrorText = "Please enter a valid Virtual ID";


                }
                else if (pickItem.FinSelectedItem == "Virtual ID" && string.IsNullOrEmpty(textFirst.FinEntryText))
                {
                    await DisplayAlert(FinUPIData.BankName, "Please enter name", "OK");


                }
                else if (string.IsNullOrEmpty(textFirst.FinEntryText))
                {
                    UserDialogs.Instance.Toast("Please enter Name");


                }

                else if (!Regex.IsMatch(textFirst.FinEntryText, "^[a-z|A-Z\\s]*$") || textFirst.FinEntryText.StartsWith("."))
                {
                    UserDialogs.Instance.Toast("Please enter a valid name");


                }

                else if (pickItem.FinSelectedItem == "Mobile Number" && string.IsNullOrEmpty(textFirst.FinEntryText))
                {
                    UserDialogs.Instance.Toast("Enter valid Name");


                }
                else if (pickItem.FinSelectedItem == "Mobile Number" && Regex.IsMatch(textFirst.FinEntryText, "^[a-z|A-Z]*$"))
                {
                    UserDialogs.Instance.Toast("Please enter valid name");

                }
                else if (pickItem.FinSelectedItem == "Mobile Number" && string.IsNullOrEmpty(EntryPhone.FinEntryText))
                {
                    EntryPhone.FinIsValid = false;
                    EntryPhone.FinIsValid = true;
                    EntryPhone.FinErrorText = "Please enter the mobile number";


                }
                else if (pickItem.FinSelectedItem == "Mobile Number" && !Regex.IsMatch(EntryPhone.FinEntryText, "^[0-9]{10}$"))
                {
                    EntryPhone.FinIsValid = false;
                    EntryPhone.FinIsValid = true;
                    EntryPhone.FinErrorText = "Please enter valid beneficiary mobile number";


                }
                else if (pickItem.FinSelectedItem == "Mobile Number" && EntryPhone.FinEntryText != ConfirmMobile.FinEntryText)
                {
                    ConfirmMobile.FinIsValid = false;
                    ConfirmMobile.FinIsValid = true;
                    ConfirmMobile.FinErrorText = "The mobile number does not match";


                }
                else if (pickItem.FinSelectedItem == "Mobile Number" && string.IsNullOrEmpty(EntryMmid.FinEntryText))
                {
                    EntryMmid.FinIsValid = false;
                    EntryMmid.FinIsValid = true;
                    EntryMmid.FinErrorText = "Please enter mmid number";


                }
                else if (pickItem.FinSelectedItem == "Mobile Number" && !Regex.IsMatch(EntryMmid.FinEntryText, "^[0-9]{7}$"))
                {
                    EntryMmid.FinIsValid = false;
                    EntryMmid.FinIsValid = true;
                    EntryMmid.FinErrorText = "Please enter mmid number";


                }
                else if (pickItem.FinSelectedItem == "Mobile Number" && Regex.IsMatch(EntryMmid.FinEntryText, "^[0]{7}$"))
                {
                    EntryMmid.FinIsValid = false;
                    EntryMmid.FinIsValid = true;
                    EntryMmid.FinErrorText = "Please enter valid mmid number";


                }
                else if (pickItem.FinSelectedItem == "Aadhaar/IIN" && string.IsNullOrEmpty(textFirst.FinEntryText))
                {
                    UserDialogs.Instance.Toast("Enter valid Name");
                }
                else if (pickItem.FinSelectedItem == "Aadhaar/IIN" && !Regex.IsMatch(textFirst.FinEntryText, "^[a-z|A-Z]*$"))
                {
                    UserDialogs.Instance.Toast("Please enter valid name");
                }
                else if (pickItem.FinSelectedItem == "Account Number/IFSC" && string.IsNullOrEmpty(textFirst.FinEntryText))
                {
                    UserDialogs.Instance.Toast("Enter valid Name");
                }
                else if (pickItem.FinSelectedItem == "Account Number/IFSC" && !Regex.IsMatch(textFirst.FinEntryText, "^[a-z|A-Z\\s]*$"))
                {
                    UserDialogs.Instance.Toast("Please enter valid name");
                }
                else if (pickItem.FinSelectedItem == "Account Number/IFSC" && string.IsNullOrEmpty(textAcc.FinEntryText))
                {
                    textAcc.FinIsValid = false;
                    textAcc.FinIsValid = true;
                    textAcc.FinErrorText = "Please enter a beneficiary account number";


                }
                else if (pickItem.FinSelectedItem == "Account Number/IFSC" && !Regex.IsMatch(textAcc.FinEntryText, "^[0-9]{10,20}$"))
                {
                    textAcc.FinIsValid = false;
                    textAcc.FinIsValid = true;
                    textAcc.FinErrorText = "Please enter a valid account number";


                }
                else if (pickItem.FinSelectedItem == "Account Number/IFSC" && textAcc.FinEntryText != confirmaccNumber.FinEntryText)
                {
                    confirmaccNumber.FinIsValid = false;
                    confirmaccNumber.FinIsValid = true;
                    confirmaccNumber.FinErrorText = "The beneficiary account number does not match";


                }
                else if (pickItem.FinSelectedItem == "Account Number/IFSC" && string.IsNullOrEmpty(BenIfscCode.FinEntryText))
                {
                    BenIfscCode.FinIsValid = false;
                    BenIfscCode.FinIsValid = true;
                    BenIfscCode.FinErrorText = "Please enter an ifsc number corresponding to the account number";


                }
                else if (pickItem.FinSelectedItem == "Account Number/IFSC" && !Regex.IsMatch(BenIfscCode.FinEntryText, "^[A-Z|a-z]{4}0([\\d|a-z|A-Z]){6}$"))
                {
                    BenIfscCode.FinIsValid = false;
                    BenIfscCode.FinIsValid = true;
                    BenIfscCode.FinErrorText = "Please enter valid IFSC code";


                }
                else
                {
                    // Fields not used by the chosen type were cleared on selection. setNA sends
                    // them as "NA", so every request field is non-empty.
                    UserDialogs.Instance.ShowLoading("Request in progress....");
                    UpiAddFavoriteBeneficiaryRequest benValue = new UpiAddFavoriteBeneficiaryRequest();
                    benValue.Name = setNA(textFirst.FinEntryText);
                    benValue.AccountNumber = setNA(textAcc.FinEntryText);
                    // The Aadhaar, IIN and Amount fields are sent as a single space rather than
                    // "NA".
                    benValue.AadharNumber = " ";
                    benValue.Ifsc = setNA(BenIfscCode.FinEntryText);
                    benValue.Iin = " ";
                    benValue.Mmid = setNA(EntryMmid.FinEntryText);
                    // MobileNumber is the logged-in user's own number from FinUPIData. The payee's
                    // number goes in BeneficiaryMobileNumber below.
                    benValue.MobileNumber = FinUPIData.mobileNo;
                    benValue.FavoriteVirtualAddress = setNA(virtualID.FinEntryText);

                    // Example: "Account Number/IFSC" maps to 1. "Virtual ID" does not equal the
                    // "VirtualID" case label, so it falls to the default and also yields 0.
                    benValue.TransactionType = getTransactionType(pickItem.FinSelectedItem);
                    int type = getTransactionType(pickItem.FinSelectedItem);
                    benValue.FavoriteType = Model.PublicService.Request.FavoriteType.Pay;

                    benValue.Amount = " ";
                    benValue.BeneficiaryMobileNumber = setNA(EntryPhone.FinEntryText);

                    // The existence check uses the raw name, type code and virtual ID, not the
                    // "NA"-substituted values sent in the request.
                    var resultbenexist = await benfView.checkifBenExists(textFirst.FinEntryText, type, virtualID.FinEntryText);
                    if (!resultbenexist)
                    {
                        var value = await benfView.AddFavoriteBeneficiary(benValue);
                        UserDialogs.Instance.HideLoading();
                        // On "000" the user is told the beneficiary was added. The main page is
                        // then replaced outright, which discards this form.
                        if (value.ResponseCode.Equals("000"))
                        {
                            await DisplayAlert(FinUPIData.BankName, FINUPIMSG.ADDEDBEN, FinUPIData.msgOK);
                            App.current.MainPage = new NavigationPage(new MasterMainPage());
                        }
                        else
                        {
                            // On a failed add, the virtual ID and name are cleared and the name
                            // field is unlocked, so the user must run the lookup again.
                            await DisplayAlert(FinUPIData.BankName, value.ResponseMessage, FinUPIData.msgOK);
                            textFirst.IsEnabled = true;
                            virtualID.FinEntryText = "";
                            textFirst.FinEntryText = "";
                            virtualID.FinIsValid = false;

                        }
                    }               
                    else
                    {
                        // A duplicate clears the name and every account and mobile entry, but
                        // leaves the virtual ID in place. The loading dialog is hidden only after
                        // the alert is dismissed.
                        await DisplayAlert(FinUPIData.BankName, "Beneficiary Already Exists", FinUPIData.msgOK);
                        textFirst.FinEntryText = "";
                        textAcc.FinEntryText = "";
                        confirmaccNumber.FinEntryText = "";
                        BenIfscCode.FinEntryText = "";
                        EntryPhone.FinEntryText = "";
                        ConfirmMobile.FinEntryText = "";
                        EntryMmid.FinEntryText = "";
                        UserDialogs.Instance.HideLoading();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a null ResponseCode, hides the loading dialog and is
                // shown to the user as a network error.
                UserDialogs.Instance.HideLoading();
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.msgOK);
            }

        }



        /// <summary>
        /// Returning true tells Xamarin.Forms the back press has been handled, so the hardware back
        /// button does not pop this page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }



        /// <summary>
        /// Returns "NA" for null, empty or whitespace-only input, otherwise the value unchanged.
        /// Example: "  " becomes "NA", while "x" stays "x". The IsNullOrWhiteSpace test alone
        /// already covers every case the IsNullOrEmpty test does.
        /// </summary>
        public string setNA(string value)
        {
            if (string.IsNullOrEmpty(value) || string.IsNullOrWhiteSpace(value))
            {
                return "NA";
            }
            return value;
        }

        /// <summary>
        /// Maps a picker label to the numeric type code used in both the request and the existence
        /// check. Any label not matched by a case, including null, returns 0.
        /// </summary>
        public int getTransactionType(string type)
        {
            int trxType = 0;
            switch (type)
            {
                case "VirtualID": // virtual
                    trxType = 0;
                    break;
                case "Account Number/IFSC": // accno and ifsc
                    trxType = 1;
                    break;
                case "Mobile Number": // mobile
                    trxType = 2;
                    break;
                default:
                    break;
            }
            return trxType;
        }

        /// <summary>
        /// Only calls the base implementation; nothing on the page refreshes when it reappears.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
