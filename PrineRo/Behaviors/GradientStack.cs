/*
 * StackLayout subclass that adds no members; its constructor only runs the base initialization.
 */
using Xamarin.Forms;

namespace PrineRo.Behaviors
{
    public class GradientStack : StackLayout
    {
        public GradientStack()
        {
        }
    }
}
