/*
 * Shows a popup list of suggestions and reports the user's choice through static fields rather
 * than a return value. A confirmed tap stores the chosen item's text and sets a flag before
 * closing, while the exit button closes after its own confirmation.
 */
using PrineRo.DataService;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;
using System.Collections.Generic;
using PrineRo.Model.RequestModel;

namespace PrineRo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VirtualSugg : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Written on every tap before the confirmation, so it can hold an item the user then
        /// cancelled; check Ispage first.
        /// </summary>
        public static string selectedVirtualId;
        /// <summary>
        /// Set to true only when a tapped item is confirmed; this class never resets it to false.
        /// </summary>
        public static bool Ispage;
        DataServices service;
        UpiMainRequest regValue = new UpiMainRequest();
        public VirtualSugg(List<Suggestion> suggListdata)
        {
          
            InitializeComponent();
            virtualList.ItemsSource = suggListdata;
            service = new DataServices(new RestClient());

            virtualList.ItemTapped += VirtualList_ItemTapped;
            exitButtons.Clicked += ExitButton_Clicked;

        }

        async void ExitButton_Clicked(object sender, EventArgs e)
        {
            var respons = await DisplayAlert("Confirm Details", "Do you want to Exit?", "Confirm", "Cancel");
            if (respons)
            {
                await Navigation.PopPopupAsync();
            }
        }

        async void VirtualList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {

                selectedVirtualId = (e.Item as Suggestion).suggitem;
                // DisplayAlert returns true for Confirm and false for Cancel.
                var response = await DisplayAlert("Confirm Details", "Do you want to Proceed With (  " + selectedVirtualId + " )", "Confirm", "Cancel");
                if (response)
                {
                    Ispage = true;
                    await Navigation.PopPopupAsync();
                }
            }
            catch (Exception)
            {

            }

        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
