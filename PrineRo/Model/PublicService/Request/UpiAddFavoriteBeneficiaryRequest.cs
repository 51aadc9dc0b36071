/*
 * Request body for adding a favourite beneficiary, with fields for a virtual address, account
 * number with IFSC, mobile number with MMID, Aadhaar number with IIN, plus the favourite type,
 * amount and name.
 */
using Newtonsoft.Json;

namespace PrineRo.Model.PublicService.Request
{
    public class UpiAddFavoriteBeneficiaryRequest
    {
        /// <summary>
        /// Each JsonProperty name matches its property, so renaming a C# property leaves the
        /// serialized key unchanged.
        /// </summary>
        [JsonProperty(PropertyName = "MobileNumber")]
        public string MobileNumber { get; set; }

        [JsonProperty(PropertyName = "TransactionType")]
        public int TransactionType { get; set; }

        [JsonProperty(PropertyName = "FavoriteVirtualAddress")]
        public string FavoriteVirtualAddress { get; set; }

        [JsonProperty(PropertyName = "FavoriteType")]
        public FavoriteType FavoriteType { get; set; }

        [JsonProperty(PropertyName = "AccountNumber")]
        public string AccountNumber { get; set; }

        [JsonProperty(PropertyName = "Ifsc")]
        public string Ifsc { get; set; }

        [JsonProperty(PropertyName = "BeneficiaryMobileNumber")]
        public string BeneficiaryMobileNumber { get; set; }

        [JsonProperty(PropertyName = "Mmid")]
        public string Mmid { get; set; }

        [JsonProperty(PropertyName = "AadharNumber")]
        public string AadharNumber { get; set; }

        [JsonProperty(PropertyName = "Iin")]
        public string Iin { get; set; }

        /// <summary>
        /// Amount is sent as a string, and nothing here parses or checks it.
        /// </summary>
        [JsonProperty(PropertyName = "Amount")]
        public string Amount { get; set; }

        [JsonProperty(PropertyName = "Name")]
        public string Name { get; set; }

    }
}
