/*
 * Thirteen strings describing a payer and an account filter. Unlike the larger request classes, it
 * has no device, location or credential members, and all of its members start null.
 */
namespace PrineRo.DataService
{
    public class ReqListAcc
    {
        public string mobileNo { get; set; }
        public string accType { get; set; }
        public string ifsc { get; set; }
        public string txnRefUrl { get; set; }
        public string txnNote { get; set; }
        public string txnRefId { get; set; }
        public string txnType { get; set; }
        public string addrType { get; set; }
        public string payerName { get; set; }
        public string payerAddr { get; set; }
        public string payerCode { get; set; }
        public string payerSeqNum { get; set; }
        public string payerType { get; set; }
    }
}
