// PIN and session paths the login tests leave out: forgot PIN from AlreadyRegistered, ChangeMPIN's own rules, session timeout, resume after the CL PIN screen.
using Xunit;

namespace PrineRo.Tests;

public class PinAndSessionTests
{
    static string Error(string screen) => string.Join(" | ", screen.Split('\n').Where(l => l.Contains("ErrorMessg Label")).Select(l => l.Trim()));

    [Fact]
    public void ForgotPin_FromAlreadyRegistered_AccountChecked_NewPinReplacesOld()
    {
        using var server = new Server();
        using var phone = new Phone(server, Phone.Registered);
        phone.AcceptTerms();
        Assert.Equal("AlreadyRegistered", Phone.Page(phone.BindDevice()));
        phone.Tap("Forgot Login Pin....?");
        phone.WaitForPage("DBSingleSim");
        Assert.Equal("ForgotPINWithAcc", Phone.Page(phone.BindDevice()));
        phone.Reply("Please confirm your Account Number", "OK");
        phone.Type("UnMaskedAccount", "50100055556667");
        phone.Tap("btnSubmit");
        phone.Reply("Incorrect Details Entered!", "OK");
        phone.Type("UnMaskedAccount", "50100055556666");
        phone.Tap("btnSubmit");
        phone.WaitForPage("ChangeLoginPIN");
        phone.Type("newPin", "864209");
        phone.Type("confirm", "864208");
        Assert.Contains("New PIN and Confirm PIN should be same", Error(phone.Tap("submit")));
        Assert.Equal(Phone.RegisteredPin, (string)server.Customer(Phone.Registered)["LoginPin"]);
        phone.Type("confirm", "864209");
        phone.Tap("submit");
        phone.Reply("Login PIN reset successfully", "OK");
        phone.WaitForPage("AlreadyRegistered");
        Assert.Equal("864209", (string)server.Customer(Phone.Registered)["LoginPin"]);
        phone.LoginAlreadyRegistered(Phone.RegisteredPin);
        phone.Reply("Invalid Login PIN. Please try again", "OK");
        Assert.Equal(1, (int)server.Customer(Phone.Registered)["LoginTries"]);
        phone.LoginAlreadyRegistered("864209");
        phone.WaitForPage("SYRIVIK_HomeMenu", 60);
        Assert.Equal(0, (int)server.Customer(Phone.Registered)["LoginTries"]);
    }

    [Fact]
    public void ChangeLoginPin_PageRulesRefuseBeforeAskingTheServer()
    {
        using var server = new Server();
        using var phone = new Phone(server, Phone.Registered);
        phone.OnboardRegistered();
        phone.Drawer("Change Login PIN");
        phone.WaitForPage("ChangeMPIN");
        phone.Type("current", Phone.RegisteredPin);
        phone.Type("newPin", "654321");
        phone.Type("confirm", "654321");
        Assert.Equal("ErrorMessg Label \"Please enter Strong password\"", Error(phone.Tap("submit")));
        phone.Type("newPin", Phone.RegisteredPin);
        Assert.Equal("ErrorMessg Label \"Current PIN and New PIN should not be same\"", Error(phone.Tap("submit")));
        phone.Type("newPin", "580247");
        phone.Type("confirm", "580248");
        Assert.Equal("ErrorMessg Label \"New PIN and Confirm PIN should be same\"", Error(phone.Tap("submit")));
        Assert.Equal("ChangeMPIN", phone.Page());
        Assert.DoesNotContain("ChangePspPin", server.Log);
        Assert.Equal(Phone.RegisteredPin, (string)server.Customer(Phone.Registered)["LoginPin"]);
    }

    [Fact]
    public void Resume_AfterTheUpiPinScreenClosed_StillForcesReLogin()
    {
        using var server = new Server();
        using var phone = new Phone(server, Phone.Registered);
        phone.OnboardRegistered();
        phone.Tap("Balance Enquiry");
        phone.WaitFor(s => s.Contains("XXXXXXXXXX6666") && !s.Contains("-- loading"), 30, "the linked account");
        phone.Tap("Check Balance");
        phone.WaitFor(s => s.Contains("-- pin"), 30, "the CL PIN screen");
        phone.Do("fill MPIN 654321");
        phone.Answer("Submit");
        phone.WaitFor(s => s.Contains("Available Balance ₹  50000.00"), 40, "the balance");
        Assert.Equal("BalanceEnquiryOptions", phone.Page());       // coming back from the PIN screen keeps the session
        phone.Do("sleep");
        phone.Do("resume");
        phone.WaitForPage("NewLogin");
        Assert.Equal(0, (int)server.State()["Accounts"]!.AsArray().First(a => (string)a["AccountNumber"] == "50100055556666")["PinTries"]);
    }
}
