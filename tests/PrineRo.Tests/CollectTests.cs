// Collect: requesting money, pending requests and the home badge, approving, declining, blocking and unblocking requesters.
using System.Text.Json.Nodes;
using Xunit;

namespace PrineRo.Tests;

public class CollectTests
{
    const string Shop = "shop.owner@otherbank", Spammer = "spammer@otherbank";

    [Fact]
    public void CollectMoneyFromVpa_SendsTheRequestAndSavesThePayer()
    {
        using var w = World.Start();
        var p = w.Phone;
        p.OpenCollectMoney();
        p.Type("Virtual Address", World.RahulVpa);
        p.WaitFor(s => s.Contains("\"Rahul Verma\""), 30, "the payer's name from the bank");
        p.Type("Amount", "150");
        p.Type("Remark", "Dinner share");
        p.Pick("Request Expire in", "1 Hour");
        p.Tap("Next");
        p.Reply("Virtual Address: 9876543210@examplebank Amount : 150.00 Remark : Dinner share Account No : XXXXXXXXXX6666", "Confirm");
        p.Reply("Collect request of Rs. 150.00 sent to 9876543210@examplebank", "OK");
        p.Reply("Do you want to add this beneficiary?", "OK");
        p.Reply("Beneficiary Rahul Verma added successfully", "OK");
        p.WaitForPage("SYRIVIK_HomeMenu");

        var c = w.Server.Collects().Single();
        Assert.Equal((World.RahulVpa, World.PriyaVpa, 150m, "Dinner share", "PENDING"),
            ((string)c["PayerVpa"], (string)c["PayeeVpa"], (decimal)c["Amount"], (string)c["Note"], (string)c["Status"]));
        Assert.InRange((DateTime.Parse((string)c["ExpiresAt"]) - DateTime.Now).TotalMinutes, 55, 61);
        var f = w.Server.Favorites().Single();
        Assert.Equal(("Rahul Verma", World.RahulVpa, 1, 0), ((string)f["Name"], (string)f["FavoriteVirtualAddress"], (int)f["FavoriteType"], (int)f["TransactionType"]));
    }

    [Fact]
    public void CollectMoneyFromSavedBeneficiary_ByTheRegisteredBeneficiaryBoxAndFromTheBeneficiaryList()
    {
        using var w = World.Start();
        var p = w.Phone;
        p.AddVpaBeneficiary(World.RahulVpa);

        p.OpenCollectMoney();
        p.Check("Use Registered Beneficiary");
        p.Tap("Payees");
        p.Tap("Rahul Verma");
        p.WaitFor(s => s.Contains("finEntry Entry \"9876543210@examplebank\" [disabled]"), 30, "the beneficiary's address");
        p.Type("Amount", "75");
        p.Tap("Next");
        p.Reply("Virtual Address: 9876543210@examplebank Amount : 75.00", "Confirm");
        p.Reply("Collect request of Rs. 75.00 sent to 9876543210@examplebank", "OK");
        p.WaitForPage("SYRIVIK_HomeMenu");

        p.Tap("Manage Beneficiary");
        p.WaitFor(s => s.Contains("Rahul Verma") && !s.Contains("-- loading"), 30, "the beneficiaries");
        p.Tap("virtualidlist[0]");
        p.Reply("Example Bank UPI", "Collect Money");
        p.WaitForPage("FvaBenefCollectMoney").Shows("finEntry Entry \"9876543210@examplebank\" [disabled]", "finEntry Entry \"Rahul Verma\" [disabled]");
        p.Pick("accToCredit", "XXXXXXXXXX6666");
        p.Type("reqAmnt", "40");
        p.Type("reqNote", "Movie tickets");
        p.Tap("requestButton");
        p.Reply("Virtual Address: 9876543210@examplebank Amount : 40.00 Remark : Movie tickets", "Confirm");
        p.Reply("Collect request of Rs. 40.00 sent to 9876543210@examplebank", "OK");
        p.WaitForPage("SYRIVIK_HomeMenu");

        Assert.Equal(new[] { (World.RahulVpa, 75m, "PENDING"), (World.RahulVpa, 40m, "PENDING") },
            w.Server.Collects().Select(c => ((string)c["PayerVpa"], (decimal)c["Amount"], (string)c["Status"])));
        Assert.Single(w.Server.Favorites());
    }

    [Fact]
    public void PendingRequests_ListedWithTheirDetailsAndCountedOnTheHomeBadge()
    {
        using var w = World.Start();
        var p = w.Phone;
        w.Server.SideChannel("collect", new { From = World.RahulVpa, To = World.PriyaVpa, Amount = "250", Note = "Rent share" });
        w.Server.SideChannel("collect", new { From = Shop, To = World.PriyaVpa, Amount = "99.50", Note = "Groceries", Name = "Shop Owner" });

        p.Tap("Approve Pay");
        p.WaitFor(s => s.Contains("PayeeView ListView 2 rows"), 30, "the pending requests");
        var expiry = (string)w.Server.Collects().First()["ExpiresAt"];
        p.Screen.Shows("9876543210@examplebank\" | \"Rahul Verma\" | \"250.00\"", "shop.owner@otherbank\" | \"Shop Owner\" | \"99.50\"",
            DateTime.Parse(expiry).ToString("yyyy-MM-dd HH:mm"));
        p.Tap("Shop Owner");
        p.WaitForPage("PendingApprovalDetails").Shows("lbl_payeename Label \"Shop Owner\"", "lbl_amt Label \"99.50\"", "lbl_remark Label \"Groceries\"",
            "lbl_payeradress Label \"9812345678@examplebank\"", "lbl_custrefno Label \"" + (string)w.Server.Txn((string)w.Server.Collects()[1]["TxnRef"])["Rrn"]);
        p.Back();
        p.Back();
        p.WaitForPage("SYRIVIK_HomeMenu");
        p.WaitFor(s => s.Contains("\"Approve Pay\" Label\n    \"2\" Label"), 20, "the badge counting 2 requests");
        Assert.All(w.Server.Collects(), c => Assert.Equal("PENDING", (string)c["Status"]));
    }

    [Fact]
    public void ApproveRequest_WithTheUpiPin_PaysTheRequester()
    {
        using var w = World.Start();
        var p = w.Phone;
        w.Server.SideChannel("collect", new { From = World.RahulVpa, To = World.PriyaVpa, Amount = "250", Note = "Rent share" });
        p.OpenRequest("Rahul Verma");
        p.Tap("Accept");
        p.WaitForPage("ConfirmRequest").Shows("finEntry Entry \"Rahul Verma\" [disabled]", "finEntry Entry \"250.00\" [disabled]");
        p.PickFromList("Select Account Number", "XXXXXXXXXX6666");
        p.Tap("Pay");
        p.Reply("Do you want to pay Rahul Verma", "Yes");
        p.WaitFor(s => s.Contains("-- pin") && s.Contains("MPIN"), 30, "the CL PIN screen");
        p.Do("fill MPIN " + World.PriyaUpiPin);
        p.Answer("Submit");
        p.WaitFor(s => s.Contains("benename Label \"Rahul Verma\"") && s.Contains("beneamount Label \"250.00\""), 40, "the payment details");
        p.Tap("Back to Home");
        p.WaitForPage("SYRIVIK_HomeMenu");

        var c = w.Server.Collects().Single();
        Assert.Equal("ACCEPTED", (string)c["Status"]);
        Assert.Equal(("SUCCESS", "50100055556666"), ((string)w.Server.Txn((string)c["TxnRef"])["Status"], (string)w.Server.Txn((string)c["TxnRef"])["PayerAccount"]));
        Assert.Equal(49750m, w.Server.Balance("50100055556666"));
        Assert.Equal(25250m, w.Server.Balance("50100012345671"));
    }

    [Fact]
    public void DeclineRequest_TheRequestIsDeclinedAndNothingMoves()
    {
        using var w = World.Start();
        var p = w.Phone;
        w.Server.SideChannel("collect", new { From = Shop, To = World.PriyaVpa, Amount = "99.50", Note = "Groceries", Name = "Shop Owner" });
        p.OpenRequest("Shop Owner");
        p.Tap("Reject");
        p.Reply("Do you want to Reject Shop Owner Request?", "Yes");
        p.Reply("Collect request declined successfully", "OK");
        p.WaitForPage("SYRIVIK_HomeMenu");

        var c = w.Server.Collects().Single();
        Assert.Equal("DECLINED", (string)c["Status"]);
        Assert.Equal(("FAILURE", "ZA"), ((string)w.Server.Txn((string)c["TxnRef"])["Status"], (string)w.Server.Txn((string)c["TxnRef"])["ReasonCode"]));
        Assert.Equal(50000m, w.Server.Balance("50100055556666"));
    }

    [Fact]
    public void BlockRequester_DeclinesTheRequestAndRefusesTheirNextOnes()
    {
        using var w = World.Start();
        var p = w.Phone;
        w.Server.SideChannel("collect", new { From = Spammer, To = World.PriyaVpa, Amount = "999", Note = "Win a prize" });
        p.BlockRequester("spammer");

        var block = w.Server.State()["Blocks"]!.AsArray().Single();
        Assert.Equal((Spammer, "919812345678", "COLLECT"), ((string)block["BlockedVpa"], (string)block["Mobile"], (string)block["Scope"]));
        Assert.Equal("DECLINED", (string)w.Server.Collects().Single()["Status"]);
        var again = w.Server.SideChannel("collect", new { From = Spammer, To = World.PriyaVpa, Amount = "999" });
        Assert.Equal("The payer does not accept collect requests from you", (string)again["Response"]);
        Assert.Single(w.Server.Collects());
    }

    [Fact]
    public void UnblockVirtualId_FromTheDrawer_LetsTheRequesterAskAgain()
    {
        using var w = World.Start();
        var p = w.Phone;
        w.Server.SideChannel("collect", new { From = Spammer, To = World.PriyaVpa, Amount = "999" });
        p.BlockRequester("spammer");

        p.Drawer("Unblock Virtual ID");
        p.WaitForPage("UnblockVirtualID");
        p.WaitFor(s => s.Contains("\"Virtual Address : \" | \"spammer@otherbank\""), 30, "the blocked address");
        p.Tap(Spammer);
        p.Reply("Do You Want to UnBlock VPA", "OK");
        p.Reply("spammer@otherbank has been unblocked successfully", "OK");
        p.WaitForPage("SYRIVIK_HomeMenu");

        Assert.Empty(w.Server.State()["Blocks"]!.AsArray());
        Assert.Equal("000", (string)w.Server.SideChannel("collect", new { From = Spammer, To = World.PriyaVpa, Amount = "5" })["ResponseCode"]);
        p.Drawer("Unblock Virtual ID");
        p.WaitFor(s => Phone.Page(s) == "UnblockVirtualID" && s.Contains("No Virtual IDs"), 30, "the empty block list");
    }

    [Fact]
    public void CollectPages_RefuseEmptyOwnOrInvalidAddress_EmptyAmount_NoAccount_AndSayWhenNothingIsPending()
    {
        using var w = World.Start();
        var p = w.Phone;
        p.Tap("Approve Pay");
        p.Reply("No pending approvals found.", "OK");
        p.WaitForPage("SYRIVIK_HomeMenu");

        p.Tap("Collect Money");
        p.WaitFor(s => !s.Contains("-- loading"), 30, "the accounts");
        p.Tap("Next").Shows("Please Enter your virtual id");
        p.Type("Virtual Address", World.PriyaVpa);
        p.Tap("Next").Shows("You cannot use your own Virtual ID");
        p.Type("Virtual Address", World.RahulVpa);
        p.Tap("Next").Shows("Please Enter amount");
        p.Type("Amount", "10");
        p.Tap("Next").Shows("Please Select Account Number");
        p.PickFromList("Select Account Number", "XXXXXXXXXX6666");
        p.Type("Virtual Address", "rahul.examplebank");
        p.Reply("Please enter a valid Virtual ID", "OK").Shows("Please enter valid virtualId");
        while (Phone.Dialogs(p.Screen).Count > 0) p.Answer("OK");
        p.Back();
        p.WaitForPage("SYRIVIK_HomeMenu");

        w.Server.SideChannel("collect", new { From = World.RahulVpa, To = World.PriyaVpa, Amount = "20" });
        p.OpenRequest("Rahul Verma");
        p.Tap("Accept");
        p.WaitForPage("ConfirmRequest");
        p.Tap("Pay").Shows("Please Select Account Number");

        Assert.Equal("PENDING", (string)w.Server.Collects().Single()["Status"]);
        Assert.Empty(w.Server.Favorites());
    }
}

/// <summary>Steps of the collect, beneficiary and history tests, as the user does them, and what the server holds.</summary>
public static class CollectSteps
{
    /// <summary>Home "Collect Money", the account to credit chosen from its pick list.</summary>
    public static void OpenCollectMoney(this Phone p)
    {
        p.Tap("Collect Money");
        p.WaitFor(s => Phone.Page(s) == "RequestMoney" && !s.Contains("-- loading"), 30, "Collect Money");
        p.PickFromList("Select Account Number", "XXXXXXXXXX6666");
        p.WaitFor(s => !s.Contains("-- loading") && s.Contains("\"XXXXXXXXXX6666\" Entry"), 30, "the chosen account");
    }

    /// <summary>An entry that opens its pick list when it gives up the focus: focused and left (typing nothing), then the row tapped.</summary>
    public static void PickFromList(this Phone p, string entry, string row)
    {
        p.Type(entry, "");
        p.WaitFor(s => s.Contains("] \"" + row + "\""), 20, "the pick list");
        p.Tap(row);
    }

    /// <summary>Home "Approve Pay", then the pending request of <paramref name="requester"/>.</summary>
    public static void OpenRequest(this Phone p, string requester)
    {
        p.Tap("Approve Pay");
        p.WaitFor(s => s.Contains(requester) && !s.Contains("-- loading"), 30, "the pending request");
        p.Tap(requester);
        p.WaitForPage("PendingApprovalDetails");
    }

    public static void BlockRequester(this Phone p, string requester)
    {
        p.OpenRequest(requester);
        p.Tap("Block/Spam");
        p.Reply("Do you want to Block", "Yes");
        p.Reply("has been blocked successfully", "OK");
        p.WaitForPage("SYRIVIK_HomeMenu");
    }

    /// <summary>Manage Beneficiary with none yet: "ADD", Virtual ID, the address (the bank fills the name), Submit; back home.</summary>
    public static void AddVpaBeneficiary(this Phone p, string vpa)
    {
        p.Tap("Manage Beneficiary");
        p.Reply("No Favourite Beneficiary", "ADD");
        p.WaitForPage("BeneficiaryAddAccount");
        p.Pick("pickItem", "Virtual ID");
        p.Type("virtualID", vpa);
        p.WaitFor(s => s.Contains("\"Rahul Verma\" [disabled]"), 30, "the name from the bank");
        p.Tap("Submit");
        p.Reply("Beneficiary added successfully", "OK");
        p.WaitForPage("SYRIVIK_HomeMenu");
    }

    public static JsonArray Collects(this Server s) => s.State()["Collects"]!.AsArray();
    public static List<JsonNode> Favorites(this Server s) => s.State()["Favorites"]!.AsArray().Where(f => (string)f["MobileNumber"] == Phone.Registered).ToList();
    public static JsonNode Txn(this Server s, string id) => s.State()["Txns"]!.AsArray().Single(t => (string)t["Id"] == id);
}
