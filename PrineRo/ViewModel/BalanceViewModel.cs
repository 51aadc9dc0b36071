using PrineRo.DataService;
using PrineRo.Helpers;
using PrineRo.Model.RequestModel;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace PrineRo.ViewModel
{
    // Balance enquiry: "Available Balance: ...;Ledger Balance: ..." on success, the server's reason otherwise, "" when there is no answer.
    public class BalanceViewModel : PropertyNotifier
    {
        DataServices service = new DataServices(new RestClient());

        public async Task<string> BalanceEnquiry(UpiMainRequest request)
        {
            var response = JsonConvert.DeserializeObject<UpiMainResponse>(await service.GetUpiBalanceEnquiry(request) ?? "");
            if (response == null) return "";
            return response.ResponseCode == "000" ? MainUtility.convertBalance(response.Response) : response.Response ?? response.ResponseMessage;
        }
    }
}
