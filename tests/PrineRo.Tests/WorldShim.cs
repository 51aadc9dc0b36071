// TEMPORARY stand-in for the lead's World (Harness.cs) until it lands on main: onboards in each test.
using Xunit;

namespace PrineRo.Tests;

public sealed class World : IDisposable
{
    public Server Server { get; private set; }
    public Phone Phone { get; private set; }
    public Phone Rahul { get; private set; }

    public static World Start(bool rahul = false)
    {
        var w = new World { Server = new Server() };
        w.Phone = new Phone(w.Server, Phone.Registered);
        w.Phone.OnboardRegistered();
        if (rahul)
        {
            var p = w.Rahul = new Phone(w.Server);
            p.AcceptTerms();
            p.BindDevice();
            p.FillRegistration(pin: "246813");
            p.Reply("Do you want to proceed ?", "OK");
            p.Reply("Your new Virtual ID is", "OK");
            p.EnterPin("246813");
            p.WaitForPage("SelectBank");
            p.WaitFor(s => s.Contains("Example Bank") && !s.Contains("-- loading"), 30, "banks");
            p.Tap("Example Bank");
            p.WaitForPage("RegisterAccount");
            p.Pick("AccPick", "XXXXXXXXXX5671");
            p.Type("RegDebit", "123456");
            p.Type("RegExpDate", "1229");
            p.Tap("addAcc");
            p.WaitFor(s => s.Contains("-- pin"), 30, "pin");
            var otp = System.Text.RegularExpressions.Regex.Matches(p.Do("sms"), @"(\d{6}) is your OTP").Last().Groups[1].Value;
            p.Do("fill SMS " + otp);
            p.Do("fill MPIN 112233");
            p.Answer("Submit");
            p.Reply("UPI PIN set successfully", "OK");
            p.WaitForPage("SelectBankAccount");
            p.Pick("accountpicker", "XXXXXXXXXX5671");
            p.Pick("pickVirtualID", "Default ID");
            p.Tap("selBankAcc");
            p.WaitFor(s => s.Contains("nextBtn"), 30, "linked");
            p.Tap("nextBtn");
            p.Tap("backbtn");
            p.WaitForPage("SYRIVIK_HomeMenu");
        }
        return w;
    }

    public void Dispose() { Rahul?.Dispose(); Phone?.Dispose(); Server?.Dispose(); }
}
