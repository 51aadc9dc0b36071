/*
 * Code-behind for a page that registers a Virtual ID against one of the user's bank accounts. The
 * constructor wires picker and button events, and OnAppearing fills the account picker and
 * disables the register button each time the page shows. The user picks either a new ID, which can
 * be checked for availability, or the default ID taken from FinUPIData.VirtualId.
 * SelBankAcc_Clicked validates the inputs, builds a UpiRegisteredAccounts request from the chosen
 * account, and calls service.RegisterAccount. The page switches between three panels (normalstack,
 * securityScreen, addAccountstack) by toggling their visibility, and on success shows the
 * registered details.
 */
using System;
using System.Text.RegularExpressions;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.AddBankAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectBankAccount : ContentPage
    {
        AddBankViewModel _addbankmodel;
        DataServices service;
        /// <summary>
        /// Created up front so the catch in SelBankAcc_Clicked can write its fields when
        /// deserialization fails; otherwise it holds the last parsed registration response.
        /// </summary>
        UpiListAccountResponse _upiresponse = new UpiListAccountResponse();
        DBAccountDetails _dbViewModel;

        public SelectBankAccount()
        {
            InitializeComponent();
            // The second option has a leading space; the selection handler only compares against
            // "New Virtual ID", so any other choice is treated as the default ID.
            string[] pickVirtual = { "New Virtual ID", " Default ID" };
            this._addbankmodel = new AddBankViewModel();
            _dbViewModel = new DBAccountDetails();
            service = new DataServices(new DataService.RestClient());
            this.pickVirtualID.FinItemSource = pickVirtual;
            this.pickVirtualID.FinSelectionIndexChanged += PickVirtualID_FinSelectionIndexChanged;
            this.selBankAcc.Clicked += SelBankAcc_Clicked;
            this.CheckVPA.Clicked += CheckVPA_Clicked;
            this.nextBtn.Clicked += NextBtn_Clicked;
            this.backbtn.Clicked += Backbtn_Clicked;
        }

        private void Backbtn_Clicked(object sender, EventArgs e)
        {
            // Replaces the whole main page with the master page, not wrapped in a NavigationPage,
            // unlike the failure path in SelBankAcc_Clicked.
            App.current.MainPage = new Views.MasterViews.MasterMainPage();
        }

        private void NextBtn_Clicked(object sender, EventArgs e)
        {
            // Shows the security panel and hides the other two panels, so only one of the three is
            // visible.
            securityScreen.IsVisible = true;
            addAccountstack.IsVisible = false;
            normalstack.IsVisible = false;
        }

        private void PickVirtualID_FinSelectionIndexChanged(object sender, EventArgs e)
        {
            // Both branches enable selBankAcc, which OnAppearing disables, so choosing a type is
            // what allows registering.
            if (this.pickVirtualID.FinSelectedItem == "New Virtual ID")
            {
                this.virtualEntry.FinEntryText = "";
                this.virtualEntry.FinIsEnabled = true;
                selBankAcc.IsEnabled = true;
                CheckVPA.IsVisible = true;
            }
            else
            {
                // Uses the part of the stored Virtual ID before the first '@', e.g. "abc@bank"
                // gives "abc"; the stored ID must contain '@', or Substring receives -1 and
                // throws.
                this.virtualEntry.FinEntryText = FinUPIData.VirtualId.Substring(0,FinUPIData.VirtualId.IndexOf("@"));
                this.virtualEntry.FinIsEnabled = false;
                selBankAcc.IsEnabled = true;
                CheckVPA.IsVisible = false;
            }

        }

        private async void CheckVPA_Clicked(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(virtualEntry.FinEntryText))
            {
                this.virtualEntry.FinIsValid = false;
                this.virtualEntry.FinIsValid = true;
                this.virtualEntry.FinErrorText = "Please enter valid Virtual ID";
                return;

            }
            else if (!Regex.IsMatch(virtualEntry.FinEntryText, @"^[a-zA-Z0-9_]*$"))
            {
                this.virtualEntry.FinIsValid = false;
                this.virtualEntry.FinIsValid = true;
                this.virtualEntry.FinErrorText = "Please enter valid Virtual ID";
                return;
            }
            this.virtualEntry.FinIsValid = false;
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Validating VirtualId....");
            // The address checked is the entered text with FinUPIData.BankDomainName appended.
            string result = await service.CheckValidateAddressAvailability(virtualEntry.FinEntryText + FinUPIData.BankDomainName, "", "", "");
            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
            UpiMainResponse upiResponseObj = JsonConvert.DeserializeObject<UpiMainResponse>(result);
            // "000" is the success code; any other code shows the server's ResponseMessage. Both
            // outcomes leave selBankAcc enabled.
            if (upiResponseObj.ResponseCode == "000")
            {
                await DisplayAlert(FinUPIData.BankName, "Virtual ID Available", "OK");
                selBankAcc.IsEnabled = true;
            }
            else
            {
                await DisplayAlert(FinUPIData.BankName, upiResponseObj.ResponseMessage, "OK");
                this.selBankAcc.IsEnabled = true;

                return;

            }
        }

        async void SelBankAcc_Clicked(object sender, EventArgs e)
        {
            // When the session check returns false, the app restarts at the login page and nothing
            // else runs.
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                Xamarin.Forms.Application.Current.MainPage = new NavigationPage(new NewLogin());
                return;
            }

            if (CrossConnectivity.Current.IsConnected)
            {

                // Checks run in a fixed order and stop at the first failure: account, ID type,
                // empty text, characters, length.
                if (string.IsNullOrEmpty(this.accountpicker.FinSelectedItem))
                {
                    this.accountpicker.FinIsValid = true;
                    this.accountpicker.FinErrorText = "Please select your account";
                    return;

                }
                else if (string.IsNullOrEmpty(this.pickVirtualID.FinSelectedItem))
                {
                    this.pickVirtualID.FinIsValid = true;
                    this.pickVirtualID.FinErrorText = "Please select Virtual ID type";
                    return;

                }
                else if (string.IsNullOrEmpty(virtualEntry.FinEntryText))
                {
                    this.virtualEntry.FinIsValid = true;
                    this.virtualEntry.FinErrorText = "Please enter Virtual ID";
                    return;

                }
                else if (!Regex.IsMatch(virtualEntry.FinEntryText, @"^[a-zA-Z0-9]*$"))
                {
                    this.virtualEntry.FinIsValid = false;
                    this.virtualEntry.FinIsValid = true;
                    this.virtualEntry.FinErrorText = "Please enter an alphanumeric Virtual ID only";
                    return;
                }
                else if (this.virtualEntry.FinEntryText.Length>15)
                {
                    this.virtualEntry.FinIsValid = false;
                    this.virtualEntry.FinIsValid = true;
                    this.virtualEntry.FinErrorText = "Please enter a Virtual ID having characters below 15";
                    return;
                }

                Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Request in Progress....");
                string _virtualid = virtualEntry.FinEntryText + FinUPIData.BankDomainName;
                // Looks up the account using the picker text before its first space, so the picker
                // items must start with the key that getAccountCredAllowed expects.
                UpiListAccountsDetails ObjectAccount = this._addbankmodel.getAccountCredAllowed(this.accountpicker.FinSelectedItem.Split(' ')[0]);
                
                UpiRegisteredAccounts objUpiRegisteredAccount = new UpiRegisteredAccounts();
                objUpiRegisteredAccount.VirtualId = _virtualid;
                objUpiRegisteredAccount.MobileNumber = FinUPIData.mobileNo;
                objUpiRegisteredAccount.BankName = AddBankViewModel.BankName;
                objUpiRegisteredAccount.AccountType = ObjectAccount.AccountType;
                objUpiRegisteredAccount.AccountNumber = ObjectAccount.AccountNumber;
                objUpiRegisteredAccount.CustomerName = ObjectAccount.CustomerName;
                objUpiRegisteredAccount.Ifsc = ObjectAccount.Ifsc;
                // A null or empty Mmid is sent as an empty string.
                objUpiRegisteredAccount.Mmid = !string.IsNullOrEmpty(ObjectAccount.Mmid) ? ObjectAccount.Mmid : "";
                objUpiRegisteredAccount.Aeba = ObjectAccount.Aeba;
                objUpiRegisteredAccount.Mbeba = ObjectAccount.Mbeba;
                objUpiRegisteredAccount.IsDefault = ObjectAccount.IsDefault;
                // Any RegFormat other than exactly "FORMAT2", including null, is sent as FORMAT1.
                if (FinUPIData.RegFormat == "FORMAT2")
                {
                    objUpiRegisteredAccount.MobRegFormat = UpiMobileRegestrationFormat.FORMAT2;
                }
                else
                {
                    objUpiRegisteredAccount.MobRegFormat = UpiMobileRegestrationFormat.FORMAT1;
                }
                
                objUpiRegisteredAccount.CredsAllowed = ObjectAccount.CredsAllowed;
                string result = await service.RegisterAccount(objUpiRegisteredAccount);
                try
                {
                    // If the body cannot be parsed, the catch below writes a non-"000"
                    // ResponseCode, so the failure branch runs and shows the common error message.
                    _upiresponse = JsonConvert.DeserializeObject<UpiListAccountResponse>(result);
                }
                catch (Exception)
                {
                    _upiresponse.ResponseCode = "Object reference not set to an instance of an object";
                    _upiresponse.ResponseMessage = FINUPIMSG.COMMON_ERROR;
                }

                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                // Success switches to the confirmation panel, fills it with the account used,
                // plays a short sound and then awaits collectDBDeatailsNew. Any exception in these
                // steps is caught and only hides the loader.
                if (_upiresponse.ResponseCode.Equals("000"))
                {
                    try
                    {
                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                        normalstack.IsVisible = false;
                        securityScreen.IsVisible = false;
                        addAccountstack.IsVisible = true;
                        upiidtext.Text = _virtualid;
                        Acclbl.Text = ObjectAccount.AccountNumber;
                        bankname.Text = AddBankViewModel.BankName;
                        custname.Text = ObjectAccount.CustomerName;
                        IFSCCODE.Text = ObjectAccount.Ifsc;
                        accType.Text = ObjectAccount.AccountType;
                        var audio = Plugin.SimpleAudioPlayer.CrossSimpleAudioPlayer.CreateSimpleAudioPlayer();
                        audio.Load("UPI_Mogo_3_sec.mp3");
                        audio.Play();
                        await _dbViewModel.collectDBDeatailsNew();
                    }
                    catch (Exception es)
                    {
                        es.ToString();
                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                    }
                }
                else
                {
                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                    // The alert shows the Response property, not ResponseMessage. The app then
                    // goes back to the master page inside a NavigationPage.
                    await DisplayAlert(FinUPIData.BankName, _upiresponse.Response, FinUPIData.msgOK);
                    App.current.MainPage = new NavigationPage(new Views.MasterViews.MasterMainPage());
                    return;

                }

            }
            else
            {
                // This is the offline branch; no request is sent and the user stays on the page.
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
            }

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // The account list is reassigned every time the page appears. The register button
                // is disabled and the availability check hidden until a Virtual ID type is chosen.
                this.accountpicker.FinItemSource = _addbankmodel.RegistrNonRegisterersource;
                this.selBankAcc.IsEnabled = false;
                this.CheckVPA.IsVisible = false;

            }
            catch (Exception ex)
            {
                // Any exception while setting up the controls is discarded, so the page still
                // appears.
                ex.ToString();
            }

        }

    }

}
