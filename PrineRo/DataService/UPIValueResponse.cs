using System.Collections.Generic;

namespace PrineRo.DataService
{
    // Reply of the old value-add / beneficiary / profile calls.
    public class UPIValueResponse
    {
        public string msgId { get; set; }
        public string msg { get; set; }
        public string mobileNo { get; set; }
        public List<BeneDetail> beneDetails { get; set; }
    }

    public class BeneDetail { }

    public class ReqValAdd
    {
        public string mobileNo { get; set; }
        public string payerAddr { get; set; }
        public string payerName { get; set; }
        public string payeeName { get; set; }
        public string payeeAddr { get; set; }
        public string txnRefId { get; set; }
        public string txnRefUrl { get; set; }
        public string payerType { get; set; }
        public string payerSeqNum { get; set; }
        public string payerCode { get; set; }
        public string txnType { get; set; }
        public string accNum { get; set; }
    }

    public class RegPSPReq
    {
        public string fName { get; set; }
        public string lName { get; set; }
        public string email { get; set; }
        public string dob { get; set; }
        public string gender { get; set; }
    }

    public class BenefReq
    {
        public string flag { get; set; }
        public string mobileNo { get; set; }
    }

    // One VPA suggestion in VirtualSugg's list.
    public class Suggestion
    {
        public string suggitem { get; set; }
    }

    // One transaction shown by ComplaintDetails.
    public class TransHistory
    {
        public string payerName { get; set; }
        public string payeeName { get; set; }
        public string payerAdd { get; set; }
        public string payeeAdd { get; set; }
        public string amount { get; set; }
        public string respPayStatus { get; set; }
        public string custRef { get; set; }
    }
}
