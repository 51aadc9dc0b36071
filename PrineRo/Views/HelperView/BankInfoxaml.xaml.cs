/*
 * Handles taps on a help page's contact entries. Each handler first passes FinUPIData.setOlderDate
 * to TSession.sessionTimeOut and, on false, replaces the app's root page with NewLogin. Otherwise,
 * only while CrossConnectivity reports a connection, it sets the shared
 * FinUPIData.isALBERIXLibOpened flag and hands a web, mailto or tel URI to the platform. The back
 * button switches the root page to AlreadyRegistered.
 */
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Views.Registration;
using Plugin.Connectivity;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.HelperView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BankInfoxaml : ContentPage
    {
        public BankInfoxaml()
        {
            InitializeComponent();
        }

        void TapGestureRecognizer_Tapped_1(object sender, System.EventArgs e)
        {
            // A false result sends the user to login; assigning MainPage replaces the whole
            // navigation stack rather than pushing a page, so this page cannot be returned to with
            // back.
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                App.Current.MainPage = new NewLogin();
            }
            else
            {

                // With no connection the tap does nothing and shows no message.
                if (CrossConnectivity.Current.IsConnected)
                {

                    try
                    {
                        // The flag is set before OpenUri runs, so it is already true even when
                        // OpenUri throws and the exception is caught below.
                        FinUPIData.isALBERIXLibOpened = true;
                        Device.OpenUri(new Uri("https://www.examplebank.example/"));
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
        }

        void EmailTapped(object sender, System.EventArgs e)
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
                    catch (Exception ex)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Same steps as EmailTapped; only the mailto address differs.
        /// </summary>
        void EmailTapped1(object sender, System.EventArgs e)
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
                        Device.OpenUri(new Uri("mailto:customercare@otherbank.example"));
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
        }

        void ContactTapped(object sender, System.EventArgs e)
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
                        // A tel URI asks the platform to open the dialer with this number rather
                        // than place the call directly.
                        Device.OpenUri(new Uri("tel:022-55501234"));
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // The base result is ignored; returning true marks the press as handled, so the
            // default back navigation does not run and only the root page swap takes effect.
            base.OnBackButtonPressed();
            App.current.MainPage = new AlreadyRegistered();
            return true;
        }
    }
}
