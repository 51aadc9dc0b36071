// Stand-in for Xamarin.Forms XAML (type converters): markup extension syntax {X a, K=v} and string -> value conversion of attribute/text values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Xamarin.Forms.Xaml
{
    static class Markup
    {
        public static bool IsMarkup(string s) => s != null && s.StartsWith("{") && !s.StartsWith("{}");
        public static string Unescape(string s) => s != null && s.StartsWith("{}") ? s.Substring(2) : s;

        public static object Evaluate(string s, XamlServiceProvider sp)
        {
            int i = 0;
            try { return Parse(s, ref i, sp); }
            catch (XamlParseException) { throw; }
            catch (Exception e) { throw new XamlParseException($"Invalid markup extension {s}: {(e as TargetInvocationException)?.InnerException?.Message ?? e.Message}", sp.LineInfo, e); }
        }

        static void Ws(string s, ref int i) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }

        static object Parse(string s, ref int i, XamlServiceProvider sp)
        {
            Ws(s, ref i);
            if (i >= s.Length || s[i] != '{') throw new XamlParseException($"Expected '{{' in {s}", sp.LineInfo);
            i++;
            Ws(s, ref i);
            int start = i;
            while (i < s.Length && !char.IsWhiteSpace(s[i]) && s[i] != '}' && s[i] != ',') i++;
            var name = s.Substring(start, i - start);
            var positional = new List<object>(); var named = new List<KeyValuePair<string, object>>();
            while (true)
            {
                Ws(s, ref i);
                if (i >= s.Length) throw new XamlParseException($"Unterminated markup extension {s}", sp.LineInfo);
                if (s[i] == '}') { i++; break; }
                if (s[i] == ',') { i++; continue; }
                if (s[i] == '{') { positional.Add(Parse(s, ref i, sp)); continue; }
                var token = Raw(s, ref i, true);
                if (i < s.Length && s[i] == '=')
                {
                    i++; Ws(s, ref i);
                    named.Add(new KeyValuePair<string, object>(token, i < s.Length && s[i] == '{' ? Parse(s, ref i, sp) : Raw(s, ref i, false)));
                }
                else positional.Add(token);
            }
            return Provide(name, positional, named, sp);
        }

        static string Raw(string s, ref int i, bool stopAtEquals)
        {
            var sb = new StringBuilder(); char quote = '\0'; bool quoted = false;
            for (; i < s.Length; i++)
            {
                var c = s[i];
                if (quote != '\0') { if (c == quote) quote = '\0'; else if (c == '\\' && i + 1 < s.Length) sb.Append(s[++i]); else sb.Append(c); continue; }
                if ((c == '\'' || c == '"') && sb.ToString().Trim().Length == 0) { quote = c; quoted = true; sb.Clear(); continue; }
                if (c == ',' || c == '}' || (stopAtEquals && c == '=')) break;
                if (c == '\\' && i + 1 < s.Length) { sb.Append(s[++i]); continue; }
                sb.Append(c);
            }
            return quoted ? sb.ToString() : sb.ToString().Trim();
        }

        static object Provide(string name, List<object> positional, List<KeyValuePair<string, object>> named, XamlServiceProvider sp)
        {
            int c = name.IndexOf(':');
            var ns = c < 0 ? sp.Scope.GetDefaultNamespace().NamespaceName : sp.Scope.GetNamespaceOfPrefix(name.Substring(0, c))?.NamespaceName;
            var type = ns == null ? null : XamlLoader.FindType(ns, name.Substring(c + 1), sp.Context.Assembly, Type.EmptyTypes);
            if (type == null) throw new XamlParseException($"MarkupExtension {name} not found", sp.LineInfo);
            object ext;
            var cp = positional.Count == 1 ? XamlLoader.ContentPropertyOf(type) : null;
            if (positional.Count == 0 || cp != null)
            {
                ext = Activator.CreateInstance(type);
                if (cp != null) named.Insert(0, new KeyValuePair<string, object>(cp, positional[0]));
            }
            else
            {
                var ci = type.GetConstructors().FirstOrDefault(x => x.GetParameters().Length == positional.Count)
                    ?? throw new XamlParseException($"{name} takes no {positional.Count} positional arguments", sp.LineInfo);
                ext = ci.Invoke(ci.GetParameters().Select((p, k) => XamlLoader.Coerce(positional[k], p.ParameterType, p.Member, p.Name, null, sp)).ToArray());
            }
            foreach (var kv in named)
            {
                var pi = XamlLoader.ClrProperty(type, kv.Key) ?? throw new XamlParseException($"{name} has no property {kv.Key}", sp.LineInfo);
                pi.SetValue(ext, XamlLoader.Coerce(kv.Value, pi.PropertyType, pi, pi.Name, null, sp));
            }
            if (ext is IMarkupExtension me) return me.ProvideValue(sp);
            throw new XamlParseException($"{type.Name} is not a markup extension", sp.LineInfo);
        }
    }

    static class XamlValues
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static object Convert(string s, Type t, MemberInfo source, string name, Type fontOwner, XamlServiceProvider sp)
        {
            try { return ConvertCore(s, t, source, name, fontOwner, sp); }
            catch (XamlParseException) { throw; }
            catch (Exception e) { throw new XamlParseException($"Cannot convert \"{s}\" into {t}", sp?.LineInfo, e); }
        }

        static double[] Numbers(string v, params int[] counts)
        {
            var n = v.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => double.Parse(x, NumberStyles.Float, Inv)).ToArray();
            if (!counts.Contains(n.Length)) throw new FormatException($"expected {string.Join(" or ", counts)} numbers");
            return n;
        }

        static object ConvertCore(string s, Type t, MemberInfo source, string name, Type fontOwner, XamlServiceProvider sp)
        {
            if (t == typeof(string) || t == typeof(object)) return s;
            var under = Nullable.GetUnderlyingType(t);
            if (under != null) return s.Trim().Length == 0 ? null : ConvertCore(s, under, source, name, fontOwner, sp);
            var conv = ConverterFor(source) ?? ConverterFor(t);
            if (conv != null) return conv(s);
            var v = s.Trim();
            if (name == "FontSize" && (t == typeof(double) || t == typeof(float)) && !double.TryParse(v, NumberStyles.Float, Inv, out _))
                return System.Convert.ChangeType(NamedSize((NamedSize)Enum.Parse(typeof(NamedSize), v, true), fontOwner), t, Inv);
            if (t.IsEnum) return Enum.Parse(t, v.Replace('|', ','), true);
            if (t == typeof(bool)) return bool.Parse(v);
            if (t == typeof(char)) return v[0];
            if (t.IsPrimitive || t == typeof(decimal)) return System.Convert.ChangeType(v, t, Inv);
            if (t == typeof(Type)) return sp.Resolve(v);
            if (t == typeof(TimeSpan)) return TimeSpan.Parse(v, Inv);
            if (t == typeof(DateTime)) return DateTime.Parse(v, Inv);
            if (t == typeof(Uri)) return new Uri(v, UriKind.RelativeOrAbsolute);
            if (t == typeof(Color)) return v.StartsWith("#") ? Color.FromHex(v) : Static(t, v) ?? throw new FormatException("unknown color");
            if (t == typeof(Thickness)) return Thickness.Parse(v);
            if (t == typeof(GridLength)) return GridLength.Parse(v);
            if (t == typeof(Rectangle)) { var n = Numbers(v, 4); return new Rectangle(n[0], n[1], n[2], n[3]); }
            if (t == typeof(Point)) { var n = Numbers(v, 2); return new Point(n[0], n[1]); }
            if (t == typeof(Size)) { var n = Numbers(v, 2); return new Size(n[0], n[1]); }
            if (t == typeof(Font)) return ParseFont(v, fontOwner);
            if (t == typeof(BindableProperty))
            {
                int dot = v.LastIndexOf('.');
                var owner = sp.Resolve(v.Substring(0, dot));
                return owner.GetField(v.Substring(dot + 1) + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)?.GetValue(null) ?? throw new FormatException("no such BindableProperty");
            }
            for (var b = t; b != null; b = b.BaseType)
                if (b.FullName == "Xamarin.Forms.ImageSource")
                {
                    var src = Uri.TryCreate(v, UriKind.Absolute, out var uri) && (uri.Scheme == "http" || uri.Scheme == "https")
                        ? b.GetMethod("FromUri", new[] { typeof(Uri) }).Invoke(null, new object[] { uri })
                        : b.GetMethod("FromFile", new[] { typeof(string) }).Invoke(null, new object[] { v });
                    if (t.IsInstanceOfType(src)) return src;
                    break;
                }
            if (t.Name == "RowDefinitionCollection" || t.Name == "ColumnDefinitionCollection")
            {
                var coll = Activator.CreateInstance(t);
                var def = t.Assembly.GetType("Xamarin.Forms." + (t.Name.StartsWith("Row") ? "RowDefinition" : "ColumnDefinition"));
                foreach (var part in v.Split(','))
                {
                    var d = Activator.CreateInstance(def);
                    def.GetProperty(t.Name.StartsWith("Row") ? "Height" : "Width").SetValue(d, GridLength.Parse(part));
                    t.GetMethod("Add", new[] { def }).Invoke(coll, new[] { d });
                }
                return coll;
            }
            var st = Static(t, v);
            if (st != null) return st;
            var parse = t.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string), typeof(IFormatProvider) }, null);
            if (parse != null) return parse.Invoke(null, new object[] { v, Inv });
            parse = t.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null);
            if (parse != null && parse.ReturnType == t) return parse.Invoke(null, new object[] { v });
            if (TryImplicit(s, t, out var r)) return r;
            var ci = t.GetConstructor(new[] { typeof(string) });
            if (ci != null) return ci.Invoke(new object[] { s });
            throw new FormatException("no conversion");
        }

        /// <summary>A public static field/property of the type with that name (Color.White, LayoutOptions.Center, Keyboard.Numeric, Easing.BounceIn ...).</summary>
        static object Static(Type t, string v)
        {
            const BindingFlags f = BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase;
            var fi = t.GetField(v, f);
            if (fi != null && t.IsAssignableFrom(fi.FieldType)) return fi.GetValue(null);
            var pi = t.GetProperty(v, f);
            if (pi != null && t.IsAssignableFrom(pi.PropertyType) && pi.GetIndexParameters().Length == 0) return pi.GetValue(null);
            return null;
        }

        static double NamedSize(NamedSize size, Type owner)
        {
            var device = typeof(Element).Assembly.GetType("Xamarin.Forms.Device");
            var m = device?.GetMethod("GetNamedSize", new[] { typeof(NamedSize), typeof(Type) });
            if (m != null) return (double)m.Invoke(null, new object[] { size, owner ?? typeof(Element) });
            switch (size) { case Forms.NamedSize.Micro: return 10; case Forms.NamedSize.Small: return 14; case Forms.NamedSize.Large: return 22; default: return 18; }
        }

        static Font ParseFont(string v, Type owner)
        {
            string family = null; double size = -1; NamedSize named = Forms.NamedSize.Default; var attrs = FontAttributes.None;
            foreach (var p in v.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (double.TryParse(p, NumberStyles.Float, Inv, out var d)) size = d;
                else if (Enum.TryParse(p, true, out NamedSize ns)) named = ns;
                else if (Enum.TryParse(p, true, out FontAttributes fa)) attrs |= fa;
                else family = family == null ? p : family + " " + p;
            }
            var font = family != null ? (size > 0 ? Font.OfSize(family, size) : Font.OfSize(family, named)) : size > 0 ? Font.SystemFontOfSize(size) : Font.SystemFontOfSize(named);
            return font.WithAttributes(attrs);
        }

        static bool IsSystem(Assembly a) { var n = a.GetName().Name; return n == "mscorlib" || n == "netstandard" || n.StartsWith("System"); }

        static Func<string, object> ConverterFor(ICustomAttributeProvider p)
        {
            if (p == null || IsSystem(p is Type ty ? ty.Assembly : ((MemberInfo)p).Module.Assembly)) return null;
            var a = p.GetCustomAttributes(true).FirstOrDefault(x => x.GetType().Name == "TypeConverterAttribute");
            if (a == null) return null;
            var ct = a.GetType().GetProperty("ConverterType")?.GetValue(a) as Type;
            var tn = a.GetType().GetProperty("ConverterTypeName")?.GetValue(a) as string;
            if (ct == null && tn != null) ct = Type.GetType(tn) ?? (p as Type ?? ((MemberInfo)p).DeclaringType)?.Assembly.GetType(tn);
            if (ct == null) return null;
            var inst = Activator.CreateInstance(ct);
            var m = ct.GetMethod("ConvertFromInvariantString", new[] { typeof(string) });
            return m == null ? null : s => m.Invoke(inst, new object[] { s });
        }

        public static bool TryImplicit(object value, Type t, out object result)
        {
            var vt = value.GetType();
            var op = t.GetMethods(BindingFlags.Public | BindingFlags.Static).Concat(vt.GetMethods(BindingFlags.Public | BindingFlags.Static))
                .FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == t && m.GetParameters()[0].ParameterType.IsAssignableFrom(vt));
            result = op?.Invoke(null, new[] { value });
            if (op == null && value is IConvertible && t.IsPrimitive) { result = System.Convert.ChangeType(value, t, Inv); return true; }
            return op != null;
        }
    }
}
