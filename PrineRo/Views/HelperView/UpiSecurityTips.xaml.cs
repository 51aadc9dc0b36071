/*
 * Gives a content page whose eight event handlers each open one fixed YouTube link with the
 * platform's default URI handler. Every handler follows the same path: it first asks the
 * connectivity plugin whether the device has a network connection and, only if it does, calls
 * Device.OpenUri. With no connection the call returns silently. Exceptions from the launch are
 * caught by an inner handler and any from the connectivity check by an outer one, so neither
 * reaches the caller. The handlers share no state and can run in any order or repeatedly.
 */
using Plugin.Connectivity;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.HelperView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpiSecurityTips : ContentPage
    {
        /// <summary>
        /// The constructor only loads the compiled XAML layout; no other setup is needed because
        /// the handlers keep no fields.
        /// </summary>
        public UpiSecurityTips()
        {
            // InitializeComponent must run before the page is shown, since it builds the controls
            // and attaches any handlers named in the markup.
            InitializeComponent();
           
        }
    /// <summary>
    /// The (object, EventArgs) signature lets this method serve as a standard event handler; the
    /// sender and arguments are never read.
    /// </summary>
    private void Gujrati(object sender, EventArgs e)
        {
            try
            {
                // When IsConnected is false the method ends without opening anything and without
                // telling the user.
                if (CrossConnectivity.Current.IsConnected)
                {
                    try
                    {
                        // Device.OpenUri hands the address to the operating system, which opens it
                        // in the browser or a registered app while this page stays in place
                        // underneath.
                        Device.OpenUri(new Uri("https://youtu.be/BTYd9XgSKBk"));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        /// <summary>
        /// Same connectivity check and nested catch as the Gujrati handler, differing only in the
        /// link it opens.
        /// </summary>
        private void Bengali(object sender, EventArgs e)
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    try
                    {
                        Device.OpenUri(new Uri("https://youtu.be/Fms2wCMkrxI"));
                    }
                    catch (Exception)
                    {
                    }
                   
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        private void Kannada(object sender, EventArgs e)
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    try
                    {
                        Device.OpenUri(new Uri("https://youtu.be/H1Mk4Wjj1DI"));
                    }
                    catch (Exception)
                    {
                    }
                  
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        /// <summary>
        /// As with the other handlers, nothing here depends on which control raised the event.
        /// </summary>
        private void Telugu(object sender, EventArgs e)
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    try
                    {
                        Device.OpenUri(new Uri("https://youtu.be/-YFSfNP6yR4"));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        private void Tamil(object sender, EventArgs e)
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    try
                    {
                        Device.OpenUri(new Uri("https://youtu.be/2EGHCd0-UNg"));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        private void Marathi(object sender, EventArgs e)
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    try
                    {
                        Device.OpenUri(new Uri("https://youtu.be/SlcURyB0FGQ"));
                    }
                    catch (Exception)
                    {
                    }
                  
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        /// <summary>
        /// A tap while offline does nothing, so repeated taps only launch once a connection is
        /// reported.
        /// </summary>
        private void Hindi(object sender, EventArgs e)
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    try
                    {
                        Device.OpenUri(new Uri("https://youtu.be/g-Mfbk4j0Y8"));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        /// <summary>
        /// Adding another language means copying this handler with a new link and referencing its
        /// name from the XAML event attribute.
        /// </summary>
        private void English(object sender, EventArgs e)
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    try
                    {
                        Device.OpenUri(new Uri("https://youtu.be/X0-QiPD4kqs"));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
    }
}
