/*
 * Turns taps on a contact page into external links: a website, social pages, two email addresses
 * and a phone number handed to the platform through Device.OpenUri. All handlers except the first
 * one run the same guard: if TSession.sessionTimeOut returns false for FinUPIData.setOlderDate,
 * the app's main page is replaced with the login page. Otherwise, the link opens only when a
 * network connection is reported. Every handler sets the shared FinUPIData.isALBERIXLibOpened flag
 * before it opens a link.
 */
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Views.MasterViews;
using Plugin.Connectivity;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.HelperView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BankCotact : ContentPage
    {
        public BankCotact()
        {
            InitializeComponent();
        }
        /// <summary>
        /// One handler serves three tap targets and picks the link by comparing the sender with the
        /// named stacks. It has no session or connectivity check. A sender that matches none of the
        /// stacks still sets the flag but opens nothing.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            FinUPIData.isALBERIXLibOpened = true;
            if (sender.Equals(webstackk))
            {
                Device.OpenUri(new Uri("https://www.examplebank.example/"));
            }
           else if (sender.Equals(twiterstack))
            {
                Device.OpenUri(new Uri("https://twitter.com/examplebankonline?lang=en"));
            }
           
           else if (sender.Equals(fbstack))
            {
                Device.OpenUri(new Uri("https://www.facebook.com/ExampleBank/?fref=ts"));
            }

        }
        private void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            // A false result from the session check ends here: the login page replaces the whole
            // main page, so this page and its links are dropped.
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                App.Current.MainPage = new NewLogin();
            }
            else
            {
                // When no connection is reported, the tap does nothing and shows no message.
                if (CrossConnectivity.Current.IsConnected)
                {
                    // Any exception from building or opening the URI is swallowed, so a failed
                    // launch leaves the user on this page without feedback.
                    try
                    {
                        FinUPIData.isALBERIXLibOpened = true;
                        Device.OpenUri(new Uri("https://www.examplebank.example/"));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        private void EmailTapped(object sender, EventArgs e)
        {
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                App.Current.MainPage = new NewLogin();
            }
            else
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    try
                    {
                        FinUPIData.isALBERIXLibOpened = true;
                        Device.OpenUri(new Uri("mailto:response@examplebank.example"));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        /// <summary>
        /// This follows the same steps as EmailTapped, but it uses a different recipient address.
        /// </summary>
        private void EmailTapped1(object sender, EventArgs e)
        {

            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                App.Current.MainPage = new NewLogin();
            }
            else
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    try
                    {
                        FinUPIData.isALBERIXLibOpened = true;
                        Device.OpenUri(new Uri("mailto:customercare@examplebank.example"));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// The tel URI asks the platform to start a call, using the same session and connectivity
        /// guard as the other handlers.
        /// </summary>
        private void ContactTapped(object sender, EventArgs e)
        {
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                App.Current.MainPage = new NewLogin();
            }
            else
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    try
                    {
                        FinUPIData.isALBERIXLibOpened = true;
                        Device.OpenUri(new Uri("tel:022-00000000"));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
            // This replaces the main page instead of popping back a step, so the master page is
            // rebuilt each time.
            App.current.MainPage = new MasterViews.MasterMainPage();
            // Returning true marks the back press as handled, so the platform does not run its own
            // back navigation after the page swap.
            return true;
        }
       
	}
}
