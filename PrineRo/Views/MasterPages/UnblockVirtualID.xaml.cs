/*
 * Shows the user's blocked virtual addresses and lets them unblock one by tapping it. When the
 * page appears, the GetBlockListvirtualAddress instance fetches the list and becomes the page's
 * binding source; if the fetch fails, a message label is shown instead. A tap checks the session
 * and the network, asks for confirmation, then sends the item's identifying fields through
 * DataServices. After the server's message is shown, the app's main page is replaced with
 * MasterMainPage.
 */
using System;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Model;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.MasterPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UnblockVirtualID : ContentPage
    {       
        private DataServices dataServices;
        /// <summary>
        /// Holds the fetched list and becomes the BindingContext once loading succeeds.
        /// </summary>
        private GetBlockListvirtualAddress _getblocklist;

        public UnblockVirtualID()
        {
            InitializeComponent();
            dataServices = new DataServices(new RestClient());
            _getblocklist = new GetBlockListvirtualAddress();
        }

        public async void OnPayeeSelect(object sender, ItemTappedEventArgs e)
        {
            // A false result means the session has expired, so the user goes straight to login and
            // no request is sent.
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                App.Current.MainPage = new NavigationPage(new NewLogin());
            }
            else if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    // The cast yields null for any other item type; reading its fields then
                    // throws, and the catch below handles that.
                    var data = e.Item as MainResponseBlockList_Child;
                    bool IsConfirm = await DisplayAlert(FinUPIData.BankName, "Do You Want to UnBlock VPA", FinUPIData.msgOK, FinUPIData.msgCancel);
                    if (IsConfirm)
                    {
                        Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Request in progress....");

                        // Only the mobile number, serial number and blocked address are copied
                        // into a fresh request object.
                        MainResponseBlockList_Child _Mainresponseunblock = new MainResponseBlockList_Child();
                        _Mainresponseunblock.MobileNumber = data.MobileNumber;
                        _Mainresponseunblock.SerialNumber = data.SerialNumber;
                        _Mainresponseunblock.BlockedVirtualAddress = data.BlockedVirtualAddress;
                        String response = await dataServices.UnblockVpa(_Mainresponseunblock);
                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                        // Invalid or null response text makes deserialization throw, which also
                        // lands in the catch block.
                        UpiMainResponse _upiMainResponse = JsonConvert.DeserializeObject<UpiMainResponse>(response);

                        // "000" marks success. Both branches show the server's Response text and
                        // then rebuild navigation from MasterMainPage.
                        if (_upiMainResponse.ResponseCode.Equals("000"))
                        {
                            await DisplayAlert(FinUPIData.BankName, _upiMainResponse.Response, FinUPIData.msgOK);
                            App.current.MainPage = new NavigationPage(new PrineRo.Views.MasterViews.MasterMainPage());
                        }
                        else
                        {
                            await DisplayAlert(FinUPIData.BankName, _upiMainResponse.Response, FinUPIData.msgOK);
                            App.current.MainPage = new NavigationPage(new PrineRo.Views.MasterViews.MasterMainPage());
                        }
                    }
                }
                catch (Exception)
                {
                    // Dismisses the loading dialog when an exception is thrown before the
                    // HideLoading call above is reached.
                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.TRYAGAIN, FinUPIData.msgOK);
                }
            }
            else
            {
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so instead of popping this page the root
            // page is replaced.
            App.current.MainPage = new NavigationPage(new PrineRo.Views.MasterViews.MasterMainPage());

            return true;
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Please wait...");

                // This runs on every appearance, so the list reloads each time. On failure
                // BindingContext is left unchanged.
                if (await _getblocklist.GetListOfBlockedVPA())
                {
                    lbl_msg.IsVisible = false;
                    this.BindingContext = _getblocklist;
                }
                else
                {
                    lbl_msg.IsVisible = true;
                }
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();

            }
            catch (Exception)
            {
                // Errors are swallowed; the page keeps whatever content it had.
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();

            }

        }
    }
}
