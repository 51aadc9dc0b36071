/*
 * Holds a payee's name, address and amount as strings; the static constructor seeds a shared list
 * with two sample payees before the type is first used.
 */
using System.Collections.Generic;

namespace PrineRo.Model
{
    class PayeeModel
    {
        static PayeeModel()
        {
            PayeeModel.AllPayees = new System.Collections.ObjectModel.ObservableCollection<PayeeModel>
			  {
				 new PayeeModel() { PayeeNameValue = "Miss. Anita Rao",PayeeAddressValue="anita@examplepay",AmountValue="10.00"},
				 new PayeeModel() { PayeeNameValue = "Miss. Kavya",PayeeAddressValue="kavya@examplepay",AmountValue="11.00"}

			  };
        }
        public string PayeeNameValue { get; set; }
        public string PayeeAddressValue { get; set; }
        public string AmountValue { get; set; }

        /// <summary>
        /// Has a public setter, so any code can replace the seeded list for all users of the type.
        /// </summary>
        public static System.Collections.Generic.IList<PrineRo.Model.PayeeModel> AllPayees { get; set; }
    }
}
