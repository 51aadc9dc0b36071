using PrineRo.Model.RequestModel;

namespace PrineRo.Views.SendMoney
{
    public partial class RequestMoney
    {
        // Collect request that NxtBtn_Clicked builds.
        UpiMainRequest _ObjectPayRequest;
    }
}
