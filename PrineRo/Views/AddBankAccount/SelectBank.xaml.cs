/*
 * A Xamarin.Forms page where the user picks a bank, optionally filters the list by name, and
 * starts linking an account. OnAppearing loads bank details through the view model and binds it,
 * or alerts and pops back if none arrive. Tapping a bank checks the session and network, copies
 * the bank's details into static view-model and shared data fields, then asks the view model to
 * collect accounts. Depending on the result it opens account registration, account selection, or
 * an error message.
 */
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using Acr.UserDialogs;
using Plugin.SecureStorage;
using PrineRo.Helpers;
using Plugin.Connectivity;
using System.Threading.Tasks;

namespace PrineRo.Views.AddBankAccount
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class SelectBank : ContentPage
	{		
		private AddBankViewModel _addbankViewModel;
		DataServices service;
		BankdetailList Banklist = null;
		/// <summary>
		/// Reused across keystrokes: it is cleared and refilled on each text change rather than
		/// replaced.
		/// </summary>
		ObservableCollection<BankdetailList> searchlist = new ObservableCollection<BankdetailList>();
		private SimMngtViewModel _simViewModel;
		
		public SelectBank ()
		{
			try
			{
				InitializeComponent ();
				service = new DataServices(new RestClient());
				_addbankViewModel = new AddBankViewModel();
				_simViewModel = new SimMngtViewModel();
				SearchEntry.TextChanged += SearchEntry_TextChanged;
			}
			catch (Exception)
			{
			}	
		}
		

		private void SearchEntry_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Only an empty string restores the full bound list; any other text filters by
			// case-insensitive substring, so "sb" matches a name containing "SB".
			if (SearchEntry.Text != "")
			{
				// Detaching the list view first means it is not bound to the collection while it
				// is being rebuilt.
				bank_list.ItemsSource = null;
				searchlist.Clear();
				foreach(BankdetailList b in _addbankViewModel.bankListsource)
				{
					if(b.BankName.ToLower().Contains(SearchEntry.Text.ToLower()))
					{
						searchlist.Add(b);
					}
				}
				bank_list.ItemsSource = searchlist;
			}
			else
				bank_list.ItemsSource = _addbankViewModel.BannkList;
			
		}

        private async void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
			// A false result replaces the whole app root with the login page, dropping the
			// navigation stack.
			if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
			{
				Application.Current.MainPage = new NavigationPage(new NewLogin());
			}
			else
			{
				Banklist = e.Item as BankdetailList;
				if (CrossConnectivity.Current.IsConnected)
				{
					var bdetail = _addbankViewModel.getBankIFSC(Banklist.BankName);
					AddBankViewModel.BankSortName = bdetail.Bankifsc;
					AddBankViewModel.BankName = Banklist.BankName;
					// A missing format falls back to FORMAT1 in shared data, but secure storage is
					// written only for a non-empty value, so any previously stored format stays.
					if (bdetail.Bankmobregformat == null)
					{
						FinUPIData.RegFormat = "FORMAT1";
					}
					else
					{
						FinUPIData.RegFormat = bdetail.Bankmobregformat;
					}
					var setformat = bdetail.Bankmobregformat;
					if (!string.IsNullOrEmpty(setformat))
						CrossSecureStorage.Current.SetValue("BankFormat", setformat);

					UserDialogs.Instance.ShowLoading("Validating in progress....");
					bool collectAcList = await _addbankViewModel.collectAccountDeatails();
					UserDialogs.Instance.HideLoading();
					if (collectAcList)
					{
						// Any unregistered account sends the user to registration first; otherwise
						// they choose among the collected accounts.
						if (_addbankViewModel.nonRegistrersource.Count > 0)
						{							
							await Navigation.PushAsync(new RegisterAccount(), false);
						}
						else
						{
							await Navigation.PushAsync(new SelectBankAccount(), false);
						}
					}
					else
					{
						// On failure the raw response kept by the view model is parsed; only code
						// "100" shows its message and returns to the root page, other codes leave
						// this page open.
						var jsonResponse = JsonConvert.DeserializeObject<UpiListAccountResponse>(AddBankViewModel.listAccData);
						if (jsonResponse.ResponseCode.Equals("100"))
						{
							await DisplayAlert(FinUPIData.BankName, jsonResponse.Response, FinUPIData.msgOK);
							await Navigation.PopToRootAsync();
						}
					}
				}
				else
				{
					await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
				}
			}
		}

        protected override async void OnAppearing()
		{
			base.OnAppearing();
			await Task.Delay(1000);
			UserDialogs.Instance.ShowLoading("Loading in progress....");
			await _addbankViewModel.collectBankDeatails();
			// An empty bank list closes the page instead of binding it.
			if (_addbankViewModel._bankNameListsource.Count > 0)
			{                
				BindingContext = _addbankViewModel;
			}
			else
			{
				await DisplayAlert(FINUPIMSG.MESSAGE, "Could not fetch bank details", "Ok");
				await Navigation.PopAsync();
			}
		UserDialogs.Instance.HideLoading();
		}

		/// <summary>
		/// "FORMAT2" or "2" gives FORMAT2; "FORMAT1", "1", null and any other value give FORMAT1.
		/// </summary>
		private UpiMobileRegestrationFormat GetMobileRegistrationFormat(string format)
		{
			UpiMobileRegestrationFormat mobRegFormat;
			switch (format)
			{
				case "FORMAT1":
				case "1":
					mobRegFormat = UpiMobileRegestrationFormat.FORMAT1;
					break;
				case "FORMAT2":
				case "2":
					mobRegFormat = UpiMobileRegestrationFormat.FORMAT2;
					break;
				default:
					mobRegFormat = UpiMobileRegestrationFormat.FORMAT1;
					break;
			}
			return mobRegFormat;
		}
    }
}
