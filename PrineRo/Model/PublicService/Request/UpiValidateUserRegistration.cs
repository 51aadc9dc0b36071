/*
 * Request body carrying only the mobile number used to validate a registration.
 */
using Newtonsoft.Json;

namespace PrineRo.Model.PublicService.Request
{
    public class UpiValidateUserRegistration
    {
        [JsonProperty(PropertyName = "MobileNumber")]
        public string MobileNumber { get; set; }


    }
}
