/*
 * Plain data item for a drawer menu entry, holding its menu type, label and icon.
 */
namespace PrineRo.Helpers
{
    public class DrawerList 
    {
        #region Declaration
        public MenuTypes MenuType { get; set; }
        public string Name { get; set; }
        public string Image_Icon { get; set; }
        #endregion
    }


}
