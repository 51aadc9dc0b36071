/*
 * Nine text fields sent flat, with keys named exactly as declared, combining device, app and
 * mobile identifiers with a challenge and transaction notes.
 */
namespace PrineRo.DataService
{
    public class PostSomethingReq
    {
        public string deviceId { get; set; }
        public string appId { get; set; }
        public string mobileNo { get; set; }
        public string challenge { get; set; }
        public string type { get; set; }
        public string txnType { get; set; }
        public string txnNote { get; set; }
        public string txnRefUrl { get; set; }
        public string txnRefId { get; set; }
    }
}
