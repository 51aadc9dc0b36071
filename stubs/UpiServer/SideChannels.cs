// Stand-in for the bank's UPI server: its SMS gateway (phones' SMS in, bank SMS out) and other customers acting on the user (admin calls).
using Newtonsoft.Json.Linq;

namespace UpiServer;

public static class SideChannels
{
    static State S => Handlers.S;
    static string Str(JObject b, string name) => b.GetValue(name, StringComparison.OrdinalIgnoreCase)?.ToString().Trim();
    static JObject Ok(string text) => new() { ["ResponseCode"] = "000", ["ResponseMessage"] = text, ["Response"] = text };
    static JObject Fail(string text) => new() { ["ResponseCode"] = "100", ["ResponseMessage"] = text, ["Response"] = text };
    static string Last10(string n) => n == null ? "" : new string(n.Where(char.IsDigit).ToArray()) is var d && d.Length > 10 ? d[^10..] : d;

    // {From, To, Text}: to the bank's long code it binds the device whose GUID is in the text to the sender; else it goes to that phone's inbox
    public static JObject SmsSend(JObject b)
    {
        var (from, to, text) = (State.Mobile(Str(b, "From")), Str(b, "To"), Str(b, "Text") ?? "");
        if (from == null || string.IsNullOrEmpty(to)) return Fail("From and To are required");
        if (Last10(to) != Last10(S.LongCode))
        {
            S.AddSms(from, State.Mobile(to), text);
            return Ok("Delivered");
        }
        var d = S.Devices.LastOrDefault(x => x.Mobile == null && text.Contains(x.Guid, StringComparison.OrdinalIgnoreCase));
        if (d == null) return Ok("Delivered (no device binding request in the text)");
        (d.Mobile, d.BoundAt) = (from, DateTime.Now);
        return Ok("Delivered");
    }

    // {Number}: that phone's inbox, oldest first; messages stay on the server (the phone's content://sms/inbox reads it again each time)
    public static JObject SmsInbox(JObject b)
    {
        var number = State.Mobile(Str(b, "Number"));
        var mine = S.Inbox.Where(m => m.To == number).ToList();
        return new JObject { ["ResponseCode"] = "000", ["Messages"] = JArray.FromObject(mine.Select(m => new { m.From, m.Text, m.Time })) };
    }

    // {From: requester VPA (may be outside this bank), To: the user's VPA (payer), Amount, Note, Name, ExpiryMinutes (default 30)}
    public static JObject AdminCollect(JObject b)
    {
        if (!State.TryAmount(Str(b, "Amount"), out var amount)) return Fail("Invalid amount");
        int.TryParse(Str(b, "ExpiryMinutes"), out var minutes);
        return Handlers.NewCollect(Str(b, "To"), Str(b, "From"), Str(b, "Name"), amount, Str(b, "Note"), minutes);
    }

    // {From: payee VPA on this bank, To: the user's VPA (payer), Amount, Note, Start, End (ddMMyyyy, default today .. +30 days), ExpiryDays (default 1)}
    public static JObject AdminMandate(JObject b)
    {
        var r = new MainReq
        {
            Amount = Str(b, "Amount"), Note = Str(b, "Note"),
            MandateReq = new MandateReqDetails { Validity = new ValidityDetails { start = Str(b, "Start"), end = Str(b, "End") ?? DateTime.Today.AddDays(30).ToString("ddMMyyyy") } }
        };
        int.TryParse(Str(b, "ExpiryDays"), out var days);
        return Handlers.RequestMandateFrom(r, Str(b, "To"), Str(b, "From"), days);
    }

    // {From: a VPA on this bank, To: any payee address, Amount, Note}: that customer pays (no PIN asked)
    public static JObject AdminPay(JObject b) => Handlers.PayFrom(Str(b, "From"), Str(b, "To"), Str(b, "Amount"), Str(b, "Note"));
}
