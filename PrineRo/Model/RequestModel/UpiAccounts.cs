/*
 * Holds one account's type, holder name, IFSC, number and MMID as strings, plus the two boolean
 * flags Aeba and Meba.
 */
namespace PrineRo.Model.RequestModel
{
    public class UpiAccounts
    {
        public string AccountType { get; set; }
        public string CustomerName { get; set; }
        public string Ifsc { get; set; }
        public string AccountNumber { get; set; }
        public string Mmid { get; set; }
        public bool Aeba { get; set; }
        public bool Meba { get; set; }

    }
}
