/*
 * Lets the user raise a complaint about one UPI transaction. The constructor keeps the chosen
 * history entry and builds a data service. OnAppearing prefills the form from that entry and the
 * stored mobile number. The click handler checks the session and connectivity, then validates
 * fields in a fixed order, stopping at the first failure. After the user confirms, it builds a
 * request object, sends it, and shows the server's reply.
 */
using System;
using System.Text.RegularExpressions;

using Xamarin.Essentials;
using Xamarin.Forms;

namespace PrineRo.Views.Complaint
{
    public partial class TransactionComplaint : ContentPage
    {
        /// <summary>
        /// History entry passed in by the caller. OnAppearing reads it to prefill the fields, and
        /// the click handler reads its ResponseCode to choose the code that is sent.
        /// </summary>
        PrineRo.Model.PublicService.Response.UpiTransactionHistory histroyitem;
        PrineRo.DataService.DataServices service;
        public TransactionComplaint(PrineRo.Model.PublicService.Response.UpiTransactionHistory histroyitem)
        {
            InitializeComponent();
            this.histroyitem = histroyitem;
            // Each page instance builds its own service over a new RestClient.
            this.service = new DataService.DataServices(new DataService.RestClient());

        }
        private async void ChngPass_Clicked(object sender, EventArgs e)
        {
            // When sessionTimeOut returns false, the whole navigation stack is replaced with the
            // login page and nothing below runs.
            if (!Helpers.TSession.sessionTimeOut(ObvaTro.FinUPIData.setOlderDate))
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
            }
            else
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected == true)
                {
                    // This else-if chain reports only the first failing field, so a user with
                    // several problems sees them one at a time. Setting FinIsValid to true
                    // together with FinErrorText is how each check flags its field.
                    if (string.IsNullOrEmpty(complainName.FinEntryText))
                    {
                        complainName.FinIsValid = true;
                        complainName.FinErrorText = "Please enter your name";
                    }
                    else
                        if (System.Text.RegularExpressions.Regex.IsMatch(complainName.FinEntryText, @"^[0-9]*$"))
                    {
                        complainName.FinIsValid = false;
                        complainName.FinIsValid = true;
                        // Reached when the name is digits only, such as "12345". "Ravi1" passes
                        // because it contains a letter. An empty name was already caught above.
                        complainName.FinErrorText = "Please enter valid name";
                    }
                    else if (string.IsNullOrEmpty(virtualID.FinEntryText))
                    {
                        virtualID.FinIsValid = true;
                        virtualID.FinErrorText = "Please enter your virtual id";
                    }
                    else if (virtualID.IsValid.Equals(false))
                    {
                        // This branch depends on the control's own IsValid result. Unlike its
                        // neighbours, it sets only the error text and leaves FinIsValid alone.
                        virtualID.FinErrorText = "Please enter valid virtual id";
                    }
                    else if (string.IsNullOrEmpty(complainMobNo.FinEntryText))
                    {
                        // The mobile field is checked only for presence. The request takes the
                        // stored number instead (see comp.MobileNumber below).
                        complainMobNo.FinIsValid = true;
                        complainMobNo.FinErrorText = "Please enter your mobile number";
                    }
                    else if (string.IsNullOrEmpty(complainTranID.FinEntryText))
                    {
                        complainTranID.FinIsValid = true;
                        complainTranID.FinErrorText = "Please enter your transaction id";
                    }
                    else if (string.IsNullOrEmpty(complainRef.FinEntryText))
                    {
                        complainRef.FinIsValid = true;
                        complainRef.FinErrorText = "Please enter customer reference number";
                    }
                    else if (!System.Text.RegularExpressions.Regex.IsMatch(complainRef.FinEntryText, @"^[0-9]{12}$"))
                    {
                        complainRef.FinIsValid = false;
                        complainRef.FinIsValid = true;
                        // The reference must be exactly 12 digits. "123456789012" passes, while an
                        // 11-digit value or any value containing a letter ends here.
                        complainRef.FinErrorText = "Please enter valid reference number";
                    }
                    else if (string.IsNullOrEmpty(complainAmnt.FinEntryText))
                    {
                        complainAmnt.FinIsValid = true;
                        complainAmnt.FinErrorText = "Please enter amount";
                    }
                    else if (System.Text.RegularExpressions.Regex.IsMatch(complainAmnt.FinEntryText, @"^(\d{0,13}|(\d))(\.\d{0,2})?$") == false)
                    {
                        complainAmnt.FinIsValid = false;
                        complainAmnt.FinIsValid = true;
                        // Amount allows up to 13 digits, an optional dot and at most two decimals.
                        // "250", "250.5" and ".5" pass, while "250.505" and "1,000" fail.
                        complainAmnt.FinErrorText = "Please enter valid amount";
                    }
                    else if (string.IsNullOrEmpty(complainMsg.FinEntryText))
                    {
                        complainMsg.FinIsValid = true;
                        complainMsg.FinErrorText = "Please enter some message";
                    }
                    else
                    {
                        // Answering "No" leaves the page and its entered values unchanged.
                        bool answer = await DisplayAlert("Confirmation Screen", "Do you want to register complaint with us?", "Yes", "No");
                        if (answer == true)
                        {
                            Model.PublicService.Response.UpiTransactionHistory comp = new Model.PublicService.Response.UpiTransactionHistory();
                            comp.VirtualId = virtualID.FinEntryText;
                            // The mobile number comes from the stored session data, not from the
                            // complainMobNo field the user may have edited.
                            comp.MobileNumber = ObvaTro.FinUPIData.mobileNo;
                            comp.Name = complainName.FinEntryText;
                            comp.TransactionId = complainTranID.FinEntryText;
                            comp.CustomerRefNo = complainRef.FinEntryText;
                            comp.Amount = complainAmnt.FinEntryText;
                            // Maps the history status to the code sent with the complaint.
                            // "SUCCESS" becomes "U010", "FAILURE" becomes "U005", and any other
                            // value is sent unchanged.
                            if (histroyitem.ResponseCode == "SUCCESS")
                            {
                                comp.ResponseCode = "U010";
                            }
                            else if (histroyitem.ResponseCode == "FAILURE")
                            {
                                comp.ResponseCode = "U005";
                            }
                            else
                            {
                                comp.ResponseCode = histroyitem.ResponseCode;
                            }
                            comp.Remark = complainMsg.FinEntryText;
                            // The loading dialog stays up across the network call and the
                            // deserialization, and is hidden once both return.
                            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading in progress....");
                            var data = await service.Requestcomplaint(comp);
                            // The reply is parsed as UpiListKeysResponse. A null object or a
                            // missing ResponseCode leads to the generic try-again alert.
                            var main = Newtonsoft.Json.JsonConvert.DeserializeObject<Model.PublicService.Response.UpiListKeysResponse>(data);
                            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                            if (main == null || main.ResponseCode == null)
                            {
                                await DisplayAlert(PrineRo.ObvaTro.FinUPIData.BankName, PrineRo.ObvaTro.FINUPIMSG.TRYAGAIN, PrineRo.ObvaTro.FinUPIData.msgOK);
                            }
                            else if (main.ResponseCode.Equals("000"))
                            {
                                // Both "000" and any other response code show the server's
                                // Response text and then replace the main page with
                                // MasterMainPage.
                                await DisplayAlert(PrineRo.ObvaTro.FinUPIData.BankName, main.Response, PrineRo.ObvaTro.FinUPIData.msgOK);
                                App.current.MainPage = new PrineRo.Views.MasterViews.MasterMainPage();
                            }
                            else
                            {
                                await DisplayAlert(PrineRo.ObvaTro.FinUPIData.BankName, main.Response, PrineRo.ObvaTro.FinUPIData.msgOK);
                                App.current.MainPage = new PrineRo.Views.MasterViews.MasterMainPage();
                            }
                        }
                    }
                }
                else
                {
                    // Without a connection, no field is validated and only the network error is
                    // shown.
                    await DisplayAlert(PrineRo.ObvaTro.FinUPIData.BankName, PrineRo.ObvaTro.FINUPIMSG.NETWORK_ERROR, PrineRo.ObvaTro.FinUPIData.TryAgain);
                }
            }
        }
        /// <summary>
        /// Runs every time the page appears. Returning to it therefore overwrites the user's edits
        /// with the values from the history entry and the session.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            complainMobNo.FinEntryText = PrineRo.ObvaTro.FinUPIData.mobileNo;
            complainName.FinEntryText = histroyitem.PayerName;
            virtualID.FinEntryText = histroyitem.PayerAddress;
            complainTranID.FinEntryText = histroyitem.TransactionId;
            complainAmnt.FinEntryText = histroyitem.Amount;
            complainRef.FinEntryText = histroyitem.ReferenceId;
        }
    }
}
