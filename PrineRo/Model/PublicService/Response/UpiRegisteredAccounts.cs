/*
 * Stores a registered account as a SQLite row and keeps its allowed credential types in a child
 * table linked by a foreign key. SQLiteNetExtensions cascades every operation over that
 * one-to-many link.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using SQLiteNetExtensions.Attributes;
using PrineRo.Model.RequestModel;
using Plugin.SecureStorage;
using Newtonsoft.Json;

namespace PrineRo.Model.PublicService.Response
{
    public class UpiRegisteredAccounts
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string VirtualId { get; set; }
        public string MobileNumber { get; set; }
        public string BankName { get; set; }
        public string AccountType { get; set; }
        public string AccountNumber { get; set; }
        public string MaskedAccountNumber { get; set; }
        public string CustomerName { get; set; }
        public string Ifsc { get; set; }
        public string Mmid { get; set; }
        public string Aeba { get; set; }
        public string Mbeba { get; set; }
        public string IsDefault { get; set; }
        public string Status { get; set; }
        public string AccountBalance { get; set; }
        public string LedgerAccountBalance { get; set; }
        /// <summary>
        /// With CascadeOperation.All, the extension's recursive read, insert and delete calls also
        /// load, save or remove the CredsAllowed rows.
        /// </summary>
        [OneToMany(CascadeOperations = CascadeOperation.All)]
        public List<CredsAllowed> CredsAllowed { get; set; }
        public UpiMobileRegestrationFormat MobRegFormat;
    }
    public class CredsAllowed
    {
        /// <summary>
        /// ID holds the owning account's ID, not this row's own key; CredID is the primary key, so
        /// many credential rows can share one ID.
        /// </summary>
        [ForeignKey(typeof(UpiRegisteredAccounts))]
        public int ID { get; set; }

        [PrimaryKey, AutoIncrement]
        public int CredID { get; set; }
        public string type { get; set; }
        public string subType { get; set; }
        public string dType { get; set; }
        public string dLength { get; set; }
    }

    /// <summary>
    /// AccountsFormat keeps the registration format as a plain string.
    /// </summary>
    public class AccountsFormat
    {
        public string MaskedAccountNumber { get; set; }
        public string MobRegFormat { get; set; }
    }
}
