// Beneficiaries: Manage Beneficiary lists, deletes and adds payees (by Virtual ID, by account number and IFSC).
using Xunit;

namespace PrineRo.Tests;

public class BeneficiaryTests
{
    [Fact]
    public void ManageBeneficiary_ListsThemByTabAndDeletesOne()
    {
        using var w = World.Start();
        var p = w.Phone;
        p.AddVpaBeneficiary(World.RahulVpa);

        p.Tap("Manage Beneficiary");
        p.WaitFor(s => s.Contains("virtualidlist ListView 1 rows") && !s.Contains("-- loading"), 30, "the beneficiaries");
        p.Screen.Shows("\"Name:\" | \"Rahul Verma\" | \"Virtual Id :\" | \"9876543210@examplebank\"");
        p.Tap("Account No").Shows("virtualidlist ListView 0 rows");
        p.Tap("Virtual Id");
        p.Tap("virtualidlist[0]");
        p.Reply("Example Bank UPI", "Delete");
        p.Reply("Do you wish to delete this beneficiary?", "Yes");
        p.Reply("Beneficiary deleted successfully", "OK");
        p.WaitFor(s => s.Contains("virtualidlist ListView 0 rows") && !s.Contains("-- loading"), 30, "the emptied list");

        Assert.Empty(w.Server.Favorites());
    }

    [Fact]
    public void AddBeneficiary_ByVirtualIdAndByAccountNumberAndIfsc()
    {
        using var w = World.Start();
        var p = w.Phone;
        p.AddVpaBeneficiary(World.RahulVpa);

        p.Tap("Manage Beneficiary");
        p.WaitFor(s => s.Contains("virtualidlist ListView 1 rows") && !s.Contains("-- loading"), 30, "the beneficiaries");
        p.Tap("Add Beneficiary");
        p.AddAccountBeneficiary("Rahul Current", "50100098765432", "50100098765432", "EXBK0000101");
        p.Reply("Beneficiary added successfully.", "OK");
        p.WaitForPage("SYRIVIK_HomeMenu");
        p.Tap("Manage Beneficiary");
        p.WaitFor(s => s.Contains("virtualidlist ListView 1 rows") && !s.Contains("-- loading"), 30, "the beneficiaries");
        p.Tap("Account No").Shows("\"Rahul Current\" | \"Account No :\" | \"50100098765432\" | \"IFSC:\" | \"EXBK0000101\"");
        p.Tap("virtualidlist[0]");
        p.Reply("Example Bank UPI", "Send Money");
        p.WaitForPage("FavBenSendMoney");
        p.Back();
        p.WaitFor(s => Phone.Page(s) == "BeneFiciaryDetailList" && !s.Contains("-- loading"), 30, "the list again")
            .Shows("\"Rahul Current\" | \"Account No :\" | \"50100098765432\"");

        var f = w.Server.Favorites();
        Assert.Equal(new[] { ("Rahul Verma", 0, World.RahulVpa, "NA", "NA"), ("Rahul Current", 1, "NA", "50100098765432", "EXBK0000101") },
            f.Select(x => ((string)x["Name"], (int)x["TransactionType"], (string)x["FavoriteVirtualAddress"], (string)x["AccountNumber"], (string)x["Ifsc"])));
        Assert.All(f, x => Assert.Equal(0, (int)x["FavoriteType"]));
    }

    [Fact]
    public void AddBeneficiary_RefusesNoPaymentType_OwnOrInvalidVirtualId_MismatchedAccount_InvalidIfsc_AndADuplicate()
    {
        using var w = World.Start();
        var p = w.Phone;
        p.Tap("Manage Beneficiary");
        p.Reply("No Favourite Beneficiary", "ADD");
        p.WaitForPage("BeneficiaryAddAccount");
        p.Tap("Submit").Shows("Please select the payment type");
        p.Pick("pickItem", "Virtual ID");
        p.Type("virtualID", World.PriyaVpa).Shows("You cannot use your own Virtual ID");
        p.Type("virtualID", "rahul.verma@").Shows("Please enter a valid Virtual ID");
        p.Type("virtualID", World.RahulVpa);                          // the bank's name fills and locks the name field; the account type below unlocks it
        p.WaitFor(s => s.Contains("\"Rahul Verma\" [disabled]") && !s.Contains("-- loading"), 30, "the payee's name");

        p.AddAccountBeneficiary("Rahul Current", "50100098765432", "50100098765433", "EXBK0000101").Shows("The beneficiary account number does not match");
        p.AddAccountBeneficiary("Rahul Current", "50100098765432", "50100098765432", "EXBK101").Shows("Please enter valid IFSC code");
        p.AddAccountBeneficiary("Rahul Current", "50100098765432", "50100098765432", "EXBK0000101");
        p.Reply("Beneficiary added successfully.", "OK");
        p.WaitForPage("SYRIVIK_HomeMenu");
        p.Tap("Manage Beneficiary");
        p.WaitFor(s => !s.Contains("-- loading"), 30, "the beneficiaries");
        p.Tap("Add Beneficiary");
        p.AddAccountBeneficiary("Rahul Current", "50100098765432", "50100098765432", "EXBK0000101");
        p.Reply("Beneficiary Already Exists", "OK");

        Assert.Equal("Rahul Current", (string)w.Server.Favorites().Single()["Name"]);
    }
}

public static class BeneficiarySteps
{
    /// <summary>On BeneficiaryAddAccount: "Account Number/IFSC", the name, account twice and IFSC, then Submit.</summary>
    public static string AddAccountBeneficiary(this Phone p, string name, string account, string confirm, string ifsc)
    {
        p.WaitForPage("BeneficiaryAddAccount");
        p.Pick("pickItem", "Account Number/IFSC");
        p.Type("textFirst", name);
        p.Type("textAcc", account);
        p.Type("confirmaccNumber", confirm);
        p.Type("BenIfscCode", ifsc);
        return p.Tap("Submit");
    }
}
