/*
 * Two key request kinds: ListKeys is 0 and GetToken is 1.
 */
namespace PrineRo.Model.PublicService.Request
{
    public enum ListKeysType
    {
        ListKeys,
        GetToken,

    }
}
