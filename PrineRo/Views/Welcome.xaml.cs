/*
 * Loads every payee through the view model each time the page appears, covering the wait with a
 * loading dialog.
 */
using System;
using Acr.UserDialogs;
using PrineRo.Helpers;
using PrineRo.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Welcome : ContentPage
    {
       PayeeVM payeevm = new PayeeVM();
        public Welcome()
        {
            InitializeComponent();
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            UserDialogs.Instance.ShowLoading("Fetching your Payees..");
            // The dialog is hidden only after this fetch completes.
            await payeevm.GetAllPayees();
            UserDialogs.Instance.HideLoading();
        }
    }
}
