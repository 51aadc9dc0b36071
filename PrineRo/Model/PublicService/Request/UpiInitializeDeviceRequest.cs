/*
 * Device-initialization request body, declared as UpiInitializeDevice, carrying device ID, IMEI
 * and app version strings.
 */
using Newtonsoft.Json;

namespace PrineRo.Model.PublicService.Request
{
    public class UpiInitializeDevice
    {
        [JsonProperty(PropertyName = "DeviceId")]
        public string DeviceId { get; set; }

        [JsonProperty(PropertyName = "Imei")]
        public string Imei { get; set; }

        [JsonProperty(PropertyName = "AppVersion")]
        public string AppVersion { get; set; }
    }
}
