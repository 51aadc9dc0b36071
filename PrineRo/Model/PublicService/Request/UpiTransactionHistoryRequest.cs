/*
 * Request body asking for transaction history by mobile number, sent together with a payee
 * address.
 */
using Newtonsoft.Json;

namespace PrineRo.Model.PublicService.Request
{
    public class UpiTransactionHistoryRequest
    {
        [JsonProperty(PropertyName = "MobileNumber")]
        public string MobileNumber { get; set; }

        [JsonProperty(PropertyName = "PayeeAddress")]
        public string PayeeAddress { get; set; }
    }
}
