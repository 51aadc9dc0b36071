/*
 * Declares two classes with identical string fields (transaction and message ids, customer
 * reference, date and dispute type); the complaint-detail class is internal and the status class
 * public, and neither converts to the other.
 */
namespace PrineRo.Models.PublicService.Request
{
    class UPIComplaintDetailRequest
    {
        public string TransactionId { get; set; }
        public string MessageId { get; set; }
        public string CustomerRefNo { get; set; }
        public string TransactionDate { get; set; }
        public string DisputeType { get; set; }
    }
    public class UPITransationHistoryStatusRequest
    {
        public string TransactionId { get; set; }
        public string MessageId { get; set; }
        public string CustomerRefNo { get; set; }
        public string TransactionDate { get; set; }
        public string DisputeType { get; set; }
    }
}
