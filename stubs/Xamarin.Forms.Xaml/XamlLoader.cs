// Stand-in for Xamarin.Forms XAML (run-time loader): XML -> object tree loaded into the x:Class root (types by xmlns, properties, events, resources, templates).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Xaml
{
    /// <summary>Finds the embedded .xaml of a type by its x:Class (resource names follow odd folder paths).</summary>
    static class XamlResources
    {
        static readonly ConditionalWeakTable<Assembly, Dictionary<string, string>> Cache = new ConditionalWeakTable<Assembly, Dictionary<string, string>>();

        public static string Find(Type type) => Cache.GetValue(type.Assembly, Scan).TryGetValue(type.FullName, out var x) ? x : null;

        static Dictionary<string, string> Scan(Assembly asm)
        {
            var map = new Dictionary<string, string>();
            // .xaml names first; other resources too, in case a build named them after the class
            foreach (var name in asm.GetManifestResourceNames().Where(n => !n.EndsWith(".resources")).OrderBy(n => n.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase) ? 0 : 1).ThenBy(n => n, StringComparer.Ordinal))
            {
                string text;
                using (var s = asm.GetManifestResourceStream(name)) using (var r = new StreamReader(s)) text = r.ReadToEnd();
                try
                {
                    using (var xr = XmlReader.Create(new StringReader(text)))
                    {
                        xr.MoveToContent();
                        var cls = xr.GetAttribute("Class", XamlLoader.X2009) ?? xr.GetAttribute("Class", XamlLoader.X2006);
                        if (cls != null && !map.ContainsKey(cls.Trim())) map[cls.Trim()] = text;
                    }
                }
                catch (XmlException) { }
            }
            return map;
        }
    }

    /// <summary>State of one load: the x:Class root, the name scope, and the objects being built (innermost last) for resource look-ups.</summary>
    sealed class LoadContext
    {
        public Assembly Assembly; public object Root; public object FieldOwner; public INameScope Scope;
        public List<object> Stack = new List<object>();

        public LoadContext ForTemplate(List<object> stack)
            => new LoadContext { Assembly = Assembly, Root = Root, FieldOwner = null, Scope = new NameScope(), Stack = new List<object>(stack) };

        public bool TryFindResource(string key, out object value)
        {
            for (int i = Stack.Count - 1; i >= 0; i--)
            {
                if (Stack[i] is ResourceDictionary rd && rd.TryGetValue(key, out value)) return true;
                var own = XamlLoader.ResourcesOf(Stack[i]);
                if (own != null && own.TryGetValue(key, out value)) return true;
            }
            if (Stack.Count > 0 && Stack[0] is Element e && e.TryGetResource(key, out value)) return true;
            var app = Application.Current;
            if (app != null && app.Resources != null && app.Resources.TryGetValue(key, out value)) return true;
            value = null;
            return false;
        }
    }

    sealed class XamlServiceProvider : IServiceProvider, IProvideValueTarget, IRootObjectProvider, IXamlTypeResolver, IReferenceProvider
    {
        public XamlServiceProvider(LoadContext context, XElement scope, object target, object property, IXmlLineInfo lineInfo)
        { Context = context; Scope = scope; TargetObject = target; TargetProperty = property; LineInfo = lineInfo; }
        public LoadContext Context { get; }
        public XElement Scope { get; }
        public IXmlLineInfo LineInfo { get; }
        public object TargetObject { get; }
        public object TargetProperty { get; }
        public object RootObject => Context.Root;
        public object GetService(Type serviceType) => serviceType.IsInstanceOfType(this) ? this : null;
        public object FindByName(string name) => Context.Scope.FindByName(name);
        public Type Resolve(string qualifiedTypeName, IServiceProvider serviceProvider = null)
            => TryResolve(qualifiedTypeName, out var t) ? t : throw new XamlParseException($"Type {qualifiedTypeName} not found", LineInfo);
        public bool TryResolve(string qualifiedTypeName, out Type type)
        {
            var q = qualifiedTypeName.Trim(); int c = q.IndexOf(':');
            var ns = c < 0 ? Scope.GetDefaultNamespace().NamespaceName : Scope.GetNamespaceOfPrefix(q.Substring(0, c))?.NamespaceName;
            type = ns == null ? null : XamlLoader.FindType(ns, q.Substring(c + 1), Context.Assembly, Type.EmptyTypes);
            return type != null;
        }
    }

    /// <summary>A settable thing on an object: CLR property and/or BindableProperty, or an attached property (static SetXxx / XxxProperty).</summary>
    sealed class Member
    {
        public string Name; public BindableProperty Bp; public PropertyInfo Clr; public MethodInfo AttachedSet, AttachedGet; public Type Type;
        public MemberInfo ConverterSource => (MemberInfo)Clr ?? AttachedGet ?? AttachedSet;
        public object Target => (object)Bp ?? Clr;
        public bool CanGet(object o) => Clr?.GetMethod != null || AttachedGet != null || (Bp != null && o is BindableObject);
        public object Get(object o) => Clr?.GetMethod != null ? Clr.GetValue(o) : AttachedGet != null ? AttachedGet.Invoke(null, new[] { o }) : ((BindableObject)o).GetValue(Bp);
        public bool CanSet(object o) => (Bp != null && !Bp.IsReadOnly && o is BindableObject) || Clr?.SetMethod != null || AttachedSet != null;
    }

    static class XamlLoader
    {
        public const string FormsNs = "http://xamarin.com/schemas/2014/forms", X2009 = "http://schemas.microsoft.com/winfx/2009/xaml", X2006 = "http://schemas.microsoft.com/winfx/2006/xaml";
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static bool IsX(string ns) => ns == X2009 || ns == X2006;
        static string XAttr(XElement e, string name) => (string)e.Attribute(XName.Get(name, X2009)) ?? (string)e.Attribute(XName.Get(name, X2006));
        static bool IsPropertyElement(XElement e) => e.Name.LocalName.Contains('.');
        static string Pos(IXmlLineInfo li) => li != null && li.HasLineInfo() ? $"Position {li.LineNumber}:{li.LinePosition}. " : "";
        static XamlParseException Error(string message, IXmlLineInfo li, Exception inner = null) => new XamlParseException(message, li, inner);

        public static void Load(object root, string xaml, Assembly asm)
        {
            XDocument doc;
            try { doc = XDocument.Parse(xaml, LoadOptions.SetLineInfo); }
            catch (XmlException e) { throw new XamlParseException(e.Message, null, e); }
            INameScope scope = new NameScope();
            if (root is BindableObject b) { var s = NameScope.GetNameScope(b); if (s != null) scope = s; else NameScope.SetNameScope(b, scope); }
            var ctx = new LoadContext { Assembly = asm, Root = root, FieldOwner = root, Scope = scope };
            RegisterName(root, doc.Root, ctx);
            Fill(root, doc.Root, ctx, null);
        }

        // ---------- types ----------
        static readonly Dictionary<string, Type> Intrinsics = new Dictionary<string, Type> {
            ["String"] = typeof(string), ["Double"] = typeof(double), ["Int32"] = typeof(int), ["Boolean"] = typeof(bool), ["Object"] = typeof(object),
            ["Single"] = typeof(float), ["Int64"] = typeof(long), ["Int16"] = typeof(short), ["Byte"] = typeof(byte), ["Char"] = typeof(char),
            ["Decimal"] = typeof(decimal), ["TimeSpan"] = typeof(TimeSpan), ["DateTime"] = typeof(DateTime), ["Uri"] = typeof(Uri), ["UInt32"] = typeof(uint) };
        static readonly Dictionary<string, Type> TypeCache = new Dictionary<string, Type>();
        static readonly HashSet<Assembly> Probed = new HashSet<Assembly>();

        public static Type FindType(string xmlns, string local, Assembly asm, Type[] typeArgs)
        {
            var key = xmlns + "|" + local + "|" + typeArgs.Length + "|" + asm.FullName;
            lock (TypeCache)
            {
                if (!TypeCache.TryGetValue(key, out var t))
                {
                    t = FindTypeCore(xmlns, local, asm, typeArgs.Length);
                    if (t == null && Probe(asm)) t = FindTypeCore(xmlns, local, asm, typeArgs.Length);
                    TypeCache[key] = t;
                }
                return t != null && typeArgs.Length > 0 ? t.MakeGenericType(typeArgs) : t;
            }
        }

        static Type FindTypeCore(string xmlns, string local, Assembly asm, int arity)
        {
            if (IsX(xmlns) && arity == 0 && Intrinsics.TryGetValue(local, out var it)) return it;
            string[] namespaces; string asmName = null;
            if (xmlns == FormsNs) namespaces = new[] { "Xamarin.Forms", "Xamarin.Forms.Xaml" };
            else if (IsX(xmlns)) namespaces = new[] { "Xamarin.Forms.Xaml" };
            else if (xmlns.StartsWith("clr-namespace:") || xmlns.StartsWith("using:"))
            {
                var parts = xmlns.Substring(xmlns.IndexOf(':') + 1).Split(';');
                namespaces = new[] { parts[0].Trim() };
                asmName = parts.Skip(1).Select(p => p.Trim()).Where(p => p.StartsWith("assembly=")).Select(p => p.Substring(9)).FirstOrDefault();
            }
            else return null;
            var suffix = arity > 0 ? "`" + arity : "";
            var assemblies = new List<Assembly>();
            if (asmName != null) try { assemblies.Add(Assembly.Load(new AssemblyName(asmName))); } catch { }
            assemblies.Add(asm); assemblies.Add(typeof(Element).Assembly); assemblies.Add(typeof(XamlLoader).Assembly); assemblies.Add(typeof(object).Assembly);
            assemblies.AddRange(AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic));
            foreach (var name in new[] { local + "Extension", local })
                foreach (var ns in namespaces)
                    foreach (var a in assemblies)
                    {
                        Type t = null;
                        try { t = a.GetType(ns + "." + name + suffix, false); } catch { }
                        if (t != null && (name == local || typeof(IMarkupExtension).IsAssignableFrom(t))) return t;
                    }
            return null;
        }

        /// <summary>Loads what the calling assembly references and the assemblies beside it, once; true if anything new may be found.</summary>
        static bool Probe(Assembly asm)
        {
            if (!Probed.Add(asm)) return false;
            var seen = new HashSet<string>();
            void Refs(Assembly a)
            {
                foreach (var r in a.GetReferencedAssemblies())
                    if (seen.Add(r.Name)) try { Refs(Assembly.Load(r)); } catch { }
            }
            Refs(asm);
            try
            {
                var dir = Path.GetDirectoryName(asm.Location);
                if (!string.IsNullOrEmpty(dir))
                    foreach (var f in Directory.GetFiles(dir, "*.dll"))
                        try { var n = AssemblyName.GetAssemblyName(f); if (seen.Add(n.Name)) Assembly.Load(n); } catch { }
            }
            catch { }
            return true;
        }

        static Type ElementType(XElement el, LoadContext ctx)
        {
            var targs = XAttr(el, "TypeArguments");
            var args = targs == null ? Type.EmptyTypes : targs.Split(',').Select(a => a.Trim()).Where(a => a.Length > 0)
                .Select(a => new XamlServiceProvider(ctx, el, null, null, el).Resolve(a)).ToArray();
            return FindType(el.Name.NamespaceName, el.Name.LocalName, ctx.Assembly, args)
                ?? throw Error($"Type {el.Name.LocalName} not found in xmlns {el.Name.NamespaceName}", el);
        }

        // ---------- members ----------
        internal static PropertyInfo ClrProperty(Type t, string name)
            => t.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.Name == name && p.GetIndexParameters().Length == 0)
                .OrderBy(p => Depth(t, p.DeclaringType)).FirstOrDefault();
        static int Depth(Type t, Type declaring) { int d = 0; for (var x = t; x != null && x != declaring; x = x.BaseType) d++; return d; }

        static BindableProperty BpField(Type t, string name)
            => t.GetField(name + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)?.GetValue(null) as BindableProperty;

        static Member FindMember(Type type, Type attachedOwner, string name)
        {
            var m = new Member { Name = name };
            if (attachedOwner == null)
            {
                m.Bp = BpField(type, name); m.Clr = ClrProperty(type, name);
                m.Type = m.Clr?.PropertyType ?? m.Bp?.ReturnType;
            }
            else
            {
                const BindingFlags sf = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
                m.Bp = BpField(attachedOwner, name);
                m.AttachedSet = attachedOwner.GetMethods(sf).FirstOrDefault(x => x.Name == "Set" + name && x.GetParameters().Length == 2);
                m.AttachedGet = attachedOwner.GetMethods(sf).FirstOrDefault(x => x.Name == "Get" + name && x.GetParameters().Length == 1);
                m.Type = m.Bp?.ReturnType ?? m.AttachedGet?.ReturnType ?? m.AttachedSet?.GetParameters()[1].ParameterType;
            }
            return m.Type == null ? null : m;
        }

        public static ResourceDictionary ResourcesOf(object o)
        {
            if (o is VisualElement ve) return ve.Resources;
            if (o is Application app) return app.Resources;
            var p = o == null || o is ResourceDictionary ? null : ClrProperty(o.GetType(), "Resources");
            return p != null && p.PropertyType == typeof(ResourceDictionary) && p.GetMethod != null ? (ResourceDictionary)p.GetValue(o) : null;
        }

        static bool IsCollection(Type t) => t != typeof(string) && typeof(IEnumerable).IsAssignableFrom(t);

        internal static object Coerce(object value, Type type, MemberInfo source, string name, Type fontOwner, XamlServiceProvider sp)
        {
            if (value is string s) return type == typeof(string) || type == typeof(object) ? s : XamlValues.Convert(s, type, source, name, fontOwner, sp);
            if (value == null || type.IsInstanceOfType(value)) return value;
            return XamlValues.TryImplicit(value, type, out var r) ? r : value;
        }

        static void SetMember(object obj, Member m, object value, XamlServiceProvider sp)
        {
            var li = sp.LineInfo;
            try
            {
                if (value is BindingBase b && (m.Bp != null || !m.Type.IsAssignableFrom(typeof(BindingBase))))
                {
                    if (m.Bp == null || !(obj is BindableObject bb)) throw Error($"Cannot bind {m.Name}: no bindable property {m.Name}Property on {obj.GetType().Name}", li);
                    bb.SetBinding(m.Bp, b); return;
                }
                if (value is DynamicResourceReference dr && m.Bp != null && obj is Element de) { de.SetDynamicResource(m.Bp, dr.Key); return; }
                value = Coerce(value, m.Type, m.ConverterSource, m.Name, obj.GetType(), sp);
                if (m.Bp != null && !m.Bp.IsReadOnly && obj is BindableObject bo)
                {
                    // like Xamarin.Forms' SetValue: a value of the wrong type (e.g. a Style given to TextColor) is logged and ignored
                    if (!Headless.Values.TryConvert(value, m.Bp.ReturnType, out _)) { Console.Error.WriteLine($"XAML warning: {Pos(li)}can not convert {value} to type '{m.Bp.ReturnType}' for {m.Name}"); return; }
                    bo.SetValue(m.Bp, value);
                }
                else if (m.Clr?.SetMethod != null) m.Clr.SetValue(obj, value);
                else if (m.AttachedSet != null) m.AttachedSet.Invoke(null, new[] { obj, value });
                else if (m.CanGet(obj) && value is IEnumerable items && IsCollection(m.Type)) { var c = m.Get(obj); foreach (var i in items) AddTo(c, i, null, sp); }
                else throw Error($"Cannot assign property \"{m.Name}\": Property does not exist, or is not assignable", li);
            }
            catch (XamlParseException) { throw; }
            catch (Exception e)
            {
                var inner = e is TargetInvocationException tie && tie.InnerException != null ? tie.InnerException : e;
                throw Error($"Cannot assign property \"{m.Name}\" of {obj.GetType().Name}: {inner.Message}", li, inner);
            }
        }

        static void AddTo(object collection, object value, XElement node, XamlServiceProvider sp)
        {
            if (collection is ResourceDictionary rd) { AddResource(rd, node, value, sp.LineInfo); return; }
            var add = collection.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(x => x.Name == "Add" && x.GetParameters().Length == 1)
                .OrderBy(x => x.GetParameters()[0].ParameterType == typeof(object) ? 1 : 0).FirstOrDefault(x => value == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(value) || value is string)
                ?? collection.GetType().GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICollection<>))
                    .Select(i => i.GetMethod("Add")).FirstOrDefault(x => value == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(value));
            if (add != null) { var pt = add.GetParameters()[0].ParameterType; add.Invoke(collection, new[] { Coerce(value, pt, null, null, null, sp) }); return; }
            if (collection is IList list) { list.Add(value); return; }
            throw Error($"Cannot add {value?.GetType().Name} to {collection.GetType().Name}", sp.LineInfo);
        }

        static void AddResource(ResourceDictionary rd, XElement node, object value, IXmlLineInfo li)
        {
            var key = node == null ? null : XAttr(node, "Key");
            if (key != null) rd.Add(key, value);
            else if (value is Style s) rd.Add(s);
            else if (value is ResourceDictionary merged) rd.MergedDictionaries.Add(merged);
            else throw Error("Resources in ResourceDictionary require a x:Key attribute", li);
        }

        // ---------- building ----------
        static void RegisterName(object obj, XElement el, LoadContext ctx)
        {
            var name = XAttr(el, "Name");
            if (name == null) return;
            try { ctx.Scope.RegisterName(name, obj); }
            catch (ArgumentException e) { throw Error(e.Message, el, e); }
            if (obj is Element e2 && e2.StyleId == null) e2.StyleId = name;
            if (ctx.FieldOwner == null) return;
            for (var t = ctx.FieldOwner.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, AnyInstance | BindingFlags.DeclaredOnly);
                if (f != null && (obj == null || f.FieldType.IsInstanceOfType(obj))) { f.SetValue(ctx.FieldOwner, obj); return; }
            }
        }

        static object Build(XElement el, LoadContext ctx)
        {
            var ns = el.Name.NamespaceName; var local = el.Name.LocalName;
            if (ns == FormsNs && (local == "OnPlatform" || local == "OnIdiom")) return ReduceOn(el, ctx, local == "OnIdiom");
            var type = ElementType(el, ctx);
            if (typeof(DataTemplate).IsAssignableFrom(type)) return BuildTemplate(el, type, ctx);
            if (type == typeof(Setter)) return BuildSetter(el, ctx);
            var sp = new XamlServiceProvider(ctx, el, null, null, el);
            var text = string.Concat(el.Nodes().OfType<XText>().Select(t => t.Value));
            bool plain = !el.HasElements && !el.Attributes().Any(a => !a.IsNamespaceDeclaration && !IsX(a.Name.NamespaceName));
            if (plain && (type.IsValueType || type == typeof(string) || type == typeof(Uri) || type == typeof(Type) || ContentPropertyOf(type) == null && text.Trim().Length > 0))
            {
                var v = type == typeof(string) ? text.Trim() : XamlValues.Convert(text.Trim(), type, null, null, null, sp);
                RegisterName(v, el, ctx);
                return v;
            }
            var consumed = new HashSet<string>();
            var obj = Create(type, el, ctx, sp, consumed);
            RegisterName(obj, el, ctx);
            Fill(obj, el, ctx, consumed);
            if (obj is IMarkupExtension me)
                try { return me.ProvideValue(sp); } catch (XamlParseException) { throw; } catch (Exception e) { throw Error(e.Message, el, e); }
            return obj;
        }

        static object Create(Type type, XElement el, LoadContext ctx, XamlServiceProvider sp, HashSet<string> consumed)
        {
            try
            {
                var argsEl = el.Elements().FirstOrDefault(c => IsX(c.Name.NamespaceName) && c.Name.LocalName == "Arguments");
                var args = argsEl?.Elements().Select(c => Build(c, ctx)).ToArray();
                var factory = XAttr(el, "FactoryMethod");
                if (factory != null)
                {
                    args = args ?? new object[0];
                    var mi = type.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(m => m.Name == factory && Fits(m.GetParameters(), args))
                        ?? throw Error($"No static method {factory} found on {type.Name} for the given x:Arguments", el);
                    return mi.Invoke(null, Args(mi.GetParameters(), args, sp));
                }
                if (args != null)
                {
                    var ci = type.GetConstructors().FirstOrDefault(c => Fits(c.GetParameters(), args)) ?? throw Error($"No constructor found for {type.Name} taking x:Arguments ({string.Join(", ", args.Select(a => a?.GetType().Name ?? "null"))})", el);
                    return ci.Invoke(Args(ci.GetParameters(), args, sp));
                }
                // constructor whose parameters are all named by attributes (e.g. Style(Type targetType), ListView(ListViewCachingStrategy cachingStrategy))
                var attrs = el.Attributes().Where(a => a.Name.NamespaceName == "").ToDictionary(a => a.Name.LocalName.ToLowerInvariant(), a => a.Value);
                var named = type.GetConstructors().Where(c => c.GetParameters().Length > 0 && c.GetParameters().All(p => attrs.ContainsKey(p.Name.ToLowerInvariant())))
                    .OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
                if (named != null)
                {
                    var ps = named.GetParameters();
                    var vals = ps.Select(p => { var raw = attrs[p.Name.ToLowerInvariant()]; return Coerce(Markup.IsMarkup(raw) ? Markup.Evaluate(raw, sp) : Markup.Unescape(raw), p.ParameterType, p.Member, p.Name, type, sp); }).ToArray();
                    foreach (var p in ps) consumed.Add(el.Attributes().First(a => a.Name.NamespaceName == "" && a.Name.LocalName.Equals(p.Name, StringComparison.OrdinalIgnoreCase)).Name.LocalName);
                    return named.Invoke(vals);
                }
                return Activator.CreateInstance(type, true);
            }
            catch (XamlParseException) { throw; }
            catch (Exception e)
            {
                var inner = e is TargetInvocationException tie && tie.InnerException != null ? tie.InnerException : e;
                throw Error($"Cannot create {type.Name}: {inner.Message}", el, inner);
            }
        }

        static bool Fits(ParameterInfo[] ps, object[] args)
            => ps.Length == args.Length && ps.Zip(args, (p, a) => a == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(a) || a is string).All(x => x);
        static object[] Args(ParameterInfo[] ps, object[] args, XamlServiceProvider sp) => ps.Select((p, i) => Coerce(args[i], p.ParameterType, p.Member, p.Name, null, sp)).ToArray();

        internal static string ContentPropertyOf(Type t)
        {
            for (; t != null; t = t.BaseType)
            {
                var a = t.GetCustomAttributes(false).FirstOrDefault(x => x.GetType().Name == "ContentPropertyAttribute");
                if (a != null) return (string)a.GetType().GetProperty("Name").GetValue(a);
            }
            return null;
        }

        /// <summary>Attributes, property elements and content of an element, applied to <paramref name="obj"/>; Resources go first.</summary>
        static void Fill(object obj, XElement el, LoadContext ctx, HashSet<string> consumed)
        {
            var type = obj.GetType();
            ctx.Stack.Add(obj);
            try
            {
                var children = el.Elements().Where(c => !(IsX(c.Name.NamespaceName) && c.Name.LocalName == "Arguments") && !Ignorable(c.Name.NamespaceName)).ToList();
                foreach (var pe in children.Where(c => IsPropertyElement(c) && c.Name.LocalName.EndsWith(".Resources"))) ApplyPropertyElement(obj, type, pe, ctx);
                foreach (var a in el.Attributes()) ApplyAttribute(obj, type, el, a, ctx, consumed);
                foreach (var c in children)
                {
                    if (IsPropertyElement(c)) { if (!c.Name.LocalName.EndsWith(".Resources")) ApplyPropertyElement(obj, type, c, ctx); continue; }
                    ApplyContent(obj, type, c, ctx);
                }
                var text = string.Concat(el.Nodes().OfType<XText>().Select(t => t.Value)).Trim();
                if (text.Length > 0 && !(obj is IMarkupExtension))
                {
                    var cp = ContentPropertyOf(type);
                    var m = cp == null ? null : FindMember(type, null, cp);
                    if (m == null) throw Error($"Cannot set the text content of {type.Name}: no ContentProperty", el);
                    SetMember(obj, m, text, new XamlServiceProvider(ctx, el, obj, m.Target, el));
                }
            }
            finally { ctx.Stack.RemoveAt(ctx.Stack.Count - 1); }
        }

        static bool Ignorable(string ns)
        {
            if (ns == "" || ns == FormsNs || IsX(ns) || ns.StartsWith("clr-namespace:") || ns.StartsWith("using:")) return false;
            return true; // mc:, d: (design time) and other non-type namespaces
        }

        static void ApplyAttribute(object obj, Type type, XElement el, XAttribute a, LoadContext ctx, HashSet<string> consumed)
        {
            var ans = a.Name.NamespaceName; var name = a.Name.LocalName;
            if (a.IsNamespaceDeclaration || IsX(ans) || (consumed != null && ans == "" && consumed.Contains(name)) || Ignorable(ans)) return;
            var sp = new XamlServiceProvider(ctx, el, obj, null, a);
            Member m;
            int dot = name.IndexOf('.');
            if (dot > 0)
            {
                var owner = FindType(ans == "" ? el.GetDefaultNamespace().NamespaceName : ans, name.Substring(0, dot), ctx.Assembly, Type.EmptyTypes)
                    ?? throw Error($"Type {name.Substring(0, dot)} not found", a);
                name = name.Substring(dot + 1);
                if (owner.IsAssignableFrom(type) && ClrProperty(type, name) != null) m = FindMember(type, null, name);
                else m = FindMember(type, owner, name);
            }
            else
            {
                var ev = type.GetEvent(name, AnyInstance);
                if (ev != null) { WireEvent(obj, ev, a.Value, ctx, a); return; }
                m = FindMember(type, null, name);
            }
            if (m == null) throw Error($"Cannot assign property \"{name}\": Property does not exist on {type.Name}, or is not assignable", a);
            sp = new XamlServiceProvider(ctx, el, obj, m.Target, a);
            object value = Markup.IsMarkup(a.Value) ? Markup.Evaluate(a.Value, sp) : Markup.Unescape(a.Value);
            SetMember(obj, m, value, sp);
        }

        static void WireEvent(object obj, EventInfo ev, string handler, LoadContext ctx, IXmlLineInfo li)
        {
            var invoke = ev.EventHandlerType.GetMethod("Invoke");
            var ps = invoke.GetParameters();
            for (var t = ctx.Root.GetType(); t != null; t = t.BaseType)
                foreach (var mi in t.GetMethods(AnyInstance | BindingFlags.Static | BindingFlags.DeclaredOnly).Where(m => m.Name == handler))
                {
                    var mps = mi.GetParameters();
                    if (mps.Length != ps.Length || !mps.Zip(ps, (m, p) => m.ParameterType.IsAssignableFrom(p.ParameterType)).All(x => x)) continue;
                    var d = mi.IsStatic ? Delegate.CreateDelegate(ev.EventHandlerType, mi, false) : Delegate.CreateDelegate(ev.EventHandlerType, ctx.Root, mi, false);
                    if (d == null) continue;
                    ev.GetAddMethod(true).Invoke(obj, new object[] { d });
                    return;
                }
            throw Error($"No method {handler} with correct signature found on type {ctx.Root.GetType()}", li);
        }

        static void ApplyPropertyElement(object obj, Type type, XElement pe, LoadContext ctx)
        {
            var local = pe.Name.LocalName; int dot = local.IndexOf('.');
            var owner = FindType(pe.Name.NamespaceName, local.Substring(0, dot), ctx.Assembly, Type.EmptyTypes);
            var name = local.Substring(dot + 1);
            var m = owner == null || owner.IsAssignableFrom(type) ? FindMember(type, null, name) ?? FindMember(type, owner ?? type, name) : FindMember(type, owner, name);
            if (m == null) throw Error($"Cannot assign property \"{name}\": Property does not exist on {type.Name}, or is not assignable", pe);
            var nodes = pe.Elements().ToList();
            var sp = new XamlServiceProvider(ctx, pe, obj, m.Target, pe);
            if (nodes.Count == 0)
            {
                var text = pe.Value.Trim();
                SetMember(obj, m, Markup.IsMarkup(text) ? Markup.Evaluate(text, sp) : Markup.Unescape(text), sp);
                return;
            }
            ApplyNodes(obj, m, nodes, ctx, sp);
        }

        static void ApplyContent(object obj, Type type, XElement c, LoadContext ctx)
        {
            var sp = new XamlServiceProvider(ctx, c, obj, null, c);
            if (obj is ResourceDictionary rd) { AddResource(rd, c, Build(c, ctx), c); return; }
            var cp = ContentPropertyOf(type);
            if (cp != null)
            {
                var m = FindMember(type, null, cp) ?? throw Error($"ContentProperty {cp} not found on {type.Name}", c);
                ApplyNodes(obj, m, new List<XElement> { c }, ctx, new XamlServiceProvider(ctx, c, obj, m.Target, c));
                return;
            }
            if (obj is IEnumerable && !(obj is string)) { AddTo(obj, Build(c, ctx), c, sp); return; }
            throw Error($"Can not set the content of {type.Name} as it doesn't have a ContentPropertyAttribute", c);
        }

        /// <summary>One value node is set unless the member is a collection that the value does not fit; otherwise each node is added to the collection.</summary>
        static void ApplyNodes(object obj, Member m, List<XElement> nodes, LoadContext ctx, XamlServiceProvider sp)
        {
            bool coll = IsCollection(m.Type);
            if (nodes.Count == 1)
            {
                var v = Build(nodes[0], ctx);
                if (!coll || v == null || (m.Type.IsInstanceOfType(v) && m.CanSet(obj)) || v is BindingBase) { SetMember(obj, m, v, sp); return; }
                AddTo(Collection(obj, m, sp), v, nodes[0], new XamlServiceProvider(ctx, nodes[0], obj, m.Target, nodes[0]));
                return;
            }
            if (!coll) throw Error($"Property {m.Name} takes a single value", sp.LineInfo);
            var target = Collection(obj, m, sp);
            foreach (var n in nodes) AddTo(target, Build(n, ctx), n, new XamlServiceProvider(ctx, n, obj, m.Target, n));
        }

        static object Collection(object obj, Member m, XamlServiceProvider sp)
        {
            var c = m.CanGet(obj) ? m.Get(obj) : null;
            if (c != null) return c;
            if (!m.CanSet(obj) || m.Type.IsInterface || m.Type.IsAbstract) throw Error($"Collection property {m.Name} is null", sp.LineInfo);
            c = Activator.CreateInstance(m.Type);
            SetMember(obj, m, c, sp);
            return c;
        }

        // ---------- special elements ----------
        static object BuildTemplate(XElement el, Type type, LoadContext ctx)
        {
            var content = el.Elements().Where(c => !IsPropertyElement(c) && !Ignorable(c.Name.NamespaceName)).ToList();
            if (content.Count > 1) throw Error("DataTemplate takes a single root element", el);
            var snapshot = ctx.Stack.ToList();
            Func<object> load = null;
            if (content.Count == 1)
                load = () =>
                {
                    var tctx = ctx.ForTemplate(snapshot);
                    var o = Build(content[0], tctx);
                    if (o is BindableObject b && NameScope.GetNameScope(b) == null) NameScope.SetNameScope(b, tctx.Scope);
                    return o;
                };
            var ci = type.GetConstructor(new[] { typeof(Func<object>) });
            return load != null && ci != null ? ci.Invoke(new object[] { load }) : Activator.CreateInstance(type);
        }

        static object BuildSetter(XElement el, LoadContext ctx)
        {
            var sp = new XamlServiceProvider(ctx, el, null, null, el);
            var style = ctx.Stack.OfType<Style>().LastOrDefault();
            var pname = ((string)el.Attribute("Property"))?.Trim() ?? throw Error("Setter without Property", el);
            Type target = style?.TargetType; var name = pname;
            int dot = pname.LastIndexOf('.');
            if (dot > 0) { target = sp.Resolve(pname.Substring(0, dot)); name = pname.Substring(dot + 1); }
            if (target == null) throw Error($"Cannot resolve Setter property {pname}: no Style TargetType", el);
            var bp = BpField(target, name) ?? throw Error($"No property, bindable property, or event found for '{name}' on {target.Name}", el);
            var clr = ClrProperty(target, name);
            var setter = new Setter { Property = bp, TargetName = (string)el.Attribute("TargetName") };
            var vsp = new XamlServiceProvider(ctx, el, setter, bp, el);
            object value;
            var va = el.Attribute("Value");
            var ve = el.Elements().Where(c => !IsPropertyElement(c) || c.Name.LocalName.EndsWith(".Value")).ToList();
            if (va != null) value = Markup.IsMarkup(va.Value) ? Markup.Evaluate(va.Value, vsp) : Markup.Unescape(va.Value);
            else if (ve.Count > 0)
            {
                var nodes = IsPropertyElement(ve[0]) ? ve[0].Elements().ToList() : ve;
                value = nodes.Count == 1 ? Build(nodes[0], ctx) : ve[0].Value.Trim();
            }
            else value = el.Value.Trim();
            if (!(value is BindingBase) && !(value is DynamicResourceReference)) value = Coerce(value, bp.ReturnType, clr, name, target, vsp);
            setter.Value = value;
            return setter;
        }

        /// <summary>OnPlatform/OnIdiom become the value for Android / Phone (else Default), converted to x:TypeArguments.</summary>
        static object ReduceOn(XElement el, LoadContext ctx, bool idiom)
        {
            var targs = XAttr(el, "TypeArguments");
            var sp = new XamlServiceProvider(ctx, el, null, null, el);
            var t = targs == null ? typeof(object) : sp.Resolve(targs.Trim());
            var want = idiom ? "Phone" : "Android";
            object raw = null; bool found = false;
            void From(XAttribute a) { raw = Markup.IsMarkup(a.Value) ? Markup.Evaluate(a.Value, sp) : Markup.Unescape(a.Value); found = true; }
            void FromEl(XElement pe) { var n = pe.Elements().ToList(); raw = n.Count == 1 ? Build(n[0], ctx) : pe.Value.Trim(); found = true; }
            foreach (var key in new[] { want, "Default" })
            {
                if (found) break;
                var a = el.Attribute(key);
                if (a != null) { From(a); break; }
                var pe = el.Elements().FirstOrDefault(c => c.Name.LocalName.EndsWith("." + key));
                if (pe != null) { FromEl(pe); break; }
                if (idiom || key != want) continue;
                foreach (var on in el.Elements().SelectMany(c => c.Name.LocalName == "On" ? new[] { c } : c.Elements().Where(d => d.Name.LocalName == "On")))
                {
                    var plats = ((string)on.Attribute("Platform") ?? "").Split(',').Select(p => p.Trim());
                    if (!plats.Contains(want)) continue;
                    var va = on.Attribute("Value");
                    if (va != null) From(va);
                    else FromEl(on.Elements().FirstOrDefault(c => c.Name.LocalName == "On.Value") ?? on);
                    break;
                }
            }
            if (!found) return t.IsValueType ? Activator.CreateInstance(t) : null;
            return raw is BindingBase || raw is DynamicResourceReference ? raw : Coerce(raw, t, null, null, null, sp);
        }
    }
}
