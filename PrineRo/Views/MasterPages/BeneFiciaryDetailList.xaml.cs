/*
 * Shows the user's saved favourite beneficiaries in one list, filtered by transfer kind (virtual
 * id, account or mobile) through tab taps, and lets a tapped entry be sent money, collected from
 * or deleted. Each time the page appears it reloads the favourites through the view model and then
 * picks which filtered subset to show. The static type and the flag field carry state across a
 * navigation: a send or collect sets flag to "2", so that on return OnAppearing restores the open
 * tab and then resets both. Item taps and the add button first check the session timeout and then
 * network connectivity.
 */
using System;
using System.Linq;
using Acr.UserDialogs;
using PrineRo.Components;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using PrineRo.Views.MasterViews;
using PrineRo.Views.SendMoney;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.MasterPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BeneFiciaryDetailList : ContentPage
	{

        BenfViewModel _benfdModel;
        DataServices service;
        /// <summary>
        /// Static, so every instance of this page shares it. It holds the TransactionType of the
        /// open tab, and the filter lambdas read it when they are enumerated, not when they are
        /// built.
        /// </summary>
        public static int type;
        /// <summary>
        /// Set to "2" just before leaving for send or collect money, so that OnAppearing restores
        /// the tab that was open; it is reset to "1" once that tab has been restored.
        /// </summary>
        string flag="1";
        public BeneFiciaryDetailList ()
		{

			InitializeComponent ();
            _benfdModel = new BenfViewModel();
            service = new DataServices(new RestClient());
            AddbenefButton.Clicked += AddbenefButton_Clicked;

        }
        public async void onMenuItemTap(object sender, EventArgs e)
        {
            // The tap may come from a tab's StackLayout, whose second child is its Label, or from
            // the Label itself; the label's text decides which tab opens.
            Label label;
            if (sender.GetType() == typeof(StackLayout))
            {
               label = (((StackLayout)sender).Children[1]) as Label;
            }
            else
            {
                label = (Label)sender;
            }
            // Text that matches none of the three cases leaves both the visible list and type
            // unchanged.
            switch (label.Text)
            {
                case "Virtual Id":
                        vpaBV.IsVisible = true;
                        virtualidlist.IsVisible = true;
                        accBV.IsVisible = false;
                        type = 0;
                        virtualidlist.ItemsSource = _benfdModel.allbenrfListsource.Where(x => x.TransactionType == 0);                 //TransactionType 0 = Upi 
                        break;


                case "Account No":

                    accBV.IsVisible = true;
                    vpaBV.IsVisible = false;
                    virtualidlist.IsVisible = true;
                    type = 1;
                    virtualidlist.ItemsSource = _benfdModel.allbenrfListsource.Where(x => x.TransactionType == 1);           //TransactionType 1 = Account
                    break;

                case "Mobile No":

                    accBV.IsVisible = false;
                    virtualidlist.IsVisible = true;
                    vpaBV.IsVisible = false;
                    type = 2;
                    virtualidlist.ItemsSource = _benfdModel.allbenrfListsource.Where(x => x.TransactionType == 2);           //TransactionType 2 = Mobile

                    break;
            }

        }
        public async void OnPayeeSelect(object sender, ItemTappedEventArgs e)
        {
            // A false result from the session check means the session has expired, so the app root
            // is replaced by the login page and nothing else runs.
            if (!TSession.sessionTimeOut(ObvaTro.FinUPIData.setOlderDate))
            {
                App.Current.MainPage = new NavigationPage(new NewLogin());

            }
            else if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    var favDetails = e.Item as UpiFavoriteBeneficiaryDetails;
                    string answer;

                    // Collect Money is offered only for virtual id entries, that is
                    // TransactionType 0.
                    if (favDetails.TransactionType == 0)
                    {
                        answer = await DisplayActionSheet(ObvaTro.FinUPIData.BankName, "", ObvaTro.FinUPIData.msgCancel,
                            "Send Money", "Collect Money", "Delete");
                    }
                    else
                    {
                        answer = await DisplayActionSheet(ObvaTro.FinUPIData.BankName, "", ObvaTro.FinUPIData.msgCancel,
                            "Send Money", "Delete");
                    }

                    if (answer == "Delete")
                    {

                        var fan = await DisplayAlert(ObvaTro.FinUPIData.BankName, "Do you wish to delete this beneficiary?", "Yes", "No");
                        if (fan)
                        {
                            UserDialogs.Instance.ShowLoading("Request in progress....");

                            var upiRegister = new UpiCommonRequest();
                            upiRegister.MobileNumber = favDetails.MobileNumber;
                            upiRegister.SerialNumber = favDetails.SerialNumber;

                            // The entry is identified by the beneficiary's mobile number and
                            // serial number; the reply is JSON, and a ResponseCode of "000" means
                            // the delete succeeded.
                            var response = await service.DeleteFavoriteBeneficiary(upiRegister);
                            UserDialogs.Instance.HideLoading();
                            var rspDWDetails = JsonConvert.DeserializeObject<UpiMainResponse>(response);
                            if (rspDWDetails.ResponseCode.Equals("000"))
                            {
                                await DisplayAlert(ObvaTro.FinUPIData.BankName, rspDWDetails.Response, ObvaTro.FinUPIData.msgOK);
                                UserDialogs.Instance.ShowLoading("Loading in progress....");
                                var upiCommon = new UpiFavoriteBeneficiaryDetails();
                                upiCommon.MobileNumber = ObvaTro.FinUPIData.mobileNo;

                                // After a successful delete the whole list is fetched again and
                                // re-filtered by the current static type, so the same tab stays
                                // shown.
                                await _benfdModel.collectfavBenefDeatils(upiCommon, FavoriteType.Pay);

                                BindingContext = _benfdModel;
                                
                                virtualidlist.ItemsSource = _benfdModel.allbenrfListsource.Where(x => x.TransactionType == type);
                                
                                UserDialogs.Instance.HideLoading();
                            }
                            else
                            {
                                await DisplayAlert(ObvaTro.FinUPIData.BankName, rspDWDetails.Response, ObvaTro.FinUPIData.msgOK);
                            }
                        }


                    }
                    if (answer == "Send Money")
                    {
                        await Navigation.PushAsync(new FavBenSendMoney(favDetails), false);

                        // Marks that the page is being left for a payment, so the next OnAppearing
                        // restores this tab instead of falling back to virtual id.
                        flag = "2";

                    }
                    if (answer == "Collect Money")
                    {
                        await Navigation.PushAsync(new FvaBenefCollectMoney(favDetails), false);

                        flag = "2";
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, such as a failed call or bad JSON, only hides the loading
                    // dialog; the user sees no message.
                    UserDialogs.Instance.HideLoading();
                }
            }
            else
            {
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
            }
        }

        private async void AddbenefButton_Clicked(object sender, EventArgs e)
        {
            if (!TSession.sessionTimeOut(ObvaTro.FinUPIData.setOlderDate))
            {
                App.Current.MainPage = new NavigationPage(new NewLogin());
            }
            else if (CrossConnectivity.Current.IsConnected)
            {
                // The add page is pushed on top of this one, so returning from it runs OnAppearing
                // and reloads the list.
                await Navigation.PushAsync(new BeneficiaryAddAccount(), false);
            }
            else
            {
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
            }
        }

        protected override async void OnAppearing()
        {
            try
            {
               
                base.OnAppearing();
                UserDialogs.Instance.ShowLoading("Loading in progress....");
                var upiCommon = new UpiFavoriteBeneficiaryDetails();
                upiCommon.MobileNumber = ObvaTro.FinUPIData.mobileNo;
                // This runs on every appearance, including returns from pages that this one
                // pushed. A false result means no favourites were loaded, and the user is offered
                // a shortcut to add one.
                var favList =await _benfdModel.collectfavBenefDeatils(upiCommon, FavoriteType.Pay);


                if(favList == false)
                {
                    var answer = await DisplayAlert(FinUPIData.BankName, "No Favourite Beneficiary", "ADD", ObvaTro.FinUPIData.msgCancel);
                    if (answer)
                    {
                        await Navigation.PushAsync(new BeneficiaryAddAccount(), false);
                    }

                }
         

                // Computed before the branches below reset flag and type. Example: after Send
                // Money from the Account tab, flag is "2" and type is 1, so restored is true and
                // the account entries are shown. Type then becomes 0 and flag "1", so the next
                // plain appearance shows virtual ids.
                var restored = flag == "2" && type != 0;
                if (flag == "2" && type == 1)
                {

                    // ToList copies the matching entries now. The lambda reads the static type,
                    // and the lines below set it to 0, so a deferred query would later filter for
                    // 0 instead.
                    virtualidlist.ItemsSource = _benfdModel.allbenrfListsource.Where(x => x.TransactionType == type).ToList();


                    vpaBV.IsVisible = false;
                    virtualidlist.IsVisible = true;
                    accBV.IsVisible = true;
                    type = 0;
                    flag = "1";

                }
                else if (flag == "2" && type == 2)
                {
                    virtualidlist.ItemsSource = _benfdModel.allbenrfListsource.Where(x => x.TransactionType == type).ToList();

                    vpaBV.IsVisible = false;
                    virtualidlist.IsVisible = true;
                    accBV.IsVisible = false;
                    type = 0;
                    flag = "1";
                }
                else if (flag == "2" && type == 3)
                {
                    virtualidlist.ItemsSource = _benfdModel.allbenrfListsource.Where(x => x.TransactionType == type).ToList();

                    vpaBV.IsVisible = false;
                    virtualidlist.IsVisible = true;
                    accBV.IsVisible = false;
                    type = 0;
                    flag = "1";
                }
                UserDialogs.Instance.HideLoading();
                // The binding context is set to the virtual id subset whichever tab the list
                // shows.
                BindingContext = _benfdModel.allbenrfListsource.Where(x=>x.TransactionType ==0);

                // When nothing was restored, the list falls back to virtual id entries, the
                // default tab.
                if (!restored)
                    virtualidlist.ItemsSource = _benfdModel.allbenrfListsource.Where(x => x.TransactionType == 0);
            }
            catch (Exception ex)
            {
                // A failed load only hides the loading dialog, and the list keeps whatever it
                // showed before.
                UserDialogs.Instance.HideLoading();
               
            }
        }
        protected override bool OnBackButtonPressed()
        {
           
            base.OnBackButtonPressed();
            // Back does not pop the navigation stack. The app root is replaced by a new master
            // page, and returning true tells the platform the press was handled.
            App.current.MainPage = new NavigationPage(new MasterMainPage());
            
            return true;
        }

    }
}
