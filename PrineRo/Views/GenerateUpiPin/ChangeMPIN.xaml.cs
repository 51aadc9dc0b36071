/*
 * Implements a page where the user changes their login PIN. The submit handler first checks the
 * session and network. It then validates the current, new and confirm PIN in a fixed order,
 * stopping at the first rule that fails and showing that rule's message on the matching control.
 * On Android the PINs are read from FinUPIData.PINONE, PINTWO and PINTHREE; on iOS they come from
 * each control's FinEntryText. When every rule passes, the current and confirm PINs go to
 * DataServices.ChangePspPin and the JSON reply decides whether the app returns to NewLogin or
 * shows an error.
 */
using System;

using System.Net.Mail;
using Xamarin.Forms;

using Newtonsoft.Json;


using Acr.UserDialogs;
using PrineRo.Model;
using PrineRo.DataService;
using PrineRo.Model.RequestModel;
using Plugin.Permissions.Abstractions;
using Plugin.Permissions;
using Plugin.Media.Abstractions;
using Plugin.Media;
using Xamarin.Essentials;

using PrineRo.Components;
using PrineRo.ObvaTro;
using PrineRo.Helpers;

using Plugin.Connectivity;

namespace PrineRo.Views.GenerateUpiPin
{
    public partial class ChangeMPIN : ContentPage
    {
        /// <summary>
        /// Created in the constructor over a new RestClient; it is read only by Submit_Clicked when
        /// every validation rule has passed.
        /// </summary>
        DataServices service;

        /// <summary>
        /// Raw JSON text returned by ChangePspPin; it is overwritten on each successful submit
        /// before being deserialized.
        /// </summary>
        String appchangeData = "";
        FinMpinEntryNew fmen = new FinMpinEntryNew();
        FinMpinEntryTwo fmeTwo = new FinMpinEntryTwo();
        FinMpinEntryThree fmeThree = new FinMpinEntryThree();
       

        public ChangeMPIN()
		{
            try
            {
                InitializeComponent();
            }
            catch(Exception e)
            {
               
            }
         

            // Subscribed after InitializeComponent because submit is a control declared in the
            // page markup.
            submit.Clicked += Submit_Clicked;

            service = new DataServices(new RestClient());

        }
        /// <summary>
        /// The checks run in this order: session, connectivity, current PIN, new PIN, strength of
        /// the new PIN, current versus new, confirm PIN, strength of the confirm PIN, new versus
        /// confirm, current versus confirm. Only after all of them pass does the server call
        /// happen.
        /// </summary>
        async void Submit_Clicked(object sender, EventArgs e)
        {
            // If TSession.sessionTimeOut returns false for FinUPIData.setOlderDate, the main page
            // is replaced with NewLogin and no input is read.
            if(!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                App.Current.MainPage = new NewLogin();
                return;
            }
            // When offline, none of the validation runs; the else branch at the end only shows
            // FINUPIMSG.NETWORK_ERROR.
            if (CrossConnectivity.Current.IsConnected)
            {
                // All three flags are cleared first, so only the control that fails on this
                // attempt is left with FinIsValid set and an error text.
                current.FinIsValid = false;
                newPin.FinIsValid = false;
                confirm.FinIsValid = false;

                // Each rule comes in an Android form and an iOS form, and only the one matching
                // Device.RuntimePlatform can fire. Any other platform string skips every rule and
                // goes straight to the final else.
                if (Device.RuntimePlatform == "Android" && string.IsNullOrEmpty(FinUPIData.PINONE))
                {
                    current.FinIsValid = true;
                    current.FinErrorText = "Please enter Current PIN";
                }
        
                else if (Device.RuntimePlatform == "iOS" && string.IsNullOrEmpty(current.FinEntryText))
                {
                    current.FinIsValid = true;
                    current.FinErrorText = "Please enter Current PIN";
                }
                else if (Device.RuntimePlatform == "Android" && FinUPIData.PINONE.Length != FinUPIData.PINLength)
                {
                    // The false-then-true pair leaves the flag true. Example: with PINLength 4 and
                    // a current PIN of "123", the text becomes "Please enter a valid 4 digit
                    // Current PIN".
                    current.FinIsValid = false;
                    current.FinIsValid = true;
                    current.FinErrorText = "Please enter a valid " + FinUPIData.PINLength + " digit Current PIN";
                }
                else if (Device.RuntimePlatform == "iOS" && current.FinEntryText.Length != FinUPIData.PINLength)
                {
                    current.FinIsValid = false;
                    current.FinIsValid = true;
                    current.FinErrorText = "Please enter a valid " + FinUPIData.PINLength + " digit Current PIN";
                }
                else if (Device.RuntimePlatform == "Android" && string.IsNullOrEmpty(FinUPIData.PINTWO))
                {
                    newPin.FinIsValid = true;
                    newPin.FinErrorText = "Please enter New PIN";
                }
                else if (Device.RuntimePlatform == "iOS" && string.IsNullOrEmpty(newPin.FinEntryText))
                {
                    newPin.FinIsValid = true;
                    newPin.FinErrorText = "Please enter New PIN";
                }
                else if (Device.RuntimePlatform == "Android" && FinUPIData.PINTWO.Length != FinUPIData.PINLength)
                {
                    newPin.FinIsValid = false;
                    newPin.FinIsValid = true;
                    newPin.FinErrorText = "Please enter a valid " + FinUPIData.PINLength + " digit New PIN";
                }
                else if (Device.RuntimePlatform == "iOS" && newPin.FinEntryText.Length != FinUPIData.PINLength)
                {
                    newPin.FinIsValid = false;
                    newPin.FinIsValid = true;
                    newPin.FinErrorText = "Please enter a valid " + FinUPIData.PINLength + " digit New PIN";
                }
                else
                {
                    // This check sits inside the else, so it is reached only once the current and
                    // new PINs are present and of the right length. A PIN that
                    // MainUtility.isIncremental or isDecremental flags is rejected, and the
                    // handler returns at once.
                    if (Device.RuntimePlatform == "Android")
                    {
                        if (MainUtility.isIncremental(FinUPIData.PINTWO.ToString()) || MainUtility.isDecremental(FinUPIData.PINTWO.ToString()))
                        {
                            newPin.FinIsValid = false;
                            newPin.FinIsValid = true;
                            newPin.FinErrorText = "Please enter Strong password";
                            return;
                        }

                    }
                    if (Device.RuntimePlatform == "iOS")
                    {
                        if (MainUtility.isIncremental(newPin.FinEntryText.ToString()) || MainUtility.isDecremental(newPin.FinEntryText.ToString()))
                        {
                            newPin.FinIsValid = false;
                            newPin.FinIsValid = true;
                            newPin.FinErrorText = "Please enter Strong password";
                            return;
                        }
                    }


                    // Ordinal string equality is used, so a new PIN identical to the current one
                    // is refused before the confirm field is looked at.
                    if (Device.RuntimePlatform == "Android" && FinUPIData.PINONE.Equals(FinUPIData.PINTWO))
                    {
                        newPin.FinIsValid = false;
                        newPin.FinIsValid = true;
                        newPin.FinErrorText = "Current PIN and New PIN should not be same";
                    }
                    else if (Device.RuntimePlatform == "iOS" && current.FinEntryText.Equals(newPin.FinEntryText))
                    {
                        newPin.FinIsValid = false;
                        newPin.FinIsValid = true;
                        newPin.FinErrorText = "Current PIN and New PIN should not be same";
                    }
                    else if (Device.RuntimePlatform == "Android" && string.IsNullOrEmpty(FinUPIData.PINTHREE))
                    {
                        confirm.FinIsValid = true;
                        confirm.FinErrorText = "Please enter Confirm PIN";
                    }
                    else if (Device.RuntimePlatform == "iOS" && string.IsNullOrEmpty(confirm.FinEntryText))
                    {
                        confirm.FinIsValid = true;
                        confirm.FinErrorText = "Please enter Confirm PIN";
                    }

                    else if (Device.RuntimePlatform == "Android" && FinUPIData.PINTHREE.Length != FinUPIData.PINLength)
                    {
                        confirm.FinIsValid = false;
                        confirm.FinIsValid = true;
                        confirm.FinErrorText = "Please enter a valid " + FinUPIData.PINLength + " digit Confirm PIN";
                    }
                    else if (Device.RuntimePlatform == "iOS" && confirm.FinEntryText.Length != FinUPIData.PINLength)
                    {
                        confirm.FinIsValid = false;
                        confirm.FinIsValid = true;
                        confirm.FinErrorText = "Please enter a valid " + FinUPIData.PINLength + " digit Confirm PIN";
                    }
                    else
                    {
                        // The confirm PIN gets the same incremental and decremental test as the
                        // new PIN, again returning early when it fails.
                        if (Device.RuntimePlatform == "Android")
                        {
                            if (MainUtility.isIncremental(FinUPIData.PINTHREE.ToString()) || MainUtility.isDecremental(FinUPIData.PINTHREE.ToString()))
                            {
                                confirm.FinIsValid = false;
                                confirm.FinIsValid = true;
                                confirm.FinErrorText = "Please enter Strong password";
                                return;
                            }

                        }
                        if (Device.RuntimePlatform == "iOS")
                        {
                            if (MainUtility.isIncremental(confirm.FinEntryText.ToString()) || MainUtility.isDecremental(confirm.FinEntryText.ToString()))
                            {
                                confirm.FinIsValid = false;
                                confirm.FinIsValid = true;
                                confirm.FinErrorText = "Please enter Strong password";
                                return;
                            }
                        }

                        // Confirm must equal new exactly. Example: new "5829" with confirm "5892"
                        // stops here with "New PIN and Confirm PIN should be same".
                        if (Device.RuntimePlatform == "Android" && !FinUPIData.PINTHREE.Equals(FinUPIData.PINTWO))
                        {
                            confirm.FinIsValid = false;
                            confirm.FinIsValid = true;
                            confirm.FinErrorText = "New PIN and Confirm PIN should be same";
                        }
                        else if (Device.RuntimePlatform == "iOS" && !confirm.FinEntryText.Equals(newPin.FinEntryText))
                        {
                            confirm.FinIsValid = false;
                            confirm.FinIsValid = true;
                            confirm.FinErrorText = "New PIN and Confirm PIN should be same";
                        }
                        else if (Device.RuntimePlatform == "Android" && FinUPIData.PINONE.Equals(FinUPIData.PINTHREE))
                        {
                            confirm.FinIsValid = false;
                            confirm.FinIsValid = true;
                            confirm.FinErrorText = "Current PIN and Confirm PIN should not be same";
                        }
                        else if (Device.RuntimePlatform == "iOS" && current.FinEntryText.Equals(confirm.FinEntryText))
                        {
                            confirm.FinIsValid = false;
                            confirm.FinIsValid = true;
                            confirm.FinErrorText = "Current PIN and Confirm PIN should not be same";
                        }
                        else
                        {
                            // The loading overlay is shown before the awaited call and hidden only
                            // after the reply has been deserialized.
                            UserDialogs.Instance.ShowLoading("Request in Progress....");
                            // The confirm PIN is sent as the new PIN. At this point it has been
                            // checked to equal the new PIN, so the value is the same.
                            if (Device.RuntimePlatform == "Android")
                                appchangeData = await service.ChangePspPin(FinUPIData.PINONE, FinUPIData.PINTHREE);
                            else
                                appchangeData = await service.ChangePspPin(current.FinEntryText.ToString(), confirm.FinEntryText.ToString());

                            // The reply text is parsed into UpiMainResponse, and only its
                            // ResponseCode is read below.
                            UpiMainResponse appChangeMain = JsonConvert.DeserializeObject<UpiMainResponse>(appchangeData);
                            UserDialogs.Instance.HideLoading();

                            // Only the exact code "000" counts as success. Any other code,
                            // whatever its cause, produces the incorrect-current-PIN message, and
                            // the page stays open.
                            if (appChangeMain.ResponseCode.Equals("000"))
                            {
                                await DisplayAlert(FinUPIData.BankName, "Login pin changed successfully!", FinUPIData.msgOK);
                                // After success the user is taken to NewLogin instead of back to
                                // the previous screen.
                                App.current.MainPage = new NewLogin();
                            }
                            else
                            {
                                await DisplayAlert(FinUPIData.BankName, "Your current login pin is incorrect! Enter a correct login pin.", "OK");
                            }
                        }
                    }
               }
            }
            else
            {
                // Shown only when CrossConnectivity reports no connection; the inputs and their
                // error flags are left untouched.
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
            }
        }
        /// <summary>
        /// Returning true consumes the hardware back press. The main page is replaced with
        /// MasterMainPage rather than popping a navigation stack.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            App.current.MainPage = new PrineRo.Views.MasterViews.MasterMainPage();
            return true;
        }
    }
}
