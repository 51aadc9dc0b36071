using PrineRo.ApplicationDataBase.Entity;
using PrineRo.DataStore;
using PrineRo.Models.BAL;
using PrineRo.Views.HelperView;
using PrineRo.Models.Request;
using PrineRo.Models.Response;
using Newtonsoft.Json;
using Plugin.SecureStorage;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.HelperView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Help : ContentPage
    {
        public Help()
        {
            InitializeComponent();
        }
    }
}
