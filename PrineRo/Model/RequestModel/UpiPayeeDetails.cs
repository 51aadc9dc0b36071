/*
 * Describes one payee with the same five fields as UpiPayerDetails, adding an account block, a
 * device block and a per-payee Amount string.
 */
namespace PrineRo.Model.RequestModel
{
    public class UpiPayeeDetails
    {
        public string Address { get; set; }
        public string Name { get; set; }
        public string SequenceNumber { get; set; }
        public string Type { get; set; }
        public string Code { get; set; }
        public UpiPayeeAccountDetails PayeeAccountDetails { get; set; }
        public UpiDeviceDetails PayeeDeviceDetails { get; set; }
        public string Amount { get; set; }
    }
}
