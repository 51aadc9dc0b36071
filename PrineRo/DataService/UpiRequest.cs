/*
 * Five PascalCase strings, so the written keys start upper-case, unlike the camelCase request
 * classes.
 */
namespace PrineRo.DataService
{
    public class UpiRequest
    {
        public string RequestType { get; set; }
        public string MobileNumber { get; set; }
        public string Challenge { get; set; }
        public string DeviceId { get; set; }
        public string ApplicationId { get; set; }
    }
}
