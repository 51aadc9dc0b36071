/*
 * Payer account block with the same fields as UpiPayeeAccountDetails; the two are separate types,
 * so values move between them only by copying each field.
 */
namespace PrineRo.Model.RequestModel
{
	public class UpiPayerAccountDetails
    {
        public UpiAddressType AddressType { get; set; }
        public string Ifsc { get; set; }
        public string AccountType { get; set; }
        public string AccountNumber { get; set; }
        public string Mmid { get; set; }
        public string MobileNumber { get; set; }
        public string CardNumber { get; set; }
        public string Iin { get; set; }
        public string UidaiNumber { get; set; }
    }
}
