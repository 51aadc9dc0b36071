// Stand-in for Xam.Plugins.Forms.ImageCircle (CircleImage): an Image the phone would draw as a circle; nothing is drawn here.
using Xamarin.Forms;

namespace ImageCircle.Forms.Plugin.Abstractions
{
    public class CircleImage : Image { }
}
