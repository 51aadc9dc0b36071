/*
 * Loads the page's XAML layout, then binds the page to a new ItemDetailViewModel.
 */
using PrineRo.ViewModels;
using Xamarin.Forms;

namespace PrineRo.Views
{
	public partial class ItemDetailPage : ContentPage
	{
		public ItemDetailPage ()
		{
			InitializeComponent ();
			BindingContext = new ItemDetailViewModel();
		}
		
	}
}
