/*
 * Frame subclass that adds plain radius, border width and border color properties rather than
 * bindable ones.
 */
using Xamarin.Forms;

namespace PrineRo.Components
{
	public class ExtendedFrame : Frame
	{
		public double Radius { get; set; }
		public double BorderWidth { get; set; }
		public Color BorderColor { get; set; }
		public ExtendedFrame()
		{
		}
	}
}
