/*
 * Describes one saved beneficiary; SerialNumber, TransactionType and FavoriteType are ints, so
 * values mapped into them must be whole numbers, while Amount, Name and every address and account
 * field stay strings.
 */
namespace PrineRo.Model.PublicService.Response
{
    public class UpiFavoriteBeneficiaryDetails
    {
        public int SerialNumber { get; set; }
        public string MobileNumber { get; set; }
        public int TransactionType { get; set; }
        public string FavoriteVirtualAddress { get; set; }
        public int FavoriteType { get; set; }
        public string AccountNumber { get; set; }
        public string Ifsc { get; set; }
        public string BeneficiaryMobileNumber { get; set; }
        public string Mmid { get; set; }
        public string AadharNumber { get; set; }
        public string Iin { get; set; }
        public string Amount { get; set; }
		public string Name { get; set; }
	}
}
