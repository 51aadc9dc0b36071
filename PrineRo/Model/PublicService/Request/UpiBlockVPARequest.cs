/*
 * Request body naming the caller's virtual ID and mobile number, plus a separate virtual ID to
 * block.
 */
using Newtonsoft.Json;

namespace PrineRo.Model.PublicService.Request
{
    public class UpiBlockVPARequest
    {
        [JsonProperty(PropertyName = "VirtualId")]
        public string VirtualId { get; set; }

        [JsonProperty(PropertyName = "MobileNumber")]
        public string MobileNumber { get; set; }

        [JsonProperty(PropertyName = "VirtualIdToBlock")]
        public string VirtualIdToBlock { get; set; }
    }
}
