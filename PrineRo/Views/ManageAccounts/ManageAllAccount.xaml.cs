/*
 * Lists the user's registered UPI accounts and lets them change each one through an action sheet.
 * Each time the page appears it reloads the accounts through the DBAccountDetails view model,
 * which is also its binding context. If none exist, it offers to go to bank selection. Tapping an
 * account checks the session and connectivity, then sends a request built from the tapped item
 * through DataServices and parses the JSON reply. On response code "000" it refreshes the list,
 * deletes the local SQLite row or replaces the app's root page. Buttons in each row copy, save or
 * share a text summary of that row's account.
 */
using Acr.UserDialogs;
using DorviRel.UPI.CommonObjects.Enums;
using DorviRel.UPI.CommonObjects.PublicService.Request;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using static PrineRo.Helpers.DBAcces;
using PrineRo.Interface;
using PrineRo.Model.PublicService.Response;
using PrineRo.ViewModel;
using PrineRo.Views.AddBankAccount;
using PrineRo.Views.MasterViews;
using PrineRo.Views.Registration;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.SecureStorage;
using SQLite;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.ManageAccounts
{
    public partial class ManageAllAccount : ContentPage
    {
        /// <summary>
        /// View model that loads the account rows. Its bddatamainsource collection is what the list
        /// shows after each reload.
        /// </summary>
        DBAccountDetails _bdViewModel;
        List<UpiRegisteredAccounts> DefautList = new List<UpiRegisteredAccounts>();
        /// <summary>
        /// Request sender for every account action. It is built once in the constructor around a
        /// new RestClient.
        /// </summary>
        DataServices service;
        string fileName;
        UpiGetRegisteredAccountsResponse upiReg;
        /// <summary>
        /// Assigned from DAUtil.GetDBConnection only just before a local row is deleted, after a
        /// successful deregister or delink.
        /// </summary>
        SQLiteConnection _connection;
        /// <summary>
        /// Sets up the view model, the service and the ItemTapped handler. Any exception thrown
        /// here is ignored, so the page can still open with some of these left unset.
        /// </summary>
        public ManageAllAccount()
        {
            try
            {

                InitializeComponent();
                _bdViewModel = new DBAccountDetails();
                service = new DataServices(new RestClient());
                upiReg = new UpiGetRegisteredAccountsResponse();
                BindingContext = _bdViewModel;
                manageAccountList.ItemTapped += ManageAccountList_ItemTapped;
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Only shows a hint telling the user to tap an account. It changes nothing.
        /// </summary>
        public async void OnEllipsisClick(Object sender, EventArgs e)
        {
            await DisplayAlert(FinUPIData.BankName, "Tap on Particular Account?", FinUPIData.msgOK);
        }


        /// <summary>
        /// Handles a tap on an account row. Every action reads its request fields from the tapped
        /// item, and every server reply is parsed as UpiListKeysResponse, checking only
        /// ResponseCode and Response.
        /// </summary>
        private async void ManageAccountList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // When TSession.sessionTimeOut returns false for FinUPIData.setOlderDate, the whole
            // navigation stack is replaced by the login page and no action is offered.
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
            }
            else
            {
                // Offline taps skip the action sheet entirely and go straight to the network error
                // alert at the end.
                if (CrossConnectivity.Current.IsConnected)
                {
                    try
                    {
                        UpiRegisteredAccounts _manageAccount = e.Item as UpiRegisteredAccounts;
                        // The cancel slot is labelled msgOK and the destruction slot msgCancel.
                        // Choosing either returns that label, and dismissing returns null, so none
                        // of the branches match and nothing is sent.
                        string answer = await DisplayActionSheet(FinUPIData.BankName, FinUPIData.msgOK, FinUPIData.msgCancel, new string[] { "DEREGISTER VIRTUALID", "DELINK ACCOUNT", "SET DEFAULT", "ACTIVE", "INACTIVE" });

                        // Marks the account inactive by reusing the set-default request type with
                        // Status InActive and sending it through SetAccountStatus.
                        if (answer == "INACTIVE")
                        {
                            var _upiSetDefAccount = new UpiSetDefaultAccountRequest();
                            _upiSetDefAccount.MobileNumber = _manageAccount.MobileNumber;
                            _upiSetDefAccount.VirtualId = _manageAccount.VirtualId;
                            _upiSetDefAccount.AccountNumber = _manageAccount.AccountNumber;
                            _upiSetDefAccount.AccountType = _manageAccount.AccountType;
                            _upiSetDefAccount.Ifsc = _manageAccount.Ifsc;
                            _upiSetDefAccount.Status = SetDefaultAccountStatus.InActive;

                            // The loader only wraps the network call. If the call or parsing
                            // throws, the catch block at the end hides it instead.
                            UserDialogs.Instance.ShowLoading("Request in progress....");
                            var _dsRes = await service.SetAccountStatus(_upiSetDefAccount);
                            UserDialogs.Instance.HideLoading();

                            // A reply that is not valid JSON, or that has a null ResponseCode,
                            // throws here or on the next line and ends in the generic try-again
                            // alert.
                            var _dsResponse = JsonConvert.DeserializeObject<UpiListKeysResponse>(_dsRes);
                            if (_dsResponse.ResponseCode.Equals("000"))
                            {
                                // The server's message is replaced with a fixed success text in
                                // this branch only. The ACTIVE and SET DEFAULT branches show the
                                // server text as received.
                                _dsResponse.Response = "Account status set to inactive successfully!";
                                await DisplayAlert(FinUPIData.BankName, _dsResponse.Response, FinUPIData.msgOK);
                                UserDialogs.Instance.ShowLoading("Loading in progress....");
                                // The reload has to finish before ItemsSource is reassigned, so
                                // the list picks up the new status from bddatamainsource.
                                await _bdViewModel.collectDBDeatailsNew();

                                manageAccountList.ItemsSource = _bdViewModel.bddatamainsource;
                                UserDialogs.Instance.HideLoading();
                            }
                            else
                            {
                                await DisplayAlert(FinUPIData.BankName, _dsResponse.Response, FinUPIData.msgOK);
                                return;
                            }
                        }
                        else if (answer == "ACTIVE")
                        {
                            // Same as the INACTIVE branch but with Status Active, and the server's
                            // own message is shown on success.
                            var _upiSetDefAccount = new UpiSetDefaultAccountRequest();
                            _upiSetDefAccount.MobileNumber = _manageAccount.MobileNumber;
                            _upiSetDefAccount.VirtualId = _manageAccount.VirtualId;
                            _upiSetDefAccount.AccountType = _manageAccount.AccountType;
                            _upiSetDefAccount.AccountNumber = _manageAccount.AccountNumber;
                            _upiSetDefAccount.Ifsc = _manageAccount.Ifsc;
                            _upiSetDefAccount.Status = SetDefaultAccountStatus.Active;

                            UserDialogs.Instance.ShowLoading("Request in progress....");
                            var _dsRes = await service.SetAccountStatus(_upiSetDefAccount);
                            UserDialogs.Instance.HideLoading();

                            var _dsResponse = JsonConvert.DeserializeObject<UpiListKeysResponse>(_dsRes);
                            if (_dsResponse.ResponseCode.Equals("000"))
                            {
                                await DisplayAlert(FinUPIData.BankName, _dsResponse.Response, FinUPIData.msgOK);
                                UserDialogs.Instance.ShowLoading("Loading in progress....");
                                await _bdViewModel.collectDBDeatailsNew();
                                manageAccountList.ItemsSource = _bdViewModel.bddatamainsource;
                                UserDialogs.Instance.HideLoading();
                            }
                            else
                            {
                                await DisplayAlert(FinUPIData.BankName, _dsResponse.Response, FinUPIData.msgOK);
                                return;
                            }
                        }
                        else if (answer == "SET DEFAULT")
                        {
                            var _upiSetDefAccount = new UpiSetDefaultAccountRequest();
                            _upiSetDefAccount.MobileNumber = _manageAccount.MobileNumber;
                            _upiSetDefAccount.VirtualId = _manageAccount.VirtualId;
                            _upiSetDefAccount.AccountNumber = _manageAccount.AccountNumber;
                            _upiSetDefAccount.Ifsc = _manageAccount.Ifsc;
                            _upiSetDefAccount.AccountType = _manageAccount.AccountType;

                            // A Status of "0" is treated as inactive, and the request is refused
                            // locally before anything is sent.
                            if (_manageAccount.Status == "0")
                            {
                                await DisplayAlert(FinUPIData.BankName, "You can not set Inactive Account as Default !!!", FinUPIData.msgOK);
                                return;
                            }
                            UserDialogs.Instance.ShowLoading("Request in progress....");
                            // Unlike the status branches, this request carries no Status value and
                            // goes through DeafaultAccount.
                            var _dsRes = await service.DeafaultAccount(_upiSetDefAccount);
                            UserDialogs.Instance.HideLoading();

                            var _dsResponse = JsonConvert.DeserializeObject<UpiListKeysResponse>(_dsRes);
                            if (_dsResponse.ResponseCode.Equals("000"))
                            {
                                await DisplayAlert(FinUPIData.BankName, _dsResponse.Response, FinUPIData.msgOK);
                                UserDialogs.Instance.ShowLoading("Loading in progress....");
                                await _bdViewModel.collectDBDeatailsNew();
                                manageAccountList.ItemsSource = _bdViewModel.bddatamainsource;
                                UserDialogs.Instance.HideLoading();
                            }
                            else
                            {
                                await DisplayAlert(FinUPIData.BankName, _dsResponse.Response, FinUPIData.msgOK);
                                return;
                            }
                        }
                        else if (answer == "DEREGISTER VIRTUALID")
                        {
                            // Blocks deregistering the virtual id whose part before '@' equals the
                            // stored mobile number minus its first two characters. For example,
                            // mobileNo "9155512" gives "55512", which matches "55512@bank". An id
                            // with no '@' is compared whole.
                            if (FinUPIData.mobileNo.Substring(2) == _manageAccount.VirtualId.Split('@')[0])
                            {
                                await DisplayAlert(FinUPIData.BankName, "You cannot delete this virtual id!", FinUPIData.msgOK);
                                return;
                            }
                            // Nothing is sent unless the user picks msgyes, which makes
                            // DisplayAlert return true.
                            if (await DisplayAlert(FinUPIData.BankName, "Deregister VPA will not allow to use this VPA for next 2 years  Do you want to continue ?", FinUPIData.msgyes, FinUPIData.msgNo))
                            {
                                var _upiSetDefAccount = new UpiSetDefaultAccountRequest();
                                _upiSetDefAccount.MobileNumber = _manageAccount.MobileNumber;
                                _upiSetDefAccount.VirtualId = _manageAccount.VirtualId;
                                _upiSetDefAccount.AccountNumber = _manageAccount.AccountNumber;
                                _upiSetDefAccount.Ifsc = _manageAccount.Ifsc;
                                UserDialogs.Instance.ShowLoading("Request in progress....");
                                var _dsRes = await service.DelinkVirtualId(_upiSetDefAccount);
                                UserDialogs.Instance.HideLoading();

                                var _dsResponse = JsonConvert.DeserializeObject<UpiListKeysResponse>(_dsRes);
                                if (_dsResponse.ResponseCode.Equals("000"))
                                {
                                    // The local row is deleted by its primary key ID so the stored
                                    // list matches the server.
                                    _connection = DAUtil.GetDBConnection();
                                    _connection.Delete<UpiRegisteredAccounts>(_manageAccount.ID);
                                    await DisplayAlert(FinUPIData.BankName, _dsResponse.Response, FinUPIData.msgOK);
                                    manageAccountList.ItemsSource = _bdViewModel.bddatamainsource;

                                    // Clears the registered-customer flag in both secure storage
                                    // and Settings before leaving this page.
                                    CrossSecureStorage.Current.SetValue("IsRegisteredCustomer", "false");
                                    Settings.IsRegisteredCustomer = false;
                                    // The intent filter update runs only on Android.
                                    if (Device.RuntimePlatform == "Android")
                                    {
                                        DependencyService.Get<IPlatFormHelper>().UpdateIntentFilter();
                                    }
                                    // The root page is replaced rather than pushed, so the user
                                    // cannot navigate back to this list.
                                    App.current.MainPage = new NavigationPage(new AlreadyRegistered());

                                }
                                else
                                {
                                    await DisplayAlert(FinUPIData.BankName, _dsResponse.Response, FinUPIData.msgOK);
                                }
                            }
                            else
                            {
                                // Declining the confirmation sends nothing. This only makes sure
                                // no loader stays visible.
                                UserDialogs.Instance.HideLoading();
                            }
                        }
                        else if (answer == "DELINK ACCOUNT")
                        {
                            // An account whose IsDefault is "Y" cannot be delinked, and no request
                            // is sent for it.
                            if (_manageAccount.IsDefault.Equals("Y"))
                            {
                                await DisplayAlert(FinUPIData.BankName, "You cannot Delink your Default Account!", FinUPIData.msgOK);
                            }
                            else
                            {
                                var _upiSetDefAccount = new UpiSetDefaultAccountRequest();
                                _upiSetDefAccount.MobileNumber = _manageAccount.MobileNumber;
                                _upiSetDefAccount.VirtualId = _manageAccount.VirtualId;
                                _upiSetDefAccount.AccountNumber = _manageAccount.AccountNumber;
                                _upiSetDefAccount.Ifsc = _manageAccount.Ifsc;

                                UserDialogs.Instance.ShowLoading("Request in progress....");
                                var _dsRes = await service.DeRegisterAccount(_upiSetDefAccount);
                                UserDialogs.Instance.HideLoading();

                                var _dsResponse = JsonConvert.DeserializeObject<UpiListKeysResponse>(_dsRes);
                                if (_dsResponse.ResponseCode.Equals("000"))
                                {
                                    _connection = DAUtil.GetDBConnection();
                                    _connection.Delete<UpiRegisteredAccounts>(_manageAccount.ID);
                                    await DisplayAlert(FinUPIData.BankName, "Delinked Account Successfully!", FinUPIData.msgOK);
                                    // Resets navigation to the main page after a delink instead of
                                    // refreshing this list in place.
                                    App.current.MainPage = new NavigationPage(new MasterMainPage());
                                }
                                else
                                {
                                    await DisplayAlert(FinUPIData.BankName, _dsResponse.Response, FinUPIData.msgOK);
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Hides any loader left open by a failed call before showing the generic
                        // try-again message.
                        UserDialogs.Instance.HideLoading();
                        await DisplayAlert(FinUPIData.BankName, FINUPIMSG.TRYAGAIN, FinUPIData.msgOK);
                    }
                }
                else
                {
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.msgOK);
                }
            }
        }
        public void SetActiveInactiveAccount()
        {
        }


        /// <summary>
        /// Copies a text summary of the row's account, taken from the tapped button's binding
        /// context, to the clipboard through the platform helper.
        /// </summary>
        public void OnCopyData(Object sender, EventArgs e)
        {
            try
            {
                var _copydata = ((Button)sender).BindingContext as UpiRegisteredAccounts;
                // For a row with CustomerName "A" and VirtualId "x@y", the text starts "AVirtual
                // Address - x@y". The bank name, masked account number and IFSC follow on separate
                // lines.
                string copyData = _copydata.CustomerName + "Virtual Address - " + _copydata.VirtualId + Environment.NewLine + "Bank Name - " + _copydata.BankName + Environment.NewLine + "Account No - " + _copydata.MaskedAccountNumber + Environment.NewLine + "IFSC - " + _copydata.Ifsc;
                DependencyService.Get<IPlatFormHelper>().CopyToClipboard(copyData);
            }
            catch (Exception)
            {

            }
            // The toast sits outside the try block, so it is shown even when building or copying
            // the text throws.
            UserDialogs.Instance.Toast("Copied to Clipboard");
        }
        /// <summary>
        /// Builds the same summary text as OnCopyData and passes it to the platform file saver
        /// together with the fileName field. As with the copy, the "Saved" toast appears whatever
        /// the outcome.
        /// </summary>
        public void Save_Clicked(Object sender, EventArgs e)
        {
            try
            {
                var _save = ((Button)sender).BindingContext as UpiRegisteredAccounts;
                string save = _save.CustomerName + "Virtual Address - " + _save.VirtualId + Environment.NewLine + "Bank Name - " + _save.BankName + Environment.NewLine + "Account No - " + _save.MaskedAccountNumber + Environment.NewLine + "IFSC - " + _save.Ifsc;
                DependencyService.Get<ISaveFile>().SaveFile(fileName, save);
            }
            catch (Exception)
            {

            }
            UserDialogs.Instance.Toast("Saved");
        }
        /// <summary>
        /// Builds the summary with the virtual id in place of the customer name and hands it to the
        /// platform share service with an empty second argument. No toast is shown.
        /// </summary>
        private void Send_Clicked(Object sender, EventArgs e)
        {
            try
            {
                var _save = ((Button)sender).BindingContext as UpiRegisteredAccounts;
                string send = _save.VirtualId + "Virtual Address - " + _save.VirtualId + Environment.NewLine + "Bank Name - " + _save.BankName + Environment.NewLine + "Account No - " + _save.MaskedAccountNumber + Environment.NewLine + "IFSC - " + _save.Ifsc;
                DependencyService.Get<IIShare>().Share(send, "");
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Reloads the accounts every time the page appears, including after returning from another
        /// page. Any exception here is ignored.
        /// </summary>
        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();

                UserDialogs.Instance.ShowLoading("Loading in progress....");
                await _bdViewModel.collectDBDeatailsNew();
                // An empty result offers to start adding an account instead of showing an empty
                // list.
                if (_bdViewModel.bddatamainsource.Count == 0)
                {
                    // Choosing "Ok" makes DisplayAlert return true and replaces the root page with
                    // bank selection. Cancelling leaves the empty page open.
                    if (await DisplayAlert(FinUPIData.BankName, "You Don't Have Account For this mobile Number", "Ok", FinUPIData.msgCancel))
                    {
                        App.current.MainPage = new NavigationPage(new SelectBank());
                    }
                }
                UserDialogs.Instance.HideLoading();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Returning true consumes the hardware back press. The root is replaced with the main page
        /// instead of popping this one.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            App.current.MainPage = new NavigationPage(new MasterMainPage());
            return true;
        }


    }
}
