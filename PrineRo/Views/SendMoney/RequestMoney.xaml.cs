/*
 * Code-behind for a page where the user picks a credit account, chooses or types a payee's virtual
 * address, and has that address checked before a money request. Tapping an account in
 * creditAccList resolves _accdetails and loads saved payees into payeevm, whose names then feed
 * the vpaPayees_ suggestion list as the user types. Picking a name, completing or leaving
 * virtualAdd, or focusing payerNameEntry each send the address to _valViewModel.reqValAdd. A "000"
 * response writes the returned name into payerNameEntry and locks fields, and any other code shows
 * the response text in an alert. The completion and payer-focus paths pass _accdetails, so they
 * depend on an account having been chosen first, while the unfocus and list-tap paths always use
 * the first entry of _dbViewModel.bddatamainsource.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Acr.UserDialogs;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Interface;
using PrineRo.Model;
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
    public partial class RequestMoney : ContentPage
    {

        /// <summary>
        /// Built in the constructor over a RestClient.
        /// </summary>
        DataServices service;
        private string payeeName;
        private BenfViewModel _benfdModel { get; set; }
        private UpiRegisterUserRequest reqvalue = new UpiRegisterUserRequest();
        private DBAccountDetails _dbViewModel;
        private PayeeVM payeevm = new PayeeVM();
        private ValAddViewModel _valViewModel;
        /// <summary>
        /// Holds the ExpiryOnNumber of the expiry option last picked in accReq, set by
        /// AccReq_FinSelectionIndexChanged.
        /// </summary>
        private string expirytime;
        private FavbenefAddrViewModel _fav;
        private ExpDateTimeVieModel _expViewModel;
        /// <summary>
        /// Set only in creditAcc_Tabbed and AccToCredit_FinSelectionIndexChanged, from the account
        /// text before its first '('; it is the account passed to reqValAdd by virtualAdd_Completed
        /// and PayerNameEntry_Focused.
        /// </summary>
        UpiRegisteredAccounts _accdetails;
        private PyaInfoData _payinfo;
       /// <summary>
       /// Static, so these flags are shared by every instance of this page and keep their values
       /// across visits; UsedPayee becomes true when the address matches a saved payee or is picked
       /// from the list.
       /// </summary>
       public static bool UsedPayee;
       public static bool Payeeselect;
                      public static bool Payeesthere;
        /// <summary>
        /// Acts as a mode marker for creditAcc: "1" by default, "2" once the account field has been
        /// focused; CreditAcc_Unfocused shows the account list only in mode "2", and the shown code
        /// never sets it back to "1" after construction.
        /// </summary>
        public string dataa = "1";

        public RequestMoney()
        {
            InitializeComponent();
            service = new DataServices(new RestClient());
            _benfdModel = new BenfViewModel();
            _dbViewModel = new DBAccountDetails();
            _valViewModel = new ValAddViewModel();
            _expViewModel = new ExpDateTimeVieModel();
            _fav = new FavbenefAddrViewModel();
            _payinfo = new PyaInfoData();
            // The expiry picker shows the view model's ExpiryTimeArray; a selection is mapped back
            // through getExpiryTime in AccReq_FinSelectionIndexChanged.
            accReq.FinItemSource = _expViewModel.ExpiryTimeArray;
            requestButton.Clicked += NxtBtn_Clicked;
            virtualAdd.CompletedChanged+= virtualAdd_Completed;
            accReq.FinSelectionIndexChanged += AccReq_FinSelectionIndexChanged;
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
        /// When checked, the user searches saved payees by name and the payer name and address
        /// fields are locked; when unchecked, all three texts are cleared and typing an address is
        /// allowed again, while payerNameEntry stays disabled in both branches. An exception ends
        /// the handler with no message to the user.
        /// </summary>
        private void OnCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (OtherACCheckBox.IsChecked)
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
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
       
       

        /// <summary>
        /// Runs when virtualAdd loses focus with text in it; unlike the completion path, it skips
        /// the shape and own-address checks and validates against the first registered account
        /// rather than _accdetails.
        /// </summary>
        private async void Virtualadd_Unfocused(object sender, FocusEventArgs e)
        {
           
            if (!string.IsNullOrEmpty(virtualAdd.FinEntryText))
            {
                try
                {
                    UserDialogs.Instance.ShowLoading("Loading...");
                    var registeredaccount = _dbViewModel.bddatamainsource[0];
                    var child = virtualAdd.FinEntryText;
                    var message = await _valViewModel.reqValAdd(registeredaccount, child);
                    UserDialogs.Instance.HideLoading();
                    // "000" is the success code in every validation path of this page; on success
                    // the returned Response text is the payee name.
                    if (message.ResponseCode.Equals("000"))
                    {
                        payerNameEntry.FinEntryText = message.Response;
                        payerNameEntry.FinIsEnabled = false;
                        try
                        {
                            var strAdd = "";
                            var payees = payeevm.AllPayees;
                            // Marks UsedPayee when the typed address equals any saved payee's
                            // FavoriteVirtualAddress, e.g. typing "ravi@bank" when a saved payee
                            // holds exactly "ravi@bank"; the comparison is exact and
                            // case-sensitive, and the loop stops at the first match.
                            if (payeevm.AllPayees.Count != 0)
                            {
                                foreach (var item in payees)

                                {
                                    strAdd = item.FavoriteVirtualAddress;
                                    if (virtualAdd.FinEntryText == strAdd)
                                    {
                                        UsedPayee = true;
                                        return;
                                    }
                                }

                            }

                        }
                        catch (Exception ex)
                        {
                            UserDialogs.Instance.HideLoading();
                        }

                    }
                    else
                    {
                        // On any non-success code the payer name is cleared and the server's
                        // Response text is shown in the alert.
                        payerNameEntry.FinEntryText = "";
                        await DisplayAlert(FinUPIData.BankName, message.Response, FinUPIData.msgOK);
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
        /// Shows the account list only if creditAcc was focused earlier, so the entry works as a
        /// trigger for the dropdown rather than as a text field.
        /// </summary>
        private void CreditAcc_Unfocused(object sender, FocusEventArgs e)
        {
            if (dataa.Equals("2"))
            {
                creditAccList.IsVisible = true;
            }
            else
            { creditAccList.IsVisible = false;
          }
        }

        private void CreditAcc_Focused(object sender, FocusEventArgs e)
        {
            // The platform IKeyboardHide service closes the soft keyboard so focusing the account
            // field does not open typing; setting "2" lets the following unfocus show
            // creditAccList.
            DependencyService.Get<IKeyboardHide>().HideKeyboard();
            dataa = "2";
        }

        /// <summary>
        /// Shows a fixed alert on every text change when attached; the constructor attaches
        /// VpaPayeeEntry_TextChanged instead.
        /// </summary>
        private async void VpaPayeeEntry_TextChanged1(object sender, TextChangedEventArgs e)
        {
            await DisplayAlert("Alert", "Hit!", "OK");
        }

        private void VpaPayeeEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Filters saved payees to TransactionType 0 and matches case-insensitively anywhere in
            // the name, so typing "ra" keeps both "Ravi" and "Kiran"; empty text shows every
            // type-0 name.
            if  (!string.IsNullOrEmpty(vpaPayeeEntry.Text))
            {
                vpaPayees_.ItemsSource = payeevm.AllPayees.Where(x => x.TransactionType == 0 && x.Name.ToLower().Contains(vpaPayeeEntry.Text.ToLower()) ).Select(a=>a.Name);
            }
            else
            {
                // Clearing the source before reassigning makes the list rebuild even when the new
                // query yields the same names.
                vpaPayees_.ItemsSource = null;
                vpaPayees_.ItemsSource = payeevm.AllPayees.Where(x => x.TransactionType == 0).Select(a => a.Name);
            }
        }

        private void VpaPayeeEntry_Unfocused(object sender, FocusEventArgs e)
        {
            vpaPayees_.IsVisible = false;
            // Set on every unfocus, whether or not a payee name was actually picked.
            Payeeselect = true;
        }

        /// <summary>
        /// Account rows read like "1234(Savings)"; splitting on '(' and taking the first piece
        /// gives "1234", which getAccountCredAllowed turns into the account used for later
        /// validation, and a row without '(' is passed whole.
        /// </summary>
        private async void creditAcc_Tabbed(object sender, ItemTappedEventArgs e)
        {
           creditAcc.Text = e.Item.ToString();
            ErrorLine.IsVisible = false;
            creditAccList.IsVisible = false;
            var selItems = creditAcc.Text.Split('(');
            var DefaultAccount = selItems[0];
            _accdetails = _dbViewModel.getAccountCredAllowed(DefaultAccount);
            UserDialogs.Instance.ShowLoading("Fetching your Payees..");

            // Payees are fetched after each account pick, so the suggestion list reflects the
            // latest saved payees; only TransactionType 0 names are offered.
            await payeevm.GetAllPayees();
            UserDialogs.Instance.HideLoading();
            vpaPayees_.ItemsSource = payeevm.AllPayees.Where(x => x.TransactionType == 0).Select(a => a.Name);
        }

        private void VpaPayeeEntry_Focused(object sender, FocusEventArgs e)
        {
            vpaPayees_.IsVisible = true;
        }
        /// <summary>
        /// Focusing the payer name triggers the same checks as completing virtualAdd, since the
        /// name is meant to come from validation rather than typing; an empty creditAcc shows
        /// ErrorLine and stops before any check.
        /// </summary>
        private async void PayerNameEntry_Focused(object sender, FocusEventArgs e)
        {
            try
            {

                var child = virtualAdd.FinEntryText;
                if (string.IsNullOrEmpty(creditAcc.Text.ToString()))
                {
                    ErrorLine.IsVisible = true;
                    return;
                }
                if (string.IsNullOrEmpty(virtualAdd.FinEntryText))
                {
                    virtualAdd.FinIsValid = true;
                    virtualAdd.FinErrorText = "Please enter virtual id";
                }

                else if (!virtualAdd.FinEntryText.Contains("@"))
                {
                    virtualAdd.FinIsValid = false;
                    virtualAdd.FinIsValid = true;
                    virtualAdd.FinErrorText = "Please enter valid virtualId";
                }
                else if (!Regex.IsMatch(virtualAdd.FinEntryText, "^([a-zA-Z0-9_\\-\\.]+)@([a-zA-Z]+)$"))
                {
                    virtualAdd.FinIsValid = false;
                    virtualAdd.FinIsValid = true;
                    virtualAdd.FinErrorText = "Please enter valid virtualId";
                }
                else if (virtualAdd.FinEntryText == CrossSecureStorage.Current.GetValue("VirtaulSetting"))
                {
                    virtualAdd.FinIsValid = false;
                    virtualAdd.FinIsValid = true;
                    virtualAdd.FinErrorText = "You cannot use your own Virtual ID";
                }
                else
                {
                    try
                    {

                        UserDialogs.Instance.ShowLoading("Validation in progress....");
                        UpiMainResponse message = await _valViewModel.reqValAdd(_accdetails, child);
                        UserDialogs.Instance.HideLoading();
                        // Success fills the payer name, enables the request button and locks
                        // virtualAdd, so the validated address can't be edited before sending.
                        if (message.ResponseCode.Equals("000"))
                        {
                            payerNameEntry.FinEntryText = message.Response;
                            payerNameEntry.IsEnabled = false;
                            requestButton.IsEnabled = true;
                            virtualAdd.FinIsEnabled = false;
                           
                        }
                        else
                        {
                            // On failure the field error text and payer name are both cleared,
                            // leaving the button state as it was.
                            virtualAdd.FinErrorText = "";
                            payerNameEntry.FinEntryText = "";
                            await DisplayAlert(FinUPIData.BankName, message.Response, FinUPIData.msgOK);

                        }
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                        UserDialogs.Instance.HideLoading();
                    }
                }

            }
            catch(Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Same steps as creditAcc_Tabbed, but the account text is read from vpaPayeeEntry rather
        /// than creditAcc.
        /// </summary>
        private async void AccToCredit_FinSelectionIndexChanged(object sender, EventArgs e)
        {
           

            var selItems = vpaPayeeEntry.Text.Split('(');
            var DefaultAccount = selItems[0];
            _accdetails = _dbViewModel.getAccountCredAllowed(DefaultAccount);
            UserDialogs.Instance.ShowLoading("Fetching your Payees..");

            await payeevm.GetAllPayees();
            UserDialogs.Instance.HideLoading();
            vpaPayees_.ItemsSource = payeevm.AllPayees.Where(x => x.TransactionType == 0).Select(a => a.Name);
        }

        private async void vpaPayeeList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Gathers the tapped payee's addresses, skipping "NA" entries; a payee saved with
            // addresses "NA" and "ravi@bank" counts as one and is filled directly, two real
            // addresses trigger a choice sheet, and none ends the handler with nothing changed.
            var res = (from p in payeevm.AllPayees where p.Name == e.Item.ToString() where p.FavoriteVirtualAddress != "NA"
                       select p.FavoriteVirtualAddress);
                       var strAdd = res.ToList().ToArray();
                       var count = strAdd.Count();
            if (count == 1)
            {
                virtualAdd.FinEntryText = (from p in payeevm.AllPayees
                                           where p.Name == e.Item.ToString()
                                           where p.FavoriteVirtualAddress != "NA"
                                           select p.FavoriteVirtualAddress).FirstOrDefault();
                vpaPayeeEntry.Text = e.Item.ToString();
                UsedPayee = true;
                Payeeselect = true;
            }
                else if (count > 1)
            {


                string[] stringArray = new string[count];

                
                stringArray = ((from p in payeevm.AllPayees
                                           where p.Name == e.Item.ToString()
                                           where p.FavoriteVirtualAddress != "NA"
                                select p.FavoriteVirtualAddress).ToList()).ToArray();


                // The sheet lists the addresses with OK and Cancel buttons; the result is taken as
                // an address unless it equals the literal text "OK" or "Cancel".
                string result = await DisplayActionSheet(FinUPIData.BankName, FinUPIData.msgOK, FinUPIData.msgCancel, stringArray);
                if (result!="OK" && result != "Cancel")
                {

                    virtualAdd.FinEntryText = result;
                    vpaPayeeEntry.Text = e.Item.ToString();
                    UsedPayee = true;
                    Payeeselect = true;
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }

            // Reached only after an address was set above; validation here uses the first
            // registered account, and on both outcomes the address field is locked, so a rejected
            // pick leaves virtualAdd disabled.
            try
            {
                    UserDialogs.Instance.ShowLoading("Loading...");
                    var registeredaccount = _dbViewModel.bddatamainsource[0];
                    var child = virtualAdd.FinEntryText;
                    var message = await _valViewModel.reqValAdd(registeredaccount, child);
                    UserDialogs.Instance.HideLoading();
                    if (message.ResponseCode.Equals("000"))
                    {
                        payerNameEntry.FinEntryText = message.Response;
                        payerNameEntry.FinIsEnabled = false;
                        payerNameEntry.FinIsEnabled = false;
                        virtualAdd.FinIsEnabled = false;

                    }
                    else
                    {
                        payerNameEntry.FinEntryText = "";
                        await DisplayAlert(FinUPIData.BankName, message.Response, FinUPIData.msgOK);
                        payerNameEntry.FinIsEnabled = false;
                        virtualAdd.FinIsEnabled = false;
                    }
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
            }
        }

        /// <summary>
        /// Turns the displayed expiry choice into its ExpiryOnNumber form, kept in expirytime for
        /// the request.
        /// </summary>
        private void AccReq_FinSelectionIndexChanged(object sender, EventArgs e)
        {
            var rs = _expViewModel.getExpiryTime(accReq.FinSelectedItem);
            expirytime = rs.ExpiryOnNumber;
        }
        /// <summary>
        /// Runs when virtualAdd's CompletedChanged fires and applies the same ordered checks as
        /// PayerNameEntry_Focused: account chosen, address present, contains '@', matches the
        /// pattern, not the user's own; only when all pass is the network validation against
        /// _accdetails made.
        /// </summary>
        private async void virtualAdd_Completed(object sender, EventArgs e)
        {
            try
            {

                var child = virtualAdd.FinEntryText;
                if (string.IsNullOrEmpty(creditAcc.Text.ToString()))
                {
                    ErrorLine.IsVisible = true;
                    return;
                }
                if (string.IsNullOrEmpty(virtualAdd.FinEntryText))
                {
                    virtualAdd.FinIsValid = true;
                    virtualAdd.FinErrorText = "Please enter virtual ID";
                }

                else if (!virtualAdd.FinEntryText.Contains("@"))
                {
                    virtualAdd.FinIsValid = false;
                    virtualAdd.FinIsValid = true;
                    virtualAdd.FinErrorText = "Please enter valid virtualId";
                }
                else if (!Regex.IsMatch(virtualAdd.FinEntryText, "^([a-zA-Z0-9_\\-\\.]+)@([a-zA-Z]+)$"))
                {
                    virtualAdd.FinIsValid = false;
                    virtualAdd.FinIsValid = true;
                    virtualAdd.FinErrorText = "Please enter valid virtualId";
                }
                else if (virtualAdd.FinEntryText == CrossSecureStorage.Current.GetValue("VirtaulSetting"))
                {
                    virtualAdd.FinIsValid = false;
                    virtualAdd.FinIsValid = true;
                    virtualAdd.FinErrorText = "You cannot use your own Virtual ID";
                }
                else
                {
                    try
                    {
                        
                        // The loader is hidden both after the await and in the catch, so a failed
                        // call does not leave the loading dialog on screen.
                        UserDialogs.Instance.ShowLoading("Validation in progress....");
                        UpiMainResponse message = await _valViewModel.reqValAdd(_accdetails, child);
                        UserDialogs.Instance.HideLoading();
                        if (message.ResponseCode.Equals("000"))
                        {
                            payerNameEntry.FinEntryText = message.Response;
                            payerNameEntry.IsEnabled = false;
                            requestButton.IsEnabled = true;
                            virtualAdd.FinIsEnabled = false;
                        }
                        else
                        {
                            virtualAdd.FinErrorText = "";
                            payerNameEntry.FinEntryText = "";
                            await DisplayAlert(FinUPIData.BankName, message.Response, FinUPIData.msgOK);

                        }
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                        UserDialogs.Instance.HideLoading();
                    }
                }

            }
            catch(Exception ex)
            {
                ex.ToString();
            }
       }
    }
}
