/*
 * Wraps a UpiMainRequest so it serializes under the key BalanceEnquiryRequest.
 */
using PrineRo.Model.RequestModel;
using Newtonsoft.Json;

namespace PrineRo.Model.PublicService.Request
{
    public class UpiBalanceEnquiryRequest
    {
        [JsonProperty(PropertyName = "BalanceEnquiryRequest")]
        public UpiMainRequest BalanceEnquiryRequest { get; set; }
    }
}
