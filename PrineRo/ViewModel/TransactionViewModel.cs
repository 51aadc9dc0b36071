/*
 * Backs the UPI transaction screens. It loads transaction history, first from the local SQLite
 * table and then from the remote service, and groups it into ALL, CREDIT and DEBIT tabs through
 * the nested HistoryModel. It also filters the history by amount, address or date, and fetches
 * pending collect requests awaiting approval. Every bindable list is a property that wraps a
 * private List in a new ObservableCollection on each read, so the view only sees new data after
 * the matching OnPropertyChanged is raised. The three filter methods each call transactionHistory
 * first, which replaces AllhistoryList, and then derive their own list from it.
 */
using Acr.UserDialogs;
using PrineRo.DataService;
using PrineRo.Interface;
using PrineRo.Model;
using PrineRo.Model.PublicService.Response;
using PrineRo.Models.PublicService.Response;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace PrineRo.ViewModel
{
    /// <summary>
    /// One tab of the history view: a title, an icon file name and the transactions shown under it.
    /// </summary>
    public class TransactionPage : INotifyPropertyChanged
    {
        public string Title { get; set; }
        public string Icon { get; set; }
        public List<UpiTransactionHistory> HistoryData { get; set; }
        public TransactionPage()
        {
            HistoryData = new List<UpiTransactionHistory>();
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }

    public class TransactionViewModel : PropertyNotifier
    {

        DataServices service = new DataServices(new RestClient());
        private List<UpiPendingCollectRequestsResponseDetails> aprovalList = new List<UpiPendingCollectRequestsResponseDetails>();
        public List<UpiTransactionHistory> AllhistoryList = new List<UpiTransactionHistory>();
        private List<UpiPendingCollectRequestsResponseDetails> AllpendingList = new List<UpiPendingCollectRequestsResponseDetails>();
        List<UpiTransactionHistory> AllhistoryListbyamount = new List<UpiTransactionHistory>();
        List<UpiTransactionHistory> AllhistoryListbyvpa = new List<UpiTransactionHistory>();
        List<UpiTransactionHistory> AllhistoryListbydate = new List<UpiTransactionHistory>();

        UpiPendingCollectRequestsResponse _upiresponse = new UpiPendingCollectRequestsResponse();
        SQLiteAsyncConnection SQLconn;
        List<TransactionPage> _pages = new List<TransactionPage>();
        /// <summary>
        /// Static, so the last status read by transactionHistoryStatus is visible through every
        /// instance.
        /// </summary>
        public static string Status { get; set; }

        public string Title { get; set; }
        public string Icon { get; set; }
        bool IsBusy = false;
        public bool IsBusyFlag {
            get
            {
                return IsBusy;
            }
            set
            {
                IsBusy = value;
            }
        }
        /// <summary>
        /// Builds the first tab set from the local table before any remote call, so the screen has
        /// data offline; GetHistory runs a separate query each time it is called, so the tabs and
        /// AllhistoryList hold different object instances.
        /// </summary>
        public TransactionViewModel()
        {
            UserDialogs.Instance.ShowLoading("Loading in progress....");
            SQLconn = new SQLiteAsyncConnection("");
            IsBusy = true;
            ObservableCollection<List<UpiTransactionHistory>> Histlistsource = new ObservableCollection<List<UpiTransactionHistory>>();
            Histlistsource.Add(GetHistory());
            AllhistoryList = GetHistory();
            HistoryModel mdel = new HistoryModel(GetHistory());
            _pages = mdel.Tabs;
            OnPropertyChanged("histListsource_date");
            OnPropertyChanged("HistoryPages");
            OnPropertyChanged("pendingaprovalSource");
            OnPropertyChanged("histListsource_byamount");
            UserDialogs.Instance.HideLoading();
        }
        private List<UpiTransactionHistory> GetHistory() => SQLconn.GetDBConnection().Table<UpiTransactionHistory>().Select(t => t).ToList();

        /// <summary>
        /// Each read copies the current list into a new collection, so later changes to the private
        /// lists show up only after a property change for that name is raised.
        /// </summary>
        public ObservableCollection<TransactionPage> HistoryPages => new ObservableCollection<TransactionPage>(_pages);
        public ObservableCollection<UpiTransactionHistory> Allhistorylistsource => new ObservableCollection<UpiTransactionHistory>(AllhistoryList);
        public ObservableCollection<UpiTransactionHistory> histListsource_byamount => new ObservableCollection<UpiTransactionHistory>(AllhistoryListbyamount);
        public ObservableCollection<UpiTransactionHistory> histListsource_byVPA => new ObservableCollection<UpiTransactionHistory>(AllhistoryListbyvpa);

        public ObservableCollection<UpiTransactionHistory> histListsource_date => new ObservableCollection<UpiTransactionHistory>(AllhistoryListbydate);
        public ObservableCollection<UpiPendingCollectRequestsResponseDetails> pendingaprovalSource => new ObservableCollection<UpiPendingCollectRequestsResponseDetails>(aprovalList);
        public void notify()
        {
            OnPropertyChanged("histListsource_byamount");
            OnPropertyChanged("histListsource_date");
            OnPropertyChanged("HistoryPages");
            OnPropertyChanged("pendingaprovalSource");
            
        }

        /// <summary>
        /// Returns the raw JSON reply and stores its ALBERIXTxnStatus in the static Status; any
        /// failure, including a reply that does not deserialize, yields "exception" with
        /// AllhistoryList emptied.
        /// </summary>
        public async Task<string> transactionHistoryStatus(UpiTransactionHistory item)
        {
            try
            {
                UserDialogs.Instance.ShowLoading("Loading in progress....");
                AllhistoryList.Clear();
                var request = await service.transactionHistoryStatus(item);
                var his = JsonConvert.DeserializeObject<UPITransactionHistoryStatusResponse>(request);
                Status = his.ALBERIXTxnStatus;

                return request;
            }
            catch (Exception)
            {
                AllhistoryList = new List<UpiTransactionHistory>();
                AllhistoryList.Clear();
                return "exception";
            }
        }

        public async Task<string> transactionHistory()
        {
            try
            {
                UserDialogs.Instance.ShowLoading("Loading in progress....");
                AllhistoryList.Clear();
                var request = await service.transactionHistory();
                var his = JsonConvert.DeserializeObject<UpiTransactionHistoryResponse>(request);
                // Contains, not equality, so any code with 000 inside it (for example "1000")
                // counts as success; otherwise AllhistoryList stays empty from the Clear above
                // while "" is still returned.
                if (his.ResponseCode.Contains("000"))
                {
                    ObservableCollection<List<UpiTransactionHistory>> Histlistsource = new ObservableCollection<List<UpiTransactionHistory>>();
                    Histlistsource.Add(his.Response);
                    AllhistoryList = his.Response;

                    // HistoryModel edits the entries of his.Response in place, and AllhistoryList
                    // holds that same list, so the Declined marking is visible through both.
                    HistoryModel mdel = new HistoryModel(his.Response);
                    _pages = mdel.Tabs;
                    IsBusy = false;

                }
                UserDialogs.Instance.HideLoading();
                OnPropertyChanged("HistoryPages");
                OnPropertyChanged("histListsource");
                return "";
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                AllhistoryList = new List<UpiTransactionHistory>();
                AllhistoryList.Clear();
                return "exception";
            }
        }
        public async Task<bool> transactionHistoryByAmount(string _amount)
        {
            // Refetches from the service first; if that fails AllhistoryList is empty and the
            // result is false.
            await transactionHistory();
            Boolean isavailable = false;
            AllhistoryListbyamount.Clear();

            // Plain string comparison, so "100" does not match a stored "100.00".
            AllhistoryListbyamount = AllhistoryList.Where(x => x.Amount == _amount).ToList();
            if (AllhistoryListbyamount.Count > 0)
            {
                isavailable = true;
            }
            else
            {
                isavailable = false;
            }
            OnPropertyChanged("histListsource_date");
            return isavailable;
        }

        public async Task<bool> transactionHistoryByVPA(string _vpa)
        {
            await transactionHistory();
            Boolean isavailable = false;
            AllhistoryListbyvpa.Clear();

            // An address matches on either side of the transaction, so both sent and received
            // payments are found.
            AllhistoryListbyvpa = AllhistoryList.Where(x => x.PayeeAddress == _vpa || x.PayerAddress == _vpa).ToList();
            if (AllhistoryListbyvpa.Count > 0)
            {
                isavailable = true;
            }
            else
            {
                isavailable = false;
            }
            OnPropertyChanged("histListsource_date");
            return isavailable;
        }

        public async Task<bool> transactionHistoryByDate(string fromdate, string todate)
        {
            // Both bounds are parsed before any fetch, so text that Convert.ToDateTime cannot read
            // throws from this method instead of returning false.
            DateTime FromDate = Convert.ToDateTime(fromdate);
            DateTime ToDate = Convert.ToDateTime(todate);
            await transactionHistory();
            Boolean isavailable = false;
            AllhistoryListbydate.Clear();

            foreach (var data in AllhistoryList)
            {
                DateTime curdate = Convert.ToDateTime(data.TransactionDate);
                // The upper bound is midnight after ToDate, so a to date with no time includes
                // that whole day, and an entry at exactly that midnight is included too. Each
                // TransactionDate is parsed the same way, so one unreadable date throws out of the
                // loop.
                if (curdate >= FromDate && curdate <= ToDate.AddDays(1))
                {
                    AllhistoryListbydate.Add(data);
                }
            }
            if (AllhistoryListbydate.Count > 0)
            {
                isavailable = true;
            }
            else
            {
                isavailable = false;
            }
            OnPropertyChanged("histListsource_byamount");
            return isavailable;
        }


        public async Task<string> collectApprovalDeatils()
        {
            try
            {
                aprovalList.Clear();
                var request = await service.ConfirmPendingRequest();
                try
                {
                    _upiresponse = JsonConvert.DeserializeObject<UpiPendingCollectRequestsResponse>(request);
                }
                catch (Exception ex)
                {
                    // A reply that fails to deserialize is recorded as code "101" on the previous
                    // response object, which then fails the "000" check below and leaves
                    // aprovalList empty.
                    _upiresponse.ResponseCode = "101";
                    _upiresponse.ResponseMessage = "Index was out of range. Must be non-negative and less than the size of the collection.";
                }
                // Exact match here, unlike the Contains test in transactionHistory. On success
                // aprovalList and AllpendingList refer to the same response list.
                if (_upiresponse.ResponseCode.Equals("000"))
                {
                    ObservableCollection<List<UpiPendingCollectRequestsResponseDetails>> Histlistsource = new ObservableCollection<List<UpiPendingCollectRequestsResponseDetails>>();
                    Histlistsource.Add(_upiresponse.Response);

                    AllpendingList = _upiresponse.Response;

                    aprovalList = _upiresponse.Response;


                }

                OnPropertyChanged("pendingaprovalSource");
                return "";
            }


            catch (Exception)
            {
                aprovalList = new List<UpiPendingCollectRequestsResponseDetails>();
                aprovalList.Clear();
                return "exception";
            }

        }


        /// <summary>
        /// Groups a history list into the three tabs; ALL uses the list passed in, while CREDIT and
        /// DEBIT are new lists filtered by exact FlowType text, so a value like "Credit" appears
        /// only under ALL.
        /// </summary>
        public class HistoryModel
        {
            public List<TransactionPage> Tabs { get; set; }
            public HistoryModel(List<UpiTransactionHistory> histList)
            {
                for (int i = 0; i < histList.Count; i++)
                {
                    // Marks customer-declined entries by overwriting ResponseCode with "Declined "
                    // (trailing space kept); a null Response makes Equals throw.
                    if (histList[i].Response.Equals("Transaction Declined By Customer"))
                    {
                        histList[i].ResponseCode = "Declined ";
                    }
                }
                Tabs = new List<TransactionPage>
                {
                    new TransactionPage{Title = "ALL",
                        Icon = "sb.png", HistoryData = histList},

                    new TransactionPage{Icon = "ca.png",
                        Title = "CREDIT",
                        HistoryData = histList.Where(x => x.FlowType == "CREDIT").ToList()},

                    new TransactionPage{Icon = "ccod.png",
                        Title = "DEBIT",
                        HistoryData = histList.Where(x => x.FlowType == "DEBIT").ToList()}
                };
            }
        }
    }
}
