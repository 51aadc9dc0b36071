/*
 * Holds one selection flag; every set calls OnPropertyChanged with IsSelected, even when the new
 * value equals the old one.
 */
namespace PrineRo.Model
{
   public  class CheckBoxModel:PrineRo.ViewModel.PropertyNotifier
	{
		

	private bool _isSelected;

		public bool IsSelected {
			get {
				return _isSelected;
			}
			set {
				_isSelected = value;
				OnPropertyChanged ("IsSelected");
			}
		}
	}
}
