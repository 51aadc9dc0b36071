/*
 * Request body for changing a PIN, identifying the user by virtual ID and mobile number and
 * carrying the old and new PIN strings.
 */
using Newtonsoft.Json;

namespace PrineRo.Model.PublicService.Request
{
    public class UpiChangePinRequest
    {
        [JsonProperty(PropertyName = "VirtualId")]
        public string VirtualId { get; set; }

        [JsonProperty(PropertyName = "MobileNumber")]
        public string MobileNumber { get; set; }

        [JsonProperty(PropertyName = "OldPspPin")]
        public string OldPspPin { get; set; }

        [JsonProperty(PropertyName = "NewPspPin")]
        public string NewPspPin { get; set; }
    }
}
