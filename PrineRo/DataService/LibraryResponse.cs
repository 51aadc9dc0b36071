/*
 * LibcredAllowedmain holds a list of LibCredAllowed entries, each shaped like CredsAllowed, under
 * the JSON key CredAllowed.
 */
using System.Collections.Generic;

namespace PrineRo.DataService
{
    public class LibCredAllowed
    {
        public string type { get; set; }
        public string subtype { get; set; }
        public string dType { get; set; }
        public string dLength { get; set; }
    }

    public class LibcredAllowedmain
    {
        public List<LibCredAllowed> CredAllowed { get; set; }
    }
}
