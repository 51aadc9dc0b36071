/*
 * Binds this device for a dual-SIM phone: the user taps the button for one SIM, the page gets a
 * GUID from the server, and it sends an SMS from that SIM carrying the device identifiers and the
 * GUID. It then asks the server which mobile number that SMS came from. GetGuid stores its result
 * in the GuidData field; each button handler checks that field before offering to send the SMS.
 * OnAppearing clears the field and reloads the SIM details the view model uses to find each SIM.
 * After the user confirms the reported number, GetMobileNumber trades the stored NPCIUPIChallenge
 * for an NPCIUPIToken and opens either the forgot-PIN pages or the registration pages. Each server
 * step needs a cellular connection; when WiFi is among the active connection types, the user is
 * only told to switch.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Interface;
using PrineRo.Model;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using Newtonsoft.Json;
using PCLCrypto;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Plugin.Permissions.Abstractions;
using Plugin.SecureStorage;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DualSIMPage : ContentPage
    {
        bool FirstSim;
        bool SecondSim;
        /// <summary>
        /// Written by GetGuid when the server answers with code "000". An empty value tells the
        /// button handlers that no GUID was obtained, so the SMS step is skipped.
        /// </summary>
        public string GuidData = "";
        /// <summary>
        /// Text of the tapped button, passed to GetIccid to look up that SIM. The text "No Sim"
        /// stops the flow before any SMS is sent.
        /// </summary>
        string SimMode;
        /// <summary>
        /// IMEI value placed in the SMS and sent to GetGuid. On API level 29 and above it holds the
        /// device id instead.
        /// </summary>
        string SmsImei;
        string SmsDeviceId;
        DataServices service;
        SimMngtViewModel _simViewModel;
        SQLiteAsyncConnection DbConn;
        /// <summary>
        /// Counts attempts made with the first SIM button. The SIM's ICCID is copied to
        /// FinUPIData.ICCIDOne only while this is 0, so later taps keep the first value.
        /// </summary>
        public int countSim1;
        /// <summary>
        /// Same rule as countSim1, but for the second button and FinUPIData.ICCIDTwo.
        /// </summary>
        public int countSim2;
        /// <summary>
        /// Details of the SIM last chosen, as returned by GetIccid. It supplies the subscription id
        /// for the SMS, the slot id kept in secure storage, and the row saved to the DeviceInfo
        /// table.
        /// </summary>
        DeviceInfo Objectinfo;
        /// <summary>
        /// Binds the page to a new SimMngtViewModel and attaches one handler to each confirm
        /// button. GuidData starts empty, so no SMS can be offered until GetGuid succeeds.
        /// </summary>
        public DualSIMPage()
        {
            InitializeComponent();
            _simViewModel = new SimMngtViewModel();
            BindingContext = _simViewModel;
            service = new DataServices(new RestClient());
            DbConn = new SQLiteAsyncConnection("");

         
            GuidData = "";
            confirmbutton.Clicked += Confirmbutton_Clicked;
            confirmbutton2.Clicked += Confirmbutton2_Clicked;
        }

        /// <summary>
        /// Asks the server for a GUID for the given identifiers and stores it in GuidData when the
        /// code is "000". On any other code it shows the server's ResponseMessage. On WiFi, with no
        /// connection, or when an exception is thrown, it returns and leaves GuidData unchanged.
        /// Callers learn of success only by finding GuidData non-empty.
        /// </summary>
        public async Task GetGuid(string imei, string deviceid)
        {
            var wifi = ConnectionType.WiFi;
            var Internet = ConnectionType.Cellular;
            var connectionTypes = CrossConnectivity.Current.ConnectionTypes;
            var connectivity = CrossConnectivity.Current;

            // WiFi is tested first, so a device that reports both WiFi and cellular gets the
            // switch prompt and makes no request.
            if (connectivity.IsConnected && connectionTypes.Contains(wifi))
            {
                // The answer to this dialog is not read; both of its buttons just close it.
                await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync("Please change connection Type to Cellular", "You are connected to Wifi Network.", "OK", FinUPIData.msgCancel);
            }
            else if (connectivity.IsConnected && connectionTypes.Contains(Internet))
            {

                try
                {
                    // The overlay is hidden before parsing so it does not cover the alert below.
                    // The catch hides it again in case the request itself threw.
                    Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Please Wait...");
                    string response = await service.GetGuidDetails(imei, deviceid);
                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();

                    // If the body does not deserialize into this shape, the exception goes to the
                    // catch below. GuidData then stays unchanged and no message is shown.
                    UpiMainResponse _upiresponse = JsonConvert.DeserializeObject<UpiMainResponse>(response);
                    if (_upiresponse.ResponseCode.Equals("000"))
                    {
                        GuidData = _upiresponse.Response;
                    }
                    else
                    {
                        await DisplayAlert(FinUPIData.BankName, _upiresponse.ResponseMessage, FinUPIData.msgOK);
                    }
                }
                catch (Exception ex)
                {
                  

                    string exception = ex.ToString();
                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                }
            }
        }

        /// <summary>
        /// Waits 15 seconds so the SMS can reach the server, then asks which mobile number is bound
        /// to the GUID. Once the user confirms that number, it stores it, requests a token and
        /// opens the next page. The parameter hides the field of the same name, so every GuidData
        /// inside this method refers to the parameter. Each failed step ends the method with a
        /// dialog, and exceptions get a generic message.
        /// </summary>
        public async Task GetMobileNumber(string GuidData)
        {
            var wifi = ConnectionType.WiFi;
            var Internet = ConnectionType.Cellular;
            var connectionTypes = CrossConnectivity.Current.ConnectionTypes;
            var connectivity = CrossConnectivity.Current;

            if (connectivity.IsConnected && connectionTypes.Contains(wifi))
            {
                await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync("Please change connection Type to Cellular", "You are connected to Wifi Network.", "OK", FinUPIData.msgCancel);
            }
            else if (connectivity.IsConnected && connectionTypes.Contains(Internet))
            {

                try
                {
                    // The delay comes before this method's own overlay appears. During the wait,
                    // the overlay shown by the calling button handler is still up.
                    await Task.Delay(15000);
                    Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Validating MobileNo....");
                    string response;
                    string meetingnow = "false";
                    int count = 0;
                    count++;
                    response = await service.GetMobileNumber(GuidData);
                    // meetingnow is set by a plain text search of the raw response. The parsed
                    // ResponseCode below is what decides the flow.
                    if (response.Contains("000") || response.Contains("Success") || count==3)
                    {
                        meetingnow = "true";
                    }

                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                    UpiMainResponse _upiresponse = JsonConvert.DeserializeObject<UpiMainResponse>(response);
                    if (_upiresponse.ResponseCode.Equals("000"))
                    {
                        // With two buttons, DisplayAlert returns true for OK. Only a user who
                        // confirms the number shown goes on to binding; Cancel leads to the else
                        // branch.
                        if (await DisplayAlert(FinUPIData.BankName, "Your Mobile No is " + _upiresponse.Response, FinUPIData.msgOK, FinUPIData.msgCancel))
                        {
                            GuidData = "";
                            FinUPIData.mobileNo = _upiresponse.Response;
                            // A success code with an empty number still stops the flow here,
                            // before anything is written to secure storage.
                            if (string.IsNullOrEmpty(FinUPIData.mobileNo))
                            {
                                await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync("Device binding failure since the mobile number was unable", FinUPIData.BankName, "OK");
                            }
                            else
                            {
                                CrossSecureStorage.Current.SetValue("MobileNoSetting", _upiresponse.Response);
                                // The challenge must already be in secure storage under
                                // NPCIUPIChallenge; a missing or empty value ends the flow with
                                // this message.
                                if (string.IsNullOrEmpty(CrossSecureStorage.Current.GetValue("NPCIUPIChallenge", null)))
                                {
                                    await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync("UPI Service for Challenge Disconnected:  ", FinUPIData.BankName, "OK");
                                }
                                else
                                {
                                    // Connectivity is checked again before the token request,
                                    // because the 15-second wait and the confirmation dialog come
                                    // in between.
                                    if (connectivity.IsConnected && connectionTypes.Contains(wifi))
                                    {
                                        await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync(" Please change connection Type to Cellular ", "You are connected to Wifi Network.", "OK", FinUPIData.msgCancel);
                                    }
                                    else if (connectivity.IsConnected && connectionTypes.Contains(Internet))
                                    {
                                        Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Device Binding in Progress ....");
                                        // The GetToken request sends the mobile number, the stored
                                        // challenge, the application id and the device id. On code
                                        // "000", Response is the token that is saved below.
                                        UpiMainResponse tokeresponse = JsonConvert.DeserializeObject<UpiMainResponse>(await service.GetUpiListKeys("GetToken", FinUPIData.mobileNo,
                                        CrossSecureStorage.Current.GetValue("NPCIUPIChallenge", null), FinUPIData.applicationid, FinUPIData.deviceId));
                                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                        if (tokeresponse.ResponseCode.Equals("000"))
                                        {
                                            CrossSecureStorage.Current.SetValue("NPCIUPIToken", tokeresponse.Response);
                                            // FinUPIData.IsForgotPIN decides whether the token
                                            // leads to PIN recovery or to registration.
                                            if (FinUPIData.IsForgotPIN)
                                            {
                                                string response1 = await service.GetRegisteredAccount();
                                                UpiGetRegisteredAccountsResponse getreg = JsonConvert.DeserializeObject<UpiGetRegisteredAccountsResponse>(response1);

                                                // The check uses ResponseMessage, not ResponseCode.
                                                // Only the exact text "Failure" opens
                                                // VirtualIDForgot with virtualidForget set to "2";
                                                // any other message opens ForgotPINWithAcc.
                                                if (getreg.ResponseMessage == "Failure")
                                                {
                                                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                                    FinUPIData.virtualidForget = "2";
                                                    await Navigation.PushAsync(new VirtualIDForgot());
                                                }
                                                else
                                                {
                                                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                                    await Navigation.PushAsync(new ForgotPINWithAcc());
                                                }


                                            }
                                            else
                                            {

                                                // ValidateUser decides where registration goes. Code
                                                // "000" opens AlreadyRegistered and any other code
                                                // opens SetPassword, both pushed without animation.
                                                var response1 = await service.ValidateUser();
                                                UpiMainResponse upimainResponse = JsonConvert.DeserializeObject<UpiMainResponse>(response1);
                                                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                                if (upimainResponse.ResponseCode.Equals("000"))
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
                                            // When the token request fails, the server's Response
                                            // text is shown as the message.
                                            await DisplayAlert(FinUPIData.BankName, tokeresponse.Response, FinUPIData.msgOK);
                                        }

                                    }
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
                        // On failure this shows the Response field, whereas GetGuid shows
                        // ResponseMessage.
                        await DisplayAlert(FinUPIData.BankName, _upiresponse.Response, FinUPIData.msgOK);
                    }
                }
                catch (Exception ex)
                {
                    string exception = ex.ToString();
                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                    // The trailing number tells this message apart from the button handlers'
                    // toasts, which end in 2 and 3.
                    await DisplayAlert(FinUPIData.BankName, "Problem while device registration. Please try again. 1", FinUPIData.msgOK);
                }
            }
            else
            {
                // Reached when the device is not connected at all.
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.msgOK);
            }

        }

        /// <summary>
        /// Handles the first SIM. It gathers the identifiers and gets a GUID, then, if the user
        /// agrees, sends the binding SMS through that SIM. After the SMS it starts GetMobileNumber
        /// and records the SIM in the DeviceInfo table. The identifiers go out unencrypted here,
        /// unlike in the second SIM's handler. Exceptions thrown in this handler end in the catch,
        /// which shows a toast.
        /// </summary>
        private async void Confirmbutton_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Reset so that values from an earlier tap of either button are not reused.
                SimMode = "";
                SmsImei = "";
                SmsDeviceId = "";

                FirstSim = true;
                SimMode = confirmbutton.Text;
                // SdkInt converts to the API level number. From level 29, the device id fills both
                // values: with device id "D", the SMS carries "D-D-" followed by the GUID. Older
                // levels send the first IMEI, imei0, instead.
                if (Convert.ToInt32(Build.VERSION.SdkInt) >= 29)
                {
                    SmsImei = FinUPIData.deviceId;
                    SmsDeviceId = FinUPIData.deviceId;
                }
                else
                {
                    SmsImei = FinUPIData.imei0;
                    SmsDeviceId = FinUPIData.deviceId;
                }

                var wifi = ConnectionType.WiFi;
                var Internet = ConnectionType.Cellular;
                var connectionTypes = CrossConnectivity.Current.ConnectionTypes;
                var connectivity = CrossConnectivity.Current;

                // Same WiFi-first rule as in GetGuid: WiFi blocks the flow even when cellular is
                // also present.
                if (connectivity.IsConnected && connectionTypes.Contains(wifi))
                {
                    await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync("Please change connection Type to Cellular", "You are connected to Wifi Network.", "OK", FinUPIData.msgCancel);

                }
                else if (connectivity.IsConnected && connectionTypes.Contains(Internet))
                {
                    // GetGuid repeats this connectivity check and reports its own server errors.
                    // If GuidData is still empty afterwards, the SMS step is skipped without any
                    // further message here.
                    await GetGuid(SmsImei, SmsDeviceId);
                    if (!string.IsNullOrEmpty(GuidData))
                    {
                        bool isSMSSendSatus = false;
                        // The SMS is sent only after the user agrees; Cancel ends the handler with
                        // nothing stored.
                        if (await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync("We need to send an SMS from your phone to verify your Mobile Number.", FinUPIData.BankName, "Send SMS", FinUPIData.msgCancel))
                        {
                            // The button text "No Sim" means no usable SIM was found for this
                            // slot, so only a toast is shown.
                            if (!SimMode.Equals("No Sim"))
                            {
                                Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Please Wait ...");
                                FinUPIData.imei = SmsImei;

                                // Only the first attempt records the ICCID; both branches send the
                                // same SMS.
                                if (countSim1 == 0)
                                {
                                    countSim1++;
                                    Objectinfo = _simViewModel.GetIccid(SimMode);
                                    FinUPIData.ICCIDOne = Objectinfo.Iccid;
                                    // The subscription id picks the SIM to send from. The body is
                                    // SMSKEY followed by the device id, IMEI and GUID joined by
                                    // hyphens: device id "abc", IMEI "123" and GUID "g1" give
                                    // SMSKEY + "abc-123-g1".
                                    isSMSSendSatus = await Xamarin.Forms.DependencyService.Get<ITelePhoney>().SendSMS(Objectinfo.subscriptionid.ToString(), FinUPIData.MSG_RECEIPENT,
                                    FinUPIData.SMSKEY + SmsDeviceId + "-" + SmsImei + "-" + GuidData);
                                }
                                else
                                {
                                    Objectinfo = _simViewModel.GetIccid(SimMode);
                                    isSMSSendSatus = await Xamarin.Forms.DependencyService.Get<ITelePhoney>().SendSMS(Objectinfo.subscriptionid.ToString(), FinUPIData.MSG_RECEIPENT,
                                    FinUPIData.SMSKEY + SmsDeviceId + "-" + SmsImei + "-" + GuidData);
                                }

                                // Identifiers are stored only after the SMS reports success, so a
                                // failed send leaves the earlier settings in place.
                                if (isSMSSendSatus)
                                {
                                    FinUPIData.imei = SmsImei;
                                    if (!string.IsNullOrEmpty(SmsImei))
                                    {
                                        // The IMEI is kept under IMEIsetting and the slot id under
                                        // SendSMSSettings, recording which identity and SIM were
                                        // used for binding.
                                        CrossSecureStorage.Current.SetValue("IMEIsetting", SmsImei);
                                    }
                                    if (!string.IsNullOrEmpty(Objectinfo.slodid.ToString()))
                                    {
                                        CrossSecureStorage.Current.SetValue("SendSMSSettings", Objectinfo.slodid.ToString());
                                    }

                                    // Not awaited, so the DeviceInfo table is replaced while
                                    // GetMobileNumber is still in its 15-second wait.
                                    // GetMobileNumber handles its own exceptions in its catch.
                                    GetMobileNumber(GuidData);
                                    // Clearing the table before saving leaves only this SIM's
                                    // record in it.
                                    await DbConn.DeleteAllAsync<DeviceInfo>();
                                    await DbConn.SaveItemAsync<DeviceInfo>(Objectinfo);
                                }
                                else
                                {
                                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                    await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("Problem occured while sending SMS to the server. Please try again.",
                                    FinUPIData.BankName, "OK");
                                }

                            }
                            else
                            {
                                Acr.UserDialogs.UserDialogs.Instance.Toast("This sim is not activated or some thing went wrong");
                            }
                        }
                    }
                }
                else
                {
                    // The user is not connected at all; the button reads TryAgain and the handler
                    // simply ends.
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                }
            }
            catch (Exception ex)
            {
                string exception = ex.ToString();
                // Hides any overlay left by the steps above before the toast appears.
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                Acr.UserDialogs.UserDialogs.Instance.Toast("Problem occured while device registration. Please try again. 2");
            }
        }

        /// <summary>
        /// Follows the same steps as the first SIM's handler, but for the second slot. Below API
        /// level 29 it uses imei1. It encrypts both identifiers through IUpiCrypto with a fixed key
        /// before GetGuid and the SMS, and records the ICCID in ICCIDTwo.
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
                if (Convert.ToInt32(Build.VERSION.SdkInt) >= 29)
                {
                    SmsImei = FinUPIData.deviceId;
                    SmsDeviceId = FinUPIData.deviceId;
                }
                else
                {
                    SmsImei = FinUPIData.imei1;
                    SmsDeviceId = FinUPIData.deviceId;
                }

                var wifi = ConnectionType.WiFi;
                var Internet = ConnectionType.Cellular;
                var connectionTypes = CrossConnectivity.Current.ConnectionTypes;
                var connectivity = CrossConnectivity.Current;

                if (connectivity.IsConnected && connectionTypes.Contains(wifi))
                {
                    await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync("Please change connection Type to Cellular ", "You are connected to Wifi Network.", "OK", FinUPIData.msgCancel);

                }
                else if (connectivity.IsConnected && connectionTypes.Contains(Internet))
                {
                    // The encrypted values are what the server receives, both in the GUID request
                    // and in the SMS body. SmsImei itself is still stored unencrypted as
                    // IMEIsetting below.
                    String EncryptedIMEI = DependencyService.Get<IUpiCrypto>().Encrypt(SmsImei, "<upi-crypto-key>");
                    String EncryptedDeviceID = DependencyService.Get<IUpiCrypto>().Encrypt(SmsDeviceId, "<upi-crypto-key>");
                    await GetGuid(EncryptedIMEI, EncryptedDeviceID);
                    if (!string.IsNullOrEmpty(GuidData))
                    {
                        bool isSMSSendSatus = false;
                        if (await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync("We need to send an SMS from your phone to verify your Mobile Number.", FinUPIData.BankName, "Send SMS", FinUPIData.msgCancel))
                        {
                            if (!SimMode.Equals("No Sim"))
                            {
                                Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Please Wait ...");
                                FinUPIData.imei = SmsImei;

                                // Only the first attempt with this button records ICCIDTwo; both
                                // branches send the same SMS.
                                if (countSim2 == 0)
                                {
                                    countSim2++;
                                    Objectinfo = _simViewModel.GetIccid(SimMode);
                                    FinUPIData.ICCIDTwo = Objectinfo.Iccid;
                                    // Same body layout as the first SIM's SMS, but with the
                                    // encrypted device id and IMEI before the GUID.
                                    isSMSSendSatus = await Xamarin.Forms.DependencyService.Get<ITelePhoney>().SendSMS(Objectinfo.subscriptionid.ToString(), FinUPIData.MSG_RECEIPENT,
                                                                                                          FinUPIData.SMSKEY + EncryptedDeviceID + "-" + EncryptedIMEI + "-" + GuidData);
                                }
                                else
                                {
                                    Objectinfo = _simViewModel.GetIccid(SimMode);
                                    isSMSSendSatus = await Xamarin.Forms.DependencyService.Get<ITelePhoney>().SendSMS(Objectinfo.subscriptionid.ToString(), FinUPIData.MSG_RECEIPENT,
                                    FinUPIData.SMSKEY + EncryptedDeviceID + "-" + EncryptedIMEI + "-" + GuidData);

                                }
                                if (isSMSSendSatus)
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

                                    // Not awaited, exactly as in the first SIM's handler, so the
                                    // table update runs during GetMobileNumber's wait.
                                    GetMobileNumber(GuidData);
                                    await DbConn.DeleteAllAsync<DeviceInfo>();
                                    await DbConn.SaveItemAsync<DeviceInfo>(Objectinfo);
                                }
                                else
                                {
                                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                    await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("Problem occured while sending SMS to the server. Please try again.",
                                    FinUPIData.BankName, "OK");
                                }

                            }
                            else
                            {
                                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                Acr.UserDialogs.UserDialogs.Instance.Toast("This sim is not activated or some thing went wrong");


                            }
                        }
                    }
                }
                else
                {
                    // Shown when there is no connection at all; nothing else runs.
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                }
            }
            catch (Exception ex)
            {
                string exception = ex.ToString();
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                // The trailing 3 marks a failure in this handler, as opposed to 2 for the first
                // SIM's handler.
                Acr.UserDialogs.UserDialogs.Instance.Toast("Problem occured while device registration. Please try again. 3");
            }
        }

        /// <summary>
        /// Runs each time the page is shown. It refreshes the SIM details that GetIccid looks up,
        /// then clears GuidData so a GUID from an earlier visit does not let a button send an SMS
        /// without a new GetGuid call.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await _simViewModel.GetSimInfo();
            GuidData = "";

        }
    }
}
