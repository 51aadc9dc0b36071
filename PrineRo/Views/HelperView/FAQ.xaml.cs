/*
 * Fetches FAQ data each time the page appears, deserializes it and, on response code "000", binds
 * the entries to Faqlist; any other outcome alerts the user and sends them to a fresh login page.
 */
using System;
using PrineRo.Model;
using PrineRo.DataService;
using Newtonsoft.Json;
using Acr.UserDialogs;
using PrineRo.ObvaTro;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.HelperView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FAQ : ContentPage
    {
        DataServices service;
        /// <summary>
        /// The pre-built instance lets the catch block set ResponseCode even when deserialization
        /// throws.
        /// </summary>
        FAQRequest _upiresponse = new FAQRequest();
        public FAQ()
        {
            InitializeComponent();
            service = new DataServices(new RestClient());
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            UserDialogs.Instance.ShowLoading("Loading data in progress....");
            string response = await service.GetFAQDetails();
            try
            {
                _upiresponse = JsonConvert.DeserializeObject<FAQRequest>(response);
            }
            catch (Exception)
            {
                // Any non-"000" code forces the failure branch below.
                _upiresponse.ResponseCode = "Poor Network Connectivity(Request Timeout)";
            }
            // The null check covers JSON that deserializes to null, such as the literal null.
            if (_upiresponse != null && _upiresponse.ResponseCode == "000")
            {
                Faqlist.ItemsSource = _upiresponse.Response;

            }
            else
            {
                await DisplayAlert(FinUPIData.BankName, "No Faqs to Display", "OK");
                // Replacing MainPage discards the current navigation stack.
                App.current.MainPage = new NavigationPage(new NewLogin());
            }
            UserDialogs.Instance.HideLoading();
        }
    }
}
