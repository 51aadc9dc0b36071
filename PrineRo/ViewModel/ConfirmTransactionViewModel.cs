/*
 * Exposes a payee name and an amount for a confirmation screen. The constructor copies both from
 * the static pendingValue, so pendingValue must be set before the view model is created. Changing
 * pendingValue afterwards does not update an existing instance. Both setters raise change
 * notifications for binding.
 */
using PrineRo.Model.PublicService.Response;

namespace PrineRo.ViewModel
{
    public class ConfirmTransactionViewModel :PropertyNotifier
    {
        string _payname;
        string _payamount;


        public string PayName
        {
            get
            {
                return _payname;
            }
            set
            {
                _payname = value;
                OnPropertyChanged("PayName");
            }
        }
        public string PayAmount
        {
            get
            { return _payamount; }
            set
            {
                _payamount = value;
                OnPropertyChanged("PayAmount");
            }
        }
        public static UpiPendingCollectRequestsResponseDetails pendingValue = new UpiPendingCollectRequestsResponseDetails();

        public ConfirmTransactionViewModel()
        {
            PayAmount = pendingValue.Amount;
            PayName = pendingValue.PayeeName;
        }
    }
   

}
