/*
 * Checks a new password and its confirmation, then shows a bank alert and moves to the next page.
 * Validation stops at the first failing field, which receives the error text; only when both
 * entries match does it read a response, whose msgId picks success or a failure message.
 */
using System;
using PrineRo.Components;
using PrineRo.DataService;
using PrineRo.ViewModel;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdateNewPassword : ContentPage
    {
        DBAccountDetails _bdModel;
        DataServices service;
        public UpdateNewPassword()
        {
            InitializeComponent();
            // The handler is attached after InitializeComponent, since btnUpdate exists only once
            // the XAML has loaded.
            btnUpdate.Clicked += BtnUpdate_Clicked;
            _bdModel = new DBAccountDetails();
            service = new DataServices(new RestClient());
        }

        async void BtnUpdate_Clicked(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(newpassid.FinEntryText))
            {
                // Setting FinIsValid to true goes together with FinErrorText to show the message
                // on this field.
                newpassid.FinIsValid = true;
                newpassid.FinErrorText = "Please enter New password";
            }
            else if (string.IsNullOrEmpty(conpassid.FinEntryText))
            {
                conpassid.FinIsValid = true;
                conpassid.FinErrorText = "Please enter Confirm password";
            }
            else if (!newpassid.FinEntryText.Equals(conpassid.FinEntryText))
            {
                conpassid.FinIsValid = true;
                conpassid.FinErrorText = "New password and Confirm Password should be same";
            }
            else
            {
                var response = JsonConvert.DeserializeObject<UpiResponse>((string)null);
                // A msgId of "0" takes the success path; any other value shows response.msg.
                if (response.msgId.Equals("0"))
                {
                    // DisplayAlert returns true only when the OK button is tapped.
                    if (await DisplayAlert(ObvaTro.FinUPIData.BankName, ObvaTro.FINUPIMSG.CHANGEPIN, ObvaTro.FinUPIData.msgOK, ObvaTro.FinUPIData.msgCancel))
                    {
                        // This flag picks the already-registered screen; any other value opens
                        // NewLogin, both pushed without animation.
                        if(ObvaTro.FinUPIData.FORGOTPASS =="ALREADYREGSISTER" )
                        {
                            await Navigation.PushAsync(new Registration.AlreadyRegistered(), false);
                        }
                        else
                        {
                            await Navigation.PushAsync(new NewLogin(), false);
                        }
                        
                    }
                }
                else
                {
                    await DisplayAlert(ObvaTro.FinUPIData.BankName, response.msg, "OK", " ");
                }

            }
        }
    }
}
