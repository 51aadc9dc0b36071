using Xamarin.Forms;

namespace PrineRo.Views.SendMoney
{
    public partial class FundTransferAccount : ContentPage
    {
    }
}
