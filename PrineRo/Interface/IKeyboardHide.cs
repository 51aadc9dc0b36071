/*
 * Single call that hides the on-screen keyboard.
 */
namespace PrineRo.Interface
{
    public interface IKeyboardHide
    {
        void HideKeyboard();
    }
}
