/*
 * Drives two UPI PIN flows with one pattern: look up the selected account, ask the server for an
 * OTP, open the native UPI library for credentials, then post a "ReqRegMob" request to
 * RequestUpiRegisterMobileBanking. PostData starts from an account found through DBAccountDetails,
 * and RegisterAccount from one found through AddBankViewModel. Both read debitCardNo, Date and
 * selectedItem from the bound properties and leave the outcome in the public _upiresponse, which
 * the caller reads after awaiting. Several static FinUPIData fields are written along the way, so
 * the current account and transaction id are visible outside the method.
 */
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Interface;
using PrineRo.Model;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.RequestModel;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Xamarin.Forms;
using System.Collections.Generic;

namespace PrineRo.ViewModel
{
    /// <summary>
    /// Holds the card entry fields bound to the page; each setter raises PropertyChanged with the
    /// property's own name so the view refreshes.
    /// </summary>
    public class GenerateMpinViewModel : PropertyNotifier
    {
        DataServices service;
        DBAccountDetails _dbViewModel;
        AddBankViewModel addBankViewModel;
        /// <summary>
        /// Result of the last server call; it starts as an empty response and is replaced at each
        /// step, so after a rejected OTP it still holds that OTP reply.
        /// </summary>
        public UpiMainResponse _upiresponse;

        private string _debitCardNo;
        public string debitCardNo
        {
            set
            {
                _debitCardNo = value;
                OnPropertyChanged("debitCardNo");
            }
            get
            {
                return _debitCardNo;
            }
        }
        private string _date;
        public string Date
        {
            set
            {
                _date = value;
                OnPropertyChanged("Date");
            }
            get
            {
                return _date;
            }
        }
        private string _cvv;
        public string Cvv
        {
            set
            {
                _cvv = value;
                OnPropertyChanged("Cvv");
            }
            get
            {
                return _cvv;
            }
        }
        private string _selectedItem;
        public string selectedItem
        {
            set
            {
                _selectedItem = value;
                OnPropertyChanged("selectedItem");
            }
            get
            {
                return _selectedItem;
            }
        }
        /// <summary>
        /// cred supplies the single credential type placed in the salt's credType by both flows.
        /// </summary>
        public string[] data = new string[] { "1", "2", "3" };
        public string[] cred = new string[] { "setMpin" };

        /// <summary>
        /// All collaborators are created here, so each view model instance owns its own service
        /// client and lookup helpers.
        /// </summary>
        public GenerateMpinViewModel()
        {
            _dbViewModel = new DBAccountDetails();
            service = new DataServices(new RestClient());
            _upiresponse = new UpiMainResponse();
            addBankViewModel = new AddBankViewModel();
        }


        /// <summary>
        /// The OTP request must return "000" before the library is opened. The library must then
        /// return at least two credential entries; otherwise the user sees a retry toast and
        /// _upiresponse keeps the OTP reply.
        /// </summary>
        public async Task PostData()
        {
            try
            {
                UserDialogs.Instance.ShowLoading("Request in progress....");
                // selectedItem is also compared with MaskedAccountNumber further down, so the same
                // value must identify the account in both lookups.
                UpiRegisteredAccounts _accdetails = _dbViewModel.getAccountCredAllowed(selectedItem);
                FinUPIData.Gentaccdata = _accdetails;

                string _gethmacrequest = await service.GetUpiOTP(_accdetails);
                _upiresponse = JsonConvert.DeserializeObject<UpiMainResponse>(_gethmacrequest);

                if (_upiresponse.ResponseCode.Equals("000"))
                {
                    FinUPIData.LibcredAlowed = _accdetails.CredsAllowed;
                    // A new transaction id is generated for every attempt and copied into txn, so
                    // the salt and the request below carry the same id.
                    FinUPIData.transactionId = MainUtility.GenerateUUID();
                    string[] txn = { FinUPIData.transactionId };
                    FinUPIData.LibCallType = FinUPIData.GENUPI;

                    // The pay info and salt describe a zero-amount operation: amount "0.00",
                    // txnAmount "0", payeeAddr "NA". The salt's payerAddr is this account's
                    // VirtualId, unlike RegisterAccount, which uses FinUPIData.VirtualId.
                    PyaInfoData payinfo = new PyaInfoData();
                    payinfo.accNum = selectedItem;
                    payinfo.amount = "0.00";
                    payinfo.BankName = _accdetails.BankName;

                    Salt salt = new Salt();
                    salt.appId = FinUPIData.applicationid;
                    salt.payeeAddr = "NA";
                    salt.payerAddr = _accdetails.VirtualId;
                    salt.deviceId = FinUPIData.deviceId;
                    salt.mobileNumber = FinUPIData.mobileNo;
                    salt.txnAmount = "0";
                    salt.txnId = txn;
                    salt.credType = cred;

                    List<UpiCredDetails> objLibResponse = new List<UpiCredDetails>();

                    UserDialogs.Instance.ShowLoading("Request in progress....");

                    UpiMainRequest _ObjectRequest = new UpiMainRequest();
                    UpiPayerAccountDetails _upipayeraccount = new UpiPayerAccountDetails();
                    UpiPayerDetails _upipayer = new UpiPayerDetails();
                    UpiDeviceDetails _upidevicedetail = new UpiDeviceDetails();

                    _upidevicedetail.APP = FinUPIData.applicationid;
                    _upidevicedetail.CAPABILITY = FinUPIData.CAPABILITY;
                    _upidevicedetail.MOBILE = FinUPIData.mobileNo;
                    _upidevicedetail.IP = FinUPIData.ip;
                    _upidevicedetail.LOCATION = FinUPIData.location;
                    _upidevicedetail.OS = FinUPIData.appOs;
                    _upidevicedetail.TYPE = FinUPIData.deviceType;
                    _upidevicedetail.GEOCODE = FinUPIData.geoCode;
                    _upidevicedetail.ID = FinUPIData.deviceId;

                    _upipayeraccount.MobileNumber = FinUPIData.mobileNo;
                    _upipayeraccount.AccountNumber = _accdetails.AccountNumber;
                    _upipayeraccount.AccountType = FinUPIData.ACCOUNT_TYPE;
                    // The payer account is identified by number and IFSC with an empty CardNumber;
                    // the card number and expiry travel on the request object itself.
                    _upipayeraccount.AddressType = UpiAddressType.ACCOUNT;
                    _upipayeraccount.CardNumber = "";
                    _upipayeraccount.Ifsc = _accdetails.Ifsc;

                    _upipayer.Address = FinUPIData.VirtualId;
                    _upipayer.SequenceNumber = FinUPIData.payerSeqNum;
                    _upipayer.Type = FinUPIData.PERSON;
                    _upipayer.Code = FinUPIData.payerCode;
                    _upipayer.Name = _accdetails.CustomerName;

                    _ObjectRequest.TransactionId = FinUPIData.transactionId;
                    _ObjectRequest.TransactionType = "ReqRegMob";
                    // Expiry is turned from "MM/YY" into "MMYY" by joining the first two
                    // '/'-separated parts, e.g. "08/27" gives "0827". A Date without '/' throws
                    // IndexOutOfRangeException, which lands in the catch and yields code "100".
                    _ObjectRequest.CardExpiryDate = Date.Split('/')[0] + Date.Split('/')[1];
                    _ObjectRequest.CardNumber = debitCardNo;         
                    string AccNum_Selected = payinfo.accNum;
                    // MobRegFormat comes from the static account list, matched on
                    // MaskedAccountNumber equal to the selected value; the first match wins.
                    var _accdet = DBAccountDetails.bddatamain_withalt.Where(x => x.MaskedAccountNumber == AccNum_Selected).Select(x => x.MobRegFormat).FirstOrDefault();
                    _ObjectRequest.MobRegFormat = _accdet.ToString();

                    // Opens the native UPI library with the salt and pay info; the credentials it
                    // returns are attached to the request only if enough entries come back.
                    objLibResponse = await DependencyService.Get<IClService>().openUPILibray(salt, payinfo, FinUPIData.deviceId, FinUPIData.mobileNo);
                    // Fewer than two entries, including an empty list, counts as a failed capture
                    // and ends with the TRYAGAIN toast.
                    if (objLibResponse.Count > 1)
                    {
                        var add = new List<UpiCredDetails>();
                        add.Add(objLibResponse[0]);
                        var by = new List<UpiCredDetails>();
                        by.Add(objLibResponse[1]);
                        // CredDetails gets the whole returned list and NewCredDetails only its
                        // second entry, so the order the library returns matters; entries past the
                        // second go only into CredDetails.
                        _ObjectRequest.CredDetails = objLibResponse;
                        _ObjectRequest.NewCredDetails = by;
                        _ObjectRequest.PayerDetails = _upipayer;
                        _ObjectRequest.PayerDeviceDetails = _upidevicedetail;
                        _ObjectRequest.PayerAccountDetails = _upipayeraccount;
                        await Task.Delay(100);
                        UserDialogs.Instance.ShowLoading("Request in progress....");
                        string _resultgenmpinpos = await service.RequestUpiRegisterMobileBanking(_ObjectRequest);
                        UserDialogs.Instance.HideLoading();
                        // The registration reply replaces the OTP reply in _upiresponse, so on
                        // this path the caller sees the final result.
                        _upiresponse = JsonConvert.DeserializeObject<UpiMainResponse>(_resultgenmpinpos.ToString());
                        UserDialogs.Instance.HideLoading();
                    }
                    else
                    {
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.Toast(FINUPIMSG.TRYAGAIN);
                    }
                }
                else
                {
                    // A non-"000" OTP reply only hides the spinner; the reply stays in
                    // _upiresponse for the caller to show.
                    UserDialogs.Instance.HideLoading();
                }
            }
            catch (Exception e)
            {
                // Any exception in the flow, from the account lookup to JSON parsing, is reported
                // as code "100" with COMMON_ERROR in both Response and ResponseMessage.
                _upiresponse = new UpiMainResponse { ResponseCode = "100", ResponseMessage = FINUPIMSG.COMMON_ERROR, Response = FINUPIMSG.COMMON_ERROR };
                UserDialogs.Instance.HideLoading();
            }
        }

        /// <summary>
        /// Same sequence as PostData, with differences: the account comes from AddBankViewModel,
        /// the OTP call is GetOTP rather than GetUpiOTP, the call type is MOBREG, and MobRegFormat
        /// is read from FinUPIData.RegFormat instead of the local account table.
        /// </summary>
        public async Task RegisterAccount()
        {
            try
            {
                UpiListAccountsDetails _accdetails = addBankViewModel.getAccountCredAllowed(selectedItem);
                FinUPIData.Regaccdata = _accdetails;
                string _gethmacrequest = await service.GetOTP(_accdetails);
                // A reply that cannot be parsed becomes code "100" on the existing _upiresponse
                // instead of being thrown, so the "000" check below fails; Response keeps whatever
                // the previous call left.
                try
                {
                    _upiresponse = JsonConvert.DeserializeObject<UpiMainResponse>(_gethmacrequest.ToString());
                }
                catch (Exception ex)
                {
                    _upiresponse.ResponseCode = "100";
                    _upiresponse.ResponseMessage = FINUPIMSG.COMMON_ERROR;
                }
                if (_upiresponse.ResponseCode.Equals("000"))
                {
                    FinUPIData.LibcredAlowed = _accdetails.CredsAllowed;
                    FinUPIData.transactionId = MainUtility.GenerateUUID();
                    string[] txn = { FinUPIData.transactionId };
                    FinUPIData.LibCallType = FinUPIData.MOBREG;

                    PyaInfoData payinfo = new PyaInfoData();
                    payinfo.accNum = selectedItem;
                    payinfo.amount = "0.00";
                    payinfo.BankName = _accdetails.BankName;

                    Salt salt = new Salt();
                    salt.appId = FinUPIData.applicationid;
                    salt.payeeAddr = "NA";
                    // Unlike PostData, the payer address here is FinUPIData.VirtualId, not a field
                    // of the selected account.
                    salt.payerAddr = FinUPIData.VirtualId;
                    salt.deviceId = FinUPIData.deviceId;
                    salt.mobileNumber = FinUPIData.mobileNo;
                    salt.txnAmount = "0";
                    salt.txnId = txn;
                    salt.credType = cred;

                    List<UpiCredDetails> objLibResponse = new List<UpiCredDetails>();
                    
                    UpiMainRequest _ObjectRequest = new UpiMainRequest();
                    UpiPayerAccountDetails _upipayeraccount = new UpiPayerAccountDetails();
                    UpiPayerDetails _upipayer = new UpiPayerDetails();
                    UpiDeviceDetails _upidevicedetail = new UpiDeviceDetails();

                    string AccNum_Selected = payinfo.accNum;
                    var format = FinUPIData.RegFormat;
                    // MobRegFormat is taken from FinUPIData.RegFormat; it is assigned once here
                    // and again from the same field before sending.
                    _ObjectRequest.MobRegFormat = format.ToString();

                    objLibResponse = await DependencyService.Get<IClService>().openUPILibray(salt, payinfo, FinUPIData.deviceId, FinUPIData.mobileNo);
                    // As in PostData, at least two credential entries are required, and the
                    // device, payer and account details are filled in only once that holds.
                    if (objLibResponse.Count > 1)
                    {
                        UserDialogs.Instance.ShowLoading("Request in progress....");

                        _upidevicedetail.APP = FinUPIData.applicationid;
                        _upidevicedetail.CAPABILITY = FinUPIData.CAPABILITY;
                        _upidevicedetail.MOBILE = FinUPIData.mobileNo;
                        _upidevicedetail.IP = FinUPIData.ip;
                        _upidevicedetail.LOCATION = FinUPIData.location;
                        _upidevicedetail.OS = FinUPIData.appOs;
                        _upidevicedetail.TYPE = FinUPIData.deviceType;
                        _upidevicedetail.GEOCODE = FinUPIData.geoCode;
                        _upidevicedetail.ID = FinUPIData.deviceId;

                        _upipayeraccount.MobileNumber = FinUPIData.mobileNo;
                        _upipayeraccount.AccountNumber = _accdetails.AccountNumber;
                        _upipayeraccount.AccountType = FinUPIData.ACCOUNT_TYPE;
                        _upipayeraccount.AddressType = UpiAddressType.ACCOUNT;
                        _upipayeraccount.CardNumber = "";
                        _upipayeraccount.Ifsc = _accdetails.Ifsc;

                        _upipayer.Address = FinUPIData.VirtualId;
                        _upipayer.SequenceNumber = FinUPIData.payerSeqNum;
                        _upipayer.Type = FinUPIData.PERSON;
                        _upipayer.Code = FinUPIData.payerCode;
                        _upipayer.Name = _accdetails.CustomerName;

                        _ObjectRequest.TransactionId = FinUPIData.transactionId;
                        _ObjectRequest.TransactionType = "ReqRegMob";
                        // Same MM/YY to MMYY conversion as in PostData; a Date without '/' ends in
                        // the outer catch.
                        _ObjectRequest.CardExpiryDate = Date.Split('/')[0] + Date.Split('/')[1];
                        _ObjectRequest.CardNumber = debitCardNo;

                        var by = new List<UpiCredDetails>();
                        by.Add(objLibResponse[0]);
                        var at = new List<UpiCredDetails>();
                        at.Add(objLibResponse[1]);
                        // As above, the order matters: only the second entry becomes
                        // NewCredDetails.
                        _ObjectRequest.CredDetails = objLibResponse;
                        _ObjectRequest.NewCredDetails = at;
                        _ObjectRequest.PayerDetails = _upipayer;
                        _ObjectRequest.PayerDeviceDetails = _upidevicedetail;
                        _ObjectRequest.PayerAccountDetails = _upipayeraccount;
                        var formatmob = FinUPIData.RegFormat;
                        _ObjectRequest.MobRegFormat = formatmob.ToString();

                        await Task.Delay(100);
                        string _resultgenmpinpos = await service.RequestUpiRegisterMobileBanking(_ObjectRequest);
                        _upiresponse = JsonConvert.DeserializeObject<UpiMainResponse>(_resultgenmpinpos.ToString());
                        UserDialogs.Instance.HideLoading();
                    }
                    else
                    {
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.Toast(FINUPIMSG.TRYAGAIN);
                    }
                }
                else
                {
                    UserDialogs.Instance.HideLoading();
                }
            }
            catch (Exception e)
            {
                // Any unexpected exception replaces _upiresponse with a fresh code "100" response
                // and hides the spinner, so the caller gets a complete error response.
                _upiresponse = new UpiMainResponse { ResponseCode = "100", ResponseMessage = FINUPIMSG.COMMON_ERROR, Response = FINUPIMSG.COMMON_ERROR };
                UserDialogs.Instance.HideLoading();
            }
        }
    }
}
