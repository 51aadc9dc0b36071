// Stand-in for Java.Interop (JNI peer members, references, arguments) plus the phone's "JVM": a handle table and a routing table of C# replacements for Java classes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Android.Runtime;

namespace Java.Interop
{
    public interface IJavaPeerable : IDisposable
    {
        JniObjectReference PeerReference { get; }
        JniPeerMembers JniPeerMembers { get; }
    }

    public enum JniObjectReferenceType { Invalid, Local, Global, WeakGlobal }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle, JniObjectReferenceType type = JniObjectReferenceType.Local) { Handle = handle; Type = handle == IntPtr.Zero ? JniObjectReferenceType.Invalid : type; }
        public IntPtr Handle { get; }
        public JniObjectReferenceType Type { get; }
        public bool IsValid => Handle != IntPtr.Zero;
    }

    [StructLayout(LayoutKind.Explicit)]
    public struct JniArgumentValue
    {
        [FieldOffset(0)] internal bool z;
        [FieldOffset(0)] internal sbyte b;
        [FieldOffset(0)] internal char c;
        [FieldOffset(0)] internal short s;
        [FieldOffset(0)] internal int i;
        [FieldOffset(0)] internal long j;
        [FieldOffset(0)] internal float f;
        [FieldOffset(0)] internal double d;
        [FieldOffset(0)] internal IntPtr l;
        public JniArgumentValue(bool value) : this() { z = value; }
        public JniArgumentValue(sbyte value) : this() { b = value; }
        public JniArgumentValue(char value) : this() { c = value; }
        public JniArgumentValue(short value) : this() { s = value; }
        public JniArgumentValue(int value) : this() { i = value; }
        public JniArgumentValue(long value) : this() { j = value; }
        public JniArgumentValue(float value) : this() { f = value; }
        public JniArgumentValue(double value) : this() { d = value; }
        public JniArgumentValue(IntPtr value) : this() { l = value; }
        public JniArgumentValue(JniObjectReference value) : this() { l = value.Handle; }
        public JniArgumentValue(IJavaPeerable value) : this() { l = value == null ? IntPtr.Zero : value.PeerReference.Handle; }
    }

    /// <summary>A Java class as the JVM knows it (the target of a class reference).</summary>
    public sealed class JniType
    {
        internal JniType(string name) { Name = name; }
        public string Name { get; }
        public JniObjectReference PeerReference => new JniObjectReference(JavaSide.Handle(this), JniObjectReferenceType.Global);
        public override string ToString() => Name;
    }

    /// <summary>C# replacement of one Java class (the bound jar's code). Constructors are invoked as method "&lt;init&gt;" with self null and
    /// return the new Java object; static methods get self null; fields are read as "&lt;get&gt;name" and written as "&lt;set&gt;name".
    /// Arguments arrive as C# objects: string, bool, int, long, float, double, arrays, Java-side objects and stand-in Android objects.</summary>
    public interface IJavaClass
    {
        object Invoke(object self, string method, string signature, object[] args);
    }

    /// <summary>Marks an assembly as a Java library (a "jar" beside the app): its registrar type's static Register() is run once, when a
    /// Java class is first looked up, so the library's classes exist. Assemblies next to the app that carry it are loaded for that.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class JavaLibraryAttribute : Attribute
    {
        public JavaLibraryAttribute(Type registrar) { Registrar = registrar; }
        public Type Registrar { get; }
    }

    /// <summary>The phone's JVM: handles for Java objects, the routing table of Java-side replacements, and calls from the Java side into C# peers.</summary>
    public static class JavaSide
    {
        sealed class Entry { public object Target; public Java.Lang.Object Peer; public string Class; }
        sealed class Ref : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b) => ReferenceEquals(a, b);
            public int GetHashCode(object o) => RuntimeHelpers.GetHashCode(o);
        }

        static readonly object _lock = new object();
        static readonly Dictionary<IntPtr, Entry> _handles = new Dictionary<IntPtr, Entry>();
        static readonly Dictionary<object, IntPtr> _ids = new Dictionary<object, IntPtr>(new Ref());
        static readonly Dictionary<string, IJavaClass> _classes = new Dictionary<string, IJavaClass>();
        static readonly Dictionary<string, string[]> _supers = new Dictionary<string, string[]>();
        static readonly Dictionary<string, JniType> _types = new Dictionary<string, JniType>();
        static long _next = 0x10000;
        static readonly string[] FrameworkPrefixes = { "java/", "javax/", "android/", "androidx/", "dalvik/", "org/w3c/", "org/xml/", "org/json/", "mono/" };

        /// <summary>Makes a Java class exist: method calls the binding makes on it are run by <paramref name="impl"/> (null for a pure interface).
        /// <paramref name="supers"/> names its superclasses and interfaces (for instanceof checks).</summary>
        public static void Register(string jniClassName, IJavaClass impl, params string[] supers)
        {
            lock (_lock) { _classes[jniClassName] = impl; _supers[jniClassName] = supers ?? new string[0]; }
        }

        public static bool IsRegistered(string jniClassName) { lock (_lock) return _classes.ContainsKey(jniClassName); }

        /// <summary>Gives an object made on the Java side its handle and Java class.</summary>
        public static IntPtr NewObject(string jniClassName, object javaObject)
        {
            var h = Handle(javaObject);
            lock (_lock) _handles[h].Class = jniClassName;
            return h;
        }

        /// <summary>The handle of any object (string, array, Java-side object, C# peer); a new one if it has none yet.</summary>
        public static IntPtr Handle(object o)
        {
            if (o == null) return IntPtr.Zero;
            if (o is Java.Lang.Object jo && jo.Handle != IntPtr.Zero) return jo.Handle;
            if (o is Java.Lang.Throwable jt && jt.Handle != IntPtr.Zero) return jt.Handle;
            lock (_lock)
            {
                if (_ids.TryGetValue(o, out var h)) return h;
                h = new IntPtr(_next += 8);
                _ids[o] = h;
                _handles[h] = new Entry { Target = o, Peer = o as Java.Lang.Object, Class = ClassOfObject(o) };
                return h;
            }
        }

        internal static IntPtr NewPeer(object peer) => Handle(peer);

        internal static void SetPeer(IntPtr h, Java.Lang.Object peer)
        {
            lock (_lock) if (_handles.TryGetValue(h, out var e) && e.Peer == null) e.Peer = peer;
        }

        /// <summary>The Java object a handle stands for (a Java-side object, a string, an array or a stand-in Android object).</summary>
        public static object Target(IntPtr handle)
        {
            if (handle == IntPtr.Zero) return null;
            lock (_lock) return _handles.TryGetValue(handle, out var e) ? e.Target : throw new ArgumentException("Invalid JNI handle 0x" + handle.ToString("x"));
        }

        /// <summary>JNI name of the object's class, e.g. "org/alberix/upi/security/services/CLServices".</summary>
        public static string ClassOf(IntPtr handle)
        {
            if (handle == IntPtr.Zero) return null;
            lock (_lock) return _handles.TryGetValue(handle, out var e) ? e.Class : null;
        }

        internal static Java.Lang.Object PeerOf(IntPtr handle) { lock (_lock) return _handles.TryGetValue(handle, out var e) ? e.Peer : null; }

        static string ClassOfObject(object o)
        {
            switch (o)
            {
                case string _: return "java/lang/String";
                case JniType _: return "java/lang/Class";
                case Array a: return "[" + Sig(a.GetType().GetElementType());
                case System.IO.Stream _: return "java/io/InputStream";
            }
            for (var t = o.GetType(); t != null; t = t.BaseType)
            {
                var r = t.GetCustomAttribute<RegisterAttribute>(false);
                if (r != null) return r.Name;
            }
            return "java/lang/Object";
        }

        static string Sig(Type t) =>
            t == typeof(byte) || t == typeof(sbyte) ? "B" : t == typeof(int) ? "I" : t == typeof(long) ? "J" : t == typeof(bool) ? "Z" : t == typeof(char) ? "C"
            : t == typeof(short) ? "S" : t == typeof(float) ? "F" : t == typeof(double) ? "D" : t == typeof(string) ? "Ljava/lang/String;" : "Ljava/lang/Object;";

        /// <summary>Class reference (as FindClass): a class with no replacement and outside the framework fails like a missing jar.</summary>
        public static JniType FindClass(string jniClassName)
        {
            bool Known() => _classes.ContainsKey(jniClassName) || FrameworkPrefixes.Any(jniClassName.StartsWith) || jniClassName.StartsWith("[");
            lock (_lock) if (_types.TryGetValue(jniClassName, out var t)) return t;
            bool known; lock (_lock) known = Known();
            if (!known) LoadLibraries();
            lock (_lock)
            {
                if (_types.TryGetValue(jniClassName, out var t)) return t;
                if (!Known()) throw new Java.Lang.NoClassDefFoundError(jniClassName.Replace('/', '.'));
                return _types[jniClassName] = new JniType(jniClassName);
            }
        }

        static readonly HashSet<Assembly> _libraries = new HashSet<Assembly>();
        static bool _folderScanned;

        /// <summary>Runs the registrars of Java libraries ([assembly: JavaLibrary]) among loaded assemblies and the assemblies beside the app.</summary>
        public static void LoadLibraries()
        {
            lock (_libraries)
            {
                if (!_folderScanned)
                {
                    _folderScanned = true;
                    var loaded = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
                    var marker = System.Text.Encoding.ASCII.GetBytes(nameof(JavaLibraryAttribute));
                    foreach (var f in System.IO.Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                    {
                        if (loaded.Contains(System.IO.Path.GetFileNameWithoutExtension(f))) continue;
                        try { if (Contains(System.IO.File.ReadAllBytes(f), marker)) Assembly.LoadFrom(f); } catch (Exception) { }
                    }
                }
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (a.IsDynamic || !_libraries.Add(a)) continue;
                    foreach (var lib in a.GetCustomAttributes<JavaLibraryAttribute>())
                        lib.Registrar.GetMethod("Register", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)?.Invoke(null, null);
                }
            }
        }

        static bool Contains(byte[] data, byte[] marker)
        {
            for (int i = Array.IndexOf(data, marker[0]); i >= 0 && i <= data.Length - marker.Length; i = Array.IndexOf(data, marker[0], i + 1))
            {
                int k = 0;
                while (k < marker.Length && data[i + k] == marker[k]) k++;
                if (k == marker.Length) return true;
            }
            return false;
        }

        static IJavaClass ImplFor(string cls)
        {
            if (cls == null) return null;
            bool registered; lock (_lock) registered = _classes.ContainsKey(cls);
            if (!registered && !FrameworkPrefixes.Any(cls.StartsWith)) LoadLibraries();
            lock (_lock)
            {
                for (var c = cls; c != null;)
                {
                    if (_classes.TryGetValue(c, out var impl) && impl != null) return impl;
                    c = _supers.TryGetValue(c, out var s) ? s.FirstOrDefault() : null;
                }
                return null;
            }
        }

        /// <summary>instanceof: the object's class or one of its supers, or (for a C# peer) a registered type or interface it derives from.</summary>
        public static bool IsInstanceOf(IntPtr handle, string jniClassName)
        {
            if (handle == IntPtr.Zero) return false;
            if (jniClassName == "java/lang/Object") return true;
            var seen = new HashSet<string>(); var todo = new Stack<string>(); todo.Push(ClassOf(handle));
            while (todo.Count > 0)
            {
                var c = todo.Pop();
                if (c == null || !seen.Add(c)) continue;
                if (c == jniClassName) return true;
                lock (_lock) if (_supers.TryGetValue(c, out var s)) foreach (var x in s) todo.Push(x);
            }
            var target = Target(handle);
            var peer = PeerOf(handle) ?? target;
            if (peer == null) return false;
            var type = peer.GetType();
            return type.GetInterfaces().Concat(Bases(type)).Any(t => t.GetCustomAttribute<RegisterAttribute>(false)?.Name == jniClassName);
        }

        static IEnumerable<Type> Bases(Type t) { for (; t != null; t = t.BaseType) yield return t; }

        // ---- calls from the binding (C#) into Java ----

        internal static unsafe object[] ReadArgs(string signature, JniArgumentValue* p)
        {
            var types = ParamTypes(signature);
            var args = new object[types.Count];
            for (int k = 0; k < args.Length; k++) args[k] = p == null ? null : FromJni(types[k], p[k]);
            return args;
        }

        internal static object FromJni(string type, JniArgumentValue v)
        {
            switch (type[0])
            {
                case 'Z': return v.z;
                case 'B': return v.b;
                case 'C': return v.c;
                case 'S': return v.s;
                case 'I': return v.i;
                case 'J': return v.j;
                case 'F': return v.f;
                case 'D': return v.d;
                default: return Target(v.l);
            }
        }

        internal static List<string> ParamTypes(string signature)
        {
            var list = new List<string>();
            int i = signature.IndexOf('(') + 1, end = signature.IndexOf(')');
            while (i > 0 && i < end)
            {
                int start = i;
                while (signature[i] == '[') i++;
                if (signature[i] == 'L') i = signature.IndexOf(';', i);
                i++;
                list.Add(signature.Substring(start, i - start));
            }
            return list;
        }

        internal static string ReturnType(string signature) => signature.Substring(signature.IndexOf(')') + 1);

        internal static void Split(string encodedMember, out string name, out string signature)
        {
            int dot = encodedMember.IndexOf('.');
            name = encodedMember.Substring(0, dot); signature = encodedMember.Substring(dot + 1);
        }

        internal static object InvokeJava(string declaringClass, IntPtr self, string name, string signature, object[] args)
        {
            var cls = self != IntPtr.Zero ? ClassOf(self) ?? declaringClass : declaringClass;
            var impl = ImplFor(cls) ?? ImplFor(declaringClass);
            if (impl == null)
            {
                FindClass(declaringClass);   // throws NoClassDefFoundError for a class that no jar provides
                if (self != IntPtr.Zero && (PeerOf(self) != null || !(Target(self) is string))) return CallPeer(self, name, signature, args);
                throw new Java.Lang.NoSuchMethodError(declaringClass.Replace('/', '.') + "." + name + signature);
            }
            return impl.Invoke(self == IntPtr.Zero ? null : Target(self), name, signature, args);
        }

        internal static object CreateJava(string cls, string signature, object[] args)
        {
            var impl = ImplFor(cls);
            if (impl == null) { FindClass(cls); throw new Java.Lang.NoSuchMethodError(cls.Replace('/', '.') + ".<init>" + signature); }
            var obj = impl.Invoke(null, "<init>", signature, args);
            return obj;
        }

        // ---- calls from the Java side into C# (peers and stand-in Android objects) ----

        /// <summary>Calls Java method <paramref name="name"/><paramref name="signature"/> on an object, as Java code would: a Java-side object runs its
        /// replacement; a C# peer (e.g. an activity implementing a bound interface) runs its [Register]ed method through the binding's connector.</summary>
        public static object Call(object target, string name, string signature, params object[] args)
        {
            var h = target is IntPtr p ? p : Handle(target);
            if (h == IntPtr.Zero) throw new Java.Lang.NullPointerException("Attempt to invoke " + name + signature + " on a null object reference");
            var impl = ImplFor(ClassOf(h));
            var javaObject = Target(h);
            if (impl != null && !(javaObject is Java.Lang.Object)) return impl.Invoke(javaObject, name, signature, args ?? new object[0]);
            return CallPeer(h, name, signature, args ?? new object[0]);
        }

        /// <summary>Calls a static Java method of a class (registered replacement, or a [Register]ed static C# method).</summary>
        public static object CallStatic(string jniClassName, string name, string signature, params object[] args)
        {
            var impl = ImplFor(jniClassName);
            if (impl == null) { FindClass(jniClassName); throw new Java.Lang.NoSuchMethodError(jniClassName + "." + name + signature); }
            return impl.Invoke(null, name, signature, args ?? new object[0]);
        }

        static object CallPeer(IntPtr h, string name, string signature, object[] args)
        {
            object peer = (object)PeerOf(h) ?? Target(h);
            var type = peer.GetType();
            foreach (var (m, reg) in RegisteredMethods(type))
            {
                if (reg.Name != name || reg.Signature != signature) continue;
                var connector = reg.Connector;
                if (!string.IsNullOrEmpty(connector))
                {
                    var parts = connector.Split(new[] { ':' }, 2);
                    var holder = parts.Length > 1 ? Type.GetType(parts[1].Trim()) ?? FindType(parts[1]) : m.DeclaringType;
                    var getter = holder?.GetMethod(parts[0], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                    if (getter != null && getter.Invoke(null, null) is Delegate d)
                    {
                        var ps = d.Method.GetParameters();
                        var call = new object[ps.Length];
                        call[0] = IntPtr.Zero; call[1] = h;
                        for (int k = 2; k < ps.Length; k++) call[k] = ToJni(ps[k].ParameterType, args[k - 2]);
                        var r = d.DynamicInvoke(call);
                        return r is IntPtr rp && ReturnType(signature) != "V" ? Target(rp) : r;
                    }
                }
                var mps = m.GetParameters();
                var margs = new object[mps.Length];
                for (int k = 0; k < mps.Length; k++) margs[k] = ToManaged(mps[k].ParameterType, args[k]);
                return m.Invoke(m.IsStatic ? null : peer, margs);
            }
            throw new Java.Lang.NoSuchMethodError(ClassOf(h) + "." + name + signature);
        }

        static object ToJni(Type t, object v)
        {
            if (t == typeof(IntPtr)) return v is IntPtr p ? p : Handle(v);
            if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            return t.IsInstanceOfType(v) ? v : Convert.ChangeType(v, t);
        }

        static object ToManaged(Type t, object v)
        {
            if (v == null || t.IsInstanceOfType(v)) return v;
            if (typeof(IJavaObject).IsAssignableFrom(t)) return Java.Lang.Object.GetObject(Handle(v), JniHandleOwnership.DoNotTransfer, t);
            if (t.IsEnum) return Enum.ToObject(t, v);
            return Convert.ChangeType(v, t);
        }

        static readonly Dictionary<Type, List<(MethodInfo, RegisterAttribute)>> _methods = new Dictionary<Type, List<(MethodInfo, RegisterAttribute)>>();

        static List<(MethodInfo, RegisterAttribute)> RegisteredMethods(Type type)
        {
            lock (_methods)
            {
                if (_methods.TryGetValue(type, out var list)) return list;
                list = new List<(MethodInfo, RegisterAttribute)>();
                const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                foreach (var t in Bases(type).Concat(type.GetInterfaces()))
                    foreach (var m in t.GetMethods(all))
                    {
                        var reg = m.GetCustomAttribute<RegisterAttribute>(false);
                        if (reg == null) continue;
                        var impl = m;
                        if (t.IsInterface && !type.IsInterface)
                        {
                            var map = type.GetInterfaceMap(t);
                            impl = map.TargetMethods[Array.IndexOf(map.InterfaceMethods, m)];
                        }
                        list.Add((impl, reg));
                    }
                return _methods[type] = list;
            }
        }

        static readonly Dictionary<string, Type> _registeredTypes = new Dictionary<string, Type>();

        static Type FindType(string assemblyQualified)
        {
            var name = assemblyQualified.Split(',')[0].Trim();
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name, false)).FirstOrDefault(t => t != null);
        }

        /// <summary>The managed type bound to a Java class name ([Register] on a class), used to make C# peers of Java-side objects.</summary>
        internal static Type ManagedTypeFor(string jniClassName)
        {
            if (jniClassName == null) return null;
            lock (_registeredTypes)
            {
                if (_registeredTypes.TryGetValue(jniClassName, out var t)) return t;
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                    foreach (var x in types)
                        if (x.IsClass && !x.IsAbstract && x.GetCustomAttribute<RegisterAttribute>(false)?.Name == jniClassName && !x.Name.EndsWith("Invoker")) t = x;
                }
                return _registeredTypes[jniClassName] = t;
            }
        }

        internal static object MakePeer(IntPtr handle, Type wanted)
        {
            var existing = PeerOf(handle);
            if (existing != null && wanted.IsInstanceOfType(existing)) return existing;
            var target = Target(handle);
            if (wanted.IsInstanceOfType(target)) return target;
            var type = ManagedTypeFor(ClassOf(handle));
            if (type == null || !wanted.IsAssignableFrom(type))
            {
                type = wanted;
                if (type.IsInterface || type.IsAbstract)
                    type = type.Assembly.GetType(type.FullName + "Invoker", false) ?? throw new InvalidCastException("No invoker for " + wanted.FullName);
            }
            var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null)
                ?? throw new InvalidCastException("Type " + type.FullName + " cannot wrap a Java object");
            var peer = ctor.Invoke(new object[] { handle, JniHandleOwnership.DoNotTransfer });
            if (peer is Java.Lang.Object jo) SetPeer(handle, jo);
            return peer;
        }
    }

    public class JniPeerMembers
    {
        JniType _type;

        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType, bool isInterface = false)
        {
            JniPeerTypeName = jniPeerTypeName; ManagedPeerType = managedPeerType;
            InstanceMethods = new JniInstanceMethods(this); StaticMethods = new JniStaticMethods(this);
            InstanceFields = new JniInstanceFields(this); StaticFields = new JniStaticFields(this);
        }

        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType => _type ?? (_type = JavaSide.FindClass(JniPeerTypeName));
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticMethods StaticMethods { get; }
        public JniInstanceFields InstanceFields { get; }
        public JniStaticFields StaticFields { get; }

        static IntPtr H(IJavaPeerable self) => self == null ? IntPtr.Zero : self.PeerReference.Handle;
        static JniObjectReference R(object o) => new JniObjectReference(JavaSide.Handle(o));

        public sealed unsafe class JniInstanceMethods
        {
            readonly JniPeerMembers m;
            internal JniInstanceMethods(JniPeerMembers members) { m = members; }
            object Call(string id, IJavaPeerable self, JniArgumentValue* p)
            {
                JavaSide.Split(id, out var name, out var sig);
                return JavaSide.InvokeJava(m.JniPeerTypeName, H(self), name, sig, JavaSide.ReadArgs(sig, p));
            }

            public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
            {
                var obj = JavaSide.CreateJava(m.JniPeerTypeName, constructorSignature, JavaSide.ReadArgs(constructorSignature, parameters));
                return new JniObjectReference(JavaSide.NewObject(m.JniPeerTypeName, obj));
            }
            public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) { }

            public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Call(encodedMember, self, parameters);
            public void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Call(encodedMember, self, parameters);
            public void InvokeNonvirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Call(encodedMember, self, parameters);
            public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => R(Call(encodedMember, self, parameters));
            public JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => R(Call(encodedMember, self, parameters));
            public JniObjectReference InvokeNonvirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => R(Call(encodedMember, self, parameters));
            public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (bool)Call(encodedMember, self, parameters);
            public bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (bool)Call(encodedMember, self, parameters);
            public bool InvokeNonvirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (bool)Call(encodedMember, self, parameters);
            public int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Convert.ToInt32(Call(encodedMember, self, parameters));
            public int InvokeAbstractInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Convert.ToInt32(Call(encodedMember, self, parameters));
            public long InvokeVirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Convert.ToInt64(Call(encodedMember, self, parameters));
        }

        public sealed unsafe class JniStaticMethods
        {
            readonly JniPeerMembers m;
            internal JniStaticMethods(JniPeerMembers members) { m = members; }
            object Call(string id, JniArgumentValue* p)
            {
                JavaSide.Split(id, out var name, out var sig);
                return JavaSide.InvokeJava(m.JniPeerTypeName, IntPtr.Zero, name, sig, JavaSide.ReadArgs(sig, p));
            }
            public void InvokeVoidMethod(string encodedMember, JniArgumentValue* parameters) => Call(encodedMember, parameters);
            public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => R(Call(encodedMember, parameters));
            public bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* parameters) => (bool)Call(encodedMember, parameters);
            public int InvokeInt32Method(string encodedMember, JniArgumentValue* parameters) => Convert.ToInt32(Call(encodedMember, parameters));
        }

        public sealed class JniInstanceFields
        {
            readonly JniPeerMembers m;
            internal JniInstanceFields(JniPeerMembers members) { m = members; }
            object Get(string id, IJavaPeerable self) { JavaSide.Split(id, out var n, out var s); return JavaSide.InvokeJava(m.JniPeerTypeName, H(self), "<get>" + n, s, new object[0]); }
            void Set(string id, IJavaPeerable self, object v) { JavaSide.Split(id, out var n, out var s); JavaSide.InvokeJava(m.JniPeerTypeName, H(self), "<set>" + n, s, new[] { v }); }
            public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self) => R(Get(encodedMember, self));
            public int GetInt32Value(string encodedMember, IJavaPeerable self) => Convert.ToInt32(Get(encodedMember, self));
            public bool GetBooleanValue(string encodedMember, IJavaPeerable self) => (bool)Get(encodedMember, self);
            public void SetValue(string encodedMember, IJavaPeerable self, JniObjectReference value) => Set(encodedMember, self, JavaSide.Target(value.Handle));
            public void SetValue(string encodedMember, IJavaPeerable self, int value) => Set(encodedMember, self, value);
            public void SetValue(string encodedMember, IJavaPeerable self, bool value) => Set(encodedMember, self, value);
        }

        public sealed class JniStaticFields
        {
            readonly JniPeerMembers m;
            internal JniStaticFields(JniPeerMembers members) { m = members; }
            object Get(string id) { JavaSide.Split(id, out var n, out var s); return JavaSide.InvokeJava(m.JniPeerTypeName, IntPtr.Zero, "<get>" + n, s, new object[0]); }
            public JniObjectReference GetObjectValue(string encodedMember) => R(Get(encodedMember));
            public int GetInt32Value(string encodedMember) => Convert.ToInt32(Get(encodedMember));
        }
    }
}
