/*
 * Lets a user set a new PIN from a single submit button. A click first checks the session and
 * network, then validates the new PIN and confirm PIN held in the static FinUPIData values, one
 * rule at a time. Only when every rule passes does it send the new PIN through
 * DataServices.ResetPspPin and deserialize the JSON reply. A "000" response code shows the server
 * message and, if the user accepts it, clears the forgot-PIN flag and opens AlreadyRegistered. The
 * hardware back button always goes to MasterMainPage.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using ZXing.Net.Mobile.Forms;
using Plugin.Connectivity;
using Acr.UserDialogs;
using PrineRo.Helpers;
using Newtonsoft.Json;
using PrineRo.Model.RequestModel;
using PrineRo.Views.Registration;
using PrineRo.Views.MasterViews;

namespace PrineRo.Views.GenerateUpiPin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeLoginPIN : ContentPage
    {
        /// <summary>
        /// Created once in the constructor and used only by Submit_Clicked for the reset call.
        /// </summary>
        DataServices service;
        public ChangeLoginPIN()
        {
            InitializeComponent();
            submit.Clicked += Submit_Clicked;
            service = new DataServices(new RestClient());
        }

        /// <summary>
        /// Returning true consumes the back press, so the default navigation does not run and the
        /// main page is replaced instead.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            App.current.MainPage = new MasterMainPage();
            return true;
        }
        async void Submit_Clicked(object sender, EventArgs e)
        {
            try
            {
                // When sessionTimeOut returns false, the user is sent to NewLogin and no
                // validation or request happens.
                if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
                {
                    Application.Current.MainPage = new NewLogin();
                    return;
                }
                if (CrossConnectivity.Current.IsConnected)
                {

                    // Both error indicators are cleared first, so an error from an earlier click
                    // does not linger once the input is fixed.
                    newPin.FinIsValid = false;
                    confirm.FinIsValid = false;

                    if (string.IsNullOrEmpty(FinUPIData.PINTWO))
                    {
                        newPin.FinIsValid = false;
                        // Writing false before true makes the property change on every failed
                        // submit, even when it was already true.
                        newPin.FinIsValid = true;
                        newPin.FinErrorText = "Please Enter New PIN";
                        return;
                    }
                    else if (FinUPIData.PINTWO.Length != FinUPIData.PINLength)
                    {
                        newPin.FinIsValid = false;
                        newPin.FinIsValid = true;
                        newPin.FinErrorText = "Please Enter a valid " + FinUPIData.PINLength + " digit New PIN";
                        return;
                    }
                    else if (MainUtility.isIncremental(FinUPIData.PINTWO.ToString()) || MainUtility.isDecremental(FinUPIData.PINTWO.ToString()))
                    {
                        newPin.FinIsValid = false;
                        newPin.FinIsValid = true;
                        newPin.FinErrorText = "Please enter Strong password";
                        return;
                    }
                    else if (string.IsNullOrEmpty(FinUPIData.PINTHREE))
                    {
                        confirm.FinIsValid = false;
                        confirm.FinIsValid = true;
                        confirm.FinErrorText = "Please Enter Confirm PIN";
                        return;
                    }
                    else if (FinUPIData.PINTHREE.Length != FinUPIData.PINLength)
                    {
                        confirm.FinIsValid = false;
                        confirm.FinIsValid = true;
                        confirm.FinErrorText = "Please Enter a valid " + FinUPIData.PINLength + " digit Confirm PIN";
                        return;
                    }
                    else if (MainUtility.isIncremental(FinUPIData.PINTHREE.ToString()) || MainUtility.isDecremental(FinUPIData.PINTHREE.ToString()))
                    {
                        confirm.FinIsValid = false;
                        confirm.FinIsValid = true;
                        confirm.FinErrorText = "Please enter Strong password";
                        return;
                    }
                    else if (!FinUPIData.PINTHREE.Equals(FinUPIData.PINTWO))
                    {
                        confirm.FinIsValid = false;
                        confirm.FinIsValid = true;
                        confirm.FinErrorText = "New PIN and Confirm PIN should be same";
                        return;
                    }

                    // The loading overlay appears only after all local validation passes.
                    UserDialogs.Instance.ShowLoading("Request in Progress....");
                    string PspResponse = await service.ResetPspPin(FinUPIData.PINTWO);
                    UpiMainResponse PspMainResponse = JsonConvert.DeserializeObject<UpiMainResponse>(PspResponse);

                    // The overlay is hidden before either alert is shown.
                    UserDialogs.Instance.HideLoading();
                    if (PspMainResponse.ResponseCode.Equals("000"))
                    {
                        // The two-button alert returns true only for the OK choice; choosing
                        // Cancel leaves the user on this page with the flag unchanged.
                        if (await DisplayAlert(FinUPIData.BankName, PspMainResponse.Response, FinUPIData.msgOK, FinUPIData.msgCancel))
                        {
                            FinUPIData.IsForgotPIN = false;
                            Application.Current.MainPage = new AlreadyRegistered();
                        }
                    }
                    else
                    {
                        // For any code other than "000", the server's Response text is shown as
                        // is.
                        await DisplayAlert(FinUPIData.BankName, PspMainResponse.Response, "OK");
                    }

                }
                else
                {
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                }
            }
            catch (Exception)
            {
                // Any exception here, including one from the request or the JSON parse, only hides
                // the overlay, and no message is shown.
                UserDialogs.Instance.HideLoading();
            }

        }
    }
}
