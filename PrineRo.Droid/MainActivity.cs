/*
 * Hosts the Xamarin.Forms app on Android and bridges it to an external UPI credential service
 * reached through CLServices. OnCreate starts the service connection once per process, runs root
 * and device checks, loads the Forms App and asks for SMS permissions; OnResume repeats the root
 * checks each time the screen returns. When the service connects, ServiceConnected reads device
 * identifiers through checkpermissions and stores the service handle and an initial challenge.
 * upiRegisterApp and openUPILibray then use that handle. Their results come back through static
 * TaskCompletionSource properties, so callers await a task that other code can complete. Smaller
 * helpers return a result intent, open the SMS composer and look through recently sent messages.
 */
using System;
using System.Collections.Generic;
using System.Json;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Acr.UserDialogs;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Com.Scottyab.Rootbeer;
using PrineRo.DataService;
using PrineRo.Droid.Dependency;
using PrineRo.Droid.DependencyService;
using PrineRo.Droid.Utilities;
using PrineRo.ObvaTro;
using PrineRo.Interface;
using PrineRo.Model.RequestModel;
using PrineRo.Views;
using Newtonsoft.Json;
using Org.Alberix.Upi.Security.Services;
using Plugin.CurrentActivity;
using Plugin.Iconize;
using Plugin.Iconize.Fonts;
using Plugin.Permissions;
using Rg.Plugins.Popup;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using MainUtility = PrineRo.Helpers.MainUtility;
using Platform = Xamarin.Essentials.Platform;
using Environment = System.Environment;


namespace PrineRo.Droid
{
    

    /// <summary>
    /// Handles screen size, orientation, UI mode and layout changes itself instead of being
    /// recreated, so the Forms app and the service connection set up in OnCreate survive a
    /// rotation.
    /// </summary>
    [Activity(Name = "com.pellaren.dnsbupi.MainActivity", MainLauncher = false, Theme = "@style/AppTheme.NoTheme", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize)]
    public class MainActivity : FormsAppCompatActivity, IServiceConnectionStatusNotifier, IClService
    {
        /// <summary>
        /// Static, so it outlives a recreated activity; CLServices.InitService runs only on the
        /// first OnCreate in the process, and later instances keep using the handle stored by
        /// ServiceConnected.
        /// </summary>
        private static int count = 0;
        /// <summary>
        /// Holds the serialized Trust JSON built in openUPILibray until it is passed to
        /// GetCredential in the same call.
        /// </summary>
        private String resultJsonString;
        private BroadcastReceiver _smsSentBroadcastReceiver;
        private BroadcastReceiver _smsDeliveredBroadcastReceiver;
        internal static readonly string CHANNEL_ID = "my_notification_channel";
        internal static readonly int NOTIFICATION_ID = 100;
        /// <summary>
        /// Null until ServiceConnected runs and set back to null by ServiceDisconnected;
        /// openUPILibray and upiRegisterApp depend on it being set.
        /// </summary>
        CLServices clservices;
        private IServiceConnectionStatusNotifier service;
        DependecyUtils dl;
        TelePhonyUtils tl;
        /// <summary>
        /// Replaced at the start of every openUPILibray call, so only the most recent request can
        /// be completed; it is public and static so that code outside this activity can deliver the
        /// credential list.
        /// </summary>
        public static TaskCompletionSource<List<UpiCredDetails>> BalanceTaskCompletionSource { get; set; }
        /// <summary>
        /// Replaced by each upiRegisterApp call and completed synchronously inside it with the
        /// registration status.
        /// </summary>
        public static TaskCompletionSource<bool> RegisterAppTaskCompletionSource { get; set; }

        #region CLSERVICE PLUGIN CONNECTION





        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Both layout resources must be assigned before base.OnCreate, because
            // FormsAppCompatActivity inflates the tab bar and toolbar from them during creation.
            FormsAppCompatActivity.TabLayoutResource = Resource.Layout.Tabbar;
            FormsAppCompatActivity.ToolbarResource = Resource.Layout.Toolbar;
            UserDialogs.Init(this);

            base.OnCreate(savedInstanceState);
            Popup.Init(this);
            service = this;
            // Only the first activity instance in the process binds the service, so recreating the
            // activity does not open a second connection.
            if (count == 0)
            {
                count++;
                CLServices.InitService(this, service);
            }
           
            ZXing.Net.Mobile.Forms.Android.Platform.Init();
            CrossCurrentActivity.Current.Init(this, savedInstanceState);
            // FLAG_SECURE stops screenshots and screen recording of this window and hides its
            // contents in the recent-apps view.
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            Iconize.With(new FontAwesomeRegularModule());
            Platform.Init(this, savedInstanceState);
            // Forms.Init must run before this activity is registered as the IClService singleton
            // and before LoadApplication, because both rely on the initialized Forms runtime.
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            global::Xamarin.Forms.DependencyService.RegisterSingleton<IClService>(this);
            try
            {
                SecurityChecksUtil securityChecksUtil = new SecurityChecksUtil();
                securityChecksUtil.DetectEvilLibrary();
                securityChecksUtil.emulatorDetection();
                // If the root check succeeds, the app is never loaded; the user sees only the
                // blocking dialog, and its OK button ends the process.
                if (securityChecksUtil.IsDeviceRooted())
                {
                    showAlertDialogAndExitApp("This device is rooted. You can't use this app.");
                }
                else
                {
                    // The two SMS permissions are requested one at a time with request codes 101
                    // and 100, and the document permission also uses code 100, so handlers cannot
                    // tell the ReadSms and ManageDocuments results apart by code alone.
                    LoadApplication(new App());
                    // Checking for SMS Permissions 
                    if (ContextCompat.CheckSelfPermission(Platform.CurrentActivity, Android.Manifest.Permission.ReceiveSms) != Permission.Granted)
                    {
                        ActivityCompat.RequestPermissions(Platform.CurrentActivity, new string[] { Android.Manifest.Permission.ReceiveSms }, 101);
                    }
                    if (ContextCompat.CheckSelfPermission(Platform.CurrentActivity, Android.Manifest.Permission.ReadSms) != Permission.Granted)
                    {
                        ActivityCompat.RequestPermissions(Platform.CurrentActivity, new string[] { Android.Manifest.Permission.ReadSms }, 100);
                    }

                    if (ContextCompat.CheckSelfPermission(Platform.CurrentActivity, Android.Manifest.Permission.ManageDocuments) != Permission.Granted)
                    {
                        ActivityCompat.RequestPermissions(Platform.CurrentActivity, new string[] { Android.Manifest.Permission.ManageDocuments }, 100);
                    }
                }
                
            }
            catch (Exception)
            { 
                throw; 
            }
            
             
        }

        /// <summary>
        /// Adjusts storage results and then forwards every permission result to Xamarin.Essentials
        /// and Plugin.Permissions, whose pending requests (for example the RequestAsync call in
        /// checkpermissions) finish only when they receive it.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Android 13 and Above Permission handling 
           
            if (DeviceInfo.Version.Major >= 13)
            {
                // From Android 13 the broad external-storage permissions are no longer granted to
                // apps, so any READ or WRITE_EXTERNAL_STORAGE entry in this result is reported as
                // granted before the result is forwarded.
                if (permissions.Where(p => p.Equals("android.permission.WRITE_EXTERNAL_STORAGE")).Any()||permissions.Where(p => p.Equals("android.permission.READ_EXTERNAL_STORAGE")).Any())
                {
                    // Get Permission Index 
                    var storagePermissionIndex1 = Array.IndexOf(permissions, "android.permission.WRITE_EXTERNAL_STORAGE");
                    var storagePermissionIndex2 = Array.IndexOf(permissions, "android.permission.READ_EXTERNAL_STORAGE");

                    // Array.IndexOf returns -1 when the permission is absent; only a real index is
                    // used to change grantResults, which lines up with permissions entry by entry.
                    if (storagePermissionIndex1 != -1 && storagePermissionIndex1 < permissions.Length)
                    {
                        grantResults[storagePermissionIndex1] = Permission.Granted;
                    }

                    if (storagePermissionIndex2 != -1 && storagePermissionIndex2 < permissions.Length)
                    {
                        grantResults[storagePermissionIndex2] = Permission.Granted;
                    }
                }
            }
            // All three handlers get the same, possibly modified, arrays, so the libraries see
            // storage as granted on Android 13 and above.
            Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }



        /// <summary>
        /// Every read builds a context from a fresh Configuration reset with SetToDefaults and
        /// returns that context's Resources, so system settings such as the user's font scale do
        /// not change how resources are resolved.
        /// </summary>
        public override Resources Resources
        {
            get
            {
                var configuration = new Configuration();
                configuration.SetToDefaults();
                var context = CreateConfigurationContext(configuration);
                return context.Resources;
            }
        }



        /// <summary>
        /// Runs every time the activity comes to the foreground, so the rooted-device checks here
        /// also catch changes made while the app was in the background.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            // New sent and delivered receivers are created and registered on each resume,
            // listening for the "SMS_SENT" and "SMS_DELIVERED" broadcast actions.
            _smsSentBroadcastReceiver = new SMSSentReceiver();
            _smsDeliveredBroadcastReceiver = new SMSDeliveredReceiver();
            RegisterReceiver(_smsSentBroadcastReceiver, new IntentFilter("SMS_SENT"));
            RegisterReceiver(_smsDeliveredBroadcastReceiver, new IntentFilter("SMS_DELIVERED"));

            var rootBeer = new RootBeer(this);
            // Uses the RootBeer library's checks without the BusyBox check; a positive result
            // shows the dialog that exits the app.
            if (rootBeer.IsRootedWithoutBusyBoxCheck)
            {
                showAlertDialogAndExitApp("This device is rooted. You can't use this app.");
            }
            

            try
            {
                // Looks for one named package; finding it installed is treated the same as a
                // rooted device.
                bool magisk = appInstalledOrNot("com.topjohnwu.magisk");
                if (magisk)
                {
                    showAlertDialogAndExitApp("This device is rooted. You can't use this app.");
                }
            }
            catch (Exception ex)
            { ex.ToString(); }
           
        }

        /// <summary>
        /// Returns true when PackageManager can resolve the package name; GetPackageInfo throws
        /// NameNotFoundException for an unknown package, and that case returns false.
        /// </summary>
        private bool appInstalledOrNot(string uri)
        {
            var pm = PackageManager;
            try
            {

                pm.GetPackageInfo(uri, 0);
                return true;
            }
            catch (PackageManager.NameNotFoundException ex) { ex.ToString(); }


            return false;
        }
        /// <summary>
        /// The dialog cannot be dismissed with back or an outside tap, so the only way out is OK,
        /// which ends the process through OkAction.
        /// </summary>
        public void showAlertDialogAndExitApp(string message)
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetTitle(FinUPIData.BankName);
            builder.SetMessage(message);
            builder.SetPositiveButton("OK", OkAction);
            builder.SetCancelable(false);
            builder.Show();

        }
        void OkAction(object sender, DialogClickEventArgs e)
        {
            // Ends the whole process with exit code 0, not just this activity.
            Environment.Exit(0);
        }





        #endregion


        #region Binding Library

        /// <summary>
        /// Builds the inputs for clservices.GetCredential from the static FinUPIData state, the
        /// salt and the payment info, then launches the credential UI. The returned task resolves
        /// to an empty list if the app is not registered or a step throws; on the success path this
        /// method sets no result, so the task stays pending until something completes
        /// BalanceTaskCompletionSource.
        /// </summary>
        public Task<List<UpiCredDetails>> openUPILibray(Salt salt, PyaInfoData _payInfo, string deviceid, string mobileNo)
        {

            MainActivity mainActivity = Forms.Context as MainActivity;
            // The source must exist before any early return below, because every exit path returns
            // its Task.
            BalanceTaskCompletionSource = new TaskCompletionSource<List<UpiCredDetails>>();

            // Unregistered apps skip all work and get an empty list at once; upiRegisterApp is
            // what sets IsAppRegister.
            if (FinUPIData.IsAppRegister)
            {
                string credAllowed = MainUtility.createLibCtredAllowed(FinUPIData.LibcredAlowed, FinUPIData.LibCallType, _payInfo);
              

                configuration config1 = new configuration();
                // The payer bank name comes from the payment info when present and falls back to
                // the app-wide bank name when it is null.
                if (_payInfo.BankName != null)
                {
                    config1.payerBankName = _payInfo.BankName;
                }
                else
                {
                    config1.payerBankName = FinUPIData.BankName;
                }
                // Mobile registration and GENUPI enable OTP and Aadhaar OTP resend with limits of
                // 2 each and disable the forgot-PIN option; CHANGEPIN turns Aadhaar resend off,
                // sets limits of 2 and 3 and enables forgot-PIN; every other call type turns
                // resend, forgot-PIN and card capture off with limits of 0.
                if (FinUPIData.LibCallType == FinUPIData.MOBREG || FinUPIData.LibCallType == FinUPIData.GENUPI)
                {
                    config1.resendOTPFeature = "true";
                    config1.color = "#CD1C5F";
                    config1.backgroundColor = "#FFFFFF";
                    config1.verifiedMerchant = "false";
                    config1.resendOTPFeature = "true";
                    config1.resendAadhaarOTPFeature = "true";
                    config1.issuerResendOTPLimit = "2";
                    config1.aadhaarResendOTPLimit = "2";
                    config1.forgotUpiPINEnabled = "false";
                    config1.captureCardDetails = "true";
                    config1.bankImage = EncryptAndDpcrypt.bankimage;
                }
                else if (FinUPIData.LibCallType == FinUPIData.CHANGEPIN)
                {
                    config1.resendOTPFeature = "true";
                    config1.color = "#CD1C5F";
                    config1.backgroundColor = "#FFFFFF";
                    config1.verifiedMerchant = "false";
                    config1.resendOTPFeature = "true";
                    config1.resendAadhaarOTPFeature = "false";
                    config1.issuerResendOTPLimit = "2";
                    config1.aadhaarResendOTPLimit = "3";
                    config1.forgotUpiPINEnabled = "true";
                    config1.captureCardDetails = "true";
                    config1.bankImage = EncryptAndDpcrypt.bankimage;
                }
                else
                {
                    config1.resendOTPFeature = "false";
                    config1.color = "#CD1C5F";
                    config1.backgroundColor = "#FFFFFF";
                    config1.verifiedMerchant = "false";
                    config1.resendOTPFeature = "false";
                    config1.resendAadhaarOTPFeature = "false";
                    config1.issuerResendOTPLimit = "0";
                    config1.aadhaarResendOTPLimit = "0";
                    config1.forgotUpiPINEnabled = "false";
                    config1.captureCardDetails = "false";
                    config1.bankImage = EncryptAndDpcrypt.bankimage;
                }

                // A fresh salt is stored in salt.random before both CreateTrust and the salt
                // serialization below, so the trust value and the serialized salt carry the same
                // random.
                string random = EncryptAndDpcrypt.getSalt();
                salt.random = random;
                string conf = JsonConvert.SerializeObject(config1);

                StringBuilder deviceDetailsBuilder = new StringBuilder(100);
                deviceDetailsBuilder.Append(salt.txnAmount)
                    .Append("|")
                    .Append(salt.txnId)
                    .Append("|")
                    .Append(salt.payerAddr)
                    .Append("|")
                    .Append(salt.payeeAddr)
                    .Append("|")
                    .Append(FinUPIData.applicationid)
                    .Append("|")
                    .Append(FinUPIData.mobileNo)
                    .Append("|")
                    .Append(FinUPIData.deviceId)
                    ;
                // The stored token is Base64-decoded with NoPadding and turned into lowercase hex,
                // two characters per byte; for example, the bytes 0x0A and 0xFF become "0aff", so
                // 16 bytes give a 32-character string.
                var cowBytes = Android.Util.Base64.Decode(Plugin.SecureStorage.CrossSecureStorage.Current.GetValue("NPCIUPIToken"), Base64Flags.NoPadding);
                var hexStringBuilder = new StringBuilder(cowBytes.Length * 2);
                foreach (var cowByte in cowBytes)
                {
                    hexStringBuilder.Append($"{cowByte & 0xFF:x2}");
                }

                // The trust string is derived from the salt, including its new random, and the hex
                // token.
                string gettrust = EncryptAndDpcrypt.CreateTrust(salt, hexStringBuilder.ToString().Trim());

                // All six trust fields start out empty, and only the one named by the first
                // credential type receives the computed trust; credType entries after index 0 are
                // not examined.
                Trust trust = new Trust();
                trust.reqBalEnq = "";
                trust.mandate = "";
                trust.setMpin = "";
                trust.pay = "";
                trust.changeMpin = "";
                trust.collect = "";

                // resultJsonString is assigned only when credType[0] is one of the six names
                // checked below; any other value leaves it with whatever an earlier call stored.
                if (salt.credType[0] == "reqBalEnq")
                {

                    trust.reqBalEnq = gettrust.Trim();

                    JsonSerializerSettings settings = new JsonSerializerSettings()
                    {
                        DefaultValueHandling = DefaultValueHandling.Ignore
                    };
                    resultJsonString = JsonConvert.SerializeObject(trust, settings);
                }
                else if (salt.credType[0] == "pay")
                {
                    trust.pay = gettrust.Trim();
                    JsonSerializerSettings settings = new JsonSerializerSettings()
                    {
                        DefaultValueHandling = DefaultValueHandling.Ignore
                    };
                    resultJsonString = JsonConvert.SerializeObject(trust, settings);
                }
                else if (salt.credType[0] == "mandate")
                {
                    trust.mandate = gettrust.Trim();
                    JsonSerializerSettings settings = new JsonSerializerSettings()
                    {
                        DefaultValueHandling = DefaultValueHandling.Ignore
                    };
                    resultJsonString = JsonConvert.SerializeObject(trust, settings);
                }
                else if (salt.credType[0] == "setMpin")
                {
                    trust.setMpin = gettrust.Trim();
                    JsonSerializerSettings settings = new JsonSerializerSettings()
                    {
                        DefaultValueHandling = DefaultValueHandling.Ignore
                    };
                    resultJsonString = JsonConvert.SerializeObject(trust, settings);
                }
                else if (salt.credType[0] == "changeMpin")
                {
                    trust.changeMpin = gettrust.Trim();
                    JsonSerializerSettings settings = new JsonSerializerSettings()
                    {
                        DefaultValueHandling = DefaultValueHandling.Ignore
                    };
                    resultJsonString = JsonConvert.SerializeObject(trust, settings);
                }
                else if (salt.credType[0] == "collect")
                {
                    trust.collect = gettrust.Trim();
                    JsonSerializerSettings settings = new JsonSerializerSettings()
                    {
                        DefaultValueHandling = DefaultValueHandling.Ignore
                    };
                    resultJsonString = JsonConvert.SerializeObject(trust, settings);
                }
                string sal = JsonConvert.SerializeObject(salt);
                // Collects name/value JSON objects describing the transaction; its string form is
                // passed to GetCredential as a separate argument.
                JsonArray k1 = new JsonArray();
            
                try
                {
                    
                    // Send-money calls choose the field set by SENDMONEY_TYPE; each variant adds
                    // payee name, amount, note, refId, refUrl and payer account, plus the
                    // identifier that variant uses to address the payee.
                    if (FinUPIData.LibCallType == FinUPIData.SENDMONEY)
                    {
                        // Each value is trimmed, so a null field in the payment info or in
                        // FinUPIData throws here and ends up in the catch below, which returns an
                        // empty list.
                        switch (FinUPIData.SENDMONEY_TYPE)
                        {
                            case "SENDMONEY_WITH_VIRTUAL":
                                JsonObject p1 = new JsonObject();
                                p1.Add("name", "payeeName");
                                p1.Add("value", _payInfo.payeeName.Trim());
                                k1.Add(p1);

                                JsonObject p2 = new JsonObject();
                                p2.Add("name", "txnAmount");
                                p2.Add("value", _payInfo.amount.Trim());
                                k1.Add(p2);

                                JsonObject p3 = new JsonObject();
                                p3.Add("name", "payerAccount");
                                p3.Add("value", _payInfo.accNum.Trim());
                                k1.Add(p3);

                                JsonObject p4 = new JsonObject();
                                p4.Add("name", "note");
                                p4.Add("value", _payInfo.txnNote.Trim());
                                k1.Add(p4);

                                JsonObject p5 = new JsonObject();
                                p5.Add("name", "refId");
                                p5.Add("value", FinUPIData.transactionId.Trim());
                                k1.Add(p5);

                                JsonObject p6 = new JsonObject();
                                p6.Add("name", "refUrl");
                                p6.Add("value", FinUPIData.txnRefUrl.Trim());
                                k1.Add(p6);
                                break;

                            // The mobile variant adds the MMID and mobile number entries under the
                            // keys "MMIDNO" and "MbileNo" exactly as spelled here.
                            case "SENDMONEY_WITH_MOBILE":// SENDMONEY WITH MOBILE
                                JsonObject p1a = new JsonObject();
                                p1a.Add("name", "payeeName");
                                p1a.Add("value", _payInfo.payeeName.Trim());
                                k1.Add(p1a);

                                JsonObject p2a = new JsonObject();
                                p2a.Add("name", "txnAmount");
                                p2a.Add("value", _payInfo.amount.Trim());
                                k1.Add(p2a);

                                JsonObject p3a = new JsonObject();
                                p3a.Add("name", "note");
                                p3a.Add("value", _payInfo.txnNote.Trim());
                                k1.Add(p3a);

                                JsonObject p4a = new JsonObject();
                                p4a.Add("name", "MMIDNO");
                                p4a.Add("value", _payInfo.mmid.Trim());
                                k1.Add(p4a);

                                JsonObject p5a = new JsonObject();
                                p5a.Add("name", "MbileNo");
                                p5a.Add("value", _payInfo.mobileNo.Trim());
                                k1.Add(p5a);

                                JsonObject p6a = new JsonObject();
                                p6a.Add("name", "refId");
                                p6a.Add("value", FinUPIData.transactionId.Trim());
                                k1.Add(p6a);

                                JsonObject p7a = new JsonObject();
                                p7a.Add("name", "refUrl");
                                p7a.Add("value", FinUPIData.txnRefUrl.Trim());
                                k1.Add(p7a);

                                JsonObject p8a = new JsonObject();
                                p8a.Add("name", "payerAccount");
                                p8a.Add("value", _payInfo.accNum.Trim());
                                k1.Add(p8a);

                                break;

                            case "SENDMONEY_WITH_IFSC":// SENDMONEY WITH IFSC

                                JsonObject p1b = new JsonObject();
                                p1b.Add("name", "payeeName");
                                p1b.Add("value", _payInfo.payeeName.Trim());
                                k1.Add(p1b);

                                JsonObject p2b = new JsonObject();
                                p2b.Add("name", "txnAmount");
                                p2b.Add("value", _payInfo.amount.Trim());
                                k1.Add(p2b);

                                JsonObject p3b = new JsonObject();
                                p3b.Add("name", "note");
                                p3b.Add("value", _payInfo.txnNote.Trim());
                                k1.Add(p3b);

                                JsonObject p4b = new JsonObject();
                                p4b.Add("name", "IFSC");
                                p4b.Add("value", _payInfo.ifsc.Trim());    
                                k1.Add(p4b);

                                JsonObject p5b = new JsonObject();
                                p5b.Add("name", "refId");
                                p5b.Add("value", FinUPIData.transactionId.Trim());
                                k1.Add(p5b);

                                JsonObject p6b = new JsonObject();
                                p6b.Add("name", "refUrl");
                                p6b.Add("value", FinUPIData.txnRefUrl.Trim());
                                k1.Add(p6b);

                                JsonObject p7b = new JsonObject();
                                p7b.Add("name", "payerAccount");
                                p7b.Add("value", _payInfo.accNum.Trim());
                                k1.Add(p7b);

                                break;

                            case "SENDMONEY_WITH_ADHAR":// SENDMONEY WITH ADHAR
                                JsonObject p1c = new JsonObject();
                                p1c.Add("name", "payeeName");
                                p1c.Add("value", _payInfo.payeeName.Trim());
                                k1.Add(p1c);

                                JsonObject p2c = new JsonObject();
                                p2c.Add("name", "txnAmount");
                                p2c.Add("value", _payInfo.amount.Trim());
                                k1.Add(p2c);

                                JsonObject p3c = new JsonObject();
                                p3c.Add("name", "note");
                                p3c.Add("value", _payInfo.txnNote.Trim());
                                k1.Add(p3c);

                                JsonObject p4c = new JsonObject();
                                p4c.Add("name", "Adharno");
                                p4c.Add("value", _payInfo.adharno.Trim());
                                k1.Add(p4c);

                                JsonObject p5c = new JsonObject();
                                p5c.Add("name", "refId");
                                p5c.Add("value", FinUPIData.transactionId.Trim());
                                k1.Add(p5c);

                                JsonObject p6c = new JsonObject();
                                p6c.Add("name", "refUrl");
                                p6c.Add("value", FinUPIData.txnRefUrl.Trim());
                                k1.Add(p6c);

                                JsonObject p7c = new JsonObject();
                                p7c.Add("name", "payerAccount");
                                p7c.Add("value", _payInfo.accNum.Trim());
                                k1.Add(p7c);

                                break;

                            // Same as the Aadhaar variant, with an extra "IIN" entry taken from
                            // the payment info.
                            case "SENDMONEY_WITH_ADHAR_IIN":// SENDMONEY WITH ADHAR

                                JsonObject p1d = new JsonObject();
                                p1d.Add("name", "payeeName");
                                p1d.Add("value", _payInfo.payeeName.Trim());
                                k1.Add(p1d);

                                JsonObject p2d = new JsonObject();
                                p2d.Add("name", "txnAmount");
                                p2d.Add("value", _payInfo.amount.Trim());
                                k1.Add(p2d);

                                JsonObject p3d = new JsonObject();
                                p3d.Add("name", "note");
                                p3d.Add("value", _payInfo.txnNote.Trim());
                                k1.Add(p3d);

                                JsonObject p4d = new JsonObject();
                                p4d.Add("name", "Adharno");
                                p4d.Add("value", _payInfo.adharno.Trim());
                                k1.Add(p4d);

                                JsonObject p5d = new JsonObject();
                                p5d.Add("name", "IIN");
                                p5d.Add("value", _payInfo.iin.Trim());
                                k1.Add(p5d);

                                JsonObject p6d = new JsonObject();
                                p6d.Add("name", "refId");
                                p6d.Add("value", FinUPIData.transactionId.Trim());
                                k1.Add(p6d);

                                JsonObject p7d = new JsonObject();
                                p7d.Add("name", "refUrl");
                                p7d.Add("value", FinUPIData.txnRefUrl.Trim());
                                k1.Add(p7d);

                                JsonObject p8d = new JsonObject();
                                p8d.Add("name", "payerAccount");
                                p8d.Add("value", _payInfo.accNum.Trim());
                                k1.Add(p8d);

                                break;

                            // An unknown or unset SENDMONEY_TYPE falls back to the same six fields
                            // as the virtual-address case.
                            default:

                                JsonObject p1e = new JsonObject();
                                p1e.Add("name", "payeeName");
                                p1e.Add("value", _payInfo.payeeName.Trim());
                                k1.Add(p1e);

                                JsonObject p2e = new JsonObject();
                                p2e.Add("name", "txnAmount");
                                p2e.Add("value", _payInfo.amount.Trim());
                                k1.Add(p2e);

                                JsonObject p3e = new JsonObject();
                                p3e.Add("name", "payerAccount");
                                p3e.Add("value", _payInfo.accNum.Trim());
                                k1.Add(p3e);

                                JsonObject p4e = new JsonObject();
                                p4e.Add("name", "note");
                                p4e.Add("value", _payInfo.txnNote.Trim());
                                k1.Add(p4e);

                                JsonObject p5e = new JsonObject();
                                p5e.Add("name", "refId");
                                p5e.Add("value", FinUPIData.transactionId.Trim());
                                k1.Add(p5e);

                                JsonObject p6e = new JsonObject();
                                p6e.Add("name", "refUrl");
                                p6e.Add("value", FinUPIData.txnRefUrl.Trim());
                                k1.Add(p6e);
                                break;

                        }

                    }
                    else
                    {
                        // Non-payment calls start the list with the account number under the key
                        // "account" and not "payerAccount".
                        JsonObject p1 = new JsonObject();
                        p1.Add("name", "account");
                        p1.Add("value", _payInfo.accNum.Trim());
                        k1.Add(p1);

                        JsonObject p2 = new JsonObject();
                        p2.Add("name", "txnAmount");
                        p2.Add("value", _payInfo.amount.Trim());
                    }
                }
                 catch (Exception ex)
                 {
                    // The error dialog is not awaited; the task is resolved at once with an empty
                    // list so callers are not left waiting.
                    UserDialogs.Instance.ConfirmAsync("Error while loading the library. Please try again. 5", FinUPIData.BankName, "OK");
                    BalanceTaskCompletionSource.TrySetResult(new List<UpiCredDetails>());
                    return BalanceTaskCompletionSource.Task;
                }
                try
                {
                    CLRemoteResultReceiver upiCBResul = new CLRemoteResultReceiver(new FinHandler(new Handler()));
                    // The flag is raised before GetCredential is called, so it is already true
                    // even if the call throws.
                    FinUPIData.isALBERIXLibOpened = true;
                    // Results come back asynchronously through the CLRemoteResultReceiver, wrapped
                    // around a FinHandler on a Handler created on this thread. If ServiceConnected
                    // has not yet run, clservices is null and the catch below resolves the task
                    // with an empty list.
                    clservices.GetCredential("ALBERIX", FinUPIData.XmlPayload.Trim(), credAllowed.Trim(), conf.Trim(), sal.Trim(), k1.ToString(), resultJsonString.Trim(), "en_US", upiCBResul);
                }
                catch (Exception ex)
                {
                    UserDialogs.Instance.ConfirmAsync("Error while loading the library. Please try again. 6", FinUPIData.BankName, "OK");
                    BalanceTaskCompletionSource.TrySetResult(new List<UpiCredDetails>());
                }

            }
            else
            {
                BalanceTaskCompletionSource.TrySetResult(new List<UpiCredDetails>());
            }
            return BalanceTaskCompletionSource.Task;
        }
        #endregion

        #region UPI RELATED SERVICES
        /// <summary>
        /// Called by the service binding once it connects. Device identifiers are read first
        /// because GetChallenge below uses FinUPIData.deviceId; the handle is also copied to
        /// EncryptAndDpcrypt.getService, where upiRegisterApp picks it up.
        /// </summary>
        public async void ServiceConnected(CLServices services)
        {
            await checkpermissions();
            clservices = services;
            EncryptAndDpcrypt.getService = clservices;
            // Waits a fixed nine seconds after storing the handle and before asking for a
            // challenge.
            await Task.Delay(9000);
            var api = new DataServices(new RestClient());

            
            ///Put Challenge to Secured Storage
            try
            {
                // An initial challenge is fetched only when none is in secure storage, so it is
                // requested once per installation unless the stored value is cleared.
                if (string.IsNullOrEmpty(Plugin.SecureStorage.CrossSecureStorage.Current.GetValue("NPCIUPIChallenge")))
                {
                    string challen = clservices.GetChallenge("initial", FinUPIData.deviceId);
                    // An empty challenge is not saved, so the next connection tries again.
                    if (string.IsNullOrEmpty(challen))
                    {
                        await UserDialogs.Instance.ConfirmAsync("UPI Service for Challenge Disconnected:", FinUPIData.BankName, "OK");
                        return;
                    }
                    Plugin.SecureStorage.CrossSecureStorage.Current.SetValue("NPCIUPIChallenge", challen);
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
               
                await UserDialogs.Instance.ConfirmAsync("UPI Service Disconnected:  ", FinUPIData.BankName, "OK");
            }
        }
        /// <summary>
        /// Clearing the handle makes later openUPILibray calls fail into their catch and return
        /// empty lists until the service connects again.
        /// </summary>
        public async void ServiceDisconnected()
        {
            try
            {
                clservices = null;
            }
            catch (Exception ex) 
            {
                ex.ToString();
                await UserDialogs.Instance.ConfirmAsync("UPI Service Disconnected:  ", FinUPIData.BankName, "OK"); 
            }
        }

        /// <summary>
        /// Registers the app with the UPI service using an HMAC of the application id, mobile
        /// number, hex token, device id and a fresh salt. It completes synchronously: true only
        /// when the service accepts, false when no token is stored, when the service refuses, or
        /// when a step throws.
        /// </summary>
        public Task<bool> upiRegisterApp()
        {
            RegisterAppTaskCompletionSource = new TaskCompletionSource<bool>();
            try
            {
                if (!string.IsNullOrEmpty(Plugin.SecureStorage.CrossSecureStorage.Current.GetValue("NPCIUPIToken")))
                {
                    string random = EncryptAndDpcrypt.getSalt();
                    var cowBytes = Android.Util.Base64.Decode(Plugin.SecureStorage.CrossSecureStorage.Current.GetValue("NPCIUPIToken"), Base64Flags.NoPadding);
                    var hexStringBuilder = new StringBuilder(cowBytes.Length * 2);
                    foreach (var cowByte in cowBytes)
                    {
                        hexStringBuilder.Append($"{cowByte & 0xFF:x2}");
                    }
                    string hmac = EncryptAndDpcrypt.populateHMAC(FinUPIData.applicationid, FinUPIData.mobileNo, hexStringBuilder.ToString().Trim(), FinUPIData.deviceId, random);
                    // Uses the handle saved by ServiceConnected, so registration needs the service
                    // to have connected first.
                    clservices = EncryptAndDpcrypt.getService;
                    bool status = clservices.RegisterApp(FinUPIData.applicationid, FinUPIData.mobileNo, FinUPIData.deviceId, hmac, random);
                    if (status)
                    {
                        // Success is kept both in memory and in secure storage under
                        // "IsAppRegisterSetting", which is what lets openUPILibray proceed.
                        FinUPIData.IsAppRegister = true;
                        Plugin.SecureStorage.CrossSecureStorage.Current.SetValue("IsAppRegisterSetting", "true");
                    }
                    RegisterAppTaskCompletionSource.SetResult(status);
                }
                else
                {
                    RegisterAppTaskCompletionSource.SetResult(false);
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
                UserDialogs.Instance.ConfirmAsync("Error while registering the app. Please try again. 7", FinUPIData.BankName, "OK");
                // TrySetResult is used because the source may already hold a result if the
                // exception came after SetResult.
                RegisterAppTaskCompletionSource.TrySetResult(false);
            }
            return RegisterAppTaskCompletionSource.Task;
        }

        

        #endregion

        #region Other RELATED API 
        /// <summary>
        /// Returns the VersionName of this app's own package as reported by PackageManager.
        /// </summary>
        public string GetAppVersion()
        {
            Context context = Forms.Context;
            string version = context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;

            return version;
        }

        /// <summary>
        /// Returns the given text as the "response" extra with Result.Ok and finishes the activity,
        /// so the caller that started it for a result receives that text.
        /// </summary>
        public void ClearIntent(string IntentResponse)
        {
            try
            {
                Intent resultIntent = new Intent();
                StringBuilder txngpay_Response = new StringBuilder();

                resultIntent.PutExtra("response", IntentResponse);
                ((Activity)Forms.Context).SetResult(Result.Ok, resultIntent);
                ((Activity)Forms.Context).Finish();
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.ConfirmAsync("Error while closing the app. Please try manually exiting the app.", FinUPIData.BankName, "OK");
            }

        }
        // SMS related start
        public void SendSMSIntent(string SMSKey, string SMSContent)
        {
            // Opens the SMS composer addressed to SMSKey with SMSContent already filled in; the
            // user sends the message from that app, and nothing is sent from here.
            var uri = Android.Net.Uri.Parse("smsto:" + SMSKey);
            var intent = new Intent(Intent.ActionSendto, uri);
            intent.PutExtra("sms_body", SMSContent);
            ((Context)((Activity)Forms.Context)).StartActivity(intent);
        }


        /// <summary>
        /// Ensures the Phone permission and fills FinUPIData with the device id and, below API
        /// level 29, SIM and IMEI values. If the permission is already granted it reads the values
        /// and returns. Otherwise it waits one second and asks once; a refusal closes the app.
        /// </summary>
        public async Task checkpermissions()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                var managephone2 = 0;
                var storagePermissionStatus = PermissionStatus.Unknown;

                dl = new DependecyUtils();
                tl = new TelePhonyUtils();

                try
                {
                    var status = await Xamarin.Essentials.Permissions.CheckStatusAsync<Xamarin.Essentials.Permissions.Phone>();
                    storagePermissionStatus = status;




                    if (storagePermissionStatus == PermissionStatus.Granted)
                    {
                        try
                        {
                            FinUPIData.flagchecktokill = "false";
                            // From API level 29 only the device id is read, and SIM and IMEI
                            // values are not requested.
                            if (Convert.ToInt32(Android.OS.Build.VERSION.SdkInt) >= 29)
                            {
                                FinUPIData.deviceId = dl.Get_DeviceID();
                                FinUPIData.appOs = FinUPIData.Forandroid_appOs;
                                return;
                            }
                            else
                            {
                                FinUPIData.deviceId = dl.Get_DeviceID();
                                FinUPIData.appOs = FinUPIData.Forandroid_appOs;
                                FinUPIData.imei0 = tl.Get_SIM1();
                                FinUPIData.imei1 = tl.Get_SIM2();
                                FinUPIData.imei = dl.imei_get();
                                return;
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.ToString();
                            if (Convert.ToInt32(Android.OS.Build.VERSION.SdkInt) >= 29)
                            {
                                FinUPIData.deviceId = dl.Get_DeviceID();
                                FinUPIData.appOs = FinUPIData.Forandroid_appOs;
                                return;
                            }
                            else
                            {
                                FinUPIData.imei0 = dl.imei_get();
                                FinUPIData.imei = FinUPIData.imei0;
                                FinUPIData.imei1 = dl.imei_get();
                                return;
                            }
                        }

                    }

                    await Task.Delay(1000);

                    // Completes only when OnRequestPermissionsResult forwards the result to
                    // Platform.
                    var statuss = await Xamarin.Essentials.Permissions.RequestAsync<Xamarin.Essentials.Permissions.Phone>();
                    storagePermissionStatus = statuss;
                   
                    if (storagePermissionStatus != PermissionStatus.Granted)
                    {


                        try
                        {
                            CloseApplication ca = new CloseApplication();
                            ca.closeApplication();
                            dl.CloseApp();
                            return;
                        }
                        catch (Exception ex)
                        {
                            return;
                        }
                    }
                    // This path mirrors the already-granted case, but on API level 29 and above it
                    // sets only the device id and not appOs.
                    if (storagePermissionStatus == PermissionStatus.Granted)
                    {
                        try
                        {
                            FinUPIData.flagchecktokill = "false";
                            dl = new DependecyUtils();
                            tl = new TelePhonyUtils();
                            if (Convert.ToInt32(Android.OS.Build.VERSION.SdkInt) >= 29)
                            {
                                FinUPIData.deviceId = dl.Get_DeviceID();
                                return;
                            }
                            else
                            {
                                FinUPIData.deviceId = dl.Get_DeviceID();
                                FinUPIData.appOs = FinUPIData.Forandroid_appOs;
                                FinUPIData.imei0 = tl.Get_SIM1();
                                FinUPIData.imei1 = tl.Get_SIM2();
                                FinUPIData.imei = dl.imei_get();
                                return;
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.ToString();
                            if (Convert.ToInt32(Android.OS.Build.VERSION.SdkInt) >= 29)
                            {
                                FinUPIData.deviceId = dl.Get_DeviceID();
                                return;
                            }
                            else
                            {
                                FinUPIData.imei0 = dl.imei_get();
                                FinUPIData.imei = FinUPIData.imei0;
                                FinUPIData.imei1 = dl.imei_get();
                                return;
                            }
                        }

                    }
                }
                catch (Exception ex) 
                {
                    ex.ToString();
                }
            }
        }
      

        /// <summary>
        /// Returns true when one of the first five rows of the sent-SMS provider has an address
        /// containing number and a body equal to content, both compared without regard to case. For
        /// example, number "5550100" matches the address "+15550100". A null cursor or no match
        /// gives false.
        /// </summary>
        public bool SentItemVerification(string number, string content)
        {
            bool phoneFound = false;

            Android.Net.Uri uri = Android.Net.Uri.Parse("content://sms/sent");
            Android.Database.ICursor sentMessageCursor = Android.App.Application.Context.ContentResolver.Query(uri, new String[] { "_id", "address", "date", "body" }, null, null, null);
            if (sentMessageCursor != null)
            {
                // At most five rows are checked, taken in the order the provider returns them,
                // since the query passes no sort order.
                var count = Math.Min(sentMessageCursor.Count, 5);

                if (sentMessageCursor.MoveToFirst())
                {
                    for (int i = 0; i < count; i++)
                    {
                        var address = sentMessageCursor.GetString(sentMessageCursor.GetColumnIndexOrThrow("address"));

                        var body = sentMessageCursor.GetString(sentMessageCursor.GetColumnIndexOrThrow("body"));
                        string straddress = "";

                        straddress = number;
                        // Address matching is a substring test, so a number stored with a country
                        // prefix still matches, while the body must match the whole text.
                        if (address.Contains(number, StringComparison.OrdinalIgnoreCase) &&
                            body.Equals(content, StringComparison.OrdinalIgnoreCase))
                        {
                            phoneFound = true;
                            sentMessageCursor.Close();
                            break;
                        }

                        sentMessageCursor.MoveToNext();
                    }
                }
                sentMessageCursor.Close();
            }
            else
            {
                phoneFound = false;
            }
            return phoneFound;
        }

        #endregion

    }
}
