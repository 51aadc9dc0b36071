/*
 * Keeps a local SQLite copy of the user's registered payment accounts, refreshes it from the
 * server, and exposes it to the UI as bindable collections next to a profile edit form. String
 * properties of each account are encrypted in place with FinUPIData.FinKey before they are written
 * and decrypted after they are read, so rows on disk hold ciphertext while the in-memory lists
 * hold plain text. The constructor and the two collectDBDeatails methods follow the same path:
 * clear the lists, load accounts from the database or from a server response that is first saved,
 * fill bddatamain_withid plus one de-duplicated list per field, then raise change notifications so
 * bindings re-read fresh snapshots. Apart from the payer address and mobile number lists, the
 * lists filled here are static, so every instance of this view model shares and resets them.
 * EditProfileDetails loads user details into the bound profile properties and UpdateProfile sends
 * them back.
 */
using Acr.UserDialogs;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using static PrineRo.Helpers.DBAcces;
using PrineRo.Interface;
using PrineRo.Model;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.PublicService.Response;
using PrineRo.Views.MasterViews;
using Newtonsoft.Json;
using Plugin.SecureStorage;
using SQLite;
using SQLiteNetExtensions.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using static PrineRo.ObvaTro.FINUPIMSG;
using static PrineRo.ObvaTro.FinUPIData;

namespace PrineRo.ViewModel
{
    public class DBAccountDetails : PropertyNotifier
    {
        /// <summary>
        /// SQLite connection from DAUtil.GetDBConnection, used for every read, write and delete of
        /// account rows in this class.
        /// </summary>
        SQLiteConnection _connection;
        DataServices service;
        RestClient restclient;
        UpiUserDetailsResponse _upiresponse;
        /// <summary>
        /// _payerAddr and _mobileNo are instance lists, so unlike the static field lists below they
        /// belong to one view model; the constructor and both refresh methods still clear and
        /// refill them together with the static ones.
        /// </summary>
        List<string> _payerAddr = new List<string>();
        List<string> _limitAmount = new List<string>();
        List<string> _statusDef = new List<string>();
        List<string> _statusAct = new List<string>();
        List<string> _mobileNo = new List<string>();
        /// <summary>
        /// Static, so it is shared by all instances: constructing a new view model or running a
        /// refresh clears and refills what every existing instance's bindings read.
        /// </summary>
        static List<string> _bankName = new List<string>();
        static List<int> _id = new List<int>();
        List<UpiRegisteredAccounts> Response = new List<UpiRegisteredAccounts>();
        SecurityQuesModel _security = new SecurityQuesModel();
        static List<string> _aeba = new List<string>();
        static List<string> _name = new List<string>();
        /// <summary>
        /// Full account records in load order with no de-duplication; the getAccount lookups search
        /// this list and bddatamainsource snapshots it. Public and static, so other code can read
        /// it between refreshes.
        /// </summary>
        public static List<UpiRegisteredAccounts> bddatamain_withid = new List<UpiRegisteredAccounts>();
        /// <summary>
        /// Filled only by collectDBDeatailsNew, one entry per server record in response order; the
        /// constructor and collectDBDeatails leave it as it was.
        /// </summary>
        public static List<AccountsFormat> bddatamain_withalt = new List<AccountsFormat>();
        static List<string> _mmid = new List<string>();
        static List<string> _maskedAccNumber = new List<string>();
        /// <summary>
        /// Each source getter builds a fresh ObservableCollection copy on every read, so adding to
        /// the returned collection does not change the backing list, and the UI only sees new data
        /// after OnPropertyChanged is raised with that property's exact name.
        /// </summary>
        public ObservableCollection<UpiRegisteredAccounts> bddatamainsource { get { return new ObservableCollection<UpiRegisteredAccounts>(bddatamain_withid); } }
        static List<string> _accRefNumber = new List<string>();
        public ObservableCollection<string> _accRefNumbersource { get { return new ObservableCollection<string>(_accRefNumber); } }
        static List<string> _mbeba = new List<string>();
        static List<string> _accType = new List<string>();
        static List<string> _ifsc = new List<string>();
        public ObservableCollection<string> _ifscsource { get { return new ObservableCollection<string>(_ifsc); } }
        /// <summary>
        /// Gender choices filled by EditProfileDetails; it is not cleared there, so each successful
        /// call appends to whatever is already present.
        /// </summary>
        public List<string> genList = new List<string>();
        public ObservableCollection<string> _accTypesource { get { return new ObservableCollection<string>(_accType); } }
        public ObservableCollection<string> _payerAddrsource { get { return new ObservableCollection<string>(_payerAddr); } }
        public ObservableCollection<string> _bankNamesource { get { return new ObservableCollection<string>(_bankName); } }
        public ObservableCollection<string> _limitAmountsource { get { return new ObservableCollection<string>(_limitAmount); } }
        public ObservableCollection<string> _statusDefsource { get { return new ObservableCollection<string>(_statusDef); } }
        public ObservableCollection<string> _statusActsource { get { return new ObservableCollection<string>(_statusAct); } }
        public ObservableCollection<string> _mobileNosource { get { return new ObservableCollection<string>(_mobileNo); } }
        public ObservableCollection<string> _aebasource { get { return new ObservableCollection<string>(_aeba); } }
        public ObservableCollection<string> _namesource { get { return new ObservableCollection<string>(_name); } }
        public ObservableCollection<string> _mmidsource { get { return new ObservableCollection<string>(_mmid); } }
        public ObservableCollection<string> _maskedAccNumbersource { get { return new ObservableCollection<string>(_maskedAccNumber); } }
        public ObservableCollection<string> _mbebasource { get { return new ObservableCollection<string>(_mbeba); } }
        /// <summary>
        /// Rebuilds the lists from rows already in the local database, with no network call.
        /// Clearing first matters because the static lists outlive earlier instances; without it
        /// bddatamain_withid, which has no duplicate check, would repeat every account each time a
        /// new instance is made.
        /// </summary>
        public DBAccountDetails()
        {
            service = new DataServices(new RestClient());
            restclient = new RestClient();
            _connection = DAUtil.GetDBConnection();
            bddatamain_withid.Clear();
            _maskedAccNumber.Clear();
            _payerAddr.Clear();
            _mobileNo.Clear();
            _mbeba.Clear();
            _name.Clear();
            _mmid.Clear();
            _ifsc.Clear();
            _aeba.Clear();
            _bankName.Clear();
            _accType.Clear();
            _accRefNumber.Clear();
            // Each field list keeps only the first occurrence of a value, so the lists are not
            // aligned by index: with account A (bank X, IFSC p) and account B (bank X, IFSC q),
            // _bankName becomes [X] while _ifsc becomes [p, q]. A null value is kept once, since
            // Contains also matches null.
            foreach (UpiRegisteredAccounts item in GetTRegisteredAccounts())
            {
                bddatamain_withid.Add(item);
                if (!_payerAddr.Contains(item.VirtualId))
                {
                    _payerAddr.Add(item.VirtualId);
                }
                if (!_mobileNo.Contains(item.MobileNumber))
                {
                    _mobileNo.Add(item.MobileNumber);
                }
                if (!_maskedAccNumber.Contains(item.MaskedAccountNumber))
                {
                    _maskedAccNumber.Add(item.MaskedAccountNumber);
                }
                if (!_mbeba.Contains(item.Mbeba))
                {
                    _mbeba.Add(item.Mbeba);
                }
                if (!_name.Contains(item.CustomerName))
                {
                    _name.Add(item.CustomerName);
                }
                if (!_mmid.Contains(item.Mmid))
                {
                    _mmid.Add(item.Mmid);
                }
                if (!_ifsc.Contains(item.Ifsc))
                {
                    _ifsc.Add(item.Ifsc);
                }
                if (!_aeba.Contains(item.Aeba))
                {
                    _aeba.Add(item.Aeba);
                }
                if (!_bankName.Contains(item.BankName))
                {
                    _bankName.Add(item.BankName);
                }
                if (!_accType.Contains(item.AccountType))
                {
                    _accType.Add(item.AccountType);
                }
                if (!_accRefNumber.Contains(item.AccountNumber))
                {
                    _accRefNumber.Add(item.AccountNumber);
                }
            }
            // Raised after the loop so each binding re-reads its getter once and receives the
            // filled snapshot.
            OnPropertyChanged("bddatamainsource");
            OnPropertyChanged("_accRefNumbersource");
            OnPropertyChanged("_mbebasource");
            OnPropertyChanged("_maskedAccNumbersource");
            OnPropertyChanged("_mmidsource");
            OnPropertyChanged("_namesource");
            OnPropertyChanged("_aebasource");
            OnPropertyChanged("_statusActsource");
            OnPropertyChanged("_statusDefsource");
            OnPropertyChanged("_limitAmountsource");
            OnPropertyChanged("_bankNamesource");
            OnPropertyChanged("_payerAddrsource");
            OnPropertyChanged("_accTypesource");
            OnPropertyChanged("_mobileNosource");
            OnPropertyChanged("_ifscsource");
        }
        /// <summary>
        /// Loads every account row with its related children via SQLiteNetExtensions, then decrypts
        /// each row's string properties in place so callers get plain text. Both save methods call
        /// this once per item, so saving n items reads and decrypts the whole table n times.
        /// </summary>
        public List<UpiRegisteredAccounts> GetTRegisteredAccounts()
        {
            var tutorial = _connection.GetAllWithChildren<UpiRegisteredAccounts>();
            DecryptList(tutorial, FinUPIData.FinKey);
            return tutorial;
        }
        /// <summary>
        /// Returns the first row whose ID equals id, or null when none matches; the row comes
        /// straight from the table with no Decrypt pass, so its string properties are as stored.
        /// </summary>
        public UpiRegisteredAccounts GetRegisteredAccounts(int id)
        {
            Encrypt(id, FinUPIData.FinKey);
            return _connection.Table<UpiRegisteredAccounts>().FirstOrDefault(t => t.ID == id);
        }
        /// <summary>
        /// Deletes by primary key value; the row is not read or decrypted first.
        /// </summary>
        public void DeleteRegisteredAccounts(int id)
        {
            Encrypt(id, FinUPIData.FinKey);
            _connection.Delete<UpiRegisteredAccounts>(id);
        }
        /// <summary>
        /// Empties the whole account table; both refresh methods call this before saving the
        /// server's list, so the server copy replaces the local one instead of merging with it.
        /// </summary>
        public void DeleteAllRegisteredAccounts()
        {
            _connection.DeleteAll<UpiRegisteredAccounts>();
        }
        /// <summary>
        /// Upsert keyed on AccountNumber: existing rows are loaded and decrypted so their plain
        /// account numbers can be compared with the still-plain item. The comparison has to run
        /// before Encrypt, which rewrites item's strings in place; after this returns, item holds
        /// ciphertext until the caller decrypts it again.
        /// </summary>
        public void SaveRegAccountAsync(UpiRegisteredAccounts item)
        {
            if (GetTRegisteredAccounts().FirstOrDefault(x => x.AccountNumber == item.AccountNumber) != null)
            {
                Encrypt(item, FinUPIData.FinKey);
                _connection.UpdateWithChildren(item);
            }
            else
            {
                Encrypt(item, FinUPIData.FinKey);
                _connection.InsertWithChildren(item);
            }
        }
        /// <summary>
        /// Same upsert as SaveRegAccountAsync, but an existing row matches only when both VirtualId
        /// and AccountNumber agree, so one account number linked to two virtual ids takes the
        /// insert path for each.
        /// </summary>
        public void SaveRegAccountOtherAsync(UpiRegisteredAccounts item)
        {
            if (GetTRegisteredAccounts().FirstOrDefault(x => x.VirtualId == item.VirtualId && x.AccountNumber == item.AccountNumber) != null)
            {
                Encrypt(item, FinUPIData.FinKey);
                _connection.UpdateWithChildren(item);
            }
            else
            {
                Encrypt(item, FinUPIData.FinKey);
                _connection.InsertWithChildren(item);
            }
        }
        /// <summary>
        /// Plain insert with no existence check and no child rows; the object is left encrypted
        /// afterwards.
        /// </summary>
        public void AddRegisteredAccounts(UpiRegisteredAccounts newRegisteredAccounts)
        {
            Encrypt(newRegisteredAccounts, FinUPIData.FinKey);
            _connection.Insert(newRegisteredAccounts);
        }
        /// <summary>
        /// Replaces every non-null string property of model with the EncryptAes result of its
        /// value, mutating the object the caller passed. Nulls stay null and properties of other
        /// types are untouched.
        /// </summary>
        void Encrypt(object model, string keySeed)
        {
            if (model == null) return;
            var properties = GetSecureProperties(model);
            foreach (var item in properties)
            {
                // The cast cannot fail because GetSecureProperties returns only properties typed
                // as string.
                var value = (string)item.GetValue(model);
                if (value != null)
                {
                    var encryptedValue = FinCryptography.EncryptAes(value, keySeed);
                    item.SetValue(model, encryptedValue);
                }
            }
        }
        /// <summary>
        /// Mirror of Encrypt: each non-null string property is replaced with its DecryptAes result.
        /// In this class every Decrypt follows either a database read or one Encrypt of the same
        /// object, so the value handed to DecryptAes is always stored ciphertext.
        /// </summary>
        void Decrypt(object model, string keySeed)
        {
            if (model == null) return;
            var properties = GetSecureProperties(model);
            foreach (var item in properties)
            {
                var encryptedValue = (string)item.GetValue(model);
                if (encryptedValue != null)
                {
                    var value = FinCryptography.DecryptAes(encryptedValue, keySeed);
                    item.SetValue(model, value);
                }
            }
        }
        /// <summary>
        /// Selects properties by type alone, through GetRuntimeProperties on the runtime type, so
        /// every string property is treated as secret; each one needs a setter for SetValue in
        /// Encrypt and Decrypt to succeed.
        /// </summary>
        private static IEnumerable<PropertyInfo> GetSecureProperties(object model)
        {
            return model.GetType().GetRuntimeProperties().Where(pi => pi.PropertyType == typeof(string));
        }
        /// <summary>
        /// Applies Encrypt to each element in list order; elements change in place and the list
        /// itself is not replaced.
        /// </summary>
        void EncryptList<T>(List<T> list, string keySeed)
        {
            foreach (var item in list)
            {
                Encrypt(item, keySeed);
            }
        }

        /// <summary>
        /// Decrypts each element in place; GetTRegisteredAccounts uses it on freshly loaded rows.
        /// </summary>
        void DecryptList<T>(List<T> list, string keySeed)
        {
            foreach (var item in list)
            {
                Decrypt(item, keySeed);
            }
        }
        /// <summary>
        /// Lets code outside this class make every bound snapshot, plus BeneficiaryNumber, re-read
        /// after the shared lists change.
        /// </summary>
        public void notify()
        {
            OnPropertyChanged("BeneficiaryNumber");
            OnPropertyChanged("_accRefNumbersource");
            OnPropertyChanged("_mbebasource");
            OnPropertyChanged("_maskedAccNumbersource");
            OnPropertyChanged("_mmidsource");
            OnPropertyChanged("_namesource");
            OnPropertyChanged("_aebasource");
            OnPropertyChanged("_statusActsource");
            OnPropertyChanged("_statusDefsource");
            OnPropertyChanged("_limitAmountsource");
            OnPropertyChanged("_bankNamesource");
            OnPropertyChanged("_payerAddrsource");
            OnPropertyChanged("_accTypesource");
            OnPropertyChanged("_mobileNosource");
            OnPropertyChanged("_ifscsource");
            OnPropertyChanged("bddatamainsource");
        }
        /// <summary>
        /// Each read of these command properties creates a new Command. The parameter is cast with
        /// as, so a parameter that is not an UpiRegisteredAccounts arrives as null and the helper
        /// throws on its first member access.
        /// </summary>
        public ICommand SaveCommond => new Command((e) =>
        {
            var item = e as UpiRegisteredAccounts;
            Save_Data(item);
        });
        public ICommand SendCommond => new Command((e) =>
        {
            var item = e as UpiRegisteredAccounts;
            Send_Data(item);
        });
        public ICommand CopyCommond => new Command((e) =>
        {
            var item = e as UpiRegisteredAccounts;
            Copy_Data(item);
        });
        /// <summary>
        /// Builds a four-line text from the virtual id, bank name, masked account number and IFSC
        /// and hands it to the platform ISaveFile service with a null path; Send_Data and Copy_Data
        /// build the same text for sharing and for the clipboard.
        /// </summary>
        public void Save_Data(UpiRegisteredAccounts fulllist)
        {
            string path = null;
            string content = fulllist.VirtualId + "Virtual Address - " + fulllist.VirtualId + Environment.NewLine + "Bank Name - " + fulllist.BankName + Environment.NewLine + "Account No - " + fulllist.MaskedAccountNumber + Environment.NewLine + "IFSC - " + fulllist.Ifsc;
            DependencyService.Get<ISaveFile>().SaveFile(path, content);
        }
        public void Send_Data(UpiRegisteredAccounts fulllist)
        {
            string shareMessage = fulllist.VirtualId + "Virtual Address - " + fulllist.VirtualId + Environment.NewLine + "Bank Name - " + fulllist.BankName + Environment.NewLine + "Account No - " + fulllist.MaskedAccountNumber + Environment.NewLine + "IFSC - " + fulllist.Ifsc;
            DependencyService.Get<IIShare>().Share(shareMessage, "");
        }
        public void Copy_Data(UpiRegisteredAccounts fulllist)
        {
            string input = fulllist.VirtualId + "Virtual Address - " + fulllist.VirtualId + Environment.NewLine + "Bank Name - " + fulllist.BankName + Environment.NewLine + "Account No - " + fulllist.MaskedAccountNumber + Environment.NewLine + "IFSC - " + fulllist.Ifsc;
            DependencyService.Get<IPlatFormHelper>().CopyToClipboard(input);
        }
        /// <summary>
        /// Fetches the account list from the server and, on response code 000, replaces both the
        /// local table and the in-memory lists with it. Returns the server's ResponseMessage, or an
        /// empty string when an exception escapes.
        /// </summary>
        public async Task<string> collectDBDeatails()
        {
            string lblres;
            try
            {
                UpiGetRegisteredAccountsResponse _upiresponse = null;
                String response = await service.GetRegisteredAccount();
                _upiresponse = JsonConvert.DeserializeObject<UpiGetRegisteredAccountsResponse>(response);
                // A code other than 000 skips the rebuild, so the lists keep their earlier
                // contents, but the notifications below are still raised and the server's message
                // is returned.
                if (_upiresponse.ResponseCode.Equals("000"))
                {
                    try
                    {

                        // The table is wiped before Response[0] is read, so an empty Response
                        // throws here after clearing; the inner catch swallows it, leaving empty
                        // lists and an empty table while the method still returns the server
                        // message.
                        bddatamain_withid.Clear();
                        _maskedAccNumber.Clear();
                        _payerAddr.Clear();
                        _mobileNo.Clear();
                        _mbeba.Clear();
                        _name.Clear();
                        _mmid.Clear();
                        _ifsc.Clear();
                        _aeba.Clear();
                        _bankName.Clear();
                        _accType.Clear();
                        _accRefNumber.Clear();
                        DeleteAllRegisteredAccounts();
                        // ValCheckData holds a reference to the first response object, which the
                        // loop below encrypts and then decrypts again in place.
                        FinUPIData.ValCheckData = _upiresponse.Response[0];
                        foreach (UpiRegisteredAccounts item in _upiresponse.Response)
                        {
                            // The same object is added, encrypted in place by the save, then
                            // decrypted back; without the Decrypt this list entry and the field
                            // lists below would hold ciphertext.
                            bddatamain_withid.Add(item);
                            SaveRegAccountAsync(item);
                            Decrypt(item, FinUPIData.FinKey);

                            if (!_payerAddr.Contains(item.VirtualId))
                            {
                                _payerAddr.Add(item.VirtualId);
                            }
                            if (!_mobileNo.Contains(item.MobileNumber))
                            {
                                _mobileNo.Add(item.MobileNumber);
                            }
                            if (!_maskedAccNumber.Contains(item.MaskedAccountNumber))
                            {
                                _maskedAccNumber.Add(item.MaskedAccountNumber);
                            }
                            if (!_mbeba.Contains(item.Mbeba))
                            {
                                _mbeba.Add(item.Mbeba);
                            }
                            if (!_name.Contains(item.CustomerName))
                            {
                                _name.Add(item.CustomerName);
                            }
                            if (!_mmid.Contains(item.Mmid))
                            {
                                _mmid.Add(item.Mmid);
                            }
                            if (!_ifsc.Contains(item.Ifsc))
                            {
                                _ifsc.Add(item.Ifsc);
                            }
                            if (!_aeba.Contains(item.Aeba))
                            {
                                _aeba.Add(item.Aeba);
                            }
                            if (!_bankName.Contains(item.BankName))
                            {
                                _bankName.Add(item.BankName);
                            }
                            if (!_accType.Contains(item.AccountType))
                            {
                                _accType.Add(item.AccountType);
                            }
                            if (!_accRefNumber.Contains(item.AccountNumber))
                            {
                                _accRefNumber.Add(item.AccountNumber);
                            }
                        }
                    }
                    catch (Exception ex) { }
                }
                // Raised whether the rebuild ran, was skipped or failed midway, so bindings always
                // re-read the current snapshots.
                OnPropertyChanged("_accRefNumbersource");
                OnPropertyChanged("_mbebasource");
                OnPropertyChanged("_maskedAccNumbersource");
                OnPropertyChanged("_mmidsource");
                OnPropertyChanged("_namesource");
                OnPropertyChanged("_aebasource");
                OnPropertyChanged("_statusActsource");
                OnPropertyChanged("_statusDefsource");
                OnPropertyChanged("_limitAmountsource");
                OnPropertyChanged("_bankNamesource");
                OnPropertyChanged("_payerAddrsource");
                OnPropertyChanged("_accTypesource");
                OnPropertyChanged("_mobileNosource");
                OnPropertyChanged("_ifscsource");
                OnPropertyChanged("bddatamainsource");
                lblres = _upiresponse.ResponseMessage;
            }
            catch (Exception ex)
            {
                // Reached when the fetch throws, when the body deserializes to null, or when
                // ResponseCode is null; the lists stay in whatever state the failure reached.
                lblres = "";
            }
            return lblres;
        }
        /// <summary>
        /// Variant of collectDBDeatails that also records each account's registration format,
        /// upserts on the VirtualId and AccountNumber pair, and rebuilds the in-memory lists from a
        /// fresh database read instead of from the response objects.
        /// </summary>
        public async Task<string> collectDBDeatailsNew()
        {
            string lblres;
            try
            {
                UpiGetRegisteredAccountsResponse _upiresponse = null;
                string response = await service.GetRegisteredAccount();
                // A deserialization exception becomes a substitute response whose code is not 000
                // and whose message is COMMON_ERROR, so the caller gets that message rather than
                // an empty string; a body that deserializes to null still ends in the outer catch.
                try
                {
                    _upiresponse = JsonConvert.DeserializeObject<UpiGetRegisteredAccountsResponse>(response);
                }
                catch (Exception ex)
                {
                    _upiresponse = new UpiGetRegisteredAccountsResponse();
                    _upiresponse.ResponseCode = "object refernse not set instance of an object";
                    _upiresponse.ResponseMessage = COMMON_ERROR;
                }

                if (_upiresponse.ResponseCode.Equals("000"))
                {
                    try
                    {

                        bddatamain_withid.Clear();
                        // Only this method clears and fills bddatamain_withalt.
                        bddatamain_withalt.Clear();
                        _maskedAccNumber.Clear();
                        _payerAddr.Clear();
                        _mobileNo.Clear();
                        _mbeba.Clear();
                        _name.Clear();
                        _mmid.Clear();
                        _ifsc.Clear();
                        _aeba.Clear();
                        _bankName.Clear();
                        _accType.Clear();
                        _accRefNumber.Clear();
                        DeleteAllRegisteredAccounts();
                        FinUPIData.ValCheckData = _upiresponse.Response[0];
                        // i advances with the foreach, so Response[i] is the same object as item
                        // on each pass.
                        int i = 0;
                        foreach (UpiRegisteredAccounts item in _upiresponse.Response)
                        {
                            // MobRegFormat's name is looked up on its own runtime type, so it has
                            // to be an enum value; otherwise Enum.GetName throws and the inner
                            // catch ends the rebuild, and a number matching no member gives null.
                            // Values are copied before the next loop encrypts the response
                            // objects, so they stay plain.
                            bddatamain_withalt.Add(
                                new AccountsFormat
                                {
                                    MaskedAccountNumber = _upiresponse.Response[i].MaskedAccountNumber,
                                    MobRegFormat = Enum.GetName(_upiresponse.Response[i].MobRegFormat.GetType(), _upiresponse.Response[i].MobRegFormat)
                                }
                                );
                            i++;
                        }
                        // Saving runs as a separate pass after the formats are captured; each save
                        // encrypts item in place and Decrypt restores it, so Response and
                        // ValCheckData end in plain text.
                        foreach (UpiRegisteredAccounts item in _upiresponse.Response)
                        {
                            SaveRegAccountOtherAsync(item);
                            Decrypt(item, FinUPIData.FinKey);
                        }
                        // The lists are filled from rows read back and decrypted by
                        // GetTRegisteredAccounts, so bddatamain_withid holds database copies, not
                        // the response objects, and also includes any row the upsert updated
                        // rather than inserted.
                        foreach (UpiRegisteredAccounts item in GetTRegisteredAccounts())
                        {
                            bddatamain_withid.Add(item);
                            if (!_payerAddr.Contains(item.VirtualId))
                            {
                                _payerAddr.Add(item.VirtualId);
                            }
                            if (!_mobileNo.Contains(item.MobileNumber))
                            {
                                _mobileNo.Add(item.MobileNumber);
                            }
                            if (!_maskedAccNumber.Contains(item.MaskedAccountNumber))
                            {
                                _maskedAccNumber.Add(item.MaskedAccountNumber);
                            }
                            if (!_mbeba.Contains(item.Mbeba))
                            {
                                _mbeba.Add(item.Mbeba);
                            }
                            if (!_name.Contains(item.CustomerName))
                            {
                                _name.Add(item.CustomerName);
                            }
                            if (!_mmid.Contains(item.Mmid))
                            {
                                _mmid.Add(item.Mmid);
                            }
                            if (!_ifsc.Contains(item.Ifsc))
                            {
                                _ifsc.Add(item.Ifsc);
                            }
                            if (!_aeba.Contains(item.Aeba))
                            {
                                _aeba.Add(item.Aeba);
                            }
                            if (!_bankName.Contains(item.BankName))
                            {
                                _bankName.Add(item.BankName);
                            }
                            if (!_accType.Contains(item.AccountType))
                            {
                                _accType.Add(item.AccountType);
                            }
                            if (!_accRefNumber.Contains(item.AccountNumber))
                            {
                                _accRefNumber.Add(item.AccountNumber);
                            }
                        }
                    }
                    catch (Exception ex) { }
                }
                OnPropertyChanged("_accRefNumbersource");
                OnPropertyChanged("_mbebasource");
                OnPropertyChanged("_maskedAccNumbersource");
                OnPropertyChanged("_mmidsource");
                OnPropertyChanged("_namesource");
                OnPropertyChanged("_aebasource");
                OnPropertyChanged("_statusActsource");
                OnPropertyChanged("_statusDefsource");
                OnPropertyChanged("_limitAmountsource");
                OnPropertyChanged("_bankNamesource");
                OnPropertyChanged("_payerAddrsource");
                OnPropertyChanged("_accTypesource");
                OnPropertyChanged("_mobileNosource");
                OnPropertyChanged("_ifscsource");
                OnPropertyChanged("bddatamainsource");
                lblres = _upiresponse.ResponseMessage;
            }
            catch (Exception ex)
            {
                // Reached when the fetch throws, when deserialization yields null, or when
                // ResponseCode is null; the result is then an empty string.
                lblres = "";
            }
            return lblres;
        }
        /// <summary>
        /// Exact, case-sensitive match on the masked account number against the in-memory list;
        /// returns the first match or null, and sees only what the last load put into
        /// bddatamain_withid.
        /// </summary>
        public UpiRegisteredAccounts getAccountCredAllowed(string accountno)
        {
            return bddatamain_withid.FirstOrDefault(x => x.MaskedAccountNumber == accountno);
        }
        /// <summary>
        /// Same lookup keyed on the full AccountNumber.
        /// </summary>
        public UpiRegisteredAccounts getAccountDetailsAllowed(string accountno)
        {
            return bddatamain_withid.FirstOrDefault(x => x.AccountNumber == accountno);
        }
        /// <summary>
        /// Same lookup keyed on VirtualId; when two accounts share a virtual id, the one loaded
        /// first wins.
        /// </summary>
        public UpiRegisteredAccounts getAccountdetails(string virtualid)
        {
            return bddatamain_withid.FirstOrDefault(x => x.VirtualId == virtualid);
        }
        /// <summary>
        /// Backing fields for the profile form; each public property below stores the value and
        /// raises a change notification from its setter.
        /// </summary>
        private int _benefno;
        private string _firstName;
        private string _midleName;
        private string _lastName;
        private string emailEntry;
        private string dobEntry;
        private string mobilenoEntry;
        private string virtualidEntry;
        private string adharEntry;
        private string _gender;
        private string security;
        private string secureanswer;

        private int selectedIndex;
        public int AccountNumber
        {
            get
            {
                return _benefno;
            }
            set
            {
                _benefno = value;
                OnPropertyChanged("BeneficiaryNumber");
            }
        }
        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                _firstName = value;
                OnPropertyChanged("FirstName");
            }
        }
        public string MidleName
        {
            get
            {
                return _midleName;
            }
            set
            {
                _midleName = value;
                OnPropertyChanged("MidleName");
            }
        }
        public string LastName
        {
            get
            {
                return _lastName;
            }
            set
            {
                _lastName = value;
                OnPropertyChanged("LastName");
            }
        }
        public string EmailEntry
        {
            get
            {
                return emailEntry;
            }
            set
            {
                emailEntry = value;
                OnPropertyChanged("EmailEntry");
            }
        }
        public string DobEntry
        {
            get
            {
                return dobEntry;
            }
            set
            {
                dobEntry = value;
                OnPropertyChanged("DobEntry");
            }
        }
        public string MobilenoEntry
        {
            get
            {
                return mobilenoEntry;
            }
            set
            {
                mobilenoEntry = value;
                OnPropertyChanged("MobilenoEntry");
            }
        }
        public string VirtualidEntry
        {
            get
            {
                return virtualidEntry;
            }
            set
            {
                virtualidEntry = value;
                OnPropertyChanged("VirtualidEntry");
            }
        }
        public string AdharEntry
        {
            get
            {
                return adharEntry;
            }
            set
            {
                adharEntry = value;
                OnPropertyChanged("AdharEntry");
            }
        }

        public string GenderSelected
        {
            get
            {
                return _gender;
            }
            set
            {
                _gender = value;
                OnPropertyChanged("GenderSelected");
            }
        }
        public string SecuritySelected
        {
            get
            {
                return security;
            }
            set
            {
                security = value;
                OnPropertyChanged("SecuritySelected");
            }
        }
        public string Secureanswer
        {
            get
            {
                return secureanswer;
            }
            set
            {
                secureanswer = value;
                OnPropertyChanged("Secureanswer");
            }
        }
        public int SelectedQuestion
        {
            get
            {
                return selectedIndex;
            }
            set
            {
                selectedIndex = value;
                OnPropertyChanged("SelectedQuestion");
            }
        }
        /// <summary>
        /// Fetches the user's profile and copies it into the bound form properties. authToken is
        /// assigned from the checksum of the serialized request before the post is sent, and the
        /// request object itself is what withtokenPostAsync receives.
        /// </summary>
        public async Task EditProfileDetails()
        {
            string lblres = "";
            // Every exception, including a failed post or a null response, is swallowed, so the
            // form keeps its earlier values; HideLoading after the try runs on every path.
            try
            {
                UserDialogs.Instance.ShowLoading("Loading in progress....");
                UpiLoginRequest profValue = new UpiLoginRequest();
                profValue.MobileNumber = mobileNo;
                profValue.VirtualId = VirtualId;

                string finalPayLoad = JsonConvert.SerializeObject(profValue);
                authToken = await (DependencyService.Get<IPlatFormHelper>()).CalculateChecksum(finalPayLoad, serverToken);
                lblres = (await restclient.withtokenPostAsync<string>(UpiUrls.GetUserProfile, profValue)).ToString();
                _upiresponse = JsonConvert.DeserializeObject<UpiUserDetailsResponse>(lblres);
                // Only code 000 fills the form; any other code leaves the properties untouched and
                // shows no message.
                if (_upiresponse.ResponseCode.Equals("000"))
                {
                    FirstName = _upiresponse.FirstName;
                    MidleName = _upiresponse.MiddleName;
                    LastName = _upiresponse.LastName;
                    EmailEntry = _upiresponse.Email;
                    AdharEntry = _upiresponse.AadhaarNumber;
                    // Moves the server's gender to index 1: for Male, [Male, Female, Transgender]
                    // becomes [Female, Transgender] after Remove and [Female, Male, Transgender]
                    // after Insert; for a value not in the list, Remove does nothing and the list
                    // gains a fourth entry at index 1.
                    genList.Add("Male");
                    genList.Add("Female");
                    genList.Add("Transgender");
                    genList.Remove(_upiresponse.Gender);
                    genList.Insert(1, _upiresponse.Gender);
                    var xx = _upiresponse.DateOfBirth;
                    // With a DateTime this gives two-digit day, two-digit month and four-digit
                    // year joined by hyphens; a value that is not IFormattable is written with its
                    // ToString, and null gives an empty string.
                    DobEntry = string.Format("{0:dd-MM-yyyy}", xx);
                    MobilenoEntry = _upiresponse.MobileNumber;
                    // Comes from the statically imported VirtualId used in the request, not from
                    // the response.
                    VirtualidEntry = VirtualId;
                }

            }
            catch (Exception ex)
            {
            }
            UserDialogs.Instance.HideLoading();
        }
        /// <summary>
        /// Returns a single space for null, empty or whitespace-only input and the value unchanged
        /// otherwise, so every request field below is non-empty: two spaces become one space and
        /// abc stays abc. IsNullOrWhiteSpace alone already covers the IsNullOrEmpty cases.
        /// </summary>
        public string setNA(string value)
        {
            if (string.IsNullOrEmpty(value) || string.IsNullOrWhiteSpace(value))
            {
                return " ";
            }
            return value;
        }
        /// <summary>
        /// Sends the form back to the server. There is no try/catch here, so a failed call or a
        /// reply that does not deserialize propagates to the awaiting caller.
        /// </summary>
        public async Task UpdateProfile()
        {
            UpiRegisterUserRequest request = new UpiRegisterUserRequest();
            request.FirstName = setNA(FirstName);
            request.MiddleName = setNA(MidleName);
            request.LastName = setNA(LastName);
            request.AadhaarNumber = setNA(AdharEntry);
            request.DateOfBirth = setNA(DobEntry);
            request.Email = setNA(EmailEntry);
            request.Gender = setNA(GenderSelected);
            request.MobileNumber = setNA(MobilenoEntry);
            request.VirtualId = setNA(VirtualidEntry);
            request.AppVersion = "1.0";
            request.AppOs = ForIos_appOs;
            request.DeviceId = deviceId;
            // Android requests carry the imei value; every other platform sends deviceId in the
            // Imei field as well.
            if (Device.RuntimePlatform == Device.Android)
            {
                request.Imei = imei;
            }
            else
            {
                request.Imei = deviceId;
            }
            // Fixed values: SecurityQuestionId is 0 and GcmToken a single space on every call,
            // whatever the form holds.
            request.SecurityQuestionId = 0;
            request.SecurityAnswer = setNA(Secureanswer);
            request.GcmToken = " ";

            string values = await service.updateProfile(request);

            // The reply is read as UpiListKeysResponse, whose Response text is shown to the user
            // on both outcomes.
            var jsonObj = JsonConvert.DeserializeObject<UpiListKeysResponse>(values);
            if (jsonObj.ResponseCode.Equals("000"))
            {
                // The stored names are the form's own values rather than the setNA-adjusted ones;
                // payermame joins them with one space.
                CrossSecureStorage.Current.SetValue("loginNameSettings", FirstName);
                CrossSecureStorage.Current.SetValue("lastNameSettings", LastName);
                payermame = FirstName + " " + LastName;
                UserDialogs.Instance.Toast(jsonObj.Response);
                // Replacing MainPage with a new NavigationPage discards the current navigation
                // stack, so the user lands on a fresh MasterMainPage.
                Application.Current.MainPage = new NavigationPage(new MasterMainPage());
            }
            else
            {
                // On failure the alert uses BankName as its title and msgOK as the button text,
                // and the user stays on the current page.
                await UserDialogs.Instance.AlertAsync(jsonObj.Response, BankName, msgOK);
            }
        }

    }
}
