using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Model.PublicService.Response;
using PrineRo.Models.MasterPageModels;
using PrineRo.ViewModel;
using PrineRo.Views;
using PrineRo.Views.GenerateUpiPin;
using PrineRo.Views.MasterPages;
using PrineRo.Views.Registration;
using Newtonsoft.Json;
using Plugin.SecureStorage;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace PrineRo.ViewModels.MasterPageViewModels
{
    // Drawer of MasterMainPage (items of the older MenuPage plus the pages only the drawer reaches) and the user's profile.
    public class MasterViewModel : PropertyNotifier
    {
        public ObservableCollection<MasterPageItem> List { get; } = new ObservableCollection<MasterPageItem>
        {
            new MasterPageItem { Title = "Home", IconSource = "fa-home", TargetType = typeof(SYRIVIK_HomeMenu) },
            new MasterPageItem { Title = "Profile", IconSource = "fa-user", TargetType = typeof(EditProfile) },
            new MasterPageItem { Title = "Change Login PIN", IconSource = "fa-key", TargetType = typeof(ChangeMPIN) },
            new MasterPageItem { Title = "Generate MPIN", IconSource = "fa-lock", TargetType = typeof(GeneratePIN) },
            new MasterPageItem { Title = "Change MPIN", IconSource = "fa-unlock-alt", TargetType = typeof(ChangeUPIPIN) },
            new MasterPageItem { Title = "Generate QR Code", IconSource = "fa-qrcode", TargetType = typeof(QRCodeGeneration) },
            new MasterPageItem { Title = "Security Question", IconSource = "fa-question-circle", TargetType = typeof(UpdateSequrityQuestion) },
            new MasterPageItem { Title = "Unblock Virtual ID", IconSource = "fa-ban", TargetType = typeof(UnblockVirtualID) },
            new MasterPageItem { Title = "UPI ID", IconSource = "fa-at", TargetType = typeof(UpiidPage) },
            new MasterPageItem { Title = "Favourite Transactions", IconSource = "fa-star", TargetType = typeof(FavouriteTransactions) },
            new MasterPageItem { Title = "About Us", IconSource = "fa-info", TargetType = typeof(AboutUs) },
            new MasterPageItem { Title = "Help", IconSource = "fa-info-circle" },
            new MasterPageItem { Title = "Logout", IconSource = "fa-sign-out" },
        };

        public async Task GetProfile(string virtualId, string mobileNo)
        {
            var profile = JsonConvert.DeserializeObject<UpiUserDetailsResponse>(await new DataServices(new RestClient()).selectProfile(virtualId, mobileNo) ?? "");
            if (profile?.ResponseCode != "000") return;
            CrossSecureStorage.Current.SetValue("loginNameSettings", profile.FirstName);
            CrossSecureStorage.Current.SetValue("lastNameSettings", profile.LastName);
            FinUPIData.payermame = profile.FirstName + " " + profile.LastName;
        }
    }
}
