using PrineRo.Views.MasterViews;
using Xamarin.Forms;

namespace PrineRo.ObvaTro
{
    // The app's common helpers (CommonFunction) under the name the pages import, plus the back-to-menu step.
    public class CommonFunctions : ViewModel.CommonFunction
    {
        public static void OnlyMasterPageMenu() => App.current.MainPage = new NavigationPage(new MasterMainPage());
    }
}
