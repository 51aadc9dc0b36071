using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.MasterPages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class GenerateQRCode : ContentPage
	{
		/// <summary>
		/// Supplies both the address list for the picker and the account lookup that gives the
		/// payee name.
		/// </summary>
		private PrineRo.ViewModel.DBAccountDetails _bdModel;
		private PrineRo.DataService.DataServices service;
		private ZXing.Net.Mobile.Forms.ZXingBarcodeImageView barcode;
		private string _virtulId;
		public GenerateQRCode ()
		{
			InitializeComponent ();
			btnNext.Clicked += BtnNext_Clicked;
			service = new DataService.DataServices (new DataService.RestClient ());
			_bdModel = new ViewModel.DBAccountDetails ();
		}
		private async void BtnNext_Clicked (object sender, EventArgs e)
		{
			// When the session check fails, a new login page becomes the root, so Back cannot
			// return here.
			if (!PrineRo.Helpers.TSession.sessionTimeOut (ObvaTro.FinUPIData.setOlderDate)) {
				Application.Current.MainPage = new NavigationPage (new NewLogin ());
				return;
			}
			if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected) {
				_virtulId = virtualID.FinSelectedItem;
				if (string.IsNullOrEmpty (_virtulId)) {
					virtualID.FinIsValid = true;
					virtualID.FinErrorText = "Please Enter Virual ID";
				}
				else if (!_virtulId.Contains("@")) {
					virtualID.FinIsValid = true;
					virtualID.FinErrorText = "Please Enter Virual ID";
				}
				else if (string.IsNullOrEmpty (amountId.FinEntryText)) {
					amountId.FinIsValid = true;
					amountId.FinErrorText = "Please Enter Amount";
				}
				else if (string.IsNullOrEmpty (remarkId.FinEntryText)) {
					remarkId.FinIsValid = true;
					remarkId.FinErrorText = "Please Enter Remark ID";
				} else {
					string _upiAmount = Helpers.MainUtility.PrepareAmount (amountId.FinEntryText);
					var _account = _bdModel.getAccountdetails (_virtulId);
					// If no account matches, the name is null and the pn parameter is left empty.
					string _name = _account?.CustomerName;
					string _uuid = Helpers.MainUtility.GenerateUUID ();
					string _completeString =  "upi://pay?pa="+_virtulId+"&pn="+_name+"&mc=000&tid="+_uuid+"&tn="+remarkId.FinEntryText+"&am="+_upiAmount+"&cu=INR&refUrl="+ObvaTro.FinUPIData.BankBasicURL;
					try {
						Acr.UserDialogs.UserDialogs.Instance.ShowLoading ("Request in Progress....");

						barcode = new ZXing.Net.Mobile.Forms.ZXingBarcodeImageView {
							AutomationId = "zxingBarcodeImageView",
							HorizontalOptions = LayoutOptions.FillAndExpand,
							VerticalOptions = LayoutOptions.FillAndExpand
						};
						barcode.BarcodeFormat = ZXing.BarcodeFormat.QR_CODE;
						barcode.BarcodeOptions.Width = 300;
						barcode.BarcodeOptions.Height = 300;
						barcode.BarcodeOptions.Margin = 10;
						barcode.BarcodeValue = _completeString;
						// Setting Content discards the form, including the Next button, so only
						// the QR code stays visible.
						Content = barcode;
						Acr.UserDialogs.UserDialogs.Instance.HideLoading ();
					} catch (Exception) {
					}
				}
			}
			else {
				await DisplayAlert (ObvaTro.FinUPIData.BankName, ObvaTro.FINUPIMSG.NETWORK_ERROR, ObvaTro.FinUPIData.TryAgain);
			}
		}
		protected override async void OnAppearing ()
		{
			base.OnAppearing ();
			Acr.UserDialogs.UserDialogs.Instance.ShowLoading ("Loading data in progress....");
			// The source is reassigned on every appearance, so the picker reflects the model's
			// current list.
			virtualID.FinItemSource = _bdModel._payerAddrsource;
			Acr.UserDialogs.UserDialogs.Instance.HideLoading ();
		}
		protected override bool OnBackButtonPressed ()
		{
			return base.OnBackButtonPressed ();
		}
	}
}
