// Stand-in for Android.Runtime (Mono.Android's JNI helpers, [Register], peer members) over the phone's handle table in Java.Interop.JavaSide.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Java.Interop;

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    public interface IJavaObject : IDisposable { IntPtr Handle { get; } }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; set; }
        public string Connector { get; set; }
        public bool DoNotGenerateAcw { get; set; }
        public int ApiSince { get; set; }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) { FullName = fullName; }
        public string FullName { get; }
        public bool IsApplication { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute { public bool AllMembers; public bool Conditional; }

    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType, bool isInterface) : base(jniPeerTypeName, managedPeerType, isInterface) { }
    }

    public static class JNINativeWrapper
    {
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    [StructLayout(LayoutKind.Explicit)]
    public struct JValue
    {
        [FieldOffset(0)] internal JniArgumentValue v;
        public JValue(bool value) : this() { v = new JniArgumentValue(value); }
        public JValue(int value) : this() { v = new JniArgumentValue(value); }
        public JValue(long value) : this() { v = new JniArgumentValue(value); }
        public JValue(float value) : this() { v = new JniArgumentValue(value); }
        public JValue(double value) : this() { v = new JniArgumentValue(value); }
        public JValue(IntPtr value) : this() { v = new JniArgumentValue(value); }
        public JValue(IJavaObject value) : this() { v = new JniArgumentValue(value == null ? IntPtr.Zero : value.Handle); }
    }

    public static class JNIEnv
    {
        sealed class MethodId { public string Name, Signature; }

        public static IntPtr NewString(string text) => text == null ? IntPtr.Zero : JavaSide.Handle(text);
        public static string GetString(IntPtr value, JniHandleOwnership transfer) => value == IntPtr.Zero ? null : JavaSide.Target(value)?.ToString();
        public static void DeleteLocalRef(IntPtr jobject) { }
        public static void DeleteGlobalRef(IntPtr jobject) { }
        public static IntPtr NewGlobalRef(IntPtr jobject) => jobject;
        public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;
        public static IntPtr FindClass(string classname) => JavaSide.Handle(JavaSide.FindClass(classname.Replace('.', '/')));
        public static IntPtr GetObjectClass(IntPtr jobject) => JavaSide.Handle(JavaSide.FindClass(JavaSide.ClassOf(jobject) ?? "java/lang/Object"));
        public static string GetClassNameFromInstance(IntPtr jobject) => (JavaSide.ClassOf(jobject) ?? "java/lang/Object").Replace('/', '.');
        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) => JavaSide.IsInstanceOf(obj, ((JniType)JavaSide.Target(clazz)).Name);
        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => JavaSide.Handle(new MethodId { Name = name, Signature = signature });
        public static IntPtr GetStaticMethodID(IntPtr kls, string name, string signature) => GetMethodID(kls, name, signature);

        static unsafe object Call(IntPtr jobject, IntPtr jmethod, JValue* parms)
        {
            var m = (MethodId)JavaSide.Target(jmethod);
            var types = JavaSide.ParamTypes(m.Signature);
            var args = new object[types.Count];
            for (int k = 0; k < args.Length; k++) args[k] = JavaSide.FromJni(types[k], parms[k].v);
            return JavaSide.Call(jobject, m.Name, m.Signature, args);
        }
        public static unsafe void CallVoidMethod(IntPtr jobject, IntPtr jmethod) => Call(jobject, jmethod, null);
        public static unsafe void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => Call(jobject, jmethod, parms);
        public static unsafe int CallIntMethod(IntPtr jobject, IntPtr jmethod) => Convert.ToInt32(Call(jobject, jmethod, null));
        public static unsafe int CallIntMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => Convert.ToInt32(Call(jobject, jmethod, parms));
        public static unsafe bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => (bool)Call(jobject, jmethod, parms);
        public static unsafe IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => JavaSide.Handle(Call(jobject, jmethod, parms));

        // Arrays are shared C# arrays: NewArray copies, CopyArray copies back and forth, GetArray converts elements to the wanted type.
        public static IntPtr NewArray<T>(T[] array) => array == null ? IntPtr.Zero : JavaSide.Handle(array.Select(e => (object)e is IJavaObject j ? (object)j : e).ToArray());
        public static IntPtr NewArray(byte[] array) => array == null ? IntPtr.Zero : JavaSide.Handle((byte[])array.Clone());
        public static IntPtr NewArray(int[] array) => array == null ? IntPtr.Zero : JavaSide.Handle((int[])array.Clone());
        public static IntPtr NewArray(string[] array) => array == null ? IntPtr.Zero : JavaSide.Handle((string[])array.Clone());
        public static void CopyArray(IntPtr src, byte[] dest) { if (src != IntPtr.Zero && dest != null) Array.Copy((Array)JavaSide.Target(src), dest, dest.Length); }
        public static void CopyArray(IntPtr src, int[] dest) { if (src != IntPtr.Zero && dest != null) Array.Copy((Array)JavaSide.Target(src), dest, dest.Length); }
        public static void CopyArray<T>(IntPtr src, T[] dest) { if (src != IntPtr.Zero && dest != null) { var a = GetArray(src, JniHandleOwnership.DoNotTransfer, typeof(T)); Array.Copy(a, dest, Math.Min(a.Length, dest.Length)); } }
        public static void CopyArray(byte[] src, IntPtr dest) { if (src != null && dest != IntPtr.Zero) Array.Copy(src, (Array)JavaSide.Target(dest), src.Length); }
        public static void CopyArray(int[] src, IntPtr dest) { if (src != null && dest != IntPtr.Zero) Array.Copy(src, (Array)JavaSide.Target(dest), src.Length); }
        public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
        {
            if (array_ptr == IntPtr.Zero) return null;
            var src = (Array)JavaSide.Target(array_ptr);
            var dest = Array.CreateInstance(element_type, src.Length);
            for (int k = 0; k < src.Length; k++)
            {
                var e = src.GetValue(k);
                dest.SetValue(e == null || element_type.IsInstanceOfType(e) ? e
                    : typeof(IJavaObject).IsAssignableFrom(element_type) ? Java.Lang.Object.GetObject(JavaSide.Handle(e), JniHandleOwnership.DoNotTransfer, element_type)
                    : Convert.ChangeType(e, element_type), k);
            }
            return dest;
        }
    }

    public static class InputStreamAdapter { public static IntPtr ToLocalJniHandle(Stream value) => JavaSide.Handle(value); }
    public static class OutputStreamAdapter { public static IntPtr ToLocalJniHandle(Stream value) => JavaSide.Handle(value); }
    public static class InputStreamInvoker { public static Stream FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => (Stream)JavaSide.Target(handle); }
    public static class OutputStreamInvoker { public static Stream FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => (Stream)JavaSide.Target(handle); }

    [Register("java/util/ArrayList", DoNotGenerateAcw = true)]
    public class JavaList : Java.Lang.Object, IList
    {
        readonly ArrayList _items = new ArrayList();
        public JavaList() { }
        public JavaList(IEnumerable items) { foreach (var i in items) _items.Add(i); }
        public static IntPtr ToLocalJniHandle(IList items) => items == null ? IntPtr.Zero : JavaSide.Handle(items);
        public static IList FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : JavaSide.Target(handle) as IList ?? new JavaList((IEnumerable)JavaSide.Target(handle));
        public object this[int index] { get => _items[index]; set => _items[index] = value; }
        public bool IsReadOnly => false; public bool IsFixedSize => false; public int Count => _items.Count;
        public object SyncRoot => this; public bool IsSynchronized => false;
        public int Add(object value) => _items.Add(value);
        public void Clear() => _items.Clear();
        public bool Contains(object value) => _items.Contains(value);
        public int IndexOf(object value) => _items.IndexOf(value);
        public void Insert(int index, object value) => _items.Insert(index, value);
        public void Remove(object value) => _items.Remove(value);
        public void RemoveAt(int index) => _items.RemoveAt(index);
        public void CopyTo(Array array, int index) => _items.CopyTo(array, index);
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    [Register("java/util/HashSet", DoNotGenerateAcw = true)]
    public class JavaSet : Java.Lang.Object, ICollection
    {
        readonly List<object> _items = new List<object>();
        public JavaSet() { }
        public JavaSet(IEnumerable items) { foreach (var i in items) if (!_items.Contains(i)) _items.Add(i); }
        public static IntPtr ToLocalJniHandle(ICollection items) => items == null ? IntPtr.Zero : JavaSide.Handle(items);
        public static ICollection FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : JavaSide.Target(handle) as ICollection ?? new JavaSet((IEnumerable)JavaSide.Target(handle));
        public int Count => _items.Count; public object SyncRoot => this; public bool IsSynchronized => false;
        public void Add(object item) { if (!_items.Contains(item)) _items.Add(item); }
        public void CopyTo(Array array, int index) => ((ICollection)_items).CopyTo(array, index);
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }
}
