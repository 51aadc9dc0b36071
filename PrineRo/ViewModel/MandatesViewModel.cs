/*
 * Loads a user's UPI mandate history from the data service and sorts it into lists that views bind
 * to. Each load method clears its lists, awaits a service call, deserializes the JSON reply and,
 * when the response code signals success, copies the records into the matching list, adding
 * display text, colour and counterpart fields. The active and completed loads also reset the tab
 * set and the shared all-records list. Each load then raises property-changed events so that bound
 * views read fresh copies. A separate call fills the list of mandate requests awaiting approval.
 */
using PrineRo.DataService;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.RequestModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace PrineRo.ViewModel
{
    /// <summary>
    /// View model for the mandate screens; it inherits PropertyNotifier, whose OnPropertyChanged is
    /// used to tell bound views that a list has been rebuilt.
    /// </summary>
    class MandateListViewModel : PropertyNotifier
    {
        /// <summary>
        /// These four lists are static, so every instance of the view model reads and rebuilds the
        /// same data; a load on one instance changes what another instance's getters return.
        /// </summary>
        public static List<UpiMandateList> _AllMandateList = new List<UpiMandateList>();
        public static List<UpiMandateList> _ActiveMandateList = new List<UpiMandateList>();
        public static List<UpiMandateList> _CompletedMandateList = new List<UpiMandateList>();
        public static List<UpiMandateList> _PendingMandateList = new List<UpiMandateList>();
        /// <summary>
        /// Mandate requests awaiting approval, replaced by collectMandateDetails only when the
        /// service reports success.
        /// </summary>
        private List<UpiPendingCollectRequestsResponseDetails> aprovalList = new List<UpiPendingCollectRequestsResponseDetails>();
        private List<MandatePage> _pages = new List<MandatePage>();
        /// <summary>
        /// Replaced by MandateListModel's tab set after each successful active or completed load.
        /// </summary>
        public List<MandatePage> Tabs = new List<MandatePage>();

        DataServices service = new DataServices(new RestClient());


        /// <summary>
        /// Holds the last deserialized history reply; the active, completed and pending loads each
        /// overwrite it.
        /// </summary>
        UpiMandateHistoryResponse _upiresponse = null;
        UpiPendingCollectRequestsResponse _mandateResponse = null;
        /// <summary>
        /// Status label for the record being copied in the completed loop, set from its status
        /// before the record is built.
        /// </summary>
        string transactionStatus;

        public MandateListViewModel()
        {
            
        }
        /// <summary>
        /// Each getter wraps its backing list in a new ObservableCollection on every read, so a
        /// bound view sees changes only after OnPropertyChanged is raised with that property's
        /// name.
        /// </summary>
        public ObservableCollection<MandatePage> HistoryPages
        {
            get { return new ObservableCollection<MandatePage>(Tabs); }
        }
        public ObservableCollection<UpiMandateList> AllMandateList
        {
            get { return new ObservableCollection<UpiMandateList>(_AllMandateList); }
        }

        public ObservableCollection<UpiMandateList> ActiveMandateList
        {
            get { return new ObservableCollection<UpiMandateList>(_ActiveMandateList); }
        }

        public ObservableCollection<UpiMandateList> CompletedMandateList
        {
            get { return new ObservableCollection<UpiMandateList>(_CompletedMandateList); }
        }

        public ObservableCollection<UpiMandateList> PendingMandateList
        {
            get { return new ObservableCollection<UpiMandateList>(_PendingMandateList); }
        }
        public ObservableCollection<UpiPendingCollectRequestsResponseDetails> pendingaprovalSource
        {
            get { return new ObservableCollection<UpiPendingCollectRequestsResponseDetails>(aprovalList); }
        }

        /// <summary>
        /// Fetches active mandates and returns an empty string when done; there is no try block, so
        /// a failing service call or bad JSON surfaces as an exception to the caller.
        /// </summary>
        public async Task<string> mandateActiveHistory()
        {
            AllMandateList.Clear();
            ActiveMandateList.Clear();
            _AllMandateList.Clear();
            _ActiveMandateList.Clear();
            var content = await service.mandateHistoryActive();
            _upiresponse = JsonConvert.DeserializeObject<UpiMandateHistoryResponse>(content);
            // Success is tested with Contains, so any response code that holds "000" is treated as
            // success.
            if (_upiresponse.ResponseCode.Contains("000"))
            {
                var IIVH = new MandateListModel(_upiresponse.Response);
                Tabs = IIVH.Tabs;
                // The all-records list becomes the service's own list, holding every status, while
                // only statuses "1" and "2" are copied into the active list below.
                _AllMandateList = _upiresponse.Response;
                for (int d = 0; d < _upiresponse.Response.Count; d++)
                {
                    // Example: of three records with statuses "1", "2" and "4", the first two are
                    // copied with the fixed labels "ACTIVE", "Green" and "Sent To", and the third
                    // is skipped.
                    if (_upiresponse.Response[d].Status.Equals("1") || _upiresponse.Response[d].Status.Equals("2"))
                    {
                        _ActiveMandateList.Add(new UpiMandateList
                        {
                            Amount = _upiresponse.Response[d].Amount,
                            CreatedOn = _upiresponse.Response[d].CreatedOn,
                            EndDate = _upiresponse.Response[d].EndDate,
                            FinTextColor = "Green",
                            FinTransactionStatus = "ACTIVE",
                            FinSentReceiveText = "Sent To",
                            Frequency = _upiresponse.Response[d].Frequency,
                            PayeeAccountNumber = _upiresponse.Response[d].PayeeAccountNumber,
                            PayeeAddress = _upiresponse.Response[d].PayeeAddress,
                            PayeeName = _upiresponse.Response[d].PayeeName,
                            PayerAccountNumber = _upiresponse.Response[d].PayerAccountNumber,
                            PayerAddress = _upiresponse.Response[d].PayerAddress,
                            PayerName = _upiresponse.Response[d].PayerName,
                            Remarks = _upiresponse.Response[d].Remarks,
                            StartDate = _upiresponse.Response[d].StartDate,
                            Status = _upiresponse.Response[d].Status,
                            CustomerRefNumber = _upiresponse.Response[d].CustomerRefNumber,
                            TransactionId = _upiresponse.Response[d].TransactionId,
                            UMN = _upiresponse.Response[d].UMN,
                            Creds = _upiresponse.Response[d].Creds,
                            PayeePayerName = _upiresponse.Response[d].PayeeName,
                            PayeePayerAddress = _upiresponse.Response[d].PayeeAddress,
                            PayeeType = _upiresponse.Response[d].PayeeType,
                            ShareToPayee = _upiresponse.Response[d].ShareToPayee,
                            MerchantRefId = _upiresponse.Response[d].MerchantRefId
                        });
                    }
                }
            }
            // Both the backing field names and the public property names are raised, so views
            // bound to either name refresh.
            OnPropertyChanged("HistoryPages");
            OnPropertyChanged("_AllMandateList");
            OnPropertyChanged("AllMandateList");
            OnPropertyChanged("_ActiveMandateList");
            OnPropertyChanged("ActiveMandateList");
            return "";
        }

        /// <summary>
        /// Searches a fresh copy of the active list by UMN; a null or empty UMN, or no match, gives
        /// null.
        /// </summary>
        public UpiMandateList GetDetailsBasedOnUMN(string umn)
        {
            UpiMandateList Item = null;

            if (!string.IsNullOrEmpty(umn))
            {
                Item = ActiveMandateList.FirstOrDefault(x => x.UMN == umn);

            }
            return Item;
        }


        /// <summary>
        /// Fetches finished mandates in the same way as the active load, but keeps only statuses
        /// "3", "4" and "5" and works out the direction of each record.
        /// </summary>
        public async Task<string> mandateCompletedHistory()
        {
            AllMandateList.Clear();
            CompletedMandateList.Clear();
            _AllMandateList.Clear();
            _CompletedMandateList.Clear();
            var content = await service.mandateHistoryCompleted();
            _upiresponse = JsonConvert.DeserializeObject<UpiMandateHistoryResponse>(content);
            if (_upiresponse.ResponseCode.Contains("000"))
            {
                var IIVH = new MandateListModel(_upiresponse.Response);
                Tabs = IIVH.Tabs;
                _AllMandateList = _upiresponse.Response;
                for (int d = 0; d < _upiresponse.Response.Count; d++)
                {

                    // Status "3" maps to "REVOKE", "4" to "EXECUTED" and "5" to "EXPIRED"; any
                    // other status is left out of the completed list.
                    if (_upiresponse.Response[d].Status.Equals("3") || _upiresponse.Response[d].Status.Equals("4") || _upiresponse.Response[d].Status.Equals("5"))
                    {
                        if (_upiresponse.Response[d].Status.Equals("3"))
                        {
                            transactionStatus = "REVOKE";
                        }
                        else if (_upiresponse.Response[d].Status.Equals("4"))
                        {
                            transactionStatus = "EXECUTED";
                        }
                        else
                        {
                            transactionStatus = "EXPIRED";
                        }

                        // Only "4" is shown in green and the other two in red. The text reads
                        // "Sent To" when the payer address equals FinUPIData.VirtualId and
                        // "Received From" otherwise. The counterpart fields show the payer when
                        // the payee address equals VirtualId: if VirtualId matches the payee,
                        // PayeePayerName is the payer's name; if it matches neither side, the
                        // payee's name is used.
                        _CompletedMandateList.Add(new UpiMandateList
                        {
                            Amount = _upiresponse.Response[d].Amount,
                            CreatedOn = _upiresponse.Response[d].CreatedOn,
                            EndDate = _upiresponse.Response[d].EndDate,
                            FinTextColor = _upiresponse.Response[d].Status.Equals("4") ? "Green" : "Red",
                            FinTransactionStatus = transactionStatus,
                            FinSentReceiveText = _upiresponse.Response[d].PayerAddress.Equals(PrineRo.ObvaTro.FinUPIData.VirtualId) ? "Sent To" : "Received From",
                            Frequency = _upiresponse.Response[d].Frequency,
                            PayeeAccountNumber = _upiresponse.Response[d].PayeeAccountNumber,
                            PayeeAddress = _upiresponse.Response[d].PayeeAddress,
                            PayeeName = _upiresponse.Response[d].PayeeName,
                            PayerAccountNumber = _upiresponse.Response[d].PayerAccountNumber,
                            PayerAddress = _upiresponse.Response[d].PayerAddress,
                            PayerName = _upiresponse.Response[d].PayerName,
                            Remarks = _upiresponse.Response[d].Remarks,
                            StartDate = _upiresponse.Response[d].StartDate,
                            Status = _upiresponse.Response[d].Status,
                            CustomerRefNumber = _upiresponse.Response[d].CustomerRefNumber,
                            TransactionId = _upiresponse.Response[d].TransactionId,
                            UMN = _upiresponse.Response[d].UMN,
                            PayeePayerName = _upiresponse.Response[d].PayeeAddress.Equals(PrineRo.ObvaTro.FinUPIData.VirtualId) ? _upiresponse.Response[d].PayerName : _upiresponse.Response[d].PayeeName,
                            PayeePayerAddress = _upiresponse.Response[d].PayeeAddress.Equals(PrineRo.ObvaTro.FinUPIData.VirtualId) ? _upiresponse.Response[d].PayerAddress : _upiresponse.Response[d].PayeeAddress,
                            PayeeType = _upiresponse.Response[d].PayeeType,
                            MerchantRefId = _upiresponse.Response[d].MerchantRefId
                        });
                    }
                }
            }
            OnPropertyChanged("HistoryPages");
            OnPropertyChanged("_AllMandateList");
            OnPropertyChanged("AllMandateList");
            OnPropertyChanged("_CompletedMandateList");
            OnPropertyChanged("CompletedMandateList");
            return "";
        }
        /// <summary>
        /// Fetches pending mandates and copies every returned record, with no status filter; unlike
        /// the other two loads, it leaves Tabs and the all-records list untouched.
        /// </summary>
        public async Task<string> mandatePendingHistory()
        {
            PendingMandateList.Clear();
            _PendingMandateList.Clear();
            var content = await service.mandatePendingHistory();
            _upiresponse = JsonConvert.DeserializeObject<UpiMandateHistoryResponse>(content);
            if (_upiresponse.ResponseCode.Contains("000"))
            {
                for (int d = 0; d < _upiresponse.Response.Count; d++)
                {
                    // Pending records are always labelled "Active" in green, and their counterpart
                    // fields always take the payer side, matching the fixed "Received From" text.
                    _PendingMandateList.Add(new UpiMandateList
                    {
                        Amount = _upiresponse.Response[d].Amount,
                        CreatedOn = _upiresponse.Response[d].CreatedOn,
                        EndDate = _upiresponse.Response[d].EndDate,
                        FinTextColor = "Green",
                        FinTransactionStatus = "Active",
                        FinSentReceiveText = "Received From",
                        Frequency = _upiresponse.Response[d].Frequency,
                        PayeeAccountNumber = _upiresponse.Response[d].PayeeAccountNumber,
                        PayeeAddress = _upiresponse.Response[d].PayeeAddress,
                        PayeeName = _upiresponse.Response[d].PayeeName,
                        PayerAccountNumber = _upiresponse.Response[d].PayerAccountNumber,
                        PayerAddress = _upiresponse.Response[d].PayerAddress,
                        PayerName = _upiresponse.Response[d].PayerName,
                        Remarks = _upiresponse.Response[d].Remarks,
                        StartDate = _upiresponse.Response[d].StartDate,
                        Status = _upiresponse.Response[d].Status,
                        CustomerRefNumber = _upiresponse.Response[d].CustomerRefNumber,
                        TransactionId = _upiresponse.Response[d].TransactionId,
                        UMN = _upiresponse.Response[d].UMN,
                        PayeePayerName = _upiresponse.Response[d].PayerName,
                        PayeePayerAddress = _upiresponse.Response[d].PayerAddress,
                        MerchantRefId = _upiresponse.Response[d].MerchantRefId
                    });
                }
            }
            OnPropertyChanged("_PendingMandateList");
            OnPropertyChanged("PendingMandateList");
            return "";
        }


        /// <summary>
        /// Loads mandate requests awaiting approval and returns "" when the call completes, or
        /// "exception" if anything throws.
        /// </summary>
        public async Task<string> collectMandateDetails()
        {
            try
            {
                aprovalList.Clear();
                string _collectResponse = await service.ConfirmMandateRequest();
                try
                {
                    _mandateResponse = JsonConvert.DeserializeObject<UpiPendingCollectRequestsResponse>(_collectResponse);
                }
                catch (Exception e)
                {
                    // When the reply cannot be parsed, the response is given code "101" so that it
                    // takes the non-success path below.
                    _mandateResponse.ResponseCode = "101";
                    _mandateResponse.ResponseMessage = "Index was out of range. Must be non-negative and less than the size of the collection.";
                }
                // Only "000" replaces the approval list; with "100" or any other code the list
                // stays as cleared above.
                if (_mandateResponse.ResponseCode.Equals("000"))
                {
                    ObservableCollection<List<UpiPendingCollectRequestsResponseDetails>> Demo = new ObservableCollection<List<UpiPendingCollectRequestsResponseDetails>>();
                    Demo.Add(_mandateResponse.Response);
                    aprovalList = _mandateResponse.Response;
                }
                else if (_mandateResponse.ResponseCode.Equals("100"))
                {
                }
                // Raised for both success and non-success codes, so the view rebinds to whatever
                // the list now holds.
                OnPropertyChanged("pendingaprovalSource");
                return "";
            }
            catch (Exception ex)
            {
                // On an exception the list is left empty, "exception" is returned and no change
                // notification is raised.
                aprovalList = new List<UpiPendingCollectRequestsResponseDetails>();
                aprovalList.Clear();
                return "exception";
            }
        }

        /// <summary>
        /// Builds the fixed tab set shown above the mandate lists.
        /// </summary>
        public class MandateListModel
        {
            public List<MandatePage> Tabs { get; set; }

            public MandateListModel(List<UpiMandateList> histList)
            {
                // Always the same three tabs in the order ACTIVE, PENDING, COMPLETED, each with an
                // icon file name; the history list passed in does not change them.
                Tabs = new List<MandatePage> { new MandatePage{ Title = "ACTIVE" , Icon= "sb.png" },new MandatePage {Icon = "ca.png",Title = "PENDING" }, new MandatePage { Icon = "ccod.png", Title = "COMPLETED" }};
                    
                    }
           
        }
        
    }

    /// <summary>
    /// Holds a tab's title, icon and records; it declares PropertyChanged, but its auto-properties
    /// do not raise it.
    /// </summary>
    public class MandatePage : INotifyPropertyChanged
    {
        public string Title { get; set; }
        public string Icon { get; set; }
        public List<UpiMandateList> HistoryData { get; set; }

        public MandatePage()
        {
            // Starts empty so that callers can add records without a null check; nothing here
            // fills it.
            HistoryData = new List<UpiMandateList>();
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
