// Stand-in for the phone (the program): starts the app, prints each screen and takes the user's commands from stdin, one per line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Xamarin.Forms.Headless;

namespace PrineRoPhone
{
    public static class Program
    {
        const string Help = "commands: show | tap NAME | type NAME TEXT | pick NAME ITEM | check NAME | uncheck NAME | date NAME yyyy-MM-dd | back\n"
            + "          answer BUTTON | fill FIELD VALUE | open URI | sms | sleep | resume | wait SECONDS | help | quit\n"
            + "NAME: x:Name, visible text, list[2], component/child; quote names or fields with spaces (\"Sign In\").";

        public static int Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            var phone = new PhoneDriver();
            bool quitting = false;
            if (Environment.GetEnvironmentVariable("PRINERO_PHONE_TRACE") == "1")   // network errors the app swallows, to stderr
                AppDomain.CurrentDomain.FirstChanceException += (s, e) =>
                { if (e.Exception is System.Net.Http.HttpRequestException || e.Exception is System.Threading.Tasks.TaskCanceledException || e.Exception is System.Net.Sockets.SocketException) Console.Error.WriteLine("trace: " + e.Exception.GetType().Name + ": " + e.Exception.Message); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { if (!quitting) { Console.WriteLine("(the app ended the process)"); Ready(); } Console.Out.Flush(); };
            phone.AppClosed += () => { Console.WriteLine("(the app closed)"); Console.Out.Flush(); };
            phone.ProcessKilled += () => { quitting = true; Show(phone); Console.WriteLine("(the app ended the process)"); Ready(); Environment.Exit(0); };
            Console.WriteLine($"PrineRo phone: data {PhoneSettings.DataFolder}, SIM {PhoneSettings.PhoneNumber}"
                + (PhoneSettings.Sim2Number != null ? "/" + PhoneSettings.Sim2Number : "") + $", Android SDK {PhoneSettings.AndroidVersion}, server {PhoneSettings.ServerUrl}");
            try { phone.Start(); }
            catch (Exception e) { Console.WriteLine("! the phone could not start the app: " + e); }
            Show(phone);
            Ready();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                var (cmd, rest) = Split(line);
                cmd = cmd.ToLowerInvariant();
                if (cmd == "quit" || cmd == "exit") break;
                try
                {
                    if (Run(phone, cmd, rest)) Show(phone);
                }
                catch (PhoneException e) { Console.WriteLine("! " + e.Message); Show(phone); }
                catch (Exception e) { Console.WriteLine("! " + e.GetType().Name + ": " + e.Message); }
                Ready();
            }
            quitting = true;
            phone.Stop();
            return 0;
        }

        static bool Run(PhoneDriver phone, string cmd, string rest)
        {
            switch (cmd)
            {
                case "show": case "screen": phone.WaitIdle(TimeSpan.FromSeconds(1)); return true;
                case "tap": phone.Tap(Unquote(rest)); return true;
                case "type": { var (n, v) = Split(rest); phone.Type(n, Unquote(v)); return true; }
                case "pick": { var (n, v) = Split(rest); phone.Pick(n, Unquote(v)); return true; }
                case "check": phone.Check(Unquote(rest), true); return true;
                case "uncheck": phone.Check(Unquote(rest), false); return true;
                case "date":
                    {
                        var (n, v) = Split(rest);
                        if (!DateTime.TryParseExact(v, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)) throw new PhoneException("date wants yyyy-MM-dd");
                        phone.Date(n, d); return true;
                    }
                case "back": phone.Back(); return true;
                case "answer": phone.Answer(Unquote(rest)); return true;
                case "fill": { var (n, v) = Split(rest); phone.Fill(n, Unquote(v)); return true; }
                case "open": phone.Open(Unquote(rest)); return true;
                case "sms": case "inbox":
                    var inbox = phone.Inbox();
                    Console.WriteLine(inbox.Count == 0 ? "(no SMS)" : string.Join("\n", inbox.Select(m => "sms " + m)));
                    return false;
                case "sleep": phone.Sleep(); return true;
                case "resume": phone.Resume(); return true;
                case "wait":
                    if (!double.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out var secs)) secs = 1;
                    phone.Wait(TimeSpan.FromSeconds(secs)); return true;
                case "help": Console.WriteLine(Help); return false;
                default: Console.WriteLine("! unknown command '" + cmd + "'\n" + Help); return false;
            }
        }

        static readonly bool Marker = Environment.GetEnvironmentVariable("PRINERO_PHONE_MARKER") == "1";

        /// <summary>With PRINERO_PHONE_MARKER=1 a line "@@ready" ends the output of every command (for programs reading the phone).</summary>
        static void Ready()
        {
            if (Marker) Console.WriteLine("@@ready");
            Console.Out.Flush();
        }

        static void Show(PhoneDriver phone)
        {
            foreach (var e in phone.TakeErrors()) Console.WriteLine("! the app threw " + e.GetType().Name + ": " + e.Message + Where(e));
            Console.WriteLine(phone.Screen());
            Console.WriteLine();
            Console.Out.Flush();
        }

        static string Where(Exception e)
        {
            var frame = e.StackTrace?.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Contains(" PrineRo") && !l.Contains("PrineRoPhone"));
            return frame == null ? "" : "\n    " + frame;
        }

        /// <summary>First word (or "quoted words") and the rest of the line.</summary>
        static (string first, string rest) Split(string s)
        {
            s = (s ?? "").Trim();
            if (s.StartsWith("\""))
            {
                var end = s.IndexOf('"', 1);
                if (end > 0) return (s.Substring(1, end - 1), s.Substring(end + 1).Trim());
            }
            var i = s.IndexOfAny(new[] { ' ', '\t' });
            return i < 0 ? (s, "") : (s.Substring(0, i), s.Substring(i + 1).Trim());
        }

        static string Unquote(string s) => s.Length >= 2 && s.StartsWith("\"") && s.EndsWith("\"") ? s.Substring(1, s.Length - 2) : s;
    }
}
