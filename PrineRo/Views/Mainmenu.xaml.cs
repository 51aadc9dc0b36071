/*
 * Main menu page of a Xamarin.Forms app that gates every visit and every tile tap on a session
 * check. It then shows a greeting, a current or last login time and loads account details once per
 * process. Tile taps push feature pages. Most tiles set the instance field `check` to null so that
 * further taps do nothing until OnAppearing sets it back to "1". The toolbar, logout and
 * back-button handlers only show dialogs, navigate or close the app. Login times are kept in
 * secure storage under "lastloginTime" and "countTime", and the previous value is copied into
 * FinUPIData for later visits.
 */
using System;
using PrineRo.ViewModel;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.PublicService.Response;
using PrineRo.Interface;
using Xamarin.Forms;

using System.Net.Http;
using Acr.UserDialogs;
using Plugin.Connectivity;
using Plugin.SecureStorage;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using System.Security.Cryptography.X509Certificates;
using PrineRo.Services;
using PrineRo.Views.AddBankAccount;
using PrineRo.Views.SendMoney;
using PrineRo.Views.MasterPages;
using PrineRo.ViewModels.MasterPageViewModels;
using PrineRo.Views.BalanceEnquiry;

namespace PrineRo.Views
{
    public partial class Mainmenu : ContentPage
    {

        DBAccountDetails _dbViewModel;
        LoginViewModel _loginViewModel;
        MasterViewModel masterViewModel;
        /// <summary>
        /// Tap gate for onMenuTap: null blocks taps, and OnAppearing sets it back to "1" each time
        /// the page appears.
        /// </summary>
        public string check = "1";
        public string checkA = "1";
        /// <summary>
        /// Lets the login-time block in OnAppearing run at most once per page instance.
        /// </summary>
        public string checkAgain ="1";
        UpiUserDetailsResponse _upiresponse;
        /// <summary>
        /// Static, so the account details load in OnAppearing runs once per process, not once per
        /// page instance.
        /// </summary>
        public static int count;
        public static string currentTime;
        public static int countTime;

        public Mainmenu()
        {
            try
            {
                InitializeComponent();
                // The same MasterViewModel is the binding context and the object OnAppearing uses
                // to fetch the profile.
                masterViewModel = new MasterViewModel();
                BindingContext = masterViewModel;
                _dbViewModel = new DBAccountDetails();
                _loginViewModel = new LoginViewModel();
            }
            catch (Exception ex)
            {
             
            }
            

        }

        public async void Menu_Clicked(object sender, EventArgs e)
        {
            ToolbarItem s = sender as ToolbarItem;
            // The toolbar item is chosen by its Text, and any other text does nothing.
            if (s.Text == "About")
            {
                await Navigation.PushAsync(new MasterPages.ContactUs(), false);
            }
            else if (s.Text == "Help")
            {
                await DisplayAlert("Message", HelpText.Main_menu_Help, "Ok");
            }
        }

        public async void logout_Clicked(object sender, EventArgs e)
        {

            bool result = await DisplayAlert(FinUPIData.BankName, "Do you want to Logout?", "Yes", "No");
            if (result == true)
            {

                // Replacing MainPage with a new NavigationPage drops the whole navigation stack,
                // so Back cannot return to this menu.
                Application.Current.MainPage = new NavigationPage(new Views.Registration.Logout());
            }

        }


        public async void onMenuTap(object sender, EventArgs e)
        {
            // A false result from the session check sends the user to NewLogin on a fresh stack
            // before any navigation is done.
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
                return;
            }
            if (CrossConnectivity.Current.IsConnected)
            {
				// Null means a tile already pushed a page and the menu has not reappeared since,
				// so repeated taps during that push are ignored.
				if(check == null)
				{
					return;
				}

                // The tapped control is matched by reference against the named tiles. The send
                // money branch leaves `check` unchanged.
                if (sender.Equals(sendMoney))
                {
                    await Navigation.PushAsync(new FundTransfer(), false);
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
                else if (sender.Equals(Qrcode))
                {
                    check = null;
                    await Navigation.PushAsync(new QRCodeGeneration(), false);
                }
                else if (sender.Equals(payApprov))
                {
                    check = null;
                    await Navigation.PushAsync(new PendingApprovals.PendingApproval(), false);
                }
                else if (sender.Equals(addAcc))
                {
                    check = null;
                    await Navigation.PushAsync(new SelectBank(), false);
                }
                else if (sender.Equals(BalEnq))
                {
                    check = null;
                    await Navigation.PushAsync(new BalanceEnquiryOptions(), false);
                }
                else if (sender.Equals(tranHistory))
                {
                    check = null;
                    await Navigation.PushAsync(new MasterPages.TransactionHistory(), false);
                }

            }
            else
            {
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.msgOK);
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
                return;
            }
            else 
            {
                try
                {


                    FinUPIData.isALBERIXLibOpened = false;
                    // The profile is fetched only when no name is stored. The name is then read
                    // again, so the greeting shows whatever is stored after the fetch.
                    if (string.IsNullOrEmpty(CrossSecureStorage.Current.GetValue("loginNameSettings")))
                    {
                        UserDialogs.Instance.ShowLoading("Fetching profile details....");
                        await masterViewModel.GetProfile(FinUPIData.VirtualId, FinUPIData.mobileNo);
                        UserDialogs.Instance.HideLoading();
                    }

                    // Re-opens the tile gate closed by onMenuTap.
                    check = "1";
                    var name = CrossSecureStorage.Current.GetValue("loginNameSettings");
                    if (!string.IsNullOrEmpty(name))
                    {
                        name = name.ToUpper();
                    }
                    lbl_name.Text = "Hi, " + name;

                    // With "1" the login time is worked out and stored. Setting it to "2" makes
                    // later appearances take the else branch and reuse FinUPIData.LastLoginTime.
                    if (FinUPIData.onAppearingchecker == "1")
                    {
                        FinUPIData.onAppearingchecker = "2";

                        currentTime = DateTime.Now.ToString("ddd, MMM d, yyyy HH:mm:ss");

                        var countcheckTime = CrossSecureStorage.Current.GetValue("countTime");

                        if (checkAgain == "1")
                        {
                            checkAgain = null;
                            // A "countTime" of "0" shows now as the current login and stores it.
                            // Any other value, including a missing one, goes to the else branch.
                            if (countcheckTime == "0")
                            {
                                CrossSecureStorage.Current.SetValue("lastloginTime", currentTime);
                                logintime.Text = "Current Login Time";
                                lbl_date.Text = currentTime;

                                CrossSecureStorage.Current.SetValue("countTime", "1");
                            }
                            else
                            {
                                
                            // With no stored last login, this behaves like the first-login case
                            // and marks "countTime" as "1".
                            if (string.IsNullOrEmpty(CrossSecureStorage.Current.GetValue("lastloginTime")))
                            {
                                currentTime = DateTime.Now.ToString("ddd, MMM d, yyyy HH:mm:ss");
                                CrossSecureStorage.Current.SetValue("lastloginTime", currentTime);
                                logintime.Text = "Current Login Time";
                                lbl_date.Text = currentTime;
                                CrossSecureStorage.Current.SetValue("countTime", "1");

                            }
                            else
                            {
                                // Shows the previous login, then overwrites the store with now.
                                // For example, with T1 stored and a login at T2, the label shows
                                // T1 and storage then holds T2 for the next login.
                                logintime.Text = "Last Login Time";
                                lbl_date.Text = CrossSecureStorage.Current.GetValue("lastloginTime");

                                // Kept so that later appearances, which skip this block, can still
                                // show the previous login.
                                FinUPIData.LastLoginTime = lbl_date.Text;

                                currentTime = DateTime.Now.ToString("ddd, MMM d, yyyy HH:mm:ss");
                                CrossSecureStorage.Current.SetValue("lastloginTime", currentTime);
                            }
                          }

                        }

                    }
                    else
                    {
                        logintime.Text = "Last Login Time";
                        lbl_date.Text = FinUPIData.LastLoginTime;
                    }



                    // The spinner is shown on every appearance, but collectDBDeatailsNew runs only
                    // while the static count is zero.
                    UserDialogs.Instance.ShowLoading("Loading in progress....");
                    if (count == 0)
                    {
                        await _dbViewModel.collectDBDeatailsNew();
                        // Incremented only after the await finishes, so if the collect throws,
                        // count stays zero and the load is tried again on the next appearance.
                        count++;
                    }
                    UserDialogs.Instance.HideLoading();

                }
                catch (Exception ex)
                {
                    // Hides the spinner when the profile fetch or the details load throws, so the
                    // loading overlay does not stay on screen.
                    UserDialogs.Instance.HideLoading();

                }

            } 
        
        }

        protected override bool OnBackButtonPressed()
        {
            // The dialog is not awaited, and its answer is handled in a continuation that runs
            // after the user responds.
            DisplayAlert(FinUPIData.BankName, "Do you want to exit?", "Yes", "No").ContinueWith((task) =>

            {

                // True when the user chose "Yes", and only then is the platform's CloseApp called.
                if (task.Result)
                {
                    DependencyService.Get<IPlatFormHelper>().CloseApp();
                }

            });
            // Returning true right away stops the default back action, so the page stays until the
            // user answers the dialog.
            return true;
        }
        
    }
    
        
}
