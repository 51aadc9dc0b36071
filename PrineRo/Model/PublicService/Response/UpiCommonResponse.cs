/*
 * Shapes a generic reply of response code, message and one string payload.
 */
namespace PrineRo.Model.PublicService.Response
{
    public class UpiCommonResponse
    {

		public string ResponseCode { get; set; }
		public string ResponseMessage { get; set; }
		public string Response { get; set; }
	}
}
