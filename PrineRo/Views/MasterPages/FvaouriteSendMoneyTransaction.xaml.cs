/*
 * Lists the user's saved pay-type favourite beneficiaries and lets the user send money to one or
 * delete it. Each time the page appears, the shared view model fetches the favourites for the
 * stored mobile number and the result is bound to the list view; an empty result instead offers a
 * return to the main page. A tap first checks the session and connectivity, then offers Send Money
 * or Delete through an action sheet.
 */
using System;
using Acr.UserDialogs;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Model;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.RequestModel;
using PrineRo.Views.MasterViews;
using PrineRo.Views.SendMoney;
using PrineRo.ViewModel;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.MasterPages
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class FvaouriteSendMoneyTransaction: ContentPage
	{
		/// <summary>
		/// Shared by both handlers: it holds the fetched favourites and maps a tapped item's serial
		/// number to full beneficiary details.
		/// </summary>
		BenfViewModel _benfdModel;
		private DataServices service;

		public FvaouriteSendMoneyTransaction ()
		{
			try {
				InitializeComponent();
				service = new DataServices(new RestClient());
				_benfdModel = new BenfViewModel();
			} catch (Exception) {
			}

		}

		protected override async void OnAppearing()
		{
			try
			{  base.OnAppearing();
				UserDialogs.Instance.ShowLoading("Loading in progress....");
				UpiFavoriteBeneficiaryDetails favFetchData = new UpiFavoriteBeneficiaryDetails();
				favFetchData.MobileNumber = FinUPIData.mobileNo;
				// The displayed list is read from the view model after this await, so the fetch
				// must complete before the count check.
				await _benfdModel.collectfavBenefDeatils(favFetchData, Model.PublicService.Request.FavoriteType.Pay);
				if (_benfdModel.favSendListDispSource.Count == 0) {
					// The result is true only when "Ok" is pressed; the blank-labelled cancel
					// button leaves the user on an empty page.
					if (await DisplayAlert(FinUPIData.BankName, "No Favourite Beneficiary", "Ok", " "))
					{
						Application.Current.MainPage = new NavigationPage(new MasterMainPage());
					}

				}
				else
				{
					favbenfListId.ItemsSource = _benfdModel.favSendListDispSource;
				}
				UserDialogs.Instance.HideLoading();

			}
			catch (Exception)
			{
				// Hiding the loader here keeps the overlay from staying up when the fetch or
				// binding throws.
				UserDialogs.Instance.HideLoading();
				await DisplayAlert(FinUPIData.BankName, FINUPIMSG.TRYAGAIN, FinUPIData.msgOK);
			}
		}

		public async void OnPayeeSelect(object sender, ItemTappedEventArgs e)
		{
			// A false result replaces the whole navigation root with the login page, so no back
			// navigation remains.
			if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
			{
				Application.Current.MainPage = new NavigationPage(new NewLogin());

			}
			else if (CrossConnectivity.Current.IsConnected)
			{
				try
				{
					// A tapped item that is not a FavModel gives null here, and the property
					// access below then lands in the catch block.
					FavModel favTapped = e.Item as FavModel;
					UpiFavoriteBeneficiaryDetails favDetails = _benfdModel.GetDetails(favTapped.SerialNumber);

					// Any result other than the two action labels, including the cancel text,
					// falls through both branches and does nothing.
					string action = await DisplayActionSheet(FinUPIData.BankName, "", FinUPIData.msgCancel, "Send Money", "Delete");
					if (action.Equals("Send Money"))
					{
						await Navigation.PushAsync(new FavBenSendMoney(favDetails), false);
					}
					else
					{
						if (action.Equals("Delete"))
						{

							UserDialogs.Instance.ShowLoading("Request in progress....");
							var delfavObj = new UpiCommonRequest();
							delfavObj.MobileNumber = favDetails.MobileNumber;
							delfavObj.SerialNumber = favDetails.SerialNumber;
							var fetchresult = await service.DeleteFavoriteBeneficiary(delfavObj);
							UserDialogs.Instance.HideLoading();
							var delfavdt = JsonConvert.DeserializeObject<UpiMainResponse>(fetchresult);
							// Only code "000" counts as success; in both branches the server's
							// Response text is what the user sees.
							if (delfavdt.ResponseCode.Equals("000"))
							{
								await DisplayAlert(FinUPIData.BankName, delfavdt.Response, FinUPIData.msgOK);
								UserDialogs.Instance.ShowLoading("Loading in progress....");
								UpiFavoriteBeneficiaryDetails favFetchData = new UpiFavoriteBeneficiaryDetails();
								favFetchData.MobileNumber = FinUPIData.mobileNo;
								await _benfdModel.collectfavBenefDeatils(favFetchData, Model.PublicService.Request.FavoriteType.Pay);
								UserDialogs.Instance.HideLoading();
								// The list is re-fetched and the view model rebound before the
								// page is popped off the stack.
								this.BindingContext = _benfdModel;
								await Navigation.PopAsync();

							}
							else
							{
								await DisplayAlert(FinUPIData.BankName, delfavdt.Response, FinUPIData.msgOK);
							}
						}

					}

				}
				catch (Exception)
				{
					UserDialogs.Instance.HideLoading();
					await DisplayAlert(FinUPIData.BankName, FINUPIMSG.TRYAGAIN, FinUPIData.msgOK);
				}
			}
			else
			{
				await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
			}
		}
	}
}
