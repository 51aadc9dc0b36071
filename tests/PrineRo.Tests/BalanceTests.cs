// Balance enquiry: the UPI PIN typed on the CL PIN screen reaches the server as a credBlock it decrypts and checks.
using Xunit;

namespace PrineRo.Tests;

public class BalanceTests
{
    [Fact]
    public void BalanceEnquiry_RightUpiPinShowsServerBalance_WrongPinShowsServerError()
    {
        using var w = World.Start();
        var (server, phone) = (w.Server, w.Phone);
        phone.Tap("Balance Enquiry");
        phone.WaitFor(s => s.Contains("XXXXXXXXXX6666") && !s.Contains("-- loading"), 30, "the linked account");

        phone.Tap("Check Balance");
        phone.WaitFor(s => s.Contains("-- pin") && s.Contains("MPIN"), 30, "the CL PIN screen");
        phone.Do("fill MPIN 654321");
        phone.Answer("Submit");
        phone.WaitFor(s => s.Contains("Available Balance ₹  50000.00") && s.Contains("Total Balance ₹  50000.00"), 40, "the balance");

        phone.Tap("Check Balance");
        phone.WaitFor(s => s.Contains("-- pin"), 30, "the CL PIN screen");
        phone.Do("fill MPIN 111111");
        phone.Answer("Submit");
        phone.WaitForDialog("Invalid / Incorrect UPI Pin");
        Assert.Equal(1, (int)server.State()["Accounts"]!.AsArray().First(a => (string)a["AccountNumber"] == "50100055556666")["PinTries"]);
    }
}
