/*
 * Security-answer check for password recovery: Next compares the typed answer with SecAnswer,
 * shows an inline error on a blank entry, opens UpdateNewPassword on an exact match, and shows an
 * alert otherwise.
 */
using PrineRo.DataService;
using PrineRo.ObvaTro;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NicknameForgotPassword : ContentPage
    {
        string SecAnswer;
        DataServices service;
        public NicknameForgotPassword()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent, which creates btnNext.
            btnNext.Clicked += BtnNext_Clicked;
            service = new DataServices(new RestClient());
        }

        private async void BtnNext_Clicked(object sender, EventArgs e)
        {
            // The blank check runs first; the later == match is ordinal and case-sensitive.
            if (String.IsNullOrEmpty(secansId.FinEntryText))
            {
                secansId.FinIsValid = true;
                secansId.FinErrorText = "Enter Security Answer";
            }
            else if (secansId.FinEntryText == SecAnswer)
                await Navigation.PushAsync(new UpdateNewPassword(), false);
            else
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.VALIDANS, FinUPIData.msgOK);
        }
    }
}
