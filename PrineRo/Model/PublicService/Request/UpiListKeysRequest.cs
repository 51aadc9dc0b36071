/*
 * Request body for listing keys, carrying the mobile number, a ListKeysType that selects the
 * request kind, a challenge string, and the device and application IDs.
 */
using System;
using Newtonsoft.Json;

namespace PrineRo.Model.PublicService.Request
{
    public class UpiListKeysRequest
    {
        [JsonProperty(PropertyName = "MobileNumber")]
        public string MobileNumber { get; set; }

        [JsonProperty(PropertyName = "RequestType")]
        public ListKeysType RequestType { get; set; }

        [JsonProperty(PropertyName = "Challenge")]
        public string Challenge { get; set; }

        [JsonProperty(PropertyName = "DeviceId")]
        public string DeviceId { get; set; }

        [JsonProperty(PropertyName = "ApplicationId")]
        public string ApplicationId { get; set; }
    }
}
