/*
 * A terms-and-conditions screen that users must accept before the registration flow continues. On
 * its first appearance it sets the secure-storage "Registered" flag to "false", disables the
 * proceed button and records an app version tag in the static FinUPIData. Ticking the checkbox
 * enables and recolours the proceed button. Pressing proceed runs the Android permission prompts,
 * which also copy device and SIM identifiers into FinUPIData for later screens, and then pushes
 * DBSingleSim. The exit button asks for confirmation before calling the platform helper's
 * CloseApp.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Android.OS;
using PrineRo.Components;
using PrineRo.ObvaTro;
using PrineRo.Interface;
using PrineRo.Views.RegistrationNew;
using Plugin.Connectivity;
using Plugin.SecureStorage;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Permission = Xamarin.Essentials.Permissions;

namespace PrineRo.Views.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Termandconditions : ContentPage
    {
        /// <summary>
        /// "1" marks a first appearance; OnAppearing sets it to null, so its setup runs only once
        /// per page instance.
        /// </summary>
        public string check = "1";

        public Termandconditions()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // The proceed button's enabled state and colour are driven by
            // OnCheckBoxCheckedChanged; this handler only reacts to clicks.
            proceedButton.Clicked += ProceedButton_Clicked;
            exitButton.Clicked += ExitButton_Clicked;
        }

        /// <summary>
        /// Runs only on Android. It asks for permissions in a fixed order: phone, then SMS, then
        /// storage (API 31 and below only), then camera. A permission is requested only when its
        /// check is not Granted, and each refusal shows an alert and then calls CloseApp. The outer
        /// catch swallows any exception, so the caller always goes on to navigation afterwards.
        /// </summary>
        public async Task checkpermissions()
        {
            if (Device.RuntimePlatform == "Android")
            {
                try
                {
                    if (await Permission.CheckStatusAsync<Permission.Phone>() == PermissionStatus.Granted)
                    {
                        try
                        {
                            // SdkInt is the Android API level as an enum, converted here to int.
                            // From level 29 on, only the device id and OS tag are stored; below
                            // 29, the SIM values and imei are also read.
                            var ver = System.Convert.ToInt32(Build.VERSION.SdkInt);
                            if (ver >= 29)
                            {
                                FinUPIData.deviceId = DependencyService.Get<IPlatFormHelper>().Get_DeviceID();
                                FinUPIData.appOs = FinUPIData.Forandroid_appOs;

                            }
                            else
                            {
                                FinUPIData.deviceId = DependencyService.Get<IPlatFormHelper>().Get_DeviceID();
                                FinUPIData.appOs = FinUPIData.Forandroid_appOs;
                                FinUPIData.imei0 = DependencyService.Get<ITelePhoney>().Get_SIM1();
                                FinUPIData.imei1 = DependencyService.Get<ITelePhoney>().Get_SIM2();
                                FinUPIData.imei = DependencyService.Get<IPlatFormHelper>().imei_get();
                            }
                        }
                        catch (Exception imei)
                        {
                            // Fallback when a getter throws. From level 29 on, it retries the
                            // device id and OS tag. Below 29, imei0 and imei1 each come from a
                            // separate imei_get call, and imei mirrors imei0.
                            imei.ToString();
                            var ver1 = System.Convert.ToInt32(Build.VERSION.SdkInt);
                            if (ver1 >= 29)
                            {
                                FinUPIData.deviceId = DependencyService.Get<IPlatFormHelper>().Get_DeviceID();
                                FinUPIData.appOs = FinUPIData.Forandroid_appOs;
                            }
                            else
                            {
                                FinUPIData.imei0 = DependencyService.Get<IPlatFormHelper>().imei_get();
                                FinUPIData.imei = FinUPIData.imei0;
                                FinUPIData.imei1 = DependencyService.Get<IPlatFormHelper>().imei_get();
                            }
                        }
                    }
                    else
                    {
                        // The phone permission was not yet granted, so the request is made after a
                        // 1000 ms pause.
                        await Task.Delay(1000);
                        if (await Permission.RequestAsync<Permission.Phone>() != PermissionStatus.Granted)
                        {
                            // The alert is awaited so the user dismisses the message before
                            // CloseApp is called.
                            await DisplayAlert(FinUPIData.BankName, "In Order to use the app you need to Accept the permission !!!", FinUPIData.msgOK);
                            DependencyService.Get<IPlatFormHelper>().CloseApp();
                        }
                        else
                        {
                            // The device id and OS tag are stored for every API level once the
                            // permission is granted. The SIM and imei values below are read only
                            // for levels under 29, with the same imei_get fallback as above.
                            FinUPIData.deviceId = DependencyService.Get<IPlatFormHelper>().Get_DeviceID();
                            FinUPIData.appOs = FinUPIData.Forandroid_appOs;
                            if (System.Convert.ToInt32(Build.VERSION.SdkInt) < 29)
                            {
                                try
                                {
                                    FinUPIData.imei0 = DependencyService.Get<ITelePhoney>().Get_SIM1();
                                    FinUPIData.imei1 = DependencyService.Get<ITelePhoney>().Get_SIM2();
                                    FinUPIData.imei = DependencyService.Get<IPlatFormHelper>().imei_get();
                                }
                                catch (Exception imeiEx)
                                {
                                    imeiEx.ToString();
                                    FinUPIData.imei0 = DependencyService.Get<IPlatFormHelper>().imei_get();
                                    FinUPIData.imei = FinUPIData.imei0;
                                    FinUPIData.imei1 = DependencyService.Get<IPlatFormHelper>().imei_get();
                                }
                            }
                        }
                    }
                    // Same check-then-request pattern as the storage and camera blocks below: a
                    // denied request leads to the alert followed by CloseApp.
                    if (await Permission.CheckStatusAsync<Permission.Sms>() != PermissionStatus.Granted)
                        if (await Permission.RequestAsync<Permission.Sms>() != PermissionStatus.Granted)
                        { await DisplayAlert(FinUPIData.BankName, "In Order to use the app you need to Accept the permission !!!", FinUPIData.msgOK); DependencyService.Get<IPlatFormHelper>().CloseApp(); }

                    // Storage read and write are requested only up to API level 31. At 32 and
                    // above this block is skipped entirely.
                    if (System.Convert.ToInt32(Build.VERSION.SdkInt) <= 31)
                    {
                        if (await Permission.CheckStatusAsync<Permission.StorageRead>() != PermissionStatus.Granted)
                            if (await Permission.RequestAsync<Permission.StorageRead>() != PermissionStatus.Granted)
                            { await DisplayAlert(FinUPIData.BankName, "In Order to use the app you need to Accept the permission !!!", FinUPIData.msgOK); DependencyService.Get<IPlatFormHelper>().CloseApp(); }

                        if (await Permission.CheckStatusAsync<Permission.StorageWrite>() != PermissionStatus.Granted)
                            if (await Permission.RequestAsync<Permission.StorageWrite>() != PermissionStatus.Granted)
                            { await DisplayAlert(FinUPIData.BankName, "In Order to use the app you need to Accept the permission !!!", FinUPIData.msgOK); DependencyService.Get<IPlatFormHelper>().CloseApp(); }
                    }

                    if (await Permission.CheckStatusAsync<Permission.Camera>() != PermissionStatus.Granted)
                        if (await Permission.RequestAsync<Permission.Camera>() != PermissionStatus.Granted)
                        { await DisplayAlert(FinUPIData.BankName, "In Order to use the app you need to Accept the permission !!!", FinUPIData.msgOK); DependencyService.Get<IPlatFormHelper>().CloseApp(); }
                }
                catch (Exception ex)
                {
                    // Any exception is dropped here, leaving the FinUPIData fields with whatever
                    // values were set before the failure.
                    ex.ToString();
                }
            }
        }


        /// <summary>
        /// Keeps the proceed button in step with the checkbox: enabled with the "PrimaryColor"
        /// resource when ticked, disabled with "LightGray" otherwise. A missing resource key would
        /// throw and be swallowed by the catch.
        /// </summary>
        private void OnCheckBoxCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            try
            {
                if (termsnCond.IsChecked)
                {
                    proceedButton.IsEnabled = true;
                    proceedButton.BackgroundColor = (Color)Application.Current.Resources["PrimaryColor"];
                }
                else
                {
                    proceedButton.IsEnabled = false;
                    proceedButton.BackgroundColor = (Color)Application.Current.Resources["LightGray"];
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        private void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Because check is cleared on the first pass, later appearances skip this whole block,
        /// including base.OnAppearing. For example, returning from DBSingleSim leaves the checkbox
        /// state as the user left it.
        /// </summary>
        protected override async void OnAppearing()
        {
            try
            {
                if (check == "1")
                {
                    // The "Registered" flag is reset to the string "false" each time a new
                    // instance of this page first appears.
                    CrossSecureStorage.Current.SetValue("Registered", "false");

                    check = null;
                    base.OnAppearing();
                    // Proceed starts disabled and unticked, so the user must tick the box before
                    // it can be used.
                    proceedButton.IsEnabled = false;
                    termsnCond.IsChecked = false;

                    // The version from IClService gets the prefix "A_", so "2.3" becomes "A_2.3".
                    // A null or empty version falls back to "A_1.8" on Android and "AP_1.0" on
                    // other platforms.
                    string version = DependencyService.Get<IClService>().GetAppVersion();
                    if (!string.IsNullOrEmpty(version))
                    {
                        if (Device.RuntimePlatform == "Android")
                        {
                            FinUPIData.Appversion = "A_" + version;
                        }
                        else
                        {
                            FinUPIData.Appversion = "A_" + version;

                        }

                    }
                    else if (Device.RuntimePlatform == "Android")
                    {
                        FinUPIData.Appversion = "A_1.8";
                    }
                    else
                    {
                        FinUPIData.Appversion = "AP_1.0";
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
                // If the version lookup throws, the same fixed fallbacks as the empty case are
                // used.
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


        private void TapGestureRecognizer_Tapped_2(object sender, EventArgs e)
        {
            try
            {
                // The link is opened only when a connection is reported. Offline, the tap does
                // nothing, and any error from opening it is swallowed.
                if (CrossConnectivity.Current.IsConnected)
                {
                    try
                    {
                        Device.OpenUri(new Uri("https://www.samplebank.example/"));
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        private void ExitButton_Clicked(object sender, EventArgs e)
        {
            // The continuation runs after the user answers: Yes gives true and leads to CloseApp,
            // while No leaves the page as it is.
            DisplayAlert(FinUPIData.BankName, "Do you want to exit ?", "Yes", "No").ContinueWith((task) =>
            {
                if (task.Result)
                {
                    DependencyService.Get<IPlatFormHelper>().CloseApp();
                }
            });
        }

        private async void ProceedButton_Clicked(object sender, EventArgs e)
        {

            // The checkbox is checked again here, so a click while it is unticked only shows a
            // toast.
            if (termsnCond.IsChecked)
            {
                // Permissions are fully awaited before DBSingleSim is pushed, so FinUPIData's
                // identifiers are set, as far as they succeeded, before the next page loads. The
                // push is not animated.
                await checkpermissions();
                await Navigation.PushAsync(new DBSingleSim(), false);
            }
            else
            {
                UserDialogs.Instance.Toast("Please accept the terms and conditions!");
            }
        }
    }
}
