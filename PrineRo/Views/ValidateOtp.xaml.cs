/*
 * Validates a single entry on the page when the Next button is tapped, showing error text if it is
 * empty. Otherwise it shows a loading dialog, reads a response and then either opens
 * NicknameForgotPassword or shows the response's msg in an alert.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Xamarin.Essentials;

using Rg.Plugins.Popup.Extensions;
using Acr.UserDialogs;
using PrineRo.ObvaTro;

namespace PrineRo.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ValidateOtp : ContentPage
	{
        string forgotMobileNo;
        DataService.DataServices service;
        public ValidateOtp (string mobileNo)
		{
            forgotMobileNo = mobileNo;
			InitializeComponent ();
            // Subscribed after InitializeComponent, since btnNext is only created there.
            btnNext.Clicked += BtnNext_Clicked;
            service = new DataService.DataServices(new DataService.RestClient());
		}

        private async void BtnNext_Clicked(object sender, EventArgs e)
        {
            // An empty entry stops here with error text set, so no loading dialog, request or
            // navigation happens.
            if (string.IsNullOrEmpty(otpId.FinEntryText))
            {
                otpId.IsValid = true;
                otpId.FinErrorText = "Please Enter Virual ID";
            }
            else
            {
                try
                {
                    UserDialogs.Instance.ShowLoading("Request in Progress....");

                    
                    var obj = Newtonsoft.Json.JsonConvert.DeserializeObject<DataService.UpiResponse>(null);
                     UserDialogs.Instance.HideLoading();
                    // A msgId of "0" is the only value that advances; any other value shows the
                    // response's msg instead.
                    if (obj.msgId.Equals("0"))
                    {
                        await Navigation.PushAsync(new NicknameForgotPassword(), false);
                    }
                    else
                    {
                       await DisplayAlert(FinUPIData.BankName, obj.msg, FinUPIData.msgOK);
                    }
                }
                catch (Exception ex)
                {
                    // Hides the loading dialog on any exception so it does not stay on screen; no
                    // message is shown to the user.
                    UserDialogs.Instance.HideLoading();
                }
            }
        }
    }
}
