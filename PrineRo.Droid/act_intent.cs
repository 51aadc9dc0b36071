/*
 * Stores the URI-decoded data of the launching intent in the static FinUPIData fields and sets a
 * flag, then initializes the platform libraries, opens SplashActivity and closes itself. The rest
 * of the app sees the intent only through those static fields, which are written before the try
 * block, so they are set even if startup fails.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Widget;
using Android.OS;
using ZXing.Net.Mobile.Forms.Android;
using Android.Runtime;
using Xamarin.Forms;
using Plugin.CurrentActivity;
using Xamarin.Essentials;
using Plugin.Iconize;
using Plugin.Iconize.Fonts;
using PrineRo;
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;
using Android.Content.Res;
using System.Net.NetworkInformation;
using Android.Net;
using Newtonsoft.Json;
using Java.Security;
using Android.Provider;
using Java.IO;
using System.Runtime.CompilerServices;
using PCLCrypto;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Android.Nfc;
using System.Security.Cryptography;
using Rg.Plugins.Popup.Extensions;
using System.Timers;
using Acr.UserDialogs;
using Android.Util;
using PrineRo.ObvaTro;

namespace PrineRo.Droid
{
    [Activity(Name = "com.pellaren.dnsbupi.act_intent", Label = "act_intent")]
    public class act_intent : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // DataString is null when the intent carries no data URI; the static fields then keep
            // their earlier values.
            string data = Intent.DataString;

            if (data != null)
            {
                FinUPIData.isQrCodeFilter = true;
                // Decode turns percent-escapes into characters, so "a%20b" is stored as "a b".
                string result = Android.Net.Uri.Decode(data.ToString());
                FinUPIData.IntentFilterdata = result; 
            }

            try
            {

                ZXing.Net.Mobile.Forms.Android.Platform.Init();

                CrossCurrentActivity.Current.Init(this, savedInstanceState);

                Iconize.With(new FontAwesomeRegularModule());

                Xamarin.Essentials.Platform.Init(this, savedInstanceState);

                Xamarin.Forms.Forms.Init(this, savedInstanceState);

                this.StartActivity(typeof(SplashActivity));

                // Finishing keeps Back from the splash screen from returning here.
                Finish();

            }
            catch (System.Exception)
            {

                // The dialog is not awaited, and the activity stays open because Finish was not
                // reached.
                UserDialogs.Instance.ConfirmAsync("Error while loading the app. Please try again. 1", FinUPIData.BankName, "OK", null);
            }

        }
    }
}
