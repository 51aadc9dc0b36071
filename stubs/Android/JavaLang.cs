// Stand-in for Java.Lang, Java.IO, Java.Util, Java.Security, Javax.Crypto, Org.W3c.Dom and Org.Xml.Sax as the app and its binding call them; files are rooted in the phone's data folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Android.Runtime;
using Java.Interop;
using Xamarin.Forms.Headless;

namespace Java.Lang
{
    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public class Object : IJavaObject, IJavaPeerable
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));
        IntPtr _handle;

        public Object() { _handle = JavaSide.NewPeer(this); }
        public Object(IntPtr handle, JniHandleOwnership transfer) { if (handle != IntPtr.Zero) SetHandle(handle, transfer); }

        public IntPtr Handle => _handle;
        public JniObjectReference PeerReference => new JniObjectReference(_handle);
        public virtual JniPeerMembers JniPeerMembers => _members;
        protected virtual IntPtr ThresholdClass => JniPeerMembers.JniPeerType.PeerReference.Handle;
        protected virtual Type ThresholdType => GetType();

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer) { _handle = value; JavaSide.SetPeer(value, this); }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => (T)GetObject(handle, transfer, typeof(T));
        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => GetObject<T>(handle, transfer);
        public static IJavaObject GetObject(IntPtr handle, JniHandleOwnership transfer, Type type = null) =>
            handle == IntPtr.Zero ? null : (IJavaObject)JavaSide.MakePeer(handle, type ?? typeof(Object));

        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { }

        public override string ToString()
        {
            var t = _handle == IntPtr.Zero ? null : JavaSide.Target(_handle);
            return t != null && !ReferenceEquals(t, this) ? t.ToString() : base.ToString();
        }

    }

    [Register("java/lang/Throwable", DoNotGenerateAcw = true)]
    public class Throwable : System.Exception, IJavaObject, IJavaPeerable
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Throwable", typeof(Throwable));
        IntPtr _handle;

        public Throwable() { _handle = JavaSide.NewPeer(this); }
        public Throwable(string message) : base(message) { _handle = JavaSide.NewPeer(this); }
        public Throwable(string message, Throwable cause) : base(message, cause) { _handle = JavaSide.NewPeer(this); }
        public Throwable(IntPtr handle, JniHandleOwnership transfer) : base(handle == IntPtr.Zero ? null : JavaSide.Target(handle)?.ToString()) { if (handle != IntPtr.Zero) SetHandle(handle, transfer); }

        public IntPtr Handle => _handle;
        public JniObjectReference PeerReference => new JniObjectReference(_handle);
        public virtual JniPeerMembers JniPeerMembers => _members;
        protected virtual IntPtr ThresholdClass => JniPeerMembers.JniPeerType.PeerReference.Handle;
        protected virtual Type ThresholdType => GetType();
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer) { _handle = value; }
        public void Dispose() { Dispose(true); }
        protected virtual void Dispose(bool disposing) { }
        public virtual string LocalizedMessage => Message;
    }

    [Register("java/lang/Exception", DoNotGenerateAcw = true)]
    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        public Exception(string message, Throwable cause) : base(message, cause) { }
        protected Exception(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
    [Register("java/lang/RuntimeException", DoNotGenerateAcw = true)]
    public class RuntimeException : Exception { public RuntimeException() { } public RuntimeException(string m) : base(m) { } protected RuntimeException(IntPtr h, JniHandleOwnership t) : base(h, t) { } }
    [Register("java/lang/SecurityException", DoNotGenerateAcw = true)]
    public class SecurityException : RuntimeException { public SecurityException(string m) : base(m) { } }
    [Register("java/lang/IllegalArgumentException", DoNotGenerateAcw = true)]
    public class IllegalArgumentException : RuntimeException { public IllegalArgumentException(string m) : base(m) { } }
    [Register("java/lang/IllegalStateException", DoNotGenerateAcw = true)]
    public class IllegalStateException : RuntimeException { public IllegalStateException(string m) : base(m) { } }
    [Register("java/lang/NullPointerException", DoNotGenerateAcw = true)]
    public class NullPointerException : RuntimeException { public NullPointerException(string m) : base(m) { } }
    [Register("java/lang/ReflectiveOperationException", DoNotGenerateAcw = true)]
    public class ReflectiveOperationException : Exception { public ReflectiveOperationException(string m) : base(m) { } }
    [Register("java/lang/ClassNotFoundException", DoNotGenerateAcw = true)]
    public class ClassNotFoundException : ReflectiveOperationException { public ClassNotFoundException(string m) : base(m) { } }
    [Register("java/lang/Error", DoNotGenerateAcw = true)]
    public class Error : Throwable { public Error(string m) : base(m) { } public Error(string m, Throwable cause) : base(m, cause) { } }
    [Register("java/lang/LinkageError", DoNotGenerateAcw = true)]
    public class LinkageError : Error { public LinkageError(string m) : base(m) { } public LinkageError(string m, Throwable cause) : base(m, cause) { } }
    /// <summary>What a class whose jar is missing throws (caused by ClassNotFoundException, as on Android).</summary>
    [Register("java/lang/NoClassDefFoundError", DoNotGenerateAcw = true)]
    public class NoClassDefFoundError : LinkageError { public NoClassDefFoundError(string className) : base("Failed resolution of: L" + className.Replace('.', '/') + ";", new ClassNotFoundException("Didn't find class \"" + className + "\"")) { } }
    [Register("java/lang/NoSuchMethodError", DoNotGenerateAcw = true)]
    public class NoSuchMethodError : LinkageError { public NoSuchMethodError(string m) : base(m) { } }

    public interface ICharSequence : IJavaObject, IEnumerable<char>
    {
        char CharAt(int index);
        int Length();
        ICharSequence SubSequenceFormatted(int start, int end);
        string ToString();
    }

    public interface ICloneable : IJavaObject { }

    [Register("java/lang/String", DoNotGenerateAcw = true)]
    public sealed class String : Object, ICharSequence
    {
        readonly string _value;
        public String(string value) { _value = value ?? ""; }
        internal String(IntPtr h, JniHandleOwnership t) : base(h, t) { _value = JavaSide.Target(h)?.ToString() ?? ""; }
        public char CharAt(int index) => _value[index];
        public int Length() => _value.Length;
        public ICharSequence SubSequenceFormatted(int start, int end) => new String(_value.Substring(start, end - start));
        public override string ToString() => _value;
        public IEnumerator<char> GetEnumerator() => _value.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => _value.GetEnumerator();
    }

    [Register("java/lang/Number", DoNotGenerateAcw = true)]
    public abstract class Number : Object
    {
        protected Number() { }
        protected Number(IntPtr h, JniHandleOwnership t) : base(h, t) { }
        public abstract int IntValue();
    }

    [Register("java/lang/Integer", DoNotGenerateAcw = true)]
    public sealed class Integer : Number
    {
        readonly int _value;
        public Integer(int value) { _value = value; }
        internal Integer(IntPtr h, JniHandleOwnership t) : base(h, t) { _value = Convert.ToInt32(JavaSide.Target(h) is Integer i ? i._value : JavaSide.Target(h)); }
        public override int IntValue() => _value;
        public override string ToString() => _value.ToString();
        public static explicit operator int(Integer value) => value._value;
    }

    [Register("java/lang/Process", DoNotGenerateAcw = true)]
    public class Process : Object
    {
        readonly byte[] _out;
        internal Process(string output, int exit) { _out = Encoding.UTF8.GetBytes(output); ExitCode = exit; }
        internal int ExitCode { get; }
        public Stream InputStream => new MemoryStream(_out, false);
        public Stream ErrorStream => new MemoryStream();
        public Stream OutputStream => Stream.Null;
        public int WaitFor() => ExitCode;
        public int ExitValue() => ExitCode;
        public void Destroy() { }
    }

    /// <summary>Runs the few shell commands an app may try. The phone is a plain unrooted one: `which` finds a program only when it exists under
    /// the data folder (e.g. &lt;data&gt;/system/xbin/su); `su` runs only if present; anything else is not installed.</summary>
    [Register("java/lang/Runtime", DoNotGenerateAcw = true)]
    public class Runtime : Object
    {
        static readonly Runtime _runtime = new Runtime();
        static readonly string[] Path = { "/sbin", "/system/sbin", "/system/bin", "/system/xbin", "/vendor/bin", "/odm/bin", "/su/bin", "/data/local/xbin", "/data/local/bin" };
        Runtime() { }
        public static Runtime GetRuntime() => _runtime;
        public Process Exec(string command) => Exec(command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        public Process Exec(string[] cmdarray)
        {
            var prog = cmdarray[0];
            var name = prog.Substring(prog.LastIndexOf('/') + 1);
            bool Exists(string p) => new Java.IO.File(p).Exists();
            if (name == "which" && (prog == "which" || Exists(prog) || Path.Any(d => prog == d + "/which")))
            {
                var found = cmdarray.Skip(1).Select(a => Path.Select(d => d + "/" + a).FirstOrDefault(Exists)).Where(p => p != null).ToList();
                return new Process(string.Concat(found.Select(f => f + "\n")), found.Count == cmdarray.Length - 1 ? 0 : 1);
            }
            if (prog.Contains("/") ? Exists(prog) : Path.Any(d => Exists(d + "/" + prog))) return new Process("", 0);
            throw new Java.IO.IOException("Cannot run program \"" + prog + "\": error=2, No such file or directory");
        }
    }
}

namespace Java.IO
{
    [Register("java/io/IOException", DoNotGenerateAcw = true)]
    public class IOException : Java.Lang.Exception { public IOException() { } public IOException(string m) : base(m) { } protected IOException(IntPtr h, JniHandleOwnership t) : base(h, t) { } }
    [Register("java/io/FileNotFoundException", DoNotGenerateAcw = true)]
    public class FileNotFoundException : IOException { public FileNotFoundException(string m) : base(m) { } }

    /// <summary>A file on the phone: phone paths ("/sdcard/x", "/system/xbin/su") live under the data folder; host paths already under it stay as they are.</summary>
    [Register("java/io/File", DoNotGenerateAcw = true)]
    public class File : Java.Lang.Object
    {
        public File(string pathname) { AbsolutePath = ToHost(pathname); }
        public File(File parent, string child) : this(System.IO.Path.Combine(parent.AbsolutePath, child)) { }
        public File(string parent, string child) : this(System.IO.Path.Combine(ToHost(parent), child)) { }

        internal static string ToHost(string path)
        {
            var data = PhoneSettings.DataFolder.TrimEnd('/');
            if (string.IsNullOrEmpty(path)) return data;
            if (path == data || path.StartsWith(data + "/")) return path;
            return data + (path.StartsWith("/") ? "" : "/") + path;
        }

        public string AbsolutePath { get; }
        public string Path => AbsolutePath;
        public string CanonicalPath => System.IO.Path.GetFullPath(AbsolutePath);
        public string Name => System.IO.Path.GetFileName(AbsolutePath.TrimEnd('/'));
        public string Parent => System.IO.Path.GetDirectoryName(AbsolutePath.TrimEnd('/'));
        public File ParentFile => new File(Parent);
        public bool IsDirectory => Directory.Exists(AbsolutePath);
        public bool IsFile => System.IO.File.Exists(AbsolutePath);
        public bool Exists() => System.IO.File.Exists(AbsolutePath) || Directory.Exists(AbsolutePath);
        public bool Mkdir() { if (Exists() || !Directory.Exists(Parent)) return false; Directory.CreateDirectory(AbsolutePath); return true; }
        public bool Mkdirs() { if (Exists()) return false; Directory.CreateDirectory(AbsolutePath); return true; }
        public bool Delete() { if (System.IO.File.Exists(AbsolutePath)) System.IO.File.Delete(AbsolutePath); else if (Directory.Exists(AbsolutePath)) Directory.Delete(AbsolutePath); else return false; return true; }
        public long Length() => System.IO.File.Exists(AbsolutePath) ? new FileInfo(AbsolutePath).Length : 0;
        public File[] ListFiles() => Directory.Exists(AbsolutePath) ? Directory.GetFileSystemEntries(AbsolutePath).Select(p => new File(p)).ToArray() : null;
        public override string ToString() => AbsolutePath;
    }

    [Register("java/io/OutputStream", DoNotGenerateAcw = true)]
    public abstract class OutputStream : Java.Lang.Object
    {
        protected OutputStream() { }
        protected OutputStream(IntPtr h, JniHandleOwnership t) : base(h, t) { }
        public abstract void Write(int oneByte);
        public virtual void Write(byte[] buffer) => Write(buffer, 0, buffer.Length);
        public virtual void Write(byte[] buffer, int offset, int count) { for (int i = 0; i < count; i++) Write(buffer[offset + i]); }
        public virtual void Flush() { }
        public virtual void Close() { }
    }

    [Register("java/io/ByteArrayOutputStream", DoNotGenerateAcw = true)]
    public class ByteArrayOutputStream : OutputStream
    {
        readonly MemoryStream _buffer = new MemoryStream();
        public ByteArrayOutputStream() { }
        protected ByteArrayOutputStream(IntPtr h, JniHandleOwnership t) : base(h, t) { }
        public override void Write(int oneByte) => _buffer.WriteByte((byte)oneByte);
        public virtual byte[] ToByteArray() => _buffer.ToArray();
        public virtual int Size() => (int)_buffer.Length;
    }

    [Register("java/io/FileOutputStream", DoNotGenerateAcw = true)]
    public class FileOutputStream : OutputStream
    {
        readonly FileStream _file;
        public FileOutputStream(File file) { _file = new FileStream(file.AbsolutePath, FileMode.Create); }
        public FileOutputStream(string path) : this(new File(path)) { }
        public override void Write(int oneByte) => _file.WriteByte((byte)oneByte);
        public override void Write(byte[] buffer, int offset, int count) => _file.Write(buffer, offset, count);
        public override void Flush() => _file.Flush();
        public override void Close() => _file.Dispose();
    }

    [Register("java/io/Reader", DoNotGenerateAcw = true)]
    public abstract class Reader : Java.Lang.Object { internal abstract TextReader Text { get; } public virtual void Close() => Text.Dispose(); }
    [Register("java/io/InputStreamReader", DoNotGenerateAcw = true)]
    public class InputStreamReader : Reader { readonly StreamReader _r; public InputStreamReader(Stream stream) { _r = new StreamReader(stream); } internal override TextReader Text => _r; }
    [Register("java/io/BufferedReader", DoNotGenerateAcw = true)]
    public class BufferedReader : Reader { readonly Reader _in; public BufferedReader(Reader reader) { _in = reader; } internal override TextReader Text => _in.Text; public virtual string ReadLine() => Text.ReadLine(); }
}

namespace Java.Util
{
    public interface IIterator : IJavaObject { bool HasNext { get; } Java.Lang.Object Next(); void Remove(); }
}

namespace Java.Util.Concurrent
{
    /// <summary>Placeholder: the app imports this namespace without using a member.</summary>
    public sealed class TimeUnit : Java.Lang.Object { TimeUnit() { } }
}

namespace Java.Net
{
    /// <summary>Placeholder: the app imports this namespace without using a member.</summary>
    public sealed class URL : Java.Lang.Object { public URL(string spec) { Spec = spec; } public string Spec { get; } }
}

namespace Java.Security
{
    public interface IKey : IJavaObject { string Algorithm { get; } byte[] GetEncoded(); }

    [Register("java/security/MessageDigest", DoNotGenerateAcw = true)]
    public class MessageDigest : Java.Lang.Object
    {
        readonly HashAlgorithm _hash; readonly MemoryStream _data = new MemoryStream();
        MessageDigest(HashAlgorithm hash) { _hash = hash; }
        public static MessageDigest GetInstance(string algorithm)
        {
            switch (algorithm.ToUpperInvariant().Replace("-", ""))
            {
                case "SHA256": return new MessageDigest(SHA256.Create());
                case "SHA1": case "SHA": return new MessageDigest(SHA1.Create());
                case "SHA512": return new MessageDigest(SHA512.Create());
                case "MD5": return new MessageDigest(MD5.Create());
                default: throw new NoSuchAlgorithmException(algorithm + " MessageDigest not available");
            }
        }
        public void Update(byte[] input) => _data.Write(input, 0, input.Length);
        public byte[] Digest() { var r = _hash.ComputeHash(_data.ToArray()); _data.SetLength(0); return r; }
        public byte[] Digest(byte[] input) { Update(input); return Digest(); }
    }

    [Register("java/security/GeneralSecurityException", DoNotGenerateAcw = true)]
    public class GeneralSecurityException : Java.Lang.Exception { public GeneralSecurityException(string m) : base(m) { } }
    [Register("java/security/NoSuchAlgorithmException", DoNotGenerateAcw = true)]
    public class NoSuchAlgorithmException : GeneralSecurityException { public NoSuchAlgorithmException(string m) : base(m) { } }
}

namespace Java.Security.Spec
{
    public interface IAlgorithmParameterSpec : IJavaObject { }
    public interface IKeySpec : IJavaObject { }
}

namespace Javax.Crypto
{
    public enum CipherMode { EncryptMode = 1, DecryptMode = 2 }

    [Register("javax/crypto/Cipher", DoNotGenerateAcw = true)]
    public class Cipher : Java.Lang.Object
    {
        readonly string _transformation; SymmetricAlgorithm _alg; CipherMode _mode;
        Cipher(string transformation) { _transformation = transformation; }
        public static Cipher GetInstance(string transformation)
        {
            var algo = transformation.Split('/')[0].ToUpperInvariant();
            if (algo != "DESEDE" && algo != "AES" && algo != "DES") throw new Java.Security.NoSuchAlgorithmException("Cannot find any provider supporting " + transformation);
            return new Cipher(transformation);
        }
        public void Init(CipherMode opmode, Java.Security.IKey key, Java.Security.Spec.IAlgorithmParameterSpec @params)
        {
            var parts = _transformation.Split('/');
            var algo = parts[0].ToUpperInvariant();
            _alg = algo == "AES" ? (SymmetricAlgorithm)Aes.Create() : algo == "DES" ? DES.Create() : TripleDES.Create();
            _alg.Mode = parts.Length > 1 && parts[1].ToUpperInvariant() == "ECB" ? System.Security.Cryptography.CipherMode.ECB : System.Security.Cryptography.CipherMode.CBC;
            _alg.Padding = parts.Length > 2 && parts[2].ToUpperInvariant() == "NOPADDING" ? PaddingMode.None : PaddingMode.PKCS7;
            _alg.Key = key.GetEncoded();
            if (@params is Javax.Crypto.Spec.IvParameterSpec iv) _alg.IV = iv.GetIV();
            _mode = opmode;
        }
        public void Init(CipherMode opmode, Java.Security.IKey key) => Init(opmode, key, null);
        public byte[] DoFinal(byte[] input)
        {
            using (var t = _mode == CipherMode.EncryptMode ? _alg.CreateEncryptor() : _alg.CreateDecryptor())
                return t.TransformFinalBlock(input, 0, input.Length);
        }
    }
}

namespace Javax.Crypto.Spec
{
    [Register("javax/crypto/spec/SecretKeySpec", DoNotGenerateAcw = true)]
    public class SecretKeySpec : Java.Lang.Object, Java.Security.IKey, Java.Security.Spec.IKeySpec
    {
        readonly byte[] _key;
        public SecretKeySpec(byte[] key, string algorithm) { _key = (byte[])key.Clone(); Algorithm = algorithm; }
        public string Algorithm { get; }
        public byte[] GetEncoded() => (byte[])_key.Clone();
    }

    [Register("javax/crypto/spec/IvParameterSpec", DoNotGenerateAcw = true)]
    public class IvParameterSpec : Java.Lang.Object, Java.Security.Spec.IAlgorithmParameterSpec
    {
        readonly byte[] _iv;
        public IvParameterSpec(byte[] iv) { _iv = (byte[])iv.Clone(); }
        public byte[] GetIV() => (byte[])_iv.Clone();
    }
}

namespace Javax.Net.Ssl
{
    /// <summary>Placeholder: the app imports this namespace without using a member.</summary>
    public sealed class SSLContext : Java.Lang.Object { SSLContext() { } }
}

namespace Org.W3c.Dom
{
    [Register("org/w3c/dom/Node", "", "")] public interface INode : IJavaObject { }
    [Register("org/w3c/dom/Element", "", "")] public interface IElement : INode { }
    [Register("org/w3c/dom/Document", "", "")] public interface IDocument : INode { }
    [Register("org/w3c/dom/Attr", "", "")] public interface IAttr : INode { }
    [Register("org/w3c/dom/Text", "", "")] public interface IText : INode { }
    [Register("org/w3c/dom/NodeList", "", "")] public interface INodeList : IJavaObject { }
}

namespace Org.Xml.Sax
{
    [Register("org/xml/sax/SAXException", DoNotGenerateAcw = true)]
    public class SAXException : Java.Lang.Exception { public SAXException(string m) : base(m) { } protected SAXException(IntPtr h, JniHandleOwnership t) : base(h, t) { } }
    [Register("org/xml/sax/SAXParseException", DoNotGenerateAcw = true)]
    public class SAXParseException : SAXException { public SAXParseException(string m) : base(m) { } protected SAXParseException(IntPtr h, JniHandleOwnership t) : base(h, t) { } }
    [Register("org/xml/sax/ErrorHandler", "", "")]
    public interface IErrorHandler : IJavaObject
    {
        void Error(SAXParseException exception);
        void FatalError(SAXParseException exception);
        void Warning(SAXParseException exception);
    }
}

namespace Org.Json
{
    /// <summary>Placeholder: the app imports this namespace without using a member.</summary>
    public sealed class JSONObject : Java.Lang.Object { public JSONObject() { } }
}
