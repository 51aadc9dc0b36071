/*
 * Wraps a UpiMainRequest so it serializes under the key CollectRequestResponse.
 */
using PrineRo.Model.RequestModel;
using Newtonsoft.Json;

namespace PrineRo.Model.PublicService.Request
{
    public class UpiCollectRequest 
    {
        [JsonProperty(PropertyName = "CollectRequestResponse")]
        public UpiMainRequest CollectRequestResponse { get; set; }
    }
}
