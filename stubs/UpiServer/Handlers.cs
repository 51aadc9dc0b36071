// Stand-in for the bank's UPI server: request shapes the app sends, answer envelopes, and the checks and money moves shared by the endpoints.
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace UpiServer;

// every flat request the app sends (UpiCommonRequest, UpiLoginRequest, UpiRegisterUserRequest, favourites, complaints...), all as strings
public class Flat
{
    public string VirtualId, MobileNumber, AccountType, AccountNumber, SerialNumber, Status, VirtualIdToBlock, GcmToken, PspPin, AppVersion,
        DeviceId, Imei, DeviceBindingGuid, OldPspPin, NewPspPin, SecurityQuestionId, SecurityAnswer, FirstName, MiddleName, LastName,
        DateOfBirth, BirthDate, Gender, Email, AadhaarNumber, AppOs, Ifsc, RequestType, Challenge, ApplicationId, Amount, PayeeAddress,
        TransactionId, MessageId, CustomerRefNo, TransactionDate, DisputeType, Umn, BlockedVirtualAddress, Name, Remark, Reason, ResponseCode,
        TransactionType, FavoriteVirtualAddress, FavoriteType, BeneficiaryMobileNumber, Mmid, AadharNumber, Iin, MaskedAccountNumber, CustomerName;
}

// UpiMainRequest
public class MainReq
{
    public string TransactionId, MessageId, Note, ReferenceId, CollectExpiryAfter, TransactionType, CardNumber, CardExpiryDate, MobRegFormat,
        Amount, MinAmount, ReferenceUrl;
    public bool? IsCollectAccepted, IsPreApproved;
    public Party PayerDetails;
    public AccountDetails PayerAccountDetails;
    public DeviceDetails PayerDeviceDetails;
    public MandateReqDetails MandateReq;
    public MandateTxnDetails MandateTxn;
    public List<CredDetail> CredDetails, NewCredDetails;
    public List<PayeeDetail> PayeeDetails;
    public PayeeDetail Payee => PayeeDetails?.FirstOrDefault();
}
public class Party { public string Address, Name, Type, Code; }
public class PayeeDetail : Party { public AccountDetails PayeeAccountDetails; public string Amount; }
public class AccountDetails { public string AddressType, Ifsc, AccountType, AccountNumber, Mmid, MobileNumber, CardNumber, Iin; }
public class DeviceDetails { public string MOBILE, ID; }
public class CredDetail { public string type, subType; public CredData data; }
public class CredData { public string code, ki, type, hmac, encryptedBase64String; }
public class MandateReqDetails { public ValidityDetails Validity; public string umn, IFSC, acNum; }
public class ValidityDetails { public string start, end; }
public class MandateTxnDetails { public string type, initiatedBy, initiationMode, isSEBI, shareToPayee; }

// who receives a payment; Account null = outside this bank network (nothing to credit here)
public record Payee(string Address, string Name, string Mobile, BankAccount Account, string Type);

public static partial class Handlers
{
    public static State S;
    const decimal Limit = 100000m;
    public const string WrongPin = "Invalid / Incorrect UPI Pin", PinLocked = "No of PIN tries";
    static readonly Regex VpaRx = new(@"^([a-zA-Z0-9_\-\.]+)@([a-zA-Z]+)$");

    // ---- envelopes ----
    static JObject Ok(string text, object response = null) => new()
    {
        ["ResponseCode"] = "000", ["ResponseMessage"] = response == null ? text : "Success",
        ["Response"] = response == null ? text : JToken.FromObject(response)
    };
    static JObject Fail(string text, string npci = null, string code = "100") => new()
    { ["ResponseCode"] = code, ["ResponseMessage"] = npci == null ? text : npci + "|" + text, ["Response"] = text };
    static JObject FailList(string text) => new() { ["ResponseCode"] = "100", ["ResponseMessage"] = text, ["Response"] = new JArray() };
    static JObject With(this JObject o, string name, object value) { o[name] = value == null ? JValue.CreateNull() : JToken.FromObject(value); return o; }

    static Flat F(JObject b) => b.ToObject<Flat>();
    static MainReq M(JObject b) => b.ToObject<MainReq>();
    static string Nz(string s, string d = "") => string.IsNullOrWhiteSpace(s) ? d : s.Trim();
    static string Handle => "@" + S.Handle;

    // ---- accounts and credentials ----
    static CredDetail Cred(MainReq r, params string[] subTypes) =>
        (r.CredDetails ?? new()).Concat(r.NewCredDetails ?? new())
        .FirstOrDefault(c => subTypes.Contains(c.subType, StringComparer.OrdinalIgnoreCase) && !string.IsNullOrEmpty(c.data?.encryptedBase64String));

    // the customer's own linked, active account; error text otherwise
    static BankAccount OwnAccount(string mobile, string number, out string error)
    {
        error = null;
        var a = S.Account(number);
        var link = a == null ? null : S.Links.FirstOrDefault(l => l.Mobile == mobile && l.AccountNumber == a.AccountNumber);
        if (a == null || a.Mobile != mobile) error = "Invalid account details";
        else if (link == null) error = "Account is not linked to your Virtual ID";
        else if (link.Status != "1") error = "Account is inactive. Please activate it in My Accounts";
        return error == null ? a : null;
    }

    // null when the UPI PIN in the request's MPIN credBlock is right, else the failure answer (3 wrong tries lock the PIN until it is set again)
    static JObject CheckPin(BankAccount a, MainReq r)
    {
        if (a.UpiPin == null) return Fail("UPI PIN is not set for this account. Please set your UPI PIN first", "ZH");
        if (a.PinTries >= 3) return Fail(PinLocked, "Z6");
        var pin = Crypto.Open(S, Cred(r, "MPIN"));
        if (pin == null) return Fail("Your UPI PIN could not be read. Please try again", "XH");
        if (pin != a.UpiPin) return ++a.PinTries >= 3 ? Fail(PinLocked, "Z6") : Fail(WrongPin, "ZM");
        a.PinTries = 0;
        return null;
    }

    static bool CheckAmount(string s, out decimal amount, out JObject fail)
    {
        fail = null;
        if (!State.TryAmount(s, out amount)) fail = Fail("Please enter a valid amount", "U15");
        else if (amount > Limit) fail = Fail("Amount exceeds the per transaction limit of Rs. 1,00,000", "U14");
        return fail == null;
    }

    // payee address forms the app builds: vpa@handle, acc@IFSC.ifsc.x, 91mobile@MMID.mmid.x, aadhaar@IIN.iin.x, aadhaar@aadhaar.x
    static Payee Resolve(string address, string givenName, out string error)
    {
        error = null;
        address = address?.Trim();
        if (string.IsNullOrEmpty(address) || !address.Contains('@')) { error = "Please enter a valid Virtual ID"; return null; }
        var at = address.LastIndexOf('@');
        var (id, dom) = (address[..at], address[(at + 1)..]);
        var parts = dom.Split('.');
        BankAccount acc = null;
        if (parts.Length >= 2 && parts[1].Equals("ifsc", StringComparison.OrdinalIgnoreCase))
        {
            acc = S.Accounts.FirstOrDefault(a => a.AccountNumber == id && a.Ifsc.Equals(parts[0], StringComparison.OrdinalIgnoreCase));
            if (acc == null && S.BankOf(parts[0]) == null)
                return new Payee(address, Nz(givenName, "Beneficiary"), null, null, "PERSON");
            if (acc == null) error = "Invalid beneficiary account number or IFSC";
        }
        else if (parts.Length >= 2 && parts[1].Equals("mmid", StringComparison.OrdinalIgnoreCase))
        {
            acc = S.Accounts.FirstOrDefault(a => a.Mobile == State.Mobile(id) && a.Mmid == parts[0]);
            if (acc == null) error = "Invalid mobile number or MMID";
        }
        else if (parts.Length >= 2 && parts[1].Equals("iin", StringComparison.OrdinalIgnoreCase))
        {
            acc = S.Accounts.FirstOrDefault(a => a.Aadhaar == id && S.BankOf(a.Ifsc)?.Iin == parts[0]);
            if (acc == null) error = "Invalid Aadhaar number or IIN";
        }
        else if (parts[0].Equals("aadhaar", StringComparison.OrdinalIgnoreCase) && parts.Length >= 2)
        {
            var all = S.Accounts.Where(a => a.Aadhaar == id).ToList();
            acc = all.FirstOrDefault(a => S.Links.Any(l => l.AccountNumber == a.AccountNumber && l.IsDefault == "Y")) ?? all.FirstOrDefault();
            if (acc == null) error = "Invalid Aadhaar number";
        }
        else
        {
            var vpa = VpaRx.IsMatch(address) ? S.VpaOf(address) : null;
            if (vpa == null) { error = "Invalid Virtual ID"; return null; }
            acc = S.CreditAccountOf(vpa);
            if (acc == null) { error = "The payee has no active bank account linked to this Virtual ID"; return null; }
            return new Payee(vpa.Address, S.NameOfMobile(vpa.Mobile), vpa.Mobile, acc, "PERSON");
        }
        return error != null ? null : new Payee(address, Nz(S.NameOfMobile(acc.Mobile), acc.CustomerName), acc.Mobile, acc, "PERSON");
    }

    static Txn NewTxn(string type, string clientTxnId, string payerVpa, string payerName, string payerMobile, Payee payee, decimal amount, string note) =>
        new()
        {
            Id = S.NewTxnId(), TransactionId = Nz(clientTxnId, null) ?? S.NewTxnId(), MessageId = S.NewTxnId(), Rrn = S.NewRrn(), Type = type,
            PayerVpa = payerVpa, PayerName = payerName, PayerMobile = payerMobile, PayeeVpa = payee.Address, PayeeName = payee.Name,
            PayeeMobile = payee.Mobile, PayeeAccount = payee.Account?.AccountNumber, PayeeType = payee.Type, Amount = amount, Note = Nz(note),
            Status = "PENDING", CreatedAt = DateTime.Now
        };

    // moves the money of a (pending) transaction; null on success, else the failure answer (the transaction is marked failed)
    static JObject Transfer(Txn t, BankAccount from)
    {
        t.PayerAccount = from.AccountNumber;
        if (t.PayeeAccount == from.AccountNumber) return Failed(t, Fail("Payer and payee account cannot be the same", "U16"));
        if (from.Balance < t.Amount) return Failed(t, Fail("Insufficient balance in your account", "Z9"));
        from.Balance -= t.Amount;
        var to = S.Account(t.PayeeAccount);
        if (to != null) to.Balance += t.Amount;
        t.Status = "SUCCESS";
        t.ApprovalNumber = Random.Shared.Next(100000, 999999).ToString();
        t.Reason = "Transaction successful";
        if (!S.Txns.Contains(t)) S.Txns.Add(t);
        return null;
    }

    static JObject Failed(Txn t, JObject fail)
    {
        t.Status = "FAILURE";
        t.Reason = (string)fail["Response"];
        t.ReasonCode = ((string)fail["ResponseMessage"]).Split('|')[0];
        if (!S.Txns.Contains(t)) S.Txns.Add(t);
        return fail.With("TransactionId", t.TransactionId).With("ReferenceId", t.Rrn).With("CustomerRefNo", t.Rrn);
    }

    static JObject Paid(Txn t, string text) =>
        Ok(text).With("TransactionId", t.TransactionId).With("ReferenceId", t.Rrn).With("CustomerRefNo", t.Rrn).With("ApprovalNumber", t.ApprovalNumber);

    static List<object> CredsAllowed(BankAccount a)
    {
        var list = new List<object>
        {
            new { type = "PIN", subType = "MPIN", dType = "NUM", dLength = "6" },
            new { type = "OTP", subType = "SMS", dType = "NUM", dLength = "6" }
        };
        if (S.BankOf(a.Ifsc)?.MobRegFormat == "FORMAT2") list.Add(new { type = "PIN", subType = "ATMPIN", dType = "NUM", dLength = "4" });
        return list;
    }
}
