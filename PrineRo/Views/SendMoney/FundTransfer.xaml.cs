/*
 * Collects the recipient and amount for a payment in one of two modes, by virtual address (type 0)
 * or by bank account number and IFSC (type 1), and hands the result to FundTransferAccount.
 * OnAppearing resets the shared static flags and amount fields, loads saved payees through
 * PayeeVM, and fills two name suggestion lists split by TransactionType. Tapping a suggestion
 * fills the address or account fields; address lookups go through ValAddViewModel.reqValAdd with
 * the first registered bank account, and a "000" code puts the returned name into virtualaddName.
 * NextBtn_Clicked checks the session and network, validates the active mode's fields in a fixed
 * order, then picks a saved-payee path or a new-payee path from Payeeselect or ACPayeeselect. It
 * builds a PyaInfoData and an UpiAddFavoriteBeneficiaryRequest and pushes the next page. The
 * static fields are shared by every instance of the page and by any class that reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Acr.UserDialogs;
using PrineRo.Components;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using Plugin.SecureStorage;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.SendMoney
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FundTransfer : ContentPage
    {
        /// <summary>
        /// Mode selector: 0 means the virtual address form and 1 means the account form. The
        /// constructor resets it to 0, onMenuItemTap sets it, and NextBtn_Clicked branches on it
        /// and copies it into the request's TransactionType.
        /// </summary>
        public static int type; //for storing the transfer type
        /// <summary>
        /// Set true when an entered address or account number matches a saved payee. OnAppearing
        /// resets it to false, and the new-payee paths in NextBtn_Clicked set it false before
        /// navigating.
        /// </summary>
        public static bool UsedPayee; //For Storing Payee is selected from payeelist 
        /// <summary>
        /// Chooses the saved-payee path for address transfers in NextBtn_Clicked. It is set by a
        /// tap on the address payee list and also whenever vpaPayeeEntry loses focus, and
        /// OnAppearing clears it.
        /// </summary>
        public static bool Payeeselect;
        /// <summary>
        /// Chooses the saved-payee path for account transfers. Only accPayeeList_ItemTapped sets it
        /// true, and OnAppearing clears it.
        /// </summary>
        public static bool ACPayeeselect;
        /// <summary>
        /// Holds AllPayees, which GetAllPayees fills in OnAppearing; every suggestion list, tap
        /// lookup and duplicate check here reads that collection.
        /// </summary>
        PayeeVM payeevm = new PayeeVM();
        /// <summary>
        /// Resolves a virtual address to a display name through reqValAdd; a ResponseCode of "000"
        /// means the lookup succeeded.
        /// </summary>
        ValAddViewModel _valViewModel = new ValAddViewModel();
        /// <summary>
        /// Source of the sending bank account; both address lookups index element 0, so
        /// bddatamainsource must hold at least one entry when they run.
        /// </summary>
        DBAccountDetails _bdModel = new DBAccountDetails();

        /// <summary>
        /// Last lookup result from Virtualadd_Unfocused. It is created here because that handler's
        /// catch block writes into it, which requires a non-null object.
        /// </summary>
        UpiMainResponse _ObjectResponse = new UpiMainResponse();

        /// <summary>
        /// Sets the page to address mode and attaches the focus, text-change and checkbox handlers
        /// for the entries used below.
        /// </summary>
        public FundTransfer()
        {
            InitializeComponent();
            type = 0;
            nextBtn.Clicked += NextBtn_Clicked;
            virtualadd.UnFocused += Virtualadd_Unfocused;
            vpaPayeeEntry.Focused += VpaPayeeEntry_Focused;
            vpaPayeeEntry.Unfocused += VpaPayeeEntry_Unfocused;
            vpaPayeeEntry.TextChanged += VpaPayeeEntry_TextChanged;
            accPayeesEntry.Focused += AccPayeesEntry_Focused;
            accPayeesEntry.Unfocused += AccPayeesEntry_Unfocused;
            accPayeesEntry.TextChanged += AccPayeesEntry_TextChanged;
            OtherACCheckBox.CheckedChanged += RegisteredPayeeListToggle;
            OtherACCheckBoxACC.CheckedChanged += RegisteredPayeeListToggleACC;
        }

        /// <summary>
        /// Marks UsedPayee when the typed account number equals a saved payee's AccountNumber,
        /// stopping at the first match. It only ever sets the flag to true, so a later non-matching
        /// entry does not clear it. Empty text skips the scan, and errors during the scan are
        /// ignored.
        /// </summary>
        void accNumber_Unfocused(object sender, Xamarin.Forms.FocusEventArgs e)
        {
            if (!string.IsNullOrEmpty(accNumber.FinEntryText))
            {
                try
                {
                    string newaccountnumber = "";
                    foreach (var i in payeevm.AllPayees)
                    {
                        newaccountnumber = i.AccountNumber;
                        if (accNumber.FinEntryText == newaccountnumber)
                        {
                            UsedPayee = true;
                            break;
                        }
                    }
                }
                catch (Exception ack)
                { /*Exception sgld ,do nothing*/ }
            }
        }

        /// <summary>
        /// Switches the account form between picking a saved payee and typing details by hand. When
        /// checked, the search entry is enabled and the account and IFSC fields are locked because
        /// a tap fills them; the name entry is hidden because the picked payee supplies the name.
        /// When unchecked, the fields are cleared and unlocked and the name entry is shown again.
        /// </summary>
        private void RegisteredPayeeListToggleACC(object sender, EventArgs e)
        {
            try
            {
                if(OtherACCheckBoxACC.IsChecked)
                {
                    accPayeesEntry.IsEnabled = true;
                    accNumber.FinIsEnabled = false;
                    ifscNumber.FinIsEnabled = false;
                    fnameEntry.IsVisible = false;
                }
                else
                {
                    OtherACCheckBoxACC.IsEnabled = true;
                    // Clearing the search text raises AccPayeesEntry_TextChanged when the text
                    // changes, which restores the full list of account payees.
                    accPayeesEntry.Text = "";
                    accNumber.FinEntryText = "";
                    ifscNumber.FinEntryText = "";
                    accNumber.FinIsEnabled = true;
                    ifscNumber.FinIsEnabled = true;
                    accPayeesEntry.IsEnabled = false;
                    fnameEntry.IsVisible = true;
                }
            }
            catch (Exception lg)
            {
                lg.ToString();
            }
        }

        /// <summary>
        /// Address-form counterpart of the account toggle. virtualaddName is only disabled here and
        /// is never re-enabled in the unchecked branch, because its text is meant to come from the
        /// address lookup.
        /// </summary>
        void RegisteredPayeeListToggle(object sender, EventArgs e)
        {
            try
            {
                if (OtherACCheckBox.IsChecked)
                {
                    vpaPayeeEntry.IsEnabled = true;
                    virtualaddName.FinIsEnabled = false;// 2
                    virtualadd.FinIsEnabled = false;
                }
                else
                {
                    OtherACCheckBox.IsEnabled = true;
                    vpaPayeeEntry.Text = "";
                    virtualadd.FinEntryText = "";
                    virtualaddName.FinEntryText = "";
                    virtualadd.FinIsEnabled = true;
                    vpaPayeeEntry.IsEnabled = false;
                    
                }
            }
            catch (Exception ab)
            {
                ab.ToString();
            }
        }

        /// <summary>
        /// When the address field loses focus with text in it, this resolves the address to a name
        /// using the first registered bank account. On success the name fills the locked
        /// virtualaddName field and UsedPayee is set if the address is saved. On any other code the
        /// name is cleared and the response text is shown in an alert. Empty text only hides the
        /// loading dialog.
        /// </summary>
        async void Virtualadd_Unfocused(object sender, Xamarin.Forms.FocusEventArgs e)
        {
            UserDialogs.Instance.HideLoading();
            if (!string.IsNullOrEmpty(virtualadd.FinEntryText))
            {
                UserDialogs.Instance.ShowLoading("Loading...");

                // Always uses the first registered account as the sending bank; this index sits
                // outside the try block.
                UpiRegisteredAccounts selectbank = _bdModel.bddatamainsource[0];
                string selectedbankvpa = virtualadd.FinEntryText;

                try
                {
                    _ObjectResponse = await _valViewModel.reqValAdd(selectbank, selectedbankvpa);
                }
                catch (Exception rpp)
                {
                    // Any code other than "000" routes to the failure branch below, so an
                    // exception during the call is treated like a rejected address.
                    _ObjectResponse.ResponseCode = "100";
                    _ObjectResponse.ResponseMessage = FINUPIMSG.COMMON_ERROR;
                }

                UserDialogs.Instance.HideLoading();
                // "000" is the only code treated as success, here and in vpaPayeeList_ItemTapped.
                if (_ObjectResponse.ResponseCode.Equals("000"))
                {
                    UserDialogs.Instance.HideLoading();
                   // Response carries the resolved name on success. Locking the field keeps the
                   // user from editing a verified name.
                   virtualaddName.FinEntryText = _ObjectResponse.Response;
                   virtualaddName.FinIsEnabled = false;
                    try
                    {
                        string newopvpa = "";
                        // After a successful lookup, marks UsedPayee if the address equals a saved
                        // payee's FavoriteVirtualAddress, stopping at the first match.
                        foreach (var i in payeevm.AllPayees)
                        {
                            newopvpa = i.FavoriteVirtualAddress;
                            if (virtualadd.FinEntryText == newopvpa)
                            {
                                UsedPayee = true;
                                break;
                            }
                        }
                    }
                    catch (Exception rpp)
                    { /*Exception sgld ,do nothing*/ }
                }
                else
                {
                    UserDialogs.Instance.HideLoading();
                    // Clearing the name makes NextBtn_Clicked stop at its empty-name check, so a
                    // failed address cannot proceed.
                    virtualaddName.FinEntryText = "";
                    await  this.DisplayAlert(FinUPIData.BankName,  _ObjectResponse.Response, FinUPIData.msgOK);
                    virtualaddName.FinIsEnabled = false;
                }
            }
            else
            {
                UserDialogs.Instance.HideLoading();
            }
        }

        /// <summary>
        /// Filters account payees (TransactionType 1) by a case-insensitive substring of Name. For
        /// example, "ra" matches both "Ravi" and "Kumar". Only names are listed, so payees sharing
        /// a name appear as repeated rows, and accPayeeList_ItemTapped resolves them. Empty text
        /// shows every account payee.
        /// </summary>
        private void AccPayeesEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(accPayeesEntry.Text))
            {
                accPayees_.ItemsSource = payeevm.AllPayees.Where(x => x.TransactionType == 1 && x.Name.ToLower().Contains(accPayeesEntry.Text.ToLower())).Select(a => a.Name);
            }
            else
            {
                accPayees_.ItemsSource = null;
                accPayees_.ItemsSource = payeevm.AllPayees.Where(x => x.TransactionType == 1).Select(a => a.Name);
            }
        }

        /// <summary>
        /// The suggestion list is visible only while the search entry has focus.
        /// </summary>
        private void AccPayeesEntry_Unfocused(object sender, Xamarin.Forms.FocusEventArgs e)
        {
            accPayees_.IsVisible = false;

        }

        private void AccPayeesEntry_Focused(object sender, Xamarin.Forms.FocusEventArgs e)
        {
            accPayees_.IsVisible = true;
        }

        /// <summary>
        /// Hides the address suggestions and sets Payeeselect whenever the entry loses focus,
        /// whether or not a payee was picked. NextBtn_Clicked then uses the saved-payee path, which
        /// needs the search text to match a payee name or be empty.
        /// </summary>
        async void VpaPayeeEntry_Unfocused(object sender, Xamarin.Forms.FocusEventArgs e)
        {
            vpaPayees_.IsVisible = false;
              Payeeselect = true;
            
            
        }

        /// <summary>
        /// Same filtering as the account search, but over address payees (TransactionType 0).
        /// </summary>
        private void VpaPayeeEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(vpaPayeeEntry.Text))
            {
                vpaPayees_.ItemsSource = payeevm.AllPayees.Where(x => x.TransactionType == 0 && x.Name.ToLower().Contains(vpaPayeeEntry.Text.ToLower())).Select(a => a.Name);
            }
            else
            {
                vpaPayees_.ItemsSource = null;
                vpaPayees_.ItemsSource = payeevm.AllPayees.Where(x => x.TransactionType == 0).Select(a => a.Name);
            }
        }

        private void VpaPayeeEntry_Focused(object sender, Xamarin.Forms.FocusEventArgs e)
        {
            vpaPayees_.IsVisible = true;
        }

        /// <summary>
        /// The tapped item is a payee name. All non-"NA" addresses of payees with that name are
        /// collected: one address is filled in directly, and several open an action sheet to choose
        /// from. If no address matches, nothing is filled. The lookup below then runs in every
        /// case, validating whatever is in virtualadd at that point. Any exception hides the
        /// loading dialog and is otherwise ignored.
        /// </summary>
        async void vpaPayeeList_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {

            try
            {
                // The name match does not filter by TransactionType, so account payees with the
                // same name are counted unless their address is "NA".
                if (payeevm.AllPayees.Where(x => x.Name == e.Item.ToString() && x.FavoriteVirtualAddress != "NA").Select(u => u.FavoriteVirtualAddress).Count() == 1)
                {
                    virtualadd.FinEntryText = payeevm.AllPayees.Where(x => x.Name == e.Item.ToString() && x.FavoriteVirtualAddress != "NA").Select(u => u.FavoriteVirtualAddress).FirstOrDefault();
                    vpaPayeeEntry.Text = e.Item.ToString();
                    UsedPayee = true;
                    Payeeselect = true;
                }
                else if (payeevm.AllPayees.Where(x => x.Name == e.Item.ToString() && x.FavoriteVirtualAddress != "NA").Select(u => u.FavoriteVirtualAddress).Count() > 1)
                {
                    // The array is sized here and then replaced by the array from the query on the
                    // next line.
                    var favpayees = new string[payeevm.AllPayees.Where(x => x.Name == e.Item.ToString() && x.FavoriteVirtualAddress != "NA").Select(u => u.FavoriteVirtualAddress).Count()];
                    favpayees = payeevm.AllPayees.Where(x => x.Name == e.Item.ToString() && x.FavoriteVirtualAddress != "NA").Select(u => u.FavoriteVirtualAddress).ToList().ToArray();
                    string action = await this.DisplayActionSheet(FinUPIData.BankName, FinUPIData.msgOK, FinUPIData.msgCancel, favpayees);
                    // DisplayActionSheet returns the pressed button's text. Any answer other than
                    // the literal "OK" or "Cancel" is taken as the chosen address.
                    if (action != "OK" && action != "Cancel")
                    {
                        virtualadd.FinEntryText = action;
                        vpaPayeeEntry.Text = e.Item.ToString();
                        UsedPayee = true;
                        Payeeselect = true;
                    }
                }

                // Runs after either branch, so a dismissed sheet or an unmatched name still
                // triggers a lookup of the address already in the field.
                UserDialogs.Instance.ShowLoading("Loading...");

                UpiRegisteredAccounts selectbank = _bdModel.bddatamainsource[0];
                string selectedbankvpa = virtualadd.FinEntryText;

                // This local hides the page field of the same name, so the result of a tap is not
                // kept on the page.
                UpiMainResponse _ObjectResponse;

                _ObjectResponse = await _valViewModel.reqValAdd(selectbank, selectedbankvpa);
                UserDialogs.Instance.HideLoading();
                // Same handling as Virtualadd_Unfocused: the name is filled and locked on "000",
                // and cleared with an alert otherwise.
                if (_ObjectResponse.ResponseCode.Equals("000"))
                {
                    virtualaddName.FinEntryText = _ObjectResponse.Response;
                    virtualaddName.FinIsEnabled = false;
                }
                else
                {
                    virtualaddName.FinEntryText = "";
                    await this.DisplayAlert(FinUPIData.BankName, _ObjectResponse.Response, FinUPIData.msgOK);
                    virtualaddName.FinIsEnabled = false;
                }

            }

            catch (Exception jk)
            {
                // Hides the loading dialog in case the exception happened after it was shown.
                UserDialogs.Instance.HideLoading();
                jk.ToString();
            }

        }

        /// <summary>
        /// Resolves a tapped name to an account number and IFSC. One non-"NA" account fills both
        /// fields and locks them. Several accounts lock the fields, then offer a choice, and the
        /// IFSC is found by matching the chosen account number. Dismissing with OK or Cancel
        /// returns and leaves the fields locked and unchanged. This handler has no exception
        /// handling.
        /// </summary>
        async void accPayeeList_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            if (payeevm.AllPayees.Where(x => x.Name == e.Item.ToString() && x.AccountNumber != "NA").Select(u => u.AccountNumber).Count() == 1)
            {
                accNumber.FinEntryText = payeevm.AllPayees.Where(x => x.Name == e.Item.ToString() && x.AccountNumber != "NA").Select(u => u.AccountNumber).FirstOrDefault();
                // The IFSC is picked by name alone: the first payee with this name whose Ifsc is
                // not "NA", which may be a different record from the account above.
                ifscNumber.FinEntryText = payeevm.AllPayees.Where(x => x.Name == e.Item.ToString() && x.Ifsc != "NA").Select(u => u.Ifsc).FirstOrDefault();

                accPayeesEntry.Text = e.Item.ToString();
                UsedPayee = true;
                ACPayeeselect = true;
                accNumber.FinIsEnabled = false;
                ifscNumber.FinIsEnabled = false;
            }
            else if (payeevm.AllPayees.Where(x => x.Name == e.Item.ToString() && x.AccountNumber != "NA").Select(u => u.AccountNumber).Count() > 1)
            {
                var favpayees = new string[payeevm.AllPayees.Where(x => x.Name == e.Item.ToString() && x.AccountNumber != "NA").Select(u => u.AccountNumber).Count()];
                favpayees = payeevm.AllPayees.Where(x => x.Name == e.Item.ToString() && x.AccountNumber != "NA").Select(u => u.AccountNumber).ToList().ToArray();
                // The fields are locked before the choice is made and stay locked after a cancel
                // until the checkbox toggle unlocks them.
                accNumber.FinIsEnabled = false;
                ifscNumber.FinIsEnabled = false;
                string action = await this.DisplayActionSheet(FinUPIData.BankName, FinUPIData.msgOK, FinUPIData.msgCancel, favpayees);
                string answer = action;
                if (action != "OK" && action != "Cancel")
                {
                    accPayeesEntry.Text = e.Item.ToString();
                    accNumber.FinEntryText = action;
                    // Looks the IFSC up by account number across all payees and takes the first
                    // match, or null if there is none.
                    ifscNumber.FinEntryText = payeevm.AllPayees.Where(x => x.AccountNumber == answer).Select(u => u.Ifsc).FirstOrDefault();
                    UsedPayee = true;
                    ACPayeeselect = true;
                }
                else
                    return;
            }

        }

        /// <summary>
        /// Runs the session check first, then the network check. It then walks the active mode's
        /// validation chain, where the first failing check writes its error text and stops. Only
        /// when every check passes does it choose the saved-payee or new-payee path and navigate. A
        /// failed network check ends the handler without any message.
        /// </summary>
        async void NextBtn_Clicked(object sender, EventArgs e)
        {
            //Session timeout
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                // Replacing MainPage with a new login page drops the whole navigation stack, so
                // the user cannot navigate back to this form.
                Application.Current.MainPage = new NavigationPage(new NewLogin());
                return;
            }

            if (MainUtility.IsNetworkOK())
            {
                if (type == 0)
                {
                    if (string.IsNullOrEmpty(virtualadd.FinEntryText))
                    {
                        // Each error branch in this method writes FinIsValid false and then true
                        // before setting the message; the same pattern repeats for every field
                        // below.
                        virtualadd.FinIsValid = false;
                        virtualadd.FinIsValid = true;
                        virtualadd.FinErrorText = "Please enter a virtual address";
                    }
                    else if (virtualadd.FinEntryText == CrossSecureStorage.Current.GetValue("VirtaulSetting"))
                    {
                        // Rejects paying yourself: the address is compared with the value stored
                        // under the secure-storage key "VirtaulSetting", which OnAppearing also
                        // shows as the user's UPI ID.
                        virtualadd.FinIsValid = false;
                        virtualadd.FinIsValid = true;
                        virtualadd.FinErrorText = "You cannot use your own virtual address";
                    }
                    else if (string.IsNullOrEmpty(virtualaddName.FinEntryText))
                    {
                        // An empty name means no successful lookup has filled it, since the field
                        // is locked after every lookup.
                        virtualaddName.FinIsValid = false;
                        virtualaddName.FinIsValid = true;
                        virtualaddName.FinErrorText = "Name should not Be Empty";

                    }
                    else if (virtualaddName.FinEntryText.StartsWith(" "))
                    {
                        // A name beginning with a space is rejected, even though the field is
                        // normally filled by the lookup.
                        virtualaddName.FinIsValid = false;
                        virtualaddName.FinIsValid = true;
                        virtualaddName.FinErrorText = "Please give a valid Name";
                    }
                    else if (string.IsNullOrEmpty(virtualAmount.FinEntryText))
                    {
                        virtualAmount.FinIsValid = false;
                        virtualAmount.FinIsValid = true;
                        virtualAmount.FinErrorText = "Please enter an amount";
                    }
                    else if (virtualAmount.FinEntryText.StartsWith("₹.") || virtualAmount.FinEntryText.StartsWith("₹ .") || virtualAmount.FinEntryText.EndsWith("₹ "))
                    {
                        // Amount text carries a "₹ " prefix. These cases catch a decimal point
                        // straight after the symbol, such as "₹ .5", and a symbol with nothing
                        // after it, "₹ ".
                        virtualAmount.FinIsValid = false;
                        virtualAmount.FinIsValid = true;
                        virtualAmount.FinErrorText = "Please Enter a valid amount";
                    }
                    else if (MainUtility.FormatAmount(virtualAmount.FinEntryText).StartsWith("0"))
                    {
                        // Rejects any amount whose MainUtility.FormatAmount result begins with
                        // "0", for example a zero amount.
                        virtualAmount.FinIsValid = false;
                        virtualAmount.FinIsValid = true;
                        virtualAmount.FinErrorText = "Please Enter Amount Greater Than ₹ 0";
                    }
                    else if (MainUtility.FormatAmount(virtualAmount.FinEntryText).StartsWith("0.0"))
                    {
                        virtualAmount.FinIsValid = false;
                        virtualAmount.FinIsValid = true;
                        virtualAmount.FinErrorText = "Please Enter Amount Greater Than ₹ 0";
                    }
                    else if (!Regex.IsMatch(virtualAmount.FinEntryText, @"^(₹ )(\d{0,6}|(\d))(\.\d{0,2})?$"))
                    {
                        // Requires the "₹ " prefix, up to six whole digits and up to two decimals.
                        // For example, "₹ 1500.50" passes and "₹ 1234567" fails with seven digits.
                        virtualAmount.FinIsValid = false;
                        virtualAmount.FinIsValid = true;
                        virtualAmount.FinErrorText = "Please enter valid amount";
                    }
                    else if (!Regex.IsMatch(virtualAmount.FinEntryText, @"^(₹ )(\d{0,5}|100000)(\.\d{0,2})?$"))
                    {
                        // Caps the whole part at five digits or exactly 100000. For example, "₹
                        // 99999.99" and "₹ 100000" pass, while "₹ 100001" fails.
                        virtualAmount.FinIsValid = false;
                        virtualAmount.FinIsValid = true;
                        virtualAmount.FinErrorText = "Please enter an amount less than Rs. 1 Lakh";
                    }                                                               
                    else if(Payeeselect)
                    {
                        // Saved-payee path, reached when Payeeselect is set. pk starts as "test"
                        // and is overwritten with each payee's name in the loop below.
                        string pk = "test";
                        bool onetime = false;
                        bool notfound = false;
                        IEnumerable<UpiFavoriteBeneficiaryDetails> payees = payeevm.AllPayees;
                        // With no saved payees there is nothing to match against, so the entered
                        // address goes straight to the next page.
                        if (payeevm.AllPayees.Count == 0) //if payeelist is empty
                        {
                            // The remark defaults to "UPI Payment " with a trailing space, and the
                            // default is also written back to the field. txnNote is assigned again
                            // below, so the note always matches the field.
                            PyaInfoData pyaInfoData = new PyaInfoData();
                            if (string.IsNullOrEmpty(virtualRemark.FinEntryText))
                            {
                                virtualRemark.FinEntryText = "UPI Payment ";
                                pyaInfoData.txnNote = virtualRemark.FinEntryText;
                            }
                            // For address transfers, payeeName holds the address itself and
                            // txnType is "0".
                            pyaInfoData.payeeName = virtualadd.FinEntryText;
                            pyaInfoData.amount = virtualAmount.FinEntryText;
                            pyaInfoData.txnNote = virtualRemark.FinEntryText;
                            pyaInfoData.txnType = "0";

                            // Identifiers that do not apply to an address transfer are set to
                            // "NA", the same value the tap handlers filter out. Amount carries the
                            // form text, "₹ " prefix included.
                            UpiAddFavoriteBeneficiaryRequest upifav = new UpiAddFavoriteBeneficiaryRequest();
                            upifav.Name = null;
                            upifav.TransactionType = type;
                            upifav.MobileNumber = FinUPIData.mobileNo;
                            upifav.FavoriteVirtualAddress = virtualadd.FinEntryText;
                            upifav.FavoriteType = FavoriteType.Pay;
                            upifav.Amount = virtualAmount.FinEntryText; //amount for Paynow
                            upifav.AccountNumber = "NA";
                            upifav.AadharNumber = "NA";
                            upifav.Ifsc = "NA";
                            upifav.Iin = "NA";
                            upifav.Mmid = "NA";
                            upifav.BeneficiaryMobileNumber = "NA";
                            // The third argument is the looked-up name shown in virtualaddName;
                            // the push is not animated.
                            await Navigation.PushAsync(new FundTransferAccount(pyaInfoData, upifav, virtualaddName.FinEntryText), false);
                        }
                        else
                        {
                            // For each payee, a name matching the search text proceeds with the
                            // entered address. Empty search text runs the duplicate check and then
                            // leaves the loop. Any other text marks onetime and tries the next
                            // payee. Because the empty-text branch breaks, an empty search is
                            // handled on the first iteration unless a payee's name is itself
                            // empty.
                            foreach (var i in payees)
                            {
                                pk = i.Name; //temp1for temporarily store oppnents name
                                if (vpaPayeeEntry.Text == pk)
                                {
                                    PyaInfoData pyaInfoData = new PyaInfoData();
                                    if (string.IsNullOrEmpty(virtualRemark.FinEntryText))
                                    {
                                        virtualRemark.FinEntryText = "UPI Payment ";
                                        pyaInfoData.txnNote = virtualRemark.FinEntryText;
                                    }                              

                                    pyaInfoData.payeeName = virtualadd.FinEntryText;
                                    pyaInfoData.amount = virtualAmount.FinEntryText;
                                    pyaInfoData.txnNote = virtualRemark.FinEntryText;
                                    pyaInfoData.txnType = "0";

                                    UpiAddFavoriteBeneficiaryRequest upifav = new UpiAddFavoriteBeneficiaryRequest();
                                    upifav.Name = null;
                                    upifav.TransactionType = type;
                                    upifav.MobileNumber = FinUPIData.mobileNo;
                                    upifav.FavoriteVirtualAddress = virtualadd.FinEntryText;
                                    upifav.FavoriteType = FavoriteType.Pay;
                                    upifav.Amount = virtualAmount.FinEntryText;
                                    upifav.AccountNumber = "NA";
                                    upifav.AadharNumber = "NA";
                                    upifav.Ifsc = "NA";
                                    upifav.Iin = "NA";
                                    upifav.Mmid = "NA";
                                    upifav.BeneficiaryMobileNumber = "NA";
                                    await Navigation.PushAsync(new FundTransferAccount(pyaInfoData, upifav, virtualaddName.FinEntryText), false);
                                    // In this branch notfound set to true means a name did match;
                                    // together with onetime it decides whether the alert below is
                                    // shown.
                                    notfound = true;
                                    break;
                                }
                                else if (vpaPayeeEntry.Text == "")
                                {
                                    // Duplicate check for a new address. abc stays true only if no
                                    // saved FavoriteVirtualAddress equals the entered one. On a
                                    // match the alert is shown, the fields are cleared and nothing
                                    // is pushed. For example, with payees at "a@x" and "b@x",
                                    // entering "b@x" clears the form.
                                    var things = payeevm.AllPayees;
                                    string temp3 = "";
                                    bool abc = false;
                                    foreach (var j in things)
                                    {
                                        temp3 = j.FavoriteVirtualAddress;
                                        if (virtualadd.FinEntryText == temp3)
                                        {
                                            await this.DisplayAlert(FinUPIData.BankName, "Payee Already Exist.Please Select payee from List!!!", FinUPIData.msgOK);
                                            virtualaddName.FinEntryText = "";
                                            virtualadd.FinEntryText = "";
                                            virtualAmount.FinEntryText = "";
                                            abc = false;
                                            break;
                                        }
                                        abc = true;
                                    }

                                    if (abc)
                                    {


                                        PyaInfoData pyaInfoData = new PyaInfoData();
                                        if (string.IsNullOrEmpty(virtualRemark.FinEntryText))
                                        {
                                            virtualRemark.FinEntryText = "UPI Payment ";
                                            pyaInfoData.txnNote = virtualRemark.FinEntryText;
                                        }

                                        pyaInfoData.payeeName = virtualadd.FinEntryText;
                                        pyaInfoData.amount = virtualAmount.FinEntryText;
                                        pyaInfoData.txnNote = virtualRemark.FinEntryText;
                                        pyaInfoData.txnType = "0";
                                        UpiAddFavoriteBeneficiaryRequest upifav = new UpiAddFavoriteBeneficiaryRequest();
                                        upifav.Name = null;
                                        upifav.TransactionType = type;
                                        upifav.MobileNumber = FinUPIData.mobileNo;
                                        upifav.FavoriteVirtualAddress = virtualadd.FinEntryText;
                                        upifav.FavoriteType = FavoriteType.Pay;
                                        upifav.Amount = virtualAmount.FinEntryText;
                                        upifav.AccountNumber = "NA";
                                        upifav.AadharNumber = "NA";
                                        upifav.Ifsc = "NA";
                                        upifav.Iin = "NA";
                                        upifav.Mmid = "NA";
                                        upifav.BeneficiaryMobileNumber = "NA";
                                        // A new address is not a saved payee, so UsedPayee is
                                        // cleared before moving on.
                                        UsedPayee = false;
                                        await Navigation.PushAsync(new FundTransferAccount(pyaInfoData, upifav, virtualaddName.FinEntryText), false);
                                    }

                                    // Leaves the outer loop once the empty-search case is handled,
                                    // so it runs at most once.
                                    break;
                                }

                                else
                                {
                                    onetime = true;
                                }

                            }
                            // Reached when some payee was compared but none matched and the search
                            // text was not empty. For example, search text "Ravi" with payees
                            // "Anil" and "Kumar" gives onetime true and notfound false. The
                            // address, name and amount are then cleared and the user is told to
                            // pick from the list.
                            if (onetime == true && notfound == false)
                            {

                                virtualaddName.FinEntryText = "";
                                virtualadd.FinEntryText = "";
                                virtualAmount.FinEntryText = "";

                                await this.DisplayAlert(FinUPIData.BankName, "Please Select valid payee from List!!!", FinUPIData.msgOK);
                            }
                        }
                    }

                    else
                    {
                        // New-address path, used when no payee was chosen from the list. It
                        // rejects addresses already saved and otherwise proceeds with the typed
                        // address.
                        IEnumerable<UpiFavoriteBeneficiaryDetails> payees = payeevm.AllPayees;
                        string temp3 = "";
                        bool abc = false;
                        // With an empty payee list the duplicate check is skipped and the page is
                        // pushed directly.
                        if (payeevm.AllPayees.Count == 0) //if payeelist is empty
                        {
                            PyaInfoData pyaInfoData = new PyaInfoData();
                            if (string.IsNullOrEmpty(virtualRemark.FinEntryText))
                            {
                                virtualRemark.FinEntryText = "UPI Payment ";
                                pyaInfoData.txnNote = virtualRemark.FinEntryText;
                            }

                            pyaInfoData.payeeName = virtualadd.FinEntryText;
                            pyaInfoData.amount = virtualAmount.FinEntryText;
                            pyaInfoData.txnNote = virtualRemark.FinEntryText;
                            pyaInfoData.txnType = "0";

                            UpiAddFavoriteBeneficiaryRequest upifav = new UpiAddFavoriteBeneficiaryRequest();
                            upifav.Name = null;
                            upifav.TransactionType = type;
                            upifav.MobileNumber = FinUPIData.mobileNo;
                            upifav.FavoriteVirtualAddress = virtualadd.FinEntryText;
                            upifav.FavoriteType = FavoriteType.Pay;
                            upifav.Amount = virtualAmount.FinEntryText;
                            upifav.AccountNumber = "NA";
                            upifav.AadharNumber = "NA";
                            upifav.Ifsc = "NA";
                            upifav.Iin = "NA";
                            upifav.Mmid = "NA";
                            upifav.BeneficiaryMobileNumber = "NA";
                            UsedPayee = false;
                            await Navigation.PushAsync(new FundTransferAccount(pyaInfoData, upifav, virtualaddName.FinEntryText), false);
                        }
                        else
                        {
                            foreach (var j in payees)
                            {
                                // abc ends true only when the loop finishes without finding the
                                // entered address among the saved ones.
                                temp3 = j.FavoriteVirtualAddress;
                                if (virtualadd.FinEntryText == temp3)
                                {
                                    await this.DisplayAlert(FinUPIData.BankName, "Payee Already Exist.Please Select payee from List!!!", FinUPIData.msgOK);
                                    
                                    virtualaddName.FinEntryText = "";
                                    virtualadd.FinEntryText = "";
                                    virtualAmount.FinEntryText = "";
                                    abc = false;
                                    
                                    break;
                                }
                                
                                abc = true;
                            }

                            if(abc)
                            {
                                PyaInfoData pyaInfoData = new PyaInfoData();
                                if (string.IsNullOrEmpty(virtualRemark.FinEntryText))
                                {
                                    virtualRemark.FinEntryText = "UPI Payment ";
                                    pyaInfoData.txnNote = virtualRemark.FinEntryText;
                                }

                                pyaInfoData.payeeName = virtualadd.FinEntryText;
                                pyaInfoData.amount = virtualAmount.FinEntryText;
                                pyaInfoData.txnNote = virtualRemark.FinEntryText;
                                pyaInfoData.txnType = "0";
                                UpiAddFavoriteBeneficiaryRequest upifav = new UpiAddFavoriteBeneficiaryRequest();
                                upifav.Name = null;
                                upifav.TransactionType = type;
                                upifav.MobileNumber = FinUPIData.mobileNo;
                                upifav.FavoriteVirtualAddress = virtualadd.FinEntryText;
                                upifav.FavoriteType = FavoriteType.Pay;
                                upifav.Amount = virtualAmount.FinEntryText;
                                upifav.AccountNumber = "NA";
                                upifav.AadharNumber = "NA";
                                upifav.Ifsc = "NA";
                                upifav.Iin = "NA";
                                upifav.Mmid = "NA";
                                upifav.BeneficiaryMobileNumber = "NA";
                                UsedPayee = false;
                                await Navigation.PushAsync(new FundTransferAccount(pyaInfoData, upifav, virtualaddName.FinEntryText), false);
                            }
                        }
                    }
                }
                else if (type == 1)
                {
                    if (string.IsNullOrEmpty(accNumber.FinEntryText))
                    {
                        // Account checks mirror the address branch and use the same
                        // false-then-true error pattern.
                        accNumber.FinIsValid = false;
                        accNumber.FinIsValid = true;
                        accNumber.FinErrorText = "Please enter a beneficiary account number";
                    }
                    else if (!Regex.IsMatch(accNumber.FinEntryText, "^[0-9]{10,20}$"))
                    {
                        // The account number must be 10 to 20 digits. For example, "1234567890"
                        // passes, while "12345" or a value with letters fails.
                        accNumber.FinIsValid = false;
                        accNumber.FinIsValid = true;
                        accNumber.FinErrorText = "Please enter a valid beneficiary account number";
                    }
                    else if (string.IsNullOrEmpty(ifscNumber.FinEntryText))
                    {
                        ifscNumber.FinIsValid = false;
                        ifscNumber.FinIsValid = true;
                        ifscNumber.FinErrorText = "Please enter an ifsc number corresponding to the account number";
                    }
                    else if (!Regex.IsMatch(ifscNumber.FinEntryText, "^[A-Z|a-z]{4}0([\\d|a-z|A-Z]){6}$"))
                    {
                        // The IFSC must be four letters, then a literal 0, then six letters or
                        // digits; for example "ABCD0123456" passes.
                        ifscNumber.FinIsValid = false;
                        ifscNumber.FinIsValid = true;
                        ifscNumber.FinErrorText = "Please enter valid IFSC Code";
                    }
                    else if (string.IsNullOrEmpty(fnameEntry.FinEntryText) && OtherACCheckBoxACC.IsChecked == false)
                    {
                        // The beneficiary name is required only when entering details by hand
                        // (checkbox unchecked), because the name entry is hidden when picking from
                        // the list. This branch sets FinIsValid to true without writing false
                        // first.
                        fnameEntry.FinIsValid = true;
                        fnameEntry.FinErrorText = "Please enter beneficiary name";
                    }
                    else if (!string.IsNullOrEmpty(fnameEntry.FinEntryText) && !Regex.IsMatch(fnameEntry.FinEntryText, "^[a-zA-Z ]*$") && OtherACCheckBoxACC.IsChecked == false)
                    {
                        // Only letters and spaces are allowed in a hand-typed name.
                        fnameEntry.FinIsValid = false;
                        fnameEntry.FinIsValid = true;
                        fnameEntry.FinErrorText = "Please enter valid beneficiary name";
                    }
                    else if (string.IsNullOrEmpty(accAmount.FinEntryText))
                    {
                        // The amount checks below repeat the address branch's rules on accAmount:
                        // the "₹ " prefix, a non-zero value, six whole digits at most, and the
                        // 100000 cap.
                        accAmount.FinIsValid = false;
                        accAmount.FinIsValid = true;
                        accAmount.FinErrorText = "Please enter an amount";
                    }
                    else if (accAmount.FinEntryText.StartsWith("₹.") || accAmount.FinEntryText.StartsWith("₹ .") || accAmount.FinEntryText.EndsWith("₹ "))
                    {
                        accAmount.FinIsValid = false;
                        accAmount.FinIsValid = true;
                        accAmount.FinErrorText = "Please Enter a valid amount";
                    }
                    else if (MainUtility.FormatAmount(accAmount.FinEntryText).StartsWith("0"))
                    {
                        accAmount.FinIsValid = false;
                        accAmount.FinIsValid = true;
                        accAmount.FinErrorText = "Please Enter Amount Greater Than ₹ 0";
                    }
                    else if (MainUtility.FormatAmount(accAmount.FinEntryText).StartsWith("0.0"))
                    {
                        accAmount.FinIsValid = false;
                        accAmount.FinIsValid = true;
                        accAmount.FinErrorText = "Please Enter Amount Greater Than ₹ 0";
                    }
                    else if (!Regex.IsMatch(accAmount.FinEntryText, @"^(₹ )(\d{0,6}|(\d))(\.\d{0,2})?$"))
                    {
                        accAmount.FinIsValid = false;
                        accAmount.FinIsValid = true;
                        accAmount.FinErrorText = "Please enter valid amount";
                    }
                    else if (!Regex.IsMatch(accAmount.FinEntryText, @"^(₹ )(\d{0,5}|100000)(\.\d{0,2})?$"))
                    {
                        accAmount.FinIsValid = false;
                        accAmount.FinIsValid = true;
                        accAmount.FinErrorText = "Please enter an amount less than Rs. 1 Lakh";
                    }
                    
                    else if(ACPayeeselect)
                    {
                        // Saved-account path, reached only after a tap on the account payee list
                        // has set ACPayeeselect.
                        string pk = "test";
                        bool notfound = false;
                        bool onetime = false;
                        IEnumerable<UpiFavoriteBeneficiaryDetails> payees = payeevm.AllPayees;
                        if (payeevm.AllPayees.Count == 0) //if payeelist is empty
                        {
                            PyaInfoData pyaInfoData = new PyaInfoData();
                            if (string.IsNullOrEmpty(accRemark.FinEntryText))
                            {
                                accRemark.FinEntryText = "UPI Payment ";
                                pyaInfoData.txnNote = accRemark.FinEntryText;
                            }
                            PyaInfoData pyaInfoData1 = new PyaInfoData();
                            // The payee identifier is built from account number, "@", IFSC and a
                            // fixed suffix. For example, "1234567890" and "ABCD0123456" give
                            // "1234567890@ABCD0123456" followed by that suffix. txnType "1" marks
                            // an account transfer.
                            pyaInfoData1.payeeName = accNumber.FinEntryText + "@" + ifscNumber.FinEntryText + ".ifsc.alberix";
                            pyaInfoData1.accNum = accNumber.FinEntryText;
                            pyaInfoData1.ifsc = ifscNumber.FinEntryText;
                            pyaInfoData1.amount = accAmount.FinEntryText;
                            pyaInfoData1.txnNote = accRemark.FinEntryText;
                            pyaInfoData1.txnType = "1";

                            // Unlike the address request, AccountNumber and Ifsc carry real values
                            // and the address-related fields are "NA".
                            UpiAddFavoriteBeneficiaryRequest upifav = new UpiAddFavoriteBeneficiaryRequest();
                            upifav.Name = null;
                            upifav.TransactionType = type;
                            upifav.AccountNumber = accNumber.FinEntryText;
                            upifav.Ifsc = ifscNumber.FinEntryText;
                            upifav.MobileNumber = FinUPIData.mobileNo;
                            upifav.FavoriteType = FavoriteType.Pay;
                            upifav.Amount = accAmount.FinEntryText;
                            upifav.FavoriteVirtualAddress = "NA";
                            upifav.AadharNumber = "NA";
                            upifav.Iin = "NA";
                            upifav.BeneficiaryMobileNumber = "NA";
                            upifav.Mmid = "NA";
                            // The third argument is the search entry text, which is the name of
                            // the payee picked from the list.
                            await Navigation.PushAsync(new FundTransferAccount(pyaInfoData1, upifav, accPayeesEntry.Text), false);
                        }
                        else
                        {
                            // Same three-way loop as the address branch, comparing accPayeesEntry
                            // against payee names. Here the flag roles are swapped: onetime marks
                            // a match and notfound marks a miss.
                            foreach (var i in payees)
                            {
                                
                                pk = i.Name; //temp1for temporarily store oppnents name
                                if (accPayeesEntry.Text == pk)
                                {
                                    
                                    PyaInfoData pyaInfoData = new PyaInfoData();
                                    if (string.IsNullOrEmpty(accRemark.FinEntryText))
                                    {
                                        accRemark.FinEntryText = "UPI Payment ";
                                        pyaInfoData.txnNote = accRemark.FinEntryText;
                                    }
                                    PyaInfoData pyaInfoData1 = new PyaInfoData();
                                    pyaInfoData1.payeeName = accNumber.FinEntryText + "@" + ifscNumber.FinEntryText + ".ifsc.alberix";
                                    pyaInfoData1.accNum = accNumber.FinEntryText;
                                    pyaInfoData1.ifsc = ifscNumber.FinEntryText;
                                    pyaInfoData1.amount = accAmount.FinEntryText;
                                    pyaInfoData1.txnNote = accRemark.FinEntryText;
                                    pyaInfoData1.txnType = "1";

                                    UpiAddFavoriteBeneficiaryRequest upifav = new UpiAddFavoriteBeneficiaryRequest();
                                    upifav.Name = null;
                                    upifav.TransactionType = type;
                                    upifav.AccountNumber = accNumber.FinEntryText;
                                    upifav.Ifsc = ifscNumber.FinEntryText;
                                    upifav.MobileNumber = FinUPIData.mobileNo;
                                    upifav.FavoriteType = FavoriteType.Pay;
                                    upifav.Amount = accAmount.FinEntryText;
                                    upifav.FavoriteVirtualAddress = "NA";
                                    upifav.AadharNumber = "NA";
                                    upifav.Iin = "NA";
                                    upifav.BeneficiaryMobileNumber = "NA";
                                    upifav.Mmid = "NA";
                                    await Navigation.PushAsync(new FundTransferAccount(pyaInfoData1, upifav, accPayeesEntry.Text), false);
                                    onetime = true;
                                    break;
                                }
                                else if (accPayeesEntry.Text  ==  "")
                                {
                                    // Duplicate check by AccountNumber. A match clears the
                                    // account, IFSC and amount and blocks navigation.
                                    var things = payeevm.AllPayees;
                                    string temp3 = "";
                                    bool abc = false;
                                    foreach (var j in things)
                                    {
                                        temp3 = j.AccountNumber;
                                        if (accNumber.FinEntryText  == temp3)
                                        {
                                            await this.DisplayAlert(FinUPIData.BankName, "Payee Already Exist.Please Select payee from List!!!", FinUPIData.msgOK);
                                            accNumber.FinEntryText = "";
                                            ifscNumber.FinEntryText = "";
                                            accAmount.FinEntryText = "";
                                            abc = false;
                                            break;
                                        }
                                        abc = true;
                                    }

                                    if (abc)
                                    {
                                        PyaInfoData pyaInfoData = new PyaInfoData();
                                        if (string.IsNullOrEmpty(accRemark.FinEntryText))
                                        {
                                            accRemark.FinEntryText = "UPI Payment ";
                                            pyaInfoData.txnNote = accRemark.FinEntryText;
                                        }
                                        PyaInfoData pyaInfoData1 = new PyaInfoData();
                                        pyaInfoData1.payeeName = accNumber.FinEntryText + "@" + ifscNumber.FinEntryText + ".ifsc.alberix";
                                        pyaInfoData1.accNum = accNumber.FinEntryText;
                                        pyaInfoData1.ifsc = ifscNumber.FinEntryText;
                                        pyaInfoData1.amount = accAmount.FinEntryText;
                                        pyaInfoData1.txnNote = accRemark.FinEntryText;
                                        pyaInfoData1.txnType = "1";

                                        UpiAddFavoriteBeneficiaryRequest upifav = new UpiAddFavoriteBeneficiaryRequest();
                                        upifav.Name = null;
                                        upifav.TransactionType = type;
                                        upifav.AccountNumber = accNumber.FinEntryText;
                                        upifav.Ifsc = ifscNumber.FinEntryText;
                                        upifav.MobileNumber = FinUPIData.mobileNo;
                                        upifav.FavoriteType = FavoriteType.Pay;
                                        upifav.Amount = accAmount.FinEntryText;
                                        upifav.FavoriteVirtualAddress = "NA";
                                        upifav.AadharNumber = "NA";
                                        upifav.Iin = "NA";
                                        upifav.BeneficiaryMobileNumber = "NA";
                                        upifav.Mmid = "NA";
                                        UsedPayee = false;
                                        // In the empty-search case the hand-typed beneficiary name
                                        // is passed as the display name.
                                        await Navigation.PushAsync(new FundTransferAccount(pyaInfoData1, upifav, fnameEntry.FinEntryText), false);
                                    }

                                    break;
                                }
                                else
                                {
                                    notfound = true;
                                }
                            }
                            // Shown when no payee name matched non-empty search text. Only the
                            // account number and IFSC are cleared here; the amount is kept.
                            if (notfound == true && onetime == false)
                            {
                                    accNumber.FinEntryText = "";
                                    ifscNumber.FinEntryText = "";
                                    await this.DisplayAlert(FinUPIData.BankName, "Please Select valid payee from List!!!", FinUPIData.msgOK);
                                
                            }
                        }
                    }

                    else
                    {
                        // New-account path, used when no payee was tapped. It rejects account
                        // numbers already saved and otherwise proceeds with the typed details.
                        IEnumerable<UpiFavoriteBeneficiaryDetails> payees = payeevm.AllPayees;
                        string temp3 = "";
                        bool abc = false;
                        // With an empty payee list the duplicate check is skipped and the
                        // hand-typed name is passed on.
                        if (payeevm.AllPayees.Count == 0) //if payeelist is empty
                        {
                            PyaInfoData pyaInfoData = new PyaInfoData();
                            if (string.IsNullOrEmpty(accRemark.FinEntryText))
                            {
                                accRemark.FinEntryText = "UPI Payment ";
                                pyaInfoData.txnNote = accRemark.FinEntryText;
                            }
                            PyaInfoData pyaInfoData1 = new PyaInfoData();
                            pyaInfoData1.payeeName = accNumber.FinEntryText + "@" + ifscNumber.FinEntryText + ".ifsc.alberix";
                            pyaInfoData1.accNum = accNumber.FinEntryText;
                            pyaInfoData1.ifsc = ifscNumber.FinEntryText;
                            pyaInfoData1.amount = accAmount.FinEntryText;
                            pyaInfoData1.txnNote = accRemark.FinEntryText;
                            pyaInfoData1.txnType = "1";

                            UpiAddFavoriteBeneficiaryRequest upifav = new UpiAddFavoriteBeneficiaryRequest();
                            upifav.Name = null;
                            upifav.TransactionType = type;
                            upifav.AccountNumber = accNumber.FinEntryText;
                            upifav.Ifsc = ifscNumber.FinEntryText;
                            upifav.MobileNumber = FinUPIData.mobileNo;
                            upifav.FavoriteType = FavoriteType.Pay;
                            upifav.Amount = accAmount.FinEntryText;
                            upifav.FavoriteVirtualAddress = "NA";
                            upifav.AadharNumber = "NA";
                            upifav.Iin = "NA";
                            upifav.BeneficiaryMobileNumber = "NA";
                            upifav.Mmid = "NA";
                            UsedPayee = false;
                            await Navigation.PushAsync(new FundTransferAccount(pyaInfoData1, upifav, fnameEntry.FinEntryText), false);
                        }
                        else
                        {
                            foreach (var j in payees)
                            {
                                // abc ends true only when no saved AccountNumber equals the
                                // entered one. For example, with payees holding "111" and "222",
                                // entering "333" lets the transfer proceed.
                                temp3 = j.AccountNumber;
                                if (accNumber.FinEntryText == temp3)
                                {
                                    await this.DisplayAlert(FinUPIData.BankName, "Payee Already Exist.Please Select payee from List!!!", FinUPIData.msgOK);
                                    accNumber.FinEntryText = "";
                                    ifscNumber.FinEntryText = "";
                                    accAmount.FinEntryText = "";
                                    abc = false;
                                    break;
                                }
                                abc = true;
                            }
                            if(abc)
                            {
                                PyaInfoData pyaInfoData = new PyaInfoData();
                                if (string.IsNullOrEmpty(accRemark.FinEntryText))
                                {
                                    accRemark.FinEntryText = "UPI Payment ";
                                    pyaInfoData.txnNote = accRemark.FinEntryText;
                                }
                                PyaInfoData pyaInfoData1 = new PyaInfoData();
                                pyaInfoData1.payeeName = accNumber.FinEntryText + "@" + ifscNumber.FinEntryText + ".ifsc.alberix";
                                pyaInfoData1.accNum = accNumber.FinEntryText;
                                pyaInfoData1.ifsc = ifscNumber.FinEntryText;
                                pyaInfoData1.amount = accAmount.FinEntryText;
                                pyaInfoData1.txnNote = accRemark.FinEntryText;
                                pyaInfoData1.txnType = "1";

                                UpiAddFavoriteBeneficiaryRequest upifav = new UpiAddFavoriteBeneficiaryRequest();
                                upifav.Name = null;
                                upifav.TransactionType = type;
                                upifav.AccountNumber = accNumber.FinEntryText;
                                upifav.Ifsc = ifscNumber.FinEntryText;
                                upifav.MobileNumber = FinUPIData.mobileNo;
                                upifav.FavoriteType = FavoriteType.Pay;
                                upifav.Amount = accAmount.FinEntryText;
                                upifav.FavoriteVirtualAddress = "NA";
                                upifav.AadharNumber = "NA";
                                upifav.Iin = "NA";
                                upifav.BeneficiaryMobileNumber = "NA";
                                upifav.Mmid = "NA";
                                try
                                {
                                    string pk = "";
                                    foreach (var i in payeevm.AllPayees)
                                    {
                                        pk = i.AccountNumber;
                                        if (accNumber.FinEntryText == pk)
                                        {
                                            UsedPayee = true;
                                            break;
                                        }
                                    }
                                }
                                catch (Exception qw)
                                { /*Exception sgld ,do nothing*/ }
                                UsedPayee = false;
                                // Passes the hand-typed beneficiary name as the display name for
                                // the next page.
                                await Navigation.PushAsync(new FundTransferAccount(pyaInfoData1, upifav, fnameEntry.FinEntryText), false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Switches between the two forms. The sender is either a StackLayout whose second child is
        /// the Label, or the Label itself. Label text "Virtual Id" selects mode 0 and "Account No"
        /// selects mode 1; any other text leaves the mode and views as they are.
        /// </summary>
        public async void onMenuItemTap(object sender, EventArgs e)
        {
            Label label;
            if (sender.GetType() == typeof(StackLayout))
            {
                // The layout needs at least two children, and the second must be a Label, or the
                // cast or index throws.
                label = (Label)((StackLayout)sender).Children[1];
            }
            else
            {
                label = (Label)sender;
            }

            switch (label.Text)
            {
                case "Virtual Id":
                    // Shows the address views and hides the account views; the matching type value
                    // decides which validation chain NextBtn_Clicked runs.
                    vpaBV.IsVisible = true;
                    vpaSL.IsVisible = true;
                    accBV.IsVisible = false;
                    accSL.IsVisible = false;
                    type = 0;
                    break;
                case "Account No":
                    vpaBV.IsVisible = false;
                    vpaSL.IsVisible = false;
                    accBV.IsVisible = true;
                    accSL.IsVisible = true;
                    type = 1;
                    break;
            }
        }

        /// <summary>
        /// Runs each time the page appears, including when returning from the next page. It clears
        /// the selection flags, amounts and remarks but leaves addresses and account numbers as
        /// they were. It then reloads payees and rebuilds both suggestion lists.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                UsedPayee = false;
                Payeeselect = false;
                ACPayeeselect = false;
                // Unchecking raises CheckedChanged if the box was checked, and the toggle handler
                // then clears and unlocks the manual entry fields.
                OtherACCheckBox.IsChecked = false;
                vpaPayeeEntry.IsEnabled = false;
                 OtherACCheckBoxACC.IsChecked = false;
                 accPayeesEntry.IsEnabled = false;
                virtualRemark.FinEntryText = "";
                virtualAmount.FinEntryText = "";
                accAmount.FinEntryText = "";
                accRemark.FinEntryText = "";
                // Shows the user's own address from the same secure-storage key that
                // NextBtn_Clicked uses to block self-payment.
                upiidtext.Text = "UPI ID: " + CrossSecureStorage.Current.GetValue("VirtaulSetting");
            UserDialogs.Instance.ShowLoading("Fetching your Payees..");
            // The suggestion lists below are built only after this load completes; an exception
            // here skips them and leaves their previous sources in place.
            await payeevm.GetAllPayees();
            UserDialogs.Instance.HideLoading();
                vpaPayees_.ItemsSource = payeevm.AllPayees.Where(x => x.TransactionType == 0).Select(a => a.Name);
                accPayees_.ItemsSource = payeevm.AllPayees.Where(x => x.TransactionType == 1).Select(a => a.Name);
                // Each list is sized at 45 units per row. For example, three address payees give a
                // height of 135.
                vpaPayees_.HeightRequest = 45 * payeevm.AllPayees.Where(x => x.TransactionType == 0).Count();
                accPayees_.HeightRequest = 45 * payeevm.AllPayees.Where(x => x.TransactionType == 1).Count();
               
            }

            catch (Exception ts)
            {
                // Hides the loading dialog in case the payee load threw while it was shown.
                UserDialogs.Instance.HideLoading();
                ts.ToString();
            }
        }
        
    }
}
