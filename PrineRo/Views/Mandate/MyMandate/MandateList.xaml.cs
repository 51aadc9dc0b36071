/*
 * Shows UPI mandates in a single list view that switches between the active, pending and completed
 * lists of a MandateListViewModel. OnAppearing loads all three histories, binds the view model and
 * starts on the pending list. It first loads pending payee details when FinUPIData.MandateListPage
 * is "true". Tapping a menu label swaps the list source and the indicator boxes and records the
 * choice in flag. Tapping a list item opens ActiveMandate with that item and flag.
 */
using System;
using Acr.UserDialogs;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using PrineRo.ObvaTro;
using Plugin.Connectivity;
using PrineRo.Helpers;
using ZXing.Net.Mobile.Forms;

namespace PrineRo.Views.Mandate.MyMandate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MandateList : ContentPage
    {
        private ViewModel.MandateListViewModel.MandateListModel mandate;
        /// <summary>
        /// Names the list now shown and is passed to ActiveMandate; it starts as "Pending" to match
        /// the list OnAppearing shows.
        /// </summary>
        private string flag = "Pending";
       
        private PayeeVM payeevm = new PayeeVM();
        /// <summary>
        /// The same instance is the page's BindingContext and supplies all three lists.
        /// </summary>
        private MandateListViewModel mlvm = new MandateListViewModel();

        public MandateList()
        {
            InitializeComponent();
        }

        public async void onTapped(object sender, ItemTappedEventArgs e)
        {
            // OnAppearing only reloads pending payee details when this is "true", so after this,
            // coming back to the page skips that reload.
            FinUPIData.MandateListPage = "false";
            // The as cast gives null when the item is not a UpiMandateList, and that null is
            // passed on.
            UpiMandateList selecteditem = e.Item as UpiMandateList;
           await Navigation.PushAsync(new ActiveMandate(selecteditem,flag));
        }


        public async void onMenuItemTap(object sender, EventArgs e)
        {

            // A false result replaces the whole MainPage with a login page rather than pushing
            // onto the stack.
            if (TSession.sessionTimeOut(FinUPIData.setOlderDate) == false)
            {
                Application.Current.MainPage = new NewLogin();
            }
            else
            {
                // When offline the tap is ignored and the current list stays.
                if (CrossConnectivity.Current.IsConnected)
                {
                    Label t;

                    // The handler serves both a StackLayout, whose first child must be the Label,
                    // and a bare Label; any other sender fails the cast.
                    if (sender.GetType() == typeof(StackLayout))
                    {
                        t = ((StackLayout)sender).Children[0] as Label;
                    }
                    else
                    {
                        t = (Label)sender;
                    }



                    // Only these exact upper-case texts change the list; any other text leaves it
                    // as it is.
                    switch (t.Text)
                    {
                        case "ACTIVE":
                            flag = "Active";
                            FinUPIData.MandateListPage = "false";

                            activeListId.ItemsSource = mlvm.ActiveMandateList;                           
                            box1.IsVisible = true;
                            box2.IsVisible = false;
                            box3.IsVisible = false;                           
                            break;
                        case "PENDING":
                            flag = "Pending";
                            FinUPIData.MandateListPage = "false";

                            activeListId.ItemsSource = mlvm.PendingMandateList;
                            box1.IsVisible = false;
                            box2.IsVisible = true;
                            box3.IsVisible = false;                 
                            break;

                        case "COMPLETED":
                            flag = "Completed";
                            FinUPIData.MandateListPage = "false";

                            activeListId.ItemsSource = mlvm.CompletedMandateList;
                            box1.IsVisible = false;
                            box2.IsVisible = false;
                            box3.IsVisible = true;
                            break;
                    }
                }
            }

        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            UserDialogs.Instance.ShowLoading();

            try
            {
                if (FinUPIData.MandateListPage == "true")
                {
                    await payeevm.GetAllPendingDetails();
                }

                // The three loads run in sequence; if one throws, the later loads and the binding
                // are skipped.
                await mlvm.mandateActiveHistory();
                await mlvm.mandateCompletedHistory();
                await mlvm.mandatePendingHistory();
                this.BindingContext = mlvm;
                activeListId.ItemsSource = mlvm.PendingMandateList;
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();

            }
            // This runs even after a failure, so the pending indicator is always shown on
            // appearing.
            flag = "Pending";
            box1.IsVisible = false;
            box2.IsVisible = true;
            box3.IsVisible = false;

            UserDialogs.Instance.HideLoading();
        }
    }
}
