/*
 * Collects the payee account, amount, frequency, date range and remark for a new mandate, checks
 * them and passes them on to CreateMandateDetails. When the page appears, it loads the masked
 * account list into the picker if MandateFlag is "true", and it returns to the root page when
 * MandatePopFlag is "true". Focusing the payee entry hides the keyboard and sets dataa to "2", so
 * the unfocus handler then shows the account list. Tapping an account checks its type and keeps
 * the text before "(" as the account number. The Next handler runs its checks in a fixed order and
 * stops at the first one that fails.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Acr.UserDialogs;
using PrineRo.Helpers;
using PrineRo.Interface;
using PrineRo.Model.PublicService.Response;
using PrineRo.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.Mandate.Create
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreateMandateAmount : ContentPage
    {
        /// <summary>
        /// Shared view model: OnAppearing fills it with accounts, and the item-tap handler looks up
        /// the tapped account in it.
        /// </summary>
        PayeeVM payeevm = new PayeeVM();

        /// <summary>
        /// AccountNo is set only when a non-OD account is tapped; Checked is set just before
        /// navigation.
        /// </summary>
        String UPIName, UPIId, AccountNo, Checked;
        /// <summary>
        /// Starts at "1", so the account list stays hidden on unfocus until the payee entry has
        /// been focused once.
        /// </summary>
        public string dataa = "1";

        public CreateMandateAmount(string Name, string VirtualID)
        {
            InitializeComponent();

            UPIName = Name;

            UPIId = VirtualID;

            upiName.Text = UPIName;

            upiID.Text = VirtualID;

            nextBtn.Clicked += NextBtn_Clicked;

            vpaPayeeEntry.Focused += VpaPayeeEntry_Focused;

            vpaPayeeEntry.Unfocused += VpaPayeeEntry_Unfocused;

            // Caps the end date at 90 days from now; the from date has no bound set here.
            todate.MaximumDate = DateTime.Now.AddDays(90);

        }

        private async void NextBtn_Clicked(object sender, EventArgs e)
        {
            // Both dates are turned into strings with a fixed pattern here and parsed back into
            // DateTime values before navigation.
            String setNewDate = String.Format("{0:dd MMM yyyy hh:mm:ss tt}", fromdate.Date);
            String endNewDate = String.Format("{0:dd MMM yyyy hh:mm:ss tt}", todate.Date);

            // The session check runs before any field check, so an expired session goes straight
            // to the login page and replaces the navigation stack.
            if (!TSession.sessionTimeOut(ObvaTro.FinUPIData.setOlderDate))
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
            }
            else if (String.IsNullOrEmpty(vpaPayeeEntry.Text))
            {
                ErrorLine.IsVisible = true;
            }
            else if (String.IsNullOrEmpty(virtualAmount.FinEntryText))
            {
                virtualAmount.FinIsValid = false;
                virtualAmount.FinIsValid = true;
                virtualAmount.FinErrorText = "Please enter an amount";
            }
            else if (virtualAmount.FinEntryText.StartsWith("₹.") || virtualAmount.FinEntryText.StartsWith("₹ .") || virtualAmount.FinEntryText.EndsWith("₹ "))
            {
                virtualAmount.FinIsValid = false;
                virtualAmount.FinIsValid = true;
                virtualAmount.FinErrorText = "Please Enter a valid amount" ;
            }
            else if (MainUtility.FormatAmount( virtualAmount.FinEntryText).StartsWith( "0"))
            {
                virtualAmount.FinIsValid = false;
                virtualAmount.FinIsValid = true;
                virtualAmount.FinErrorText = "Please Enter Amount Greater Than ₹ 0";
            }
            else if (MainUtility.FormatAmount( virtualAmount.FinEntryText).StartsWith( "0.0"))
            {
                virtualAmount.FinIsValid = false;
                virtualAmount.FinIsValid = true;
                virtualAmount.FinErrorText = "Please Enter Amount Greater Than ₹ 0";
            }
            else if (!Regex.IsMatch(virtualAmount.FinEntryText, "^(₹ )(\\d{0,5}|100000)(\\.\\d{0,2})?$"))
            {
                virtualAmount.FinIsValid = false;
                virtualAmount.FinIsValid = true;
                virtualAmount.FinErrorText = "Please enter an amount less than Rs. 1 Lakh";
            }
            else if (String.IsNullOrEmpty(setNewDate))
            {
                UserDialogs.Instance.Toast("Select From Date");
            }
            else if (String.IsNullOrEmpty(endNewDate))
            {
                UserDialogs.Instance.Toast("Select To Date");
            }
            else if (fromdate.Date > todate.Date)
            {
                UserDialogs.Instance.Toast("From Date can not be greater than To Date");
            }
            else
            {
                try
                {


                    // The strings come from Date values, so each parsed DateTime carries a
                    // midnight time.
                    DateTime setOldDate = Convert.ToDateTime(setNewDate);
                    DateTime endOldDate = Convert.ToDateTime(endNewDate);


                    string payeeName = UPIName;
                    string amount = virtualAmount.FinEntryText;
                    // Frequency is read from the control's placeholder rather than from an entered
                    // value.
                    string frequ = frequency.FinPlaceholder;
                    string Remarks = remark.FinEntryText;
                    // Becomes "Y" or "N" for the next page. OnAppearing checks this box again each
                    // time the page appears.
                    if (OtherACCheckBox.IsChecked == true)
                    {
                        Checked = "Y";
                    }
                    else
                    {
                        Checked = "N";
                    }

                    await Navigation.PushAsync(new CreateMandateDetails(payeeName, UPIId, amount, frequ, setOldDate, endOldDate, Remarks, AccountNo, Checked));

                }
                catch (Exception)
                {

                }
            }



        }

        private async void VpaPayeeEntry_Unfocused(object sender, FocusEventArgs e)
        {

            // Only shows the account list after the entry has received focus at least once.
            if (dataa.Equals("2"))
            {
                vpaPayees_.IsVisible = true;
            }
            else
            {
                vpaPayees_.IsVisible = false;
            }

        }

        // Hide and show the bank details when the focus will be on the payee entry
        private void VpaPayeeEntry_Focused(object sender, FocusEventArgs e)
        {
            DependencyService.Get<IKeyboardHide>().HideKeyboard();
            dataa = "2";
        }



        // The account number will return when the bank account details will be select from the list
        private async void vpaPayeeList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Looks up the account by the tapped item's display string; if nothing is found, the
            // page is popped.
            UpiRegisteredAccounts chkOD = payeevm.GetAccountCredAllowed(e.Item.ToString());
            if (chkOD != null)
            {
                // OD accounts ("UOD") are refused with an alert and the entry text is left
                // unchanged.
                if (chkOD.AccountType.Equals("UOD"))
                {
                    await DisplayAlert(ObvaTro.FinUPIData.BankName, "Mandate can not be created with OD Account. Please select different account type.", "OK");
                }
                else
                {
                    vpaPayeeEntry.Text = e.Item.ToString();
                    ErrorLine.IsVisible = false;
                    vpaPayees_.IsVisible = false;

                    // For example, an item "1234XXXX (Savings)" gives AccountNo "1234XXXX ",
                    // keeping the trailing space.
                    string[] bankList = vpaPayeeEntry.Text.Split('(');
                    AccountNo = bankList[0];

                    vpaPayeeEntry.Text = e.Item.ToString();
                    ErrorLine.IsVisible = false;
                    vpaPayees_.IsVisible = false;
                }
            }
            else
            {
                await Navigation.PopAsync();
            }
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();

            OtherACCheckBox.IsChecked = true;
            // Fetches the accounts only while MandateFlag is "true", then clears the flag, so
            // later appearances keep the list already bound.
            if (ObvaTro.FinUPIData.MandateFlag.Equals("true"))
            {
                // Clearing MandatePopFlag here keeps the check below from popping to root in the
                // same pass that loads the accounts.
                ObvaTro.FinUPIData.MandatePopFlag = "false";
                UserDialogs.Instance.ShowLoading("Fetching your Accounts..");
                await payeevm.GetAllDetails();

                ObvaTro.FinUPIData.MandateFlag = "false";

                UserDialogs.Instance.HideLoading();
                vpaPayees_.ItemsSource = (System.Collections.IEnumerable)payeevm.MaskedAccounts;
                UserDialogs.Instance.HideLoading();
            }


            if (ObvaTro.FinUPIData.MandatePopFlag.Equals("true"))
            {
                await Navigation.PopToRootAsync();
            }


        }
    }
}
