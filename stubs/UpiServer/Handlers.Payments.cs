// Stand-in for the bank's UPI server: address validation, pay, collect requests, blocks, beneficiaries, history, complaints.
using Newtonsoft.Json.Linq;

namespace UpiServer;

public static partial class Handlers
{
    public static JObject RequestUpiValidateAddress(JObject b)
    {
        var r = M(b);
        var p = Resolve(r.Payee?.Address, r.Payee?.Name, out var err);
        return p == null ? Fail(err, "ZH") : Ok(p.Name);
    }

    public static JObject ValidateTransactionAmountByVPA(JObject b)
    {
        var r = F(b);
        if (!CheckAmount(r.Amount, out _, out var fail)) return fail;
        return Resolve(r.VirtualId, null, out var err) == null ? Fail(err, "ZH") : Ok("Amount is within the limit");
    }

    public static JObject GetUpiPayment(JObject b)
    {
        var r = M(b);
        var payerVpa = S.VpaOf(r.PayerDetails?.Address);
        if (payerVpa == null) return Fail("Invalid payer Virtual ID", "ZH");
        var acc = OwnAccount(payerVpa.Mobile, r.PayerAccountDetails?.AccountNumber, out var err);
        if (acc == null) return Fail(err, "U17");
        if (!CheckAmount(Nz(r.Amount, r.Payee?.Amount), out var amount, out var fail)) return fail;
        if (State.TryAmount(r.MinAmount, out var min) && amount < min) return Fail($"Please pay at least Rs. {State.Money(min)}", "U15");
        var payee = Resolve(r.Payee?.Address, r.Payee?.Name, out err);
        if (payee == null) return Fail(err, "ZH");
        var t = NewTxn("PAY", r.TransactionId, payerVpa.Address, S.NameOfMobile(payerVpa.Mobile), payerVpa.Mobile,
            payee with { Type = Nz(r.Payee?.Type, "PERSON").ToUpperInvariant() }, amount, r.Note);
        (t.RefUrl, t.RefId) = (r.ReferenceUrl, r.ReferenceId);
        t.PayerAccount = acc.AccountNumber;
        if (CheckPin(acc, r) is { } pinFail) return Failed(t, pinFail);
        return Transfer(t, acc) ?? Paid(t, $"Payment of Rs. {State.Money(amount)} to {payee.Name} is successful");
    }

    // another customer pays from their VPA's account (admin side channel, no PIN)
    public static JObject PayFrom(string fromVpa, string toAddress, string amountText, string note)
    {
        var from = S.VpaOf(fromVpa);
        var acc = from == null ? null : S.CreditAccountOf(from);
        if (acc == null) return Fail("Invalid payer Virtual ID", "ZH");
        if (!CheckAmount(amountText, out var amount, out var fail)) return fail;
        var payee = Resolve(toAddress, null, out var err);
        if (payee == null) return Fail(err, "ZH");
        var t = NewTxn("PAY", null, from.Address, S.NameOfMobile(from.Mobile), from.Mobile, payee, amount, note);
        return Transfer(t, acc) ?? Paid(t, $"Payment of Rs. {State.Money(amount)} to {payee.Name} is successful");
    }

    // ---- collect requests ----
    static void ExpireCollects()
    {
        foreach (var c in S.Collects.Where(c => c.Status == "PENDING" && c.ExpiresAt < DateTime.Now))
        {
            c.Status = "EXPIRED";
            if (S.Txns.FirstOrDefault(t => t.Id == c.TxnRef) is { } t) (t.Status, t.Reason, t.ReasonCode) = ("FAILURE", "Collect request expired", "U69");
        }
    }

    // payer = who is asked to pay (must be on this server); payee = the requester (may be outside, then nothing is credited here)
    public static JObject NewCollect(string payerAddress, string payeeAddress, string payeeName, decimal amount, string note, int minutes)
    {
        var payer = S.VpaOf(payerAddress);
        if (payer == null || S.CustomerOf(payer.Mobile) == null) return Fail("Invalid payer Virtual ID", "ZH");
        var payee = Resolve(payeeAddress, payeeName, out var err);
        if (payee == null && S.VpaOf(payeeAddress) == null && VpaRx.IsMatch(payeeAddress ?? "") && !payeeAddress.EndsWith(Handle, StringComparison.OrdinalIgnoreCase))
            payee = new Payee(payeeAddress, Nz(payeeName, payeeAddress.Split('@')[0].Any(char.IsLetter) ? payeeAddress.Split('@')[0] : "UPI Customer"), null, null, "PERSON");
        if (payee == null) return Fail(err, "ZH");
        if (payee.Mobile == payer.Mobile) return Fail("You cannot request money from your own Virtual ID", "U16");
        if (S.Blocks.Any(x => x.Mobile == payer.Mobile && x.Scope == "COLLECT" && x.BlockedVpa.Equals(payee.Address, StringComparison.OrdinalIgnoreCase)))
            return Fail("The payer does not accept collect requests from you", "U18");
        var t = NewTxn("COLLECT", null, payer.Address, S.NameOfMobile(payer.Mobile), payer.Mobile, payee, amount, note);
        S.Txns.Add(t);
        var c = new Collect
        {
            TxnId = t.TransactionId, MessageId = t.MessageId, TxnRef = t.Id, PayerVpa = payer.Address, PayerName = t.PayerName, PayeeVpa = payee.Address,
            PayeeName = payee.Name, Amount = amount, Note = Nz(note), Status = "PENDING", ExpiresAt = DateTime.Now.AddMinutes(minutes > 0 ? minutes : 30)
        };
        S.Collects.Add(c);
        return Ok($"Collect request of Rs. {State.Money(amount)} sent to {payer.Address}").With("TransactionId", t.TransactionId).With("ReferenceId", t.Rrn);
    }

    // a collect request, or (PayerDetails.Address = a UMN) the payee executing a mandate
    public static JObject RequestUpiCollect(JObject b)
    {
        var r = M(b);
        if (S.Mandates.FirstOrDefault(m => m.Umn.Equals(Nz(r.PayerDetails?.Address), StringComparison.OrdinalIgnoreCase)) is { } mandate)
            return ExecuteMandate(mandate, r);
        var me = S.VpaOf(r.Payee?.Address);
        if (me == null || S.CustomerOf(me.Mobile) == null) return Fail("Invalid Virtual ID", "ZH");
        if (!CheckAmount(Nz(r.Amount, r.Payee?.Amount), out var amount, out var fail)) return fail;
        int.TryParse(r.CollectExpiryAfter, out var minutes);
        return NewCollect(r.PayerDetails?.Address, me.Address, null, amount, r.Note, minutes);
    }

    static object PendingView(Collect c) => new
    {
        TransactionId = c.TxnId, c.MessageId, CustomerRefId = S.Txns.FirstOrDefault(t => t.Id == c.TxnRef)?.Rrn ?? "", PayerAddress = c.PayerVpa,
        c.PayerName, PayeeAddress = c.PayeeVpa, c.PayeeName, ExpireOn = State.Stamp(c.ExpiresAt), Amount = State.Money(c.Amount), c.Note, MerchantRefId = ""
    };

    public static JObject GetPendingCollectRequests(JObject b)
    {
        ExpireCollects();
        var mobile = State.Mobile(F(b).MobileNumber);
        return Ok(null, S.Collects.Where(c => c.Status == "PENDING" && S.OwnsVpa(mobile, c.PayerVpa)).OrderByDescending(c => c.ExpiresAt).Select(PendingView).ToList());
    }

    public static JObject ResponseUpiCollect(JObject b)
    {
        ExpireCollects();
        var r = M(b);
        var c = S.Collects.FirstOrDefault(x => x.TxnId == Nz(r.TransactionId));
        if (c == null) return Fail("Collect request not found", "U68");
        if (c.Status != "PENDING") return Fail($"This collect request is already {c.Status.ToLowerInvariant()}", "U68");
        var t = S.Txns.First(x => x.Id == c.TxnRef);
        var payerMobile = S.VpaOf(c.PayerVpa)?.Mobile;
        if (r.IsCollectAccepted != true)
        {
            c.Status = "DECLINED";
            (t.Status, t.Reason, t.ReasonCode) = ("FAILURE", "Transaction Declined By Customer", "ZA");
            return Ok("Collect request declined successfully").With("TransactionId", t.TransactionId);
        }
        var acc = OwnAccount(payerMobile, r.PayerAccountDetails?.AccountNumber, out var err);
        if (acc == null) return Fail(err, "U17");
        if (CheckPin(acc, r) is { } pinFail) return pinFail;
        var fail = Transfer(t, acc);
        c.Status = fail == null ? "ACCEPTED" : "FAILED";
        return fail ?? Paid(t, $"Payment of Rs. {State.Money(t.Amount)} to {t.PayeeName} is successful");
    }

    // ---- blocks ----
    static JObject AddBlock(Flat r, string scope)
    {
        var mobile = State.Mobile(r.MobileNumber);
        var blocked = Nz(r.VirtualIdToBlock);
        if (S.CustomerOf(mobile) == null || blocked == "") return Fail("Unable to process your request, please try again.");
        if (!S.Blocks.Any(x => x.Mobile == mobile && x.Scope == scope && x.BlockedVpa.Equals(blocked, StringComparison.OrdinalIgnoreCase)))
            S.Blocks.Add(new Block { SerialNumber = (int)S.Next(), Mobile = mobile, Vpa = Nz(r.VirtualId), BlockedVpa = blocked, Scope = scope });
        if (scope == "COLLECT")
            foreach (var c in S.Collects.Where(c => c.Status == "PENDING" && S.OwnsVpa(mobile, c.PayerVpa) && c.PayeeVpa.Equals(blocked, StringComparison.OrdinalIgnoreCase)))
            {
                c.Status = "DECLINED";
                if (S.Txns.FirstOrDefault(t => t.Id == c.TxnRef) is { } t) (t.Status, t.Reason, t.ReasonCode) = ("FAILURE", "Transaction Declined By Customer", "ZA");
            }
        else
            foreach (var m in S.Mandates.Where(m => m.Status == "0" && S.OwnsVpa(mobile, m.PayerVpa) && m.PayeeVpa.Equals(blocked, StringComparison.OrdinalIgnoreCase)))
                m.Status = "6";
        return Ok($"{blocked} has been blocked successfully");
    }

    public static JObject RequestBlockCollectFromVirtualId(JObject b) => AddBlock(F(b), "COLLECT");

    public static JObject GetBlockedVirtualAddress(JObject b)
    {
        var mobile = State.Mobile(F(b).MobileNumber);
        return Ok(null, S.Blocks.Where(x => x.Mobile == mobile)
            .Select(x => new { SerialNumber = x.SerialNumber.ToString(), MobileNumber = x.Mobile, BlockedVirtualAddress = x.BlockedVpa }).ToList());
    }

    public static JObject UnblockVirtualAddress(JObject b)
    {
        var r = F(b);
        var mobile = State.Mobile(r.MobileNumber);
        var n = S.Blocks.RemoveAll(x => x.Mobile == mobile && (x.SerialNumber.ToString() == Nz(r.SerialNumber)
                                       || x.BlockedVpa.Equals(Nz(r.BlockedVirtualAddress), StringComparison.OrdinalIgnoreCase)));
        return n == 0 ? Fail("Blocked Virtual ID not found") : Ok($"{r.BlockedVirtualAddress} has been unblocked successfully");
    }

    // ---- favourite beneficiaries (unused fields are "NA") ----
    public static JObject GetFavoriteBeneficiary(JObject b)
    {
        var mobile = State.Mobile(F(b).MobileNumber);
        var list = S.Favorites.Where(f => f.MobileNumber == mobile).ToList();
        return list.Count == 0 ? FailList("No Favourite Beneficiary") : Ok(null, list);
    }

    static int EnumInt(string s, params string[] names) =>
        int.TryParse(s, out var i) ? i : Math.Max(0, Array.FindIndex(names, n => n.Equals(s, StringComparison.OrdinalIgnoreCase)));

    public static JObject AddFavoriteBeneficiary(JObject b)
    {
        var r = F(b);
        var mobile = State.Mobile(r.MobileNumber);
        if (S.CustomerOf(mobile) == null) return Fail("You are not registered with us");
        var f = new Favorite
        {
            MobileNumber = mobile, TransactionType = EnumInt(r.TransactionType), FavoriteType = EnumInt(r.FavoriteType, "Pay", "Collect"),
            FavoriteVirtualAddress = Nz(r.FavoriteVirtualAddress, "NA"), AccountNumber = Nz(r.AccountNumber, "NA"), Ifsc = Nz(r.Ifsc, "NA"),
            BeneficiaryMobileNumber = Nz(r.BeneficiaryMobileNumber, "NA"), Mmid = Nz(r.Mmid, "NA"), AadharNumber = Nz(r.AadharNumber, "NA"),
            Iin = Nz(r.Iin, "NA"), Amount = Nz(r.Amount, "NA"), Name = Nz(r.Name)
        };
        if (f.Name == "" || f.Name == "NA") return Fail("Please enter the beneficiary name");
        var mine = S.Favorites.Where(x => x.MobileNumber == mobile).ToList();
        if (mine.Any(x => x.Name.Equals(f.Name, StringComparison.OrdinalIgnoreCase))) return Fail("Beneficiary name already exists. Please enter a different name");
        if (mine.Any(x => x.FavoriteType == f.FavoriteType && x.TransactionType == f.TransactionType && x.FavoriteVirtualAddress.Equals(f.FavoriteVirtualAddress, StringComparison.OrdinalIgnoreCase)
                          && x.AccountNumber == f.AccountNumber && x.Ifsc.Equals(f.Ifsc, StringComparison.OrdinalIgnoreCase) && x.BeneficiaryMobileNumber == f.BeneficiaryMobileNumber
                          && x.AadharNumber == f.AadharNumber))
            return Fail("Beneficiary Already Exists");
        f.SerialNumber = (int)S.Next();
        S.Favorites.Add(f);
        return Ok($"Beneficiary {f.Name} added successfully");
    }

    public static JObject DeleteFavoriteBeneficiary(JObject b)
    {
        var r = F(b);
        var n = S.Favorites.RemoveAll(f => f.MobileNumber == State.Mobile(r.MobileNumber) && f.SerialNumber.ToString() == Nz(r.SerialNumber));
        return n == 0 ? Fail("Beneficiary not found") : Ok("Beneficiary deleted successfully");
    }

    // ---- history and status ----
    static object HistoryItem(Txn t, string mobile, bool debit) => new
    {
        ID = 0, VirtualId = debit ? t.PayerVpa : t.PayeeVpa, MobileNumber = mobile, Remark = t.Note ?? "", Name = debit ? t.PayeeName : t.PayerName,
        t.TransactionId, TransactionDate = State.Stamp(t.CreatedAt), ReferenceId = t.Rrn, CustomerRefNo = t.Rrn, TransactionType = t.Type,
        FlowType = debit ? "DEBIT" : "CREDIT", TransactionFlow = debit ? "Paid" : "Received", PayerAddress = t.PayerVpa ?? "", PayeeAddress = t.PayeeVpa ?? "",
        PayerName = t.PayerName ?? "", Amount = State.Money(t.Amount), Note = t.Note ?? "", ResponseCode = t.Status, ResponseMessage = t.ReasonCode ?? "",
        Response = t.Reason ?? (t.Status == "PENDING" ? "Transaction pending" : ""), PayerType = "PERSON", t.PayeeType, Reason = t.Reason ?? "",
        t.MessageId, ActualTxnDate = State.Stamp(t.CreatedAt)
    };

    // newest first; a transaction between two of the customer's own accounts shows once per side; failed payments only on the payer's side
    public static JObject TransactionHistory(JObject b)
    {
        ExpireCollects();
        var mobile = State.Mobile(F(b).MobileNumber);
        var list = new List<object>();
        foreach (var t in S.Txns.OrderByDescending(t => t.CreatedAt))
        {
            if (t.PayerMobile == mobile) list.Add(HistoryItem(t, mobile, true));
            if (t.PayeeMobile == mobile && (t.Status != "FAILURE" || t.Type == "COLLECT")) list.Add(HistoryItem(t, mobile, false));
        }
        return Ok(null, list);
    }

    static Txn FindTxn(string txnId, string rrn) =>
        S.Txns.LastOrDefault(t => !string.IsNullOrEmpty(rrn) && t.Rrn == rrn.Trim()) ?? S.Txns.LastOrDefault(t => !string.IsNullOrEmpty(txnId) && t.TransactionId == txnId.Trim());

    public static JObject TransactionStatus(JObject b)
    {
        var r = F(b);
        var t = FindTxn(r.TransactionId, r.CustomerRefNo);
        return t == null ? Fail("Transaction not found") : Ok(t.Reason ?? t.Status).With("ALBERIXTxnStatus", t.Status);
    }

    // ---- complaints ----
    public static JObject RegisterComplaint(JObject b)
    {
        var r = F(b);
        var mobile = State.Mobile(r.MobileNumber);
        var t = FindTxn(r.TransactionId, r.CustomerRefNo);
        var m = t == null ? S.Mandates.LastOrDefault(x => x.CustomerRefNumber == Nz(r.CustomerRefNo) || x.TransactionId == Nz(r.TransactionId)) : null;
        if (t != null && t.PayerMobile != mobile && t.PayeeMobile != mobile || t == null && (m == null || !S.OwnsVpa(mobile, m.PayerVpa) && !S.OwnsVpa(mobile, m.PayeeVpa)))
            return Fail("Transaction not found. Please check the customer reference number");
        var rrn = t?.Rrn ?? m.CustomerRefNumber;
        if (S.Complaints.FirstOrDefault(c => c.Rrn == rrn && c.Status == "OPEN") is { } open)
            return Fail($"A complaint is already registered for this transaction. Complaint reference number {open.Crn}");
        var failed = t?.Status == "FAILURE";
        var c = new Complaint
        {
            Crn = "CRN" + S.NewRrn(), Mobile = mobile, Vpa = Nz(r.VirtualId), Name = Nz(r.Name), TxnId = t?.TransactionId ?? m.TransactionId,
            MessageId = t?.MessageId ?? m.TransactionId, Rrn = rrn, TxnDate = State.Stamp(t?.CreatedAt ?? m.CreatedOn), Amount = Nz(r.Amount, State.Money(t?.Amount ?? m.Amount)),
            Reason = Nz(r.Reason), ReasonCode = Nz(r.ResponseCode), Remark = Nz(r.Remark), CreatedAt = DateTime.Now,
            Status = failed ? "CLOSED" : "OPEN",
            Message = failed ? "The transaction failed and your account was not debited. Complaint closed" : "Your complaint is under review"
        };
        S.Complaints.Add(c);
        return Ok($"Complaint registered successfully. Your complaint reference number is {c.Crn}").With("CustomerRefNo", c.Crn);
    }

    public static JObject ReqComplaint(JObject b) => RegisterComplaint(b);

    public static JObject RegisterComplaint_ALBERIX(JObject b)
    {
        var txn = b["Txn"] as JObject ?? new JObject();
        var adj = b["Complaint"] as JObject ?? new JObject();
        var (orgTxnId, orgRrn) = ((string)txn["orgTxnId"], (string)txn["orgRrn"]);
        var c = S.Complaints.LastOrDefault(x => x.Rrn == orgRrn || x.TxnId == orgTxnId);
        if (c == null) return Fail("Complaint not found for this transaction");
        (c.AdjFlag, c.AdjCode, c.AdjAmount) = ((string)adj["reqAdjFlag"], (string)adj["reqAdjCode"], (string)adj["reqAdjAmount"]);
        return Ok($"Complaint {c.Crn} raised with NPCI");
    }

    public static JObject GetComplaintList(JObject b)
    {
        var mobile = State.Mobile(F(b).MobileNumber);
        // none: not 000 (the app then says "No Complaint Found."); each complaint's status goes where the app's list shows it (ResponseCode)
        if (!S.Complaints.Any(c => c.Mobile == mobile)) return Fail("No Complaint Found.");
        return Ok("Success").With("Complaints", S.Complaints.Where(c => c.Mobile == mobile).OrderByDescending(c => c.CreatedAt).Select(c => new
        {
            ComplaintDate = State.Stamp(c.CreatedAt), VirtualId = c.Vpa, c.Name, ResponseCode = c.Status, c.Remark, TransactionId = c.TxnId,
            ReferenceNumber = c.Rrn, c.Amount, ComplaintStatus = c.Status, OrgTxnId = c.TxnId, OrgTxnMessageId = c.MessageId, OrgTxnDate = c.TxnDate
        }).ToList());
    }

    public static JObject GetComplaintDetails(JObject b)
    {
        var r = F(b);
        var c = S.Complaints.LastOrDefault(x => x.Rrn == Nz(r.CustomerRefNo)) ?? S.Complaints.LastOrDefault(x => x.TxnId == Nz(r.TransactionId));
        if (c == null) return Fail("Complaint not found");
        return Ok(c.Message).With("CustomerName", c.Name).With("Remarks", c.Remark).With("CRNNumber", c.Crn).With("ComplaintMessage", c.Message);
    }
}
