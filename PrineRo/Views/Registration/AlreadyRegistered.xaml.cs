/*
 * Drives the sign-in screen for a user who has already registered. The constructor and OnAppearing
 * fill the virtual id field from secure storage and from locally stored account details, then ask
 * for Android runtime permissions. SignButton_Clicked validates the PIN and virtual id and then
 * runs a chain of awaited steps: app registration, a key-list request, the login request and a GCM
 * token update. Each step must succeed before the next one runs. On success the root page becomes
 * either bank selection or the main page, depending on whether any masked account numbers were
 * loaded. The menu handlers replace the root page with help, contact, FAQ or forgot-PIN screens.
 */
using Acr.UserDialogs;
using PrineRo.Components;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Interface;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using PrineRo.Views.AddBankAccount;
using PrineRo.Views.HelperView;
using PrineRo.Views.MasterPages;
using PrineRo.Views.MasterViews;
using PrineRo.Views.RegistrationNew;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Plugin.SecureStorage;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlreadyRegistered : ContentPage
    {
        /// <summary>
        /// Filled by collectDBDeatailsNew in OnAppearing. bddatamainsource supplies the default
        /// virtual id, and the count of _maskedAccNumbersource decides the page shown after a
        /// successful login.
        /// </summary>
        DBAccountDetails _dbViewModel;

        /// <summary>
        /// Single client shared by the ListKeys, LoginRequest and UpdateGcmToken calls in
        /// SignButton_Clicked.
        /// </summary>
        DataServices service;

        /// <summary>
        /// Holds the raw JSON of the last login response, which is deserialized right after it is
        /// assigned.
        /// </summary>
        string checkData = "";
        /// <summary>
        /// Static, so one value is shared by every instance of this page; OnAppearing increments it
        /// each time the page appears.
        /// </summary>
        static int count = 1;

        /// <summary>
        /// Prefills the virtual id with the stored mobile number minus its first two characters,
        /// e.g. "911234567890" becomes "1234567890". If nothing is stored, Substring throws on null
        /// and the catch swallows it, so the field stays empty. The click handler is attached
        /// before that line, so it is still wired.
        /// </summary>
        public AlreadyRegistered()
        {
            try
            {
                NavigationPage.SetHasBackButton(this, false);
                InitializeComponent();
                _dbViewModel = new DBAccountDetails();
                service = new DataServices(new RestClient());
                signButton.Clicked += SignButton_Clicked;
                string AccNo = CrossSecureStorage.Current.GetValue("MobileNoSetting", null);
                VirtualEntry.FinEntryText = AccNo.Substring(2);
            }
            catch (Exception e)
            {
                e.ToString();
            }
        }

        /// <summary>
        /// Returning true consumes the hardware back press, so this page cannot be left that way.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
            return true;
        }

        /// <summary>
        /// IsForgotPIN is set before the root page is replaced so the next screen can read it.
        /// OnAppearing resets it to false when this page shows again.
        /// </summary>
        async void OnForgot(object sender, EventArgs e)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    FinUPIData.IsForgotPIN = true;
                    App.current.MainPage = new NavigationPage(new DBSingleSim());
                }
                catch { }
            }
            else
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
        }

        /// <summary>
        /// Replaces the whole root page instead of pushing, so this page leaves the navigation
        /// stack. With no connection an alert is shown and nothing changes. The Contact Us and FAQ
        /// handlers below follow the same pattern.
        /// </summary>
        async void OnAboutClick(object sender, EventArgs e)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    App.current.MainPage = new MasterPages.Help();
                }
                catch { }
            }
            else
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
        }

        async void OnContactUsClick(object sender, EventArgs e)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    App.current.MainPage = new ContactUs();
                }
                catch { }
            }
            else
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
        }

        async void OnFAQClick(object sender, EventArgs e)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    App.current.MainPage = new FAQ();
                }
                catch { }
            }
            else
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
        }

        /// <summary>
        /// Does nothing on platforms other than Android. Permissions are checked in a fixed order:
        /// phone, SMS, location, storage, camera. Each one is requested only when it is not already
        /// granted. Device identifiers are read only when phone permission was already granted on
        /// entry; if it is only requested here, they are not collected in this call.
        /// </summary>
        public async Task checkpermissions()
        {
            if (Device.RuntimePlatform == "Android")
            {
                try
                {
                    var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Phone);
                    if (status == PermissionStatus.Granted)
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
                            FinUPIData.imei0 = DependencyService.Get<IPlatFormHelper>().imei_get();
                            FinUPIData.imei = FinUPIData.imei0;
                            FinUPIData.imei1 = DependencyService.Get<IPlatFormHelper>().imei_get();
                        }
                    }
                    else if (status != PermissionStatus.Granted)
                    {
                        var results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Phone });
                        status = results[Permission.Phone];
                    }

                    var status1 = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Sms);

                    if (status1 != PermissionStatus.Granted)
                    {
                        var results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Sms });
                        status = results[Permission.Sms];
                    }

                    var status2 = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);

                    if (status2 != PermissionStatus.Granted)
                    {
                        var results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Location });
                        status = results[Permission.Location];
                    }

                    var status3 = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);

                    if (status3 != PermissionStatus.Granted)
                    {
                        var results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Storage });
                        status = results[Permission.Storage];
                    }

                    var status4 = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Camera);

                    if (status4 != PermissionStatus.Granted)
                    {
                        var results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Camera });
                        status = results[Permission.Camera];
                    }
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }
            }
        }

        /// <summary>
        /// Resets the forgot-PIN and first-login flags, marks the device as registered in secure
        /// storage, and shows a loading dialog while account details load.
        /// </summary>
        protected async override void OnAppearing()
        {
            try
            {
                count++;

                base.OnAppearing();
                signButton.IsEnabled = true;
                FinUPIData.IsForgotPIN = false;
                FinUPIData.firsttimelogin = false;

                FinUPIData.appOs = FinUPIData.Forandroid_appOs;

                CrossSecureStorage.Current.SetValue("Registered", "true");
                UserDialogs.Instance.ShowLoading("Loading...");

                Task BindAccountsData = _dbViewModel.collectDBDeatailsNew();

                // The load must finish before the loop below, which reads bddatamainsource.
                await BindAccountsData;

                // Picks the first record whose mobile number minus two leading characters equals
                // the part of its virtual id before '@'. For example, MobileNumber "911234567890"
                // with VirtualId "1234567890@x" fills "1234567890". With no match, the value set
                // in the constructor stays.
                for (int i = 0; i < _dbViewModel.bddatamainsource.Count; i++)
                {
                    if (_dbViewModel.bddatamainsource[i].MobileNumber.Substring(2) == _dbViewModel.bddatamainsource[i].VirtualId.Split('@')[0])
                    {
                        VirtualEntry.FinEntryText = _dbViewModel.bddatamainsource[i].VirtualId.Split('@')[0];
                        break;
                    }
                }
                UserDialogs.Instance.HideLoading();

                // Permissions are requested only after the loading dialog is hidden.
                await checkpermissions();
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
            }
        }

        /// <summary>
        /// Only the first failing check shows an error. On Android the PIN comes from
        /// FinUPIData.PINTWO, which this page never sets; on iOS it comes from appPin.FinEntryText.
        /// Either must be exactly FinUPIData.PINLength long. Setting FinIsValid to true together
        /// with FinErrorText is how these fields display an error.
        /// </summary>
        async void SignButton_Clicked(object sender, EventArgs e)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                if (Device.RuntimePlatform == "Android" && string.IsNullOrEmpty(FinUPIData.PINTWO))
                {
                    appPin.FinIsValid = true;
                    appPin.FinErrorText = "Please Enter Password";
                }
                else if (Device.RuntimePlatform == "iOS" && string.IsNullOrEmpty(appPin.FinEntryText))
                {
                    appPin.FinIsValid = true;
                    appPin.FinErrorText = "Please Enter Password";
                }
                else if (Device.RuntimePlatform == "iOS" && appPin.FinEntryText.Length != FinUPIData.PINLength)
                {
                    appPin.FinIsValid = true;
                    appPin.FinErrorText = "Please Enter Valid PIN";
                }
                else if (Device.RuntimePlatform == "Android" && FinUPIData.PINTWO.Length != FinUPIData.PINLength)
                {
                    appPin.FinIsValid = true;
                    appPin.FinErrorText = "Please Enter Valid PIN";
                }
                else if (string.IsNullOrEmpty(VirtualEntry.FinEntryText))
                {
                    VirtualEntry.FinIsValid = true;
                    VirtualEntry.FinErrorText = "Please Enter Virtual Id";
                }
                else if (VirtualEntry.FinEntryText.Contains("@"))
                {
                    VirtualEntry.FinIsValid = true;
                    VirtualEntry.FinErrorText = "Please Enter Valid Virtual Id";
                }
                else
                {
                    // Disabled so a second tap cannot start another login while requests run.
                    // Every exit path below re-enables it.
                    signButton.IsEnabled = false;

                    try
                    {
                        // Login proceeds only when a token is already stored under this key;
                        // otherwise COMMON_ERROR is shown.
                        var tokentest = CrossSecureStorage.Current.GetValue("NPCIUPIToken", null);
                        if (!string.IsNullOrEmpty(tokentest))
                        {
                            // The full virtual id is the entry plus FinUPIData.BankDomainName,
                            // e.g. "1234567890" followed by the domain.
                            FinUPIData.VirtualId = VirtualEntry.FinEntryText + FinUPIData.BankDomainName;

                            UserDialogs.Instance.ShowLoading("Login in progress....");

                            // Each later step runs only when the previous one succeeds. In both
                            // server responses, ResponseCode "000" means success.
                            if (await DependencyService.Get<IClService>().upiRegisterApp())
                            {
                                string keysResult = await service.GetUpiListKeys("ListKeys", FinUPIData.mobileNo, "", FinUPIData.applicationid, FinUPIData.deviceId);
                                UpiMainResponse NPCItokenversionkey = JsonConvert.DeserializeObject<UpiMainResponse>(keysResult);

                                if (NPCItokenversionkey.ResponseCode.Equals("000"))
                                {
                                    signButton.IsEnabled = true;
                                    // The key-list payload is stored in shared FinUPIData before
                                    // the login request is sent.
                                    FinUPIData.XmlPayload = NPCItokenversionkey.Response;

                                    if (Device.RuntimePlatform == "Android")
                                    {
                                        string result = await service.LoginRequest(FinUPIData.PINTWO);
                                        checkData = result;
                                    }
                                    else
                                    {
                                        string result = await service.LoginRequest(appPin.FinEntryText);
                                        checkData = result;
                                    }

                                    UpiMainResponse ResponseObj = JsonConvert.DeserializeObject<UpiMainResponse>(checkData);
                                    UserDialogs.Instance.HideLoading();

                                    // On success the virtual id is saved under "VirtaulSetting".
                                    // The registered flag is written both to secure storage and to
                                    // Settings.
                                    if (ResponseObj.ResponseCode.Equals("000"))
                                    {
                                        if (!string.IsNullOrEmpty(FinUPIData.VirtualId))
                                        {
                                            CrossSecureStorage.Current.SetValue("VirtaulSetting", FinUPIData.VirtualId);
                                        }

                                        CrossSecureStorage.Current.SetValue("IsRegisteredCustomer", "true");
                                        Settings.IsRegisteredCustomer = true;

                                        if (Device.RuntimePlatform == "Android")
                                        {
                                            // Android-only platform hook, called after a
                                            // successful login.
                                            DependencyService.Get<IPlatFormHelper>().UpdateIntentFilter();
                                        }

                                        UserDialogs.Instance.ShowLoading("Loading....");
                                        UpiCommonRequest _Request = new UpiCommonRequest();

                                        _Request.GcmToken = CrossSecureStorage.Current.GetValue("GCMtoken", null);

                                        // Task.Run(...).Result waits for the token update before
                                        // the next page is chosen. A failure there surfaces as an
                                        // AggregateException and ends in the catch below.
                                        var _gpcresult = Task.Run(async () =>
                                        {
                                         return await service.UpdateGcmToken(_Request);
                                        }).Result;
                                         JsonConvert.DeserializeObject<UpiMainResponse>(_gpcresult);
                                        // An empty masked-account list means no bank account is
                                        // linked yet. IsRegisteredCustomer was just stored as
                                        // "true", so test is true here and the choice rests on the
                                        // account count alone.
                                        var isnotfirst = _dbViewModel._maskedAccNumbersource.Count > 0;
                                        var test = Convert.ToBoolean(CrossSecureStorage.Current.GetValue("IsRegisteredCustomer", null));
                                        if (!(isnotfirst) && test)
                                        {
                                            // PINTWO is cleared before leaving, so a later login
                                            // cannot reuse the entered PIN.
                                            FinUPIData.PINTWO = null;
                                            App.current.MainPage = new NavigationPage(new SelectBank());
                                            UserDialogs.Instance.HideLoading();
                                        }
                                        else
                                        {
                                            signButton.IsEnabled = true;
                                            // firsttimelogin is set only on this path to the main
                                            // page; OnAppearing resets it to false.
                                            FinUPIData.firsttimelogin = true;
                                            FinUPIData.PINTWO = null;
                                            App.current.MainPage = new NavigationPage(new MasterMainPage());
                                            UserDialogs.Instance.HideLoading();
                                        }
                                    }
                                    else
                                    {
                                        // A failed login shows the server's Response text. The PIN
                                        // entry is kept, unlike the failure paths below.
                                        signButton.IsEnabled = true;
                                        UserDialogs.Instance.HideLoading();
                                        await DisplayAlert(FinUPIData.BankName, ResponseObj.Response, FinUPIData.msgOK);
                                    }
                                }
                                else
                                {
                                    // A failed key-list request clears the PIN entry and shows the
                                    // server's message.
                                    appPin.FinEntryText = null;
                                    signButton.IsEnabled = true;
                                    UserDialogs.Instance.HideLoading();
                                    await DisplayAlert(FinUPIData.BankName, NPCItokenversionkey.Response, FinUPIData.msgOK);
                                }
                            }
                            else
                            {
                                // Registration with the platform service returned false, so the
                                // generic try-again message is shown.
                                appPin.FinEntryText = null;
                                signButton.IsEnabled = true;
                                UserDialogs.Instance.HideLoading();
                                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.TRYAGAIN, FinUPIData.msgOK);
                            }
                        }
                        else
                        {
                            appPin.FinEntryText = null;
                            signButton.IsEnabled = true;
                            UserDialogs.Instance.HideLoading();
                            await DisplayAlert(FinUPIData.BankName, FINUPIMSG.COMMON_ERROR, FinUPIData.msgOK);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any thrown error (network, JSON parse, null ResponseCode) clears the
                        // PIN, re-enables the button and hides loading without an alert.
                        appPin.FinEntryText = null;
                        signButton.IsEnabled = true;
                        UserDialogs.Instance.HideLoading();
                    }
                }
            }
            else
            {
                // When offline, no validation runs; only the network error alert is shown.
                signButton.IsEnabled = true;
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
            }
        }
    }
}
