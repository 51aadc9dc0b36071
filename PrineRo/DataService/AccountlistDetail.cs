/*
 * Wraps a list of Account records under the single property account, which stays null until
 * assigned.
 */
using System.Collections.Generic;

namespace PrineRo.DataService
{
    public class AccountlistDetail
    {
        public List<Account> account { get; set; }
    }
}
