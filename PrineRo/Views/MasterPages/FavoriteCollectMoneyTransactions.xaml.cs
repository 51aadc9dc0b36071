/*
 * Shows the user's favourite collect beneficiaries in a list and lets the user either open a
 * collect-money request for one or delete it on the server. Each time the page appears, it asks
 * the view model to load favourites for the stored mobile number and binds the resulting
 * collection to the list. Tapping an entry first checks the session and connectivity, then looks
 * up the full record by serial number through the same view model and acts on the choice from an
 * action sheet. The view model and the data service are created once in the constructor and shared
 * by both handlers.
 */
using Acr.UserDialogs;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Model;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.RequestModel;
using PrineRo.Views.SendMoney;
using PrineRo.ViewModel;
using Newtonsoft.Json;
using Plugin.Connectivity;
using System;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.MasterPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class FavoriteCollectMoneyTransactions : ContentPage
    {
        BenfViewModel _benfdModel;
        DataServices service;

        #region Load Method

        public FavoriteCollectMoneyTransactions()
        {
            try
            {
                InitializeComponent();
                // The service is used here only for the delete call; loading goes through the view
                // model.
                service = new DataServices(new RestClient());
                _benfdModel = new BenfViewModel();
            }
            catch (Exception ex)
            {

            }
        }
        #endregion

        #region BenfDetails
        protected async override void OnAppearing()

        {
            try
            {
                base.OnAppearing();
                UserDialogs.Instance.ShowLoading("Loading in progress....");

                var req = new UpiFavoriteBeneficiaryDetails();
                req.MobileNumber = FinUPIData.mobileNo;
                // Fills favCollectListDispSource on the view model, which the count check and the
                // list binding below both read.
                await _benfdModel.collectfavBenefDeatils(req, FavoriteType.Collect);
                if (_benfdModel.favCollectListDispSource.Count == 0)
                {
                    // Choosing "Ok" replaces the whole navigation stack with the main page, while
                    // Cancel leaves the user on the empty list.
                    var value = await this.DisplayAlert(FinUPIData.BankName, "No Favourite Beneficiary", "Ok", FinUPIData.msgCancel);
                    if (value)
                    {

                        Application.Current.MainPage = new NavigationPage(new MasterViews.MasterMainPage());

                    }
                }


                // This binding runs even when the empty-list branch has already swapped the main
                // page.
                this.favbenfListId.ItemsSource = _benfdModel.favCollectListDispSource;
                UserDialogs.Instance.HideLoading();

            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                await this.DisplayAlert(FinUPIData.BankName, FINUPIMSG.TRYAGAIN, FinUPIData.msgOK);
            }
        }

        #endregion
        #region  Collect Money

        public async void OnPayeeSelect(object sender, ItemTappedEventArgs e)
        {
            // When sessionTimeOut returns false, the navigation stack is replaced by the login
            // page and the tap is otherwise ignored.
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
            }
            else
            {
                if (CrossConnectivity.Current.IsConnected == true)
                {

                    try
                    {
                        var SelectedModel = e.Item as FavModel;
                        // The serial number ties the tapped row to its full record, which supplies
                        // the mobile and serial numbers for both actions.
                        var favDetails = _benfdModel.GetDetails(SelectedModel.SerialNumber);
                        // The action sheet returns the text of the pressed button, so Cancel or
                        // dismissal matches neither branch and nothing further happens.
                        var result = await this.DisplayActionSheet(FinUPIData.BankName, "", FinUPIData.msgCancel, "Request Money", "Delete");
                        if (result.Equals("Request Money"))
                        {
                            await Navigation.PushAsync(new FvaBenefCollectMoney(favDetails), false);
                        }
                        else if (result.Equals("Delete"))
                        {
                            UserDialogs.Instance.ShowLoading("Request in progress....");
                            var req = new UpiCommonRequest();
                            req.MobileNumber = favDetails.MobileNumber;
                            req.SerialNumber = favDetails.SerialNumber;
                            var res = await service.DeleteFavoriteBeneficiary(req);
                            UserDialogs.Instance.HideLoading();
                            // The raw JSON reply is parsed here, and response code "000" is
                            // treated as success; the server's message is shown in both outcomes.
                            UpiMainResponse myDeserializedObjList = JsonConvert.DeserializeObject<UpiMainResponse>(res);
                            if (myDeserializedObjList.ResponseCode.Equals("000"))
                            {
                                await this.DisplayAlert(FinUPIData.BankName, myDeserializedObjList.Response, FinUPIData.msgOK);

                                // After a successful delete, favourites are reloaded and the view
                                // model becomes the binding context before the page is popped.
                                UserDialogs.Instance.ShowLoading("Loading in progress....");
                                var reqq = new UpiFavoriteBeneficiaryDetails();
                                reqq.MobileNumber = FinUPIData.mobileNo;
                                await _benfdModel.collectfavBenefDeatils(reqq, FavoriteType.Pay);
                                this.BindingContext = _benfdModel;
                                UserDialogs.Instance.HideLoading();
                                await Navigation.PopAsync();
                            }
                            else
                            {
                                await this.DisplayAlert(FinUPIData.BankName, myDeserializedObjList.Response, FinUPIData.msgOK);
                                // On failure the page is also popped, so the user leaves this
                                // screen either way.
                                await Navigation.PopAsync();
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // Hides the loader because the exception may come while it is still
                        // showing, for example during the delete call.
                        UserDialogs.Instance.HideLoading();
                        await this.DisplayAlert(FinUPIData.BankName, FINUPIMSG.TRYAGAIN, FinUPIData.msgOK);
                    }
                }
                else
                {
                    await this.DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                }
            }
        }
        #endregion
    }
}
