/*
 * Holds display data for one linked account, and the static constructor seeds a shared list with
 * four sample entries once, before the type is first used. The four seeds share every field except
 * AccountNo and Status, and only the first is marked Active.
 */
using System.Collections.Generic;

namespace PrineRo.Model
{
    class UserAccountsModel
    {
        static UserAccountsModel()
        {
            // The seed is an ObservableCollection exposed through IList, so code that casts it
            // back can watch changes, while the public setter lets any code swap the whole list
            // for all readers.
            UserAccountsModel.AllAccounts = new System.Collections.ObjectModel.ObservableCollection<UserAccountsModel>
			  {
				 new UserAccountsModel() {
                     MainName="MISS. ANITA RAO",
                     VirtualAddress="anita@examplepay",
                     BankName="Bank of Talrelio",
                     AccountNo="XXXX31231231",
                     IFSC="ABCD1234567",
                     Status="Active" },
                 new UserAccountsModel() {
                     MainName="MISS. ANITA RAO",
                     VirtualAddress="anita@examplepay",
                     BankName="Bank of Talrelio",
                     AccountNo="XXXX31231232",
                     IFSC="ABCD1234567",
                     Status="InActive" },
                 new UserAccountsModel() {
                     MainName="MISS. ANITA RAO",
                     VirtualAddress="anita@examplepay",
                     BankName="Bank of Talrelio",
                     AccountNo="XXXX31231233",
                     IFSC="ABCD1234567",
                     Status="InActive" },
                 new UserAccountsModel() {
                     MainName="MISS. ANITA RAO",
                     VirtualAddress="anita@examplepay",
                     BankName="Bank of Talrelio",
                     AccountNo="XXXX31231234",
                     IFSC="ABCD1234567",
                     Status="InActive" },

			  };
        }
        public string MainName { get; set; }
        public string VirtualAddress { get; set; }
        public string BankName { get; set; }
        /// <summary>
        /// A string such as the seeds' XXXX-prefixed values, not a numeric type.
        /// </summary>
        public string AccountNo { get; set; }
        public string IFSC { get; set; }
        /// <summary>
        /// Free text; the seeds use the exact strings Active and InActive, so any equality check
        /// has to match that spelling and casing.
        /// </summary>
        public string Status { get; set; }

        public static System.Collections.Generic.IList<PrineRo.Model.UserAccountsModel> AllAccounts { get; set; }
    }
}
