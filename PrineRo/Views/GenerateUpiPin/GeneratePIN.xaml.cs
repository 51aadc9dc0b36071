/*
 * Code-behind for a page that collects an account, the last six digits of a debit card and an
 * expiry date, then submits them through GenerateMpinViewModel. The constructor wires the send
 * button and the account entry's focus events, and OnAppearing loads the masked account list into
 * the vpaPayees_ list. Focusing the entry hides the keyboard and marks dataa as "2", so the
 * following unfocus shows the list and a tap fills the entry. AddAcc_Clicked checks the session
 * and connectivity, then validates the fields in a fixed order and posts only when every check
 * passes.
 */
using System;
using Acr.UserDialogs;
using PrineRo.DataService;
using PrineRo.Helpers;
using PrineRo.Interface;
using PrineRo.ViewModel;

namespace PrineRo.Views.GenerateUpiPin
{
    public partial class GeneratePIN : Xamarin.Forms.ContentPage
    {
        PayeeVM payeevm = new PayeeVM();
        DBAccountDetails _dbViewModel;
        DataServices service;
        GenerateMpinViewModel generateMpinViewModel;
        /// <summary>
        /// Set in the constructor and cleared on the first OnAppearing, so the database details
        /// load once per page instance while the account list reloads on every appearance.
        /// </summary>
        bool RunOnceFlag;
        /// <summary>
        /// Focus-state marker: "1" after construction or appearance, "2" once the account entry has
        /// been focused; the unfocus handler reads it to decide whether the list is shown.
        /// </summary>
        public string dataa = "1";
        public GeneratePIN()
        {
            try
            {
                InitializeComponent();
                RunOnceFlag = true;
                _dbViewModel = new DBAccountDetails();
                generateMpinViewModel = new GenerateMpinViewModel();
                service = new DataServices(new RestClient());
                sendButton.Clicked += AddAcc_Clicked;
                // Records the current module type in shared static data before any handler runs.
                ObvaTro.FinUPIData.ModuleTypeData = "GeneratePinData";
                vpaPayeeEntry.Focused += VpaPayeeEntry_Focused;
                vpaPayeeEntry.Unfocused += VpaPayeeEntry_Unfocused;
                dataa = "1";
            }
            catch (Exception ex)
            {
            }
        }
        async void VpaPayeeEntry_Unfocused(object sender, Xamarin.Forms.FocusEventArgs e)
        {
            if (dataa.Equals("2") == true)
            {
                vpaPayees_.IsVisible = true;
            }
            else
            {
                vpaPayees_.IsVisible = false;
            }
        }
        void VpaPayeeEntry_Focused(object sender, Xamarin.Forms.FocusEventArgs e)
        {
            // Hiding the keyboard makes the entry act as a picker: the value comes from tapping a
            // list item, not from typing.
            var _IKeyboardHide = Xamarin.Forms.DependencyService.Get<IKeyboardHide>();
            _IKeyboardHide.HideKeyboard();
            dataa = "2";
        }

        async void vpaPayeeList_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            // Copies the tapped item's text, which AddAcc_Clicked later cuts at the first '('.
            vpaPayeeEntry.Text = e.Item.ToString();
            ErrorLine.IsVisible = false;
            vpaPayees_.IsVisible = false;
        }
        protected async override void OnAppearing()
        {
            UserDialogs.Instance.ShowLoading("Loading....");
            base.OnAppearing();
            dataa = "1";
            if (RunOnceFlag)
            {
                RunOnceFlag = false;
                // Awaited before the binding context is set and the account list is loaded below.
                await _dbViewModel.collectDBDeatailsNew();
            }
            this.BindingContext = generateMpinViewModel;
            await payeevm.GetAllDetails();
            vpaPayees_.ItemsSource = payeevm.MaskedAccounts;
            UserDialogs.Instance.HideLoading();
        }
        async void AddAcc_Clicked(object snder, EventArgs e)
        {
            int expiry_1 = 0;
            int expiryy_ = 0;
            int flagDate = 0;
            int flagMonth = 0;
            string showCurrentDate = null;
            Views.AddBankAccount.RegisterAccount.fromselectbankflag = false;
        // When the session check fails, the app's main page is replaced by a new login page and
        // nothing else runs.
        if (!TSession.sessionTimeOut(ObvaTro.FinUPIData.setOlderDate))
            {
            Xamarin.Forms.Application.Current.MainPage = new Xamarin.Forms.NavigationPage(new Views.NewLogin());
            return;
            }
            try
            {
                // The expiry text is read as month/year: index 1 is the year and index 0 the
                // month, so "08/27" gives expiry_1 = 27 and flagDate = 8.
                expiry_1 = Convert.ToInt16(expDateid.FinEntryText.Split('/')[1]);
                flagDate = Convert.ToInt16(expDateid.FinEntryText.Split('/')[0]);
                // In .NET the "/" in a format string is the culture's date separator, so the text
                // may use another separator; the else branch splits on '-' for that case. With
                // today as 15/03/26, expiryy_ = 26 and flagMonth = 3.
                showCurrentDate = DateTime.Now.Date.ToString("dd/MM/yy");
                if (DateTime.Now.Date.ToString("dd/MM/yy").Contains("/"))
                {
                    expiryy_ = Convert.ToInt16(showCurrentDate.Split('/')[2]);
                    flagMonth = Convert.ToInt16(showCurrentDate.Split('/')[1]);
                }
                else
                {
                    expiryy_ = Convert.ToInt16(showCurrentDate.Split('-')[2]);
                    flagMonth = Convert.ToInt16(showCurrentDate.Split('-')[1]);
                }
            }
            catch (System.Exception ex)
            {
            }
            // Without a connection only the network alert is shown and no validation runs.
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected == true)
            {
                try
                {
                    // Each else-if reports one error at a time, so later fields are checked only
                    // after earlier ones pass.
                    if (string.IsNullOrEmpty(vpaPayeeEntry.Text.ToString()))
                    {
                        ErrorLine.IsVisible = true;
                    }
                    else if (string.IsNullOrEmpty(debitNo.FinEntryText))
                    {
                        debitNo.FinIsValid = false;
                        debitNo.FinIsValid = true;
                        debitNo.FinErrorText = "Please enter last 6 digit of debit card number";
                    }
                    else if (System.Text.RegularExpressions.Regex.IsMatch(debitNo.FinEntryText, "^[0]{6}$"))
                    {
                        debitNo.FinIsValid = false;
                        debitNo.FinIsValid = true;
                        debitNo.FinErrorText = "Please Enter Valid Number";
                    }
                    else if (!System.Text.RegularExpressions.Regex.IsMatch(debitNo.FinEntryText, "^[0-9]{6}$"))
                    {
                        debitNo.FinIsValid = false;
                        debitNo.FinIsValid = true;
                        debitNo.FinErrorText = " Please Enter Valid Number";
                    }
                    else if (string.IsNullOrEmpty(expDateid.FinEntryText))
                    {
                        expDateid.FinIsValid = false;
                        expDateid.FinIsValid = true;
                        expDateid.FinErrorText = "Please enter Date";
                    }
                    else if (expDateid.FinEntryText.Contains("."))
                    {
                        expDateid.FinIsValid = false;
                        expDateid.FinIsValid = true;
                        expDateid.FinErrorText = "Please Enter valid Date";
                    }
                    else if (!expDateid.FinEntryText.Contains("/"))
                    {
                        expDateid.FinIsValid = false;
                        expDateid.FinIsValid = true;
                        expDateid.FinErrorText = "Please Enter Valid Date";
                    }
                    else if (expDateid.FinEntryText.Contains("00"))
                    {
                        expDateid.FinIsValid = false;
                        expDateid.FinIsValid = true;
                        expDateid.FinErrorText = "Please Enter Valid Date";
                    }
                    else if (expiry_1 < expiryy_ || (expiry_1 == expiryy_ && flagDate < flagMonth) || flagDate > 12)
                    {
                        expDateid.FinIsValid = false;
                        expDateid.FinIsValid = true;
                        expDateid.FinErrorText = "Please Enter Valid Date";
                    }
                    else
                    {
                        try
                        {
                            // Disabled while posting so a second tap cannot send a duplicate
                            // request; each failure path below turns it back on.
                            sendButton.IsEnabled = false;
                            // The request is posted only when this check returns true; otherwise a
                            // common error toast is shown.
                            if (MainUtility.IsReadyToOpenLib())
                            {
                                // Only the text before the first '(' is sent, so "ABC(XYZ)"
                                // becomes "ABC".
                                string selected = vpaPayeeEntry.Text.Split('(')[0];
                                generateMpinViewModel.selectedItem = selected;
                                ObvaTro.FinUPIData.SelectedAccount = selected;
                                await generateMpinViewModel.PostData();
                                // "000" is the success code; both outcomes show the server message
                                // and then reset the main page to MasterMainPage, with only the
                                // success path returning immediately.
                                if (generateMpinViewModel._upiresponse.ResponseCode.Equals("000"))
                                {
                                    await DisplayAlert(ObvaTro.FinUPIData.BankName, generateMpinViewModel._upiresponse.Response, ObvaTro.FinUPIData.msgOK);
                                    App.current.MainPage = new Xamarin.Forms.NavigationPage(new Views.MasterViews.MasterMainPage());
                                    return;
                                }
                                else
                                {
                                    sendButton.IsEnabled = true;
                                    await DisplayAlert(ObvaTro.FinUPIData.BankName, generateMpinViewModel._upiresponse.Response, ObvaTro.FinUPIData.msgOK);
                                    App.current.MainPage = new Xamarin.Forms.NavigationPage(new Views.MasterViews.MasterMainPage());
                                }
                            }
                            else
                            {
                                sendButton.IsEnabled = true;
                                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                UserDialogs.Instance.Toast(ObvaTro.FINUPIMSG.COMMON_ERROR);
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.ToString();
                            sendButton.IsEnabled = true;
                            UserDialogs.Instance.Toast(ObvaTro.FINUPIMSG.COMMON_ERROR);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ex.ToString();
                    // An exception in validation, such as a null entry text, is shown as the
                    // account error line.
                    ErrorLine.IsVisible = true;
                }
            }
            else
            {
                await DisplayAlert(ObvaTro.FinUPIData.BankName, ObvaTro.FINUPIMSG.NETWORK_ERROR, ObvaTro.FinUPIData.TryAgain);
            }
        }
    }
}
