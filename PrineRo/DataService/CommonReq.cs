/*
 * Defines two flat string bags: LoginRequest with six login-time values, and CommonReq, one wide
 * shape with 27 members covering names, dates, identifiers, complaint text and amounts. Callers
 * fill only the members a given request needs. The rest stay null and, under default serializer
 * settings, are still written as null keys.
 */
namespace PrineRo.DataService
{
    public class LoginRequest
    {
        public string virtualId { get; set; }
        public string pspPin { get; set; }
        public string mobileNo { get; set; }
        public string gcmToken { get; set; }
        public string appVer { get; set; }
        public string appOs { get; set; }
    }

    public class CommonReq
    {
        public string srNo { get; set; }
        public string mobileNo { get; set; }
        public string virtualId { get; set; }
        public string txnType { get; set; }
        public string lovType { get; set; }
        public string flag { get; set; }
        public string payerAddr { get; set; }
        public string fName { get; set; }
        public string mName { get; set; }
        public string lName { get; set; }
        /// <summary>
        /// Dates are plain strings, so their format is set entirely by the caller.
        /// </summary>
        public string dob { get; set; }
        public string imei { get; set; }
        public string pspPin { get; set; }
        public string deviceId { get; set; }
        public string otp { get; set; }
        public string fromDate { get; set; }
        public string toDate { get; set; }
        public string name { get; set; }
        public string complaintDesc { get; set; }
        public string txnNo { get; set; }
        public string custRef { get; set; }
        public string status { get; set; }
        public string amount { get; set; }
        public string txnDate { get; set; }
        public string accNum { get; set; }
        public string bankName { get; set; }
        public string limitAmount { get; set; }
    }
}
