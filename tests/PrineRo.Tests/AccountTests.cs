// Link a bank account with a new Virtual ID, mobile banking registration, set and change
// the UPI PIN, My Accounts - driven on the phone against the bank server; then the pages' own rules.
using System.Text;
using System.Text.Json.Nodes;
using Xunit;

namespace PrineRo.Tests;

public class AccountTests
{
    const string PriyaAccount = "50100055556666", PriyaSsbiAccount = "30300077778888", RahulAlberixAccount = "60200011112222";

    [Fact]
    public void AddBank_LinksTheAccountToANewVirtualId()
    {
        using var w = World.Start();
        var phone = w.Phone;
        phone.Tap("Add Banks");
        phone.WaitFor(s => s.Contains("Sample State Bank") && !s.Contains("-- loading"), 30, "the bank list");
        phone.Tap("Sample State Bank");
        phone.WaitForPage("RegisterAccount");                          // its account has no UPI PIN yet: mobile banking registration first
        phone.Pick("AccPick", "XXXXXXXXXX8888");
        phone.Type("RegDebit", "567890");
        phone.Type("RegExpDate", "0930");
        phone.Tap("addAcc");
        phone.EnterOtpAndPins("778899");
        phone.Reply("UPI PIN set successfully", "OK");
        phone.WaitForPage("SelectBankAccount");
        phone.Pick("accountpicker", "XXXXXXXXXX8888");
        phone.Pick("pickVirtualID", "New Virtual ID");
        phone.Type("virtualEntry", "priyassbi");
        phone.Tap("CheckVPA");
        phone.Reply("Virtual ID Available", "OK");
        phone.Tap("selBankAcc");
        var s = phone.WaitFor(x => x.Contains("nextBtn") && !x.Contains("-- loading"), 30, "the account details");
        s.Shows("upiidtext Label \"priyassbi@examplebank\"", "Acclbl Label \"30300077778888\"", "bankname Label \"Sample State Bank\"",
            "custname Label \"Priya Sharma\"", "IFSCCODE Label \"SSBI0000333\"", "accType Label \"SAVINGS\"");
        phone.Tap("nextBtn").Shows("Dont Share OTP with Anyone.", "backbtn");
        phone.Tap("backbtn");
        phone.WaitForPage("SYRIVIK_HomeMenu");

        var link = Link(w.Server, PriyaSsbiAccount);
        Assert.Equal("priyassbi@examplebank", (string)link["Vpa"]);
        Assert.Equal(Phone.Registered, (string)link["Mobile"]);
        Assert.Equal("N", (string)link["IsDefault"]);                 // the first linked account stays the default
        Assert.Equal("1", (string)link["Status"]);
        Assert.Contains(w.Server.State()["Vpas"]!.AsArray(), v => (string)v["Address"] == "priyassbi@examplebank" && (string)v["Mobile"] == Phone.Registered);
        Assert.Equal("778899", (string)Account(w.Server, PriyaSsbiAccount)["UpiPin"]);
    }

    [Fact]
    public void MobileBankingRegistration_Format2BankAlsoAsksTheAtmPin()
    {
        using var w = World.Start(rahul: true);
        var phone = w.Rahul;
        phone.Tap("Add Banks");
        phone.WaitFor(s => s.Contains("Alberix Co-operative Bank") && !s.Contains("-- loading"), 30, "the bank list");
        phone.Tap("Alberix Co-operative Bank");
        phone.WaitForPage("RegisterAccount");
        phone.Pick("AccPick", "XXXXXXXXXX2222");
        phone.Type("RegDebit", "345678");
        phone.Type("RegExpDate", "0329");
        phone.Tap("addAcc");
        var s = phone.WaitFor(x => x.Contains("-- pin"), 30, "the CL PIN screen");
        s.Shows("Alberix Co-operative Bank - Set UPI PIN", "SMS=", "ATMPIN=", "MPIN=");
        phone.EnterOtpAndPins("445566", atmPin: "1111");
        phone.Reply("UPI PIN set successfully", "OK");
        phone.WaitForPage("SelectBankAccount").Shows("XXXXXXXXXX2222", "Add Account");

        Assert.Equal("445566", (string)Account(w.Server, RahulAlberixAccount)["UpiPin"]);
        Assert.True((bool)w.Server.State()["Otps"]!.AsArray().Last(o => (string)o["AccountNumber"] == RahulAlberixAccount)["Used"]);
    }

    [Fact]
    public void GenerateUpiPin_WithCardAndOtp_SetsANewPin()
    {
        using var w = World.Start();
        var phone = w.Phone;
        phone.Tap("Generate UPI PIN");
        phone.WaitFor(s => Phone.Page(s) == "GeneratePIN" && !s.Contains("-- loading"), 30, "GeneratePIN");
        phone.Tap("vpaPayeeEntry");
        phone.Type("debitNo", "456789");                               // leaving the account entry opens its list
        phone.Tap("vpaPayees_[0]");
        Assert.Contains("vpaPayeeEntry Entry \"XXXXXXXXXX6666\"", phone.Screen);
        phone.Type("expDateid", "1130");
        phone.Tap("sendButton");
        phone.EnterOtpAndPins("246802");
        phone.Reply("UPI PIN set successfully", "OK");
        phone.WaitForPage("SYRIVIK_HomeMenu");

        var account = Account(w.Server, PriyaAccount);
        Assert.Equal("246802", (string)account["UpiPin"]);
        Assert.Equal(0, (int)account["PinTries"]);
    }

    [Fact]
    public void ChangeUpiPin_OldPinThenNewPin()
    {
        using var w = World.Start();
        var phone = w.Phone;
        phone.Tap("Change UPI PIN");
        phone.WaitFor(s => Phone.Page(s) == "ChangeUPIPIN" && !s.Contains("-- loading"), 30, "ChangeUPIPIN");
        phone.Type("vpaPayeeEntry", "");                               // the entry focused and left: its account list opens
        phone.Tap("vpaPayees_[0]");
        phone.Tap("changebutton");
        phone.WaitFor(s => s.Contains("-- pin") && s.Contains("NMPIN="), 30, "the CL PIN screen");
        phone.Do("fill MPIN " + World.PriyaUpiPin);
        phone.Do("fill NMPIN 135246");
        phone.Answer("Submit");
        phone.Reply("UPI PIN changed successfully", "OK");
        phone.WaitForPage("SYRIVIK_HomeMenu");

        Assert.Equal("135246", (string)Account(w.Server, PriyaAccount)["UpiPin"]);
    }

    [Fact]
    public void MyAccounts_SetDefault_InactiveActive_Delink_DeregisterVirtualId()
    {
        using var w = World.Start();
        LinkedEarlier(w.Server, PriyaSsbiAccount, "priyassbi@examplebank");
        var phone = w.Phone;
        phone.Tap("My Accounts");
        phone.WaitFor(s => s.Contains("manageAccountList ListView 2 rows") && !s.Contains("-- loading"), 30, "both accounts");
        phone.Screen.Shows(World.PriyaVpa + " is your default UPI ID", "XXXXXXXXXX8888", "Sample State Bank");

        Act(phone, "XXXXXXXXXX8888", "SET DEFAULT", "Default account set successfully!");
        phone.WaitFor(s => s.Contains("priyassbi@examplebank is your default UPI ID"), 20, "the new default");
        Assert.Equal("Y", (string)Link(w.Server, PriyaSsbiAccount)["IsDefault"]);
        Assert.Equal("N", (string)Link(w.Server, PriyaAccount)["IsDefault"]);

        Act(phone, "XXXXXXXXXX6666", "INACTIVE", "Account status set to inactive successfully!");
        phone.WaitFor(s => s.Contains("\"Inactive\""), 20, "the inactive status");
        Assert.Equal("0", (string)Link(w.Server, PriyaAccount)["Status"]);
        Act(phone, "XXXXXXXXXX6666", "ACTIVE", "Account status set to active successfully!");
        phone.WaitFor(s => !s.Contains("\"Inactive\""), 20, "the active status");
        Assert.Equal("1", (string)Link(w.Server, PriyaAccount)["Status"]);

        Act(phone, "XXXXXXXXXX6666", "DELINK ACCOUNT", "Delinked Account Successfully!");
        phone.WaitForPage("SYRIVIK_HomeMenu");
        Assert.Null(Link(w.Server, PriyaAccount));

        phone.Tap("My Accounts");
        phone.WaitFor(s => s.Contains("manageAccountList ListView 1 rows") && !s.Contains("-- loading"), 30, "the one account left");
        phone.Tap("XXXXXXXXXX8888");
        phone.Answer("DEREGISTER VIRTUALID");
        phone.Reply("will not allow to use this VPA for next 2 years", "Yes");
        phone.Reply("Virtual ID priyassbi@examplebank deregistered successfully", "OK");
        phone.WaitForPage("AlreadyRegistered");
        var state = w.Server.State();
        Assert.NotNull(state["Vpas"]!.AsArray().First(v => (string)v["Address"] == "priyassbi@examplebank")["DeregisteredAt"]);
        Assert.DoesNotContain(state["Links"]!.AsArray(), l => (string)l["Mobile"] == Phone.Registered);
    }

    [Fact]
    public void CardAndExpiryRules_OnGenerateUpiPinAndRegisterAccount()
    {
        using var w = World.Start();
        var phone = w.Phone;
        phone.Tap("Generate UPI PIN");
        phone.WaitFor(s => Phone.Page(s) == "GeneratePIN" && !s.Contains("-- loading"), 30, "GeneratePIN");
        phone.Tap("sendButton").Shows("Please Select Account Number");
        phone.Tap("vpaPayeeEntry");
        phone.Type("debitNo", "000000");
        phone.Tap("vpaPayees_[0]");
        phone.Tap("sendButton").Shows("\"Please Enter Valid Number\"");
        phone.Type("debitNo", "45678");
        phone.Tap("sendButton").Shows("\" Please Enter Valid Number\"");
        phone.Type("debitNo", "111111");                               // six digits, not the card's: only the bank knows
        phone.Tap("sendButton").Shows("Please enter Date");
        foreach (var expiry in new[] { "0030", "0125", "1330" })        // "00", past, month 13
        {
            Assert.DoesNotContain("Valid Date", phone.Type("expDateid", expiry));
            phone.Tap("sendButton").Shows("Please Enter Valid Date");
        }
        Assert.DoesNotContain("-- pin", phone.Screen);
        phone.Type("expDateid", "1130");
        phone.Tap("sendButton");
        phone.EnterOtpAndPins("246802");
        phone.Reply("Invalid debit card details", "OK");
        phone.WaitForPage("SYRIVIK_HomeMenu");
        Assert.Equal(World.PriyaUpiPin, (string)Account(w.Server, PriyaAccount)["UpiPin"]);

        phone.Tap("Add Banks");
        phone.WaitFor(s => s.Contains("Sample State Bank") && !s.Contains("-- loading"), 30, "the bank list");
        phone.Tap("Sample State Bank");
        phone.WaitForPage("RegisterAccount");
        phone.Tap("addAcc").Shows("Please enter last 6 digit of debit card number");
        phone.Type("RegDebit", "5678");
        phone.Tap("addAcc").Shows("Please Enter Valid Number");
        phone.Type("RegDebit", "567890");
        phone.Tap("addAcc").Shows("Please enter Date");
        foreach (var expiry in new[] { "1", "0125", "1330" })           // no "/", past, month 13
        {
            Assert.DoesNotContain("Valid Date", phone.Type("RegExpDate", expiry));
            phone.Tap("addAcc").Shows("Please Enter Valid Date");
        }
        phone.Type("RegExpDate", "0930");
        phone.Tap("addAcc").Shows("Please select your account");
        Assert.DoesNotContain("-- pin", phone.Screen);
        Assert.Null(Account(w.Server, PriyaSsbiAccount)["UpiPin"]);
        Assert.DoesNotContain(w.Server.State()["Otps"]!.AsArray(), o => (string)o["AccountNumber"] == PriyaSsbiAccount);
    }

    [Fact]
    public void MyAccountsRules_InactiveDefault_DelinkDefault_DeregisterMobileVirtualId()
    {
        using var w = World.Start();
        LinkedEarlier(w.Server, PriyaSsbiAccount, "priyassbi@examplebank");
        var phone = w.Phone;
        phone.Tap("My Accounts");
        phone.WaitFor(s => s.Contains("manageAccountList ListView 2 rows") && !s.Contains("-- loading"), 30, "both accounts");

        Act(phone, "XXXXXXXXXX6666", "DELINK ACCOUNT", "You cannot Delink your Default Account!");
        Act(phone, "XXXXXXXXXX6666", "DEREGISTER VIRTUALID", "You cannot delete this virtual id!");
        Act(phone, "XXXXXXXXXX8888", "INACTIVE", "Account status set to inactive successfully!");
        phone.WaitFor(s => s.Contains("\"Inactive\""), 20, "the inactive status");
        Act(phone, "XXXXXXXXXX8888", "SET DEFAULT", "You can not set Inactive Account as Default !!!");
        Assert.Equal("ManageAllAccount", phone.Page());

        var state = w.Server.State();
        Assert.Equal("Y", (string)Link(w.Server, PriyaAccount)["IsDefault"]);
        Assert.Equal("N", (string)Link(w.Server, PriyaSsbiAccount)["IsDefault"]);
        Assert.Equal("0", (string)Link(w.Server, PriyaSsbiAccount)["Status"]);
        Assert.Null(state["Vpas"]!.AsArray().First(v => (string)v["Address"] == World.PriyaVpa)["DeregisteredAt"]);
    }

    // the account card showing this masked number tapped, the action chosen, the answer acknowledged
    static void Act(Phone phone, string maskedAccount, string action, string answer)
    {
        phone.Tap(maskedAccount);
        phone.Answer(action);
        phone.Reply(answer, "OK");
    }

    // the CL PIN screen of a UPI PIN set: the OTP from the phone's SMS inbox, the ATM PIN (FORMAT2 banks) and the new UPI PIN
    // a second account Priya linked before this test (the app's own RegisterAccount request)
    static void LinkedEarlier(Server server, string account, string virtualId)
    {
        using var http = new HttpClient();
        var body = $"{{\"MobileNumber\":\"{Phone.Registered}\",\"AccountNumber\":\"{account}\",\"VirtualId\":\"{virtualId}\"}}";
        var answer = http.PostAsync(server.Url + "upi/RegisterAccount", new StringContent(body, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;
        Assert.Contains("\"000\"", answer);
    }

    static JsonNode Account(Server server, string number) => server.State()["Accounts"]!.AsArray().First(a => (string)a["AccountNumber"] == number);
    static JsonNode Link(Server server, string number) => server.State()["Links"]!.AsArray().FirstOrDefault(l => (string)l["AccountNumber"] == number);
}
