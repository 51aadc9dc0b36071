/*
 * Registers a bank account for the user from a form with the last six debit card digits, a card
 * expiry date and an account picker. The constructor wires the button, creates the view models and
 * fills the picker from AddBankViewModel's source. OnAppearing loads bank details once and then
 * binds the page to GenerateMpinViewModel. The click handler checks the session and connectivity,
 * parses the expiry against today, validates fields in order, and only then calls RegisterAccount
 * and shows the response.
 */
using System;
using PrineRo.Helpers;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PrineRo.ViewModel;
using Acr.UserDialogs;
using Plugin.Connectivity;
using PrineRo.DataService;
using PrineRo.ObvaTro;

namespace PrineRo.Views.AddBankAccount

{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterAccount : ContentPage
    {
        AddBankViewModel _addbankmodel;
        PyaInfoData _payinfo;
        DataServices service;
        GenerateMpinViewModel generateMpinViewModel;
        public bool LibFlag;
        /// <summary>
        /// Static, so it is shared by every instance; it is set true just before registration and
        /// is not set back to false in this class.
        /// </summary>
        public static bool fromselectbankflag = false;
        public RegisterAccount()
        {
            InitializeComponent();
            addAcc.Clicked += AddAcc_Clicked;
            _addbankmodel = new AddBankViewModel();
            service = new DataServices(new RestClient());
            generateMpinViewModel = new GenerateMpinViewModel();
            addAcc.IsEnabled = true;
            _payinfo = new PyaInfoData();
            AccPick.FinItemSource = _addbankmodel.RegistrNonRegisterersource;
            FinUPIData.ModuleTypeData = "AddBank";
            // Starting true makes the first OnAppearing load the bank details.
            LibFlag = true;
        }

     async   void AddAcc_Clicked(object sender, EventArgs e)
        {
            // These stay 0 when parsing below fails, and the expiry comparison then runs on those
            // zeros.
            int month1 = 0, year1 = 0, year2 = 0, month2 = 0;
            String todaymonth = null;
            // A false result from sessionTimeOut replaces the whole navigation stack with the
            // login page.
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
    
            }
            else if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    // The expiry is read as MM/YY, so "08/27" gives month1 8 and year1 27. Text
                    // without '/' or with non-digits throws here; the catch swallows it and the
                    // validation chain below reports the bad entry.
                    month1 = Convert.ToInt16(RegExpDate.FinEntryText.Split('/')[0]);
                    year1 = Convert.ToInt16(RegExpDate.FinEntryText.Split('/')[1]);
                    // In "dd/MM/yy" the '/' is the current culture's date separator, so the text
                    // may come out with '-' instead, which the else branch handles. Index 2 is the
                    // two-digit year, matching the two-digit expiry year.
                    todaymonth = DateTime.Now.Date.Date.ToString("dd/MM/yy");
                    if (DateTime.Now.Date.Date.ToString("dd/MM/yy").Contains("/"))
                    {
                        year2 = Convert.ToInt16(todaymonth.Split('/')[2]);
                        month2 = Convert.ToInt16(todaymonth.Split('/')[1]);
                    }
                    else
                    {
                        year2 = Convert.ToInt16(todaymonth.Split('-')[2]);
                        month2 = Convert.ToInt16(todaymonth.Split('-')[1]);
                    }
                }
          
                catch (Exception ee)
                {
                    ee.ToString();
                }

                // The checks form one else-if chain, so only the first failing field gets an error
                // message per click.
                if (string.IsNullOrEmpty(RegDebit.FinEntryText))
                {
                    RegDebit.FinIsValid = false;
                    RegDebit.FinIsValid = true;
                    RegDebit.FinErrorText = "Please enter last 6 digit of debit card number";
                }
                else if (!(Regex.IsMatch(RegDebit.FinEntryText, "^[0-9]{6}$")))
                {
                    RegDebit.FinIsValid = false;
                    RegDebit.FinIsValid = true;
                    RegDebit.FinErrorText = "Please Enter Valid Number";
                }
                else if (string.IsNullOrEmpty(RegExpDate.FinEntryText))
                {
                    RegExpDate.FinIsValid = false;
                    RegExpDate.FinIsValid = true;
                    RegExpDate.FinErrorText = "Please enter Date";
                }
                else if (!(RegExpDate.FinEntryText.Contains("/")))
                {
                    RegExpDate.FinIsValid = false;
                    RegExpDate.FinIsValid = true;
                    RegExpDate.FinErrorText = "Please Enter Valid Date";
                }
                else if (RegExpDate.FinEntryText.Contains("."))
                {
                    RegExpDate.FinIsValid = false;
                    RegExpDate.FinIsValid = true;
                    RegExpDate.FinErrorText = "Please Enter Valid Date";
                }
                else if (year1 < year2 || (year1 == year2 && month1 < month2 || month1 > 12))
                {
                    RegExpDate.FinIsValid = false;
                    RegExpDate.FinIsValid = true;
                    RegExpDate.FinErrorText = "Please Enter Valid Date";
                }
                else if (string.IsNullOrEmpty(AccPick.FinSelectedItem))
                {
                    AccPick.FinIsValid = true;
                    AccPick.FinErrorText = "Please select your account";
                }             
                else
                {
                    fromselectbankflag = true;
                    // Only the first space-separated word of the picked entry is sent as the
                    // selected account.
                    generateMpinViewModel.selectedItem = AccPick.FinSelectedItem.Split(' ')[0];
                    UserDialogs.Instance.ShowLoading("Loading.....");
                    // When IsReadyToOpenLib is false no registration is attempted; the loader is
                    // hidden and a common error toast is shown.
                    if (MainUtility.IsReadyToOpenLib())
                    {
                        await generateMpinViewModel.RegisterAccount();
                        UserDialogs.Instance.HideLoading();
                        // "000" is handled as success: OK moves to SelectBankAccount, Cancel shows
                        // the common error. Every other code, "100" included, just shows the
                        // server's response text.
                        if (generateMpinViewModel._upiresponse.ResponseCode.Equals("000"))
                        {
                            bool goBack = await DisplayAlert(FinUPIData.BankName, generateMpinViewModel._upiresponse.Response, FinUPIData.msgOK, FinUPIData.msgCancel);
                            if (goBack)
                            {
                                App.current.MainPage = new NavigationPage(new SelectBankAccount());
                            }
                            else
                            {
                                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.COMMON_ERROR, FinUPIData.msgOK);
                            }
                        }
                        else if (generateMpinViewModel._upiresponse.ResponseCode.Equals("100"))
                        {
                            await DisplayAlert(FinUPIData.BankName, generateMpinViewModel._upiresponse.Response, FinUPIData.msgOK);
                        }
                        else
                        {
                            await DisplayAlert(FinUPIData.BankName, generateMpinViewModel._upiresponse.Response, FinUPIData.msgOK);
                        }
                    }
                    else
                    {
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.Toast(FINUPIMSG.COMMON_ERROR);
                    }
                }
            }
            else
            {
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
            }


        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // LibFlag is cleared before the await, so later appearances never reload the bank
            // details, even if this first load fails.
            if (LibFlag)
            {
                try
                {
                    LibFlag = false;
                    UserDialogs.Instance.ShowLoading("Loading in progress....");
                    await _addbankmodel.collectBankDeatails();
                    BindingContext = generateMpinViewModel;
                    UserDialogs.Instance.HideLoading();
                }
                catch (Exception ee)
                {
                    ee.ToString();
                    // On failure the page is still bound to the view model so its fields remain
                    // usable, and the user sees a common error toast.
                    BindingContext = generateMpinViewModel;
                    UserDialogs.Instance.HideLoading();
                    UserDialogs.Instance.Toast(FINUPIMSG.COMMON_ERROR);
                }
            }
        }
    }
}
