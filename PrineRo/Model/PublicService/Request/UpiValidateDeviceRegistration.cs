/*
 * Request body for validating a device registration, sending the mobile number, device ID, IMEI
 * and SIM serial; the IMEI key here is ImeiNumber, not Imei.
 */
using Newtonsoft.Json;

namespace PrineRo.Model.PublicService.Request
{
    public class UpiValidateDeviceRegistration
    {
        [JsonProperty(PropertyName = "MobileNumber")]
        public string MobileNumber { get; set; }

        [JsonProperty(PropertyName = "DeviceId")]
        public string DeviceId { get; set; }

        [JsonProperty(PropertyName = "ImeiNumber")]
        public string ImeiNumber { get; set; }

        [JsonProperty(PropertyName = "SimSerialNumber")]
        public string SimSerialNumber { get; set; }


    }
}
