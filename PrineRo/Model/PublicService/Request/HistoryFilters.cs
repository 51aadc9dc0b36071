/*
 * Three comparison filters, Eq, Ge and Le, numbered 0 to 2.
 */
namespace PrineRo.Model.PublicService.Request
{
    public enum HistoryFilters
    {
        Eq,
        Ge,
        Le,

    }
}
