/*
 * Defines an account-provider list response, a provider record that also serves as a SQLite table
 * row, and a flat bank detail shape.
 */
using SQLite;
using System.Collections.Generic;

namespace PrineRo.Model.PublicService.Response
{
    public class UpiListAccountProvider
    {
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        /// <summary>
        /// Nothing here initializes AccountProviders, so it stays null when the response carries no
        /// list.
        /// </summary>
        public List<Response.AccountProvider> AccountProviders { get; set; }
    }

    public class AccountProvider
    {
        /// <summary>
        /// ID is assigned by SQLite auto-increment on insert, while the remaining fields hold
        /// provider data as strings.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string name { get; set; }
        public string iin { get; set; }
        public string ifsc { get; set; }
        public string active { get; set; }
        public bool activeSpecified { get; set; }
        public string url { get; set; }
        public string spocName { get; set; }
        public string spocEmail { get; set; }
        public string spocPhone { get; set; }
        public string prods { get; set; }
        public string lastModifedTs { get; set; }
        public string mobRegFormat { get; set; }
    }

    public class BankdetailList
    {
        public string BankName { get; set; }
        public string Bankifsc { get; set; }
        public string Bankiin { get; set; }
        public string Bankmobregformat { get; set; }
        public string Bankicon { get; set; }
    }
}
