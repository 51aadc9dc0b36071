/*
 * Picks the app's first page from a stored registration flag: registered users get the login page
 * and a "countTime" of "1", everyone else gets the terms page and "0". It also builds an app
 * version string from the platform service, with a fixed fallback. On Android resume, registered
 * users are sent back to a fresh login page and unregistered ones close the app. On start, stored
 * identity values are copied into shared static fields.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.SecureStorage;
using PrineRo.Views;
using Newtonsoft.Json;
using PrineRo.Views.Registration;
using PrineRo.Interface;
using PrineRo.Helpers;

namespace PrineRo
{
    public partial class App : Application
    {
        string firstname, lastname;
        public static int ScreenWidth;

        public static App current { get; set; }

        public App()
        {
            try
            {
                InitializeComponent();

                ObvaTro.FinUPIData.setOlderDate = DateTime.Now;

                // Lets other code reach this instance through the static property.
                App.current = this;

                if (Xamarin.Forms.Device.RuntimePlatform == "Android")
                {
                    // Convert.ToBoolean turns a missing value into false, but any text other than
                    // true or false throws, which lands in the outer catch and leaves MainPage
                    // unassigned.
                    if (Convert.ToBoolean(CrossSecureStorage.Current.GetValue("IsRegisteredCustomer")))
                    {
                        MainPage = new NavigationPage(new NewLogin());
                        CrossSecureStorage.Current.SetValue("countTime", "1");
                    }
                    else
                    {
                        CrossSecureStorage.Current.SetValue("countTime", "0");
                        MainPage = new NavigationPage(new Termandconditions());
                    }

                    // The build is prefixed with "A_", so "2.0" becomes "A_2.0"; a null or empty
                    // build uses "A_1.8".
                    var build = DependencyService.Get<IClService>().GetAppVersion();


                    if (!string.IsNullOrEmpty(build))
                    {
                        ObvaTro.FinUPIData.Appversion = "A_" + build;
                    }
                    else
                    {
                        ObvaTro.FinUPIData.Appversion = "A_1.8";
                    }
                }
                else
                {
                    // This branch reads the flag through Settings and has its own catch, so a
                    // failure here never reaches the outer catch and Appversion stays unassigned.
                    try
                    {
                        if (Settings.IsRegisteredCustomer)
                        {
                            MainPage = new NavigationPage(new NewLogin());
                            CrossSecureStorage.Current.SetValue("countTime", "1");
                        }
                        else
                        {
                            CrossSecureStorage.Current.SetValue("countTime", "0");
                            MainPage = new NavigationPage(new Termandconditions());
                        }

                        var build = DependencyService.Get<IClService>().GetAppVersion();


                        if (!string.IsNullOrEmpty(build))
                        {
                            ObvaTro.FinUPIData.Appversion = "A_" + build;
                        }
                        else
                        {
                            ObvaTro.FinUPIData.Appversion = "A_1.8";
                        }
                    }
                    catch(Exception ex)
                    {
                        ex.ToString();
                    }
                }
            }
            catch(Exception ex)
            {
                ex.ToString();
                ObvaTro.FinUPIData.Appversion = "A_1.8";
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            if (Xamarin.Forms.Device.RuntimePlatform == "Android")
            {
                // The flag is cleared before returning, so only one resume skips the reset and the
                // next one rebuilds the page.
                if(ObvaTro.FinUPIData.isALBERIXLibOpened)
                {
                    ObvaTro.FinUPIData.isALBERIXLibOpened = false;
                    return;
                }
                
                if (Convert.ToBoolean(CrossSecureStorage.Current.GetValue("IsRegisteredCustomer")))
                {
                    MainPage = new NavigationPage(new NewLogin());
                }
                else
                {
                    // Unregistered users are not sent back to the terms page on resume; the app is
                    // closed instead.
                    DependencyService.Get<ICloseApplication>().closeApplication();
                }
            }
        }

        protected async override void OnStart()
        {
            base.OnStart();

            var uuid = CrossSecureStorage.Current.GetValue("GCMtoken");

            // The mobile number and virtual id are copied only when a mobile number is stored,
            // otherwise the static fields keep their earlier values.
            if (!string.IsNullOrEmpty(CrossSecureStorage.Current.GetValue("MobileNoSetting")))
            {
                ObvaTro.FinUPIData.mobileNo = CrossSecureStorage.Current.GetValue("MobileNoSetting");
                ObvaTro.FinUPIData.VirtualId = CrossSecureStorage.Current.GetValue("VirtaulSetting");
            }

            // A missing stored value converts to false.
            ObvaTro.FinUPIData.IsAppRegister = Convert.ToBoolean(CrossSecureStorage.Current.GetValue("IsAppRegisterSetting"));

            ObvaTro.FinUPIData.imei = CrossSecureStorage.Current.GetValue("IMEIsetting");
        }
    }
}
