/*
 * Turns keypad presses into a six-digit login PIN and, once six digits are in, runs the login
 * sequence. Process checks for a SIM, network access and a stored UPI token, registers the native
 * UPI library and fetches ListKeys into FinUPIData.XmlPayload. Only then does it send the PIN
 * through LoginRequest. On success it either opens the intent send-money page or replaces the
 * app's main page. Failure paths hide the loading dialog, most of them with an alert or toast.
 */
using Acr.UserDialogs;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Interface;
using PrineRo.Model.RequestModel;
using PrineRo.Views;
using PrineRo.Views.MasterViews;
using PrineRo.Views.SendMoney;
using Newtonsoft.Json;
using Plugin.Connectivity;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace PrineRo.ViewModel
{
    public class LoginVM : INotifyPropertyChanged
    {
        private DataServices service = new DataServices(new RestClient());

        /// <summary>
        /// Set to true when Process starts and back to false on most exits. Because EnterNumber
        /// clears it at the start of each key, any key press that leaves the PIN at six digits
        /// starts Process again.
        /// </summary>
        public bool counter = false;

        private string _pincode;

        /// <summary>
        /// Setting the PIN raises PropertyChanged only for PincodeMasked, so the view binds to the
        /// masked text.
        /// </summary>
        public string Pincode
        {
            get { return _pincode; }
            set
            {
                _pincode = value;
                Refresh(nameof(PincodeMasked));
            }
        }

        public string PincodeMasked
        {
            get
            {
                // Returns one '*' per PIN character, e.g. "4821" gives "****", and an empty string
                // when no PIN is set.
                return string.Empty.PadLeft(Pincode != null ? Pincode.Length : 0, '*');
            }
            set
            {
                Pincode = value;
                Refresh(nameof(PincodeMasked));
            }
        }

        public INavigation Navigation { get; set; }


        public ICommand NumberCommand { get; set; }

        /// <summary>
        /// Navigation is the page's navigation stack, used to push the intent page after login;
        /// NumberCommand passes each keypad key string to EnterNumber.
        /// </summary>
        public LoginVM(INavigation appNav)
        {
            Navigation = appNav;
            NumberCommand = new Command<string>(async (key) =>
            {
                await EnterNumber(key);
            });
        }
        private async Task EnterNumber(string key)
        {
            counter = false;
            // The "del" key drops the last digit and does nothing on an empty PIN. Other keys
            // append only while fewer than six characters are present, e.g. "12345" plus "6"
            // becomes "123456" and triggers login.
            if (key == "del")
            {
                if (!string.IsNullOrEmpty(Pincode))
                {
                    Pincode = Pincode.Remove(Pincode.Length - 1);
                }
            }
            else if (Pincode == null || Pincode.Length < 6)
            {
                Pincode = Pincode + key;
            }
            if (Pincode != null && Pincode.Length == 6 && !counter)
            {
                await Process();
            }
        }


        async Task Process()
        {
            counter = true;
            UserDialogs.Instance.ShowLoading("Login in progress....");
            if (DependencyService.Get<ITelePhoney>().CheckSimExists())
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    SimMngtViewModel sim = new SimMngtViewModel();
                    await sim.GetSimInfo();
                    // GetSimInfo fills the static SimMngtViewModel.SimList; an empty list is
                    // reported as a missing SIM even though CheckSimExists passed.
                    if (SimMngtViewModel.SimList.Count == 0)
                    {
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.Toast("SIM not found. Please Insert a SIM");
                        counter = false;
                    }
                    else
                    {

                        try
                        {

                            UserDialogs.Instance.ShowLoading("Login in progress....");

                            // A missing or empty NPCIUPIToken in secure storage stops login with
                            // COMMON_ERROR before any server call.
                            var credentialvalue = Plugin.SecureStorage.CrossSecureStorage.Current.GetValue("NPCIUPIToken");
                            if (!string.IsNullOrEmpty(credentialvalue))
                            {
                                counter = false;
                                bool initJuspay = await DependencyService.Get<IClService>().upiRegisterApp();
                                
                                if (initJuspay)
                                {
                                    // The ListKeys reply must be "000" before the PIN is sent; its
                                    // Response is stored in the static FinUPIData.XmlPayload.
                                    string response = await service.GetUpiListKeys("ListKeys", FinUPIData.mobileNo, "", FinUPIData.applicationid, FinUPIData.deviceId);

                                    UpiMainResponse se = JsonConvert.DeserializeObject<UpiMainResponse>(response);
                                    
                                    if (se.ResponseCode.Equals("000"))
                                    {
                                        counter = false;
                                        FinUPIData.XmlPayload = se.Response;
                                        UpiMainResponse _responseLogin = JsonConvert.DeserializeObject<UpiMainResponse>(await service.LoginRequest(Pincode));
                                        UserDialogs.Instance.HideLoading();
                                        if (_responseLogin.ResponseCode.Equals("000"))
                                        {
                                            counter = false;
                                            UserDialogs.Instance.ShowLoading("Loading....");
                                            // With the QR-code filter flag set and non-empty
                                            // intent data, login continues to IntentSendMoney,
                                            // pushed without animation. Otherwise the app's
                                            // MainPage is replaced by a new NavigationPage around
                                            // MasterMainPage, so the PIN page is no longer in the
                                            // navigation stack.
                                            if (FinUPIData.isQrCodeFilter && !string.IsNullOrEmpty(FinUPIData.IntentFilterdata))
                                            {
                                                UserDialogs.Instance.HideLoading();

                                                await Navigation.PushAsync(new IntentSendMoney(FinUPIData.IntentFilterdata), false);

                                            }
                                            else
                                            {
                                                UserDialogs.Instance.HideLoading();
                                                var mainPage = new PrineRo.Views.MasterViews.MasterMainPage();
                                                var navigationPage = new NavigationPage(mainPage);
                                                App.current.MainPage = navigationPage;
                                            }
                                            
                                        }
                                        else
                                        {
                                            counter = false;
                                            // A rejected PIN is cleared so the user re-enters all
                                            // six digits, and the server's Response text is shown.
                                            Pincode = string.Empty;
                                            UserDialogs.Instance.HideLoading();
                                            UserDialogs.Instance.Alert(_responseLogin.Response, FinUPIData.BankName, FinUPIData.msgOK);

                                        }
                                    }
                                    else
                                    {
                                        counter = false;
                                        UserDialogs.Instance.HideLoading();
                                        UserDialogs.Instance.Alert(se.Response, FinUPIData.BankName, FinUPIData.msgOK);
                                    }
                                }
                                else
                                {
                                    UserDialogs.Instance.HideLoading();
                                    UserDialogs.Instance.Alert(FINUPIMSG.TRYAGAIN, FinUPIData.BankName, FinUPIData.msgOK);

                                }
                            }
                            else
                            {
                                counter = false;
                                UserDialogs.Instance.HideLoading();
                                UserDialogs.Instance.Alert(FINUPIMSG.COMMON_ERROR, FinUPIData.BankName, FinUPIData.msgOK);
                            }
                        }
                        catch (Exception f)
                        {
                            // Exceptions, such as unparsable JSON, only reset counter and hide the
                            // dialog; no message is shown.
                            counter = false;
                            UserDialogs.Instance.HideLoading();
                        }
                    }
                }
                else
                {
                    UserDialogs.Instance.HideLoading();
                    UserDialogs.Instance.Alert(FINUPIMSG.NETWORK_ERROR, FinUPIData.BankName, FinUPIData.TryAgain);
                }
            }
            else
            {
                // With no SIM, the dialog is hidden without any message.
                UserDialogs.Instance.HideLoading();
            }
        }

        #region INotifyPropertyChanged Implementation
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the given property name if anything is subscribed.
        /// </summary>
        public void Refresh(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
