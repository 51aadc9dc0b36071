/*
 * Pairs a credential type and subType with its UpiCredBlockData block.
 */
namespace PrineRo.Model.RequestModel
{
	public class UpiCredDetails
	{
		public string type { get; set; }
		public string subType { get; set; }
		public UpiCredBlockData data { get; set; }
	}
}
