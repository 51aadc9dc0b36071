using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Model.PublicService.Response;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace PrineRo.ViewModel
{
    // Banks (GetUpiListAccountProvider) and the user's accounts at the chosen bank (GetUpiListAccount) for the add-account pages.
    public class AddBankViewModel : PropertyNotifier
    {
        public static string BankName, BankSortName, listAccData;
        static List<BankdetailList> banks = new List<BankdetailList>();
        static List<UpiListAccountsDetails> accounts = new List<UpiListAccountsDetails>();
        DataServices service = new DataServices(new RestClient());

        public List<BankdetailList> _bankNameListsource => banks;
        public ObservableCollection<BankdetailList> bankListsource => new ObservableCollection<BankdetailList>(banks);
        public ObservableCollection<BankdetailList> BannkList => bankListsource;
        // accounts without a UPI PIN yet (Mbeba "N") need mobile-banking registration first
        public List<string> nonRegistrersource => Names(accounts.Where(a => a.Mbeba == "N"));
        public List<string> Registrersource => Names(accounts.Where(a => a.Mbeba != "N"));
        public List<string> RegistrNonRegisterersource => Names(accounts);

        static List<string> Names(IEnumerable<UpiListAccountsDetails> list) => list.Select(a => a.MaskedAccountNumber ?? a.AccountNumber).ToList();

        public async Task collectBankDeatails()
        {
            var response = JsonConvert.DeserializeObject<UpiListAccountProvider>(await service.GetUpiListAccountProvider() ?? "");
            if (response?.ResponseCode == "000" && response.AccountProviders != null)
                banks = response.AccountProviders.Select(p => new BankdetailList { BankName = p.name, Bankifsc = p.ifsc, Bankiin = p.iin, Bankmobregformat = p.mobRegFormat }).ToList();
            OnPropertyChanged(nameof(bankListsource));
        }

        public async Task<bool> collectAccountDeatails()
        {
            listAccData = await service.GetUpiListAccount(BankSortName, FinUPIData.ACCOUNT_TYPE);
            var response = JsonConvert.DeserializeObject<UpiListAccountResponse>(listAccData ?? "");
            accounts = response?.ResponseCode == "000" && response.Accounts != null ? response.Accounts : new List<UpiListAccountsDetails>();
            return accounts.Count > 0;
        }

        public BankdetailList getBankIFSC(string bankName) => banks.FirstOrDefault(b => b.BankName == bankName);

        public UpiListAccountsDetails getAccountCredAllowed(string account) => accounts.FirstOrDefault(a => a.MaskedAccountNumber == account || a.AccountNumber == account);
    }
}
