/*
 * Loads the payee list and registered bank accounts for the mobile number in FinUPIData through
 * DataServices, parses each JSON reply with Json.NET and keeps the results in static lists shared
 * by every PayeeVM instance. The bindable properties hand out a new ObservableCollection copy of
 * those lists on each read, so views see changes only when they read again, which
 * updateBalanceData prompts by raising change notices. A per-account list, kept unique by masked
 * account number, carries balance text that updateBalanceData fills and GetListWithoutBalance
 * blanks.
 */
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.PublicService.Response;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace PrineRo.ViewModel
{
    public class PayeeVM : PropertyNotifier
    {
        /// <summary>
        /// Each instance builds its own service and RestClient, while the lists below are static
        /// and shared.
        /// </summary>
        DataServices service = new DataServices(new RestClient());
        public static List<UpiFavoriteBeneficiaryDetails> _AllPayees = new List<UpiFavoriteBeneficiaryDetails>();
        public static List<UpiRegisteredAccounts> _AllDetails = new List<UpiRegisteredAccounts>();
        /// <summary>
        /// _MaskedAccounts and _AllBalanceDetails grow together, with one entry each per distinct
        /// masked account number.
        /// </summary>
        public static List<UpiRegisteredAccounts> _AllBalanceDetails = new List<UpiRegisteredAccounts>();
        public static List<string> _MaskedAccounts = new List<string>();
        /// <summary>
        /// Set by collectApprovalCount to the pending request count as text, or to null after a
        /// non-"000" reply.
        /// </summary>
        public static string PendingApprovalCount = "Test";
        /// <summary>
        /// Grows by one "id," piece per account on each GetAllPendingDetails call, and nothing in
        /// this class resets it, so repeated calls on the same instance keep appending.
        /// </summary>
        public string VirtualAddress;
        public ObservableCollection<UpiFavoriteBeneficiaryDetails> AllPayees
        {
            // A new copy on every read, so changing the returned collection leaves _AllPayees as
            // it was.
            get { return new ObservableCollection<UpiFavoriteBeneficiaryDetails>(_AllPayees); }
        }

        public ObservableCollection<UpiRegisteredAccounts> AllDetails
        {
            get { return new ObservableCollection<UpiRegisteredAccounts>(_AllDetails); }
        }

        public ObservableCollection<UpiRegisteredAccounts> MaskedBalanceDetails
        {
            get { return new ObservableCollection<UpiRegisteredAccounts>(_AllBalanceDetails); }
        }

        public ObservableCollection<string> MaskedAccounts
        {
            get { return new ObservableCollection<string>(_MaskedAccounts); }
        }

        /// <summary>
        /// Returns true only when the reply code is "000"; any other code, or any exception during
        /// the call or parse, gives false.
        /// </summary>
        public async Task<bool> GetAllPayees()
        {
            try
            {
                UpiFavoriteBeneficiaryDetails _upiFav = new UpiFavoriteBeneficiaryDetails();
                _upiFav.MobileNumber = FinUPIData.mobileNo;
                var content = await service.FavBenefeciaryAdd(_upiFav);
                UpiFavoriteBeneficiary _upiresponse = JsonConvert.DeserializeObject<UpiFavoriteBeneficiary>(content);
                if (_upiresponse.ResponseCode.Equals("000"))
                {
                    _AllPayees.Clear();
                    AllPayees.Clear();
                    // Swaps in the reply's own list rather than filling the cleared one.
                    _AllPayees = _upiresponse.Response;
                    return true;
                }


            }
            catch (Exception ex)
            {
                return false;
            }
            return false;
        }
        public async Task<bool> GetAllDetails()
        {
            try
            {
                var content = await service.GetRegisteredAccount();
                UpiGetRegisteredAccountsResponse _upiresponse = JsonConvert.DeserializeObject<UpiGetRegisteredAccountsResponse>(content);


                // Cleared before the code check, so a non-"000" reply leaves _AllDetails empty.
                _AllDetails.Clear();
                if (_upiresponse.ResponseCode.Equals("000"))
                {
                    _AllDetails = _upiresponse.Response;

                    // _MaskedAccounts is not cleared here, so accounts listed by an earlier fetch
                    // are skipped and their old entries stay; after a fetch of A and B, a fetch of
                    // B and C adds only C.
                    for (int i = 0; i < _upiresponse.Response.Count; i++)
                    {
                        if (!_MaskedAccounts.Contains(_upiresponse.Response[i].MaskedAccountNumber))
                        {
                            _MaskedAccounts.Add(_upiresponse.Response[i].MaskedAccountNumber);
                            _AllBalanceDetails.Add(_upiresponse.Response[i]);
                        }
                    }

                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Works like GetAllDetails and also builds a comma-ended list of each account's VirtualId
        /// into VirtualAddress, copying it to FinUPIData.AllVirtualId.
        /// </summary>
        public async Task<bool> GetAllPendingDetails()
        {
            try
            {
                var content = await service.GetRegisteredAccount();
                UpiGetRegisteredAccountsResponse _upiresponse = JsonConvert.DeserializeObject<UpiGetRegisteredAccountsResponse>(content);
                _AllDetails.Clear();
                if (_upiresponse.ResponseCode.Equals("000"))
                {
                    _AllDetails = _upiresponse.Response;
                    for (int i = 0; i < _upiresponse.Response.Count; i++)
                    {
                        if (!_MaskedAccounts.Contains(_upiresponse.Response[i].MaskedAccountNumber))
                        {
                            _MaskedAccounts.Add(_upiresponse.Response[i].MaskedAccountNumber);
                            _AllBalanceDetails.Add(_upiresponse.Response[i]);

                        }
                        // A null VirtualAddress concatenates as empty, so accounts with ids "a"
                        // and "b" give "a,b," on a first call; accounts skipped above as
                        // duplicates still add their id.
                        VirtualAddress = VirtualAddress + _upiresponse.Response[i].VirtualId + ",";
                        FinUPIData.AllVirtualId = VirtualAddress;
                    }
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public async Task<bool> GetMyAccounts()
        {
            try
            {
                var content = await service.GetRegisteredAccount();
                UpiGetRegisteredAccountsResponse _upiresponse = JsonConvert.DeserializeObject<UpiGetRegisteredAccountsResponse>(content);
                // Both lists are emptied first, so the per-account list is rebuilt from this reply
                // alone and drops balance text set earlier; _AllDetails is left untouched.
                _MaskedAccounts.Clear();
                _AllBalanceDetails.Clear();
                if (_upiresponse.ResponseCode.Equals("000"))
                {
                    for (int i = 0; i < _upiresponse.Response.Count; i++)
                    {
                        if (!_MaskedAccounts.Contains(_upiresponse.Response[i].MaskedAccountNumber))
                        {
                            _MaskedAccounts.Add(_upiresponse.Response[i].MaskedAccountNumber);
                            _AllBalanceDetails.Add(_upiresponse.Response[i]);
                        }

                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }

            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Always returns an empty string; with no try block, a failed call or parse reaches the
        /// caller.
        /// </summary>
        public async Task<string> collectApprovalCount()
        {
            var content = await service.ConfirmPendingRequest();
            UpiPendingCollectRequestsResponse _upiresponse = JsonConvert.DeserializeObject<UpiPendingCollectRequestsResponse>(content);
            if (_upiresponse.ResponseCode.Equals("000"))
            {
                PendingApprovalCount = _upiresponse.Response.Count().ToString();

            }
            else
            {
                PendingApprovalCount = null;
            }
            return "";
        }

        /// <summary>
        /// Blanks both balance texts on each entry that has an available balance; the work is
        /// synchronous despite the async signature.
        /// </summary>
        public async Task GetListWithoutBalance()
        {
            foreach (var item in MaskedBalanceDetails)
            {
                if (!string.IsNullOrEmpty(item.AccountBalance))
                {
                    item.AccountBalance = "";
                    item.LedgerAccountBalance = "";
                }
            }
        }

        /// <summary>
        /// Sets balance text on every per-account entry whose full account number matches; with no
        /// match nothing changes, but the notices are still raised.
        /// </summary>
        public async Task<string> updateBalanceData(string AccountNum, string Balance, string LedgerBalance)
        {
            foreach (var _accounts in _AllBalanceDetails.Where(x => x.AccountNumber == AccountNum))
            {
                // Keeps the text after the first '.'; when there is none, IndexOf gives -1 and the
                // whole string is kept, so "500" stays "500". A null Balance throws.
                _accounts.AccountBalance = "Available Balance ₹ " + Balance.Substring(Balance.IndexOf('.') + 1);

            }

            foreach (var _accounts in _AllBalanceDetails.Where(x => x.AccountNumber == AccountNum))
            {
                _accounts.LedgerAccountBalance = "Total Balance ₹ " + LedgerBalance.Substring(LedgerBalance.IndexOf('.') + 1);

            }

            OnPropertyChanged("_AllBalanceDetails");
            // Prompts bound views to read MaskedBalanceDetails again and so get a new copy
            // carrying the updated text.
            OnPropertyChanged("MaskedBalanceDetails");

            return "";
        }

        /// <summary>
        /// Looks up by masked account number in _AllDetails, giving null when none matches or
        /// before any fetch.
        /// </summary>
        public UpiRegisteredAccounts GetAccountCredAllowed(string accountno)
        {
            return _AllDetails.FirstOrDefault(x => x.MaskedAccountNumber == accountno);
        }

        /// <summary>
        /// Same lookup, but by full account number.
        /// </summary>
        public UpiRegisteredAccounts GetAccountDetailsAllowed(string accountno)
        {
            return _AllDetails.FirstOrDefault(x => x.AccountNumber == accountno);
        }
    }
}
