/*
 * Account details for a payer, with five object-typed members that accept any JSON value.
 */
namespace PrineRo.DataService
{
   public class PayerAccountDetails
    {
        /// <summary>
        /// An int, so a missing key leaves 0.
        /// </summary>
        public int AddressType { get; set; }
        public string Ifsc { get; set; }
        public string AccountType { get; set; }
        public string AccountNumber { get; set; }
        public object Mmid { get; set; }
        public object MobileNumber { get; set; }
        public object CardNumber { get; set; }
        public object Iin { get; set; }
        public object UidaiNumber { get; set; }
    }
}
