/*
 * Holds a payment's initiationMode and purpose as strings.
 */
namespace PrineRo.Model.RequestModel
{
    public class UpiPaymentTxn
    {
        public string initiationMode { get; set; }
        public string purpose { get; set; }
    }
}
