// Profile, profile picture, my QR code, QR with amount, home dashboard; then the pages' input rules.
using System.Text.Json.Nodes;
using Xunit;

namespace PrineRo.Tests;

public class ProfileTests
{
    const string Vpa = World.PriyaVpa;

    static string Error(string screen) => string.Join(" | ", screen.Split('\n').Where(l => l.Contains("ErrorMessg Label")).Select(l => l.Trim()));

    /// <summary>What the phone keeps in its secure storage (a file in its data folder).</summary>
    static JsonNode SecureStorage(Phone phone) => JsonNode.Parse(File.ReadAllText(Path.Combine(phone.Data, "securestorage.json")));

    /// <summary>The QR codes the app wrote (PNG files under its QRCodes folder), oldest first.</summary>
    static List<string> QrImages(Phone phone) =>
        Directory.GetFiles(phone.Data, "*.png", SearchOption.AllDirectories).Where(f => f.Contains("QRCodes")).OrderBy(f => f).ToList();

    [Fact]
    public void Profile_EditedFromDrawer_IsKeptOnServerAndGreetsTheUser()
    {
        using var w = World.Start();
        var phone = w.Phone;
        phone.Drawer("Profile");
        var s = phone.WaitFor(x => x.Contains("priya.sharma@example.com"), 20, "the profile from the server");
        s.Shows("\"Priya\"", "\"Sharma\"");
        phone.Type("fnameEntry", "Priyanka");
        phone.Type("lnameEntry", "Rao");
        phone.Type("emailEntry", "priyanka.rao@example.com");
        phone.Tap("updateProfileButton");
        s = phone.WaitFor(x => Phone.Page(x) == "SYRIVIK_HomeMenu" && !x.Contains("-- loading"), 30, "home after the update");
        s.Shows("-- toast \"Profile updated successfully\"", "Hi PRIYANKA");
        var c = w.Server.Customer(Phone.Registered);
        Assert.Equal(("Priyanka", "Rao", "priyanka.rao@example.com"), ((string)c["FirstName"], (string)c["LastName"], (string)c["Email"]));
    }

    [Fact]
    public void ProfilePicture_GalleryCaptureRemove_KeptAcrossRelaunch()
    {
        using var w = World.Start();
        var first = w.Phone;
        File.WriteAllBytes(Path.Combine(first.Data, "photo.png"), Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAQAAAAECAIAAAAmkwkpAAAAEElEQVR4nGP4z8AARwzEcQCukw/x0F8jngAAAABJRU5ErkJggg=="));
        first.Tap("Profilepic.png");
        first.Answer("\"Choose From Gallery\"");
        first.Reply("Pick a photo", "photo.png");
        first.WaitFor(x => x.Contains("-- toast \"Profile Picture Changed\""), 20, "the new picture");
        Assert.Equal(Path.Combine(first.Data, "photo.png"), (string)SecureStorage(first)["ProfilePic"]);

        first.Drawer("Home");                                          // a new home page shows the kept file
        first.WaitForPage("SYRIVIK_HomeMenu").Shows("image=" + Path.Combine(first.Data, "photo.png"));
        first.Tap("photo");
        first.Answer("Capture");
        first.Reply("Take a photo", "photo.png");
        var taken = Path.Combine(first.Data, "Pictures", "test.jpg");
        first.WaitFor(_ => (string)SecureStorage(first)["ProfilePic"] == taken, 20, "the taken photo to be kept");
        Assert.True(File.Exists(taken));

        using var phone = first.Relaunch();
        phone.EnterPin(Phone.RegisteredPin);
        phone.WaitForPage("SYRIVIK_HomeMenu", 60).Shows("image=" + taken);
        phone.Tap("test");
        phone.Answer("Remove");
        phone.WaitFor(x => x.Contains("-- toast \"Profile Picture Removed\""), 20, "the picture removed").Shows("image=Profilepic.png");
        Assert.Equal("", (string)SecureStorage(phone)["ProfilePic"]);
    }

    [Fact]
    public void MyQrCode_ImageAndPdfSavedAndShared_ScanToTheUsersVpa()
    {
        using var w = World.Start();
        var phone = w.Phone;
        phone.Tap("My QR Code");
        phone.WaitForPage("MyQRCode");
        phone.Pick("VPAlist", Vpa);
        phone.WaitFor(x => !x.Contains("-- loading"), 20, "the VPA's name");
        phone.Tap("genQRbtn").Shows(Vpa, "\"Priya Sharma\"", "\"Download\" Button", "\"Share\" Button");

        phone.Tap("Download");
        phone.Answer("Image");
        phone.WaitFor(x => x.Contains("-- toast \"Image saved in the gallery\""), 20, "the image saved");
        var text = Qr.Read(QrImages(phone).Last());
        Assert.StartsWith($"upi://pay?pa={Vpa}&pn=Priya Sharma&mc=0000&tn=&am=&cu=INR&refUrl=", text);
        Assert.Contains("&sign=", text);

        phone.Tap("Download");
        phone.Answer("PDF");
        phone.Reply("Please open the PDF", "Open");
        var s = phone.WaitFor(x => x.Contains("-- toast \"PDF downloaded in internal storage\""), 20, "the PDF saved");
        var pdf = Directory.GetFiles(phone.Data, "*.pdf", SearchOption.AllDirectories).Single();
        Assert.StartsWith("%PDF", File.ReadAllText(pdf));
        s.Shows($"-- opened \"{pdf}\" (application/pdf)");             // handed to a PDF viewer

        phone.Tap("Share");
        phone.Answer("Image");
        s = phone.WaitFor(x => x.Contains("-- shared"), 20, "the share sheet");
        var shared = QrImages(phone).Last();
        s.Shows("-- shared \"QR code\": Example Bank UPI, file " + shared);
        Assert.Equal(text, Qr.Read(shared));
    }

    [Fact]
    public void QrWithAmount_FromHomeTile_ScansToVpaAmountAndRemark()
    {
        using var w = World.Start();
        var phone = w.Phone;
        phone.Tap("QR Code Generation");
        phone.WaitForPage("QRCodeGeneration");
        phone.Pick("virtualID", Vpa);
        phone.WaitFor(x => !x.Contains("-- loading"), 20, "the VPA's name");
        phone.Type("amountId", "150.50");
        phone.Type("remarkId", "Tea stall");
        phone.Tap("btnNext").Shows("\"₹ 150.50\"", Vpa, "\"Priya Sharma\"");
        phone.Tap("Download");
        phone.Answer("Image");
        phone.WaitFor(x => x.Contains("-- toast \"Image saved in the gallery\""), 20, "the image saved");
        var text = Qr.Read(QrImages(phone).Single());
        Assert.StartsWith($"upi://pay?pa={Vpa}&pn=Priya Sharma&mc=0000&tn=Tea stall&am=150.50&cu=INR&refUrl=", text);
        Assert.Contains("&sign=", text);
    }

    [Fact]
    public void HomeDashboard_GreetingUpiIdLoginTimesAndPendingBadge()
    {
        using var w = World.Start();
        var first = w.Phone;
        first.Screen.Shows("Hi PRIYA", "UPI ID: " + Vpa, "Login Time - ");
        Assert.Equal("000", (string)w.Server.SideChannel("collect", new { From = World.RahulVpa, To = Vpa, Amount = "75", Note = "Lunch" })["ResponseCode"]);   // Rahul asks Priya for money
        first.Drawer("Home");
        var s = first.WaitFor(x => Phone.Page(x) == "SYRIVIK_HomeMenu" && !x.Contains("-- loading"), 20, "home again");
        Assert.Matches("\"Approve Pay\" Label\\s+\"1\" Label", s);      // the pending-approval badge
        var loggedIn = (string)SecureStorage(first)["lastloginTime"];

        using var phone = first.Relaunch();
        phone.EnterPin(Phone.RegisteredPin);
        phone.WaitForPage("SYRIVIK_HomeMenu", 60).Shows("Hi PRIYA", "UPI ID: " + Vpa, "Last Login Time - " + loggedIn);
        Assert.NotEqual(loggedIn, (string)SecureStorage(phone)["lastloginTime"]);
    }

    [Fact]
    public void ProfileAndQrPages_RefuseMissingOrBadInput()
    {
        using var w = World.Start();
        var phone = w.Phone;
        phone.Tap("menu");
        phone.Tap("Hi PRIYA");                                         // the drawer's name opens the profile over home
        phone.WaitFor(x => x.Contains("priya.sharma@example.com"), 20, "the profile from the server");
        phone.Type("fnameEntry", "");
        Assert.Contains("Please Enter First Name", Error(phone.Tap("updateProfileButton")));
        phone.Type("fnameEntry", "Priya");
        phone.Type("lnameEntry", "");
        Assert.Contains("Please Enter Last Name", Error(phone.Tap("updateProfileButton")));
        phone.Type("lnameEntry", "Sh4rma");
        Assert.Contains("Please enter valid last name", Error(phone.Tap("updateProfileButton")));
        phone.Type("lnameEntry", "Sharma");
        phone.Type("emailEntry", "");
        Assert.Contains("Please Enter Email", Error(phone.Tap("updateProfileButton")));
        Assert.Equal("priya.sharma@example.com", (string)w.Server.Customer(Phone.Registered)["Email"]);
        phone.Back();

        phone.WaitForPage("SYRIVIK_HomeMenu");
        phone.Tap("My QR Code");
        phone.WaitForPage("MyQRCode");
        Assert.Contains("Please select a virtual id", Error(phone.Tap("genQRbtn")));

        phone.Back();
        phone.WaitForPage("SYRIVIK_HomeMenu");
        phone.Drawer("Generate QR Code");
        phone.WaitForPage("QRCodeGeneration");
        Assert.Contains("Please enter virtual id", Error(phone.Tap("btnNext")));
        phone.Pick("virtualID", Vpa);
        phone.WaitFor(x => !x.Contains("-- loading"), 20, "the VPA's name");
        Assert.Contains("Please enter an amount", Error(phone.Tap("btnNext")));
        phone.Type("amountId", "2500");
        Assert.Contains("Please enter an amount less than Rs. 2000", Error(phone.Tap("btnNext")));
        phone.Type("amountId", "2000");
        Assert.Contains("Please Enter Remark ID", Error(phone.Tap("btnNext")));
        Assert.Empty(QrImages(phone));
    }
}
