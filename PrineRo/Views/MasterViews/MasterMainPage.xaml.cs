/*
 * A master-detail shell whose side-menu list drives navigation. Picking an item either replaces
 * the detail pane with a new page built from the item's target type, shows a help alert, or asks
 * to log out and swaps the app's root page for a login page. Apart from the help case, the
 * selection is cleared and the menu closed afterwards.
 */
using PrineRo.Helpers;
using PrineRo.Models.MasterPageModels;

using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.MasterViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterMainPage : MasterDetailPage
    {
        public MasterMainPage()
        {
            InitializeComponent();
            // This must follow InitializeComponent, because that call creates masterPage.
            this.masterPage.ListView.ItemSelected += ListView_ItemSelected;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            NavigationPage.SetHasNavigationBar(this, false);
        }

        private async void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

            try
            {
                var item = e.SelectedItem as MasterPageItem;

                if (item != null && item.Title != "Logout" && item.Title != "Help")
                {
                    // The target type needs a parameterless constructor and must derive from Page;
                    // otherwise the exception is swallowed by the catch below.
                    this.Detail = new NavigationPage((Page)Activator.CreateInstance(item.TargetType));

                    // Clearing the selection lets the same item be tapped again. It also re-raises
                    // this handler with a null item.
                    masterPage.ListView.SelectedItem = null;
                    IsPresented = false;

                }

                else
                {
                    // The help branch leaves the item selected and the menu open.
                    if (item != null && item.Title == "Help")
                    {
                        await this.DisplayAlert("Message", Helpers.HelpText.Main_menu_Help, "Ok");
                    }
                    else
                    {
                        if (item != null)
                        {
                            if(await this.DisplayAlert(PrineRo.ObvaTro.FinUPIData.BankName, "Do you want to logout?", "Yes", "No"))
                            {
                                Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Logout in progress");
                                // This replaces the whole root, so this master-detail page is
                                // discarded.
                                App.current.MainPage = new NavigationPage(new NewLogin());
                                masterPage.ListView.SelectedItem = null;
                                IsPresented = false;
                                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                            }

                            masterPage.ListView.SelectedItem = null;
                            IsPresented = false;
                        }

                        else
                        {

                            // This is reached when the selection is cleared to null, which
                            // re-enters this handler.
                            masterPage.ListView.SelectedItem = null;
                            IsPresented = false;
                        }
                    }
                }
            }
            catch(Exception)
            {

            }
        }
    }
}
