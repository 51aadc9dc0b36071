/*
 * Holds a numbered entry with three paired name and value slots, all strings; dispalaName1 to 3
 * each pair with the Value of the same number.
 */
namespace PrineRo.Model
{
    public class FavModel
    {
        public int SerialNumber { get; set; }
        public string dispalaName1 { get; set; }
        public string Value1 { get; set; }
        public string dispalaName2 { get; set; }
        public string Value2 { get; set; }
        public string dispalaName3 { get; set; }
        public string Value3 { get; set; }
    }
}
