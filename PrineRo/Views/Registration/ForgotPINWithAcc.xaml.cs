/*
 * A page that asks the user to retype their default account number before moving on to
 * ChangeLoginPIN. Each time the page appears, OnAppearing fetches the registered accounts and
 * stores the masked and full numbers of the default account in two fields. The masked number is
 * shown to the user. BtnSubmit_Clicked compares the typed entry with the stored full number and
 * pushes ChangeLoginPIN only on an exact match.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using PrineRo.Components;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Model.PublicService.Response;
using PrineRo.ViewModel;
using PrineRo.Views.GenerateUpiPin;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgotPINWithAcc : ContentPage
    {
        private DBAccountDetails _dbViewModel;
        private DataServices service;
        string MaskedDefAcc = "";
        string UnMaskedDefAcc = "";
        /// <summary>
        /// Set in the constructor and cleared on the first OnAppearing, so the confirmation alert
        /// shows once per page instance while the account reload runs on every appearance.
        /// </summary>
        bool RunOnce;
        public ForgotPINWithAcc()
        {
            InitializeComponent();
            _dbViewModel = new DBAccountDetails();
            service = new DataServices(new RestClient());
            btnSubmit.Clicked += BtnSubmit_Clicked;
            RunOnce = true;
        }

        private async void BtnSubmit_Clicked(object sender, EventArgs e)
        {
            try
            {
                UserDialogs.Instance.ShowLoading("Validation in Progress ....");
                await Task.Delay(1000);
                // An empty entry marks the control with an error and returns before any
                // comparison.
                if (String.IsNullOrEmpty(UnMaskedAccount.FinEntryText))
                {
                    UnMaskedAccount.FinIsValid = true;
                    UnMaskedAccount.FinErrorText = "Please enter your account number";
                    UserDialogs.Instance.HideLoading();
                    return;
                }
                // This is an ordinal string match against the number stored by OnAppearing, so the
                // entry must match character for character.
                if (UnMaskedAccount.FinEntryText == UnMaskedDefAcc)
                {
                    UserDialogs.Instance.HideLoading();
                    await Navigation.PushAsync(new ChangeLoginPIN(), false);
                    return;
                }
                else
                {
                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert(FinUPIData.BankName, "Incorrect Details Entered!", FinUPIData.msgOK);
                }
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                UpiGetRegisteredAccountsResponse _upiresponse = null;
                if (RunOnce)
                {
                    RunOnce = false;
                    await DisplayAlert(FinUPIData.BankName, "Please confirm your Account Number", "OK");
                }
                UserDialogs.Instance.ShowLoading("Loading..");
                string output = await service.GetRegisteredAccount();
                try
                {
                    _upiresponse = JsonConvert.DeserializeObject<UpiGetRegisteredAccountsResponse>(output);
                }
                catch (Exception)
                {
                    // A substitute response whose ResponseCode is not "000" makes the lookup below
                    // skip, so the stored account values stay as they were.
                    _upiresponse = new UpiGetRegisteredAccountsResponse();
                    _upiresponse.ResponseCode = "Poor Network Connectivity(Request Timeout)";
                    _upiresponse.ResponseMessage = FINUPIMSG.COMMON_ERROR;
                    UserDialogs.Instance.Toast(FINUPIMSG.COMMON_ERROR);
                }
                if (_upiresponse.ResponseCode.Equals("000"))
                {
                    foreach (var acc in _upiresponse.Response)
                    {
                        // Only the first account flagged "Y" is taken; if none is flagged, both
                        // fields keep their previous values, which are empty on the first load.
                        if (acc.IsDefault == "Y")
                        {
                            MaskedDefAcc = acc.MaskedAccountNumber;
                            UnMaskedDefAcc = acc.AccountNumber;
                            break;
                        }
                    }
                }
                MaskedAccount.Text = MaskedDefAcc;
                UserDialogs.Instance.HideLoading();
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
            }
        }
    }
}
