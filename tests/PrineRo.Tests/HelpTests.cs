// Contact, FAQ and security tips from the login page; help and about from the drawer.
using Xunit;

namespace PrineRo.Tests;

public class HelpTests
{
    static string Opened(string uri) => $"-- opened \"{uri}\"";

    [Fact]
    public void ContactUs_FromLogin_OpensWebsiteMailPhoneAndSocialLinks_AndBackKeepsLoginLinks()
    {
        using var w = World.Start();
        using var phone = w.Phone.Relaunch();
        phone.WaitForPage("NewLogin");
        phone.Tap("Contact");
        phone.WaitForPage("ContactUs").Shows("https://www.examplebank.example/", "enquiry@examplebank.example", "18000000000", "Address");
        phone.Tap("https://www.examplebank.example/").Shows(Opened("https://www.examplebank.example/"));
        phone.Tap("enquiry@examplebank.example").Shows(Opened("mailto:enquiry@examplebank.example"));
        phone.Tap("18000000000").Shows(Opened("tel:000-0000000"));
        phone.Tap("fbstack").Shows(Opened("https://www.facebook.com/ExampleBankLtd/"));
        phone.Tap("twiterstack").Shows(Opened("https://twitter.com/ExampleBank"));
        phone.Back();
        phone.WaitForPage("NewLogin");
        phone.Tap("Contact");                                           // the login page's links still open their pages
        phone.WaitForPage("ContactUs");
    }

    [Fact]
    public void Faq_FromLogin_ShowsTheServersQuestionsAndAnswers_AndReturnsToLoginWhenTheServerIsDown()
    {
        using var w = World.Start();
        using var phone = w.Phone.Relaunch();
        phone.WaitForPage("NewLogin");
        phone.Tap("FAQ");
        var faqs = w.Server.State()["Faqs"]!.AsArray();
        var s = phone.WaitFor(x => x.Contains("Faqlist ListView " + faqs.Count + " rows"), 20, "the FAQ list");
        s.Shows(faqs.Select(f => (string)f["Question"]).ToArray());
        phone.Tap("Faqlist[0]/TapStack").Shows((string)faqs[0]["Answer"]);
        phone.Back();
        phone.WaitForPage("NewLogin");

        w.Server.Dispose();                                            // the bank's server can't be reached
        phone.Tap("FAQ");
        phone.Reply("No Faqs to Display", "OK");
        phone.WaitForPage("NewLogin");
        phone.Tap("Contact");
        phone.WaitForPage("ContactUs");
    }

    [Fact]
    public void SecurityTips_FromLogin_OpenTheVideoOfEachLanguage()
    {
        using var w = World.Start();
        using var phone = w.Phone.Relaunch();
        phone.WaitForPage("NewLogin");
        phone.Tap("* How to use UPI Safely ");
        var videos = new[] { "X0-QiPD4kqs", "g-Mfbk4j0Y8", "SlcURyB0FGQ", "2EGHCd0-UNg", "-YFSfNP6yR4", "H1Mk4Wjj1DI", "Fms2wCMkrxI", "BTYd9XgSKBk" };
        phone.WaitForPage("UpiSecurityTips").Shows("English :-", "Hindi :-", "Marathi :-", "Tamil :-", "Telugu :-", "Kannada :-", "Bengali :-", "Gujarati :-");
        foreach (var v in videos) phone.Tap("https://youtu.be/" + v).Shows(Opened("https://youtu.be/" + v));
    }

    [Fact]
    public void Help_FromDrawer_ShowsTheMainMenuHelp()
    {
        using var w = World.Start();
        var phone = w.Phone;
        phone.Drawer("Help");
        phone.WaitForDialog("1. Send Money: You can send money to any bank customer").Shows("6. Balance Enquiry:", "9. Transaction History:");
        phone.Answer("Ok");
        Assert.Empty(Phone.Dialogs(phone.Screen));
    }

    [Fact]
    public void AboutUs_AndTheOtherDrawerOnlyPages_OpenFromTheDrawer()
    {
        using var w = World.Start();
        var phone = w.Phone;
        phone.Drawer("About Us");
        phone.WaitForPage("AboutUs").Shows("V 1.0", "BHIM UPI :", "Bharat Interface for Money (BHIM)", "UPI ID :");
        phone.Back();
        phone.WaitForPage("SYRIVIK_HomeMenu");

        phone.Drawer("UPI ID");                                        // the user's UPI IDs with their status, from the server
        phone.WaitFor(x => x.Contains("manageAccountList ListView 1 rows"), 20, "the UPI IDs")
            .Shows("\"9812345678@examplebank\"", "\"Priya Sharma\"", "\"Active\"");

        phone.Drawer("Favourite Transactions");
        phone.WaitForPage("FavouriteTransactions").Shows("Send Money Favourite Transaction", "Collect Money Favourite Transaction");
        phone.Tap("Send Money Favourite Transaction");
        phone.WaitForPage("FvaouriteSendMoneyTransaction");
    }
}
