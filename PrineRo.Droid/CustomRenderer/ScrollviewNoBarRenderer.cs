/*
 * Hides the horizontal and vertical scroll bars of the first native child of every Forms
 * ScrollView, and reapplies this whenever any property of the element changes.
 */
using PrineRo.Droid.CustomRenderer;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ScrollView), typeof(ScrollviewNoBarRenderer))]
namespace PrineRo.Droid.CustomRenderer
{

    public class ScrollviewNoBarRenderer : ScrollViewRenderer
    {

        protected override void OnElementChanged(VisualElementChangedEventArgs e)
        {
            base.OnElementChanged(e);
            // Continues only on a first attachment, when there is no previous element and a
            // current one exists.
            if (e.OldElement != null || Element == null) { return; }
            if (e.OldElement != null)
            {
                e.OldElement.PropertyChanged -= OnElementPropertyChanged;
            }
            e.NewElement.PropertyChanged += OnElementPropertyChanged;

        }

        protected void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only child 0 is touched; with no children yet, nothing changes until the next
            // property change.
            if (this.ChildCount > 0)
            {
                this.GetChildAt(0).HorizontalScrollBarEnabled = false;
                this.GetChildAt(0).VerticalScrollBarEnabled = false;
            }
        }
    }
}
