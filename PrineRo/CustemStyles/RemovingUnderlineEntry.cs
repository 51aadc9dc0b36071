using Xamarin.Forms;

namespace PrineRo.CustemStyles
{
    // Entry drawn without the platform underline (renderer-backed).
    public class RemovingUnderlineEntry : Entry { }
}
