/*
 * Exposes the Java Transform class to managed code: two constructors build a new Java instance,
 * static A overloads call Java static methods, and instance A, B and E forward to Java instance
 * methods on the wrapped object. Each call packs its arguments into a stack-allocated
 * JniArgumentValue array. Strings and streams become JNI local references that are deleted in
 * finally blocks, and Java objects pass by handle with null mapped to IntPtr.Zero. Object results
 * come back as local references whose ownership moves to the returned managed wrapper. The shared
 * _members table, keyed by the Java class name, resolves each method by name and JNI signature.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;



namespace Org.Apache.Xml.Security.Transforms {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.apache.xml.security.transforms']/class[@name='Transform']"
	[global::Android.Runtime.Register ("org/apache/xml/security/transforms/Transform", DoNotGenerateAcw=true)]
	public sealed class Transform : global::Org.Apache.Xml.Security.Utils.SignatureElementProxy {

		/// <summary>
		/// Hides the inherited class_ref so lookups through this type use the Transform Java class
		/// rather than the parent's.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps an existing Java object; no Java constructor runs here.
		/// </summary>
		internal Transform (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "(Lorg/w3c/dom/Document;Ljava/lang/String;Lorg/w3c/dom/NodeList;)V", "")]
		public unsafe Transform (global::Org.W3c.Dom.IDocument p0, string p1, global::Org.W3c.Dom.INodeList p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already attached, the Java object exists and the constructor returns
			// without creating a second one.
			if (Handle != IntPtr.Zero)
				return;

			// The local string reference must outlive both StartCreateInstance and
			// FinishCreateInstance, so it is released only in finally.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				// StartCreateInstance produces the Java object reference for this signature and
				// runtime type, SetHandle attaches it to this wrapper and takes over the local
				// reference, and FinishCreateInstance completes construction with the same
				// arguments; the handle has to be set between those two calls.
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("(Lorg/w3c/dom/Document;Ljava/lang/String;Lorg/w3c/dom/NodeList;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lorg/w3c/dom/Document;Ljava/lang/String;Lorg/w3c/dom/NodeList;)V", this, __args);
			} finally {
				// KeepAlive keeps the managed wrappers of p0 and p2 reachable until the Java call
				// returns, so the handles copied into __args stay valid while Java uses them.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p2);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		[Register (".ctor", "(Lorg/w3c/dom/Element;Ljava/lang/String;)V", "")]
		public unsafe Transform (global::Org.W3c.Dom.IElement p0, string p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same guard as the three-argument constructor: an attached handle means there is
			// nothing to create.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("(Lorg/w3c/dom/Element;Ljava/lang/String;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lorg/w3c/dom/Element;Ljava/lang/String;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		[Register ("a", "()V", "")]
		public static unsafe void A ()
		{
			// The Java method takes no arguments, so null is passed instead of an argument array.
			_members.StaticMethods.InvokeVoidMethod ("a.()V", null);
		}

		[Register ("a", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static unsafe void A (string p0, string p1)
		{
			// Each string gets its own local reference, and both are released in finally even if
			// the Java call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				_members.StaticMethods.InvokeVoidMethod ("a.(Ljava/lang/String;Ljava/lang/String;)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		[Register ("a", "(Lorg/apache/xml/security/signature/XMLSignatureInput;)Lorg/apache/xml/security/signature/XMLSignatureInput;", "")]
		public unsafe global::Org.Apache.Xml.Security.Signature.XMLSignatureInput A (global::Org.Apache.Xml.Security.Signature.XMLSignatureInput p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// InvokeAbstractObjectMethod dispatches virtually on this Java object; GetObject
				// with TransferLocalRef takes ownership of the returned local reference, so no
				// DeleteLocalRef is needed for the result.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("a.(Lorg/apache/xml/security/signature/XMLSignatureInput;)Lorg/apache/xml/security/signature/XMLSignatureInput;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Signature.XMLSignatureInput> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		[Register ("a", "(Lorg/apache/xml/security/signature/XMLSignatureInput;Ljava/io/OutputStream;)Lorg/apache/xml/security/signature/XMLSignatureInput;", "")]
		public unsafe global::Org.Apache.Xml.Security.Signature.XMLSignatureInput A (global::Org.Apache.Xml.Security.Signature.XMLSignatureInput p0, global::System.IO.Stream p1)
		{
			// OutputStreamAdapter presents the managed Stream to Java as an OutputStream and
			// returns a local reference to it; that reference is deleted in finally, while p1 is
			// kept alive for the whole call.
			IntPtr native_p1 = global::Android.Runtime.OutputStreamAdapter.ToLocalJniHandle (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("a.(Lorg/apache/xml/security/signature/XMLSignatureInput;Ljava/io/OutputStream;)Lorg/apache/xml/security/signature/XMLSignatureInput;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Signature.XMLSignatureInput> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		[Register ("a", "(Lorg/w3c/dom/Document;Ljava/lang/String;)Lorg/apache/xml/security/transforms/Transform;", "")]
		public static unsafe global::Org.Apache.Xml.Security.Transforms.Transform A (global::Org.W3c.Dom.IDocument p0, string p1)
		{
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				// Static call with no target instance; the Java result is wrapped as a managed
				// Transform that takes over its local reference.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("a.(Lorg/w3c/dom/Document;Ljava/lang/String;)Lorg/apache/xml/security/transforms/Transform;", __args);
				return global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Transforms.Transform> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		[Register ("a", "(Lorg/w3c/dom/Document;Ljava/lang/String;Lorg/w3c/dom/NodeList;)Lorg/apache/xml/security/transforms/Transform;", "")]
		public static unsafe global::Org.Apache.Xml.Security.Transforms.Transform A (global::Org.W3c.Dom.IDocument p0, string p1, global::Org.W3c.Dom.INodeList p2)
		{
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				// A null p2 is sent to Java as a null reference rather than rejected here.
				__args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("a.(Lorg/w3c/dom/Document;Ljava/lang/String;Lorg/w3c/dom/NodeList;)Lorg/apache/xml/security/transforms/Transform;", __args);
				return global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Transforms.Transform> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p2);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		[Register ("b", "()Ljava/lang/String;", "")]
		public unsafe string B ()
		{
			// With TransferLocalRef, JNIEnv.GetString reads the Java string into a managed string
			// and takes over the returned local reference, so none is left open.
			return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("b.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("e", "()Ljava/lang/String;", "")]
		public override unsafe string E ()
		{
			// Although this overrides the base class member, it still calls the Java method e on
			// this object, so the Java-side override is the one that runs.
			return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("e.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Declared after the members that use it, but as a static readonly field it is initialized
		/// before any of them can run.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/transforms/Transform", typeof (Transform));
	}
}
