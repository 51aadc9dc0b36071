// First launch, device binding by SMS, registration - driven on the phone against a fresh bank server.
using Xunit;

namespace PrineRo.Tests;

public class FirstLaunchTests
{
    [Fact]
    public void Terms_AcceptedAndPermissionsAllowed_OpenDeviceBinding()
    {
        using var server = new Server();
        using var phone = new Phone(server);
        var s = phone.WaitForPage("Termandconditions");
        Assert.Contains("proceedButton Button \"Proceed\" [disabled]", s);
        phone.AllowStartupPermissions();
        phone.Check("termsnCond");
        Assert.Contains("proceedButton Button \"Proceed\"\n", phone.Screen + "\n");
        phone.Tap("proceedButton");
        phone.WaitFor(x => Phone.Page(x) == "DBSingleSim" || Phone.Dialogs(x).Any(d => d.StartsWith("-- permission")), 30, "the permission requests");
        phone.AllowPermissions();
        s = phone.WaitForPage("DBSingleSim");
        Assert.Contains("Verify my device with default SIM", s);
        Assert.DoesNotContain("Allow me to choose a SIM", s);   // one SIM only
    }

    [Fact]
    public void Terms_Exit_AsksAndClosesTheApp()
    {
        using var server = new Server();
        using var phone = new Phone(server);
        phone.WaitForPage("Termandconditions");
        phone.Tap("exitButton");
        phone.Reply("Do you want to exit ?", "Yes");
        phone.WaitFor(_ => phone.Closed, 20, "the app to close");
    }

    [Fact]
    public void Permission_Denied_ShowsTheAppsMessageAndCloses()
    {
        using var server = new Server();
        using var phone = new Phone(server);
        phone.WaitForPage("Termandconditions");
        phone.AllowStartupPermissions();
        phone.Check("termsnCond");
        phone.Tap("proceedButton");
        phone.WaitForDialog("send and view SMS messages");              // the terms page's own request
        phone.Answer("Deny");
        phone.Reply("In Order to use the app you need to Accept the permission !!!", "OK");
        phone.WaitFor(_ => phone.Closed, 20, "the app to close");
    }
}

public class DeviceBindingTests
{
    [Fact]
    public void SingleSim_SmsBindsTheNumber_NewCustomerGoesToRegistration()
    {
        using var server = new Server();
        using var phone = new Phone(server);
        phone.AcceptTerms();
        var s = phone.BindDevice();
        Assert.Equal("SetPassword", Phone.Page(s));
        Assert.Contains("Register Here", s);
        var device = server.BoundDevice(Phone.NewUser);
        Assert.NotNull(device);
        Assert.False(string.IsNullOrEmpty((string)device["Token"]));
    }

    [Fact]
    public void DualSim_ChosenSecondSim_BindsThatNumber()
    {
        const string sim2 = "919812345678";
        using var server = new Server();
        using var phone = new Phone(server, sim2: sim2);
        phone.AcceptTerms();
        Assert.Contains("Allow me to choose a SIM", phone.Screen);
        phone.Tap("verifybutton2");
        phone.WaitForPage("DBDualSim");
        phone.Tap("confirmbutton2");
        phone.Reply("We need to send an SMS", "Send SMS");
        phone.WaitForDialog("Your Mobile No is " + sim2, 60);
        phone.Answer("OK");
        phone.WaitForPage("AlreadyRegistered");
        Assert.NotNull(server.BoundDevice(sim2));
        Assert.Null(server.BoundDevice(Phone.NewUser));
    }

    [Fact]
    public void AirplaneMode_StopsBindingWithTheAppsMessage()
    {
        using var server = new Server();
        using var phone = new Phone(server, airplane: true);
        phone.AcceptTerms();
        phone.Tap("verifybutton");
        phone.WaitForDialog("Please Turn off Aeroplane mode");
        Assert.Equal("DBSingleSim", phone.Page());
        Assert.Empty(server.State()["Devices"]!.AsArray());
    }

    [Fact]
    public void NoSim_ShowsSimNotFound()
    {
        using var server = new Server();
        using var phone = new Phone(server, number: "none");
        phone.AcceptTerms();
        phone.Tap("verifybutton");
        phone.WaitFor(s => Phone.Toasts(s).Any(t => t.Contains("Sim not found", StringComparison.OrdinalIgnoreCase)), 20, "the no-SIM toast");
        Assert.Equal("DBSingleSim", phone.Page());
    }
}

public class RegistrationTests
{
    [Fact]
    public void NewCustomer_Registers_SeesVirtualId_ThenPinLoginLeadsToAddBank()
    {
        using var server = new Server();
        using var phone = new Phone(server);
        phone.AcceptTerms();
        Assert.Equal("SetPassword", Phone.Page(phone.BindDevice()));
        phone.FillRegistration(pin: "246813");
        phone.Reply("Do you want to proceed ?", "OK");
        phone.WaitForDialog("Your new Virtual ID is 9876543210@examplebank");
        phone.Answer("OK");
        phone.WaitForPage("NewLogin");
        var c = server.Customer(Phone.NewUser);
        Assert.Equal("246813", (string)c["LoginPin"]);
        Assert.Equal("9876543210@examplebank", (string)c["Vpa"]);
        Assert.Equal("Rahul", (string)c["FirstName"]);
        Assert.Equal(5, (int)c["SecurityQuestionId"]);
        phone.EnterPin("246813");
        phone.WaitForPage("SelectBank", 40);   // no linked account yet
    }

    [Fact]
    public void FirstName_WithDigits_IsRejectedOnThePage()
    {
        using var server = new Server();
        using var phone = new Phone(server);
        phone.AcceptTerms();
        phone.BindDevice();
        phone.FillRegistration(first: "Rahul7");
        var s = phone.WaitFor(x => x.Contains("Please enter valid first name"), 10, "the first-name error");
        Assert.Equal("SetPassword", Phone.Page(s));
        Assert.Empty(Phone.Dialogs(s));
        Assert.Null(server.Customer(Phone.NewUser));
    }
}
