// First login, daily PIN login, forgot/change login PIN, security question, logout/exit/resume/timeout.
using Xunit;

namespace PrineRo.Tests;

public class LoginTests
{
    [Fact]
    public void FirstLogin_AfterBinding_OpensHomeForCustomerWithAccounts()
    {
        using var server = new Server();
        using var phone = new Phone(server, Phone.Registered);
        phone.AcceptTerms();
        var s = phone.BindDevice();
        Assert.Equal("AlreadyRegistered", Phone.Page(s));
        phone.LoginAlreadyRegistered(Phone.RegisteredPin);
        s = phone.WaitForPage("SYRIVIK_HomeMenu", 60);
        Assert.Contains("menu: closed", s);                            // MasterMainPage: drawer + home detail
        Assert.False(string.IsNullOrEmpty((string)server.BoundDevice(Phone.Registered)["Token"]));
    }

    [Fact]
    public void DailyLogin_WrongPinClearsPad_RightPinOpensHome()
    {
        using var server = new Server();
        using var first = new Phone(server, Phone.Registered);
        first.OnboardRegistered();
        using var phone = first.Relaunch();
        phone.WaitForPage("NewLogin");
        phone.EnterPin("999999");
        phone.Reply("Invalid Login PIN. Please try again", "OK");     // the server's text, as the app shows it
        Assert.Equal("NewLogin", phone.Page());
        Assert.Equal(1, (int)server.Customer(Phone.Registered)["LoginTries"]);
        Assert.DoesNotContain("•", phone.Screen);                  // the pad was cleared
        var s = phone.EnterPin(Phone.RegisteredPin);
        s = phone.WaitForPage("SYRIVIK_HomeMenu", 60);
        s.Shows("Hi PRIYA", "UPI ID: 9812345678@examplebank", "Current Login Time - ", "Send Money", "Collect Money", "Scan & Pay", "Add Banks", "Mandate");
        Assert.Equal(0, (int)server.Customer(Phone.Registered)["LoginTries"]);
    }

    [Fact]
    public void ForgotPin_AccountNumberThenStrongNewPin_WorksAtNextLogin()
    {
        using var server = new Server();
        using var first = new Phone(server, Phone.Registered);
        first.OnboardRegistered();
        using var phone = first.Relaunch();
        phone.WaitForPage("NewLogin");
        phone.Tap("Forgot Login Pin....?");
        phone.Reply("re-verify your SIM", "OK");
        phone.WaitForPage("DBSingleSim");
        Assert.Equal("ForgotPINWithAcc", Phone.Page(phone.BindDevice()));
        phone.Reply("Please confirm your Account Number", "OK");
        Assert.Contains("XXXXXXXXXX6666", phone.Screen);
        phone.Type("UnMaskedAccount", "50100055556666");
        phone.Tap("btnSubmit");
        phone.WaitForPage("ChangeLoginPIN");
        phone.Type("newPin", "123456");                               // sequential: refused
        phone.Type("confirm", "123456");
        var s = phone.Tap("submit");
        Assert.Contains("Please enter Strong password", s);
        phone.Type("newPin", "864209");
        phone.Type("confirm", "864209");
        phone.Tap("submit");
        phone.Reply("Login PIN reset successfully", "OK");
        phone.WaitForPage("AlreadyRegistered");
        Assert.Equal("864209", (string)server.Customer(Phone.Registered)["LoginPin"]);
        phone.LoginAlreadyRegistered("864209");
        phone.WaitForPage("SYRIVIK_HomeMenu", 60);
    }

    [Fact]
    public void ForgotPin_SecurityQuestion_WhenNoAccountIsLinked()
    {
        using var server = new Server();
        using var phone = new Phone(server);
        phone.AcceptTerms();
        phone.BindDevice();
        phone.FillRegistration(pin: "246813");
        phone.Reply("Do you want to proceed ?", "OK");
        phone.Reply("Your new Virtual ID is", "OK");
        phone.WaitForPage("NewLogin");
        phone.Tap("Forgot Login Pin....?");
        phone.Reply("re-verify your SIM", "OK");
        Assert.Equal("VirtualIDForgot", Phone.Page(phone.BindDevice()));
        var s = phone.WaitFor(x => x.Contains(Steps.Question), 20, "the user's security question");
        phone.Type("ansEntry", "Idli");
        phone.Tap("btnNext");
        phone.Reply("Incorrect answer. Please try again", "OK");
        phone.Type("ansEntry", "Dosa");
        phone.Tap("btnNext");
        phone.WaitForPage("ChangeLoginPIN");
        phone.Type("newPin", "975318");
        phone.Type("confirm", "975318");
        phone.Tap("submit");
        phone.Reply("Login PIN reset successfully", "OK");
        Assert.Equal("975318", (string)server.Customer(Phone.NewUser)["LoginPin"]);
    }
}

public class LoggedInTests
{
    [Fact]
    public void ChangeLoginPin_FromDrawer_NewPinIsKept()
    {
        using var w = World.Start();
        var (server, phone) = (w.Server, w.Phone);
        phone.Drawer("Change Login PIN");
        phone.WaitForPage("ChangeMPIN");
        phone.Type("current", "111111");
        phone.Type("newPin", "580247");
        phone.Type("confirm", "580247");
        phone.Tap("submit");
        phone.Reply("Your current login pin is incorrect! Enter a correct login pin.", "OK");
        phone.Type("current", Phone.RegisteredPin);
        phone.Type("newPin", "580247");
        phone.Type("confirm", "580247");
        phone.Tap("submit");
        phone.Reply("Login pin changed successfully!", "OK");
        phone.WaitForPage("NewLogin");
        Assert.Equal("580247", (string)server.Customer(Phone.Registered)["LoginPin"]);
        phone.EnterPin("580247");
        phone.WaitForPage("SYRIVIK_HomeMenu", 60);
    }

    [Fact]
    public void SecurityQuestion_UpdatedFromDrawer()
    {
        using var w = World.Start();
        var (server, phone) = (w.Server, w.Phone);
        phone.Drawer("Security Question");
        phone.WaitForPage("UpdateSequrityQuestion");
        phone.WaitFor(s => s.Contains(Steps.Question), 20, "the question list");
        phone.Tap("setpassButton");
        Assert.Contains("Please Select Question", phone.Screen);
        phone.Pick("SecuirityQuesPicker", "What is the name of your first pet?");
        phone.Type("ansEntry", "Bruno");
        phone.Tap("setpassButton");
        phone.Reply("Security question updated successfully!", "OK");
        phone.WaitForPage("SYRIVIK_HomeMenu");
        var c = server.Customer(Phone.Registered);
        Assert.Equal(3, (int)c["SecurityQuestionId"]);
        Assert.Equal("Bruno", (string)c["SecurityAnswer"]);
    }

    [Fact]
    public void Logout_Resume_And_Exit()
    {
        using var w = World.Start();
        var (server, phone) = (w.Server, w.Phone);
        phone.Drawer("Logout");
        phone.Reply("Do you want to logout?", "Yes");
        phone.WaitForPage("NewLogin");
        phone.EnterPin(Phone.RegisteredPin);
        phone.WaitForPage("SYRIVIK_HomeMenu", 60);
        phone.Do("sleep");
        phone.Do("resume");
        phone.WaitForPage("NewLogin");                                // forced re-login after the background
        phone.EnterPin(Phone.RegisteredPin);
        phone.WaitForPage("SYRIVIK_HomeMenu", 60);
        phone.Back();
        phone.Reply("Do you want to exit?", "Yes");
        phone.WaitFor(_ => phone.Closed, 20, "the app to close");
    }

    [Fact]
    public void SessionTimeout_SendsTheUserToLogin()
    {
        using var server = new Server();
        using var phone = new Phone(server, Phone.Registered, sessionSeconds: 20);
        phone.OnboardRegistered();
        Thread.Sleep(TimeSpan.FromSeconds(21));
        phone.Tap("Send Money");
        phone.WaitForPage("NewLogin");
        phone.EnterPin(Phone.RegisteredPin);                          // a login starts a new session
        phone.WaitForPage("SYRIVIK_HomeMenu", 60);
        phone.Tap("Send Money");
        phone.WaitForPage("FundTransfer");
    }
}
