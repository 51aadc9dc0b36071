/*
 * Resets the mandate request form each time the page appears, then loads payees and accounts
 * behind a loading dialog and binds them to the pickers. The back button is handled by popping the
 * page.
 */
using System;
using System.Linq;
using PrineRo.Model.PublicService.Response;
using PrineRo.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;

namespace PrineRo.Views.Mandate.RequestMandate
{
    public partial class RequestMandateDetails : ContentPage
    {
        protected override async void OnAppearing()
        {
            // The form's selection state is cleared so the page starts fresh when it reappears
            // after navigation.
            UsedPayee = false;
            OtherACCheckBox.IsChecked = false;
            vpaPayeeEntry.IsEnabled = false;
            Payeeselect = false;
            Payeesthere = false;
            dataa = "1";
            try
            {
                UserDialogs.Instance.ShowLoading("Fetching your Accounts..");
                // The button is re-enabled here because an earlier failed fetch leaves it
                // disabled.
                requestButton.IsEnabled = true;
                await payeevm.GetAllDetails();
                UserDialogs.Instance.HideLoading();
                // Only payees with TransactionType 0 are listed, and only by name.
                vpaPayees_.ItemsSource = payeevm.AllPayees.Where(x => x.TransactionType == 0).Select(a => a.Name);
                creditAccList.ItemsSource = payeevm.MaskedAccounts;
            }
            catch (Exception)
            {
                // The dialog is also hidden on failure, so a failed fetch does not leave it
                // showing.
                UserDialogs.Instance.HideLoading();
                requestButton.IsEnabled = false;
                UserDialogs.Instance.Alert("Unable to fetch your accounts. Please try again.");
            }
            
        }

        protected override bool OnBackButtonPressed()
        {            
            Navigation.PopAsync();
            // Returning true marks the press as handled.
            return true;
        }
    }
}
