// Test helpers: the bank server (stubs/UpiServer) and the phone program (stubs/Device) as separate processes, driven as a user drives them.
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.Json.Nodes;
using Xunit;

namespace PrineRo.Tests;

static class Proc
{
    static string Built(string key) => typeof(Proc).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == key).Value;
    public static string ServerDll => Built("ServerDll");
    public static string PhoneDll => Built("PhoneDll");

    public static Process Start(string dll, Dictionary<string, string> env)
    {
        var host = Path.GetFileNameWithoutExtension(Environment.ProcessPath ?? "") == "dotnet" ? Environment.ProcessPath : "dotnet";
        var psi = new ProcessStartInfo(host) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            StandardOutputEncoding = Encoding.UTF8, StandardErrorEncoding = Encoding.UTF8, WorkingDirectory = Path.GetTempPath() };
        psi.ArgumentList.Add(dll);
        foreach (var k in psi.Environment.Keys.Where(k => k.StartsWith("PRINERO_")).ToList()) psi.Environment.Remove(k);
        foreach (var (k, v) in env) if (v != null) psi.Environment[k] = v;
        return Process.Start(psi);
    }

    public static void Stop(Process p)
    {
        try { if (!p.HasExited) { p.Kill(true); p.WaitForExit(5000); } } catch (Exception) { }
        p.Dispose();
    }

    public static string TempDir(string what)
    {
        var d = Path.Combine(Path.GetTempPath(), "prinero-tests", what + "-" + Guid.NewGuid().ToString("N")[..8]);
        Directory.CreateDirectory(d);
        return d;
    }

    public static void Delete(string dir) { try { Directory.Delete(dir, true); } catch (Exception) { } }

    public static void Copy(string from, string to)
    {
        foreach (var d in Directory.GetDirectories(from, "*", SearchOption.AllDirectories)) Directory.CreateDirectory(to + d[from.Length..]);
        foreach (var f in Directory.GetFiles(from, "*", SearchOption.AllDirectories)) File.Copy(f, to + f[from.Length..], true);
    }

    public static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        try { return ((IPEndPoint)l.LocalEndpoint).Port; } finally { l.Stop(); }
    }
}

/// <summary>The bank's server on a free port with its state in a temp file (fresh seed data).</summary>
public sealed class Server : IDisposable
{
    readonly string _dir = Proc.TempDir("server");
    readonly StringBuilder _log = new();
    Process _p;
    public int Port { get; private set; }
    public string StatePath => Path.Combine(_dir, "state.json");
    public string Url => $"http://127.0.0.1:{Port}/";
    public string Log { get { lock (_log) return _log.ToString(); } }

    /// <param name="state">a state file to start from (copied), e.g. the onboarded snapshot; none: fresh seed data</param>
    public Server(string state = null)
    {
        if (state != null) File.Copy(state, StatePath);
        for (var attempt = 0; ; attempt++)
        {
            Port = Proc.FreePort();
            var up = new ManualResetEventSlim();
            _p = Proc.Start(Proc.ServerDll, new() { ["PRINERO_SERVER_PORT"] = Port.ToString(), ["PRINERO_SERVER_STATE"] = StatePath });
            _p.OutputDataReceived += (_, e) => { if (e.Data == null) return; lock (_log) _log.AppendLine(e.Data); if (e.Data.Contains("listening")) up.Set(); };
            _p.ErrorDataReceived += (_, e) => { if (e.Data != null) lock (_log) _log.AppendLine(e.Data); };
            _p.BeginOutputReadLine();
            _p.BeginErrorReadLine();
            if (up.Wait(TimeSpan.FromSeconds(30))) return;
            Proc.Stop(_p);
            if (attempt == 2) throw new Exception("UpiServer did not start:\n" + Log);
        }
    }

    /// <summary>What the server holds now (its state file).</summary>
    public JsonNode State()
    {
        for (var i = 0; ; i++)
            try { return JsonNode.Parse(File.ReadAllText(StatePath)); }
            catch (IOException) when (i < 20) { Thread.Sleep(100); }
    }

    public decimal Balance(string account) => (decimal)State()["Accounts"]!.AsArray().Single(a => (string)a["AccountNumber"] == account)["Balance"];

    /// <summary>A side channel of the server (admin/collect, admin/pay, admin/mandate...): another customer acts on the user.</summary>
    public JsonNode SideChannel(string what, object body)
    {
        using var http = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        var r = http.PostAsync(Url + "admin/" + what, new StringContent(System.Text.Json.JsonSerializer.Serialize(body), Encoding.UTF8, "application/json")).Result;
        return JsonNode.Parse(r.Content.ReadAsStringAsync().Result);
    }

    public JsonNode Customer(string mobile) => State()["Customers"]!.AsArray().FirstOrDefault(c => (string)c["Mobile"] == mobile);
    public JsonNode BoundDevice(string mobile) => State()["Devices"]!.AsArray().LastOrDefault(d => (string)d["Mobile"] == mobile);

    public void Dispose() { Proc.Stop(_p); Proc.Delete(_dir); }
}

/// <summary>The phone program with a fresh data folder, pointed at <see cref="Server"/>; commands are the phone's stdin commands.</summary>
public sealed class Phone : IDisposable
{
    public const string NewUser = "919876543210", Registered = "919812345678", RegisteredPin = "135790";
    const string Marker = "@@ready";
    readonly Process _p;
    readonly BlockingCollection<string> _lines = new();
    readonly StringBuilder _transcript = new();
    readonly Server _server;
    readonly string _number, _sim2;
    readonly int _sessionSeconds;
    bool _ownsData = true;
    public string Data { get; }
    /// <summary>What the phone printed for the last command (the screen after it).</summary>
    public string Screen { get; private set; } = "";
    public string Transcript { get { lock (_transcript) return _transcript.ToString(); } }

    public Phone(Server server, string number = NewUser, string sim2 = null, bool airplane = false, string data = null, int sessionSeconds = 0)
    {
        (_server, _number, _sim2, _sessionSeconds) = (server, number, sim2, sessionSeconds);
        Data = data ?? Proc.TempDir("phone");
        _p = Proc.Start(Proc.PhoneDll, new()
        {
            ["PRINERO_PHONE_DATA"] = Data, ["PRINERO_SERVER_URL"] = server.Url, ["PRINERO_PHONE_NUMBER"] = number,
            ["PRINERO_PHONE_SIM2"] = sim2, ["PRINERO_AIRPLANE"] = airplane ? "1" : null, ["PRINERO_PHONE_MARKER"] = "1", ["PRINERO_PHONE_TRACE"] = "1",
            ["PRINERO_SESSION_SECONDS"] = sessionSeconds > 0 ? sessionSeconds.ToString() : null
        });
        new Thread(() =>
        {
            try { string l; while ((l = _p.StandardOutput.ReadLine()) != null) { lock (_transcript) _transcript.AppendLine(l); _lines.Add(l); } }
            catch (Exception) { }
            _lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        _p.ErrorDataReceived += (_, e) => { if (e.Data != null) lock (_transcript) _transcript.AppendLine("stderr: " + e.Data); };
        _p.BeginErrorReadLine();
        try { Screen = Sync(90); } catch (Exception) { Dispose(); throw; }
    }

    /// <summary>Runs one phone command ("tap Proceed", "answer OK"...) and returns the screen it printed.</summary>
    public string Do(string command, int seconds = 60)
    {
        try { _p.StandardInput.WriteLine(command); _p.StandardInput.Flush(); } catch (IOException) { }
        return Screen = Sync(seconds);
    }

    // with PRINERO_PHONE_MARKER=1 the phone ends the output of each command (and of its start) with a line "@@ready"
    string Sync(int seconds)
    {
        var sb = new StringBuilder();
        var until = DateTime.UtcNow.AddSeconds(seconds);
        while (true)
        {
            var left = until - DateTime.UtcNow;
            if (left <= TimeSpan.Zero) throw new TimeoutException($"The phone did not answer within {seconds} s. Transcript:\n" + Transcript);
            if (!_lines.TryTake(out var line, left)) { if (_lines.IsCompleted) return sb.ToString().TrimEnd(); continue; }
            if (line == Marker) return sb.ToString().TrimEnd();
            sb.AppendLine(line);
        }
    }

    static string Q(string s) => s.Contains(' ') ? "\"" + s + "\"" : s;
    public string Tap(string name) => Do("tap " + Q(name));
    public string Type(string name, string text) => Do("type " + Q(name) + " \"" + text + "\"");
    public string Pick(string name, string item) => Do("pick " + Q(name) + " \"" + item + "\"");
    public string Check(string name) => Do("check " + Q(name));
    public string Answer(string button) => Do("answer " + button);
    public string Back() => Do("back");
    /// <summary>Another app opens <paramref name="uri"/> (the phone's "open" command).</summary>
    public string Open(string uri) => Do("open " + uri);

    /// <summary>Lets the phone run ("wait 1") until the screen satisfies <paramref name="done"/>; fails with the transcript after <paramref name="seconds"/>.</summary>
    public string WaitFor(Func<string, bool> done, int seconds = 40, string what = null)
    {
        var until = DateTime.UtcNow.AddSeconds(seconds);
        while (!done(Screen))
        {
            if (DateTime.UtcNow > until || _lines.IsCompleted) Assert.Fail($"Waited {seconds} s for {what ?? "the screen"}; last screen:\n{Screen}\n--- transcript:\n{Transcript}\n--- server:\n{_server.Log}");
            Do("wait 1");
        }
        return Screen;
    }

    public string WaitForPage(string page, int seconds = 40) => WaitFor(s => Page(s) == page, seconds, "page " + page);
    public string WaitForDialog(string text, int seconds = 40) => WaitFor(s => Dialogs(s).Any(d => d.Contains(text)), seconds, "a dialog with '" + text + "'");

    /// <summary>Answers the open dialog that shows <paramref name="text"/> with <paramref name="button"/>, waiting for it first.</summary>
    public string Reply(string text, string button, int seconds = 40) { WaitForDialog(text, seconds); return Answer(button); }

    /// <summary>The page shown ("== Name ..." line), null when none.</summary>
    public static string Page(string screen) => screen.Split('\n').Where(l => l.StartsWith("== ")).Select(l => l[3..].Split(' ', 2)[0].Trim()).LastOrDefault();
    public string Page() => Page(Screen);
    /// <summary>Open dialogs ("-- alert "Title": message [OK]") of a screen.</summary>
    public static List<string> Dialogs(string screen) => screen.Split('\n').Where(l => l.StartsWith("-- ") && !l.StartsWith("-- toast") && !l.StartsWith("-- loading")).ToList();
    public static List<string> Toasts(string screen) => screen.Split('\n').Where(l => l.StartsWith("-- toast")).ToList();
    public bool Closed => _lines.IsCompleted || Transcript.Contains("(the app closed)") || Transcript.Contains("(the app ended the process)");

    /// <summary>The phone is switched off and on again: a new app process on the same data folder (this one gives the folder to it).</summary>
    public Phone Relaunch()
    {
        _ownsData = false;
        Dispose();
        return new Phone(_server, _number, _sim2, false, Data, _sessionSeconds);
    }

    public void Dispose()
    {
        try { _p.StandardInput.WriteLine("quit"); _p.StandardInput.Flush(); _p.WaitForExit(5000); } catch (Exception) { }
        Proc.Stop(_p);
        if (_ownsData) Proc.Delete(Data);
    }
}

/// <summary>The steps every onboarding test goes through, as the user does them.</summary>
public static class Steps
{
    public const string Question = "What is your favourite food?";

    /// <summary>Answers "Allow" to each permission dialog the app asks for.</summary>
    public static string AllowPermissions(this Phone p)
    {
        for (var i = 0; i < 12 && Phone.Dialogs(p.Screen).Any(d => d.StartsWith("-- permission")); i++) p.Answer("Allow");
        return p.Screen;
    }

    /// <summary>The launcher asks for SMS and, once the UPI library is bound, Phone (that grant gives the app its device id):
    /// the user answers these first, as on a phone where they cover the terms page.</summary>
    public static void AllowStartupPermissions(this Phone p)
    {
        p.WaitFor(s =>
        {
            if (Phone.Dialogs(s).Any(d => d.StartsWith("-- permission \"Phone\""))) return true;
            if (Phone.Dialogs(s).Any(d => d.StartsWith("-- permission"))) p.Answer("Allow");
            return false;
        }, 30, "the launcher's Phone permission request");
        p.AllowPermissions();
    }

    /// <summary>First launch: Terms and Conditions accepted, permissions allowed; ends on DBSingleSim.</summary>
    public static void AcceptTerms(this Phone p)
    {
        p.WaitForPage("Termandconditions");
        p.AllowStartupPermissions();
        p.Check("termsnCond");
        p.Tap("proceedButton");
        p.WaitFor(s => Phone.Page(s) == "DBSingleSim" || Phone.Dialogs(s).Any(d => d.StartsWith("-- permission")), 30, "permissions or DBSingleSim");
        p.AllowPermissions();
        p.WaitForPage("DBSingleSim");
    }

    /// <summary>Device binding by SMS from DBSingleSim (or DBDualSim when <paramref name="simButton"/> is given); ends when the app leaves the binding page.</summary>
    public static string BindDevice(this Phone p, string simButton = null)
    {
        if (simButton == null) p.Tap("verifybutton");
        else { p.Tap("verifybutton2"); p.WaitForPage("DBDualSim"); p.Tap(simButton); }
        p.Reply("We need to send an SMS", "Send SMS");
        p.Reply("Your Mobile No is", "OK", 60);
        return p.WaitFor(s => Phone.Page(s) is not ("DBSingleSim" or "DBDualSim") && !s.Contains("-- loading"), 40, "the page after binding");
    }

    /// <summary>SetPassword filled with valid values and the given PIN; submits it and confirms.</summary>
    public static void FillRegistration(this Phone p, string first = "Rahul", string pin = "246813")
    {
        p.WaitFor(s => s.Contains(Question), 30, "the security questions");
        p.Type("fnameEntry", first);
        p.Type("lnameEntry", "Verma");
        p.Type("emailEntry", "rahul.verma@example.com");
        p.Type("newpinEntry", pin);
        p.Type("confirmpinEntry", pin);
        p.Pick("pickSecurity", Question);
        p.Type("ansEntry", "Dosa");
        p.Tap("setpassButton");
    }

    /// <summary>The login PIN typed on NewLogin's keypad (it submits by itself after the sixth digit).</summary>
    public static string EnterPin(this Phone p, string pin)
    {
        p.WaitForPage("NewLogin");
        foreach (var d in pin) p.Tap($"num{d}.png");
        return p.WaitFor(s => !s.Contains("-- loading"), 40, "the login to finish");
    }

    /// <summary>A registered customer's phone from first launch to the home screen (Terms, binding, AlreadyRegistered login).</summary>
    public static void OnboardRegistered(this Phone p, string pin = Phone.RegisteredPin)
    {
        p.AcceptTerms();
        Assert.Equal("AlreadyRegistered", Phone.Page(p.BindDevice()));
        p.LoginAlreadyRegistered(pin);
        p.WaitForPage("SYRIVIK_HomeMenu", 60);
    }

    public static void LoginAlreadyRegistered(this Phone p, string pin)
    {
        p.WaitFor(s => !s.Contains("-- loading"), 30, "AlreadyRegistered to load");
        p.AllowPermissions();
        p.Type("appPin", pin);
        p.Tap("signButton");
        p.AllowPermissions();
    }

    /// <summary>The newest OTP the bank sent to this phone by SMS.</summary>
    public static string Otp(this Phone p) =>
        System.Text.RegularExpressions.Regex.Matches(p.Do("sms"), @"\b\d{6}\b").LastOrDefault()?.Value ?? throw new Exception("No OTP in the SMS inbox:\n" + p.Screen);

    /// <summary>On the CL PIN screen of a UPI PIN set: the OTP from the SMS inbox, the ATM PIN where asked, the new UPI PIN; then Submit.</summary>
    public static void EnterOtpAndPins(this Phone phone, string upiPin, string atmPin = null)
    {
        phone.WaitFor(s => s.Contains("-- pin") && s.Contains("SMS="), 40, "the CL PIN screen asking for the OTP");
        phone.Do("fill SMS " + phone.Otp());
        if (atmPin != null) phone.Do("fill ATMPIN " + atmPin);
        phone.Do("fill MPIN " + upiPin);
        phone.Answer("Submit");
    }

    /// <summary>Opens the drawer and taps one of its items.</summary>
    public static string Drawer(this Phone p, string item)
    {
        p.Tap("menu");
        return p.Tap(item);
    }
}

public static class Screens
{
    /// <summary>Fails with the whole screen unless it shows every one of <paramref name="texts"/>.</summary>
    public static void Shows(this string screen, params string[] texts)
    {
        var missing = texts.Where(t => !screen.Contains(t)).ToList();
        if (missing.Count > 0) Assert.Fail($"The screen does not show: {string.Join(" | ", missing)}\n{screen}");
    }
}

/// <summary>A test's start: a server on a copy of the state onboarded once per run (Priya registered as in the seed, Rahul registered
/// through the app with login PIN <see cref="RahulPin"/>, VPA <see cref="RahulVpa"/>, account 50100012345671 linked with UPI PIN
/// <see cref="RahulUpiPin"/>), Priya's phone (a copy of its onboarded data folder) logged in on the home page and, when asked, Rahul's.</summary>
public sealed class World : IDisposable
{
    public const string RahulPin = "246813", RahulVpa = "9876543210@examplebank", RahulUpiPin = "112233", PriyaVpa = "9812345678@examplebank", PriyaUpiPin = "654321";
    static readonly Lazy<(string state, string priya, string rahul)> Snapshot = new(Onboard, LazyThreadSafetyMode.ExecutionAndPublication);
    public Server Server { get; }
    public Phone Phone { get; }
    public Phone Rahul { get; }

    World(bool rahul)
    {
        var (state, priya, rahulData) = Snapshot.Value;
        Server = new Server(state);
        try
        {
            Phone = Login(Server, Phone.Registered, priya, Phone.RegisteredPin);
            if (rahul) Rahul = Login(Server, Phone.NewUser, rahulData, RahulPin);
        }
        catch (Exception) { Dispose(); throw; }
    }

    public static World Start(bool rahul = false) => new(rahul);

    static Phone Login(Server server, string number, string snapshot, string pin)
    {
        var data = Proc.TempDir("phone");
        Proc.Copy(snapshot, data);
        var p = new Phone(server, number, data: data);
        p.EnterPin(pin);
        p.WaitForPage("SYRIVIK_HomeMenu", 60);
        return p;
    }

    /// <summary>Once per run: both customers onboarded through the app; the server's state file and the phones' data folders are kept.</summary>
    static (string, string, string) Onboard()
    {
        var dir = Proc.TempDir("snapshot");
        AppDomain.CurrentDomain.ProcessExit += (_, _) => Proc.Delete(dir);
        using var server = new Server();
        using (var priya = new Phone(server, Phone.Registered))
        {
            priya.OnboardRegistered();
            priya.Do("quit");
            Proc.Copy(priya.Data, Path.Combine(dir, "priya"));
        }
        using (var rahul = new Phone(server))
        {
            rahul.OnboardNew();
            rahul.Do("quit");
            Proc.Copy(rahul.Data, Path.Combine(dir, "rahul"));
        }
        File.Copy(server.StatePath, Path.Combine(dir, "state.json"));
        return (Path.Combine(dir, "state.json"), Path.Combine(dir, "priya"), Path.Combine(dir, "rahul"));
    }

    public void Dispose() { Rahul?.Dispose(); Phone?.Dispose(); Server.Dispose(); }
}

public static class NewCustomer
{
    /// <summary>A new customer (Rahul) from first launch through registration, login, Add Bank (Example Bank, 50100012345671) and the UPI PIN.</summary>
    public static void OnboardNew(this Phone p)
    {
        p.AcceptTerms();
        p.BindDevice();
        p.FillRegistration(pin: World.RahulPin);
        p.Reply("Do you want to proceed ?", "OK");
        p.Reply("Your new Virtual ID is", "OK");
        p.EnterPin(World.RahulPin);
        p.WaitForPage("SelectBank", 60);
        p.WaitFor(s => s.Contains("Example Bank"), 30, "the bank list");
        p.Pick("bank_list", "Example Bank");
        p.WaitForPage("RegisterAccount");
        p.Pick("AccPick", "XXXXXXXXXX5671");
        p.Type("RegDebit", "123456");
        p.Type("RegExpDate", "1229");
        p.Tap("addAcc");
        p.EnterOtpAndPins(World.RahulUpiPin);
        p.Reply("UPI PIN set successfully", "OK");
        p.WaitForPage("SelectBankAccount");
        p.Pick("accountpicker", "XXXXXXXXXX5671");
        p.Pick("pickVirtualID", "Default ID");
        p.Tap("selBankAcc");
        p.WaitFor(s => s.Contains("nextBtn"), 30, "the account details");
        p.Tap("nextBtn");
        p.Tap("backbtn");
        p.WaitForPage("SYRIVIK_HomeMenu", 60);
    }
}

/// <summary>QR pictures as a camera or gallery has them (ZXing.Net draws and reads them; PNG through BigGustave).</summary>
public static class Qr
{
    /// <summary>Writes a PNG of the QR code of <paramref name="text"/> into the phone's Pictures folder; the path the gallery answers with.</summary>
    public static string Picture(Phone p, string name, string text)
    {
        var m = new ZXing.QrCode.QRCodeWriter().encode(text, ZXing.BarcodeFormat.QR_CODE, 400, 400);
        var png = BigGustave.PngBuilder.Create(m.Width, m.Height, false);
        for (var y = 0; y < m.Height; y++)
            for (var x = 0; x < m.Width; x++)
            {
                var v = m[x, y] ? (byte)0 : (byte)255;
                png.SetPixel(v, v, v, x, y);
            }
        var path = Path.Combine("Pictures", name);
        Directory.CreateDirectory(Path.Combine(p.Data, "Pictures"));
        using (var f = File.Create(Path.Combine(p.Data, path))) png.Save(f);
        return path;
    }

    /// <summary>The text a QR scanner reads from a PNG image.</summary>
    public static string Read(string path)
    {
        var png = BigGustave.Png.Open(File.ReadAllBytes(path));
        var rgb = new byte[png.Width * png.Height * 3];
        for (int y = 0, i = 0; y < png.Height; y++)
            for (var x = 0; x < png.Width; x++)
            {
                var px = png.GetPixel(x, y);
                (rgb[i++], rgb[i++], rgb[i++]) = (px.R, px.G, px.B);
            }
        return new ZXing.BarcodeReaderGeneric().Decode(new ZXing.RGBLuminanceSource(rgb, png.Width, png.Height, ZXing.RGBLuminanceSource.BitmapFormat.RGB24))?.Text;
    }
}
