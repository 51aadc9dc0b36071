/*
 * Response with a code, a message and a single string payload.
 */
namespace PrineRo.Model.PublicService.Response
{
    public class UpiListKeysResponse
    {
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public string Response { get; set; }
    }
}
