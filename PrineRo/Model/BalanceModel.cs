/*
 * Holds two balance figures as plain strings, with no parsing or checks.
 */
namespace PrineRo.Model
{
    public class BalanceModel
    {
        public string Balance { get; set; }
        public string ClearBalance { get; set; }
    }
}
