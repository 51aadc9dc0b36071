/*
 * Same shape as UpiCredDetails, but Pascal-cased and holding the mandate data block.
 */
namespace PrineRo.Model.RequestModel
{
	public class UpiCredDetailsMandate
	{
		public string Type { get; set; }

		public string SubType { get; set; }

		public UpiCredBlockDataMandate Data { get; set; }
	}
}
