/*
 * Handles taps on a contact page by opening a web page, social profile, mail composer or phone
 * dialer through Device.OpenUri, and sends the back button to a new login page. Each handler sets
 * the shared static flag ObvaTro.FinUPIData.isALBERIXLibOpened to true just before it opens a URI.
 * Every handler except TapGestureRecognizer_Tapped first passes ObvaTro.FinUPIData.setOlderDate to
 * TSession.sessionTimeOut, and then opens its URI only when CrossConnectivity reports a
 * connection.
 */
using PrineRo.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;
using System;
namespace PrineRo.Views.MasterPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactUs : ContentPage
    {

        public ContactUs()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returning true marks the back press as handled, so the platform's default back
        /// navigation does not run; the whole navigation stack is replaced by a fresh one rooted at
        /// NewLogin.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Application.Current.MainPage = new NavigationPage(new NewLogin());
            return true;
        }

        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            ObvaTro.FinUPIData.isALBERIXLibOpened = true;
            // Equals compares the sender with the XAML-named elements. If the sender matches none
            // of them, no URI opens, but the flag above has already been set.
            if (sender.Equals(webstackk))
            {
                Xamarin.Forms.Device.OpenUri(new Uri("https://www.examplebank.example/"));
            }
            else if (sender.Equals(twiterstack))
            {
                Xamarin.Forms.Device.OpenUri(new Uri("https://twitter.com/ExampleBank"));
            }
            else if (sender.Equals(fbstack))
            {
                Xamarin.Forms.Device.OpenUri(new Uri("https://www.facebook.com/ExampleBankLtd/"));
            }
        }

        void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            // When sessionTimeOut returns false, the user goes to NewLogin and the handler returns
            // before the connectivity check, so no URI is opened.
            if (!TSession.sessionTimeOut(ObvaTro.FinUPIData.setOlderDate))
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
                return;
            }
            // Without a connection nothing happens and the user sees no message. Any exception
            // from building or opening the URI is discarded by the empty catch.
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    ObvaTro.FinUPIData.isALBERIXLibOpened = true;
                    Xamarin.Forms.Device.OpenUri(new Uri("https://www.examplebank.example/"));
                }
                catch (Exception)
                {
                }
            }
        }
        void EmailTapped(object sender, EventArgs e)
        {
            if (!TSession.sessionTimeOut(ObvaTro.FinUPIData.setOlderDate))
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
                return;
            }
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    ObvaTro.FinUPIData.isALBERIXLibOpened = true;
                    Xamarin.Forms.Device.OpenUri(new Uri("mailto:enquiry@examplebank.example"));
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Follows the same steps as EmailTapped and opens the same mailto address.
        /// </summary>
        void EmailTapped1(object sender, EventArgs e)
        {

            if (!TSession.sessionTimeOut(ObvaTro.FinUPIData.setOlderDate))
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
                return;
            }
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    ObvaTro.FinUPIData.isALBERIXLibOpened = true;
                    Device.OpenUri(new Uri("mailto:enquiry@examplebank.example"));
                }
                catch (Exception)
                {
                }
            }
        }
        void ContactTapped(object sender, EventArgs e)
        {
            if (!TSession.sessionTimeOut(ObvaTro.FinUPIData.setOlderDate))
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
                return;
            }
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    ObvaTro.FinUPIData.isALBERIXLibOpened = true;
                    // The tel scheme passes the number to the platform's phone handler rather than
                    // placing the call directly.
                    Xamarin.Forms.Device.OpenUri(new Uri("tel:000-0000000"));
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
