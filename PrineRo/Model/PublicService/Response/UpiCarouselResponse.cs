/*
 * Shapes a reply holding a response code, a message and a list of URL strings.
 */
namespace PrineRo.Model.PublicService.Response
{
    using System.Collections.Generic;
    public class UpiCarouselResponse
    {
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public List<string> AddUrlList { get; set; }
    }
}
