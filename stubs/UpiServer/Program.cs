// Stand-in for the bank's UPI server: HTTP listener, routing (/upi/<UpiUrls name>, /sms/*, /admin/*) and the admin command line.
using System.Net;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UpiServer;

public static class Program
{
    static readonly object Gate = new();

    public static async Task<int> Main(string[] args)
    {
        var port = Environment.GetEnvironmentVariable("PRINERO_SERVER_PORT") is { Length: > 0 } p ? int.Parse(p) : 5080;
        if (args.Length > 0) return await Cli.Run(args, port);

        var statePath = Environment.GetEnvironmentVariable("PRINERO_SERVER_STATE") is { Length: > 0 } sp ? sp
            : System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".prinero", "server-state.json");
        var seedPath = System.IO.Path.Combine(AppContext.BaseDirectory, "seed.json");
        Handlers.S = State.Load(statePath, seedPath);

        var routes = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
        foreach (var m in typeof(Handlers).GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => m.ReturnType == typeof(JObject)))
            routes["upi/" + m.Name] = m;
        foreach (var m in typeof(SideChannels).GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => m.ReturnType == typeof(JObject)))
            routes[m.Name.StartsWith("Sms") ? "sms/" + m.Name[3..].ToLowerInvariant() : "admin/" + m.Name[5..].ToLowerInvariant()] = m;

        var prefix = $"http://127.0.0.1:{port}/";
        var listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        Console.CancelKeyPress += (_, e) => { e.Cancel = true; listener.Stop(); };
        Console.WriteLine($"UpiServer listening on {prefix}");
        while (listener.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = await listener.GetContextAsync(); } catch (Exception) { break; }
            _ = Task.Run(() => Serve(ctx, routes));
        }
        return 0;
    }

    static void Serve(HttpListenerContext ctx, Dictionary<string, MethodInfo> routes)
    {
        var segs = ctx.Request.Url!.AbsolutePath.Trim('/').Split('/');
        var key = segs.Length >= 2 ? segs[0] + "/" + segs[1] : "";   // a trailing token segment (".../t:k:TOK...") is ignored
        int status = 200;
        JObject answer;
        try
        {
            string body;
            using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
            if (!routes.TryGetValue(key, out var m) || ctx.Request.HttpMethod != "POST")
            {
                status = 404;
                answer = new JObject { ["ResponseCode"] = "404", ["ResponseMessage"] = "No such endpoint", ["Response"] = "No such endpoint" };
            }
            else
            {
                var json = Parse(body);
                lock (Gate)
                {
                    answer = (JObject)m.Invoke(null, new object[] { json });
                    Handlers.S.Save();
                }
            }
        }
        catch (Exception e)
        {
            var inner = e is TargetInvocationException t ? t.InnerException! : e;
            Console.Error.WriteLine($"{key}: {inner}");
            status = 500;
            answer = new JObject { ["ResponseCode"] = "100", ["ResponseMessage"] = "Server error: " + inner.Message, ["Response"] = "Server error: " + inner.Message };
        }
        Console.WriteLine($"POST /{key} -> {answer["ResponseCode"]} {(answer["Response"] is JValue v ? v.ToString() : "")}".TrimEnd());
        var bytes = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = "application/json; charset=utf-8";
        ctx.Response.ContentLength64 = bytes.Length;
        ctx.Response.OutputStream.Write(bytes);
        ctx.Response.Close();
    }

    // bodies are JSON objects; a few calls send the JSON string "" (or nothing)
    static JObject Parse(string body)
    {
        if (string.IsNullOrWhiteSpace(body)) return new JObject();
        var t = JToken.Parse(body);
        if (t is JValue { Type: JTokenType.String } sv && sv.ToString().TrimStart().StartsWith("{")) t = JToken.Parse(sv.ToString());
        return t as JObject ?? new JObject();
    }
}

// the admin side channels as commands: collect | mandate | pay | sms | inbox, options --name value
public static class Cli
{
    public static async Task<int> Run(string[] args, int port)
    {
        var paths = new Dictionary<string, string> { ["collect"] = "admin/collect", ["mandate"] = "admin/mandate", ["pay"] = "admin/pay", ["sms"] = "sms/send", ["inbox"] = "sms/inbox" };
        if (!paths.TryGetValue(args[0], out var path))
        {
            Console.Error.WriteLine("usage: UpiServer [collect|mandate|pay|sms|inbox] --From x --To y --Amount 10 --Note n ... (no arguments: run the server)");
            return 2;
        }
        var body = new JObject();
        for (int i = 1; i + 1 < args.Length; i += 2)
        {
            var name = args[i].TrimStart('-');
            body[char.ToUpperInvariant(name[0]) + name[1..]] = args[i + 1];
        }
        using var http = new HttpClient();
        var url = (Environment.GetEnvironmentVariable("PRINERO_SERVER_URL") is { Length: > 0 } u ? u.TrimEnd('/') + "/" : $"http://127.0.0.1:{port}/") + path;
        var resp = await http.PostAsync(url, new StringContent(body.ToString(), Encoding.UTF8, "application/json"));
        Console.WriteLine(await resp.Content.ReadAsStringAsync());
        return resp.IsSuccessStatusCode ? 0 : 1;
    }
}
