/*
 * Request body asking for the pending collect requests of one mobile number.
 */
using Newtonsoft.Json;

namespace PrineRo.Model.PublicService.Request
{
    public class UpiPendingCollectRequests
    {
        [JsonProperty(PropertyName = "MobileNumber")]
        public string MobileNumber { get; set; }
    }
}
