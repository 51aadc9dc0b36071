/*
 * Makes every Forms ListView clear its selection as soon as an item is selected, so rows do not
 * stay highlighted.
 */
using PrineRo.Droid.CustomRenderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ListView), typeof(ListViewCustomRenderer))]
namespace PrineRo.Droid.CustomRenderer
{
    public class ListViewCustomRenderer : ListViewRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);

            e.NewElement.ItemSelected += NewElement_ItemSelected;

        }

        /// <summary>
        /// Resetting SelectedItem to null lets the same item be selected again later.
        /// </summary>
        void NewElement_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            (sender as ListView).SelectedItem = null;
        }
    }
}
