/*
 * Single call that navigates to the Play Store.
 */
namespace PrineRo.Interface
{
    public interface IPlayStore
    {
        void NavigateToPlayStore();
    }
}
