// Stand-in for the bank's UPI server: the bank's records (customers, accounts, VPAs, payments...) and their JSON state file.
using System.Globalization;
using Newtonsoft.Json;

namespace UpiServer;

public class Bank { public string Name, Ifsc, Iin, MobRegFormat = "FORMAT1"; public bool Active = true; }
public class SecurityQuestion { public int Id; public string Question; }
public class Faq { public string SerialNumber, SectionName, Question, Answer; }

public class BankAccount
{
    public string Mobile, AccountNumber, MaskedAccountNumber, Ifsc, AccountType = "SAVINGS", CustomerName, Mmid = "", Aeba = "Y",
        CardLast6, CardExpiry, AtmPin, UpiPin, Aadhaar;
    public decimal Balance;
    public int PinTries;
}

public class Customer
{
    public string Mobile, FirstName, MiddleName, LastName, DateOfBirth, Gender, Email, AadhaarNumber, GcmToken, LoginPin,
        SecurityAnswer, Vpa, AppOs, AppVersion, DeviceId, Imei;
    public int SecurityQuestionId, LoginTries;
    public DateTime RegisteredAt, ResetAllowedUntil;
    [JsonIgnore] public string Name => $"{FirstName} {LastName}".Trim();
}

public class Device { public string Guid, DeviceId, Imei, AppVersion, Mobile, Challenge, Token; public DateTime CreatedAt, BoundAt; }
public class Vpa { public string Address, Mobile; public DateTime? DeregisteredAt; }
public class Link { public int Id; public string Vpa, AccountNumber, Mobile, IsDefault = "N", Status = "1"; }
public class Otp { public string Mobile, AccountNumber, Code; public DateTime ExpiresAt; public bool Used; public int Tries; }
public class Sms { public string From, To, Text, Time; }
public class Block { public int SerialNumber; public string Mobile, Vpa, BlockedVpa, Scope; }

public class Favorite
{
    public int SerialNumber, TransactionType, FavoriteType;
    public string MobileNumber, FavoriteVirtualAddress, AccountNumber, Ifsc, BeneficiaryMobileNumber, Mmid, AadharNumber, Iin, Amount, Name;
}

public class Txn
{
    public string Id, TransactionId, MessageId, Rrn, ApprovalNumber, Type, PayerVpa, PayerName, PayerMobile, PayerAccount,
        PayeeVpa, PayeeName, PayeeMobile, PayeeAccount, PayeeType = "PERSON", Note, Status, ReasonCode, Reason, RefUrl, RefId, Umn;
    public decimal Amount;
    public DateTime CreatedAt;
}

public class Collect
{
    public string TxnId, MessageId, TxnRef, PayerVpa, PayerName, PayeeVpa, PayeeName, Note, Status;
    public decimal Amount;
    public DateTime ExpiresAt;
}

public class Mandate
{
    public string Umn, TransactionId, CustomerRefNumber, PayerVpa, PayerName, PayerAccount, PayeeVpa, PayeeName, PayeeAccount,
        PayeeType = "PERSON", StartDate, EndDate, Frequency = "ONETIME", Remarks, ShareToPayee = "N", InitiatedBy,
        Status, Creds, MerchantRefId = "";
    public decimal Amount;
    public long Seq;
    public DateTime CreatedOn, ExpiresAt;
}

public class Complaint
{
    public string Crn, Mobile, Vpa, Name, TxnId, MessageId, Rrn, TxnDate, Amount, Reason, ReasonCode, Remark, Status, Message,
        AdjFlag, AdjCode, AdjAmount;
    public DateTime CreatedAt;
}

public class SeedCustomer { public string Mobile, FirstName, LastName, Email, Gender, LoginPin, SecurityAnswer, Vpa; public int SecurityQuestionId; }

public class Seed
{
    public string Handle = "examplebank", LongCode = "9000000000", SmsSender = "EXBANK", MinAppVersion = "1.0";
    public List<Bank> Banks = new();
    public List<SecurityQuestion> SecurityQuestions = new();
    public List<Faq> Faqs = new();
    public List<string> Banners = new();
    public Dictionary<string, List<BankAccount>> Accounts = new();
    public List<SeedCustomer> Customers = new();
}

public class State
{
    public string Handle, LongCode, SmsSender, MinAppVersion, PrivateKey, Ki;
    public long Seq;
    public List<Bank> Banks = new();
    public List<SecurityQuestion> SecurityQuestions = new();
    public List<Faq> Faqs = new();
    public List<string> Banners = new();
    public List<BankAccount> Accounts = new();
    public List<Customer> Customers = new();
    public List<Device> Devices = new();
    public List<Vpa> Vpas = new();
    public List<Link> Links = new();
    public List<Otp> Otps = new();
    public List<Sms> Inbox = new();
    public List<Block> Blocks = new();
    public List<Favorite> Favorites = new();
    public List<Txn> Txns = new();
    public List<Collect> Collects = new();
    public List<Mandate> Mandates = new();
    public List<Complaint> Complaints = new();

    static readonly JsonSerializerSettings Settings = new() { Formatting = Formatting.Indented, NullValueHandling = NullValueHandling.Ignore };
    [JsonIgnore] public string Path;

    public static State Load(string path, string seedPath)
    {
        State s;
        if (File.Exists(path)) s = JsonConvert.DeserializeObject<State>(File.ReadAllText(path), Settings);
        else s = FromSeed(JsonConvert.DeserializeObject<Seed>(File.ReadAllText(seedPath)));
        s.Path = path;
        if (s.PrivateKey == null) Crypto.NewKey(s);
        s.Save();
        return s;
    }

    static State FromSeed(Seed seed)
    {
        var s = new State { Handle = seed.Handle, LongCode = seed.LongCode, SmsSender = seed.SmsSender, MinAppVersion = seed.MinAppVersion,
            Banks = seed.Banks, SecurityQuestions = seed.SecurityQuestions, Faqs = seed.Faqs, Banners = seed.Banners };
        foreach (var (mobile, list) in seed.Accounts)
            foreach (var a in list) { a.Mobile = mobile; s.Accounts.Add(a); }
        foreach (var c in seed.Customers)
        {
            s.Customers.Add(new Customer { Mobile = c.Mobile, FirstName = c.FirstName, LastName = c.LastName, Email = c.Email, Gender = c.Gender,
                LoginPin = c.LoginPin, SecurityQuestionId = c.SecurityQuestionId, SecurityAnswer = c.SecurityAnswer, Vpa = c.Vpa, RegisteredAt = DateTime.Now });
            s.Vpas.Add(new Vpa { Address = c.Vpa, Mobile = c.Mobile });
            // a seeded customer's accounts with a UPI PIN are linked to the customer's VPA, the first one as default
            foreach (var a in s.Accounts.Where(a => a.Mobile == c.Mobile && a.UpiPin != null))
                s.Links.Add(new Link { Id = (int)++s.Seq, Vpa = c.Vpa, AccountNumber = a.AccountNumber, Mobile = c.Mobile,
                    IsDefault = s.Links.Any(l => l.Mobile == c.Mobile) ? "N" : "Y" });
        }
        return s;
    }

    public void Save()
    {
        Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path)));
        var tmp = Path + ".tmp";
        File.WriteAllText(tmp, JsonConvert.SerializeObject(this, Settings));
        File.Move(tmp, Path, true);
    }

    // ---- look-ups and small helpers shared by the handlers ----
    public long Next() => ++Seq;
    public Customer CustomerOf(string mobile) => Customers.FirstOrDefault(c => c.Mobile == mobile);
    public Bank BankOf(string ifsc) => ifsc == null || ifsc.Length < 4 ? null
        : Banks.FirstOrDefault(b => string.Equals(b.Ifsc[..4], ifsc[..4], StringComparison.OrdinalIgnoreCase));
    public BankAccount Account(string number) => number == null ? null : Accounts.FirstOrDefault(a => a.AccountNumber == number.Trim());
    public Vpa VpaOf(string address) => address == null ? null
        : Vpas.FirstOrDefault(v => v.DeregisteredAt == null && string.Equals(v.Address, address.Trim(), StringComparison.OrdinalIgnoreCase));
    public IEnumerable<string> VpasOf(string mobile) => Vpas.Where(v => v.Mobile == mobile && v.DeregisteredAt == null).Select(v => v.Address);
    public bool OwnsVpa(string mobile, string vpa) => vpa != null && VpasOf(mobile).Any(v => string.Equals(v, vpa, StringComparison.OrdinalIgnoreCase));
    public string NameOfMobile(string mobile) => CustomerOf(mobile)?.Name is { Length: > 0 } n ? n : Accounts.FirstOrDefault(a => a.Mobile == mobile)?.CustomerName;

    // the account a VPA receives money in: its active link (default first), else its owner's default link
    public BankAccount CreditAccountOf(Vpa vpa)
    {
        var links = Links.Where(l => l.Mobile == vpa.Mobile && l.Status == "1").ToList();
        var link = links.Where(l => string.Equals(l.Vpa, vpa.Address, StringComparison.OrdinalIgnoreCase)).OrderByDescending(l => l.IsDefault).FirstOrDefault()
                   ?? links.FirstOrDefault(l => l.IsDefault == "Y");
        return link == null ? null : Account(link.AccountNumber);
    }

    public string NewRrn() => (DateTime.Now.Year % 10).ToString() + DateTime.Now.DayOfYear.ToString("000") + DateTime.Now.Hour.ToString("00") + (Next() % 1000000).ToString("000000");
    public string NewTxnId() => "PRN" + Guid.NewGuid().ToString("N")[..14].ToUpperInvariant() + DateTime.Now.ToString("yyyyMMddHHmmssffff");

    public void SendSms(string to, string text) => AddSms(SmsSender, to, text);

    // each phone's inbox keeps its last 100 messages
    public void AddSms(string from, string to, string text)
    {
        Inbox.Add(new Sms { From = from, To = to, Text = text, Time = Stamp(DateTime.Now) });
        var mine = Inbox.Where(m => m.To == to).ToList();
        if (mine.Count > 100) Inbox.RemoveAll(mine.Take(mine.Count - 100).Contains);
    }

    public static string Mobile(string n)
    {
        if (string.IsNullOrWhiteSpace(n)) return null;
        var d = new string(n.Where(char.IsDigit).ToArray());
        return d.Length == 10 ? "91" + d : d;
    }

    public static string Money(decimal d) => d.ToString("0.00", CultureInfo.InvariantCulture);
    public static string Stamp(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

    public static bool TryAmount(string s, out decimal amount)
    {
        amount = 0;
        if (s == null) return false;
        s = s.Replace("₹", "").Replace("Rs.", "").Replace(",", "").Trim();
        return decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out amount) && amount > 0 && decimal.Round(amount, 2) == amount;
    }

    // ddMMyyyy, also accepting dd/MM/yyyy, dd-MM-yyyy and similar (only the digits count)
    public static DateTime? Date(string s)
    {
        if (string.IsNullOrWhiteSpace(s)) return null;
        var parts = s.Split(new[] { '/', '-', '.', ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length >= 3 && int.TryParse(parts[0], out var d) && int.TryParse(parts[1], out var m) && int.TryParse(parts[2], out var y))
        {
            if (m > 12 && d <= 12) (d, m) = (m, d);
            try { return new DateTime(y, m, d); } catch { return null; }
        }
        return DateTime.TryParseExact(s.Trim(), "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var r) ? r : null;
    }
}
