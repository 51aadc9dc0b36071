/*
 * Loads the complaint list from the data service each time the page appears and binds it to the
 * list view. Tapping an entry opens its detail page, but only after a session check. A failed call
 * or a response code other than "000" shows an alert and pops to the root page. A successful but
 * empty list replaces the app's main page instead.
 */
using Acr.UserDialogs;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.PublicService.Response;
using PrineRo.Views.Complaint;
using PrineRo.Views.MasterViews;
using Newtonsoft.Json;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.MasterPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListOfComplaint : ContentPage
    {
        DataServices service;
        public ListOfComplaint()
        {
            InitializeComponent();
            // The tap handler is attached once, in the constructor, so it is never added twice.
            comlaintListId.ItemTapped += ListComplain_Tapped;
            this.service = new DataServices(new RestClient());
        }
        async void ListComplain_Tapped(object sender, ItemTappedEventArgs e)
        {

            // When the session check returns false, the whole main page becomes the login page,
            // which discards the current navigation stack.
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                Application.Current.MainPage = new NewLogin();
            }
            else
            {
                UpiComplaintDetails complain = e.Item as UpiComplaintDetails;
                await Navigation.PushAsync(new DetailedComplaint(complain));
            }
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The loading dialog is shown before the call; the finally block hides it even if the
            // call or parsing throws.
            UserDialogs.Instance.ShowLoading("Loading in progress....");
            UpiComplaintListResponse complaintResponse = null;
            try
            {
                var result = await service.GetComplaintList();
                complaintResponse = JsonConvert.DeserializeObject<UpiComplaintListResponse>(result);
            }
            catch (Exception)
            {
                // Any exception is treated like a failed response and falls into the alert branch
                // below.
                complaintResponse = null;
            }
            finally
            {
                UserDialogs.Instance.HideLoading();
            }
            if (complaintResponse != null && "000".Equals(complaintResponse.ResponseCode))
            {
                if (complaintResponse.Complaints != null && complaintResponse.Complaints.Count > 0)
                {
                    comlaintListId.ItemsSource = complaintResponse.Complaints;
                }
                else
                {
                    // A successful response with a null or empty list gets no alert; the app goes
                    // straight back to a fresh master page.
                    App.current.MainPage = new NavigationPage(new MasterMainPage());
                }
            }
            else
            {
                await DisplayAlert(FinUPIData.BankName, "No Complaint Found.", FinUPIData.msgOK);
                await Navigation.PopToRootAsync();
            }
        }
        protected override bool OnBackButtonPressed()
        {
            App.current.MainPage = new NavigationPage(new MasterMainPage());
            // Returning true consumes the back press, so the default pop does not also run.
            return true;
        }
    }
}
