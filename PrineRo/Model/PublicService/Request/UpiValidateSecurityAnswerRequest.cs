/*
 * Request body pairing a mobile number with a security question ID and the answer text; an unset
 * ID serializes as 0.
 */
using Newtonsoft.Json;

namespace PrineRo.Model.PublicService.Request
{
    public class UpiValidateSecurityAnswerRequest
    {
        [JsonProperty(PropertyName = "MobileNumber")]
        public string MobileNumber { get; set; }

        [JsonProperty(PropertyName = "SecurityQuestionId")]
        public int SecurityQuestionId { get; set; }

        [JsonProperty(PropertyName = "SecurityAnswer")]
        public string SecurityAnswer { get; set; }


    }
}
