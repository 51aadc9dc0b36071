// Stand-in for the bank's UPI server: VPAs, banks, bank accounts and their links, OTPs, UPI PIN set/change, balance enquiry.
using Newtonsoft.Json.Linq;

namespace UpiServer;

public static partial class Handlers
{
    // the mobile number a PIN/account request is made for
    static string RequesterMobile(MainReq r) =>
        State.Mobile(r.PayerAccountDetails?.MobileNumber) ?? State.Mobile(r.PayerDeviceDetails?.MOBILE) ?? S.VpaOf(r.PayerDetails?.Address)?.Mobile;

    static bool VpaTaken(string vpa, string mobile) =>
        S.Vpas.Any(v => v.Address.Equals(vpa, StringComparison.OrdinalIgnoreCase)
                         && (v.DeregisteredAt != null ? v.DeregisteredAt > DateTime.Now.AddYears(-2) : v.Mobile != mobile));

    public static JObject CheckValidateAddressAvailability(JObject b)
    {
        var r = F(b);
        var mobile = State.Mobile(r.MobileNumber);
        var vpa = Nz(r.VirtualId);
        if (!VpaRx.IsMatch(vpa) || !vpa.EndsWith(Handle, StringComparison.OrdinalIgnoreCase)) return Fail("Please enter a valid Virtual ID", code: "101");
        if (!VpaTaken(vpa, mobile)) return Ok("Virtual ID Available");
        var baseName = new string((Nz(r.FirstName) + Nz(r.LastName)).Where(char.IsLetterOrDigit).ToArray()).ToLowerInvariant();
        if (baseName == "") baseName = vpa[..vpa.IndexOf('@')];
        var suggestions = new List<string>();
        foreach (var s in new[] { baseName, baseName + mobile?[^4..], baseName + new string(Nz(r.BirthDate).Where(char.IsDigit).Take(4).ToArray()) }
                     .Concat(Enumerable.Range(0, 20).Select(_ => baseName + Random.Shared.Next(10, 999))))
            if (s.Length <= 15 && !VpaTaken(s + Handle, mobile) && !suggestions.Contains(s + Handle) && suggestions.Count < 3) suggestions.Add(s + Handle);
        return Fail("Virtual ID is not available").With("Suggestions", suggestions);
    }

    public static JObject GetUpiListAccountProvider(JObject b) =>
        Ok("Success").With("AccountProviders", S.Banks.Select(x => new
        {
            name = x.Name, iin = x.Iin, ifsc = x.Ifsc, active = x.Active ? "Y" : "N", activeSpecified = true, url = "", spocName = "", spocEmail = "",
            spocPhone = "", prods = "AEPS,IMPS,UPI", lastModifedTs = "", mobRegFormat = x.MobRegFormat
        }));

    static object AccountView(BankAccount a, Link l) => new
    {
        ID = l?.Id ?? 0, VirtualId = l?.Vpa ?? "", MobileNumber = a.Mobile, BankName = S.BankOf(a.Ifsc)?.Name ?? "", a.AccountType, a.AccountNumber,
        a.MaskedAccountNumber, a.CustomerName, a.Ifsc, a.Mmid, a.Aeba, Mbeba = a.UpiPin != null ? "Y" : "N", IsDefault = l?.IsDefault ?? "N",
        Status = l?.Status ?? "1", AccountBalance = "", LedgerAccountBalance = "", CredsAllowed = CredsAllowed(a),
        MobRegFormat = S.BankOf(a.Ifsc)?.MobRegFormat ?? "FORMAT1"
    };

    // core-banking accounts of this mobile at the bank named by PayerAccountDetails.Ifsc (the first 4 letters count)
    public static JObject GetUpiListAccount(JObject b)
    {
        var r = M(b);
        var mobile = RequesterMobile(r);
        var bank = S.BankOf(r.PayerAccountDetails?.Ifsc);
        if (bank == null) return Fail("Please select a valid bank");
        if (!bank.Active) return Fail($"{bank.Name} is not live on UPI at the moment");
        var list = S.Accounts.Where(a => a.Mobile == mobile && S.BankOf(a.Ifsc) == bank)
            .Select(a => AccountView(a, S.Links.FirstOrDefault(l => l.AccountNumber == a.AccountNumber))).ToList();
        return list.Count == 0 ? Fail($"No account found with {bank.Name} for your mobile number").With("Accounts", new JArray())
            : Ok("Success").With("Accounts", list);
    }

    public static JObject RegisterAccount(JObject b)
    {
        var r = F(b);
        var mobile = State.Mobile(r.MobileNumber);
        if (S.CustomerOf(mobile) == null) return Fail("You are not registered with us");
        var a = S.Account(r.AccountNumber);
        if (a == null || a.Mobile != mobile) return Fail("Invalid account details");
        var vpa = Nz(r.VirtualId);
        if (!VpaRx.IsMatch(vpa) || !vpa.EndsWith(Handle, StringComparison.OrdinalIgnoreCase)) return Fail("Please enter a valid Virtual ID");
        if (VpaTaken(vpa, mobile)) return Fail("Virtual ID is not available");
        if (S.Links.FirstOrDefault(l => l.AccountNumber == a.AccountNumber) is { } old)
            return Fail($"This account is already linked to {old.Vpa}");
        if (S.VpaOf(vpa) == null) S.Vpas.Add(new Vpa { Address = vpa, Mobile = mobile });
        S.Links.Add(new Link { Id = (int)S.Next(), Vpa = S.VpaOf(vpa).Address, AccountNumber = a.AccountNumber, Mobile = mobile,
            IsDefault = S.Links.Any(l => l.Mobile == mobile) ? "N" : "Y" });
        return Ok($"Account {a.MaskedAccountNumber} linked successfully to {vpa}");
    }

    public static JObject GetRegisteredAccount(JObject b)
    {
        var mobile = State.Mobile(F(b).MobileNumber);
        var list = S.Links.Where(l => l.Mobile == mobile).OrderByDescending(l => l.IsDefault).ThenBy(l => l.Id)
            .Select(l => AccountView(S.Account(l.AccountNumber), l)).ToList();
        return list.Count == 0 ? FailList("Failure") : Ok(null, list);
    }

    static Link LinkOf(Flat r) =>
        S.Links.FirstOrDefault(l => l.Mobile == State.Mobile(r.MobileNumber) && l.AccountNumber == Nz(r.AccountNumber)
                                    && (string.IsNullOrEmpty(r.VirtualId) || l.Vpa.Equals(r.VirtualId.Trim(), StringComparison.OrdinalIgnoreCase)));

    // Status 1 = active, 0 = inactive
    public static JObject SetAccountStatus(JObject b)
    {
        var r = F(b);
        var l = LinkOf(r);
        if (l == null) return Fail("Account is not linked to your Virtual ID");
        var active = r.Status is "1" or "Active";
        if (!active && l.IsDefault == "Y") return Fail("You can not set your default account as inactive");
        l.Status = active ? "1" : "0";
        return Ok(active ? "Account status set to active successfully!" : "Account status set to inactive successfully!");
    }

    public static JObject SetDefaultAccount(JObject b)
    {
        var r = F(b);
        var l = LinkOf(r);
        if (l == null) return Fail("Account is not linked to your Virtual ID");
        if (l.Status != "1") return Fail("You can not set Inactive Account as Default !!!");
        foreach (var x in S.Links.Where(x => x.Mobile == l.Mobile)) x.IsDefault = x == l ? "Y" : "N";
        return Ok("Default account set successfully!");
    }

    // the VPA can not be used again for 2 years; its account links go
    public static JObject DeRegisterUserByVirtualId(JObject b)
    {
        var r = F(b);
        var mobile = State.Mobile(r.MobileNumber);
        var v = S.VpaOf(r.VirtualId);
        if (v == null || v.Mobile != mobile) return Fail("Invalid Virtual ID");
        if (S.CustomerOf(mobile)?.Vpa?.Equals(v.Address, StringComparison.OrdinalIgnoreCase) == true) return Fail("You cannot delete this virtual id!");
        var gone = S.Links.Where(l => l.Vpa.Equals(v.Address, StringComparison.OrdinalIgnoreCase)).ToList();
        S.Links.RemoveAll(gone.Contains);
        if (gone.Any(l => l.IsDefault == "Y") && S.Links.FirstOrDefault(l => l.Mobile == mobile && l.Status == "1") is { } next) next.IsDefault = "Y";
        v.DeregisteredAt = DateTime.Now;
        return Ok($"Virtual ID {v.Address} deregistered successfully");
    }

    public static JObject DeRegisterUserByAccountNo(JObject b)
    {
        var l = LinkOf(F(b));
        if (l == null) return Fail("Account is not linked to your Virtual ID");
        if (l.IsDefault == "Y") return Fail("You cannot Delink your Default Account!");
        S.Links.Remove(l);
        return Ok("Delinked Account Successfully!");
    }

    // a 6-digit OTP for (mobile, account), valid 10 minutes, sent by SMS to the account's mobile
    public static JObject GetUpiOTP(JObject b)
    {
        var r = M(b);
        var a = S.Account(r.PayerAccountDetails?.AccountNumber);
        if (a == null || a.Mobile != RequesterMobile(r)) return Fail("Invalid account details");
        var otp = new Otp { Mobile = a.Mobile, AccountNumber = a.AccountNumber, Code = Random.Shared.Next(0, 1000000).ToString("000000"), ExpiresAt = DateTime.Now.AddMinutes(10) };
        S.Otps.RemoveAll(o => o.AccountNumber == a.AccountNumber);
        S.Otps.Add(otp);
        S.SendSms(a.Mobile, $"{otp.Code} is your OTP to set the UPI PIN of your {S.BankOf(a.Ifsc)?.Name} account {a.MaskedAccountNumber}. It is valid for 10 minutes. Do not share it with anyone.");
        return Ok("OTP sent to your registered mobile number");
    }

    public static JObject RequestOtp(JObject b) => GetUpiOTP(b);

    // set a UPI PIN: OTP (SMS cred, 3 tries) + debit card last 6 digits and expiry (+ ATM PIN cred for FORMAT2 banks) + the new PIN (MPIN cred)
    public static JObject RequestUpiRegisterMobileBanking(JObject b)
    {
        var r = M(b);
        var a = S.Account(r.PayerAccountDetails?.AccountNumber);
        if (a == null || a.Mobile != RequesterMobile(r)) return Fail("Invalid account details");
        if (Nz(r.CardNumber) != a.CardLast6 || Nz(r.CardExpiryDate).Replace("/", "") != a.CardExpiry) return Fail("Invalid debit card details", "ZE");
        var otp = S.Otps.LastOrDefault(o => o.AccountNumber == a.AccountNumber && !o.Used && o.Tries < 3);
        var typed = Crypto.Open(S, Cred(r, "SMS", "OTP"));
        if (otp == null) return Fail("OTP is no longer valid. Please request a new OTP", "ZR");
        if (typed != otp.Code) return ++otp.Tries >= 3 ? Fail("Too many wrong OTP attempts. Please request a new OTP", "ZR") : Fail("Invalid OTP. Please try again", "ZR");
        if (DateTime.Now > otp.ExpiresAt) return Fail("OTP has expired. Please request a new OTP", "ZS");
        var atm = Crypto.Open(S, Cred(r, "ATMPIN"));
        if ((atm != null || S.BankOf(a.Ifsc)?.MobRegFormat == "FORMAT2") && atm != a.AtmPin) return Fail("Invalid ATM PIN", "ZF");
        var pin = Crypto.Open(S, Cred(r, "MPIN", "NMPIN"));
        if (pin == null || pin.Length != 6 || !pin.All(char.IsDigit)) return Fail("Please enter a valid 6 digit UPI PIN", "XH");
        otp.Used = true;
        (a.UpiPin, a.PinTries) = (pin, 0);
        return Ok("UPI PIN set successfully");
    }

    // change the UPI PIN: old PIN in CredDetails (MPIN), new one in NewCredDetails (NMPIN)
    public static JObject RequestUpiSetCredentials(JObject b)
    {
        var r = M(b);
        var mobile = RequesterMobile(r);
        var a = OwnAccount(mobile, r.PayerAccountDetails?.AccountNumber, out var err);
        if (a == null) return Fail(err);
        if (CheckPin(a, r) is { } fail) return fail;
        var pin = Crypto.Open(S, (r.NewCredDetails ?? new()).FirstOrDefault(c => !string.IsNullOrEmpty(c.data?.encryptedBase64String)) ?? Cred(r, "NMPIN"));
        if (pin == null || pin.Length != 6 || !pin.All(char.IsDigit)) return Fail("Please enter a valid 6 digit new UPI PIN", "XH");
        a.UpiPin = pin;
        return Ok("UPI PIN changed successfully");
    }

    // Response: two 20-char NPCI balance blocks, available ("02") then ledger ("01")
    public static JObject GetUpiBalanceEnquiry(JObject b)
    {
        var r = M(b);
        var a = OwnAccount(RequesterMobile(r), r.PayerAccountDetails?.AccountNumber, out var err);
        if (a == null) return Fail(err);
        if (CheckPin(a, r) is { } fail) return fail;
        string Block(string kind)
        {
            var v = Math.Abs(a.Balance);
            var rupees = decimal.Truncate(v);
            return (a.AccountType == "CURRENT" ? "11" : "10") + kind + "356" + (a.Balance < 0 ? "D" : "C") + ((long)rupees).ToString("D10") + ((int)((v - rupees) * 100)).ToString("00");
        }
        return Ok(Block("02") + Block("01"));
    }
}
