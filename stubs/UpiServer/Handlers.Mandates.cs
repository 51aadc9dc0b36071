// Stand-in for the bank's UPI server: one-time mandates (create, update, revoke, request, approve/decline, block, execute, lists).
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace UpiServer;

// Status: "0" waiting for the payer's approval, "1" active (payer created), "2" active (payer approved a request),
// "3" revoked, "4" executed, "5" expired, "6" declined
public static partial class Handlers
{
    static void ExpireMandates()
    {
        foreach (var m in S.Mandates)
        {
            if (m.Status is "1" or "2" && State.Date(m.EndDate) is { } end && end < DateTime.Today) m.Status = "5";
            if (m.Status == "0" && m.ExpiresAt < DateTime.Now) m.Status = "6";
        }
    }

    static object MandateView(Mandate m) => new
    {
        m.TransactionId, m.StartDate, m.EndDate, m.PayeeName, PayeeAddress = m.PayeeVpa, Amount = State.Money(m.Amount), UMN = m.Umn,
        m.Remarks, CreatedOn = State.Stamp(m.CreatedOn), m.Status, m.Frequency, PayerAccountNumber = m.PayerAccount ?? "", PayeeAccountNumber = m.PayeeAccount ?? "",
        PayerAddress = m.PayerVpa, m.PayerName, m.Creds, m.CustomerRefNumber, m.PayeeType, m.ShareToPayee, m.MerchantRefId
    };

    static string Ddmmyyyy(string s) => State.Date(s)?.ToString("ddMMyyyy");

    // CREATE (payer, with PIN), UPDATE (payer, with PIN), REVOKE (payer with PIN, or payee)
    public static JObject RequestMandate(JObject b)
    {
        ExpireMandates();
        var r = M(b);
        var op = Nz(r.MandateTxn?.type, r.TransactionType).ToUpperInvariant();
        var by = Nz(r.MandateTxn?.initiatedBy, "PAYER").ToUpperInvariant();
        if (op is "REVOKE" or "UPDATE")
        {
            var m = S.Mandates.FirstOrDefault(x => x.Umn.Equals(Nz(r.MandateReq?.umn), StringComparison.OrdinalIgnoreCase));
            if (m == null) return Fail("Mandate not found", "UM1");
            if (m.Status is not ("0" or "1" or "2")) return Fail("This mandate is no longer active", "UM2");
            if (op == "REVOKE" && by == "PAYEE")
            {
                if (!CalledByPayee(m, r)) return Fail("Only the payee can revoke this mandate", "UM3");
                m.Status = "3";
                return Ok("Mandate Revoked Successfully");
            }
            var payerVpa = S.VpaOf(m.PayerVpa);
            var acc = payerVpa == null ? null : OwnAccount(payerVpa.Mobile, Nz(r.PayerAccountDetails?.AccountNumber, m.PayerAccount), out _);
            if (acc == null || acc.AccountNumber != m.PayerAccount) return Fail("Only the payer can change this mandate", "U17");
            if (CheckPin(acc, r) is { } pinFail) return pinFail;
            if (op == "REVOKE") { m.Status = "3"; return Ok("Mandate Revoked Successfully"); }
            if (!CheckAmount(Nz(r.Amount, r.Payee?.Amount), out var newAmount, out var fail)) return fail;
            var (start, end) = (Ddmmyyyy(r.MandateReq?.Validity?.start) ?? m.StartDate, Ddmmyyyy(r.MandateReq?.Validity?.end) ?? m.EndDate);
            if (State.Date(end) < State.Date(start) || State.Date(end) < DateTime.Today) return Fail("Invalid mandate validity dates");
            (m.Amount, m.StartDate, m.EndDate) = (newAmount, start, end);
            if (!string.IsNullOrWhiteSpace(r.Note)) m.Remarks = r.Note.Trim();
            return Ok("Mandate Updated Successfully").With("TransactionId", m.TransactionId);
        }
        if (op != "CREATE" && op != "COLLECT") return Fail("Unsupported mandate operation");
        var payer = S.VpaOf(r.PayerDetails?.Address);
        if (payer == null) return Fail("Invalid payer Virtual ID", "ZH");
        var account = OwnAccount(payer.Mobile, r.PayerAccountDetails?.AccountNumber ?? r.MandateReq?.acNum, out var err);
        if (account == null) return Fail(err, "U17");
        if (account.AccountType == "UOD") return Fail("Mandate can not be created with OD Account. Please select different account type.");
        var created = NewMandate(r, payer.Address, r.Payee?.Address, r.Payee?.Name, "PAYER", out var mandate);
        if (created != null) return created;
        if (mandate.PayeeAccount == account.AccountNumber) return Fail("Payer and payee account cannot be the same", "U16");
        if (CheckPin(account, r) is { } pf) return pf;
        (mandate.PayerAccount, mandate.Status) = (account.AccountNumber, "1");
        S.Mandates.Add(mandate);
        return Ok("Mandate Created Successfully").With("TransactionId", mandate.TransactionId).With("ReferenceId", mandate.CustomerRefNumber)
            .With("CustomerRefNo", mandate.CustomerRefNumber);
    }

    // builds (does not store) a mandate from payer to payee with the request's amount, validity and remarks; null or the failure answer
    static JObject NewMandate(MainReq r, string payerAddress, string payeeAddress, string payeeName, string by, out Mandate m)
    {
        m = null;
        var payer = S.VpaOf(payerAddress);
        if (payer == null) return Fail("Invalid payer Virtual ID", "ZH");
        var payee = Resolve(payeeAddress, payeeName, out var err);
        if (payee == null) return Fail(err, "ZH");
        if (payee.Account == null) return Fail("Mandates can only be set up for Virtual IDs of this bank", "ZH");
        if (payee.Address.Equals(payer.Address, StringComparison.OrdinalIgnoreCase))
            return Fail("You cannot use your own virtual address", "U16");
        if (!CheckAmount(Nz(r.Amount, r.Payee?.Amount), out var amount, out var fail)) return fail;
        var (start, end) = (Ddmmyyyy(r.MandateReq?.Validity?.start) ?? DateTime.Today.ToString("ddMMyyyy"), Ddmmyyyy(r.MandateReq?.Validity?.end));
        if (end == null || State.Date(end) < State.Date(start) || State.Date(end) < DateTime.Today) return Fail("Invalid mandate validity dates");
        var umn = Guid.NewGuid().ToString("N") + Handle;
        m = new Mandate
        {
            Umn = umn, TransactionId = Nz(r.TransactionId, null) ?? S.NewTxnId(), CustomerRefNumber = S.NewRrn(), PayerVpa = payer.Address,
            PayerName = S.NameOfMobile(payer.Mobile), PayeeVpa = payee.Address, PayeeName = payee.Name, PayeeAccount = payee.Account.AccountNumber,
            PayeeType = Nz(r.Payee?.Type, "PERSON"), StartDate = start, EndDate = end, Remarks = Nz(r.Note), InitiatedBy = by,
            ShareToPayee = Nz(r.MandateTxn?.shareToPayee, "N"), Amount = amount, Seq = S.Next(), CreatedOn = DateTime.Now,
            Creds = Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes($"{umn}|{payer.Address}|{payee.Address}|{State.Money(amount)}|{start}|{end}")))
        };
        return null;
    }

    // the payee takes the money of an active mandate (RequestUpiCollect with PayerDetails.Address = UMN); no PIN, the mandate is the consent
    static JObject ExecuteMandate(Mandate m, MainReq r)
    {
        ExpireMandates();
        if (m.Status is not ("1" or "2")) return Fail("This mandate is not active", "UM2");
        var payeeMobile = S.VpaOf(m.PayeeVpa)?.Mobile;
        if (!CalledByPayee(m, r)) return Fail("Only the payee of this mandate can execute it", "UM3");
        if (State.Date(m.StartDate) > DateTime.Today) return Fail("This mandate can be executed from " + State.Date(m.StartDate)?.ToString("dd/MM/yyyy"), "UM4");
        if (!State.TryAmount(Nz(r.Amount, State.Money(m.Amount)), out var amount) || amount > m.Amount) return Fail("Amount exceeds the mandate amount", "UM5");
        var from = S.Account(m.PayerAccount);
        if (from == null) return Fail("The payer account of this mandate is no longer available", "U17");
        var payee = new Payee(m.PayeeVpa, m.PayeeName, payeeMobile, S.Account(m.PayeeAccount) ?? S.CreditAccountOf(S.VpaOf(m.PayeeVpa)), m.PayeeType);
        var t = NewTxn("MANDATE", r.TransactionId, m.PayerVpa, m.PayerName, S.VpaOf(m.PayerVpa)?.Mobile ?? from.Mobile, payee, amount, Nz(r.Note, m.Remarks));
        t.Umn = m.Umn;
        if (Transfer(t, from) is { } fail) return fail;
        if (m.Frequency == "ONETIME") m.Status = "4";
        return Paid(t, $"Mandate executed successfully. Rs. {State.Money(amount)} received from {m.PayerVpa}");
    }

    // the payee's own calls (execute, revoke) carry no PIN: the caller is the phone's number (PayerDeviceDetails.MOBILE) and the payee address
    static bool CalledByPayee(Mandate m, MainReq r)
    {
        var payeeMobile = S.VpaOf(m.PayeeVpa)?.Mobile;
        var caller = State.Mobile(r.PayerDeviceDetails?.MOBILE) ?? S.VpaOf(r.Payee?.Address)?.Mobile;
        return payeeMobile != null && caller == payeeMobile && S.OwnsVpa(payeeMobile, r.Payee?.Address);
    }

    static IEnumerable<Mandate> MandatesOf(string mobile) =>
        S.Mandates.Where(m => S.OwnsVpa(mobile, m.PayerVpa) || S.OwnsVpa(mobile, m.PayeeVpa)).OrderByDescending(m => m.Seq);

    // without PayeeAddress (the active tab): the mandates this customer pays; with it (the completed tab): also those paid to the customer
    public static JObject GetUpiMandateList(JObject b)
    {
        ExpireMandates();
        var r = F(b);
        var mobile = State.Mobile(r.MobileNumber);
        return Ok(null, MandatesOf(mobile).Where(m => m.Status is "1" or "2" or "3" or "4" or "5" && (!string.IsNullOrWhiteSpace(r.PayeeAddress) || S.OwnsVpa(mobile, m.PayerVpa)))
            .Select(MandateView).ToList());
    }

    // active mandates paying this customer (PayeeAddress = "vpa1,vpa2,"): the payee may execute (RequestUpiCollect with the UMN) or revoke them
    public static JObject GetUpiPendingMandateList(JObject b)
    {
        ExpireMandates();
        var vpas = Nz(F(b).PayeeAddress).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        return Ok(null, S.Mandates.Where(m => m.Status is "1" or "2" && vpas.Contains(m.PayeeVpa, StringComparer.OrdinalIgnoreCase))
            .OrderByDescending(m => m.Seq).Select(MandateView).ToList());
    }

    public static JObject GetUpiAccountDetailsByUmn(JObject b)
    {
        ExpireMandates();
        var m = S.Mandates.FirstOrDefault(x => x.Umn.Equals(Nz(F(b).Umn), StringComparison.OrdinalIgnoreCase));
        return m == null ? FailList("Mandate not found") : Ok(null, new[] { MandateView(m) });
    }

    // payee asks a payer for a mandate; waits for the payer (expiry = CollectExpiryAfter days, default 1)
    public static JObject RequestUpiCollectMandate(JObject b)
    {
        var r = M(b);
        var me = S.VpaOf(r.Payee?.Address);
        if (me == null || S.CustomerOf(me.Mobile) == null) return Fail("Invalid Virtual ID", "ZH");
        int.TryParse(r.CollectExpiryAfter, out var days);
        return RequestMandateFrom(r, r.PayerDetails?.Address, me.Address, days);
    }

    public static JObject RequestMandateFrom(MainReq r, string payerAddress, string payeeAddress, int days)
    {
        ExpireMandates();
        var payer = S.VpaOf(payerAddress);
        if (payer == null || S.CustomerOf(payer.Mobile) == null) return Fail("Invalid payer Virtual ID", "ZH");
        if (S.Blocks.Any(x => x.Mobile == payer.Mobile && x.Scope == "MANDATE" && x.BlockedVpa.Equals(payeeAddress, StringComparison.OrdinalIgnoreCase)))
            return Fail("The payer does not accept mandate requests from you", "U18");
        if (NewMandate(r, payer.Address, payeeAddress, null, "PAYEE", out var m) is { } fail) return fail;
        if (m.PayeeAccount != null && S.Account(m.PayeeAccount)?.Mobile == payer.Mobile) return Fail("You cannot request a mandate from your own Virtual ID", "U16");
        (m.Status, m.ExpiresAt) = ("0", DateTime.Now.AddDays(days > 0 ? days : 1));
        S.Mandates.Add(m);
        return Ok($"Mandate request of Rs. {State.Money(m.Amount)} sent to {payer.Address}").With("TransactionId", m.TransactionId).With("ReferenceId", m.CustomerRefNumber);
    }

    public static JObject GetPendingCollectMandateRequests(JObject b)
    {
        ExpireMandates();
        var mobile = State.Mobile(F(b).MobileNumber);
        return Ok(null, S.Mandates.Where(m => m.Status == "0" && S.OwnsVpa(mobile, m.PayerVpa)).OrderByDescending(m => m.Seq).Select(m => new
        {
            m.TransactionId, MessageId = m.TransactionId, CustomerRefId = m.CustomerRefNumber, PayerAddress = m.PayerVpa, m.PayerName, PayeeAddress = m.PayeeVpa,
            m.PayeeName, ExpireOn = State.Stamp(m.ExpiresAt), Amount = State.Money(m.Amount), Note = m.Remarks, m.MerchantRefId
        }).ToList());
    }

    public static JObject ResponseUpiCollectMandate(JObject b)
    {
        ExpireMandates();
        var r = M(b);
        var m = S.Mandates.FirstOrDefault(x => x.TransactionId == Nz(r.TransactionId) && x.Status == "0");
        if (m == null) return Fail("Mandate request not found or already answered", "UM1");
        if (r.IsCollectAccepted != true) { m.Status = "6"; return Ok("Mandate request declined successfully"); }
        var acc = OwnAccount(S.VpaOf(m.PayerVpa)?.Mobile, r.PayerAccountDetails?.AccountNumber, out var err);
        if (acc == null) return Fail(err, "U17");
        if (acc.AccountNumber == m.PayeeAccount) return Fail("Payer and payee account cannot be the same", "U16");
        if (CheckPin(acc, r) is { } pinFail) return pinFail;
        (m.PayerAccount, m.Status) = (acc.AccountNumber, "2");
        return Ok("Mandate approved successfully").With("TransactionId", m.TransactionId);
    }

    public static JObject RequestBlockCollectMandateFromVirtualId(JObject b) => AddBlock(F(b), "MANDATE");
}
