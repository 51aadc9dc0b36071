/*
 * Shapes a reply of response code and message with a list of UpiComplaintDetails entries.
 */
using System.Collections.Generic;

namespace PrineRo.Model.PublicService.Response
{
    public class UpiComplaintListResponse
    {
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public List<UpiComplaintDetails> Complaints { get; set; }
    }
}
