/*
 * Shows a popup with three filter buttons, and each button records its choice in the shared static
 * ObvaTro.FinUPIData.FilterOption before closing the popup. Code that reads that field after the
 * popup closes sees the last choice made.
 */
using System;
using PrineRo.DataService;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.HelperView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilterOption : PopupPage
    {
        public static string selectedVirtualId;
        private DataServices service;
        public FilterOption()
        {
            InitializeComponent();
            service = new DataServices(new RestClient());
            // The buttons are created by InitializeComponent, so the handlers can only be attached
            // after it has run.
            dateButton.Clicked += DateButton_Clicked;
            AmountButton.Clicked += AmountButton_Clicked;
            VPAButton.Clicked += VPAButton_Clicked;
        }

        private void VPAButton_Clicked(object sender, EventArgs e)
        {
            ObvaTro.FinUPIData.FilterOption = "VPA";
            Navigation.PopPopupAsync();
        }

        private void AmountButton_Clicked(object sender, EventArgs e)
        {
            ObvaTro.FinUPIData.FilterOption = "Amount";
            Navigation.PopPopupAsync();

        }

        private void DateButton_Clicked(object sender, EventArgs e)
        {
            // The stored strings differ in case ("DATE", "Amount", "VPA"), so code that reads them
            // must compare exactly.
            ObvaTro.FinUPIData.FilterOption = "DATE";
            Navigation.PopPopupAsync();
        }
    }
}
