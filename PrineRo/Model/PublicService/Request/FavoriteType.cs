/*
 * Two favourite kinds: Pay is 0 and Collect is 1.
 */
namespace PrineRo.Model.PublicService.Request
{
    public enum FavoriteType
    {
        Pay,
        Collect,
   

    }
}
