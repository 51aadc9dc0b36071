/*
 * Gives view models a change notice raised by property name, which defaults to the calling
 * member's name; with no subscribers nothing happens.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PrineRo.ViewModel
{
    public class PropertyNotifier : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
