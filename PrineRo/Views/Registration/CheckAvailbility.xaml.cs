/*
 * Lets a registering user check a virtual payment address, built from the typed name plus the bank
 * domain, by sending it with the user's name and birth date to an availability check. When the
 * response code is "100", its suggestions are shown in a popup, and the chosen one is copied back
 * into the entry once the popup closes. Any other code shows the response message and pops this
 * page. The request object passed in records the tried address.
 */
using System;
using System.Collections.Generic;
using Acr.UserDialogs;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Model.PublicService.Request;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckAvailbility : ContentPage
    {
        /// <summary>
        /// Set to true once a suggestion popup has closed; it is static, so every instance of this
        /// page shares it.
        /// </summary>
        public static bool Ispage;
        UpiCheckVPARequest Regdata;
        DataServices service;
        public CheckAvailbility(UpiCheckVPARequest Regdata)
        {
            this.Regdata = Regdata;

            InitializeComponent();
            // Clears the popup's static flag so the check at the end of the click handler lets the
            // suggestions popup open.
            VirtualSugg.Ispage = false;

            checkavailButton.Clicked += CheckavailButton_Clicked;
            service = new DataServices(new RestClient());

        }

        async void CheckavailButton_Clicked(object sender, EventArgs e)
        {
            var virtualAdd = virtualEntry.FinEntryText + FinUPIData.BankDomainName;
            // Set before the call, so the request object keeps the tried address even if the check
            // fails.
            Regdata.VirtualId = virtualAdd;
            try
            {

                UserDialogs.Instance.ShowLoading("Validating VirtualId....");
                var response = await service.CheckValidateAddressAvailability(virtualAdd,Regdata.FirstName,Regdata.LastName, Regdata.BirthDate);

                UserDialogs.Instance.HideLoading();


                Model.RequestModel.UpiMainResponse favouriteIFSCResponse =
                                    JsonConvert.DeserializeObject<Model.RequestModel.UpiMainResponse>(response);

                // Only "100" leads to suggestions; every other code ends this page after an alert.
                if (favouriteIFSCResponse.ResponseCode.Equals("100"))
                {
                    List<Suggestion> Suggestionlists = new List<Suggestion>();

                    foreach (var list in favouriteIFSCResponse.Suggestions)
                    {
                        Suggestionlists.Add(new Suggestion
                        {
                            suggitem = list,
                        });
                    }
                    var page = new VirtualSugg(Suggestionlists);



                    // When the popup disappears, the address it stored in its static
                    // selectedVirtualId goes into the entry, and Ispage records that a popup was
                    // shown.
                    page.Disappearing += (sen, e1) => {
                        OnAppearing();
                        virtualAdd = VirtualSugg.selectedVirtualId;
                        virtualEntry.FinEntryText = virtualAdd;
                        Ispage = true;
                        Navigation.PopPopupAsync();
                    };
                    if (VirtualSugg.Ispage == false) {
                        await Navigation.PushPopupAsync(page);
                    }
                }
                else
                {
                    await DisplayAlert(FinUPIData.BankName, favouriteIFSCResponse.ResponseMessage, FinUPIData.msgOK);
                    await Navigation.PopAsync();
                }

               
            }
            catch (Exception)
            {
                // The exception is dropped; only the loading overlay is hidden, so a failed call
                // or a bad response leaves the page as it was.
                UserDialogs.Instance.HideLoading();
            }
        }
    }
}
