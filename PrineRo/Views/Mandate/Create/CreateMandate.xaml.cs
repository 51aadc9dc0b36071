/*
 * Lets the user pick the payee for a new mandate, either by tapping a saved payee or by typing a
 * virtual address, and then opens CreateMandateAmount with a name and that address. OnAppearing
 * loads the payees into a PayeeVM and binds the page to it. A tapped payee goes straight on unless
 * its address contains the ".alberix" suffix in one of three casings. A typed address is also
 * rejected when empty or equal to the user's own stored address; otherwise it is checked through
 * ValAddViewModel.reqValAdd, and only response code "000" moves on.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PrineRo.ViewModel;
using PrineRo.Model.PublicService.Response;
using Plugin.SecureStorage;
using PrineRo.ObvaTro;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.RequestModel;
using Acr.UserDialogs;
using PrineRo.Model;
using System.Net.Http;
using Newtonsoft.Json;

namespace PrineRo.Views.Mandate.Create
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreateMandate : ContentPage
    {
        /// <summary>
        /// Filled by GetAllPayees in OnAppearing and then used as the page's BindingContext.
        /// </summary>
        PayeeVM payee = new PayeeVM();
        /// <summary>
        /// Shared by both handlers; it holds the address that is passed to CreateMandateAmount.
        /// </summary>
        string UPIId;
        ValAddViewModel _valViewModel = new ValAddViewModel();
        DBAccountDetails _bdModel = new DBAccountDetails();
        /// <summary>
        /// Holds the last validation response; when reqValAdd throws, this existing object is
        /// reused and overwritten with a failure code.
        /// </summary>
        UpiMainResponse _ObjectResponse = new UpiMainResponse();

        public CreateMandate()
        {
            InitializeComponent();
            // Typed addresses are validated when the entry loses focus, not on each keystroke.
            virtualadd.FinTextUnFocussed += Virtualadd_FinTextUnFocussed;
            managePayeeList.ItemTapped += ManagePayeeList_ItemTapped;
        }

        private async void ManagePayeeList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var Payee = e.Item as UpiFavoriteBeneficiaryDetails;
            string name = Payee.Name;
            UPIId = Payee.FavoriteVirtualAddress;

            // Contains is case-sensitive, so only these three spellings of the suffix are caught.
            if(UPIId.Contains(".alberix") || UPIId.Contains(".Alberix") || UPIId.Contains(".ALBERIX"))
            {
                virtualadd.FinIsValid = false;
                virtualadd.FinIsValid = true;
                virtualadd.FinErrorText = "Global virtual address not allowed";
            }
            else
            {
                await Navigation.PushAsync(new CreateMandateAmount(name, UPIId), false);
            }
           
        }

        private async void Virtualadd_FinTextUnFocussed(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(virtualadd.FinEntryText))
            {
                virtualadd.FinIsValid = false;
                virtualadd.FinIsValid = true;
                virtualadd.FinErrorText = "Please enter a virtual address";
            }
            else
            {
                // An exact string match against the address stored in secure storage under the
                // "VirtaulSetting" key.
                if (virtualadd.FinEntryText == (CrossSecureStorage.Current.GetValue("VirtaulSetting")))
                {
                    virtualadd.FinIsValid = false;
                    virtualadd.FinIsValid = true;
                    virtualadd.FinErrorText = "You cannot use your own virtual address";
                }
                else
                {
                    if (virtualadd.FinEntryText.Contains(".alberix") || virtualadd.FinEntryText.Contains(".Alberix") || virtualadd.FinEntryText.Contains(".ALBERIX"))
                    {
                        virtualadd.FinIsValid = false;
                        virtualadd.FinIsValid = true;
                        virtualadd.FinErrorText = "Global address not allowed";
                    }
                    else
                    {
                        UPIId = virtualadd.FinEntryText;

                        if (!string.IsNullOrEmpty(virtualadd.FinEntryText))
                        {
                            UserDialogs.Instance.ShowLoading("Loading...");
                            // The first entry of bddatamainsource is sent to reqValAdd together
                            // with the typed address.
                            UpiRegisteredAccounts val = _bdModel.bddatamainsource[0];
                            string vpa = virtualadd.FinEntryText;

                            try
                            {
                                _ObjectResponse = await _valViewModel.reqValAdd(val, vpa);
                            }
                            catch (Exception)
                            {
                                // "100" is not "000", so a thrown call always ends in the alert
                                // branch below.
                                _ObjectResponse.ResponseCode = "100";
                                _ObjectResponse.ResponseMessage = FINUPIMSG.COMMON_ERROR;
                            }

                            UserDialogs.Instance.HideLoading();
                            if (_ObjectResponse.ResponseCode.Equals("000"))
                            {
                                UserDialogs.Instance.HideLoading();
                                // Response takes the place of the name argument here, as
                                // Payee.Name does in the tapped-payee path.
                                await Navigation.PushAsync(new CreateMandateAmount(_ObjectResponse.Response, UPIId), false);
                            }
                            else
                            {
                                UserDialogs.Instance.HideLoading();
                                // The entry is cleared before the alert, so the rejected address
                                // is gone when the user returns to it.
                                virtualadd.FinEntryText = "";
                                await DisplayAlert(FinUPIData.BankName, _ObjectResponse.Response, FinUPIData.msgOK);
                                virtualadd.FinIsEnabled = true;
                            }
                        }
                        else
                        {
                            virtualadd.FinIsEnabled = true;
                            UserDialogs.Instance.HideLoading();
                        }
                    }
                }
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Set every time the page appears, before the payees are fetched.
            FinUPIData.MandateFlag = "true";
            UserDialogs.Instance.ShowLoading("Fetching your Payees...");
            // Runs on every appearance, including the return from CreateMandateAmount, so the list
            // is reloaded each time and bound only once loading has finished.
            await payee.GetAllPayees();
            BindingContext = payee;
            UserDialogs.Instance.HideLoading();
        }

        
    }
}
