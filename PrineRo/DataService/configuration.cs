/*
 * Holds settings as public fields opted into serialization by [JsonProperty]. Flags such as
 * resendOTPFeature and limits such as issuerResendOTPLimit are strings, so callers parse or
 * compare them as text.
 */
using Newtonsoft.Json;

namespace PrineRo.DataService
{
    public class configuration
    {
        [JsonProperty]
        public string payerBankName;

        [JsonProperty]
        public string backgroundColor;

        [JsonProperty]
        public string resendOTPFeature;

        [JsonProperty]
        public string color;

        [JsonProperty]
        public string verifiedMerchant;

        [JsonProperty]
        public string resendAadhaarOTPFeature;

        [JsonProperty]
        public string resendIssuerOTPFeature;

        /// <summary>
        /// A limit held as text; int.Parse throws on a null or empty value, so check before
        /// converting.
        /// </summary>
        [JsonProperty]
        public string issuerResendOTPLimit;

        [JsonProperty]
        public string aadhaarResendOTPLimit;

        [JsonProperty]
        public string forgotUpiPINEnabled;

        [JsonProperty]
        public string captureCardDetails;

        [JsonProperty]
        public string bankImage;
    }
}
