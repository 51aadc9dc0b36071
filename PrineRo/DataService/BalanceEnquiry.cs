/*
 * Pairs an account number with an amount, both as text; the JSON keys keep the underscore.
 */
namespace PrineRo.DataService
{
    public class BalanceEnquiry
    {
        public string Account_Number { get; set; }
        public string Amount { get; set; }
    }
}
