/*
 * Request body for checking a virtual ID, sent with the mobile number, first and last name and
 * birth date; the birth date is a plain string whose format is not enforced here.
 */
using Newtonsoft.Json;

namespace PrineRo.Model.PublicService.Request
{
    public class UpiCheckVPARequest
    {
        [JsonProperty(PropertyName = "VirtualId")]
        public string VirtualId { get; set; }

        [JsonProperty(PropertyName = "MobileNumber")]
        public string MobileNumber { get; set; }

        [JsonProperty(PropertyName = "FirstName")]
        public string FirstName { get; set; }

        [JsonProperty(PropertyName = "LastName")]
        public string LastName { get; set; }

        [JsonProperty(PropertyName = "BirthDate")]
        public string BirthDate { get; set; }

    }
}
