/*
 * One wide response record of 59 string members covering messages, profile data, transaction
 * results, biller details and operator lookup. Whatever a reply omits stays null, so callers check
 * each member they read. Nothing here parses numbers, dates or statuses.
 */
namespace PrineRo.DataService
{
    public class UpiResponse
    {
        public string def { get; set; }
        public string msgId { get; set; }
        public string msg { get; set; }
        /// <summary>
        /// Typed as string, so nested lists such as values, beneDetails or transHistory arrive only
        /// as encoded text and need a second parse.
        /// </summary>
        public string values { get; set; }
        public string beneDetails { get; set; }
        public string favBeneDetails { get; set; }
        public string transHistory { get; set; }
        public string faq { get; set; }
        public string mobileNo { get; set; }
        public string payerName { get; set; }
        public string bankName { get; set; }
        public string imei { get; set; }
        public string deviceId { get; set; }
        public string lastLogin { get; set; }
        public string strList { get; set; }
        public string dob { get; set; }
        public string fName { get; set; }
        public string mName { get; set; }
        public string lName { get; set; }
        public string gender { get; set; }
        /// <summary>
        /// Three numbered question and answer pairs, where UPI holds a single securityQues and ans.
        /// </summary>
        public string securityQues1 { get; set; }
        public string secAns1 { get; set; }
        public string securityQues2 { get; set; }
        public string secAns2 { get; set; }
        public string securityQues3 { get; set; }
        public string secAns3 { get; set; }
        public string aadharNo { get; set; }
        public string email { get; set; }
        public string logDateTime { get; set; }
        public string complaintHistory { get; set; }
        public string logUpixmlresp { get; set; }
        public string txnId { get; set; }
        public string approvalRefNo { get; set; }
        public string txnRef { get; set; }
        public string status { get; set; }
        /// <summary>
        /// responseCode and status are strings, so checks compare text, and a code with leading
        /// zeros keeps them.
        /// </summary>
        public string responseCode { get; set; }
        public string suggestion { get; set; }
        public string billDeskDetails { get; set; }
        public string customerId { get; set; }
        public string billNumber { get; set; }
        public string billDate { get; set; }
        public string billDueDate { get; set; }
        public string billAmount { get; set; }
        public string category { get; set; }
        public string authenticators { get; set; }
        /// <summary>
        /// Amounts such as limitAmount and billAmount are strings and must be parsed before any
        /// arithmetic.
        /// </summary>
        public string limitAmount { get; set; }
        public string serverToken { get; set; }
        public string bankDetails { get; set; }
        public string website { get; set; }
        public string imguRLList { get; set; }
        public string contactNumber { get; set; }
        public string circle { get; set; }
        public string circleId { get; set; }
        /// <summary>
        /// Prefixed with @ because operator is a C# keyword; the serialized key is plain operator.
        /// </summary>
        public string @operator { get; set; }
        public string operatorName { get; set; }
        public string modes { get; set; }
        public string paymentId { get; set; }
        public string billerId { get; set; }
        public string custRef { get; set; }
    }
}
