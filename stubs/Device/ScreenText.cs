// Stand-in for the phone (its display): the page on top, its visible controls in tree order, open dialogs, loading indicator and toasts, as text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Xamarin.Forms;
using Xamarin.Forms.Headless;

namespace PrineRoPhone
{
    /// <summary>One control as the screen lists it.</summary>
    public sealed class ShownControl
    {
        public Element Element; public int Depth;
        public string Name, Kind, Text, State;
        public override string ToString()
        {
            var head = Name ?? (Text != null ? Quote(Text) : "");
            var text = Name != null && Text != null ? " " + Quote(Text) : "";
            return (head + " " + Kind + text + State).Trim();
        }
        internal static string Quote(string s) => "\"" + string.Concat((s ?? "").Replace("\r", "").Select(c => c == '\n' ? "\\n" : c >= '\uE000' && c <= '\uF8FF' ? $"\\u{(int)c:x4}" : c.ToString())) + "\"";
    }

    public static class ScreenText
    {
        const int MaxRows = 40, MaxItems = 12, MaxToasts = 3;

        internal static string Render(PhoneDriver phone)
        {
            var sb = new StringBuilder();
            try { phone.OnUi(() => { RenderPage(sb, phone); return 0; }); }
            catch (PhoneException e) { sb.Clear().AppendLine("== (" + e.Message + ")"); }
            foreach (var d in Phone.Dialogs)
            {
                sb.Append("-- ").Append(d.Kind).Append(' ').Append(ShownControl.Quote(d.Title ?? ""));
                if (!string.IsNullOrEmpty(d.Message)) sb.Append(": ").Append(d.Message.Replace("\n", " "));
                sb.Append(" [").Append(string.Join(" | ", d.Buttons)).AppendLine("]");
                if (d.Fields.Count > 0) sb.Append("   fields: ").AppendLine(string.Join("  ", d.Fields.Select(f => f.Key + "=" + ShownControl.Quote(f.Value ?? ""))));
            }
            var loading = Phone.Loading;
            if (loading != null) sb.Append("-- loading ").AppendLine(ShownControl.Quote(loading));
            foreach (var t in Last(Phone.Toasts)) sb.Append("-- toast ").AppendLine(ShownControl.Quote(t ?? ""));
            foreach (var u in Last(Phone.OpenedUris)) sb.Append("-- opened ").AppendLine(ShownControl.Quote(u ?? ""));
            foreach (var i in Last(ActivityThread.ExternalIntents)) sb.Append("-- ").AppendLine(ActivityThread.Describe(i));
            foreach (var (code, data) in Last(ActivityThread.ExternalResults))
                sb.Append("-- result to caller: ").Append(code).AppendLine(string.Concat((data.Extras?.KeySet() ?? new string[0]).Select(k => ", " + k + "=" + data.Extras.GetString(k))));
            return sb.ToString().TrimEnd('\n', '\r');
        }

        /// <summary>The newest few entries of a list the app adds to (what it handed to other apps).</summary>
        static List<T> Last<T>(IList<T> list) { lock (list) return list.Skip(Math.Max(0, list.Count - MaxToasts)).ToList(); }

        static void RenderPage(StringBuilder sb, PhoneDriver phone)
        {
            var activity = ActivityThread.Current;
            if (activity == null) { sb.AppendLine("== (home screen: the app is not running)"); return; }
            if (phone.Sleeping) { sb.AppendLine("== (home screen: the app is in the background)"); return; }
            var page = Phone.CurrentPage;
            if (page == null || !(activity is Xamarin.Forms.Platform.Android.FormsAppCompatActivity)) { sb.AppendLine($"== {activity.GetType().Name} (no page)"); return; }
            sb.Append("== ").Append(PageName(page));
            if (!string.IsNullOrEmpty(page.Title)) sb.Append(' ').Append(ShownControl.Quote(page.Title));
            var app = Xamarin.Forms.Application.Current;
            if (Phone.Popups.Contains(page)) sb.Append(" [popup]");
            else if (app != null && app.ModalStack.Contains(Root(page))) sb.Append(" [modal]");
            if (page.Parent is NavigationPage nav && nav.Navigation.NavigationStack.Count > 1)
                sb.Append("  nav: ").Append(string.Join(" > ", nav.Navigation.NavigationStack.Select(PageName)));
            for (Element e = page; e != null; e = e.Parent)
            {
                if (e.Parent is TabbedPage tabs && e is Page tab)
                    sb.Append("  tabs: ").Append(string.Join(" ", tabs.Children.Select(c => c == tab ? "*" + (c.Title ?? PageName(c)) + "*" : c.Title ?? PageName(c))));
                if (e is MasterDetailPage md) sb.Append(md.IsPresented ? "  menu: open" : "  menu: closed");
            }
            sb.AppendLine();
            foreach (var c in Controls(page, 1))
            {
                sb.Append(new string(' ', 2 * c.Depth)).AppendLine(c.ToString());
                if (c.Element is ListView lv) RenderRows(sb, lv, c.Depth + 1);
            }
        }

        static void RenderRows(StringBuilder sb, ListView lv, int depth)
        {
            var rows = lv.Rows;
            foreach (var r in rows.Take(MaxRows))
            {
                var parts = Controls(r.Cell, 0).Select(c => c.Element is Label ? ShownControl.Quote(c.Text) : c.ToString());
                sb.Append(new string(' ', 2 * depth)).Append('[').Append(r.Index).Append("] ").AppendLine(string.Join(" | ", parts));
            }
            if (rows.Count > MaxRows) sb.Append(new string(' ', 2 * depth)).AppendLine($"... {rows.Count - MaxRows} more rows");
        }

        static Element Root(Page p) { Element e = p; while (e.Parent is Page pp) e = pp; return e; }

        internal static string PageName(Page p) => p.GetType().Name;

        /// <summary>Visible elements under <paramref name="root"/> in tree order (list rows' cells, header and footer; hidden subtrees skipped).</summary>
        public static IEnumerable<Element> Walk(Element root)
        {
            foreach (var c in Kids(root))
            {
                if (c is VisualElement v && !v.IsVisible) continue;
                yield return c;
                foreach (var d in Walk(c)) yield return d;
            }
        }

        static IEnumerable<Element> Kids(Element e)
        {
            if (e is Page p && p.GetValue(NavigationPage.TitleViewProperty) is View title) yield return title;
            if (e is ListView lv)
            {
                if (lv.Header is Element h) yield return h;
                foreach (var r in lv.Rows) yield return r.Cell;
                if (lv.Footer is Element f) yield return f;
                yield break;
            }
            foreach (var c in e.LogicalChildren)
                if (c is VisualElement && !(c is Page) || c is Cell || c is MenuItem) yield return c;
        }

        /// <summary>The text a control shows (its visible name when it has no x:Name).</summary>
        public static string TextOf(Element e)
        {
            switch (e)
            {
                case Label l: return l.Text ?? l.FormattedText?.ToString();
                case Button b: return b.Text;
                case InputView i: return string.IsNullOrEmpty(i.Text) ? i.Placeholder : i.Text;
                case Picker p: return p.SelectedIndex >= 0 && p.SelectedIndex < p.Items.Count ? p.Items[p.SelectedIndex] : p.Title;
                case MenuItem m: return m.Text;
                case TextCell t: return t.Text;
                case Page pg: return pg.Title;
                default: return null;
            }
        }

        /// <summary>The image file an ImageButton, image Button or Image shows ("num1.png"), else null.</summary>
        public static string ImageOf(Element e) => ((e as ImageButton)?.Source ?? (e as Button)?.ImageSource ?? (e as Image)?.Source) is FileImageSource f ? f.File : null;

        /// <summary>The controls the screen lists under <paramref name="root"/>: inputs, buttons, texts, lists, named or tappable
        /// containers and components (their content indented below them).</summary>
        public static List<ShownControl> Controls(Element root, int depth)
        {
            var list = new List<ShownControl>();
            Collect(root, depth, list);
            return list;
        }

        static void Collect(Element e, int depth, List<ShownControl> list)
        {
            foreach (var c in Kids(e))
            {
                if (c is VisualElement v && !v.IsVisible) continue;
                var shown = Describe(c, depth);
                if (shown != null) list.Add(shown);
                if (c is ListView) continue;
                Collect(c, shown != null && (c is Layout || c is Cell) ? depth + 1 : depth, list);
            }
        }

        static ShownControl Describe(Element e, int depth)
        {
            string text = null, state = "";
            bool show = true;
            bool tap = e is View tv && tv.GestureRecognizers.OfType<TapGestureRecognizer>().Any();
            switch (e)
            {
                case Label l: text = TextOf(l); show = !string.IsNullOrEmpty(text) || e.StyleId != null; break;
                case Button b: text = b.Text; if (string.IsNullOrEmpty(text) && b.ImageSource is FileImageSource bf) state += " image=" + bf.File; break;
                case ImageButton ib: if (ib.Source is FileImageSource ibf) state += " image=" + ibf.File; break;
                case Entry en:
                    text = en.IsPassword && !string.IsNullOrEmpty(en.Text) ? new string('•', en.Text.Length) : en.Text ?? "";
                    if (string.IsNullOrEmpty(en.Text) && !string.IsNullOrEmpty(en.Placeholder)) state += " placeholder=" + ShownControl.Quote(en.Placeholder);
                    if (en.IsPassword) state += " [password]";
                    if (en.IsReadOnly) state += " [read-only]";
                    break;
                case Editor ed:
                    text = ed.Text ?? "";
                    if (string.IsNullOrEmpty(ed.Text) && !string.IsNullOrEmpty(ed.Placeholder)) state += " placeholder=" + ShownControl.Quote(ed.Placeholder);
                    break;
                case Picker p:
                    text = p.SelectedIndex >= 0 && p.SelectedIndex < p.Items.Count ? p.Items[p.SelectedIndex] : "";
                    if (!string.IsNullOrEmpty(p.Title)) state += " title=" + ShownControl.Quote(p.Title);
                    state += " items: " + string.Join(", ", p.Items.Take(MaxItems)) + (p.Items.Count > MaxItems ? $", ... ({p.Items.Count} items)" : "");
                    break;
                case DatePicker dp: text = dp.DisplayText; break;
                case CheckBox cb: state += cb.IsChecked ? " [x]" : " [ ]"; break;
                case ActivityIndicator ai: show = ai.IsRunning; state += " [running]"; break;
                case Image img: show = e.StyleId != null || tap; if (img.Source is FileImageSource f) state += " image=" + f.File; break;
                case ListView lv: state += $" {lv.Rows.Count} rows"; break;
                case MenuItem m: text = m.Text; state += " [menu]"; break;
                case TextCell tc: text = tc.Text; if (tc.Detail != null) state += " detail=" + ShownControl.Quote(tc.Detail); break;
                case Cell _: show = false; break;
                default: show = tap || e.StyleId != null && IsAppType(e); break;
            }
            if (!show) return null;
            if (tap && !(e is Button)) state += " [tap]";
            if (!PhoneDriver.Enabled(e)) state += " [disabled]";
            if (e is VisualElement ve && ve.IsFocused) state += " [focused]";
            return new ShownControl { Element = e, Depth = depth, Name = e.StyleId, Kind = Kind(e), Text = text, State = state };
        }

        static bool IsAppType(Element e) => e.GetType().Assembly != typeof(Element).Assembly;

        static string Kind(Element e)
        {
            var t = e.GetType();
            var b = t;
            while (b.Assembly != typeof(Element).Assembly && b.BaseType != null) b = b.BaseType;
            return b == t || b == typeof(ContentView) || b == typeof(View) ? t.Name : $"{t.Name}({b.Name})";
        }
    }
}
