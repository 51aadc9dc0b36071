/*
 * Each time the page appears, it clears any earlier payee choice, loads payee and account details
 * behind a loading dialog, then fills the payee picker and the credit account list; if loading
 * fails, an error alert is shown instead. The hardware back button pops this page.
 */
using System;
using System.Linq;
using Acr.UserDialogs;
using PrineRo.Helpers;
using PrineRo.Model.PublicService.Response;
using PrineRo.ViewModel;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace PrineRo.Views.SendMoney
{
    public partial class RequestMoney : ContentPage
    {
        protected override async void OnAppearing()
        {
            UsedPayee = false;
            OtherACCheckBox.IsChecked = false;
            vpaPayeeEntry.IsEnabled = false;
            Payeeselect = false;
            Payeesthere = false;
            dataa = "1";

            
            try
            {

                UserDialogs.Instance.ShowLoading("Fetching your Accounts..");
                accReq.FinSelectedIndex = 2;
                requestButton.IsEnabled = true;
                await payeevm.GetAllDetails();
                UserDialogs.Instance.HideLoading();
                // Only payees with TransactionType 0 are listed, and only their names.
                vpaPayees_.ItemsSource = payeevm.AllPayees.Where(x => x.TransactionType == 0).Select(a => a.Name);
                creditAccList.ItemsSource = payeevm.MaskedAccounts;

            }
            catch (Exception) 
            {
                // The loading dialog is hidden here as well, because an exception from
                // GetAllDetails skips the earlier hide.
                UserDialogs.Instance.HideLoading();
                await DisplayAlert("Error", "Unable to fetch your accounts. Please try again.", "OK");
            }
        }

        protected override bool OnBackButtonPressed()
        {

            this.Navigation.PopAsync();
            // Returning true marks the back press as handled, so the PopAsync call is the only
            // navigation that happens.
            return true;
        }
    }
}
