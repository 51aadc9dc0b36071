// Priya pays Rahul by VPA, by account number + IFSC, saves him as a beneficiary and pays the saved beneficiary,
// scans a QR picture, and pays for another app that opened a upi://pay link; then the checks the pay pages make.
using System.Text.Json.Nodes;
using Xunit;

namespace PrineRo.Tests;

public class PayTests
{
    const string PriyaAccount = "50100055556666", PriyaMasked = "XXXXXXXXXX6666", RahulAccount = "50100012345671", RahulIfsc = "EXBK0000101";

    static bool Settled(string s) => !s.Contains("-- loading");

    static List<JsonNode> Payments(Server server) => server.State()["Txns"]!.AsArray().Where(t => (string)t["Type"] == "PAY").ToList();

    static JsonNode Favorite(Server server, string name) =>
        server.State()["Favorites"]!.AsArray().FirstOrDefault(f => (string)f["Name"] == name && (string)f["MobileNumber"] == Phone.Registered);

    /// <summary>The UPI PIN typed on the CL PIN screen; returns the screen once the payment is answered.</summary>
    static string EnterUpiPin(Phone phone)
    {
        phone.WaitFor(s => s.Contains("-- pin") && s.Contains("MPIN"), 30, "the CL PIN screen");
        phone.Do("fill MPIN " + World.PriyaUpiPin);
        phone.Answer("Submit");
        return phone.WaitFor(Settled, 40, "the payment");
    }

    /// <summary>FundTransferAccount: the debit account picked from its list, then "Send Money" and the confirmation.</summary>
    static void DebitPriyaAndConfirm(Phone phone, string confirmation)
    {
        phone.WaitForPage("FundTransferAccount");
        phone.WaitFor(Settled, 30, "the accounts");
        phone.Type("vpaPayeeEntry", "");
        phone.Screen.Shows($"[0] \"{PriyaMasked}\"");
        phone.Tap("vpaPayees_[0]");
        phone.Tap("sendBtn");
        phone.Screen.Shows(confirmation);
        phone.Answer("Yes");
    }

    [Fact]
    public void PayToVpa_SaveThePayee_PayTheSavedBeneficiary()
    {
        using var w = World.Start();
        var (server, phone) = (w.Server, w.Phone);

        // Send Money to Rahul's VPA; his name comes from the bank
        phone.Tap("Send Money");
        phone.WaitFor(Settled, 30, "the payees");
        phone.Type("virtualadd", World.RahulVpa);
        phone.WaitFor(s => Settled(s) && s.Contains("finEntry Entry \"Rahul Verma\""), 30, "the payee's name");
        phone.Type("virtualAmount", "250");
        phone.Type("virtualRemark", "Dinner");
        phone.Tap("nextBtn");
        DebitPriyaAndConfirm(phone, $"Name : Rahul Verma Virtual ID : {World.RahulVpa} Amount : ₹ 250");
        EnterUpiPin(phone).Shows("Payment Details :", $"benevirtualID Label \"{World.RahulVpa}\"", "benename Label \"Rahul Verma\"", "beneamount Label \"250.00\"");
        Assert.Equal(49750m, server.Balance(PriyaAccount));
        Assert.Equal(25250m, server.Balance(RahulAccount));
        var paid = Assert.Single(Payments(server));
        Assert.Equal(("SUCCESS", World.PriyaVpa, World.RahulVpa, 250m, "Dinner"),
            ((string)paid["Status"], (string)paid["PayerVpa"], (string)paid["PayeeVpa"], (decimal)paid["Amount"], (string)paid["Note"]));

        // Save Beneficiary; an empty name is refused, then the corrected name is saved
        phone.Tap("savebenevpa");
        phone.Tap("CloseButton").Shows("Please Enter Name", "CloseButton Button \"OK\" [disabled]");
        phone.Type("InputEntry", "Rahul");
        Assert.DoesNotContain("CloseButton Button \"OK\" [disabled]", phone.Screen);
        phone.Tap("CloseButton");
        phone.Reply("Beneficiary Rahul added successfully", "OK");
        phone.WaitForPage("SYRIVIK_HomeMenu");
        var saved = Favorite(server, "Rahul");
        Assert.NotNull(saved);
        Assert.Equal((0, World.RahulVpa), ((int)saved["TransactionType"], (string)saved["FavoriteVirtualAddress"]));

        // Manage Beneficiary -> Rahul -> Send Money; the amount goes into the amount field, not into the disabled VPA
        phone.Tap("Manage Beneficiary");
        phone.WaitFor(s => Settled(s) && s.Contains("\"Rahul\""), 30, "the saved beneficiary");
        phone.Tap("Rahul");
        phone.Answer("Send Money");
        phone.WaitForPage("FavBenSendMoney");
        phone.Pick("myPicker", PriyaMasked);
        phone.Type("₹ Amount", "40").Shows($"finEntry Entry \"{World.RahulVpa}\" [disabled]", "finEntry Entry \"₹ 40\"");
        phone.Tap("Next").Shows($"Virtual ID : {World.RahulVpa} Name : Rahul Amount : 40.00");
        phone.Answer("Yes");
        EnterUpiPin(phone).Shows("Payment Details :", $"\"{World.RahulVpa}\" Label", "\"Rahul\" Label", "\"₹ 40\" Label");
        Assert.Equal(49710m, server.Balance(PriyaAccount));
        Assert.Equal(25290m, server.Balance(RahulAccount));
        var last = Payments(server)[^1];
        Assert.Equal(("SUCCESS", World.RahulVpa, 40m), ((string)last["Status"], (string)last["PayeeVpa"], (decimal)last["Amount"]));
    }

    [Fact]
    public void SaveBeneficiary_CancelledAfterTypingAName_SavesNothing()
    {
        using var w = World.Start();
        var (server, phone) = (w.Server, w.Phone);
        phone.Tap("Send Money");
        phone.WaitFor(Settled, 30, "the payees");
        phone.Type("virtualadd", World.RahulVpa);
        phone.WaitFor(s => Settled(s) && s.Contains("finEntry Entry \"Rahul Verma\""), 30, "the payee's name");
        phone.Type("virtualAmount", "10");
        phone.Tap("nextBtn");
        DebitPriyaAndConfirm(phone, "Amount : ₹ 10");
        EnterUpiPin(phone).Shows("Payment Details :");

        phone.Tap("savebenevpa");
        phone.Type("InputEntry", "Rahul");
        phone.Tap("cancelButton");
        phone.WaitForPage("SYRIVIK_HomeMenu");
        phone.Tap("Manage Beneficiary");
        phone.Reply("No Favourite Beneficiary", "ADD");
        Assert.Empty(server.Favorites());
    }

    [Fact]
    public void PayToAccountAndIfsc_SaveThePayee_PayTheSavedBeneficiary()
    {
        using var w = World.Start();
        var (server, phone) = (w.Server, w.Phone);

        // Send Money, tab "Account No"
        phone.Tap("Send Money");
        phone.WaitFor(Settled, 30, "the payees");
        phone.Tap("Account No");
        phone.Type("accNumber", RahulAccount);
        phone.Type("ifscNumber", RahulIfsc);
        phone.Type("fnameEntry", "Rahul Verma");
        phone.Type("accAmount", "150");
        phone.Tap("nextBtn");
        DebitPriyaAndConfirm(phone, $"Account No : {RahulAccount} IFSC : {RahulIfsc} Amount : ₹ 150");
        EnterUpiPin(phone).Shows("Payment Details :", $"beneAccNo Label \"{RahulAccount}\"", $"beneifsccode Label \"{RahulIfsc}\"", "beneifscamount Label \"150\"");
        Assert.Equal(49850m, server.Balance(PriyaAccount));
        Assert.Equal(25150m, server.Balance(RahulAccount));
        var paid = Assert.Single(Payments(server));
        Assert.Equal(("SUCCESS", $"{RahulAccount}@{RahulIfsc}.ifsc.alberix", RahulAccount, 150m),
            ((string)paid["Status"], (string)paid["PayeeVpa"], (string)paid["PayeeAccount"], (decimal)paid["Amount"]));

        // Save Beneficiary for an account payee
        phone.Tap("savebeneacc");
        phone.Type("InputEntry", "Rahul Savings");
        phone.Tap("CloseButton");
        phone.Reply("Beneficiary Rahul Savings added successfully", "OK");
        phone.WaitForPage("SYRIVIK_HomeMenu");
        var saved = Favorite(server, "Rahul Savings");
        Assert.NotNull(saved);
        Assert.Equal((1, RahulAccount, RahulIfsc), ((int)saved["TransactionType"], (string)saved["AccountNumber"], (string)saved["Ifsc"]));

        // Manage Beneficiary -> Send Money for an account beneficiary (its note is required)
        phone.Tap("Manage Beneficiary");
        phone.WaitFor(Settled, 30, "the beneficiaries");
        phone.Tap("Account No");
        phone.WaitFor(s => Settled(s) && s.Contains("\"Rahul Savings\""), 30, "the saved beneficiary");
        phone.Tap("Rahul Savings");
        phone.Answer("Send Money");
        phone.WaitForPage("FavBenSendMoney");
        phone.Pick("myPicker", PriyaMasked);
        phone.Type("₹ Amount", "60");
        phone.Tap("Next").Shows("Please enter Note");
        phone.Type("Remarks", "Rent");
        phone.Tap("Next").Shows($"Account No : {RahulAccount} IFSC : {RahulIfsc} Amount : 60.00");
        phone.Answer("Yes");
        EnterUpiPin(phone).Shows("Payment Details :", $"\"{RahulAccount}\" Label", $"\"{RahulIfsc}\" Label", "\"₹ 60\" Label");
        Assert.Equal(49790m, server.Balance(PriyaAccount));
        Assert.Equal(25210m, server.Balance(RahulAccount));
        var last = Payments(server)[^1];
        Assert.Equal(("SUCCESS", RahulAccount, 60m, "Rent"), ((string)last["Status"], (string)last["PayeeAccount"], (decimal)last["Amount"], (string)last["Note"]));
    }

    [Fact]
    public void ScanAndPay_QrPictureFromTheGallery_PaysWithTheQrReference()
    {
        using var w = World.Start();
        var (server, phone) = (w.Server, w.Phone);
        var picture = Qr.Picture(phone, "qr.png", $"upi://pay?pa={World.RahulVpa}&pn=Rahul%20Verma&mc=0000&tr=ORDER12345&tn=Books&am=120.50&cu=INR");

        phone.Tap("Scan & Pay");
        phone.Tap("Scan & Pay (UPI QR)");
        phone.Answer(picture);
        phone.WaitForPage("BarCodeScannerSendMoney");
        phone.WaitFor(Settled, 30, "the QR's payment").Shows($"finEntry Entry \"{World.RahulVpa}\" [disabled]", "finEntry Entry \"₹ 120.50\" [disabled]", "finEntry Entry \"Books\"");
        phone.Type("vpaPayeeEntry", "");
        phone.Tap("vpaPayees_[0]");
        phone.WaitFor(s => Settled(s) && s.Contains("finEntry Entry \"Rahul Verma\" [disabled]"), 30, "the payee's name from the bank");
        phone.Tap("sendButton");
        EnterUpiPin(phone).Shows("Payment Details :", $"benevirtualID Label \"{World.RahulVpa}\"", "benename Label \"Rahul Verma\"", "beneamount Label \"₹ 120.50\"");

        Assert.Equal(49879.50m, server.Balance(PriyaAccount));
        Assert.Equal(25120.50m, server.Balance(RahulAccount));
        var paid = Assert.Single(Payments(server));
        Assert.Equal(("SUCCESS", World.RahulVpa, 120.50m, "Books", "ORDER12345"),
            ((string)paid["Status"], (string)paid["PayeeVpa"], (decimal)paid["Amount"], (string)paid["Note"], (string)paid["RefId"]));
    }

    [Fact]
    public void PayForAnotherApp_UpiLinkAfterLogin_ResultGoesBackToTheCaller()
    {
        using var w = World.Start();
        var (server, phone) = (w.Server, w.Phone);

        phone.Open($"upi://pay?pa={World.RahulVpa}&pn=Rahul&mc=0000&tr=INV778&tn=Tickets&am=99&url=https://shop.example/orders/INV778&cu=INR");
        phone.EnterPin(Phone.RegisteredPin);
        phone.WaitForPage("IntentSendMoney");
        phone.WaitFor(Settled, 30, "the link's payment").Shows($"finEntry Entry \"{World.RahulVpa}\" [disabled]", "finEntry Entry \"₹ 99.00\" [disabled]", "finEntry Entry \"Tickets\"");
        phone.Pick("accountpicker", PriyaMasked);
        phone.WaitFor(s => Settled(s) && s.Contains("finEntry Entry \"Rahul Verma\" [disabled]"), 30, "the payee's name from the bank");
        phone.Tap("sendButton");
        EnterUpiPin(phone);
        phone.Reply("Payment of Rs. 99.00 to Rahul Verma is successful", "OK");

        var paid = Assert.Single(Payments(server));
        Assert.Equal(("SUCCESS", World.RahulVpa, 99m, "INV778", "https://shop.example/orders/INV778"),
            ((string)paid["Status"], (string)paid["PayeeVpa"], (decimal)paid["Amount"], (string)paid["RefId"], (string)paid["RefUrl"]));
        phone.Screen.Shows($"-- result to caller: Ok, response=txnId={paid["TransactionId"]}&responseCode=00&ApprovalRefNo={paid["ApprovalNumber"]}&Status=SUCCESS&txnRef={paid["Rrn"]}");
        Assert.True(phone.Closed);
        Assert.Equal(49901m, server.Balance(PriyaAccount));
        Assert.Equal(25099m, server.Balance(RahulAccount));
    }

    [Fact]
    public void SendMoneyPages_RefuseWhatTheyCheck()
    {
        using var w = World.Start();
        var (server, phone) = (w.Server, w.Phone);
        phone.Tap("Send Money");
        phone.WaitFor(Settled, 30, "the payees");

        // Virtual Id tab
        phone.Tap("nextBtn").Shows("Please enter a virtual address");
        phone.Type("virtualadd", World.PriyaVpa);
        phone.WaitFor(Settled, 30, "the name check");
        phone.Tap("nextBtn").Shows("You cannot use your own virtual address");
        phone.Type("virtualadd", World.RahulVpa);
        phone.WaitFor(s => Settled(s) && s.Contains("finEntry Entry \"Rahul Verma\""), 30, "the payee's name");
        phone.Tap("nextBtn").Shows("Please enter an amount");
        phone.Type("virtualAmount", "0");
        phone.Tap("nextBtn").Shows("Please Enter Amount Greater Than ₹ 0");
        phone.Type("virtualAmount", "150000");
        phone.Tap("nextBtn").Shows("Please enter an amount less than Rs. 1 Lakh");

        // Account No tab
        phone.Tap("Account No");
        phone.Tap("nextBtn").Shows("Please enter a beneficiary account number");
        phone.Type("accNumber", "12345");
        phone.Tap("nextBtn").Shows("Please enter a valid beneficiary account number");
        phone.Type("accNumber", RahulAccount);
        phone.Tap("nextBtn").Shows("Please enter an ifsc number corresponding to the account number");
        phone.Type("ifscNumber", "EXBK12345");
        phone.Tap("nextBtn").Shows("Please enter valid IFSC Code");
        phone.Type("ifscNumber", RahulIfsc);
        phone.Tap("nextBtn").Shows("Please enter beneficiary name");
        phone.Type("fnameEntry", "Rahul Verma");
        phone.Type("accAmount", "150");
        phone.Tap("nextBtn");

        // the debit account must be chosen
        phone.WaitForPage("FundTransferAccount");
        phone.WaitFor(Settled, 30, "the accounts");
        phone.Tap("sendBtn").Shows("ErrorMessg Label \"Please Select Account Number\"");
        Assert.Empty(Payments(server));
        Assert.Equal(50000m, server.Balance(PriyaAccount));
    }
}
