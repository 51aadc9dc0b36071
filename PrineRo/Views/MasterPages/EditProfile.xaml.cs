/*
 * Shows a page for editing the user's profile, backed by one DBAccountDetails instance that is
 * both the binding context and the object that loads and saves the data. On appearing, it loads
 * the details under a loading overlay and copies the email into its entry. When update is pressed,
 * it checks the session and the connection, then validates the fields one by one before calling
 * UpdateProfile. Pressing back replaces the app's main page with the master page.
 */
using System;
using System.Text.RegularExpressions;
using Acr.UserDialogs;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.ViewModel;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.MasterPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditProfile : ContentPage
    {

        /// <summary>
        /// Created once in the constructor and shared by the bindings, OnAppearing and the update
        /// handler, so loaded values and edits all live on this object.
        /// </summary>
        private DBAccountDetails _bdModel;
        private PrineRo.Model.PublicService.Response.UpiUserDetailsResponse _upiresponse;
        private SecurityQuesModel _security = new SecurityQuesModel();
        private DataServices service;
        private string[] gender = new string[] { "Male", "Female", "Transgender" };
        public EditProfile()
        {
            InitializeComponent();
            updateProfileButton.Clicked += updateProfileButton_Clicked;
            service = new DataServices(new RestClient());
            _bdModel = new PrineRo.ViewModel.DBAccountDetails();
            // Binding to _bdModel lets the XAML bindings work on the same instance that
            // EditProfileDetails fills and UpdateProfile uses.
            BindingContext = _bdModel;
        }

        private async void updateProfileButton_Clicked(object sender, EventArgs e)
        {
            // If sessionTimeOut returns false for the stored date, the page stack is replaced by a
            // new login page and nothing is validated or sent.
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                App.Current.MainPage = new NavigationPage(new NewLogin());
                return;
            }
            if (CrossConnectivity.Current.IsConnected)
            {
                // The checks run in order and stop at the first failure, so each click shows at
                // most one field error; an error sets FinIsValid to true along with the message
                // text.
                if (string.IsNullOrEmpty(fnameEntry.FinEntryText))
                {
                    fnameEntry.FinIsValid = true;
                    fnameEntry.FinErrorText = "Please Enter First Name";
                    return;
                }
                if (string.IsNullOrEmpty(lnameEntry.FinEntryText))
                {
                    lnameEntry.FinIsValid = true;
                    lnameEntry.FinErrorText = "Please Enter Last Name";
                    return;
                }
                else if (!Regex.IsMatch(lnameEntry.FinEntryText, "^[a-z|A-Z]*$"))
                {
                    lnameEntry.FinIsValid = false;
                    lnameEntry.FinIsValid = true;
                    lnameEntry.FinErrorText = "Please enter valid last name";
                    return;
                }
                else if (string.IsNullOrEmpty(emailEntry.FinEntryText))
                {
                    emailEntry.FinIsValid = true;
                    emailEntry.FinErrorText = "Please Enter Email";
                    return;
                }
                else
                {
                    UserDialogs.Instance.ShowLoading("Request in progress....");
                    await _bdModel.UpdateProfile();
                    UserDialogs.Instance.HideLoading();
                }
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
                UserDialogs.Instance.ShowLoading("Loading in progress....");
                base.OnAppearing();
                await _bdModel.EditProfileDetails();
                // The email is copied into the entry by hand after loading, from the model's
                // EmailEntry.
                emailEntry.FinEntryText = _bdModel.EmailEntry;
                UserDialogs.Instance.HideLoading();
            }
            catch (Exception)
            {
                // The overlay is hidden before the alert, so the alert is not shown under the
                // loading dialog.
                UserDialogs.Instance.HideLoading();
                await DisplayAlert(FinUPIData.BankName, "Unable to load profile details. Please try again.", FinUPIData.TryAgain);
            }
        }
        protected override bool OnBackButtonPressed()
        {
            try
            {
                // Back starts a new navigation stack rooted at MasterMainPage rather than popping
                // this page.
                App.current.MainPage = new NavigationPage(new Views.MasterViews.MasterMainPage());
            }
            catch (Exception) { }
            return base.OnBackButtonPressed();
        }
    }
}
