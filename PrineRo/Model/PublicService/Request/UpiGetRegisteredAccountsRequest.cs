/*
 * Request body holding only the mobile number, serialized under its property name.
 */
using Newtonsoft.Json;

namespace PrineRo.Model.PublicService.Request
{
    public class UpiGetRegisteredAccountsRequest
    {
        public string MobileNumber { get; set; }
    }
}
