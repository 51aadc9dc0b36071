/*
 * Drives a banking home page: the constructor binds a MasterViewModel and loads the user's
 * details, and taps on named menu elements push the matching feature page. A balance enquiry reads
 * the tapped account from local storage, collects credentials through a platform IClService,
 * builds a "BalEnq" request from the account and the static FinUPIData values, and shows the
 * server's reply. The profile picture is picked, captured, cropped or removed, and its file path
 * is kept in secure storage under "ProfilePic", which setProfile reads back per platform. Other
 * handlers decode a QR image from the gallery and fetch the profile to show a greeting.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Acr.UserDialogs;
using PrineRo.Interface;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using PrineRo.Views.SendMoney;
using PrineRo.Views.PendingApprovals;
using PrineRo.Views.AddBankAccount;
using Plugin.Connectivity;
using Plugin.Media;
using Plugin.SecureStorage;
using Newtonsoft.Json;
using PrineRo.DataService;
using PrineRo.Helpers;
using PrineRo.ViewModels.MasterPageViewModels;
using PrineRo.ObvaTro;

namespace PrineRo.Views
{
	public partial class SYRIVIK_HomeMenu : ContentPage
	{
        /// <summary>
        /// Local account store; TextCell_Tapped looks up the tapped account's stored details here.
        /// </summary>
        DBAccountDetails _bdModel;
        BalanceViewModel balModel = new BalanceViewModel();
		PayeeVM payeevm = new PayeeVM();
		LoginViewModel _loginViewModel;
		MasterViewModel masterViewModel;
		UpiUserDetailsResponse _upiresponse;
		DataServices dataServices;
        
        /// <summary>
        /// Tap guard for onMenuTap: while it is null, taps are ignored, and every navigation branch
        /// sets it to null before pushing, so a second tap during a push is dropped.
        /// </summary>
        public string check = "1";
        bool RanOnceFlag = true;
        public string checkAgain = "1";
		public static string currentTime;

		/// <summary>
		/// Any exception during setup is caught and discarded, and setUserDetails runs after the
		/// try block even if setup threw.
		/// </summary>
		public SYRIVIK_HomeMenu()
		{
			try
			{
				InitializeComponent();
				dataServices = new DataServices(new RestClient());
				masterViewModel = new MasterViewModel();
				BindingContext = masterViewModel;
				_bdModel = new DBAccountDetails();
				_loginViewModel = new LoginViewModel();

			}
			catch (Exception ex)
			{
				ex.ToString();
			}
			setUserDetails();
		}



		/// <summary>
		/// Yes replaces the whole MainPage with NewLogin, dropping the navigation stack; No
		/// replaces it with a fresh MasterMainPage instead of just closing the prompt.
		/// </summary>
		private async void OnLogoutClicked(object obj)
		{
			bool answer = await DisplayAlert(FinUPIData.BankName, "Do you want to logout?", "Yes", "No");
			if (answer)
			{
				UserDialogs.Instance.ShowLoading("Logout in progress");
				App.current.MainPage = new NewLogin();
				UserDialogs.Instance.HideLoading();
			}
			else
			{
				UserDialogs.Instance.HideLoading();
				App.current.MainPage = new Views.MasterViews.MasterMainPage();
			}
		}


		/// <summary>
		/// The sender must be a Button with CommandParameter set to an account number; otherwise
		/// the cast yields null and ToString throws, since this part is not inside a try block.
		/// </summary>
		public async void TextCell_Tapped(object sender, EventArgs e)
		{
			var accnum = ((sender as Button).CommandParameter).ToString();
			if (CrossConnectivity.Current.IsConnected)
			{
				/* API Parameters */
				UserDialogs.Instance.ShowLoading("Request in progress....");
				// Gives the allowed credential types, bank name, virtual id, IFSC and customer
				// name used in the rest of the request.
				UpiRegisteredAccounts _accdetails = _bdModel.getAccountCredAllowed(accnum);
				// These shared statics are set before the library call so they hold this request's
				// credential types, a new transaction id and the balance call type.
				FinUPIData.LibcredAlowed = _accdetails.CredsAllowed;
				FinUPIData.transactionId = MainUtility.GenerateUUID();
				FinUPIData.LibCallType = FinUPIData.BALCALL;
				PyaInfoData pyaInfoData = new PyaInfoData();
				pyaInfoData.accNum = accnum;
				pyaInfoData.amount = "0.00";
				pyaInfoData.BankName = _accdetails.BankName;

				// A balance enquiry moves no money, so the amount is "0" and there is no payee
				// address ("NA"); the transaction id is passed as its characters.
				Salt salt = new Salt();
				salt.appId = FinUPIData.applicationid;
				salt.payeeAddr = "NA";
				salt.payerAddr = _accdetails.VirtualId;
				salt.deviceId = FinUPIData.deviceId;
				salt.mobileNumber = FinUPIData.mobileNo;
				salt.txnAmount = "0";
				salt.txnId = FinUPIData.transactionId.ToArray();
				// If the library is not ready, the loader is hidden and the common error toast is
				// shown without any server call.
				if (MainUtility.IsReadyToOpenLib())
				{
					var crdList = await DependencyService.Get<IClService>().openUPILibray(salt, pyaInfoData, FinUPIData.deviceId, FinUPIData.mobileNo);
					// An empty credential list means nothing was captured, so the user is asked to
					// try again and no request is sent.
					if (crdList.Count > 0)
					{
						UserDialogs.Instance.ShowLoading("Request in progress....", MaskType.Black);
						UpiBalanceEnquiryRequest _Request = new UpiBalanceEnquiryRequest();
						UpiMainRequest _ObjectRequest = new UpiMainRequest();
						UpiPayerAccountDetails upiPayerAccountDetails = new UpiPayerAccountDetails();
						UpiPayerDetails payerDetails = new UpiPayerDetails();
						UpiDeviceDetails upiDeviceDetails = new UpiDeviceDetails();
						upiDeviceDetails.APP = FinUPIData.applicationid;
						upiDeviceDetails.CAPABILITY = FinUPIData.CAPABILITY;
						upiDeviceDetails.MOBILE = FinUPIData.mobileNo;
						upiDeviceDetails.IP = FinUPIData.ip;
						upiDeviceDetails.LOCATION = FinUPIData.location;
						upiDeviceDetails.OS = FinUPIData.appOs;
						upiDeviceDetails.TYPE = FinUPIData.deviceType;
						upiDeviceDetails.GEOCODE = FinUPIData.geoCode;
						upiDeviceDetails.ID = FinUPIData.deviceId;
						upiPayerAccountDetails.MobileNumber = FinUPIData.mobileNo;
						upiPayerAccountDetails.AccountNumber = _accdetails.AccountNumber;
						upiPayerAccountDetails.AccountType = FinUPIData.ACCOUNT_TYPE;
						// The payer is addressed by account number and IFSC, so the card number is
						// left empty.
						upiPayerAccountDetails.AddressType = UpiAddressType.ACCOUNT;
						upiPayerAccountDetails.CardNumber = "";
						upiPayerAccountDetails.Ifsc = _accdetails.Ifsc;
						// The payer address comes from the shared FinUPIData.VirtualId, while the
						// salt above used the account's own VirtualId.
						payerDetails.Address = FinUPIData.VirtualId;
						payerDetails.SequenceNumber = FinUPIData.payerSeqNum;
						payerDetails.Type = FinUPIData.PERSON;
						payerDetails.Code = FinUPIData.payerCode;
						payerDetails.Name = _accdetails.CustomerName;
						_ObjectRequest.TransactionId = FinUPIData.transactionId;
						// Same transaction id as the salt, so the captured credentials and this
						// request refer to one transaction.
						_ObjectRequest.TransactionType = "BalEnq";
						_ObjectRequest.CredDetails = crdList;
						_ObjectRequest.PayerDetails = payerDetails;
						_ObjectRequest.PayerDeviceDetails = upiDeviceDetails;
						_ObjectRequest.PayerAccountDetails = upiPayerAccountDetails;
						_Request.BalanceEnquiryRequest = _ObjectRequest;

						/* Call balence API */
						await Task.Delay(500);
						UserDialogs.Instance.ShowLoading("Request in progress....");
						// Only the inner request object is passed; the reply is a text message,
						// shown as is in an alert.
						var resp = await balModel.BalanceEnquiry(_ObjectRequest);
						// Either way the page is popped after the alert, and the loader is hidden
						// only after both awaits finish.
						if (string.IsNullOrEmpty(resp))
						{
							await DisplayAlert(FinUPIData.BankName, "Something went wrong, please try after sometime", FinUPIData.msgOK);
							await Navigation.PopAsync();
						}
						else
						{
							await DisplayAlert(FinUPIData.BankName, resp, FinUPIData.msgOK);
							await Navigation.PopAsync();
						}
						UserDialogs.Instance.HideLoading();
					}
					else
					{
						UserDialogs.Instance.HideLoading();
						UserDialogs.Instance.Toast(FINUPIMSG.TRYAGAIN);
					}
				}
				else
				{
					UserDialogs.Instance.HideLoading();
					UserDialogs.Instance.Toast(FINUPIMSG.COMMON_ERROR);
				}
			}
			else
			{
				// Offline taps show the network error and send nothing.
				await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
			}
		}




		/// <summary>
		/// Order matters: an expired session sends the user to login before anything else, then
		/// offline taps are ignored silently, then the check guard drops repeated taps.
		/// </summary>
		public async void onMenuTap(object sender, EventArgs e)
		{
			if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
			{
				Application.Current.MainPage = new NewLogin();
				return;
			}
			if (CrossConnectivity.Current.IsConnected)
			{

				if (check == null)
				{
					return;
				}
				UserDialogs.Instance.ShowLoading("Loading...");
				// Senders are matched by reference against named page elements; a sender that
				// matches none only flashes the loader and navigates nowhere.
				if (sender.Equals(sendMoney))
				{
					check = null;
					await Navigation.PushAsync(new FundTransfer());
				}
				else if (sender.Equals(colMoney))
				{
					check = null;
					await Navigation.PushAsync(new RequestMoney(), false);
				}
				else if (sender.Equals(scnNpay))
				{
					check = null;
					await Navigation.PushAsync(new ScanAndPayTwoMenu(), false);
				}
				else if (sender.Equals(payApprov))
				{
					check = null;
					await Navigation.PushAsync(new PendingApproval(), false);
				}
				else if (sender.Equals(addAcc))
				{
					check = null;
					await Navigation.PushAsync(new SelectBank(), false);
				}
				else if (sender.Equals(BalEnq))
				{
					check = null;
					await Navigation.PushAsync(new Views.BalanceEnquiry.BalanceEnquiryOptions(), false);
				}
				else if (sender.Equals(mycomplaint))
				{
					check = null;
					await Navigation.PushAsync(new PrineRo.Views.MasterPages.ListOfComplaint(), false);
				}
				else if (sender.Equals(security))
				{
					check = null;
					await Navigation.PushAsync(new Views.GenerateUpiPin.GeneratePIN(), false);
				}
				else if (sender.Equals(tranHistory))
				{
					check = null;
					await Navigation.PushAsync(new PrineRo.Views.MasterPages.TransactionHistory(), false);
				}
				else if (sender.Equals(mangBeni))
				{
					check = null;
					await Navigation.PushAsync(new PrineRo.Views.MasterPages.BeneFiciaryDetailList(), false);
				}
				else if (sender.Equals(Manageaconut))
				{
					// Shows the loader a second time around this push and hides it once the push
					// finishes.
					check = null;
					UserDialogs.Instance.ShowLoading("Loading...");
					await Navigation.PushAsync(new Views.ManageAccounts.ManageAllAccount(), false);
					UserDialogs.Instance.HideLoading();
				}
				else if (sender.Equals(Qrgenration))
				{
					check = null;
					await Navigation.PushAsync(new PrineRo.Views.MasterPages.QRCodeGeneration(), false);
				}
				else if (sender.Equals(ChngUPIPIN))
				{
					check = null;
					await Navigation.PushAsync(new Views.GenerateUpiPin.ChangeUPIPIN(), false);
				}
				else if (sender.Equals(mandate))
				{
					check = null;
					await Navigation.PushAsync(new PrineRo.Views.Mandate.MandateOptionsList(), false);
				}
				else if (sender.Equals(myQR))
				{
					check = null;
					await Navigation.PushAsync(new PrineRo.Views.MasterPages.MyQRCode(), false);
				}
				// Runs after the awaited push, so the loader stays up until the new page has been
				// pushed.
				UserDialogs.Instance.HideLoading();
			}
		}
        

		/// <summary>
		/// Android and other platforms take separate branches with different action sheet labels
		/// ("Choose From Gallery" against "Choose from Gallery"), and each comparison must match
		/// its own sheet's text exactly; only the non-Android branch checks the session first.
		/// </summary>
		async void TapGestureRecognizer_Tapped(object sender, System.EventArgs e)
		{
			

			if (Device.RuntimePlatform == "Android")
			{
				string action = await this.DisplayActionSheet("Profile Pic", "Cancel", null, "Capture", "Choose From Gallery","Remove");
				if (action == "Choose From Gallery")
				{
					// Cleared when a new gallery pick starts; setProfile sets it to true when it
					// restores a stored picture on Android and on platforms other than iOS.
					FinUPIData.gallerychecker = false;

					if (!CrossMedia.Current.IsPickPhotoSupported)
					{
						await DisplayAlert("Photos Not Supported", "Permission not granted to photos.", "OK");
						return;
					}
					try
					{
						FinUPIData.isALBERIXLibOpened = true;
						var file = await CrossMedia.Current.PickPhotoAsync();
						if (file == null)
						{
							return;
						}
						FinUPIData.isALBERIXLibOpened = true;
						// Shows the cropped bytes, but stores the original file path, so a later
						// setProfile loads the uncropped file.
						var cropedBytes = await CrossXMethod.Current.CropImageFromOriginalToBytes(file.Path);
						if (cropedBytes != null)
						{
							img.Source = ImageSource.FromStream(() => new System.IO.MemoryStream(cropedBytes));
							CrossSecureStorage.Current.SetValue("ProfilePic", file.Path);
						}
						// The toast shows after a one-second wait even if cropping returned null
						// and the image was left unchanged.
						await Task.Delay(1000);
						UserDialogs.Instance.Toast("Profile Picture Changed");
					}
					catch (Exception Ex)
					{
						Ex.ToString();
					}
				}
				else if (action == "Remove") 
				{
					// Remove acts only when a path is stored; storing an empty string makes
					// setProfile treat the picture as absent.
					var userprofilepic = CrossSecureStorage.Current.GetValue("ProfilePic");
					if (Device.RuntimePlatform == "Android")
					{
						if (!string.IsNullOrEmpty(userprofilepic))
						{
							img.Source = "Profilepic.png";
							CrossSecureStorage.Current.SetValue("ProfilePic", "");
							UserDialogs.Instance.Toast("Profile Picture Removed");

						}


					}
				}

						else if (action == "Capture")
				{
					if (Device.RuntimePlatform == "Android")
					{
						// The media plugin is initialised before asking whether the camera is
						// supported.
						await CrossMedia.Current.Initialize();
						if (!CrossMedia.Current.IsTakePhotoSupported)
						{
							await DisplayAlert("Photos Not Supported", "Permission not granted to photos.", "OK");
							return;
						}
						try
						{
							FinUPIData.isALBERIXLibOpened = true;
							// The photo is saved to the album under the name "test.jpg", and then
							// cropped as in the gallery path.
							var file = await CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
							{
								Name = "test.jpg",
								SaveToAlbum = true
							});
							if (file == null)
							{
								return;
							}
							FinUPIData.isALBERIXLibOpened = true;
							var cropedBytes = await CrossXMethod.Current.CropImageFromOriginalToBytes(file.Path);
							if (cropedBytes != null)
							{
								img.Source = ImageSource.FromStream(() => new System.IO.MemoryStream(cropedBytes));
								CrossSecureStorage.Current.SetValue("ProfilePic", file.Path);
							}
						}
						catch (Exception e1)
						{
							e1.ToString();
						}
					}
				}

				
			}

			else
			{
				// If the session has expired, the user goes to login and sees a toast before any
				// picture choice is offered.
				if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
				{
					Application.Current.MainPage = new NewLogin();
					UserDialogs.Instance.Toast("Session Expired", null);
                    return;
				}

				string action = await this.DisplayActionSheet("Profile Pic", FinUPIData.msgCancel, null, "Capture", "Choose from Gallery", "Remove");
				if (action == "Choose from Gallery")
				{
					
                    if (!CrossMedia.Current.IsPickPhotoSupported)
					{
						await DisplayAlert("Photos Not Supported", "Permission not granted to photos.", "OK");
						return;
					}
					try
					{
						FinUPIData.isALBERIXLibOpened = true;
						var file = await CrossMedia.Current.PickPhotoAsync();
						if (file == null)
						{
							return;
						}
						FinUPIData.isALBERIXLibOpened = true;
                        // Contains matches the text anywhere in the path, not just at the
                        // extension; a path such as "a.jpg" passes, while "a.gif" shows the upload
                        // alert.
                        if (file.Path.Contains("png") || file.Path.Contains("jpg") || file.Path.Contains("jpeg"))
						{
                            // The path is stored before the crop question, so choosing No still
                            // keeps the new picture, shown uncropped from the stored path.
                            CrossSecureStorage.Current.SetValue("ProfilePic", file.Path);
                            var IsConfirm = await DisplayAlert(FinUPIData.BankName, "Do you want to Crop Image? ", "Yes", "No");
                            
							if (IsConfirm)
							{
								var cropedBytes = await CrossXMethod.Current.CropImageFromOriginalToBytes(file.Path);
								if (cropedBytes != null)
								{
									img.Source = ImageSource.FromStream(() => new System.IO.MemoryStream(cropedBytes));
									CrossSecureStorage.Current.SetValue("ProfilePic", file.Path);
								}
							}
							else
                            {
                                img.Source = ImageSource.FromFile(CrossSecureStorage.Current.GetValue("ProfilePic", null));
                            }
						}
						else
						{
							UserDialogs.Instance.Alert("This type of file cannot be uploaded");
						}

					}
					catch (Exception e3)
					{
						e3.ToString();
					}
				}
                 else if(action == "Remove")
                {
                    // Within this branch the platform is never Android, so the else path runs and
                    // the picture resets whether or not one was stored.
                    string userprofilepic = CrossSecureStorage.Current.GetValue("ProfilePic", null);
                    if (Device.RuntimePlatform == "Android")
                    {
                        if (!string.IsNullOrEmpty(userprofilepic))
                        {
							img.Source = "profilepic.png";
							CrossSecureStorage.Current.SetValue("ProfilePic", "");
						}
                    }
                    else
                    {
						img.Source = "Profilepic.png";
						CrossSecureStorage.Current.SetValue("ProfilePic", "");
                    }
                }
				 else if (action == "Capture")
				{
					
					// Capture follows the same extension check and crop prompt as the gallery path
					// above.
					await CrossMedia.Current.Initialize();
					if (!CrossMedia.Current.IsTakePhotoSupported)
					{
						await DisplayAlert("Photos Not Supported", "Permission not granted to photos.", "OK");
						return;
					}
					try
					{
						FinUPIData.isALBERIXLibOpened = true;
						var file = await CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
						{
							Name = "test.jpg",
							SaveToAlbum = true
						});
						if (file == null)
						{
							return;
						}
						FinUPIData.isALBERIXLibOpened = true;
                        if (file.Path.Contains("png") || file.Path.Contains("jpg") || file.Path.Contains("jpeg"))
                        {
                            CrossSecureStorage.Current.SetValue("ProfilePic", file.Path);
                            var IsConfirm = await DisplayAlert(FinUPIData.BankName, "Do you want to Crop Image? ", "Yes", "No");

                            if (IsConfirm)
                            {
                                var cropedBytes = await CrossXMethod.Current.CropImageFromOriginalToBytes(file.Path);
                                if (cropedBytes != null)
                                {
                                    img.Source = ImageSource.FromStream(() => new System.IO.MemoryStream(cropedBytes));
                                    CrossSecureStorage.Current.SetValue("ProfilePic", file.Path);
                                }
                            }
                            else
                            {
                                img.Source = ImageSource.FromFile(CrossSecureStorage.Current.GetValue("ProfilePic", null));
                            }
                        }
                        else
                        {
                            UserDialogs.Instance.Alert("This type of file cannot be uploaded");
                        }

					}
					catch (Exception e2)
					{
						e2.ToString();
					}
				}

			}
		}

		/// <summary>
		/// Decodes a QR code from a gallery image and opens the send-money scanner page with its
		/// text.
		/// </summary>
		private async void PickFromGallery(object sender, EventArgs e)
		{
			string data = "";
            try
			{
				UserDialogs.Instance.ShowLoading("Loading...");
				FinUPIData.isALBERIXLibOpened = true;
				var file = await CrossMedia.Current.PickPhotoAsync();
				if (file == null)
				{
					UserDialogs.Instance.HideLoading();
					return;
				}
				UserDialogs.Instance.ShowLoading("Loading...");
				// Decoding runs on a worker thread through the platform IQRFromGallery service,
				// which keeps the UI responsive; an empty result means no QR code was read.
				data = await Task.Run(() => { return DependencyService.Get<IQRFromGallery>().GetQRData(file.Path); });
				UserDialogs.Instance.HideLoading();
				if (!string.IsNullOrEmpty(data))
				{
					await Navigation.PushAsync(new BarCodeScannerSendMoney(data), false);
				}
				else
				{
					await DisplayAlert(FinUPIData.BankName, FINUPIMSG.QRERROR, "OK");
					return;
				}
			}
			catch (Exception ex)
			{
				ex.ToString();
				UserDialogs.Instance.HideLoading();
				UserDialogs.Instance.Toast(FINUPIMSG.COMMON_ERROR);
			}
		}

        /// <summary>
        /// Restores the picture from the path in "ProfilePic": on Android, with no stored path, the
        /// current image is left as is; iOS falls back to "Profilepic.png" and other platforms to
        /// "Profile.jpg".
        /// </summary>
        public void setProfile()
        {
            var userprofilepic = CrossSecureStorage.Current.GetValue("ProfilePic", null);
			if (Device.RuntimePlatform == "Android")
			{
				if (!string.IsNullOrEmpty(userprofilepic))
				{
					img.Source = ImageSource.FromFile(CrossSecureStorage.Current.GetValue("ProfilePic", null));
					FinUPIData.gallerychecker = true;
				}
			}
			else
			{
				if (Device.RuntimePlatform == "iOS")
				{
					if (!string.IsNullOrEmpty(userprofilepic))
					{
						img.Source = ImageSource.FromFile(CrossSecureStorage.Current.GetValue("ProfilePic", null));
					}
					else
					{
						img.Source = "Profilepic.png";
					}
				}
				else
				{
					if (string.IsNullOrEmpty(userprofilepic))
					{
						img.Source = "Profile.jpg";
					}
					else
					{
						img.Source = ImageSource.FromFile(CrossSecureStorage.Current.GetValue("ProfilePic", null));
						FinUPIData.gallerychecker = true;
					}
				}
			}
        }

		/// <summary>
		/// Asks the data service for the profile of the current virtual id and mobile number and
		/// greets the user by first name.
		/// </summary>
		public async Task getuser()
		{
			try
			{
				UpiLoginRequest upiLoginRequest = new UpiLoginRequest();
				upiLoginRequest.VirtualId = FinUPIData.VirtualId;
				upiLoginRequest.MobileNumber = FinUPIData.mobileNo;
				var res = await dataServices.SelectProfile(upiLoginRequest);
				_upiresponse = JsonConvert.DeserializeObject<UpiUserDetailsResponse>(res);
				// Only response code "000" updates the stored user name and the label; any other
				// code leaves both unchanged.
				if (_upiresponse.ResponseCode.Equals("000"))
				{
					Settings.UserName = _upiresponse.FirstName;
					FirstNameLabel.Text = "Hi, " + _upiresponse.FirstName;
				}
			}
			catch (Exception e10)
			{
				e10.ToString();
			}
		}
    }
}
