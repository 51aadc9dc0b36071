/*
 * Runs single-SIM device binding for mobile-number verification: it gets a GUID from the server,
 * sends an SMS carrying the device identifiers and that GUID, then asks a second service which
 * mobile number sent it. OnAppearing must run first, because it sets the IMEI and device-id fields
 * that every SMS body and token request reads. Both verify buttons check airplane mode, Wi-Fi and
 * cellular before doing anything, then get the GUID, send the SMS and check it. Then
 * GetMobileNumber confirms the number with the user, requests a UPI token and moves to the
 * forgot-PIN, already-registered or set-password page.
 */
using PrineRo.ObvaTro;
using PrineRo.Interface;
using PrineRo.Model;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Plugin.SecureStorage;
using System;
using System.Threading.Tasks;
using PrineRo.Views.Registration;
using Acr.UserDialogs;
using Android.OS;
using PrineRo.DataService;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;

namespace PrineRo.Views.RegistrationNew
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DBSingleSim : ContentPage
    {
        /// <summary>
        /// Local SQLite connection: DeviceInfo rows are deleted right after each SMS send, and the
        /// SIM info for the chosen slot is saved only after a send passes all checks.
        /// </summary>
        SQLiteAsyncConnection DbConn;
        /// <summary>
        /// REST service for the GUID, token, registered-account and user-validation calls; every
        /// response is deserialized from JSON and counts as a success only when ResponseCode is
        /// "000".
        /// </summary>
        DataServices service;
        /// <summary>
        /// Used only to look up the sender's mobile number from the GUID, inside GetMobileNumber.
        /// </summary>
        DBDataService dbservice;
        /// <summary>
        /// Also the page's BindingContext; supplies SIM info, SIM one's display name, the ICCID
        /// lookup and the dual-SIM check.
        /// </summary>
        SimMngtViewModel _simViewModel;
        string SimMode;
        /// <summary>
        /// Set in OnAppearing; forms the middle part of the SMS body and is written to the
        /// "IMEIsetting" secure-storage key after a verified send.
        /// </summary>
        string SmsImei;
        /// <summary>
        /// Set in OnAppearing; forms the first part of the SMS body and is passed as the device id
        /// in the GetToken request.
        /// </summary>
        string SmsDeviceId;
        string SmsImeiTwo;
        bool Dual;
        /// <summary>
        /// SIM one's display name, read again on each click after GetSimInfo, and passed to
        /// GetIccid to choose the SIM whose info is stored.
        /// </summary>
        string singlesimname;
        /// <summary>
        /// Reset to empty in the constructor, in OnAppearing and at the start of FetchGuidOnly; set
        /// from a "000" GUID response. Verifybutton2 treats an empty value as a failed fetch. It is
        /// also the last part of the SMS body.
        /// </summary>
        public string GuidData = "";
        public DBSingleSim()
        {
            InitializeComponent();


            // The view model instance is kept in a field as well, so the handlers below can call
            // it directly and use the same object the XAML binds to.
            _simViewModel = new SimMngtViewModel();
            BindingContext = _simViewModel;
            service = new DataServices(new RestClient());
            dbservice = new DBDataService(new DBRestClient());
            // The connection is opened with the path string shown here; DeviceInfo rows are read
            // and written through it.
            DbConn = new SQLiteAsyncConnection("");
            GuidData = "";

            // Handlers are attached once here, but the SmsImei and SmsDeviceId values they send
            // are only filled in by OnAppearing.
            verifybutton.Clicked += Verifybutton_Clicked;
            verifybutton2.Clicked += Verifybutton2_Clicked;
        }

        /// <summary>
        /// Runs the single-SIM flow. After the connectivity checks and the user's consent it
        /// fetches the GUID and sets the SMS recipient. On Android it sends the SMS, waits and
        /// checks it, stores the identifiers, then starts GetMobileNumber. On other platforms it
        /// starts GetMobileNumber as soon as SendSMS returns true. A non-"000" response only shows
        /// an alert, and may open the Play Store.
        /// </summary>
        public async Task GetGuid(string imei, string deviceid)
        {


            var wifi = ConnectionType.WiFi;
            var Internet = ConnectionType.Cellular;
            var connectionTypes = CrossConnectivity.Current.ConnectionTypes;
            var connectivity = CrossConnectivity.Current;
            // Checks run in order: airplane mode, then Wi-Fi (only when
            // FinUPIData.checkWifiConnection is set), then cellular. If the device is connected by
            // neither Wi-Fi nor cellular, none of the branches match and the method returns
            // without any message.
            if (DependencyService.Get<IAerplaneMode>().IsAirplaneModeOn())
            {
                await UserDialogs.Instance.ConfirmAsync("Please Turn off Aeroplane mode ", "You're Aeroplane Mode is turned on.", "OK", FinUPIData.msgCancel);

            }
            else if (connectivity.IsConnected && connectionTypes.Contains(wifi)
                && FinUPIData.checkWifiConnection)
            {
                await UserDialogs.Instance.ConfirmAsync("Please change connection Type to Cellular ", "You are connected to Wifi Network.", "OK", FinUPIData.msgCancel);

            }
            else if (connectivity.IsConnected && connectionTypes.Contains(Internet))
            {
                try
                {
                    var sent = false;

                    // If the user declines, nothing is fetched or sent and the method just ends.
                    if (await UserDialogs.Instance.ConfirmAsync("We need to send an SMS from your phone to verify your Mobile Number.", FinUPIData.BankName, "Send SMS", FinUPIData.msgCancel))
                    {
                        UserDialogs.Instance.ShowLoading("Please Wait...");

                        var item = await service.GetGuidDetails(imei, deviceid);

                        UserDialogs.Instance.HideLoading();
                        // If the JSON cannot be read, or the result is null, the error is caught
                        // by the outer catch, which shows the registration-problem toast.
                        var upiMainResponse = JsonConvert.DeserializeObject<UpiMainResponse>(item);

                        if (upiMainResponse.ResponseCode.Equals("000"))
                        {
                            GuidData = upiMainResponse.Response;
                            // When the server gives no VMN number, the fixed fallback number is
                            // used as the SMS recipient.
                            if (string.IsNullOrEmpty(upiMainResponse.VmnNumber))
                            {
                                FinUPIData.MSG_RECEIPENT = "9000000000";
                            }
                            else
                            {
                                FinUPIData.MSG_RECEIPENT = upiMainResponse.VmnNumber;
                            }


                            if (Device.RuntimePlatform == "Android")
                            {
                                try
                                {
                                    UserDialogs.Instance.ShowLoading("Please Wait ...");

                                    // The ICCID record is looked up before sending so it can be
                                    // saved once the send is verified. If it is null, reading
                                    // slodid later throws, and the inner catch shows the
                                    // SMS-problem toast.
                                    var Objectinfo = _simViewModel.GetIccid(singlesimname);
                                    // Body is SMSKEY + deviceId + "-" + imei + "-" + GUID; with
                                    // device id "abc", IMEI "123" and GUID "g1" it ends in
                                    // "abc-123-g1". The same string is rebuilt for the sent-item
                                    // check, so the two must stay identical.
                                    sent = await DependencyService.Get<ITelePhoney>().
                                    SendSMS("0", FinUPIData.MSG_RECEIPENT,
                                        FinUPIData.SMSKEY + SmsDeviceId + "-" + SmsImei + "-" + GuidData);
                                    // DeviceInfo is cleared whatever the send result was. If the
                                    // send then fails the checks below, no new row is saved, so
                                    // the table stays empty.
                                    await DbConn.DeleteAllAsync<DeviceInfo>();
                                    // The two 2-second waits (4 s in total) come before the
                                    // sent-items check and before FinUPIData.smsDeliverd is read
                                    // in the condition.
                                    await Task.Delay(2000);

                                    var SentItemVerificationCheck = DependencyService.Get<IClService>().SentItemVerification(FinUPIData.MSG_RECEIPENT,
                                        FinUPIData.SMSKEY + SmsDeviceId + "-" + SmsImei + "-" + GuidData);
                                    await Task.Delay(2000);

                                    // Binding continues only when SendSMS returned true,
                                    // FinUPIData.smsDeliverd is true and the message was found
                                    // among sent items. If any one is false, the user gets an
                                    // alert to try again.
                                    if (sent && FinUPIData.smsDeliverd
                                        & SentItemVerificationCheck)
                                    {
                                        // An empty IMEI deletes the stored key rather than storing
                                        // an empty value, so "IMEIsetting" either holds a real
                                        // value or is absent.
                                        if (!string.IsNullOrEmpty(SmsImei))
                                        {
                                            CrossSecureStorage.Current.SetValue("IMEIsetting", SmsImei);
                                        }
                                        else
                                        {
                                            CrossSecureStorage.Current.DeleteKey("IMEIsetting");
                                        }

                                        // The SIM's slot id from the ICCID record is stored under
                                        // "SendSMSSettings", or the key is deleted if its string
                                        // form is empty.
                                        if (!string.IsNullOrEmpty(Objectinfo.slodid.ToString()))
                                        {
                                            CrossSecureStorage.Current.SetValue("SendSMSSettings", Objectinfo.slodid.ToString());
                                        }
                                        else
                                        {
                                            CrossSecureStorage.Current.DeleteKey("SendSMSSettings");
                                        }
                                        // GetMobileNumber is started but not awaited, so
                                        // SaveItemAsync runs at once while GetMobileNumber sits in
                                        // its 10-second wait. Its own catch blocks handle its
                                        // errors.
                                        GetMobileNumber(GuidData);

                                        await DbConn.SaveItemAsync(Objectinfo);

                                    }
                                    else
                                    {
                                        UserDialogs.Instance.HideLoading();
                                        await UserDialogs.Instance.AlertAsync("Problem occured while sending SMS to the server. Please try again.", FinUPIData.BankName, "OK");

                                    }

                                }
                                catch (Exception ex)
                                {
                                    // Any failure in sending, deleting, checking or storing ends
                                    // here; the loading dialog is hidden and a toast is shown
                                    // instead of an alert.
                                    ex.ToString();
                                    UserDialogs.Instance.HideLoading();
                                    UserDialogs.Instance.Toast("Problem occured while sending SMS to the server. Please try again.");

                                }
                            }
                            else
                            {
                                // The non-Android path does no ICCID lookup, sent-item check,
                                // secure-storage write or DeviceInfo update. A true result from
                                // SendSMS alone leads to GetMobileNumber.
                                try
                                {
                                    // FinUPIData.isALBERIXLibOpened is set to true before the send
                                    // is attempted, whatever its result.
                                    FinUPIData.isALBERIXLibOpened = true;
                                    if (await DependencyService.Get<ITelePhoney>().
                                        SendSMS("0", FinUPIData.MSG_RECEIPENT,
                                            FinUPIData.SMSKEY + SmsDeviceId + "-" + SmsImei + "-" + GuidData))
                                    {
                                        // The "Processing..." dialog stays up while
                                        // GetMobileNumber waits, until that method shows its own
                                        // loading message and hides it.
                                        UserDialogs.Instance.ShowLoading("Processing...");

                                        GetMobileNumber(GuidData);

                                    }
                                    else
                                    {
                                        await UserDialogs.Instance.AlertAsync("Try Again", FinUPIData.BankName, "OK");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ex.ToString();
                                    UserDialogs.Instance.HideLoading();
                                    UserDialogs.Instance.Toast("Problem Occures while sending sms");
                                }

                            }


                        }
                        else
                        {
                            // The match is case-sensitive and covers only the listed forms.
                            // "Please update the app" matches "update" and opens the Play Store
                            // after the alert, but "UPDATE" would only show the alert.
                            if (upiMainResponse.Response.Contains("Download") || upiMainResponse.Response.Contains("download")
                              || upiMainResponse.Response.Contains("Update") || upiMainResponse.Response.Contains("update")
                              || upiMainResponse.Response.Contains("Play Store") || upiMainResponse.Response.Contains("PlayStore"))
                            {
                                await DisplayAlert(FinUPIData.BankName, upiMainResponse.Response, FinUPIData.msgOK);
                                DependencyService.Get<IPlayStore>().NavigateToPlayStore();
                            }
                            else
                            {
                                await DisplayAlert(FinUPIData.BankName, upiMainResponse.Response, FinUPIData.msgOK);
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    // This catch also covers deserialization errors and a null Response in the
                    // keyword check, so the loading dialog is always hidden here.
                    ex.ToString();
                    UserDialogs.Instance.HideLoading();
                    UserDialogs.Instance.Toast("Problem occured while device registration. Please try again.");
                }
            }
        }
        /// <summary>
        /// Fetches the GUID without asking the user or sending anything. It leaves GuidData empty
        /// on any failure, so the caller can tell success from failure by checking it.
        /// </summary>
        private async Task FetchGuidOnly(string imei, string deviceid)
        {
            GuidData = "";
            try
            {
                UserDialogs.Instance.ShowLoading("Please Wait...");
                // Deserializes straight from the awaited service call. A null or unreadable reply
                // throws and is caught below.
                var upiMainResponse = JsonConvert.DeserializeObject<UpiMainResponse>(await service.GetGuidDetails(imei, deviceid));
                UserDialogs.Instance.HideLoading();
                if (upiMainResponse.ResponseCode.Equals("000"))
                {
                    GuidData = upiMainResponse.Response;
                    // Same recipient rule as GetGuid: the VMN number when the server returns one,
                    // otherwise the fixed fallback number.
                    FinUPIData.MSG_RECEIPENT = string.IsNullOrEmpty(upiMainResponse.VmnNumber) ? "9000000000" : upiMainResponse.VmnNumber;
                }
                else
                {
                    // Unlike GetGuid, the alert is shown before the keyword check, so every error
                    // message is shown once, and the Play Store opens afterwards only on a match.
                    await DisplayAlert(FinUPIData.BankName, upiMainResponse.Response, FinUPIData.msgOK);
                    if (upiMainResponse.Response.Contains("Download") || upiMainResponse.Response.Contains("download")
                      || upiMainResponse.Response.Contains("Update") || upiMainResponse.Response.Contains("update")
                      || upiMainResponse.Response.Contains("Play Store") || upiMainResponse.Response.Contains("PlayStore"))
                    {
                        DependencyService.Get<IPlayStore>().NavigateToPlayStore();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are swallowed after hiding the loading dialog; GuidData stays empty and
                // the caller shows "GUID Blank".
                ex.ToString();
                UserDialogs.Instance.HideLoading();
            }
        }
        /// <summary>
        /// Asks the server which mobile number sent the SMS for this GUID and has the user confirm
        /// it. On Android it may compare the number with a stored one. Then it stores the number,
        /// requests a token using the stored challenge, and moves to the next page based on the
        /// forgot-PIN flag or the user-validation result.
        /// </summary>
        public async Task GetMobileNumber(string GuidData)
        {

            var wifi = ConnectionType.WiFi;
            var Internet = ConnectionType.Cellular;
            var connectionTypes = CrossConnectivity.Current.ConnectionTypes;
            var connectivity = CrossConnectivity.Current;
            if (DependencyService.Get<IAerplaneMode>().IsAirplaneModeOn())
            {
                await UserDialogs.Instance.ConfirmAsync("Please Turn off Aeroplane mode ", "You're Aeroplane Mode is turned on.", "OK", FinUPIData.msgCancel);

            }
            else if (connectivity.IsConnected && connectionTypes.Contains(wifi)
                && FinUPIData.checkWifiConnection)
            {
                await UserDialogs.Instance.ConfirmAsync("Please change connection Type to Cellular ", "You are connected to Wifi Network.", "OK", FinUPIData.msgCancel);

            }
            else if (connectivity.IsConnected && connectionTypes.Contains(Internet))
            {
                try
                {
                    // A fixed 10-second wait before the lookup, with no loading dialog shown
                    // during it; the lookup only starts afterwards.
                    await Task.Delay(10000);
                    UserDialogs.Instance.ShowLoading("Validating MobileNo....");

                    var data = await dbservice.GetMobileNumber(GuidData);
                    UserDialogs.Instance.HideLoading();
                    var _upiresponse = JsonConvert.DeserializeObject<UpiMainResponse>(data);


                    if (_upiresponse.ResponseCode.Equals("000"))
                    {

                        // DisplayAlert with two buttons returns true only for the OK button, so
                        // Cancel leads to the cancelled-binding message below.
                        var Check = await DisplayAlert(FinUPIData.BankName, "Your Mobile No is " + _upiresponse.Response, FinUPIData.msgOK, FinUPIData.msgCancel);
                        if (Check)
                        {

                            // This assigns the parameter, which hides the field of the same name,
                            // so the page's GuidData field keeps its value.
                            GuidData = "";
                            if (Device.RuntimePlatform == "Android")
                            {
                                // Because && binds tighter than ||, binding continues if there is
                                // no stored number, or the returned number equals the stored one,
                                // or both "IsRegisteredCustomer" and "Registered" are false. For
                                // example, stored "98xxxxxx01", returned "98xxxxxx02" and
                                // Registered "True" goes to the mismatch branch.
                                if (string.IsNullOrEmpty(CrossSecureStorage.Current.GetValue("MobileNoSetting")) ||
                                    _upiresponse.Response.Equals(string.IsNullOrEmpty(CrossSecureStorage.Current.GetValue("MobileNoSetting")) ? "" : CrossSecureStorage.Current.GetValue("MobileNoSetting"))
                                    || !Convert.ToBoolean(CrossSecureStorage.Current.GetValue("IsRegisteredCustomer")) && !Convert.ToBoolean(CrossSecureStorage.Current.GetValue("Registered")))
                                {


                                    FinUPIData.mobileNo = _upiresponse.Response;

                                    // An empty number from the server stops the flow before
                                    // anything is stored or any token is requested.
                                    if (string.IsNullOrEmpty(FinUPIData.mobileNo))
                                    {
                                        await UserDialogs.Instance.ConfirmAsync("Device binding failure since the mobile number was unable", FinUPIData.BankName, "OK");
                                        return;
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // The number is saved before the challenge is checked,
                                            // so it stays stored even if the flow stops at the
                                            // next check.
                                            CrossSecureStorage.Current.SetValue("MobileNoSetting", _upiresponse.Response);
                                            // The "NPCIUPIChallenge" value must already be in
                                            // secure storage; without it no token is requested and
                                            // the method returns.
                                            if (string.IsNullOrEmpty(CrossSecureStorage.Current.GetValue("NPCIUPIChallenge")))
                                            {
                                                await UserDialogs.Instance.ConfirmAsync("UPI Service for Challenge Disconnected:  ", FinUPIData.BankName, "OK");
                                                return;
                                            }
                                            else if (connectivity.IsConnected && connectionTypes.Contains(wifi)
                                                && FinUPIData.checkWifiConnection)
                                            {
                                                await UserDialogs.Instance.ConfirmAsync("Please change connection Type to Cellular ", "You are connected to Wifi Network.", "OK", FinUPIData.msgCancel);

                                            }

                                            else if (connectivity.IsConnected && connectionTypes.Contains(Internet))
                                            {

                                                UserDialogs.Instance.ShowLoading("Device Binding in Progress ....");
                                                // GetToken is sent with the confirmed number, the
                                                // stored challenge, the application id and
                                                // SmsDeviceId.
                                                var tokenResonse = await service.GetUpiListKeys("GetToken", FinUPIData.mobileNo, CrossSecureStorage.Current.GetValue("NPCIUPIChallenge"), FinUPIData.applicationid, SmsDeviceId);

                                                var upiMainResponseToken = JsonConvert.DeserializeObject<UpiMainResponse>(tokenResonse);
                                                UserDialogs.Instance.HideLoading();
                                                if (upiMainResponseToken.ResponseCode.Equals("000"))
                                                {
                                                    // The token is stored under "NPCIUPIToken" before
                                                    // any navigation, so the next pages can use it.
                                                    CrossSecureStorage.Current.SetValue("NPCIUPIToken", upiMainResponseToken.Response);
                                                    // In forgot-PIN mode, the registered-account lookup
                                                    // picks the page. A ResponseMessage of "Failure"
                                                    // sets virtualidForget to "1" and opens
                                                    // VirtualIDForgot; any other value opens
                                                    // ForgotPINWithAcc.
                                                    if (FinUPIData.IsForgotPIN)
                                                    {
                                                        var getAccounts = await service.GetRegisteredAccount();
                                                        var responseRegAccount = JsonConvert.DeserializeObject<UpiGetRegisteredAccountsResponse>(getAccounts);
                                                        if (responseRegAccount.ResponseMessage == "Failure")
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
                                                        // Outside forgot-PIN mode, ValidateUser decides:
                                                        // "000" opens AlreadyRegistered, anything else opens
                                                        // SetPassword, both pushed without animation.
                                                        var Result = await service.ValidateUser();
                                                        var final = JsonConvert.DeserializeObject<UpiMainResponse>(Result);
                                                        UserDialogs.Instance.HideLoading();
                                                        if (final.ResponseCode.Equals("000"))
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
                                                    // A failed token response shows the server's message
                                                    // as given and stays on this page.
                                                    await DisplayAlert(FinUPIData.BankName, upiMainResponseToken.Response, FinUPIData.msgOK);
                                                }


                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // The verify button is enabled again so the user can
                                            // retry. The trailing "1" in the message marks which
                                            // catch caught the error.
                                            ex.ToString();
                                            UserDialogs.Instance.HideLoading();
                                            verifybutton.IsEnabled = true;
                                            await DisplayAlert(FinUPIData.BankName, "Problem while device registration. Please try again. 1", FinUPIData.msgOK);

                                        }
                                    }
                                }
                                else if (!_upiresponse.Response.Equals(CrossSecureStorage.Current.GetValue("MobileNoSetting")))
                                {
                                    await DisplayAlert(FinUPIData.BankName, "Mobile number does not match with the registered mobile number. Please try again.", "OK");
                                }
                            }
                            else
                            {


                                // On non-Android platforms the stored-number comparison is
                                // skipped, and any non-empty confirmed number goes straight to
                                // storage and the token request.
                                FinUPIData.mobileNo = _upiresponse.Response;

                                if (string.IsNullOrEmpty(FinUPIData.mobileNo))
                                {
                                    await UserDialogs.Instance.ConfirmAsync("Device binding failure since the mobile number was unable", FinUPIData.BankName, "OK");
                                    return;
                                }
                                else
                                {
                                    try
                                    {
                                        CrossSecureStorage.Current.SetValue("MobileNoSetting", _upiresponse.Response);
                                        if (string.IsNullOrEmpty(CrossSecureStorage.Current.GetValue("NPCIUPIChallenge")))
                                        {
                                            await UserDialogs.Instance.ConfirmAsync("UPI Service for Challenge Disconnected:  ", FinUPIData.BankName, "OK");
                                            return;
                                        }
                                        else if (connectivity.IsConnected && connectionTypes.Contains(wifi)
                                            && FinUPIData.checkWifiConnection)
                                        {
                                            await UserDialogs.Instance.ConfirmAsync("Please change connection Type to Cellular ", "You are connected to Wifi Network.", "OK", FinUPIData.msgCancel);

                                        }

                                        else if (connectivity.IsConnected && connectionTypes.Contains(Internet))
                                        {


                                            UserDialogs.Instance.ShowLoading("Device Binding in Progress ....");
                                            var tokenResonse = await service.GetUpiListKeys("GetToken", FinUPIData.mobileNo, CrossSecureStorage.Current.GetValue("NPCIUPIChallenge"), FinUPIData.applicationid, SmsDeviceId);

                                            var upiMainResponseToken = JsonConvert.DeserializeObject<UpiMainResponse>(tokenResonse);
                                            // Unlike the Android branch, loading is hidden in each
                                            // outcome branch rather than straight after the token
                                            // call.
                                            if (upiMainResponseToken.ResponseCode.Equals("000"))
                                            {
                                                CrossSecureStorage.Current.SetValue("NPCIUPIToken", upiMainResponseToken.Response);
                                                if (FinUPIData.IsForgotPIN)
                                                {
                                                    var getAccounts = await service.GetRegisteredAccount();
                                                    var responseRegAccount = JsonConvert.DeserializeObject<UpiGetRegisteredAccountsResponse>(getAccounts);
                                                    if (responseRegAccount.ResponseMessage == "Failure")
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
                                                    var Result = await service.ValidateUser();
                                                    var final = JsonConvert.DeserializeObject<UpiMainResponse>(Result);
                                                    if (final.ResponseCode.Equals("000"))
                                                    {
                                                        UserDialogs.Instance.HideLoading();
                                                        await Navigation.PushAsync(new AlreadyRegistered(), false);



                                                    }
                                                    else
                                                    {
                                                        UserDialogs.Instance.HideLoading();
                                                        await Navigation.PushAsync(new SetPassword(), false);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                UserDialogs.Instance.HideLoading();
                                                await DisplayAlert(FinUPIData.BankName, upiMainResponseToken.Response, FinUPIData.msgOK);
                                            }


                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        ex.ToString();
                                        UserDialogs.Instance.HideLoading();
                                        verifybutton.IsEnabled = true;
                                        // The same cleanup as the Android branch: hide loading,
                                        // enable verify again, then show an alert.
                                        await DisplayAlert(FinUPIData.BankName, "Your device binding process is failed. Please Try Again.", FinUPIData.msgOK);

                                    }
                                }
                            }
                        }
                        else
                        {
                            // As above, this clears only the parameter. The user must start
                            // binding again from a verify button.
                            GuidData = "";
                            await DisplayAlert(FinUPIData.BankName, "Dear Customer you have cancel Device Binding Process,Kindly Do Device Binding Again", FinUPIData.msgOK);
                        }
                    }
                    else
                    {
                        // Same case-sensitive keyword rule as in GetGuid. On a match, the method
                        // returns right after opening the Play Store.
                        if (_upiresponse.Response.Contains("Download") || _upiresponse.Response.Contains("download")
                              || _upiresponse.Response.Contains("Update") || _upiresponse.Response.Contains("update")
                              || _upiresponse.Response.Contains("Play Store") || _upiresponse.Response.Contains("PlayStore"))
                        {
                            await DisplayAlert(FinUPIData.BankName, _upiresponse.Response, FinUPIData.msgOK);
                            DependencyService.Get<IPlayStore>().NavigateToPlayStore();
                            return;
                        }
                        else
                        {
                            await DisplayAlert(FinUPIData.BankName, _upiresponse.Response, FinUPIData.msgOK);
                        }

                    }
                }
                catch (Exception ex)
                {
                    // The outer catch covers the lookup, deserialization and confirmation steps;
                    // the trailing "2" in the message tells it apart from the inner catch.
                    ex.ToString();
                    UserDialogs.Instance.HideLoading();
                    verifybutton.IsEnabled = true;
                    await DisplayAlert(FinUPIData.BankName, "Problem while device registration. Please try again. 2", FinUPIData.msgOK);
                }
            }
            else
            {
                // Reached when the device is connected by neither Wi-Fi nor cellular, or not
                // connected at all.
                UserDialogs.Instance.Toast("Internal Server Error..");
            }
        }
        /// <summary>
        /// Single-SIM button handler: marks the flow as single-SIM, checks connectivity, and on
        /// Android refreshes SIM info and requires at least one SIM before calling GetGuid with the
        /// identifiers set in OnAppearing.
        /// </summary>
        async void Verifybutton_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Set before the connectivity checks, so FinUPIData.IsDual is false even when the
                // handler returns early.
                FinUPIData.IsDual = false;
                var wifi = ConnectionType.WiFi;
                var Internet = ConnectionType.Cellular;
                var connectionTypes = CrossConnectivity.Current.ConnectionTypes;
                var connectivity = CrossConnectivity.Current;
                if (DependencyService.Get<IAerplaneMode>().IsAirplaneModeOn())
                {
                    await UserDialogs.Instance.ConfirmAsync("Please Turn off Aeroplane mode ", "You're Aeroplane Mode is turned on.", "OK", FinUPIData.msgCancel);
                    return;
                }
                else if (connectivity.IsConnected && connectionTypes.Contains(wifi)
                    && FinUPIData.checkWifiConnection)
                {
                    await UserDialogs.Instance.ConfirmAsync("Please change connection Type to Cellular ", "You are connected to Wifi Network.", "OK", FinUPIData.msgCancel);
                    return;
                }
                else if (connectivity.IsConnected && connectionTypes.Contains(Internet))
                {



                    if (Device.RuntimePlatform == "Android")
                    {
                        // SIM info is read again on each click, so a SIM inserted or removed after
                        // the page appeared is taken into account.
                        await _simViewModel.GetSimInfo();
                        singlesimname = _simViewModel.SimOneDisplayName;
                        // SimList is a static list on the view model; when it is empty, only a
                        // toast is shown and no GUID is fetched.
                        if (SimMngtViewModel.SimList.Count == 0)
                        {
                            UserDialogs.Instance.Toast("Sim not found. Please Insert a SIM");
                        }
                        else
                        {
                            await GetGuid(SmsImei, SmsDeviceId);
                        }

                    }
                    else
                    {
                        // Other platforms skip the SIM check and go straight to GetGuid.
                        await GetGuid(SmsImei, SmsDeviceId);
                    }

                }
                else
                {
                    // Unlike GetGuid, this handler reports a lack of cellular connectivity with an
                    // alert.
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                    return;
                }

            }
            catch (Exception ex)
            {
                ex.ToString();
                // The trailing "3" in the message tells this catch apart from the others on the
                // page.
                UserDialogs.Instance.Toast("Problem occured while device registration. Please try again. 3");

            }
        }

        /// <summary>
        /// Second-button handler: on API levels above 21 it opens the dual-SIM page. On API 21 and
        /// below it runs the single-SIM flow here, using SIM one, with FetchGuidOnly followed by
        /// its own consent, send and checks.
        /// </summary>
        async void Verifybutton2_Clicked(object sender, EventArgs e)
        {
            // The BuildVersionCodes enum converts to its API number; for example, API 22 (value 22
            // > 21) opens DBDualSim, while API 21 stays on this page.
            if (Convert.ToInt32(Build.VERSION.SdkInt) > 21)
            {
                FinUPIData.IsDual = true;
                await Navigation.PushAsync(new DBDualSim(), false);
            }
            else
            {
                var wifi = ConnectionType.WiFi;
                var Internet = ConnectionType.Cellular;
                var connectionTypes = CrossConnectivity.Current.ConnectionTypes;
                var connectivity = CrossConnectivity.Current;
                if (DependencyService.Get<IAerplaneMode>().IsAirplaneModeOn())
                {
                    await UserDialogs.Instance.ConfirmAsync("Please Turn off Aeroplane mode ", "You're Aeroplane Mode is turned on.", "OK", FinUPIData.msgCancel);

                }
                else if (connectivity.IsConnected && connectionTypes.Contains(wifi)
                    && FinUPIData.checkWifiConnection)
                {
                    await UserDialogs.Instance.ConfirmAsync("Please change connection Type to Cellular ", "You are connected to Wifi Network.", "OK", FinUPIData.msgCancel);

                }
                else if (connectivity.IsConnected && connectionTypes.Contains(Internet))
                {

                    // As in the first handler, SIM info is refreshed and SIM one's display name is
                    // taken for the ICCID lookup.
                    await _simViewModel.GetSimInfo();
                    singlesimname = _simViewModel.SimOneDisplayName;

                    if (SimMngtViewModel.SimList.Count == 0)
                    {
                        UserDialogs.Instance.Toast("Sim not found. Please Insert a SIM");
                    }
                    else
                    {
                        // The GUID is fetched before the user is asked to send, the reverse of
                        // GetGuid's order. An empty GuidData afterwards means the fetch failed.
                        await FetchGuidOnly(SmsImei, SmsDeviceId);
                        if (!string.IsNullOrEmpty(GuidData))
                        {
                            var send = false;

                            // Declining here shows the try-again alert; in GetGuid, declining ends
                            // the flow silently.
                            if (await UserDialogs.Instance.ConfirmAsync("We need to send an SMS from your phone to verify your Mobile Number.", FinUPIData.BankName, "Send SMS", FinUPIData.msgCancel))
                            {
                                try
                                {
                                    // The delivery flag is cleared before sending, so the check
                                    // below cannot pass on a value left over from an earlier send.
                                    FinUPIData.smsDeliverd = false;
                                    UserDialogs.Instance.ShowLoading("Please Wait ...");

                                    var Objectinfo = _simViewModel.GetIccid(singlesimname);
                                    send = await DependencyService.Get<ITelePhoney>().
                                    SendSMS("0", FinUPIData.MSG_RECEIPENT,
                                        FinUPIData.SMSKEY + SmsDeviceId + "-" + SmsImei + "-" + GuidData);
                                    await DbConn.DeleteAllAsync<DeviceInfo>();
                                    // Here the waits total 5 seconds (3 + 2), one second longer
                                    // than in GetGuid, before the sent-items check and the
                                    // delivery-flag read.
                                    await Task.Delay(3000);

                                    var SentItemVerificationCheck = DependencyService.Get<IClService>().SentItemVerification(FinUPIData.MSG_RECEIPENT,
                                        FinUPIData.SMSKEY + SmsDeviceId + "-" + SmsImei + "-" + GuidData);
                                    await Task.Delay(2000);

                                    // The same three-way condition as in GetGuid: send result,
                                    // delivery flag and sent-item match must all be true.
                                    if (send && FinUPIData.smsDeliverd
                                        & SentItemVerificationCheck)
                                    { 
                                        if (!string.IsNullOrEmpty(SmsImei))
                                        {
                                            CrossSecureStorage.Current.SetValue("IMEIsetting", SmsImei);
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
                                        // As in GetGuid, this call is not awaited, so the device
                                        // info is saved while the mobile-number lookup is still
                                        // waiting.
                                        GetMobileNumber(GuidData);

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
                                await UserDialogs.Instance.AlertAsync(FINUPIMSG.TRYAGAIN, FinUPIData.BankName, FinUPIData.msgOK);
                            }
                        }
                        else
                        {
                            // Shown when FetchGuidOnly returned without a GUID, which includes
                            // failures it already reported with its own alert.
                            await UserDialogs.Instance.AlertAsync("GUID Blank", FinUPIData.BankName, FinUPIData.msgOK);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Prepares the page each time it appears: clears the GUID, loads SIM info, decides whether
        /// the dual-SIM button is shown, and fills in the identifiers used in the SMS body and
        /// token request.
        /// </summary>
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            // Clearing the GUID each time the page appears stops a new attempt from reusing one
            // from an earlier visit.
            GuidData = "";

            if (Device.RuntimePlatform == "Android")
            {
                await _simViewModel.GetSimInfo();


                // The result of CheckDual is kept in Dual, but the button's visibility depends on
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


                // On API 29 and above both IMEI fields take FinUPIData.deviceId. On lower levels
                // they take the default SIM id and imei1.
                if (Convert.ToInt32(Build.VERSION.SdkInt) >= 29)
                {
                    SmsImei = FinUPIData.deviceId;
                    SmsImeiTwo = FinUPIData.deviceId;
                }
                else
                {
                    SmsImei = FinUPIData.defaultSimId;
                    SmsImeiTwo = FinUPIData.imei1;

                }
                // The device id is the same on every Android API level, so on API 29+ the SMS
                // body's first and middle parts are the same value.
                SmsDeviceId = FinUPIData.deviceId;
            }
            else
            {
                // On other platforms the second button is both disabled and hidden, so only the
                // single-SIM path can be used.
                verifybutton.IsEnabled = true;
                await _simViewModel.GetSimInfo();
                verifybutton2.IsEnabled = false;
                verifybutton2.IsVisible = false;

                // The platform device id with dashes removed serves as both IMEI and device id;
                // for example, "AB-CD-12" becomes "ABCD12".
                SmsImei = DependencyService.Get<IPlatFormHelper>().Get_DeviceID().Replace("-", "");
                SmsDeviceId = SmsImei;
            }

        }
    }
}
