/*
 * Identifies the payer by address, name, sequence number, type and code, all strings.
 */
namespace PrineRo.Model.RequestModel
{
	public class UpiPayerDetails
    {
        public string Address { get; set; }
        public string Name { get; set; }
        public string SequenceNumber { get; set; }
        public string Type { get; set; }
		public string Code { get; set; }
	}
}
