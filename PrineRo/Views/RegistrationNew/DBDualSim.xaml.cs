/*
 * Drives SMS-based device binding on a dual-SIM phone: each of two confirm buttons picks a SIM
 * slot, fills the identifiers used in the SMS and calls GetGuid. GetGuid asks the server for a
 * GUID and a recipient number, sends an SMS built from a key, the device id, the IMEI and that
 * GUID through the chosen subscription, and on success stores the identifiers, starts
 * GetMobileNumber and saves the SIM's DeviceInfo. GetMobileNumber asks the second service which
 * mobile number the GUID belongs to, has the user confirm it, fetches a token and pushes the next
 * registration page. The fields SimMode, SmsImei, SmsDeviceId, confirmButton and GuidData carry
 * state from the click handlers into these methods, so a handler must set them before GetGuid
 * runs. Each entry point first rejects airplane mode, and also rejects Wi-Fi when
 * checkWifiConnection is set; it goes on only over cellular data.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Plugin.SecureStorage;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using System.Linq;
using Android.Telecom;
using Android.OS;
using PrineRo.Interface;
using PrineRo.DataService;
using PrineRo.ViewModel;
using PrineRo.Model;
using PrineRo.Model.RequestModel;
using PrineRo.ObvaTro;
using PrineRo.Views.Registration;

namespace PrineRo.Views.RegistrationNew
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DBDualSim : ContentPage
    {
        bool FirstSim = false;
        bool SecondSim = false;

        /// <summary>
        /// Text of the tapped confirm button; GetIccid receives it to pick the SIM, and the value
        /// "No Sim" stops the send.
        /// </summary>
        private string SimMode;
        /// <summary>
        /// IMEI value placed in the SMS body and saved as IMEIsetting; the click handlers choose it
        /// per slot and API level.
        /// </summary>
        string SmsImei;
        /// <summary>
        /// Device id placed first in the SMS body, right after the key.
        /// </summary>
        string SmsDeviceId;
        /// <summary>
        /// GUID returned by GetGuidDetails; it is the last part of the SMS body and the value
        /// GetMobileNumber queries with. It is cleared on construction and each time the page
        /// appears.
        /// </summary>
        public string GuidData = "";
        /// <summary>
        /// Used for the GUID, token, registered-account and user-validation calls; dbservice is
        /// used only for the mobile-number lookup.
        /// </summary>
        private DataServices service;
        private DBDataService dbservice;
        /// <summary>
        /// Supplies SIM information and, through GetIccid, the DeviceInfo of the selected SIM.
        /// </summary>
        private SimMngtViewModel _simViewModel;
        /// <summary>
        /// Local table of DeviceInfo rows; it is emptied before each send and holds the selected
        /// SIM's record after a successful one.
        /// </summary>
        private SQLiteAsyncConnection DbConn;
        /// <summary>
        /// Counts sends through slot one; only the first records the SIM's ICCID in
        /// FinUPIData.ICCIDOne, and later sends leave it unchanged. countSim2 does the same for
        /// slot two and ICCIDTwo.
        /// </summary>
        public int countSim1 = 0;
        public int countSim2 = 0;
        /// <summary>
        /// Either "ConformButtonOne" or "ConformButtonTwo", set by a click handler just before
        /// GetGuid; with any other value GetGuid fetches the GUID but sends no SMS.
        /// </summary>
        public string confirmButton;
        /// <summary>
        /// DeviceInfo of the SIM used for the last send; its subscriptionid selects the SIM for
        /// SendSMS, its slodid is stored, and the record is saved after success.
        /// </summary>
        Model.DeviceInfo Objectinfo;


        /// <summary>
        /// Binds the view model, creates both REST-backed services and subscribes each confirm
        /// button to its handler.
        /// </summary>
        public DBDualSim()
        {
            InitializeComponent();
            _simViewModel = new SimMngtViewModel();
            BindingContext = _simViewModel;
            service = new DataServices(new RestClient());
            dbservice = new DBDataService(new DBRestClient());

            DbConn = new SQLiteAsyncConnection("");
            GuidData = "";

            confirmbutton.Clicked += Confirmbutton_Clicked;
            confirmbutton2.Clicked += Confirmbutton2_Clicked;
        }

        /// <summary>
        /// Runs the send half of the binding for the slot named in confirmButton. The imei and
        /// deviceid parameters feed only the GUID request, while the SMS body is built from the
        /// SmsImei and SmsDeviceId fields. It returns after any dialog, and it returns without a
        /// message when the device is neither on cellular nor on blocked Wi-Fi.
        /// </summary>
        public async Task GetGuid(string imei, string deviceid)
        {

            ConnectionType wifi = ConnectionType.WiFi;
            ConnectionType Internet = ConnectionType.Cellular;
            var connectionTypes = CrossConnectivity.Current.ConnectionTypes;
            var connectivity = CrossConnectivity.Current;

            if (DependencyService.Get<IAerplaneMode>().IsAirplaneModeOn())
            {
                await UserDialogs.Instance.ConfirmAsync("Please Turn off Aeroplane mode ", "You're Aeroplane Mode is turned on.", "OK", FinUPIData.msgCancel);
                return;
            }
            else if (connectivity.IsConnected && (connectionTypes.Contains(wifi)) && FinUPIData.checkWifiConnection == true)
            {
                // Reached only while checkWifiConnection is true; with it false, a device listing
                // both Wi-Fi and cellular falls through to the send branch.
                await UserDialogs.Instance.ConfirmAsync("Please change connection Type to Cellular ", "You are connected to Wifi Network.", "OK", FinUPIData.msgCancel);
                return;
            }
            else if (connectivity.IsConnected && (connectionTypes.Contains(Internet)))
            {
                try
                {
                    bool sent = false;
                    // Nothing is requested or sent unless the user accepts; on cancel the method
                    // ends with no further dialog.
                    if (await UserDialogs.Instance.ConfirmAsync("We need to send an SMS from your phone to verify your Mobile Number.", FinUPIData.BankName, "Send SMS", FinUPIData.msgCancel))
                    {
                        UserDialogs.Instance.ShowLoading("Please Wait...");

                        // Asks the server for a GUID for this device. The reply is a JSON string
                        // read as UpiMainResponse, where ResponseCode "000" means success and
                        // Response carries either the GUID or an error text.
                        var NPCIUPIChallennge = await service.GetGuidDetails(imei, deviceid);

                        UserDialogs.Instance.HideLoading();


                        UpiMainResponse _upiresponse = JsonConvert.DeserializeObject<UpiMainResponse>(NPCIUPIChallennge);


                        if (_upiresponse.ResponseCode.Equals("000"))
                        {
                            GuidData = _upiresponse.Response;
                            // A server-supplied VmnNumber becomes the SMS recipient, and an empty
                            // one falls back to the fixed number. The recipient is kept in
                            // FinUPIData so the sent-item check uses the same value.
                            if (String.IsNullOrEmpty(_upiresponse.VmnNumber))
                            {
                                FinUPIData.MSG_RECEIPENT = "9000000000";
                            }
                            else
                            {
                                FinUPIData.MSG_RECEIPENT = _upiresponse.VmnNumber;
                            }
                            if (confirmButton == "ConformButtonOne")
                            {
                                // A slot whose button text is "No Sim" gets only a toast and no
                                // SMS.
                                if (!SimMode.Equals("No Sim"))
                                {
                                    UserDialogs.Instance.ShowLoading("Please Wait ...");
                                    FinUPIData.imei = SmsImei;
                                    // The first send from slot one records its ICCID, while repeat
                                    // sends only reload the DeviceInfo. Body example: with
                                    // SmsDeviceId "D", SmsImei "I" and GuidData "G", the text is
                                    // SMSKEY followed by "D-I-G".
                                    if (countSim1 == 0)
                                    {
                                        countSim1 = countSim1 + 1;
                                        Objectinfo = _simViewModel.GetIccid(SimMode);
                                        FinUPIData.ICCIDOne = Objectinfo.Iccid;
                                        sent = await DependencyService.Get<ITelePhoney>().SendSMS(Objectinfo.subscriptionid.ToString(), FinUPIData.MSG_RECEIPENT, FinUPIData.SMSKEY + SmsDeviceId + "-" + SmsImei + "-" + GuidData);

                                    }
                                    else
                                    {
                                        Objectinfo = _simViewModel.GetIccid(SimMode);
                                        sent = await DependencyService.Get<ITelePhoney>().SendSMS(Objectinfo.subscriptionid.ToString(), FinUPIData.MSG_RECEIPENT, FinUPIData.SMSKEY + SmsDeviceId + "-" + SmsImei + "-" + GuidData);

                                    }
                                    // Empties the DeviceInfo table before the result is known, so
                                    // no SIM record remains stored after a failed send.
                                    await DbConn.DeleteAllAsync<Model.DeviceInfo>();
                                    // Together with the second pause, this makes the success test
                                    // run about four seconds after SendSMS returns.
                                    await Task.Delay(2000);



                                    // Looks for a sent message with the same recipient and the
                                    // identical body, so this string must be built exactly like
                                    // the one passed to SendSMS.
                                    bool SentItemVerificationCheck = DependencyService.Get<IClService>().SentItemVerification(FinUPIData.MSG_RECEIPENT, FinUPIData.SMSKEY + SmsDeviceId + "-" + SmsImei + "-" + GuidData);
                                    await Task.Delay(2000);

                                    // Slot one binds only when the send call succeeded,
                                    // FinUPIData.smsDeliverd is true and the sent-item check
                                    // matched; smsDeliverd is not set anywhere in this page.
                                    if (sent && FinUPIData.smsDeliverd && SentItemVerificationCheck == true)
                                    {
                                        FinUPIData.imei = SmsImei;
                                        // Stores the IMEI under IMEIsetting and the slot id under
                                        // SendSMSSettings; an empty IMEI is not stored.
                                        if (!string.IsNullOrEmpty(SmsImei))
                                        {
                                            CrossSecureStorage.Current.SetValue("IMEIsetting", SmsImei);
                                        }

                                        if (!string.IsNullOrEmpty(Objectinfo.slodid.ToString()))
                                        {
                                            CrossSecureStorage.Current.SetValue("SendSMSSettings", Objectinfo.slodid.ToString());
                                        }


                                        // Hands the GUID to GetMobileNumber, which waits ten
                                        // seconds before asking which number it belongs to, then
                                        // saves the selected SIM's DeviceInfo.
                                        GetMobileNumber(GuidData);
                                        await DbConn.SaveItemAsync<Model.DeviceInfo>(Objectinfo);
                                        return;

                                    }
                                    else
                                    {
                                        UserDialogs.Instance.HideLoading();
                                        await UserDialogs.Instance.AlertAsync("Problem occured while sending SMS to the server. Please try again.", FinUPIData.BankName, "OK");
                                        return;
                                    }
                                }
                                else
                                {

                                    UserDialogs.Instance.Toast("This sim is not activated or some thing went wrong");
                                    return;
                                }

                            }
                            else if (confirmButton == "ConformButtonTwo")
                            {

                                // Slot two follows slot one's flow and records ICCIDTwo on its
                                // first send.
                                if (!SimMode.Equals("No Sim"))
                                {
                                    UserDialogs.Instance.ShowLoading("Please Wait ...");
                                    FinUPIData.imei = SmsImei;
                                    if (countSim2 == 0)
                                    {

                                        countSim2 = countSim2 + 1;
                                        Objectinfo = _simViewModel.GetIccid(SimMode);
                                        FinUPIData.ICCIDTwo = Objectinfo.Iccid;
                                        sent = await DependencyService.Get<ITelePhoney>().SendSMS(Objectinfo.subscriptionid.ToString(), FinUPIData.MSG_RECEIPENT, FinUPIData.SMSKEY + SmsDeviceId + "-" + SmsImei + "-" + GuidData);
                                    }
                                    else
                                    {
                                        Objectinfo = _simViewModel.GetIccid(SimMode);
                                        sent = await DependencyService.Get<ITelePhoney>().SendSMS(Objectinfo.subscriptionid.ToString(), FinUPIData.MSG_RECEIPENT, FinUPIData.SMSKEY + SmsDeviceId + "-" + SmsImei + "-" + GuidData);


                                    }
                                    await DbConn.DeleteAllAsync<Model.DeviceInfo>();
                                    await Task.Delay(2000);

                                    bool SentItemVerificationCheck = DependencyService.Get<IClService>().SentItemVerification(FinUPIData.MSG_RECEIPENT, FinUPIData.SMSKEY + SmsDeviceId + "-" + SmsImei + "-" + GuidData);
                                    await Task.Delay(2000);

                                    // Unlike in slot one, only the SendSMS result decides success
                                    // here.
                                    if (sent)
                                    {
                                        FinUPIData.imei = SmsImei;
                                        if (!string.IsNullOrEmpty(SmsImei))
                                        {
                                            CrossSecureStorage.Current.SetValue("IMEIsetting", SmsImei);
                                        }

                                        if (!string.IsNullOrEmpty(Objectinfo.slodid.ToString()))
                                        {
                                            CrossSecureStorage.Current.SetValue("SendSMSSettings", Objectinfo.slodid.ToString());
                                        }
                                        GetMobileNumber(GuidData);
                                        // The table is emptied again before saving, so it holds
                                        // only this SIM's record.
                                        await DbConn.DeleteAllAsync<Model.DeviceInfo>();
                                        await DbConn.SaveItemAsync<Model.DeviceInfo>(Objectinfo);
                                        return;

                                    }
                                    else
                                    {
                                        UserDialogs.Instance.HideLoading();
                                        await UserDialogs.Instance.AlertAsync("Problem occured while sending SMS to the server. Please try again.", FinUPIData.BankName, "OK");
                                        return;
                                    }
                                }
                                else
                                {
                                    UserDialogs.Instance.HideLoading();
                                    UserDialogs.Instance.Toast("This sim is not activated or some thing went wrong");
                                    return;

                                }


                            }

                        }
                        else
                        {

                            // A failure text containing download, update or Play Store in the
                            // listed spellings counts as an app-update request, so the store page
                            // opens after the alert. Any other failure text is only shown.
                            if (_upiresponse.Response.Contains("Download") || _upiresponse.Response.Contains("download") || _upiresponse.Response.Contains("Update") || _upiresponse.Response.Contains("update") || _upiresponse.Response.Contains("Play Store") || _upiresponse.Response.Contains("PlayStore"))
                            {
                                await DisplayAlert(FinUPIData.BankName, _upiresponse.Response, FinUPIData.msgOK);
                                DependencyService.Get<IPlayStore>().NavigateToPlayStore();

                                return;
                            }
                            await DisplayAlert(FinUPIData.BankName, _upiresponse.Response, FinUPIData.msgOK);


                        }
                    }


                }
                catch (Exception ex)
                {
                    // Any exception ends up here, including a reply that fails to parse or lacks
                    // ResponseCode; the loader is hidden before the generic alert.
                    string sds = ex.ToString();
                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert(FinUPIData.BankName, "Problem while device registration. Please try again.", FinUPIData.msgOK);
                }
            }
        }


        /// <summary>
        /// Completes the binding. It looks up the mobile number linked to the GUID, lets the user
        /// confirm it, then gets a token with the stored challenge and routes to the next
        /// registration page. Unlike GetGuid, it shows a network error when no usable connection is
        /// found.
        /// </summary>
        public async Task GetMobileNumber(string GuidData)
        {
            ConnectionType wifi = ConnectionType.WiFi;
            ConnectionType Internet = ConnectionType.Cellular;
            var connectionTypes = CrossConnectivity.Current.ConnectionTypes;
            var connectivity = CrossConnectivity.Current;

            if (DependencyService.Get<IAerplaneMode>().IsAirplaneModeOn())
            {
                await UserDialogs.Instance.ConfirmAsync("Please Turn off Aeroplane mode ", "You're Aeroplane Mode is turned on.", "OK", FinUPIData.msgCancel);

            }
            else if (connectivity.IsConnected && (connectionTypes.Contains(wifi)) && FinUPIData.checkWifiConnection == true)
            {
                await UserDialogs.Instance.ConfirmAsync("Please change connection Type to Cellular", "You are connected to Wifi Network.", "OK", FinUPIData.msgCancel);
            }
            else if (connectivity.IsConnected && (connectionTypes.Contains(Internet)))
            {
                try
                {
                    // The lookup starts ten seconds after entry, and no loader is shown during
                    // this wait.
                    await Task.Delay(10000);
                    UserDialogs.Instance.ShowLoading("Validating MobileNo....");
                    var NPCIUPIChallennge = await dbservice.GetMobileNumber(GuidData);
                    UserDialogs.Instance.HideLoading();
                    UserDialogs.Instance.HideLoading();
                    UpiMainResponse _upiresponse = JsonConvert.DeserializeObject<UpiMainResponse>(NPCIUPIChallennge);

                    if (_upiresponse.ResponseCode.Equals("000"))
                    {

                        // DisplayAlert with two buttons returns true for OK; cancel skips to the
                        // cancellation message below.
                        if (await DisplayAlert(FinUPIData.BankName, "Your Mobile No is " + _upiresponse.Response, FinUPIData.msgOK, FinUPIData.msgCancel))
                        {
                            GuidData = "";
                            // Goes on when no number is stored yet, when the returned number
                            // equals the stored one, or when neither IsRegisteredCustomer nor
                            // Registered is true; Convert.ToBoolean yields false for a missing
                            // value. Example: stored "A", returned "B" and IsRegisteredCustomer
                            // "True" fail all three tests and lead to the mismatch alert.
                            if (string.IsNullOrEmpty(CrossSecureStorage.Current.GetValue("MobileNoSetting", null)) || _upiresponse.Response.Equals(string.IsNullOrEmpty(CrossSecureStorage.Current.GetValue("MobileNoSetting", null)) ? "" : CrossSecureStorage.Current.GetValue("MobileNoSetting", null))
                             || (!Convert.ToBoolean(CrossSecureStorage.Current.GetValue("IsRegisteredCustomer", null)) && !Convert.ToBoolean(CrossSecureStorage.Current.GetValue("Registered", null))))
                            {


                                FinUPIData.mobileNo = _upiresponse.Response;
                                // An empty number stops the binding before anything is stored.
                                if (string.IsNullOrEmpty(FinUPIData.mobileNo))
                                {
                                    await UserDialogs.Instance.ConfirmAsync("Device binding failure since the mobile number was unable", FinUPIData.BankName, "OK", null);
                                    return;
                                }
                                else
                                {
                                    CrossSecureStorage.Current.SetValue("MobileNoSetting", _upiresponse.Response);

                                }


                                // The token request needs the challenge kept in secure storage as
                                // NPCIUPIChallenge; without it the flow stops here.
                                if (string.IsNullOrEmpty(CrossSecureStorage.Current.GetValue("NPCIUPIChallenge", null)))
                                {
                                    await UserDialogs.Instance.ConfirmAsync("UPI Service for Challenge Disconnected:  ", FinUPIData.BankName, "OK", null);
                                    return;
                                }
                                else if (connectivity.IsConnected && (connectionTypes.Contains(wifi)))
                                {
                                    await UserDialogs.Instance.ConfirmAsync("Please change connection Type to Cellular ", "You are connected to Wifi Network.", "OK", FinUPIData.msgCancel);
                                    return;
                                }
                                else if (connectivity.IsConnected && (connectionTypes.Contains(Internet)))
                                {

                                    UserDialogs.Instance.ShowLoading("Device Binding in Progress ....");
                                    // Requests the token with the confirmed number, the stored
                                    // challenge, the application id and the device id;
                                    // ResponseCode "000" means Response holds the token.
                                    var NPCIUPItoken = await service.GetUpiListKeys("GetToken", FinUPIData.mobileNo, CrossSecureStorage.Current.GetValue("NPCIUPIChallenge", null), FinUPIData.applicationid, FinUPIData.deviceId);
                                    UpiMainResponse _upiresponse1 = JsonConvert.DeserializeObject<UpiMainResponse>(NPCIUPItoken);
                                    UserDialogs.Instance.HideLoading();

                                    if (_upiresponse1.ResponseCode.Equals("000"))
                                    {
                                        CrossSecureStorage.Current.SetValue("NPCIUPIToken", _upiresponse1.Response);
                                        // Forgot-PIN flow: a "Failure" reply for registered
                                        // accounts sets virtualidForget to "2" and opens
                                        // VirtualIDForgot, otherwise ForgotPINWithAcc opens.
                                        if (FinUPIData.IsForgotPIN == true)
                                        {
                                            var data2 = await service.GetRegisteredAccount();
                                            UpiGetRegisteredAccountsResponse _upiResponse = JsonConvert.DeserializeObject<UpiGetRegisteredAccountsResponse>(data2);
                                            if (_upiResponse.ResponseMessage == "Failure")
                                            {
                                                UserDialogs.Instance.HideLoading();
                                                FinUPIData.virtualidForget = "2";
                                                await Navigation.PushAsync(new VirtualIDForgot());
                                                return;
                                            }
                                            UserDialogs.Instance.HideLoading();
                                            await Navigation.PushAsync(new Registration.ForgotPINWithAcc());
                                            return;
                                        }

                                        else
                                        {
                                            // New binding: ValidateUser success opens
                                            // AlreadyRegistered, and any other code opens
                                            // SetPassword; both pages are pushed without
                                            // animation.
                                            var data = await service.ValidateUser();
                                            UpiMainResponse res = JsonConvert.DeserializeObject<UpiMainResponse>(data);
                                            UserDialogs.Instance.HideLoading();
                                            if (res.ResponseCode.Equals("000"))
                                            {
                                                await Navigation.PushAsync(new Registration.AlreadyRegistered(), false);
                                                return;
                                            }
                                            else
                                            {
                                                await Navigation.PushAsync(new Registration.SetPassword(), false);
                                                return;
                                            }
                                        }
                                    }
                                    // The token request failed, so the server's text is shown.
                                    await DisplayAlert(FinUPIData.BankName, _upiresponse1.Response, FinUPIData.msgOK);
                                    return;

                                }
                                // Reached when the connection is neither Wi-Fi nor cellular at
                                // this point; no message is shown.
                                return;

                            }
                            else if (_upiresponse.Response.Equals(CrossSecureStorage.Current.GetValue("MobileNoSetting", null)))
                            {
                                return;
                            }
                            else
                            {
                                // The returned number differs from the stored one on a device
                                // flagged as registered.
                                await DisplayAlert(FinUPIData.BankName, "Mobile number does not match with the registered mobile number. Please try again.", "OK");
                                return;
                            }

                        }
                        // Reached when the user cancels the number confirmation.
                        GuidData = "";
                        await DisplayAlert(FinUPIData.BankName, "Dear Customer you have cancel Device Binding Process,Kindly Do Device Binding Again", FinUPIData.msgOK);
                        return;

                    }
                    else if (_upiresponse.Response.Contains("Download") || _upiresponse.Response.Contains("download") || _upiresponse.Response.Contains("Update") || _upiresponse.Response.Contains("update") || _upiresponse.Response.Contains("Play Store") || _upiresponse.Response.Contains("PlayStore"))
                    {
                        // Same update-message detection as in GetGuid.
                        await DisplayAlert(FinUPIData.BankName, _upiresponse.Response, FinUPIData.msgOK);
                        DependencyService.Get<IPlayStore>().NavigateToPlayStore();

                        return;
                    }
                    await DisplayAlert(FinUPIData.BankName, _upiresponse.Response, FinUPIData.msgOK);



                }
                catch (Exception ex)
                {
                    // Any exception ends here with the loader hidden; the message's trailing 1
                    // sets it apart from the 2 and 3 used by the click handlers.
                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert(FinUPIData.BankName, "Problem while device registration. Please try again. 1", FinUPIData.msgOK);
                    return;

                }
            }

            else
            {
                // Reached when the device is not connected, or is connected without cellular and
                // without blocked Wi-Fi.
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.msgOK);
                return;

            }
        }



        /// <summary>
        /// Slot-one handler: it resets the shared fields, takes the button text as SimMode, picks
        /// the identifiers, checks the connection and sets confirmButton before awaiting GetGuid.
        /// As an async void event handler it catches every exception itself, because one escaping
        /// would not reach any caller.
        /// </summary>
        private async void Confirmbutton_Clicked(object sender, EventArgs e)
        {
            try

            {

                SimMode = "";
                SmsImei = "";
                SmsDeviceId = "";
                FirstSim = true;
                SimMode = confirmbutton.Text;

                // From API level 29 (Android 10, which restricts IMEI access for regular apps),
                // the device id fills both SMS identifiers; below it, slot one uses
                // FinUPIData.imei0 as the IMEI.
                if ((int)Build.VERSION.SdkInt >= 29)
                {
                    SmsImei = FinUPIData.deviceId;
                    SmsDeviceId = FinUPIData.deviceId;
                }
                else
                {
                    SmsImei = FinUPIData.imei0;
                    SmsDeviceId = FinUPIData.deviceId;
                }



                ConnectionType wifi = ConnectionType.WiFi;
                ConnectionType Internet = ConnectionType.Cellular;
                var connectionTypes = CrossConnectivity.Current.ConnectionTypes;
                var connectivity = CrossConnectivity.Current;

                if (DependencyService.Get<IAerplaneMode>().IsAirplaneModeOn())
                {
                    await UserDialogs.Instance.ConfirmAsync("Please Turn off Aeroplane mode ", "You're Aeroplane Mode is turned on.", "OK", FinUPIData.msgCancel);
                    return;
                }
                else if (connectivity.IsConnected && (connectionTypes.Contains(wifi)) && FinUPIData.checkWifiConnection == true)
                {
                    await UserDialogs.Instance.ConfirmAsync("Please change connection Type to Cellular ", "You are connected to Wifi Network.", "OK", FinUPIData.msgCancel);
                    return;
                }
                else if (connectivity.IsConnected && (connectionTypes.Contains(Internet)))
                {
                    // Must be set before GetGuid runs, because GetGuid branches on it.
                    confirmButton = "ConformButtonOne";
                    await GetGuid(SmsImei, SmsDeviceId);
                    return;


                }
                else { await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain); return; }


            }

            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Toast("Problem occured while device registration. Please try again. 2");
            }
        }

        /// <summary>
        /// Slot-two counterpart of the slot-one handler; it differs only in the button read, the
        /// imei1 value used below API level 29 and the marker ConformButtonTwo.
        /// </summary>
        private async void Confirmbutton2_Clicked(object sender, EventArgs e)
        {
            try

            {
                SecondSim = true;
                SimMode = "";
                SmsImei = "";
                SmsDeviceId = "";
                SimMode = confirmbutton2.Text;

                if ((int)Build.VERSION.SdkInt >= 29)
                {
                    SmsImei = FinUPIData.deviceId;
                    SmsDeviceId = FinUPIData.deviceId;
                }
                else
                {
                    SmsImei = FinUPIData.imei1;
                    SmsDeviceId = FinUPIData.deviceId;
                }



                ConnectionType wifi = ConnectionType.WiFi;
                ConnectionType Internet = ConnectionType.Cellular;
                var connectionTypes = CrossConnectivity.Current.ConnectionTypes;
                var connectivity = CrossConnectivity.Current;
                if (DependencyService.Get<IAerplaneMode>().IsAirplaneModeOn())
                {
                    await UserDialogs.Instance.ConfirmAsync("Please Turn off Aeroplane mode ", "You're Aeroplane Mode is turned on.", "OK", FinUPIData.msgCancel);
                    return;
                }
                else if (connectivity.IsConnected && (connectionTypes.Contains(wifi)) && FinUPIData.checkWifiConnection == true)
                {
                    await UserDialogs.Instance.ConfirmAsync("Please change connection Type to Cellular ", "You are connected to Wifi Network.", "OK", FinUPIData.msgCancel);
                    return;
                }
                else if (connectivity.IsConnected && (connectionTypes.Contains(Internet)))
                {
                    confirmButton = "ConformButtonTwo";
                    await GetGuid(SmsImei, SmsDeviceId);
                    return;


                }
                else { await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain); return; }


            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Toast("Problem occured while device registration. Please try again. 3");
            }
        }

        /// <summary>
        /// Each time the page shows, it reloads SIM information into the view model, and once that
        /// completes it clears GuidData so no GUID from an earlier attempt stays in the field.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await _simViewModel.GetSimInfo();

          GuidData = "";
        }



    }
}
