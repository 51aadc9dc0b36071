/*
 * Runs a PIN login screen. A custom keypad appends digits to the appPin entry, and six pairs of
 * indicator images (PINn empty, PINNewn filled) show how many digits have been typed. When the
 * text length reaches FinUPIData.PINLength, the page checks for a SIM, a network connection and a
 * stored token, fetches keys, sends the login request and routes to the next page. OnAppearing
 * resets the indicators and counters, asks for Android runtime permissions and loads account
 * details before the user types. Shared state lives in static FinUPIData fields and the static
 * counters, and checkValue keeps a second login sequence from starting while one is in progress.
 */
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Interface;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using PermissionStatus = Plugin.Permissions.Abstractions.PermissionStatus;
using Plugin.SecureStorage;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;

namespace PrineRo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewLogin : ContentPage
    {
        /// <summary>
        /// Built in the constructor over a RestClient. It is used only for the ListKeys call and
        /// the PIN login request in OnNumberClick.
        /// </summary>
        DataServices service;
        private bool flag
        {
            get;
            set;
        }
        /// <summary>
        /// "1" means a login may start. OnNumberClick sets it to null when a full PIN begins
        /// processing and sets it back to "1" on its handled exit paths, so extra taps during a
        /// request cannot trigger another attempt.
        /// </summary>
        public string checkValue = "1";
        private DBAccountDetails _dbViewModel;
        private SimMngtViewModel _simViewModel;
        private readonly ImageSource _underLine;
        private readonly ImageSource _radio_unfill;
        private readonly ImageSource _radio_fill;
        /// <summary>
        /// countmanage counts the digits entered, countshow picks the indicator to fill, and
        /// counthide picks the indicator to clear on Delete. They are static, so all instances
        /// share them, and the constructor, OnAppearing and ResetPinIndicators set them back to
        /// zero.
        /// </summary>
        public static int countshow;
        public static int countmanage, counthide;
        public NewLogin()
        {
            InitializeComponent();
            // Digits reach appPin.Text only through the on-screen keypad in OnNumberClick, which
            // writes the text directly.
            appPin.Unfocus();
            NavigationPage.SetHasNavigationBar(this, false);
            _dbViewModel = new DBAccountDetails();
            _simViewModel = new SimMngtViewModel();
            service = new DataServices(new RestClient());
            BindingContext = new ViewModels.MasterPageViewModels.MasterViewModel();
            var versionName = DependencyService.Get<IClService>().GetAppVersion();
            versionlabel.Text = "V " + versionName;
            Title = "Login";
            // This is the same limit that OnNumberClick compares against to start the login, so
            // the entry cannot hold more characters than a complete PIN.
            MaxLengthValidatorFeild.MaxLength = FinUPIData.PINLength;
            _underLine = "img_line.png";
            _radio_unfill = "radio_unfill.png";
            _radio_fill = "radio_fill.png";
            countshow = 0;
            countmanage = 0;
            counthide = 0;
        }

        /// <summary>
        /// Asks for confirmation, then restarts navigation at the SIM verification page with
        /// IsForgotPIN set. It also refreshes FinUPIData.Appversion whether or not the user
        /// confirmed.
        /// </summary>
        async void OnForgot(System.Object sender, System.EventArgs e)
        {
            try
            {
                // DisplayAlert with two buttons returns true only when the user taps OK.
                if (await DisplayAlert(PrineRo.ObvaTro.FinUPIData.BankName, "For resetting your Login PIN, we need to re-verify your SIM, kindly click OK to proceed with SIM verification", "OK", "Cancel"))
                {
                    FinUPIData.IsForgotPIN = true;
                    // Replacing MainPage, rather than pushing, drops the current navigation stack,
                    // so Back cannot return to this login page.
                    App.current.MainPage = new NavigationPage(new RegistrationNew.DBSingleSim());
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            // The version prefix is built from the platform version string. For example, "2.3"
            // gives "A_2.3", while an empty value or an exception falls back to the literal
            // "A_1.8".
            try
            {
                var versionName = DependencyService.Get<IClService>().GetAppVersion();
                if (!string.IsNullOrEmpty(versionName))
                {
                    if (Device.RuntimePlatform == "Android")
                    {
                        FinUPIData.Appversion = "A_" + versionName;
                    }
                    else
                    {
                        FinUPIData.Appversion = "A_" + versionName;
                    }
                }
                else
                {
                    if (Device.RuntimePlatform == "Android")
                    {
                        FinUPIData.Appversion = "A_1.8";
                    }
                    else
                    {
                        FinUPIData.Appversion = "A_1.8";
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
                if (Device.RuntimePlatform == "Android")
                {
                    FinUPIData.Appversion = "A_1.8";
                }
                else
                {
                    FinUPIData.Appversion = "A_1.8";
                }
            }
        }

        void OnAboutClick(System.Object sender, System.EventArgs e)
        {
            // Passing false pushes ContactUs without animation, unlike OnContactUsClick, which
            // opens the same page with the default animation.
            Navigation.PushAsync(new MasterPages.ContactUs(), false);
        }

        void OnContactUsClick(System.Object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new MasterPages.ContactUs());
        }

        void OnFAQClick(System.Object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new HelperView.FAQ());
        }

        /// <summary>
        /// Runs only on Android. It first checks the Phone permission and reads device and SIM
        /// identifiers into FinUPIData only if that permission is already granted. It then requests
        /// SMS, Storage and Camera one after another for any that are not granted. Results of the
        /// requests are not inspected, and errors are swallowed.
        /// </summary>
        public async Task checkpermissions()
        {
            if (Device.RuntimePlatform == "Android")
            {
                try
                {
                    var readphone = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Phone);
                    if (readphone == PermissionStatus.Granted)
                    {
                        try
                        {
                            FinUPIData.deviceId = DependencyService.Get<IPlatFormHelper>().Get_DeviceID();
                            FinUPIData.appOs = FinUPIData.Forandroid_appOs;
                            FinUPIData.imei0 = DependencyService.Get<ITelePhoney>().Get_SIM1();
                            FinUPIData.imei1 = DependencyService.Get<ITelePhoney>().Get_SIM2();
                            FinUPIData.imei = DependencyService.Get<IPlatFormHelper>().imei_get();
                        }
                        catch (Exception ex)
                        {
                            ex.ToString();
                            FinUPIData.imei0 = DependencyService.Get<IPlatFormHelper>().imei_get();
                            FinUPIData.imei = FinUPIData.imei0;
                            FinUPIData.imei1 = DependencyService.Get<IPlatFormHelper>().imei_get();
                        }
                    }
                    else
                    {
                        // Identifiers are not read in this pass even if the user grants the
                        // request. They are read on a later call, since OnAppearing runs this
                        // method every time the page appears.
                        var result = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Phone);
                    }
                    var getaccount = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Sms);
                    if (getaccount != PermissionStatus.Granted)
                    {
                        var result = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Sms);
                    }
                    var getaccountsread = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);
                    if (getaccountsread != PermissionStatus.Granted)
                    {
                        var result = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Storage);
                    }
                    var smsread = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Camera);
                    if (smsread != PermissionStatus.Granted)
                    {
                        var result = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Camera);
                    }
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }
            }
        }
        /// <summary>
        /// Prepares the page each time it appears. It resets the PIN display and counters, awaits
        /// the permission checks, clears IsForgotPIN so a finished forgot-PIN flow does not carry
        /// over, and loads account details for customers not marked as registered. It then
        /// refreshes the version label and FinUPIData.Appversion.
        /// </summary>
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                PIN1.IsVisible = true;
                PINNew1.IsVisible = false;
                PIN2.IsVisible = true;
                PINNew2.IsVisible = false;
                PIN3.IsVisible = true;
                PINNew3.IsVisible = false;
                PIN4.IsVisible = true;
                PINNew4.IsVisible = false;
                PIN5.IsVisible = true;
                PINNew5.IsVisible = false;
                PIN6.IsVisible = true;
                PINNew6.IsVisible = false;
                countshow = 0;
                countmanage = 0;
                counthide = 0;
                await checkpermissions();
                FinUPIData.IsForgotPIN = false;
                FinUPIData.appOs = FinUPIData.Forandroid_appOs;
                UserDialogs.Instance.ShowLoading("Loading in progress....");
                // Convert.ToBoolean treats a null string as false, so a missing or "False" value
                // loads the details. A stored value that is not a boolean string throws, and the
                // catch hides the loading dialog.
                if (!Convert.ToBoolean(CrossSecureStorage.Current.GetValue("IsRegisteredCustomer")))
                {
                    await _dbViewModel.collectDBDeatailsNew();
                }
                // The loading dialog is hidden on both the normal path and the catch path, so it
                // cannot stay on screen after a failure here.
                UserDialogs.Instance.HideLoading();
            }
            catch (Exception ex)
            {
                ex.ToString();
                UserDialogs.Instance.HideLoading();
            }
            try
            {
                // Non-empty versions produce "A_" plus the version on both platforms. On the empty
                // branch, Android falls back to "A_1.8" and other platforms to "AP_1.0", while the
                // label shows just "V ".
                var versionName = DependencyService.Get<IClService>().GetAppVersion();
                if (!string.IsNullOrEmpty(versionName))
                {
                    if (Device.RuntimePlatform == "Android")
                    {
                        FinUPIData.Appversion = "A_" + versionName;
                        versionlabel.Text = "V " + versionName;
                    }
                    else
                    {
                        FinUPIData.Appversion = "A_" + versionName;
                        versionlabel.Text = "V " + versionName;
                    }
                }
                else
                {
                    if (Device.RuntimePlatform == "Android")
                    {
                        FinUPIData.Appversion = "A_1.8";
                        versionlabel.Text = "V " + versionName;
                    }
                    else
                    {
                        FinUPIData.Appversion = "AP_1.0";
                        versionlabel.Text = "V " + versionName;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
                if (Device.RuntimePlatform == "Android")
                {
                    FinUPIData.Appversion = "A_1.8";
                }
                else
                {
                    FinUPIData.Appversion = "AP_1.0";
                }
            }
        }

        async void UpiSecureityTipsViewPage(object sender, EventArgs e)
        {
            // The current time is stored in FinUPIData.setOlderDate before the tips page opens,
            // just as it is when a full PIN is submitted.
            FinUPIData.setOlderDate = DateTime.Now;
            await Navigation.PushAsync(new HelperView.UpiSecurityTips());
        }

        /// <summary>
        /// Shows all six empty indicators, hides the filled ones and zeroes the three shared
        /// counters. It is used for Clear and on most failed login paths.
        /// </summary>
        private void ResetPinIndicators()
        {
            PIN1.IsVisible = true;
            PINNew1.IsVisible = false;
            PIN2.IsVisible = true;
            PINNew2.IsVisible = false;
            PIN3.IsVisible = true;
            PINNew3.IsVisible = false;
            PIN4.IsVisible = true;
            PINNew4.IsVisible = false;
            PIN5.IsVisible = true;
            PINNew5.IsVisible = false;
            PIN6.IsVisible = true;
            PINNew6.IsVisible = false;
            countshow = 0;
            countmanage = 0;
            counthide = 0;
        }

        /// <summary>
        /// Handles every keypad button. The button's CommandParameter is either a digit, "Clear" or
        /// "Delete". After updating the text and indicators, it starts the login sequence once the
        /// text length equals FinUPIData.PINLength.
        /// </summary>
        public async void OnNumberClick(object sender, EventArgs e)
        {
            var button = sender as ImageButton;
            var numberString = (button.CommandParameter).ToString();
            if (!numberString.Equals("Clear") && !numberString.Equals("Delete"))
            {
                appPin.Text = appPin.Text + numberString;
                // countshow is incremented and then overwritten from countmanage for counts 0
                // through 6. For example, the third digit takes countmanage from 2 to 3, sets
                // countshow to 3 and fills the third indicator. A seventh digit leaves countshow
                // at 7, and no indicator changes.
                countshow++;
                countmanage++;
                if (countmanage == 0)
                {
                    countshow = 0;
                }
                if (countmanage == 1)
                {
                    countshow = 1;
                }
                if (countmanage == 2)
                {
                    countshow = 2;
                }
                if (countmanage == 3)
                {
                    countshow = 3;
                }
                if (countmanage == 4)
                {
                    countshow = 4;
                }
                if (countmanage == 5)
                {
                    countshow = 5;
                }
                if (countmanage == 6)
                {
                    countshow = 6;
                }
                // Each if/else-if pair tests the single value of countshow, so at most one
                // indicator flips per digit.
                if (countshow == 1)
                {
                    PIN1.IsVisible = false;
                    PINNew1.IsVisible = true;
                }
                else if (countshow == 2)
                {
                    PIN2.IsVisible = false;
                    PINNew2.IsVisible = true;
                }
                if (countshow == 3)
                {
                    PIN3.IsVisible = false;
                    PINNew3.IsVisible = true;
                }
                else if (countshow == 4)
                {
                    PIN4.IsVisible = false;
                    PINNew4.IsVisible = true;
                }
                if (countshow == 5)
                {
                    PIN5.IsVisible = false;
                    PINNew5.IsVisible = true;
                }
                else if (countshow == 6)
                {
                    PIN6.IsVisible = false;
                    PINNew6.IsVisible = true;
                }
            }
            else if (numberString == "Clear")
            {
                // Clear empties the text and restores the indicator state through
                // ResetPinIndicators.
                appPin.Text = "";
                ResetPinIndicators();
            }
            else if (numberString == "Delete")
            {
                // Delete clears the indicator matching the current digit count, then decrements
                // countmanage and removes the last character. For example, with four digits,
                // counthide becomes 4, the fourth indicator is emptied, countmanage becomes 3 and
                // three characters remain.
                if (!string.IsNullOrEmpty(appPin.Text))
                {
                    try
                    {
                        counthide = countmanage;
                        if (counthide == 1)
                        {
                            PIN1.IsVisible = true;
                            PINNew1.IsVisible = false;
                        }
                        else if (counthide == 2)
                        {
                            PIN2.IsVisible = true;
                            PINNew2.IsVisible = false;
                        }
                        else if (counthide == 3)
                        {
                            PIN3.IsVisible = true;
                            PINNew3.IsVisible = false;
                        }
                        else if (counthide == 4)
                        {
                            PIN4.IsVisible = true;
                            PINNew4.IsVisible = false;
                        }
                        else if (counthide == 5)
                        {
                            PIN5.IsVisible = true;
                            PINNew5.IsVisible = false;
                        }
                        else if (counthide == 6)
                        {
                            PIN6.IsVisible = true;
                            PINNew6.IsVisible = false;
                        }
                        countmanage--;
                        appPin.FontSize = 500;
                        appPin.Text = appPin.Text.Substring(0, appPin.Text.Length - 1);
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                    }
                }
            }
            appPin.IsPassword = true;
            // The login starts only at the exact PIN length. Keys tapped while a login is running
            // still change the text, but checkValue blocks a second sequence.
            if (!string.IsNullOrEmpty(appPin.Text) && appPin.Text.Length == FinUPIData.PINLength)
            {
                FinUPIData.setOlderDate = DateTime.Now;
                UserDialogs.Instance.ShowLoading("Login in progress....");
                // The brief await yields to the UI before the synchronous SIM check, giving the
                // loading dialog a chance to appear.
                await Task.Delay(50);
                if (checkValue == "1")
                {
                    // Clearing checkValue here marks a login as in progress until one of the
                    // branches below sets it back to "1".
                    checkValue = null;
                    var checkexists = DependencyService.Get<ITelePhoney>().CheckSimExists();
                    if (checkexists)
                    {
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            await _simViewModel.GetSimInfo();
                            // The SIM list is filled by GetSimInfo. An empty list stops the login
                            // only on Android, with a toast instead of an alert.
                            if ((Device.RuntimePlatform == "Android") && SimMngtViewModel.SimList.Count == 0)
                            {
                                UserDialogs.Instance.HideLoading();
                                checkValue = "1";
                                UserDialogs.Instance.Toast("SIM not found. Please Insert a SIM");
                                return;
                            }
                            try
                            {
                                UserDialogs.Instance.ShowLoading("Login in progress....");
                                // A stored token is required. Without it the user sees the common
                                // error message, and neither the key fetch nor the login request
                                // is sent.
                                if (!string.IsNullOrEmpty(CrossSecureStorage.Current.GetValue("NPCIUPIToken")))
                                {
                                    await DependencyService.Get<IClService>().upiRegisterApp();
                                    // The ListKeys call sends the mobile number, an empty string,
                                    // the application id and the device id from FinUPIData.
                                    // Response code "000" is the only code treated as success,
                                    // here and for the login response below.
                                    var upiMainResponse = JsonConvert.DeserializeObject<UpiMainResponse>(await service.GetUpiListKeys("ListKeys", FinUPIData.mobileNo, "", FinUPIData.applicationid, FinUPIData.deviceId));
                                    if (upiMainResponse.ResponseCode.Equals("000"))
                                    {
                                        // The key response is saved to FinUPIData.XmlPayload
                                        // before the login request is sent with the entered PIN.
                                        FinUPIData.XmlPayload = upiMainResponse.Response;
                                        var upiData = JsonConvert.DeserializeObject<UpiMainResponse>(await service.LoginRequest(appPin.Text));
                                        UserDialogs.Instance.HideLoading();
                                        if (upiData.ResponseCode.Equals("000"))
                                        {
                                            appPin.Text = "";
                                            checkValue = "1";
                                            UserDialogs.Instance.ShowLoading("Loading....");
                                            // After a successful login, account details are
                                            // reloaded to decide where to go. A registered
                                            // customer with no masked account numbers goes to bank
                                            // selection, pending QR intent data goes to the intent
                                            // payment page, and anything else replaces MainPage
                                            // with the master page.
                                            await _dbViewModel.collectDBDeatails();
                                            // Holds true only when the reloaded account list has
                                            // at least one entry. An empty list combined with
                                            // IsRegisteredCustomer sends the user to bank
                                            // selection.
                                            bool IsvalidMaskedAccSource = _dbViewModel._maskedAccNumbersource.Count > 0 ? true : false;
                                            bool IsRegisteredCus = Convert.ToBoolean(CrossSecureStorage.Current.GetValue("IsRegisteredCustomer"));
                                            if (!IsvalidMaskedAccSource && IsRegisteredCus)
                                            {
                                                try
                                                {
                                                    UserDialogs.Instance.HideLoading();
                                                    await Navigation.PushAsync(new AddBankAccount.SelectBank(), false);
                                                    return;
                                                }
                                                catch (Exception ex)
                                                {
                                                    ex.ToString();
                                                    UserDialogs.Instance.HideLoading();
                                                }
                                                return;
                                            }
                                            // Intent payment takes priority over the master page
                                            // only when both the flag is set and the intent data
                                            // string is non-empty.
                                            if (FinUPIData.isQrCodeFilter && !string.IsNullOrEmpty(FinUPIData.IntentFilterdata))
                                            {
                                                UserDialogs.Instance.HideLoading();
                                                await Navigation.PushAsync(new SendMoney.IntentSendMoney(FinUPIData.IntentFilterdata), false);
                                                return;
                                            }
                                            UserDialogs.Instance.HideLoading();
                                            // onAppearingchecker is set to "1" just before
                                            // MainPage is replaced, so the master page stack
                                            // replaces the login page instead of being pushed on
                                            // top of it.
                                            FinUPIData.onAppearingchecker = "1";
                                            App.current.MainPage = new NavigationPage(new MasterViews.MasterMainPage());
                                        }
                                        else
                                        {
                                            // A rejected login clears the PIN, resets the
                                            // indicators and counters, and re-arms checkValue
                                            // before showing the server's message.
                                            appPin.Text = "";
                                            checkValue = "1";
                                            PIN1.IsVisible = true;
                                            PINNew1.IsVisible = false;
                                            PIN2.IsVisible = true;
                                            PINNew2.IsVisible = false;
                                            PIN3.IsVisible = true;
                                            PINNew3.IsVisible = false;
                                            PIN4.IsVisible = true;
                                            PINNew4.IsVisible = false;
                                            PIN5.IsVisible = true;
                                            PINNew5.IsVisible = false;
                                            PIN6.IsVisible = true;
                                            PINNew6.IsVisible = false;
                                            countshow = 0;
                                            countmanage = 0;
                                            counthide = 0;
                                            UserDialogs.Instance.HideLoading();
                                            // If the message mentions downloading, updating or the
                                            // Play Store (in any of the listed spellings), the
                                            // store is opened after the alert is dismissed. Any
                                            // other text is only shown.
                                            if (upiData.Response.Contains("Download") || upiData.Response.Contains("download") || upiData.Response.Contains("Update") || upiData.Response.Contains("update") || upiData.Response.Contains("Play Store") || upiData.Response.Contains("PlayStore"))
                                            {
                                                await DisplayAlert(FinUPIData.BankName, upiData.Response, FinUPIData.msgOK);
                                                DependencyService.Get<IPlayStore>().NavigateToPlayStore();
                                            }
                                            else
                                            {
                                                await DisplayAlert(FinUPIData.BankName, upiData.Response, FinUPIData.msgOK);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A failed key fetch shows the ListKeys response text, and
                                        // the login request is not sent.
                                        appPin.Text = "";
                                        checkValue = "1";
                                        UserDialogs.Instance.HideLoading();
                                        ResetPinIndicators();
                                        await DisplayAlert(FinUPIData.BankName, upiMainResponse.Response, FinUPIData.msgOK);
                                    }
                                }
                                else
                                {
                                    appPin.Text = "";
                                    checkValue = "1";
                                    UserDialogs.Instance.HideLoading();
                                    ResetPinIndicators();
                                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.COMMON_ERROR, FinUPIData.msgOK);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Exceptions anywhere in the token, key or login steps reset the
                                // PIN and re-arm checkValue, but no message is shown to the user.
                                ex.ToString();
                                appPin.Text = "";
                                ResetPinIndicators();
                                checkValue = "1";
                                UserDialogs.Instance.HideLoading();
                            }
                        }
                        else
                        {
                            // With no connection, checkValue is re-armed and an alert offers a
                            // retry. The entered PIN text is not cleared on this path.
                            checkValue = "1";
                            UserDialogs.Instance.HideLoading();
                            await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                        }
                    }
                    else
                    {
                        // This branch runs when the platform SIM check reports no SIM, before any
                        // network use.
                        checkValue = "1";
                        UserDialogs.Instance.HideLoading();
                        await DisplayAlert(FinUPIData.BankName, "No Sim Detected Please Try Again Later. ", FinUPIData.msgOK);
                    }
                }
            }
        }
    }
}
