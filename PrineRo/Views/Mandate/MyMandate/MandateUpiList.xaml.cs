/*
 * Displays a page listing mandates: each time it appears, the page binds to one mandate list view
 * model created with the page, fills its list view from that model's mandate collection, and then
 * awaits the loading of payee details.
 */
using PrineRo.DataService;
using PrineRo.Model;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.Mandate.MyMandate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MandateUpiList : ContentPage
    {
        /// <summary>
        /// This instance lives as long as the page, so its state carries over each time the page
        /// reappears.
        /// </summary>
        MandateListViewModel mlvm = new MandateListViewModel();
        PayeeVM payeevm = new PayeeVM();
        DataServices service = new DataServices(new RestClient());

        MandateModel mandate;
        PyaInfoData paydata;
        UpiMainResponse _upiresponse;
        UpiRegisteredAccounts _accdetails;
        DBAccountDetails _dbViewModel;
        public MandateUpiList()
        {
            InitializeComponent();
            paydata = new PyaInfoData();
            _dbViewModel = new DBAccountDetails();
        }

        public async void onTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item;
        }



        protected async override void OnAppearing()
        {
            base.OnAppearing();
            this.BindingContext = mlvm;
            // This assigns the collection object held at this moment rather than creating a
            // binding, so if the property is later replaced, the list keeps showing the old
            // collection.
            favbenfListId.ItemsSource = mlvm.AllMandateList;
            // This runs after the list source is set, so mandates can show while payee details
            // still load.
            await payeevm.GetAllDetails();
        }
    }
}
