/*
 * Shared set of fields used by several requests; with no JsonProperty attributes, serialized keys
 * follow the property names exactly.
 */
namespace PrineRo.Model.PublicService.Request
{
    public class UpiCommonRequest
    {
        public UpiCommonRequest() { }

        public string VirtualId { get; set; }
        public string MobileNumber { get; set; }
        public string AccountType { get; set; }
        public string AccountNumber { get; set; }
        public int SerialNumber { get; set; }
        public string Status { get; set; }
        public string VirtualIdToBlock { get; set; }
        public string GcmToken { get; set; }
    }
}
