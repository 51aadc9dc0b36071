/*
 * Describes one complaint entry in which every field is a string, dates and amount included, so
 * callers must parse any value they compare or compute with; the three OrgTxn fields sit beside
 * its own TransactionId.
 */
namespace PrineRo.Model.PublicService.Response
{
    public class UpiComplaintDetails
    {
        public string ComplaintDate { get; set; }
        public string VirtualId { get; set; }
        public string Name { get; set; }
        public string ResponseCode { get; set; }
        public string Remark { get; set; }
        public string TransactionId { get; set; }
        public string ReferenceNumber { get; set; }
        public string Amount { get; set; }
        public string ComplaintStatus { get; set; }
        public string OrgTxnId { get; set; }
        public string OrgTxnMessageId { get; set; }
        public string OrgTxnDate { get; set; }
    }
}
