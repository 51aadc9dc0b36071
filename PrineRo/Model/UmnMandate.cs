/*
 * Wraps a single Umn string.
 */
namespace PrineRo.Model
{
	public class UmnMandate
    {
        public string Umn { get; set; }
    }
}
