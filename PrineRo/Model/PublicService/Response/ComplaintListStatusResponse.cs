/*
 * Shapes a complaint status reply: response code and message plus customer name, remarks, CRN
 * number and complaint text, all strings.
 */
namespace PrineRo.Model.PublicService.Response
{
    public class ComplaintListStatusResponse
    {
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public string CustomerName { get; set; }
        public string Remarks { get; set; }
        public string CRNNumber { get; set; }
        public string ComplaintMessage { get; set; }
    }
}
