using PrineRo.Model.RequestModel;
using System.Collections.Generic;

namespace PrineRo.Model.PublicService.Response
{
    /// <summary>
    /// Response listing a user's linked accounts, each with bank and account details, allowed
    /// credential types and a mobile registration format.
    /// </summary>
    public class UpiListAccountResponse
    {
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public string Response { get; set; }
        public List<UpiListAccountsDetails> Accounts { get; set; }
    }

    public class UpiListAccountsDetails
    {
        public string VirtualId { get; set; }
        public string MobileNumber { get; set; }
        public string BankName { get; set; }
        public string AccountType { get; set; }
        public string AccountNumber { get; set; }
        public string MaskedAccountNumber { get; set; }
        public string CustomerName { get; set; }
        public string Ifsc { get; set; }
        public string Mmid { get; set; }
        public string Aeba { get; set; }
        public string Mbeba { get; set; }
        public string IsDefault { get; set; }
        public List<CredsAllowed> CredsAllowed { get; set; }
        /// <summary>
        /// MobRegFormat is a public field rather than a property, unlike every other member of this
        /// class.
        /// </summary>
        public UpiMobileRegestrationFormat MobRegFormat;
    }
}
