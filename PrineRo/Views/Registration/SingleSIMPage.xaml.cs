/*
 * Runs the single-SIM device-binding step of registration. A button press checks that the phone is
 * on cellular data and reads SIM information. It then gets a GUID from the backend for the device
 * identifiers, sends an SMS carrying those identifiers and the GUID, and asks the backend for the
 * mobile number linked to that GUID. Once the user confirms the number, it is saved to secure
 * storage, a token is requested, and the page navigates to a forgot-PIN, already-registered or
 * set-password screen. OnAppearing must fill GuidData and the SMS identifier fields before either
 * button is used.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Diagnostics;
using PrineRo.ViewModel;
using Acr.UserDialogs;
using Newtonsoft.Json;
using PrineRo.ObvaTro;
using PrineRo.Model;
using Plugin.Connectivity;
using PrineRo.Model.RequestModel;
using Plugin.Connectivity.Abstractions;
using PrineRo.DataService;
using Plugin.SecureStorage;
using System.Linq;
using PrineRo.Interface;

namespace PrineRo.Views.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SingleSIMPage : ContentPage
    {
        /// <summary>
        /// Local database handle; after a successful SMS send, its DeviceInfo table is cleared and
        /// refilled with the SIM record for that attempt.
        /// </summary>
        PrineRo.ViewModel.SQLiteAsyncConnection DbConn;
        /// <summary>
        /// Backend client used for the GUID, mobile-number, token, registered-account and
        /// user-validation requests.
        /// </summary>
        DataServices service;
        /// <summary>
        /// View model bound to the page; GetSimInfo refreshes the static SimList and
        /// SimOneDisplayName that both button handlers read.
        /// </summary>
        SimMngtViewModel _simViewModel;
        bool Dual;
        string SimMode;
        /// <summary>
        /// Identifier sent both in the GUID request and in the SMS body; it is set only in
        /// OnAppearing, according to the Android API level.
        /// </summary>
        string SmsImei;
        /// <summary>
        /// Device identifier placed first in the SMS body, before the IMEI field and the GUID; it
        /// is set only in OnAppearing.
        /// </summary>
        string SmsDeviceId;
        string SmsImeiTwo;

        /// <summary>
        /// GUID for the current binding attempt. GetGuid assigns it only on a "000" response, the
        /// buttons proceed only when it is non-empty, and OnAppearing clears it so a value from an
        /// earlier visit cannot pass that check.
        /// </summary>
        public string GuidData = "";


        /// <summary>
        /// Binds the SIM view model, creates the backend service and database handle, and wires the
        /// two verify buttons to their handlers.
        /// </summary>
        public SingleSIMPage()
        {
            InitializeComponent();
            _simViewModel = new SimMngtViewModel();
            BindingContext = _simViewModel;
            var resClient = new RestClient();
            service = new DataServices(resClient);
            DbConn = new PrineRo.ViewModel.SQLiteAsyncConnection("");
            GuidData = "";
            verifybutton.Clicked += Verifybutton_Clicked;
            verifybutton2.Clicked += Verifybutton2_Clicked;
        }

        /// <summary>
        /// Requests a GUID for the given identifiers and stores it in GuidData only when
        /// ResponseCode is "000"; any other code shows ResponseMessage. Callers detect failure by
        /// GuidData staying empty, because nothing here clears it.
        /// </summary>
        public async Task GetGuid(string imei, string deviceid)
        {
            var wifi = ConnectionType.WiFi;
            var Internet = ConnectionType.Cellular;
            var connectionTypes = CrossConnectivity.Current.ConnectionTypes;
            var connectivity = CrossConnectivity.Current;


            // WiFi is tested before cellular, so a device reporting both gets the
            // change-connection prompt and no request is made. The answer to that prompt is
            // ignored. When there is no connection at all, neither branch runs and the method
            // returns silently.
            if (connectivity.IsConnected && connectionTypes.Contains(wifi))
            {
                await UserDialogs.Instance.ConfirmAsync("Please change connection Type to Cellular", "You are connected to Wifi Network.", "OK", FinUPIData.msgCancel);
            }
            else if (connectivity.IsConnected && connectionTypes.Contains(Internet))
            {
                try
                {
                    UserDialogs.Instance.ShowLoading("Please Wait...");
                    var response = await service.GetGuidDetails(imei, deviceid);
                    // The loading indicator is hidden before deserializing, so a malformed
                    // response reaches the catch block with the indicator already cleared. The
                    // catch also hides it, covering failures in the request itself.
                    UserDialogs.Instance.HideLoading();
                    var _upiresponseChallenge = JsonConvert.DeserializeObject<UpiMainResponse>(response);

                    if (_upiresponseChallenge.ResponseCode.Equals("000"))
                    {
                        GuidData = _upiresponseChallenge.Response;
                    }
                    else
                    {
                        await DisplayAlert(FinUPIData.BankName, _upiresponseChallenge.ResponseMessage, FinUPIData.msgOK);
                    }
                }
                catch (Exception Ex)
                {
                    Ex.ToString();
                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert(FinUPIData.BankName, "Problem while device registration. Please try again.", FinUPIData.msgOK);
                }
            }
            return;
        }

        /// <summary>
        /// Asks the backend which mobile number is tied to the GUID, lets the user confirm it, and
        /// on confirmation finishes binding. It stores the number, exchanges the stored challenge
        /// for a token, and navigates on. Each failure path shows an alert, and the outer catch and
        /// the err path re-enable verifybutton.
        /// </summary>
        public async Task GetMobileNumber(string GuidData)
        {
            var wifi = ConnectionType.WiFi;
            var Internet = ConnectionType.Cellular;
            var connectionTypes = CrossConnectivity.Current.ConnectionTypes;
            var connectivity = CrossConnectivity.Current;
            if (connectivity.IsConnected && connectionTypes.Contains(wifi))
            {
                await UserDialogs.Instance.ConfirmAsync("Please change connection Type to Cellular", "You are connected to Wifi Network.", "OK", FinUPIData.msgCancel);
            }
            else if (connectivity.IsConnected && connectionTypes.Contains(Internet))
            {
                try
                {
                    // Waits 15 seconds after the SMS was sent before querying the number for this
                    // GUID, with no loading indicator during the wait.
                    await Task.Delay(15000);
                    UserDialogs.Instance.ShowLoading("Validating MobileNo....");
                    var response = string.Empty;
                    var bindingstatus = "false";
                    int trycount = 0;
                    trycount++;
                    response = await service.GetMobileNumber(GuidData);
                    if (response.Contains("000") || response.Contains("Success") || trycount == 3)
                    {
                        bindingstatus = "true";
                    }
                    UserDialogs.Instance.HideLoading();
                    // Only a "000" ResponseCode leads to the confirmation prompt; any other code
                    // shows the numbered "3" error alert.
                    var _upiresponse = JsonConvert.DeserializeObject<UpiMainResponse>(response);
                    if (_upiresponse.ResponseCode.Equals("000"))
                    {
                        // DisplayAlert with two buttons returns true for the OK button, so only an
                        // explicit OK continues the binding; Cancel shows the cancelled-binding
                        // message.
                        if (await DisplayAlert(FinUPIData.BankName, "Your Mobile No is " + _upiresponse.Response, FinUPIData.msgOK, FinUPIData.msgCancel))
                        {

                            GuidData = "";

                            FinUPIData.mobileNo = _upiresponse.Response;
                            int err = 0;
                            // An empty Response field under a "000" code still ends the flow here
                            // with a binding-failure message, before anything is written to secure
                            // storage.
                            if (string.IsNullOrEmpty(FinUPIData.mobileNo))
                            {
                                await UserDialogs.Instance.ConfirmAsync("Device binding failure since the mobile number was unable", FinUPIData.BankName, "OK");
                            }
                            else
                            {
                                try
                                {
                                    // The number is written before the token exchange, so it stays
                                    // stored even if the later steps fail.
                                    CrossSecureStorage.Current.SetValue("MobileNoSetting", _upiresponse.Response);

                                    // Binding needs a challenge value already present in secure
                                    // storage under this key; without it the user is told the
                                    // service is disconnected and no token is requested.
                                    if (string.IsNullOrEmpty(CrossSecureStorage.Current.GetValue("NPCIUPIChallenge", null)))
                                    {
                                        await UserDialogs.Instance.ConfirmAsync("UPI Service for Challenge Disconnected:  ", FinUPIData.BankName, "OK");
                                    }
                                    else if (connectivity.IsConnected && connectionTypes.Contains(wifi))
                                    {
                                        await UserDialogs.Instance.ConfirmAsync(" Please change connection Type to Cellular ", "You are connected to Wifi Network.", "OK", FinUPIData.msgCancel);
                                    }
                                    else if (connectivity.IsConnected && connectionTypes.Contains(Internet))
                                    {
                                        UserDialogs.Instance.ShowLoading("Device Binding in Progress ....");
                                        // Token request built from the confirmed number, the
                                        // stored challenge, the application id and the device id.
                                        var resGetToken = await service.GetUpiListKeys("GetToken", FinUPIData.mobileNo, CrossSecureStorage.Current.GetValue("NPCIUPIChallenge", null), FinUPIData.applicationid, FinUPIData.deviceId);
                                        var _upiresponseChallenge = JsonConvert.DeserializeObject<UpiMainResponse>(resGetToken);
                                        UserDialogs.Instance.HideLoading();
                                        // On "000" the returned token is saved under NPCIUPIToken
                                        // before any navigation, so the next screens can read it.
                                        if (_upiresponseChallenge.ResponseCode.Equals("000"))
                                        {
                                            CrossSecureStorage.Current.SetValue("NPCIUPIToken", _upiresponseChallenge.Response);
                                            // The forgot-PIN path checks registered accounts. A
                                            // "Failure" ResponseMessage sets virtualidForget to
                                            // "1" and opens VirtualIDForgot; any other message
                                            // opens ForgotPINWithAcc.
                                            if (FinUPIData.IsForgotPIN)
                                            {
                                                var virtualresponse = await service.GetRegisteredAccount();
                                                var regacc = JsonConvert.DeserializeObject<UpiGetRegisteredAccountsResponse>(virtualresponse);
                                                if (regacc.ResponseMessage == "Failure")
                                                {
                                                    UserDialogs.Instance.HideLoading();
                                                    FinUPIData.virtualidForget = "1";
                                                    await Navigation.PushAsync(new VirtualIDForgot());
                                                }
                                                else
                                                {
                                                    UserDialogs.Instance.HideLoading();
                                                    await Navigation.PushAsync(new ForgotPINWithAcc());
                                                }
                                            }
                                            else
                                            {
                                                // The normal path validates the user. A "000" code
                                                // means the user already exists and opens
                                                // AlreadyRegistered; otherwise SetPassword opens.
                                                // Both pushes skip the animation.
                                                var ValidateUser = await service.ValidateUser();
                                                var upiValidate = JsonConvert.DeserializeObject<UpiMainResponse>(ValidateUser);
                                                UserDialogs.Instance.HideLoading();
                                                if (upiValidate.ResponseCode.Equals("000"))
                                                {
                                                    await Navigation.PushAsync(new AlreadyRegistered(), false);
                                                }
                                                else
                                                {
                                                    await Navigation.PushAsync(new SetPassword(), false);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // The token failure alert shows the Response field of
                                            // the reply, not its ResponseMessage.
                                            await DisplayAlert(FinUPIData.BankName, _upiresponseChallenge.Response, FinUPIData.msgOK);
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                    // Exceptions from the storage, token and navigation steps only
                                    // set err, and the alert below reports them after the try
                                    // block.
                                    err = 1;
                                }

                                // Reports a failure caught above: it hides any leftover loading
                                // indicator, re-enables verifybutton and shows the numbered "1"
                                // message.
                                if (err == 1)
                                {
                                    UserDialogs.Instance.HideLoading();
                                    verifybutton.IsEnabled = true;
                                    await DisplayAlert(FinUPIData.BankName, "Problem while device registration. Please try again. 1", FinUPIData.msgOK);
                                }

                            }
                        }
                        else
                        {
                            GuidData = "";
                            await DisplayAlert(FinUPIData.BankName, "Dear Customer you have cancel Device Binding Process,Kindly Do Device Binding Again", FinUPIData.msgOK);

                        }
                    }
                    else
                    {
                        await DisplayAlert(FinUPIData.BankName, "Problem while device registration. Please try again. 3", FinUPIData.msgOK);

                    }
                }
                catch (Exception)
                {
                    UserDialogs.Instance.HideLoading();
                    verifybutton.IsEnabled = true;
                    await DisplayAlert(FinUPIData.BankName, "Problem while device registration. Please try again. 2", FinUPIData.msgOK);

                }

            }
            else
            {
                // Shown when the device reports neither WiFi nor cellular after the 15-second
                // wait.
                UserDialogs.Instance.Toast("Internal Server Error..");
            }
        }
        /// <summary>
        /// Single-SIM verify flow. It marks the session as not dual, refreshes SIM info, obtains a
        /// GUID from the raw identifiers, and after the user agrees sends the verification SMS. It
        /// then records identifiers in secure storage and starts the mobile-number lookup.
        /// </summary>
        async void Verifybutton_Clicked(object sender, EventArgs e)
        {

            try
            {
                FinUPIData.IsDual = false;
                var wifi = ConnectionType.WiFi;
                var Internet = ConnectionType.Cellular;
                var connectionTypes = CrossConnectivity.Current.ConnectionTypes;
                var connectivity = CrossConnectivity.Current;
                if (connectivity.IsConnected && connectionTypes.Contains(wifi))
                {
                    await UserDialogs.Instance.ConfirmAsync("Please change connection Type to Cellular", "You are connected to Wifi Network.", "OK", FinUPIData.msgCancel);

                }
                else if (connectivity.IsConnected && connectionTypes.Contains(Internet))
                {
                    await _simViewModel.GetSimInfo();
                    var singlesimname = _simViewModel.SimOneDisplayName;
                    // SimList is refreshed by the GetSimInfo call just above, so an empty list
                    // means no SIM was read on this press.
                    if (SimMngtViewModel.SimList.Count == 0)
                    {
                        UserDialogs.Instance.Toast("Sim not found. Please Insert a SIM");

                    }
                    else
                    {
                        await GetGuid(SmsImei, SmsDeviceId);
                        if (!string.IsNullOrEmpty(GuidData))
                        {
                            if (await UserDialogs.Instance.ConfirmAsync("We need to send an SMS from your phone to verify your Mobile Number.", FinUPIData.BankName, "Send SMS", FinUPIData.msgCancel))
                            {
                                try
                                {
                                    UserDialogs.Instance.ShowLoading("Please Wait ...");
                                    // SIM record for the display name read above; its slodid goes
                                    // to secure storage and the whole record to the DeviceInfo
                                    // table once the SMS is sent.
                                    var Objectinfo = _simViewModel.GetIccid(singlesimname);

                                    // The SMS body is SMSKEY followed by device id, IMEI and GUID
                                    // joined with hyphens. For example, with device id "D", IMEI
                                    // "I" and GUID "G" the text is SMSKEY + "D-I-G".
                                    if (await DependencyService.Get<Interface.ITelePhoney>().SendSMS("0", FinUPIData.MSG_RECEIPENT, FinUPIData.SMSKEY + this.SmsDeviceId + "-" + SmsImei + "-" + GuidData))
                                    {
                                        // Each setting is either overwritten or deleted, so a
                                        // value from an earlier registration cannot remain once an
                                        // empty value is seen.
                                        if (!string.IsNullOrEmpty(FinUPIData.imei))
                                        {
                                            CrossSecureStorage.Current.SetValue("IMEIsetting", FinUPIData.imei);
                                        }
                                        else
                                        {
                                            CrossSecureStorage.Current.DeleteKey("IMEIsetting");
                                        }
                                        if (!string.IsNullOrEmpty(Objectinfo.slodid.ToString()))
                                        {
                                            CrossSecureStorage.Current.SetValue("SendSMSSettings", Objectinfo.slodid.ToString());
                                        }
                                        else
                                        {
                                            CrossSecureStorage.Current.DeleteKey("SendSMSSettings");
                                        }
                                        // This call is not awaited: the DeviceInfo table is
                                        // cleared and refilled while GetMobileNumber is still in
                                        // its 15-second delay. Its errors are handled inside
                                        // GetMobileNumber, not by the catch below.
                                        GetMobileNumber(GuidData);
                                        // Earlier DeviceInfo rows are removed before this
                                        // attempt's SIM record is saved.
                                        await DbConn.DeleteAllAsync<DeviceInfo>();
                                        await DbConn.SaveItemAsync(Objectinfo);
                                    }
                                    else
                                    {

                                        UserDialogs.Instance.HideLoading();
                                        await UserDialogs.Instance.AlertAsync("Problem occured while sending SMS to the server. Please try again.", FinUPIData.BankName, "OK");
                                    }

                                }
                                catch (Exception)
                                {
                                    UserDialogs.Instance.HideLoading();
                                    UserDialogs.Instance.Toast("Problem occured while sending SMS to the server. Please try again.");
                                }
                            }
                        }
                        else
                        {

                            // Reached when GetGuid stored nothing, including after the WiFi prompt
                            // or a non-"000" reply, since GetGuid already showed its own message
                            // in those cases.
                            await UserDialogs.Instance.AlertAsync("GUID Blank", FinUPIData.BankName, FinUPIData.msgOK);
                        }
                    }
                }
                else
                {
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                }

            }
            catch (Exception)
            {
                UserDialogs.Instance.Toast("Problem occured while device registration. Please try again. 3");
            }
        }

        /// <summary>
        /// Second verify button. On API levels above 21 it only flags dual mode and opens
        /// DualSIMPage. On older devices it repeats the single-SIM flow with both identifiers
        /// encrypted through IUpiCrypto first.
        /// </summary>
        async void Verifybutton2_Clicked(object sender, EventArgs e)
        {
            if (Convert.ToInt32(Android.OS.Build.VERSION.Sdk) > 21)
            {

                FinUPIData.IsDual = true;
                await Navigation.PushAsync(new DualSIMPage(), false);
            }
            else
            {

                var wifi = ConnectionType.WiFi;
                var Internet = ConnectionType.Cellular;
                var connectionTypes = CrossConnectivity.Current.ConnectionTypes;
                var connectivity = CrossConnectivity.Current;
                // There is no branch for a missing connection here, so pressing the button offline
                // on an older device does nothing.
                if (connectivity.IsConnected && connectionTypes.Contains(wifi))
                {
                    await UserDialogs.Instance.ConfirmAsync(" Please change connection Type to Cellular ", "You are connected to Wifi Network.", "OK", FinUPIData.msgCancel);

                }
                else if (connectivity.IsConnected && connectionTypes.Contains(Internet))
                {
                    await _simViewModel.GetSimInfo();
                    var singlesimname = _simViewModel.SimOneDisplayName;
                    if (SimMngtViewModel.SimList.Count == 0)
                    {
                        UserDialogs.Instance.Toast("Sim not found. Please Insert a SIM");

                    }
                    else
                    {
                        // The encrypted values are used both for the GUID request and in the SMS
                        // body, so the backend receives the same encrypted form through both
                        // channels.
                        var EncryptedIMEI = DependencyService.Get<Interface.IUpiCrypto>(DependencyFetchTarget.GlobalInstance).Encrypt(SmsImei, "YOUR_ENCRYPTION_KEY");
                        var EncryptedDeviceID = DependencyService.Get<Interface.IUpiCrypto>(DependencyFetchTarget.GlobalInstance).Encrypt(SmsDeviceId, "YOUR_ENCRYPTION_KEY");
                        await GetGuid(EncryptedIMEI, EncryptedDeviceID);
                        if (!string.IsNullOrEmpty(GuidData))
                        {
                            if (await UserDialogs.Instance.ConfirmAsync("We need to send an SMS from your phone to verify your Mobile Number.", FinUPIData.BankName, "Send SMS", FinUPIData.msgCancel))
                            {

                                try
                                {

                                    UserDialogs.Instance.ShowLoading("Please Wait ...");
                                    var Objectinfo = _simViewModel.GetIccid(singlesimname);

                                    if (await DependencyService.Get<Interface.ITelePhoney>().SendSMS("0", FinUPIData.MSG_RECEIPENT, FinUPIData.SMSKEY + EncryptedDeviceID + "-" + EncryptedIMEI + "-" + GuidData))
                                    {
                                        if (!string.IsNullOrEmpty(FinUPIData.imei))
                                        {
                                            CrossSecureStorage.Current.SetValue("IMEIsetting", FinUPIData.imei);
                                        }
                                        else
                                        {
                                            CrossSecureStorage.Current.DeleteKey("IMEIsetting");
                                        }
                                        if (!string.IsNullOrEmpty(Objectinfo.slodid.ToString()))
                                        {
                                            CrossSecureStorage.Current.SetValue("SendSMSSettings", Objectinfo.slodid.ToString());
                                        }
                                        else
                                        {
                                            CrossSecureStorage.Current.DeleteKey("SendSMSSettings");
                                        }
                                        // As in the single-SIM handler, this runs without being
                                        // awaited, and the database update below proceeds during
                                        // its delay.
                                        GetMobileNumber(GuidData);
                                        await DbConn.DeleteAllAsync<DeviceInfo>();
                                        await DbConn.SaveItemAsync(Objectinfo);
                                    }
                                    else
                                    {
                                        UserDialogs.Instance.HideLoading();
                                        await UserDialogs.Instance.AlertAsync("Problem occured while sending SMS to the server. Please try again.", FinUPIData.BankName, "OK");
                                    }
                                }
                                catch (Exception)
                                {
                                    UserDialogs.Instance.HideLoading();
                                    UserDialogs.Instance.Toast("Problem occured while sending SMS to the server. Please try again.");

                                }

                            }
                            else
                            {
                                // Unlike the first button, declining the SMS prompt here shows a
                                // try-again alert.
                                await UserDialogs.Instance.AlertAsync(FINUPIMSG.TRYAGAIN, FinUPIData.BankName, FinUPIData.msgOK);
                            }
                        }
                        else
                        {
                            await UserDialogs.Instance.AlertAsync("GUID Blank", FinUPIData.BankName, FinUPIData.msgOK);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Prepares the page each time it is shown. It clears the GUID, reloads SIM info, and shows
        /// the dual-SIM button only when the view model's IsDual is true. It also picks the
        /// identifiers used by both buttons.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            GuidData = "";
            await _simViewModel.GetSimInfo();
            // The return value of CheckDual is stored in Dual, but button visibility below follows
            // the view model's IsDual property.
            Dual = _simViewModel.CheckDual();


            if (!_simViewModel.IsDual)
            {
                verifybutton2.IsVisible = false;
            }
            else
            {
                verifybutton2.IsVisible = true;
            }
            // From API level 29, all three identifiers take the device id. Below that, SmsImei
            // takes defaultSimId and SmsImeiTwo takes imei1. For example, on API 30 the SMS body
            // becomes SMSKEY + deviceId + "-" + deviceId + "-" + GUID.
            if (Convert.ToInt32(Android.OS.Build.VERSION.SdkInt) >= 29)
            {
                this.SmsImei = FinUPIData.deviceId;
                this.SmsImeiTwo = FinUPIData.deviceId;
                this.SmsDeviceId = FinUPIData.deviceId;
            }
            else
            {
                this.SmsImei = FinUPIData.defaultSimId;
                this.SmsImeiTwo = FinUPIData.imei1;
                this.SmsDeviceId = FinUPIData.deviceId;
            }
        }
    }
}
