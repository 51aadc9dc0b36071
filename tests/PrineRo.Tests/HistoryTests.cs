// History and complaints: My Transaction with its tabs and filter button, the receipt PDF, raising a complaint, my complaints.
using System.Text.Json.Nodes;
using Xunit;

namespace PrineRo.Tests;

public class HistoryTests
{
    const string Search = "\uf002", Outside = "12345678901@HDFC0001234.ifsc.npci";

    /// <summary>Rahul pays Priya 500 and 75, Priya pays Rahul 120 and an account at another bank 60 (newest last).</summary>
    static void Payments(Server s)
    {
        s.SideChannel("pay", new { From = World.RahulVpa, To = World.PriyaVpa, Amount = "500", Note = "Birthday gift" });
        s.SideChannel("pay", new { From = World.RahulVpa, To = World.PriyaVpa, Amount = "75", Note = "Cab" });
        s.SideChannel("pay", new { From = World.PriyaVpa, To = World.RahulVpa, Amount = "120", Note = "Lunch" });
        s.SideChannel("pay", new { From = World.PriyaVpa, To = Outside, Amount = "60", Note = "Books" });
    }

    static List<JsonNode> Txns(Server s) => s.State()["Txns"]!.AsArray().ToList();
    static string Row(string from, string to, string amount) => $"\"{from}\" | \"To\" | \":\" | \"{to}\" | \"Amount\" | \":\" | \"₹ {amount}\"";

    [Fact]
    public void MyTransaction_ShowsAllCreditAndDebitTabs()
    {
        using var w = World.Start();
        var p = w.Phone;
        Payments(w.Server);
        p.OpenHistory(4);
        var rrn = Txns(w.Server).ToDictionary(t => (string)t["Note"], t => (string)t["Rrn"]);
        p.Screen.Shows(Row(World.RahulVpa, World.PriyaVpa, "500.00"), Row(World.RahulVpa, World.PriyaVpa, "75.00"),
            Row(World.PriyaVpa, World.RahulVpa, "120.00"), Row(World.PriyaVpa, Outside, "60.00"), "\"Received\" | \"SUCCESS\"", "\"Paid\" | \"SUCCESS\"",
            rrn["Birthday gift"], rrn["Lunch"], rrn["Books"]);
        var credit = p.Tap("CREDIT");
        credit.Shows("tabs: ALL *CREDIT* DEBIT", "ListView 2 rows", Row(World.RahulVpa, World.PriyaVpa, "500.00"), Row(World.RahulVpa, World.PriyaVpa, "75.00"));
        var debit = p.Tap("DEBIT");
        debit.Shows("tabs: ALL CREDIT *DEBIT*", "ListView 2 rows", Row(World.PriyaVpa, World.RahulVpa, "120.00"), Row(World.PriyaVpa, Outside, "60.00"));

        Assert.All(Txns(w.Server), t => Assert.Equal("SUCCESS", (string)t["Status"]));
        Assert.Equal(50000m + 500 + 75 - 120 - 60, w.Server.Balance("50100055556666"));
    }

    [Fact]
    public void FilterButton_FiltersTheHistoryByVpaAmountAndDate()
    {
        using var w = World.Start();
        var p = w.Phone;
        Payments(w.Server);
        p.OpenHistory(4);

        p.Tap("Filter").Shows("FilterOption [popup]", "Transaction By Amount", "Transaction By Date", "Transaction By VPA");
        p.Tap("Transaction By VPA");
        p.WaitForPage("HistoryByVPA");
        p.Type("virtualidEntry", World.RahulVpa);
        p.Tap(Search).Shows("historyList ListView 3 rows", Row(World.RahulVpa, World.PriyaVpa, "75.00"), Row(World.PriyaVpa, World.RahulVpa, "120.00"));
        Assert.DoesNotContain(Outside, p.Screen);
        p.Back();

        p.Tap("Filter");
        p.Tap("Transaction By Amount");
        p.WaitForPage("HistoryByAmount");
        p.Type("amountEntry", "75");
        p.Tap(Search).Shows("histordateList ListView 1 rows", Row(World.RahulVpa, World.PriyaVpa, "75.00"));
        p.Back();

        p.Tap("Filter");
        p.Tap("Transaction By Date");
        p.WaitForPage("HistoryBydate");
        p.Do("date fromdate " + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));
        p.Do("date todate " + DateTime.Today.ToString("yyyy-MM-dd"));
        p.Tap(Search).Shows("historyList ListView 4 rows");
    }

    [Fact]
    public void Share_WritesTheReceiptPdfAndOpensIt()
    {
        using var w = World.Start();
        var p = w.Phone;
        Payments(w.Server);
        p.OpenHistory(4);
        p.Tap("ListView[1]/SHARE");
        p.Reply("Please open the PDF and save or share it manually.", "Open");
        p.WaitFor(s => s.Contains("-- opened"), 20, "the PDF handed to a viewer");

        var pdf = Directory.GetFiles(Path.Combine(p.Data, "home"), "SYRIVIK*.pdf", SearchOption.AllDirectories).Single();
        Assert.StartsWith("%PDF", File.ReadAllText(pdf)[..8]);
        Assert.True(new FileInfo(pdf).Length > 1000);
        p.Screen.Shows(Path.GetFileName(pdf), "application/pdf");
    }

    [Fact]
    public void AddComplaint_OnAPaymentRegistersItWithTheBank()
    {
        using var w = World.Start();
        var p = w.Phone;
        Payments(w.Server);
        p.OpenHistory(4);
        var lunch = Txns(w.Server).Single(t => (string)t["Note"] == "Lunch");
        p.Tap("ListView[1]/ADD COMPLAINT");
        p.Reply($"Cust Ref : {(string)lunch["Rrn"]} Txn Id : {(string)lunch["TransactionId"]} Do you want to Complaint?", "Yes");
        p.WaitForPage("ComplaintList").Shows("finEntry Entry \"Priya Sharma\" [disabled]", "finEntry Entry \"9812345678@examplebank\" [disabled]",
            "finEntry Entry \"919812345678\" [disabled]", $"finEntry Entry \"{(string)lunch["TransactionId"]}\" [disabled]", $"finEntry Entry \"{(string)lunch["Rrn"]}\" [disabled]",
            "finEntry Entry \"120.00\" [disabled]");
        p.RaiseComplaint("Paid twice for one lunch", "Duplicate / Multiple Transaction");

        var c = w.Server.State()["Complaints"]!.AsArray().Single();
        Assert.Equal(((string)lunch["Rrn"], (string)lunch["TransactionId"], "120.00", "Duplicate / Multiple Transaction", "Paid twice for one lunch", "U010", "U023", "OPEN"),
            ((string)c["Rrn"], (string)c["TxnId"], (string)c["Amount"], (string)c["Reason"], (string)c["Remark"], (string)c["ReasonCode"], (string)c["AdjCode"], (string)c["Status"]));
    }

    [Fact]
    public void Complaint_ListsMyComplaintsWithTheirStatusAndDetails()
    {
        using var w = World.Start();
        var p = w.Phone;
        Payments(w.Server);
        p.OpenHistory(4);
        p.Tap("ListView[1]/ADD COMPLAINT");
        p.Reply("Do you want to Complaint?", "Yes");
        p.WaitForPage("ComplaintList");
        p.RaiseComplaint("Paid twice for one lunch", "Duplicate / Multiple Transaction");
        var c = w.Server.State()["Complaints"]!.AsArray().Single();

        p.Tap("Complaint");
        p.WaitFor(s => s.Contains("comlaintListId ListView 1 rows"), 30, "my complaints");
        p.Screen.Shows($"\"9812345678@examplebank\" | \"Priya Sharma\" | \"120.00\" | \"OPEN\" | \"{(string)c["TxnId"]}\" | \"{(string)c["Rrn"]}\"");
        p.Tap("comlaintListId[0]");
        p.WaitFor(s => Phone.Page(s) == "DetailedComplaint" && s.Contains($"crnno Label \"{(string)c["Crn"]}\""), 30, "the complaint's details")
            .Shows("personname Label \"Priya Sharma\"", "remark Label \"Paid twice for one lunch\"", "status Label \"Your complaint is under review\"");
    }

    [Fact]
    public void HistoryPages_RefuseBadFiltersAndComplaintForms_SayWhenThereAreNoComplaints_AndRefuseADuplicateComplaint()
    {
        using var w = World.Start();
        var p = w.Phone;
        p.Tap("Complaint");
        p.Reply("No Complaint Found.", "OK");
        p.WaitForPage("SYRIVIK_HomeMenu");

        Payments(w.Server);
        p.OpenHistory(4);
        p.Tap("Filter");
        p.Tap("Transaction By VPA");
        p.WaitForPage("HistoryByVPA");
        p.Tap(Search).Shows("Please Enter virtualId");
        p.Type("virtualidEntry", "rahul.examplebank");
        p.Tap(Search).Shows("Please enter valid virtualId");
        p.Type("virtualidEntry", "nobody@examplebank");
        p.Tap(Search).Shows("historyList ListView 0 rows", "-- toast \"No Transaction Available\"");
        p.Back();
        p.Tap("Filter");
        p.Tap("Transaction By Amount");
        p.WaitForPage("HistoryByAmount");
        p.Tap(Search).Shows("Please enter valid Amount");
        p.Back();
        p.Tap("Filter");
        p.Tap("Transaction By Date");
        p.WaitForPage("HistoryBydate");
        p.Do("date fromdate " + DateTime.Today.ToString("yyyy-MM-dd"));
        p.Do("date todate " + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));
        p.Tap(Search);
        p.Reply("To date should be greater than from date", "OK");
        p.Back();
        p.WaitFor(s => s.Contains("ListView 4 rows") && !s.Contains("-- loading"), 30, "the history again");

        p.Tap("ListView[1]/ADD COMPLAINT");
        p.Reply("Do you want to Complaint?", "Yes");
        p.WaitForPage("ComplaintList");
        p.Tap("Complaint").Shows("Please enter some message");
        p.Type("complainMsg", "Paid twice for one lunch");
        p.Tap("Complaint").Shows("Please select a reason");
        p.RaiseComplaint("Paid twice for one lunch", "Duplicate / Multiple Transaction");
        p.OpenHistory(4);
        p.Tap("ListView[1]/ADD COMPLAINT");
        p.Reply("Do you want to Complaint?", "Yes");
        p.WaitForPage("ComplaintList");
        p.Type("complainMsg", "Paid twice for one lunch");
        p.Pick("reason", "Duplicate / Multiple Transaction");
        p.Tap("Complaint");
        p.Reply("Do you want to register complaint with us?", "Yes");
        var crn = (string)w.Server.State()["Complaints"]!.AsArray().Single()["Crn"];
        p.Reply("A complaint is already registered for this transaction. Complaint reference number " + crn, "OK");
        p.WaitForPage("SYRIVIK_HomeMenu");

        Assert.Single(w.Server.State()["Complaints"]!.AsArray());
    }
}

public static class HistorySteps
{
    /// <summary>Home "My Transaction", waiting for the ALL tab's rows.</summary>
    public static string OpenHistory(this Phone p, int rows)
    {
        p.Tap("My Transaction");
        return p.WaitFor(s => s.Contains($"ListView {rows} rows") && !s.Contains("-- loading"), 30, "the transaction history");
    }

    /// <summary>On ComplaintList: the message and the reason, Complaint, confirmed; the bank's answer, then home.</summary>
    public static void RaiseComplaint(this Phone p, string message, string reason)
    {
        p.Type("complainMsg", message);
        p.Pick("reason", reason);
        p.Tap("Complaint");
        p.Reply("Do you want to register complaint with us?", "Yes");
        p.Reply("Merchant has reversed the amount for this transaction", "OK");
        p.Tap("Go To HomePage");
        p.WaitForPage("SYRIVIK_HomeMenu");
    }
}
