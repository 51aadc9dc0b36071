/*
 * Asks the user to answer a security question and, if the service accepts the answer, moves on to
 * the login PIN change page. On each appearance the page loads the user's questions through the
 * view model, which is also its BindingContext. If that load reports false, it shows a toast and
 * replaces the app's main page with a registration page chosen by the virtualidForget flag. The
 * Next button sends the typed answer to ValidateSecurityAnswer and parses the JSON reply into
 * UpiMainResponse. Exceptions on either path only hide the loading dialog.
 */
using System;

using Xamarin.Forms;
using PrineRo.ViewModel;
using PrineRo.Model.RequestModel;
using Acr.UserDialogs;
using Newtonsoft.Json;

namespace PrineRo.Views
{
    public partial class VirtualIDForgot : ContentPage
    {
        /// <summary>
        /// Supplies the question shown on the page; GetSecurityQuestionsForUser in OnAppearing
        /// fills the values the bindings display.
        /// </summary>
        QusetionViewModel _QuestModel;
        DataService.DataServices service;
        public VirtualIDForgot()
        {
            InitializeComponent();
            service = new DataService.DataServices(new DataService.RestClient());
            // Subscribed once in the constructor, so repeated appearances of the same page add no
            // duplicate handlers.
            btnNext.Clicked += BtnNext_Clicked;
            _QuestModel = new QusetionViewModel();
            BindingContext = _QuestModel;
        }

        async void BtnNext_Clicked(object sender, EventArgs e)
        {
            // A null or empty answer never reaches the service; the entry shows its error text
            // instead.
            if (string.IsNullOrEmpty(ansEntry.FinEntryText))
            {
                ansEntry.FinIsValid = false;
                ansEntry.FinIsValid = true;
                ansEntry.FinErrorText = "Please Enter Answer";
            }
            else
            {
                try
                {
                    UserDialogs.Instance.ShowLoading("Request in Progress....");
                    string data = await service.ValidateSecurityAnswer(ansEntry.FinEntryText);
                    var main_res = JsonConvert.DeserializeObject<UpiMainResponse>(data);
                    UserDialogs.Instance.HideLoading();
                    // Only the exact code "000" counts as success; any other code shows the
                    // server's Response text in an alert and the page stays put.
                    if (main_res.ResponseCode.Equals("000"))
                    {
                        // Passing false pushes the next page without animation.
                        await Navigation.PushAsync(new GenerateUpiPin.ChangeLoginPIN(), false);
                    }
                    else
                    {
                        await DisplayAlert(ObvaTro.FinUPIData.BankName, main_res.Response, ObvaTro.FinUPIData.msgOK);
                    }
                }
                catch (Exception)
                {
                    UserDialogs.Instance.HideLoading();
                }
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                UserDialogs.Instance.ShowLoading("Loading data in progress....");
                bool status =await _QuestModel.GetSecurityQuestionsForUser();
                UserDialogs.Instance.HideLoading();
                if(status==false)
                {
                    UserDialogs.Instance.Toast("First Set Security " + ObvaTro.FINUPIMSG.TRYAGAIN);
                    // Values other than "1" or "2" leave the current page in place after the
                    // toast.
                    if (ObvaTro.FinUPIData.virtualidForget == "1")
                    {
                        App.current.MainPage = new NavigationPage(new RegistrationNew.DBSingleSim());
                    }
                    else if (ObvaTro.FinUPIData.virtualidForget == "2")
                    {
                        App.current.MainPage = new NavigationPage(new RegistrationNew.DBDualSim());
                    }
                }
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                ex.ToString();
            }
        }
    }
}
