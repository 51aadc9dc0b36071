/*
 * Serves as the app's menu page. The constructor binds a MasterViewModel. The first OnAppearing
 * shows a loading dialog, awaits a profile fetch for the stored virtual id and mobile number, then
 * fills the greeting label from the login name in secure storage. RanOnceFlag is the state shared
 * between appearances, and it limits that fetch to once per page instance. Tapping the edit
 * gesture opens EditProfile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acr.UserDialogs;
using PrineRo.Models;
using PrineRo.Models.MasterPageModels;
using PrineRo.ViewModels.MasterPageViewModels;
using PrineRo.Views.MasterPages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.MasterViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterPage : ContentPage
    {
        MasterViewModel masterViewModel= null;
        MasterDetailPage master = new MasterDetailPage();
        public ListView ListView => listView;
		private TapGestureRecognizer tapped = new TapGestureRecognizer ();
        public string check = "1";

        /// <summary>
        /// Starts true so the first OnAppearing loads the profile, and each later appearance skips
        /// the load.
        /// </summary>
        bool RanOnceFlag = true;

        /// <summary>
        /// This Initializes the components
        /// </summary>
        public MasterPage()
        {
            InitializeComponent();
            this.IconImageSource = "menu.png";
            master.IsGestureEnabled = false;
            masterViewModel = new MasterViewModel();
            BindingContext = masterViewModel;

            masterViewModel.List.ToList();
        }

        /// <summary>
        /// This Overridden method loads once at startup
        /// </summary>
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            check = "1";

            if (RanOnceFlag)
            {
                // Cleared before the await, so a failed or slow fetch is never retried by later
                // appearances.
                RanOnceFlag = false;
                MasterViewModel profile = new MasterViewModel();

                try
                {
                    UserDialogs.Instance.ShowLoading("Loading details..");

                    await profile.GetProfile(ObvaTro.FinUPIData.VirtualId, ObvaTro.FinUPIData.mobileNo);

                    UserDialogs.Instance.HideLoading();
                    FirstNameLabel.Text = Plugin.SecureStorage.CrossSecureStorage.Current.GetValue("loginNameSettings");
                    // A missing or empty stored name leaves the label blank rather than showing
                    // "Hi ". For example, "abc" becomes "Hi ABC".
                    if (!string.IsNullOrEmpty(FirstNameLabel.Text))
                    {
                        FirstNameLabel.Text = "Hi " + FirstNameLabel.Text.ToUpper();
                    }
                }
                catch (Exception)
                {
                    // Hides the loading dialog on failure so it does not stay on screen, and the
                    // greeting stays unset.
                    UserDialogs.Instance.HideLoading();
                }
            }
        }

        private void EditGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Pushes without animation, and the call is not awaited.
            this.Navigation.PushAsync(new EditProfile(),false);
        }
    }
}
