// One-time mandates created, listed, updated, revoked, executed, requested, approved, from a QR
// picture, complained about; Priya (payer) and Rahul (payee) as World gives them, other customers through the server's side channels.
using System.Text.Json.Nodes;
using Xunit;

namespace PrineRo.Tests;

public class MandateTests
{
    const string PriyaAccount = "50100055556666", RahulAccount = "50100012345671";

    [Fact]
    public void CreateOneTimeMandate_EndsOnDetailsWithUmn_ServerHoldsActiveMandate()
    {
        using var w = World.Start();
        var s = CreateMandate(w.Phone, World.RahulVpa, "500", "Gym fee", 10);
        var m = LastMandate(w.Server);
        s.Shows("₹500.00", "Rahul Verma", World.RahulVpa, World.PriyaVpa, "Gym fee", "ONETIME", (string)m["Umn"], (string)m["CustomerRefNumber"],
            DateTime.Today.ToString("dd/MM/yyyy"), DateTime.Today.AddDays(10).ToString("dd/MM/yyyy"), "Download", "Share");
        Assert.Equal(("1", 500m, PriyaAccount, World.RahulVpa, "PAYER", "Y"),
            ((string)m["Status"], (decimal)m["Amount"], (string)m["PayerAccount"], (string)m["PayeeVpa"], (string)m["InitiatedBy"], (string)m["ShareToPayee"]));
        Assert.Equal(DateTime.Today.AddDays(10).ToString("ddMMyyyy"), (string)m["EndDate"]);
        Assert.Equal(50000m, w.Server.Balance(PriyaAccount));     // a mandate moves no money by itself
    }

    [Fact]
    public void MyMandates_TabsAndDetails_QrSavedAsImageAndPdfAndShared()
    {
        using var w = World.Start();
        var p = w.Phone;
        CreateMandate(p, World.RahulVpa, "500", "Gym fee", 10);
        var umn = (string)LastMandate(w.Server)["Umn"];
        Home(p);
        OpenMyMandates(p);
        Assert.Contains("activeListId ListView 0 rows", p.Screen);   // PENDING (mandates paying Priya): none
        p.Tap("ACTIVE");
        p.Screen.Shows("Sent To", "Rahul Verma", "500.00", World.RahulVpa, "ACTIVE");
        p.Tap("COMPLETED");
        Assert.Contains("activeListId ListView 0 rows", p.Screen);
        p.Tap("ACTIVE");
        p.Tap("activeListId[0]");
        p.WaitForPage("ActiveMandate").Shows("₹500.00", umn, "Gym fee", World.PriyaVpa, "updateBtn", "revokeBtn", "ADD COMPLAINT");

        var qrFolder = Path.Combine(p.Data, "home", "Documents", "QRCodes");
        p.Tap("Download");
        p.Answer("Image");
        p.WaitFor(s => Phone.Toasts(s).Any(t => t.Contains("Image saved in the gallery")), 20, "the image toast");
        var qr = Qr.Read(Directory.GetFiles(qrFolder, "*.png").Single());
        Assert.StartsWith("upi://collect?pa=" + World.RahulVpa, qr);
        Assert.Contains("&am=500.00&umn=" + umn, qr);
        p.Tap("Download");
        p.Answer("PDF");
        p.Reply("PDF Saved Succssessfully Do You want to Open It ?", "Yes");
        p.WaitFor(s => s.Contains("-- opened") && s.Contains(".pdf"), 20, "the PDF opened in a viewer");
        var pdf = Directory.GetFiles(Path.Combine(p.Data, "home", "Documents"), "*.pdf").Single();
        Assert.StartsWith("%PDF", File.ReadAllText(pdf)[..4]);
        p.Tap("Share");
        p.Answer("Image");
        p.WaitFor(s => s.Contains("-- shared") && s.Contains(".png"), 20, "the QR image shared");
        p.Tap("Share");
        p.Answer("PDF");
        p.WaitFor(s => s.Split('\n').Any(l => l.StartsWith("-- shared") && l.Contains(".pdf")), 20, "the QR PDF shared");
    }

    [Fact]
    public void UpdateMandate_NewAmountAndEndDate_WithUpiPin()
    {
        using var w = World.Start();
        var p = w.Phone;
        CreateMandate(p, World.RahulVpa, "500", "Gym fee", 10);
        Home(p);
        OpenActive(p);
        p.Tap("updateBtn");
        p.WaitForPage("UpdateMandateDetails");
        p.Type("amount", "750");
        p.Do("date todate " + Day(20));
        p.Tap("confirmBtn");
        p.Reply("Do you want to proceed ?", "Yes");
        UpiPin(p, World.PriyaUpiPin);
        p.Reply("Mandate Updated Successfully", "OK");
        p.WaitForPage("CreateMandateSuccess").Shows("₹750.00", DateTime.Today.AddDays(20).ToString("dd/MM/yyyy"));
        var m = LastMandate(w.Server);
        Assert.Equal(("1", 750m, DateTime.Today.AddDays(20).ToString("ddMMyyyy")), ((string)m["Status"], (decimal)m["Amount"], (string)m["EndDate"]));
    }

    [Fact]
    public void RevokeMandate_PayerWithUpiPin_PayeeWithout()
    {
        using var w = World.Start(rahul: true);
        var p = w.Phone;
        CreateMandate(p, World.RahulVpa, "500", "Gym fee", 10);
        var first = (string)LastMandate(w.Server)["Umn"];
        Home(p);
        CreateMandate(p, World.RahulVpa, "200", "Books", 10);
        var second = (string)LastMandate(w.Server)["Umn"];
        Home(p);

        OpenActive(p, "500.00");
        p.Tap("revokeBtn");
        p.Reply("Do you want to proceed ?", "Yes");
        UpiPin(p, World.PriyaUpiPin);
        p.Reply("Mandate Revoked Successfully", "OK");
        p.WaitForPage("SYRIVIK_HomeMenu");
        Assert.Equal("3", (string)Mandate(w.Server, first)["Status"]);

        var r = w.Rahul;                                              // the payee: PENDING lists the mandates paying him
        OpenMyMandates(r);
        r.Screen.Shows("Received From", "Priya Sharma", "200.00");
        Assert.DoesNotContain("500.00", r.Screen);
        r.Tap("activeListId[0]");
        r.WaitForPage("ActiveMandate");
        r.Tap("revokeOtherBtn");
        r.Reply("Mandate Revoked Successfully", "OK");
        r.WaitForPage("MandateList");
        Assert.Equal("3", (string)Mandate(w.Server, second)["Status"]);

        OpenMyMandates(p);
        p.Tap("COMPLETED");
        Assert.Equal(2, p.Screen.Split('\n').Count(l => l.Contains("\"REVOKE\"")));
    }

    [Fact]
    public void PayeeAcceptsPendingMandate_MoneyMoves_MandateExecuted()
    {
        using var w = World.Start(rahul: true);
        CreateMandate(w.Phone, World.RahulVpa, "500", "Gym fee", 10);
        var umn = (string)LastMandate(w.Server)["Umn"];
        var r = w.Rahul;
        OpenMyMandates(r);
        r.Screen.Shows("Received From", "Priya Sharma", "500.00", "Active");
        r.Tap("activeListId[0]");
        r.WaitForPage("ActiveMandate").Shows("₹500.00", umn, "acceptBtn");
        r.Tap("acceptBtn");
        r.Reply("Mandate executed successfully. Rs. 500.00 received from " + World.PriyaVpa, "OK");
        r.WaitForPage("MandateList");
        Assert.Contains("activeListId ListView 0 rows", r.Screen);
        Assert.Equal("4", (string)Mandate(w.Server, umn)["Status"]);
        Assert.Equal((49500m, 25500m), (w.Server.Balance(PriyaAccount), w.Server.Balance(RahulAccount)));
        Assert.Contains(w.Server.State()["Txns"]!.AsArray(), t => (string)t["Umn"] == umn && (string)t["Status"] == "SUCCESS" && (decimal)t["Amount"] == 500m);
    }

    [Fact]
    public void RequestsReceived_ApproveWithUpiPin_Decline_Block()
    {
        using var w = World.Start();
        var p = w.Phone;
        foreach (var (amount, note) in new[] { ("111", "Approve me"), ("122", "Decline me"), ("133", "Block me") })
            Assert.Equal("000", (string)w.Server.SideChannel("mandate", new { From = World.RahulVpa, To = World.PriyaVpa, Amount = amount, Note = note })["ResponseCode"]);

        OpenRequests(p).Shows("Rahul Verma", "111.00", "122.00", "133.00");
        p.Pick("PayeeView", "111.00");
        p.WaitForPage("MandateApprovalDetails").Shows("Rahul Verma", World.RahulVpa, "111.00", "Approve me", World.PriyaVpa);
        p.Tap("btnAccepy");
        p.WaitForPage("ConfirmMandateRequest");
        p.Type("vpaPayeeEntry", "");                                  // the account field, left: its list shows
        p.WaitFor(s => s.Contains("XXXXXXXXXX6666"), 20, "the accounts");
        p.Pick("vpaPayees_", "XXXXXXXXXX6666");
        p.Tap("payAcc");
        p.Reply("Do you want to pay Rahul Verma", "Yes");
        UpiPin(p, World.PriyaUpiPin);
        p.Reply("Mandate approved successfully", "OK");
        p.WaitForPage("SYRIVIK_HomeMenu");
        var approved = MandateOf(w.Server, 111m);
        Assert.Equal(("2", PriyaAccount), ((string)approved["Status"], (string)approved["PayerAccount"]));

        OpenRequests(p);
        p.Pick("PayeeView", "122.00");
        p.WaitForPage("MandateApprovalDetails");
        p.Tap("btnReject");
        p.Reply("Do you want to Reject Rahul Verma?", "Yes");
        p.Reply("Mandate request declined successfully", "OK");
        p.WaitForPage("SYRIVIK_HomeMenu");
        Assert.Equal("6", (string)MandateOf(w.Server, 122m)["Status"]);

        OpenRequests(p);
        p.Pick("PayeeView", "133.00");
        p.WaitForPage("MandateApprovalDetails");
        p.Tap("btnBlock");
        p.Reply("Do you want to Block " + World.RahulVpa, "Yes");
        p.Reply(World.RahulVpa + " has been blocked successfully", "OK");
        Assert.Contains(w.Server.State()["Blocks"]!.AsArray(), b => (string)b["BlockedVpa"] == World.RahulVpa && (string)b["Scope"] == "MANDATE" && (string)b["Mobile"] == Phone.Registered);
        var again = w.Server.SideChannel("mandate", new { From = World.RahulVpa, To = World.PriyaVpa, Amount = "144" });
        Assert.Equal("The payer does not accept mandate requests from you", (string)again["Response"]);
        Assert.Equal(50000m, w.Server.Balance(PriyaAccount));
    }

    [Fact]
    public void PayeeRequestsMandate_PayerSeesItUnderRequestsReceived()
    {
        using var w = World.Start(rahul: true);
        var r = w.Rahul;
        r.Tap("Mandate");
        r.Tap("Request Mandate");
        r.WaitForPage("RequestMandateDetails");
        r.Tap("Select Account Number");
        r.Type("Virtual Address", World.PriyaVpa);                    // leaving it validates the payer and shows the accounts
        r.WaitFor(s => s.Contains("Priya Sharma") && s.Contains("XXXXXXXXXX5671") && !s.Contains("-- loading"), 20, "the payer's name and the accounts");
        r.Tap("XXXXXXXXXX5671");
        r.Type("₹ Amount", "400");
        r.Type("Remark", "Rent");
        r.Tap("Next");
        r.Reply("Virtual Address: " + World.PriyaVpa, "Confirm");
        r.Reply("Mandate request of Rs. 400.00 sent to " + World.PriyaVpa, "OK");
        r.Reply("Do you want to add this beneficiary?", "Cancel");
        r.WaitForPage("MandateOptionsList");
        var m = LastMandate(w.Server);
        Assert.Equal(("0", 400m, World.PriyaVpa, World.RahulVpa, "PAYEE", "Rent"),
            ((string)m["Status"], (decimal)m["Amount"], (string)m["PayerVpa"], (string)m["PayeeVpa"], (string)m["InitiatedBy"], (string)m["Remarks"]));
        Assert.Equal(DateTime.Today.ToString("ddMMyyyy"), (string)m["StartDate"]);

        OpenRequests(w.Phone).Shows(World.RahulVpa, "Rahul Verma", "400.00");
    }

    [Fact]
    public void MandateFromQrPicture_CreateQrOpensCreatePage_UmnQrExecutes_PayQrStillPays()
    {
        using var w = World.Start(rahul: true);
        var p = w.Phone;
        var create = Qr.Picture(p, "create.png", $"upi://collect?pa={World.RahulVpa}&pn=Rahul&mc=0000&am=300.00&tn=Tuition&cu=INR");
        ScanPicture(p, create);
        p.WaitForPage("CreateMandateAmountviaScan").Shows("Rahul Verma", "₹ 300.00", "Tuition");
        p.Type("vpaPayeeEntry", "");
        p.WaitFor(s => s.Contains("XXXXXXXXXX6666"), 20, "the accounts");
        p.Pick("vpaPayees_", "XXXXXXXXXX6666");
        p.Do("date todate " + Day(15));
        p.Tap("nextBtn");
        p.WaitForPage("CreateMandateDetails").Shows("Rahul Verma", "₹ 300.00", "Tuition");
        p.Tap("confirmBtn");
        p.Reply("Do you want to proceed ?", "Yes");
        UpiPin(p, World.PriyaUpiPin);
        p.Reply("Mandate Created Successfully", "OK");
        var m = LastMandate(w.Server);
        Assert.Equal(("1", 300m, PriyaAccount, World.RahulVpa, "Tuition"),
            ((string)m["Status"], (decimal)m["Amount"], (string)m["PayerAccount"], (string)m["PayeeVpa"], (string)m["Remarks"]));
        p.Back();                                                     // the review popup closes on the mandate's details
        p.WaitForPage("CreateMandateSuccessDetails").Shows((string)m["Umn"], "₹300.00");

        var r = w.Rahul;                                              // the payee scans the mandate's QR (as ActiveMandate draws it)
        var umn = Qr.Picture(r, "mandate.png", $"upi://collect?pa={m["PayeeVpa"]}&pn=Rahul Verma&mc=000&tid={m["TransactionId"]}&am=300.00&umn={m["Umn"]}"
            + $"&validitystart={m["StartDate"]}&validityend={m["EndDate"]}&recur=ONETIME&amrule=EXACT&mode=00&purpose=00&tn=Tuition&orgid=189999&sign={m["Creds"]}");
        ScanPicture(r, umn);
        r.WaitForPage("ScanActiveMandateDataExecute").Shows("₹300.00", (string)m["Umn"], "Tuition", "acceptBtn");
        r.Tap("acceptBtn");
        r.Reply("Mandate executed successfully. Rs. 300.00 received from " + World.PriyaVpa, "OK");
        Assert.Equal("4", (string)Mandate(w.Server, (string)m["Umn"])["Status"]);
        Assert.Equal((49700m, 25300m), (w.Server.Balance(PriyaAccount), w.Server.Balance(RahulAccount)));

        r.WaitForPage("ScanAndPayTwoMenu");
        ScanPicture(r, Qr.Picture(r, "pay.png", $"upi://pay?pa={World.PriyaVpa}&pn=Priya&am=10.00&cu=INR"), open: false);
        r.WaitFor(s => Phone.Page(s) is not ("ScanAndPayTwoMenu" or null) && !s.Contains("-- loading"), 30, "the pay page");
        Assert.Equal("BarCodeScannerSendMoney", r.Page());
    }

    [Fact]
    public void MandateComplaint_PrefilledFromMandate_RegisteredOnServer()
    {
        using var w = World.Start();
        var p = w.Phone;
        CreateMandate(p, World.RahulVpa, "500", "Gym fee", 10);
        var m = LastMandate(w.Server);
        Home(p);
        OpenActive(p);
        p.Tap("ADD COMPLAINT");
        p.WaitForPage("MandateComplain").Shows("Priya Sharma", World.PriyaVpa, Phone.Registered, (string)m["TransactionId"], (string)m["CustomerRefNumber"], "500.00");
        p.Type("complainMsg", "Amount blocked twice");
        p.Tap("chngPass");
        p.Reply("Do you want to register complaint with us?", "Yes");
        p.Reply("Complaint registered successfully", "OK");
        p.WaitForPage("SYRIVIK_HomeMenu");
        var c = w.Server.State()["Complaints"]!.AsArray().Single();
        Assert.Equal(((string)m["TransactionId"], "500.00", "Amount blocked twice", Phone.Registered, "OPEN"),
            ((string)c["TxnId"], (string)c["Amount"], (string)c["Remark"], (string)c["Mobile"], (string)c["Status"]));
    }

    [Fact]
    public void CreateMandate_RefusesEmptyAndOwnAddress_OdAccount_BadAmounts_FromAfterTo()
    {
        using var w = World.Start();
        // Priya's second account, an overdraft one, linked to her Virtual ID at the bank (no app job makes an account OD)
        var state = w.Server.State();
        state["Accounts"]!.AsArray().First(a => (string)a["AccountNumber"] == "30300077778888")!["AccountType"] = "UOD";
        state["Links"]!.AsArray().Add(new JsonObject { ["Id"] = 999, ["Vpa"] = World.PriyaVpa, ["AccountNumber"] = "30300077778888", ["Mobile"] = Phone.Registered, ["IsDefault"] = "N", ["Status"] = "1" });
        var stateDir = Proc.TempDir("state");
        File.WriteAllText(Path.Combine(stateDir, "state.json"), state.ToJsonString());
        using var server = new Server(Path.Combine(stateDir, "state.json"));
        Proc.Delete(stateDir);
        w.Phone.Do("quit");
        var data = Proc.TempDir("phone");
        Proc.Copy(w.Phone.Data, data);
        using var p = new Phone(server, Phone.Registered, data: data);
        p.EnterPin(Phone.RegisteredPin);
        p.WaitForPage("SYRIVIK_HomeMenu", 60);

        p.Tap("Mandate");
        p.Tap("Create New");
        p.WaitForPage("CreateMandate");
        Assert.Contains("Please enter a virtual address", p.Type("virtualadd", ""));
        Assert.Contains("You cannot use your own virtual address", p.Type("virtualadd", World.PriyaVpa));
        Assert.Equal("CreateMandate", p.Page());
        p.Type("virtualadd", World.RahulVpa);
        p.WaitForPage("CreateMandateAmount");
        p.Tap("nextBtn");
        Assert.Contains("Please Select Account Number", p.Screen);
        p.Tap("vpaPayeeEntry");
        p.Type("virtualAmount", "");
        p.WaitFor(s => s.Contains("XXXXXXXXXX8888") && s.Contains("XXXXXXXXXX6666"), 20, "both accounts");
        p.Pick("vpaPayees_", "XXXXXXXXXX8888");
        p.Reply("Mandate can not be created with OD Account. Please select different account type.", "OK");
        Assert.Contains("vpaPayeeEntry Entry \"\"", p.Screen);
        p.Pick("vpaPayees_", "XXXXXXXXXX6666");
        Assert.Contains("Please enter an amount", p.Tap("nextBtn"));
        p.Type("virtualAmount", "0");
        Assert.Contains("Please Enter Amount Greater Than ₹ 0", p.Tap("nextBtn"));
        p.Type("virtualAmount", "150000");
        Assert.Contains("Please enter an amount less than Rs. 1 Lakh", p.Tap("nextBtn"));
        Assert.Contains("Rupees twelve and fifty Paise only.", p.Type("virtualAmount", "12.5"));
        p.Type("virtualAmount", "500");
        p.Do("date fromdate " + Day(5));
        p.Do("date todate " + Day(2));
        p.Tap("nextBtn");
        p.WaitFor(s => Phone.Toasts(s).Any(t => t.Contains("From Date can not be greater than To Date")), 10, "the dates toast");
        Assert.Equal("CreateMandateAmount", p.Page());
        Assert.Empty(server.State()["Mandates"]!.AsArray());
    }

    [Fact]
    public void RequestMandate_RefusesEmptyAndOwnAddress_AmountsOverTwoLakh()
    {
        using var w = World.Start();
        var p = w.Phone;
        p.Tap("Mandate");
        p.Tap("Request Mandate");
        p.WaitForPage("RequestMandateDetails");
        p.Tap("Next");
        Assert.Contains("Please Enter your virtual id", p.Screen);
        p.Type("Virtual Address", World.PriyaVpa);
        p.WaitFor(s => !s.Contains("-- loading"), 20, "the address check");
        Assert.Contains("You cannot use your own Virtual ID", p.Tap("Next"));
        p.Type(World.PriyaVpa, World.RahulVpa);                      // the address field, named by what it shows
        p.WaitFor(s => s.Contains("Rahul Verma") && !s.Contains("-- loading"), 20, "the payer's name");
        Assert.Contains("Please Enter amount", p.Tap("Next"));
        p.Type("₹ Amount", "250000");
        Assert.Contains("Please enter an amount less than Rs. 2 Lakh", p.Tap("Next"));
        Assert.Equal("RequestMandateDetails", p.Page());
        Assert.Empty(w.Server.State()["Mandates"]!.AsArray());
    }

    // ---- steps ----

    static string Day(int days) => DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");

    /// <summary>Creates a mandate from the home page: Mandate, Create New, payee, account, amount, To date, remark, Next, Confirm, UPI PIN; ends on the details.</summary>
    static string CreateMandate(Phone p, string payee, string amount, string remark, int days)
    {
        p.Tap("Mandate");
        p.Tap("Create New");
        p.WaitForPage("CreateMandate");
        p.Type("virtualadd", payee);                                  // leaving the field validates the payee
        p.WaitForPage("CreateMandateAmount");
        p.Tap("vpaPayeeEntry");
        p.Type("virtualAmount", amount);                              // leaving the account field shows the accounts
        p.WaitFor(s => s.Contains("XXXXXXXXXX6666"), 20, "the accounts");
        p.Pick("vpaPayees_", "XXXXXXXXXX6666");
        p.Do("date todate " + Day(days));
        p.Type("remark", remark);
        p.Tap("nextBtn");
        p.WaitForPage("CreateMandateDetails");
        p.Tap("confirmBtn");
        p.Reply("Do you want to proceed ?", "Yes");
        UpiPin(p, World.PriyaUpiPin);
        p.Reply("Mandate Created Successfully", "OK");
        return p.WaitForPage("CreateMandateSuccessDetails");
    }

    static void UpiPin(Phone p, string pin)
    {
        p.WaitFor(s => s.Contains("-- pin") && s.Contains("MPIN"), 30, "the CL PIN screen");
        p.Do("fill MPIN " + pin);
        p.Answer("Submit");
    }

    /// <summary>Back to the home page (the mandate pages pop to it once a mandate is done).</summary>
    static void Home(Phone p)
    {
        for (var i = 0; i < 5 && p.Page() != "SYRIVIK_HomeMenu"; i++) p.Back();
        p.WaitForPage("SYRIVIK_HomeMenu");
    }

    static string OpenMyMandates(Phone p)
    {
        if (p.Page() == "SYRIVIK_HomeMenu") p.Tap("Mandate");
        p.Tap("My Mandates");
        p.WaitForPage("MandateList");
        return p.WaitFor(s => !s.Contains("-- loading"), 20, "the mandate lists");
    }

    static string OpenActive(Phone p, string amount = null)
    {
        OpenMyMandates(p);
        p.Tap("ACTIVE");
        if (amount == null) p.Tap("activeListId[0]"); else p.Pick("activeListId", amount);
        return p.WaitForPage("ActiveMandate");
    }

    static string OpenRequests(Phone p)
    {
        p.Tap("Mandate");
        p.Tap("Request Received");
        p.WaitForPage("RequestMandateList");
        return p.WaitFor(s => !s.Contains("-- loading"), 20, "the requests");
    }

    /// <summary>Home > Scan & Pay > "Scan & Pay (UPI QR)" > the gallery's photo <paramref name="picture"/>.</summary>
    static void ScanPicture(Phone p, string picture, bool open = true)
    {
        if (open) { Home(p); p.Tap("Scan & Pay"); p.WaitForPage("ScanAndPayTwoMenu"); }
        p.Tap("Scan & Pay (UPI QR)");
        p.WaitForDialog("Pick a photo");
        p.Answer(picture);
    }

    // ---- what the server holds ----

    static JsonNode LastMandate(Server s) => s.State()["Mandates"]!.AsArray().OrderBy(m => (long)m["Seq"]).Last();
    static JsonNode Mandate(Server s, string umn) => s.State()["Mandates"]!.AsArray().Single(m => (string)m["Umn"] == umn);
    static JsonNode MandateOf(Server s, decimal amount) => s.State()["Mandates"]!.AsArray().Single(m => (decimal)m["Amount"] == amount);

}
