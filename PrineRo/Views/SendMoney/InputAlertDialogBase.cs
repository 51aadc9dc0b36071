using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace PrineRo.Views.SendMoney
{
    // Popup that shows an input view (e.g. TextInputView) and hands its answer back through PageClosedTask.
    public class InputAlertDialogBase<T> : PopupPage
    {
        public TaskCompletionSource<T> PageClosedTaskCompletionSource { get; } = new TaskCompletionSource<T>();
        public Task<T> PageClosedTask => PageClosedTaskCompletionSource.Task;

        public InputAlertDialogBase(View contentBody)
        {
            Content = new StackLayout { VerticalOptions = LayoutOptions.Center, Padding = new Thickness(20), Children = { contentBody } };
        }
    }
}
