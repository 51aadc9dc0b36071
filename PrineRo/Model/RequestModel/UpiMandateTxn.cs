/*
 * Holds mandate transaction settings; isSEBI and shareToPayee are strings, not booleans.
 */
namespace PrineRo.Model.RequestModel
{
    public class UpiMandateTxn
    {
        public string type { get; set; }
        public string initiatedBy { get; set; }
        public string initiationMode { get; set; }
        public string isSEBI { get; set; }
        public string shareToPayee { get; set; }
    }
}
