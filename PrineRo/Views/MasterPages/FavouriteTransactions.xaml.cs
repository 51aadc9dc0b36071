/*
 * Guards the two favourite-transaction pages, one for sending money and one for collecting it,
 * behind a session check and a connectivity check. Each tap handler first checks the session, then
 * checks connectivity, and only then pushes its page. The back-button override decides between
 * popping a page and calling the menu helper.
 */
using PrineRo.Helpers;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static PrineRo.ObvaTro.CommonFunctions;
using static PrineRo.ObvaTro.FinUPIData;
using static PrineRo.ObvaTro.FINUPIMSG;

namespace PrineRo.Views.MasterPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FavouriteTransactions : ContentPage
    {
        public FavouriteTransactions()
        {
            InitializeComponent();
        }
        public async void FavouriteSendMoneyTranTapped(object sender, EventArgs e)
        {
            // When sessionTimeOut returns false, MainPage is replaced by a new NavigationPage
            // rooted at NewLogin, which drops the current navigation stack, and the handler stops.
            if (!TSession.sessionTimeOut(setOlderDate))
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
                return;
            }

            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    IReadOnlyList<Page> navStack = Navigation.NavigationStack;

                    // Comparing the top page's type stops repeated taps from stacking a second
                    // copy of the send page; passing false to PushAsync turns off the animation.
                    if (navStack[navStack.Count - 1].GetType() != typeof(FvaouriteSendMoneyTransaction))
                    {
                        await Navigation.PushAsync(new FvaouriteSendMoneyTransaction(), false);
                    }

                }
                catch(Exception ex)
                {

                }
            }
            else
            {
                await DisplayAlert(BankName, NETWORK_ERROR, TryAgain);
            }
        }

        public async void FavouriteCollectMoneyTranTapped(object sender, EventArgs e)
        {
            if (!TSession.sessionTimeOut(setOlderDate))
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
                return;
            }

            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    IReadOnlyList<Page> navStack = Navigation.NavigationStack;

                    // The same top-of-stack check as the send handler, applied here to the collect
                    // page.
                    if (navStack[navStack.Count - 1].GetType() != typeof(FavoriteCollectMoneyTransactions))
                    {
                        await Navigation.PushAsync(new FavoriteCollectMoneyTransactions(), false);
                    }
                }
                catch (Exception ex)
                {

                }
            }
            else
            {
                await DisplayAlert(BankName, NETWORK_ERROR, TryAgain);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // A stack of one page leaves nothing to pop, so OnlyMasterPageMenu is called instead.
            if (Navigation.NavigationStack.ToList().Count == 1)
            {
                OnlyMasterPageMenu();
            }
            else
            {
                Navigation.PopAsync();
            }

            // Returning true marks the back press as handled, so the platform's default back
            // behaviour does not also run.
            return true;
        }
    }
}
