/*
 * Drives a page where the user picks an account to credit and then names the other party, either
 * by choosing a saved payee or by typing a virtual address, and shows the name returned for that
 * address. Choosing a credit account loads the saved payees into payeevm, and the payee search box
 * filters them by name; tapping a payee fills in its virtual address. Each address handler calls
 * _valViewModel.reqValAdd, and a response code of "000" puts the returned text into the payer name
 * field. Typed addresses are first checked against an @-style pattern and against the user's own
 * stored ID, and only those typed paths enable the request button.
 */
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Interface;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.PublicService.Request;
using PrineRo.ViewModel;
using ImageCircle.Forms.Plugin.Abstractions;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using System.Timers;
using Plugin.SecureStorage;
using Plugin.Settings;
using System.Net.Mail;
using Xamarin.Essentials;
using Android.Media;
using Plugin.Settings.Abstractions;

namespace PrineRo.Views.Mandate.RequestMandate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequestMandateDetails : ContentPage
    {
        DataServices service;
        string payeeName;
        BenfViewModel _benfdModel { get; set; }
        UpiRegisterUserRequest reqvalue = new UpiRegisterUserRequest();
        /// <summary>
        /// Supplies the stored accounts: bddatamainsource[0] is used by the unfocus and payee-tap
        /// validations, and getAccountCredAllowed resolves the chosen credit account.
        /// </summary>
        DBAccountDetails _dbViewModel;
        /// <summary>
        /// reqValAdd takes an account and an address and returns a ResponseCode and a Response
        /// text; on "000" that text is shown as the payer name, otherwise it is shown as an alert
        /// message.
        /// </summary>
        ValAddViewModel _valViewModel;
        string expirytime; 
        FavbenefAddrViewModel _fav;
        ExpDateTimeVieModel _expViewModel;
        /// <summary>
        /// Filled by GetAllPayees when a credit account is chosen; the search box, the unfocus
        /// check and the payee tap all read AllPayees from here.
        /// </summary>
        PayeeVM payeevm = new PayeeVM();
        /// <summary>
        /// Flag for the credit account list: "1" at start and "2" once the credit account field has
        /// gained focus, after which each unfocus leaves the list visible instead of hiding it.
        /// </summary>
        public string dataa = "1";
        /// <summary>
        /// Account resolved from the chosen credit account text; the two typed-address validations
        /// pass it to reqValAdd.
        /// </summary>
        UpiRegisteredAccounts _accdetails;
        PyaInfoData _payinfo;
        string From;
        string To;
        /// <summary>
        /// Static, so these values are shared by every instance of the page and outlive it; this
        /// class only ever sets UsedPayee and Payeeselect to true.
        /// </summary>
        public static bool UsedPayee;
        public static bool Payeeselect;
        public static bool Payeesthere;


        /// <summary>
        /// Creates the helpers and attaches the focus, text and completion handlers in code; dataa
        /// is set to "1" so a new page hides the credit account list on unfocus until the field has
        /// been focused.
        /// </summary>
        public RequestMandateDetails()
        {
            InitializeComponent();
            service = new DataServices(new RestClient());
            _benfdModel = new BenfViewModel();
            _dbViewModel = new DBAccountDetails();
            _valViewModel = new ValAddViewModel();

            _expViewModel = new ExpDateTimeVieModel();
            _fav = new FavbenefAddrViewModel();
            _payinfo = new PyaInfoData();
            requestButton.Clicked += NxtBtn_Clicked;
            virtualAdd.CompletedChanged += virtualAdd_Completed;
            payerNameEntry.Focused += PayerNameEntry_Focused;
            vpaPayeeEntry.Focused += VpaPayeeEntry_Focused;
            vpaPayeeEntry.Unfocused += VpaPayeeEntry_Unfocused;
            vpaPayeeEntry.TextChanged += VpaPayeeEntry_TextChanged;
            virtualAdd.UnFocused += Virtualadd_Unfocused;
            creditAcc.Focused += CreditAcc_Focused;
            creditAcc.Unfocused += CreditAcc_Unfocused;
            dataa = "1";
        }

        /// <summary>
        /// Switches between two input modes: checked enables the payee search box and locks the
        /// typed fields; unchecked clears all three fields and returns input to the address field.
        /// Any exception is swallowed.
        /// </summary>
        void OnCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (OtherACCheckBox.IsChecked == true)
                {
                    vpaPayeeEntry.IsEnabled = true;
                    payerNameEntry.FinIsEnabled = false;
                    virtualAdd.FinIsEnabled = false;
                }
                else
                {
                    OtherACCheckBox.IsEnabled = true;
                    vpaPayeeEntry.Text = "";
                    virtualAdd.FinEntryText = "";
                    payerNameEntry.FinEntryText = "";
                    virtualAdd.FinIsEnabled = true;
                    vpaPayeeEntry.IsEnabled = false;
                }
            }
            catch (Exception es)
            {
                es.ToString();
            }
        }

        /// <summary>
        /// When the address field loses focus with text in it, validates the raw text with no
        /// format check, fills the payer name on success, and marks UsedPayee if the address is one
        /// of the saved favorite addresses.
        /// </summary>
        async void Virtualadd_Unfocused(object sender, FocusEventArgs e)
        {
            if (!string.IsNullOrEmpty(virtualAdd.FinEntryText))
            {
                try
                {
                    UserDialogs.Instance.ShowLoading("Loading...");

                    // Validation here uses the first stored account, not the selected one held in
                    // _accdetails.
                    UpiRegisteredAccounts accountList = _dbViewModel.bddatamainsource[0];

                    string extype = virtualAdd.FinEntryText;

                    var response1 = await _valViewModel.reqValAdd(accountList, extype);
                    UserDialogs.Instance.HideLoading();
                    if (response1.ResponseCode.Equals("000"))
                    {
                        payerNameEntry.FinEntryText = response1.Response;
                        payerNameEntry.FinIsEnabled = false;
                        try
                        {
                            string id = string.Empty;
                            // Only an exact match with a favorite address sets UsedPayee; the loop
                            // stops at the first match, and an empty payee list leaves the flag
                            // unchanged.
                            if (payeevm.AllPayees.Count != 0)
                            {
                                foreach (var a in payeevm.AllPayees)
                                {
                                    id = a.FavoriteVirtualAddress;
                                    if (virtualAdd.FinEntryText == id)
                                    {
                                        UsedPayee = true;
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception ed)
                        {
                            // An exception while scanning payees hides the loader and leaves the
                            // handler, but the payer name set above stays in place.
                            UserDialogs.Instance.HideLoading();
                            return;
                        }

                    }
                    else
                    {
                        // On a non-"000" response the payer name is cleared and locked, and the
                        // server's Response text is shown.
                        payerNameEntry.FinEntryText = "";
                        await DisplayAlert(FinUPIData.BankName, response1.Response, FinUPIData.msgOK);
                        payerNameEntry.FinIsEnabled = false;
                    }
                }
                catch (Exception ex)
                {
                    UserDialogs.Instance.HideLoading();
                }
            }

        }

        /// <summary>
        /// Shows the credit account list on unfocus only after CreditAcc_Focused has set dataa to
        /// "2"; otherwise hides it.
        /// </summary>
        void CreditAcc_Unfocused(object sender, FocusEventArgs e)
        {
            if (dataa.Equals("2"))
            {
                creditAccList.IsVisible = true;
            }
            else
            {
                creditAccList.IsVisible = false;
            }
        }
        void CreditAcc_Focused(object sender, FocusEventArgs e)
        {
            // The credit account is chosen from the list rather than typed, so the soft keyboard
            // is hidden through the IKeyboardHide dependency service as soon as the field gets
            // focus.
            var hide = DependencyService.Get<IKeyboardHide>();
            hide.HideKeyboard();
            dataa = "2";
        }

        async void VpaPayeeEntry_TextChanged1(object sender, TextChangedEventArgs e)
        {
            await DisplayAlert("Alert", "Hit!", "OK");
        }

        void VpaPayeeEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // Hiding the suggestion list on unfocus also marks Payeeselect, even if no payee was
            // tapped.
            vpaPayees_.IsVisible = false;
            Payeeselect = true;
        }

        /// <summary>
        /// Runs when a credit account is tapped in the list: shows it in the field, clears the
        /// error line, resolves the account, then fetches payees behind a loader and lists only the
        /// names of payees with TransactionType 0.
        /// </summary>
        async void creditAcc_Tabbed(object sender, ItemTappedEventArgs e)
        {
            creditAcc.Text = e.Item.ToString();
            ErrorLine.IsVisible = false;
            creditAccList.IsVisible = false;
            // Keeps everything before the first '(' with no trimming, so an item such as "ABC (X)"
            // is looked up as "ABC " with its trailing space.
            var selected = creditAcc.Text.Split('(')[0];
            _accdetails = _dbViewModel.getAccountCredAllowed(selected);
            UserDialogs.Instance.ShowLoading("Fetching your Payees..");
            await payeevm.GetAllPayees();
            UserDialogs.Instance.HideLoading();
            vpaPayees_.ItemsSource = payeevm.AllPayees.Where(x => x.TransactionType == 0).Select(a => a.Name);
        }

        /// <summary>
        /// Filters the suggestion list by a case-insensitive substring match on the payee name,
        /// using ToLower on both sides; an empty box shows every TransactionType 0 payee again.
        /// </summary>
        void VpaPayeeEntry_TextChanged(object sender, TextChangedEventArgs e)
        {

            if (!string.IsNullOrEmpty(vpaPayeeEntry.Text))
            {
                // For example, typing "sh" keeps a payee named "Book Shop", because "book shop"
                // contains "sh".
                vpaPayees_.ItemsSource = payeevm.AllPayees.Where(x => x.TransactionType == 0 && x.Name.ToLower().Contains(vpaPayeeEntry.Text.ToLower())).Select(a => a.Name);
            }
            else
            {
                vpaPayees_.ItemsSource = null;
                vpaPayees_.ItemsSource = payeevm.AllPayees.Where(x => x.TransactionType == 0).Select(a => a.Name);

            }


        }

        void VpaPayeeEntry_Focused(object sender, FocusEventArgs e)
        {
            vpaPayees_.IsVisible = true;
        }

        /// <summary>
        /// Resolves an account from the text before the first '(' of the payee search box, then
        /// reloads payees and the suggestion list in the same way as creditAcc_Tabbed.
        /// </summary>
        async void AccToCredit_FinSelectionIndexChanged(object sender, EventArgs e)
        {
            var selected = vpaPayeeEntry.Text.Split('(')[0];
            _accdetails = _dbViewModel.getAccountCredAllowed(selected);
            UserDialogs.Instance.ShowLoading("Fetching your Payees..");
            await payeevm.GetAllPayees();
            UserDialogs.Instance.HideLoading();
            vpaPayees_.ItemsSource = payeevm.AllPayees.Where(x => x.TransactionType == 0).Select(a => a.Name);

        }

        /// <summary>
        /// Focusing the payer name field runs the full address check: a credit account must be
        /// chosen, and the address must be non-empty, contain '@', match the pattern and differ
        /// from the user's own ID. Only then is it sent to reqValAdd with _accdetails.
        /// </summary>
        async void PayerNameEntry_Focused(object sender, FocusEventArgs e)
        {
            try
            {
                string extype = virtualAdd.FinEntryText;
                // If creditAcc.Text is null, ToString throws, and the empty outer catch ends the
                // handler without any message.
                if (string.IsNullOrEmpty(creditAcc.Text.ToString()))
                {
                    ErrorLine.IsVisible = true;
                    return;
                }
                if (string.IsNullOrEmpty(virtualAdd.FinEntryText))
                {
                    virtualAdd.FinIsValid = true;
                    virtualAdd.FinErrorText = "Please enter virtual id";
                    return;
                }
                if (!virtualAdd.FinEntryText.Contains("@"))
                {
                    virtualAdd.FinIsValid = false;
                    virtualAdd.FinIsValid = true;
                    virtualAdd.FinErrorText = "Please enter valid virtualId";
                    return;
                }

                // The part before '@' may use letters, digits, '_', '-' and '.', and the part
                // after must be letters only: "abc.d_1@xyz" passes, while "abc@xyz1" and "abc@"
                // fail.
                if (!Regex.IsMatch(virtualAdd.FinEntryText, @"^([a-zA-Z0-9_\-\.]+)@([a-zA-Z]+)$"))
                {
                    virtualAdd.FinIsValid = false;
                    virtualAdd.FinIsValid = true;
                    virtualAdd.FinErrorText = "Please enter valid virtualId";
                    return;
                }
                else if (virtualAdd.FinEntryText == CrossSecureStorage.Current.GetValue("VirtaulSetting", null))
                {
                    // Reached when the address equals the user's own ID read from secure storage
                    // under "VirtaulSetting"; a missing entry gives null, which a non-empty
                    // address never equals.
                    virtualAdd.FinIsValid = false;
                    virtualAdd.FinIsValid = true;
                    virtualAdd.FinErrorText = "You cannot use your own Virtual ID";
                    return;
                }
                try
                {
                    UserDialogs.Instance.ShowLoading("Validation in progress....");
                    var response1 = await _valViewModel.reqValAdd(_accdetails, extype);
                    UserDialogs.Instance.HideLoading();
                    // Success locks both fields and enables the request button, which typed
                    // addresses can only reach through this check or the matching one in
                    // virtualAdd_Completed.
                    if (response1.ResponseCode.Equals("000"))
                    {
                        payerNameEntry.FinEntryText = response1.Response;
                        payerNameEntry.IsEnabled = false;
                        requestButton.IsEnabled = true;
                        virtualAdd.FinIsEnabled = false;
                    }
                    else
                    {
                        // On failure the error text and payer name are cleared, but the address
                        // field stays editable so the user can correct it.
                        virtualAdd.FinErrorText = "";
                        payerNameEntry.FinEntryText = "";
                        await DisplayAlert(FinUPIData.BankName, response1.Response, FinUPIData.msgOK);
                    }
                }
                catch (Exception ex)
                {
                    UserDialogs.Instance.HideLoading();
                    ex.ToString();
                    // A thrown call (for example, a network failure) hides the loader first so
                    // that the retry alert is not covered by it.
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.TRYAGAIN, FinUPIData.msgOK);
                }


            }
            catch
            {
            }
        }

        /// <summary>
        /// Tapping a suggested payee name picks its virtual address and validates it. The lookup
        /// matches by name over all payees, not only TransactionType 0, and skips addresses equal
        /// to "NA".
        /// </summary>
        async void vpaPayeeList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var countvpa = payeevm.AllPayees.Where(x => x.Name == e.Item.ToString() && x.FavoriteVirtualAddress != "NA").Select(u => u.FavoriteVirtualAddress).Count();
            // One address is used directly; several are offered in an action sheet; none leaves
            // the page unchanged and skips validation.
            if (countvpa == 1)
            {
                var vpavalue = payeevm.AllPayees.Where(x => x.Name == e.Item.ToString() && x.FavoriteVirtualAddress != "NA").Select(u => u.FavoriteVirtualAddress).FirstOrDefault();
                virtualAdd.FinEntryText = vpavalue;
                vpaPayeeEntry.Text = e.Item.ToString();
                UsedPayee = true;
                Payeeselect = true;
            }
            else if (countvpa > 1)
            {
                var vpavalue = payeevm.AllPayees.Where(x => x.Name == e.Item.ToString() && x.FavoriteVirtualAddress != "NA").Select(u => u.FavoriteVirtualAddress);

                // The array built here is replaced by the query result on the next line, so only
                // the query's addresses appear in the sheet.
                string[] actionsheet = new string[countvpa];
                actionsheet = vpavalue.ToList().ToArray();
                var action2 = await DisplayActionSheet(FinUPIData.BankName, FinUPIData.msgOK, FinUPIData.msgCancel,actionsheet);
                // A dismissed sheet gives null, and the literal "OK" or "Cancel" text also returns
                // without filling the field or validating.
                if (action2 == null || action2 == ("OK") || action2 == ("Cancel"))
                {
                    // Default action, no validation.
                    return;
                }
                else
                {
                    virtualAdd.FinEntryText = action2;
                    vpaPayeeEntry.Text = e.Item.ToString();
                    UsedPayee = true;
                    Payeeselect = true;
                }
            }
            else
            {
                return;
            }
            UserDialogs.Instance.ShowLoading("Loading...");


            // As in Virtualadd_Unfocused, the first stored account is used here rather than
            // _accdetails, and the request button is not enabled on this path.
            var accountList = _dbViewModel.bddatamainsource[0];
            var extype = virtualAdd.FinEntryText;

            var response1 = await _valViewModel.reqValAdd(accountList, extype);
            UserDialogs.Instance.HideLoading();
            // Both outcomes lock the address and payer name fields, so after a failed lookup the
            // user must clear them through the checkbox to try another payee.
            if (response1.ResponseCode.Equals("000"))
            {
                payerNameEntry.FinEntryText = response1.Response;
                payerNameEntry.FinIsEnabled = false;
                payerNameEntry.FinIsEnabled = false;
                virtualAdd.FinIsEnabled = false;

            }
            else
            {
                payerNameEntry.FinEntryText = "";
                await DisplayAlert(FinUPIData.BankName, response1.Response, FinUPIData.msgOK);
                payerNameEntry.FinIsEnabled = false;
                virtualAdd.FinIsEnabled = false;

            }
        }
        /// <summary>
        /// Runs when address entry completes and repeats the checks of PayerNameEntry_Focused:
        /// credit account chosen, address present, '@' present, pattern matched and not the user's
        /// own ID, then reqValAdd with _accdetails.
        /// </summary>
        async void virtualAdd_Completed(object sender, EventArgs e)
        {
            try
            {
                string extype = virtualAdd.FinEntryText;

                // A null creditAcc.Text throws here, and the empty outer catch ends the handler
                // silently.
                if (string.IsNullOrEmpty(creditAcc.Text.ToString()))
                {
                    ErrorLine.IsVisible = true;
                    return;
                }
                if (string.IsNullOrEmpty(virtualAdd.FinEntryText))
                {
                    virtualAdd.FinIsValid = true;
                    virtualAdd.FinErrorText = "Please enter virtual ID";
                    return;
                }
                if (!virtualAdd.FinEntryText.Contains("@"))
                {
                    virtualAdd.FinIsValid = false;
                    virtualAdd.FinIsValid = true;
                    virtualAdd.FinErrorText = "Please enter valid virtualId";
                    return;
                }
                // The same pattern as in PayerNameEntry_Focused; "abc.d_1@xyz" passes and
                // "abc@xyz1" fails.
                if (!Regex.IsMatch(virtualAdd.FinEntryText, @"^([a-zA-Z0-9_\-\.]+)@([a-zA-Z]+)$"))
                {
                    virtualAdd.FinIsValid = false;
                    virtualAdd.FinIsValid = true;
                    virtualAdd.FinErrorText = "Please enter valid virtualId";
                    return;
                }
                else if (virtualAdd.FinEntryText == CrossSecureStorage.Current.GetValue("VirtaulSetting", null))
                {
                    virtualAdd.FinIsValid = false;
                    virtualAdd.FinIsValid = true;
                    virtualAdd.FinErrorText = "You cannot use your own Virtual ID";
                    return;
                }
                try
                {
                    UserDialogs.Instance.ShowLoading("Validation in progress....");

                    var response1 = await _valViewModel.reqValAdd(_accdetails, extype);
                    UserDialogs.Instance.HideLoading();
                    // Success fills and locks the payer name, enables the request button and locks
                    // the address; failure clears the error text and payer name and shows the
                    // server's message.
                    if (response1.ResponseCode.Equals("000"))
                    {
                        payerNameEntry.FinEntryText = response1.Response;
                        payerNameEntry.IsEnabled = false;
                        requestButton.IsEnabled = true;
                        virtualAdd.FinIsEnabled = false;
                    }
                    else
                    {
                        virtualAdd.FinErrorText = "";
                        payerNameEntry.FinEntryText = "";
                        await DisplayAlert(FinUPIData.BankName, response1.Response, FinUPIData.msgOK);
                    }
                }
                catch (Exception ex)
                {
                    // Unlike the focus handler, a thrown call here only hides the loader and shows
                    // no retry alert.
                    UserDialogs.Instance.HideLoading();
                    ex.ToString();
                }


            }
            catch
            {
            }
        }


    }
}
