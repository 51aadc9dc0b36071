/*
 * Collects a complaint about a UPI mandate entry. When the page appears, the form is filled from
 * the selected list item and from stored user data. Tapping the button runs a session check, then
 * a connectivity check, then a field-by-field validation, and finally asks for confirmation. Once
 * the user confirms, the form values are packed into a request and sent through DataServices, and
 * the server's JSON reply is shown in an alert. Whatever the server answers, the app then replaces
 * its root page with the main master page.
 */
using System;
using System.Text.RegularExpressions;
using Acr.UserDialogs;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.RequestModel;
using PrineRo.Views.MasterViews;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.Mandate.MyMandate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MandateComplain : ContentPage
    {
        /// <summary>
        /// The selected mandate entry, kept from the constructor so that OnAppearing can prefill
        /// the form from it.
        /// </summary>
        private UpiMandateList histroyitem;
        private DataServices service;
        public MandateComplain(UpiMandateList histroyitem)
        {
            this.histroyitem = histroyitem;
            // This must run before the handler is attached, because chngPass is created by the
            // XAML load.
            InitializeComponent();

            chngPass.Clicked += ChngPass_Clicked;
            service = new DataServices(new RestClient());
        }
        /// <summary>
        /// Validates in a fixed order and stops at the first failing field, so one tap shows at
        /// most one error message. For example, an empty name hides every later problem until the
        /// name is filled in.
        /// </summary>
        private async void ChngPass_Clicked(object sender, EventArgs e)
        {
            bool sessionTime = TSession.sessionTimeOut(FinUPIData.setOlderDate);

            if (sessionTime == false)
            {
                // When the session check returns false, the whole root page is replaced by a fresh
                // login page, so nothing on the current navigation stack survives.
                Application.Current.MainPage = new NavigationPage(new Views.NewLogin());
            }
            else
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    if (string.IsNullOrEmpty(complainName.FinEntryText))
                    {
                        complainName.FinIsValid = true;
                        complainName.FinErrorText = "Please enter your name";
                    }
                    else if (Regex.IsMatch(complainName.FinEntryText, "^[0-9]*$"))
                    {
                        // Reached when the name is made only of digits, such as "12345". A name
                        // with any other character, such as "abc1", passes this check.
                        complainName.FinIsValid = false;
                        complainName.FinIsValid = true;
                        complainName.FinErrorText = "Please enter valid name";
                    }
                    else if (string.IsNullOrEmpty(virtualID.FinEntryText))
                    {
                        virtualID.FinIsValid = true;
                        virtualID.FinErrorText = "Please enter your virtual id";
                    }
                    else if (virtualID.IsValid.Equals(false))
                    {
                        // This field is judged by the control's own IsValid flag rather than by a
                        // pattern here, and only its error text is set.
                        virtualID.FinErrorText = "Please enter valid virtual id";
                    }
                    else if (string.IsNullOrEmpty(complainMobNo.FinEntryText))
                    {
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
                    else if (!Regex.IsMatch(complainRef.FinEntryText, "^[0-9]{12}$"))
                    {
                        // The reference number must be exactly twelve digits, so eleven digits or
                        // any letter lands here.
                        complainRef.FinIsValid = false;
                        complainRef.FinIsValid = true;
                        complainRef.FinErrorText = "Please enter valid reference number";
                    }
                    else if (string.IsNullOrEmpty(complainAmnt.FinEntryText))
                    {
                        complainAmnt.FinIsValid = true;
                        complainAmnt.FinErrorText = "Please enter amount";
                    }
                    else if (!Regex.IsMatch(complainAmnt.FinEntryText, "^(\\d{0,13}|(\\d))(\\.\\d{0,2})?$"))
                    {
                        // The amount allows up to thirteen whole digits and an optional point with
                        // at most two decimals. So "1500.5" and "1500." pass, while "12.345"
                        // fails.
                        complainAmnt.FinIsValid = false;
                        complainAmnt.FinIsValid = true;
                        complainAmnt.FinErrorText = "Please enter valid amount";
                    }
                    else if (string.IsNullOrEmpty(complainMsg.FinEntryText))
                    {
                        complainMsg.FinIsValid = true;
                        complainMsg.FinErrorText = "Please enter some message";
                    }
                    else
                    {
                        // Choosing No leaves the form as it is, and no request is sent.
                        bool opinion = await DisplayAlert("Confirmation Screen", "Do you want to register complaint with us?", "Yes", "No");
                        if (opinion == true)
                        {

                            UpiTransactionHistory Reqcomplaint = new UpiTransactionHistory();
                            Reqcomplaint.VirtualId = virtualID.FinEntryText;
                            // The mobile number is taken from stored user data, not from the
                            // complainMobNo field.
                            Reqcomplaint.MobileNumber = FinUPIData.mobileNo;
                            Reqcomplaint.Name = complainName.FinEntryText;
                            Reqcomplaint.TransactionId = complainTranID.FinEntryText;
                            Reqcomplaint.CustomerRefNo = complainRef.FinEntryText;
                            Reqcomplaint.Amount = complainAmnt.FinEntryText;
                            // The same fixed response code is sent with every complaint request.
                            Reqcomplaint.ResponseCode = "U010";
                            Reqcomplaint.Remark = complainMsg.FinEntryText;

                            UserDialogs.Instance.ShowLoading("Loading in progress....");
                            string response = await service.Reqcomplaint(Reqcomplaint);
                            var responses = JsonConvert.DeserializeObject<UpiListKeysResponse>(response);
                            UserDialogs.Instance.HideLoading();
                            // Both outcomes show the server's Response text and then return to the
                            // main page; only the code check tells them apart.
                            if (responses.ResponseCode.Equals("000"))
                            {
                                await DisplayAlert(FinUPIData.BankName, responses.Response, FinUPIData.msgOK);
                                App.current.MainPage = new NavigationPage(new MasterMainPage());
                            }
                            else
                            {
                                await DisplayAlert(FinUPIData.BankName, responses.Response, FinUPIData.msgOK);
                                App.current.MainPage = new NavigationPage(new MasterMainPage());
                            }
                        }
                    }
                }
                else
                {
                    // When offline, a tap only shows the network error and no validation runs.
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                }
            }
        }
        /// <summary>
        /// Runs each time the page is shown, so any values typed earlier are overwritten by the
        /// stored item's data when the user comes back to this page.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            complainMobNo.FinEntryText = FinUPIData.mobileNo;
            complainName.FinEntryText = histroyitem.PayerName;
            virtualID.FinEntryText = histroyitem.PayerAddress;
            complainTranID.FinEntryText = histroyitem.TransactionId;
            complainAmnt.FinEntryText = histroyitem.Amount;
            complainRef.FinEntryText = histroyitem.CustomerRefNumber;
            complainMsg.FinEntryText = histroyitem.Remarks;
        }

    }
}
