/*
 * Login request body pairing the virtual ID and mobile number with the PIN string and app version,
 * each under a JSON key matching its property.
 */
using Newtonsoft.Json;

namespace PrineRo.Model.PublicService.Request
{
    public class UpiLoginRequest
    {
        [JsonProperty(PropertyName = "VirtualId")]
        public string VirtualId { get; set; }

        [JsonProperty(PropertyName = "MobileNumber")]
        public string MobileNumber { get; set; }

        [JsonProperty(PropertyName = "PspPin")]
        public string PspPin { get; set; }

        [JsonProperty(PropertyName = "AppVersion")]
        public string AppVersion { get; set; }
    }
}
