/*
 * Request body sending a virtual ID with an amount, the amount kept as a string.
 */
using Newtonsoft.Json;

namespace PrineRo.Model.PublicService.Request
{
    public class UpiValidateTransactionAmountRequest
    {
        [JsonProperty(PropertyName = "VirtualId")]
        public string VirtualId { get; set; }

        [JsonProperty(PropertyName = "Amount")]
        public string Amount { get; set; }


    }
}
