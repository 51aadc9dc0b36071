/*
 * Exposes an abstract Java class, derived from the ElementProxy wrapper, to managed code, together
 * with an internal invoker type for Java instances that have no managed subclass. The three
 * constructors create the Java object for the concrete managed type, and two of them marshal a DOM
 * document or an element plus a string. D works in both directions: managed calls reach Java
 * through a virtual invoke, and Java calls on a managed subclass come in through n_D, whose
 * delegate GetDHandler caches. The invoker implements E by calling the Java method directly.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Org.Apache.Xml.Security.Utils {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.apache.xml.security.utils']/class[@name='SignatureElementProxy']"
	[global::Android.Runtime.Register ("org/apache/xml/security/utils/SignatureElementProxy", DoNotGenerateAcw=true)]
	public abstract class SignatureElementProxy : global::Org.Apache.Xml.Security.Utils.ElementProxy {
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Attaches to a Java object that already exists; the runtime uses this path when it wraps
		/// Java instances.
		/// </summary>
		protected SignatureElementProxy (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.xml.security.utils']/class[@name='SignatureElementProxy']/constructor[@name='SignatureElementProxy' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		protected unsafe SignatureElementProxy () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Creation is skipped when a handle already exists, as when Java constructed the
			// object and this peer is only being attached.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			var __temp2 = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__temp2.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.xml.security.utils']/class[@name='SignatureElementProxy']/constructor[@name='SignatureElementProxy' and count(parameter)=1 and parameter[1][@type='org.w3c.dom.Document']]"
		[Register (".ctor", "(Lorg/w3c/dom/Document;)V", "")]
		public unsafe SignatureElementProxy (global::Org.W3c.Dom.IDocument p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A DOM interface argument is cast to Java.Lang.Object to reach its JNI handle,
				// and a null document becomes a null Java reference.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				const string __id = "(Lorg/w3c/dom/Document;)V";
				var __temp2 = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__temp2.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps the document wrapper reachable until the Java constructor has returned, so
				// its handle stays valid during the call.
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.xml.security.utils']/class[@name='SignatureElementProxy']/constructor[@name='SignatureElementProxy' and count(parameter)=2 and parameter[1][@type='org.w3c.dom.Element'] and parameter[2][@type='java.lang.String']]"
		[Register (".ctor", "(Lorg/w3c/dom/Element;Ljava/lang/String;)V", "")]
		public unsafe SignatureElementProxy (global::Org.W3c.Dom.IElement p0, string p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// p1 is copied into a new local Java string before construction. The finally block
			// deletes that string only after FinishCreateInstance has run the Java constructor
			// with it.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				const string __id = "(Lorg/w3c/dom/Element;Ljava/lang/String;)V";
				var __temp2 = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__temp2.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				GC.KeepAlive (p0);
			}
		}

		static Delegate cb_d;
#pragma warning disable 0169
		static Delegate GetDHandler ()
		{
			// The callback delegate is created on first request and then reused from the static
			// field.
			if (cb_d == null)
				cb_d = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_D);
			return cb_d;
		}

		static IntPtr n_D (IntPtr jnienv, IntPtr native__this)
		{
			// Recovers the managed peer for the Java object that received the call, borrowing the
			// handle rather than owning it.
			var __this = global::Java.Lang.Object.GetObject<Org.Apache.Xml.Security.Utils.SignatureElementProxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed result is copied into a new Java string, and that local reference is
			// what Java receives as the return value.
			return JNIEnv.NewString (__this.D ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.xml.security.utils']/class[@name='SignatureElementProxy']/method[@name='d' and count(parameter)=0]"
		[Register ("d", "()Ljava/lang/String;", "GetDHandler")]
		public override unsafe string D ()
		{
			const string __id = "d.()Ljava/lang/String;";
			// Virtual invoke through this peer's member table, with the key built from the name d
			// and the signature ()Ljava/lang/String;.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// GetString takes over the returned local reference, copies its text into a managed
			// string, and releases it.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/utils/SignatureElementProxy", typeof (SignatureElementProxy));
	}

	/// <summary>
	/// Internal concrete subclass of the abstract wrapper, so that a Java object of this class can
	/// be wrapped and called from managed code even when no managed subclass exists.
	/// </summary>
	[global::Android.Runtime.Register ("org/apache/xml/security/utils/SignatureElementProxy", DoNotGenerateAcw=true)]
	internal class SignatureElementProxyInvoker : SignatureElementProxy {
		public SignatureElementProxyInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Uses its own member table, keyed to the same Java class but to the invoker type, so
			// ThresholdType reports the invoker.
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.xml.security.utils']/class[@name='SignatureElementProxy']/method[@name='e' and count(parameter)=0]"
		[Register ("e", "()Ljava/lang/String;", "GetEHandler")]
		public override unsafe string E ()
		{
			const string __id = "e.()Ljava/lang/String;";
			// InvokeAbstractObjectMethod dispatches through the Java object's own class, which has
			// to supply e.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
		/// <summary>
		/// Separate from the base table because it records the invoker as the managed peer type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/utils/SignatureElementProxy", typeof (SignatureElementProxyInvoker));
	}
}
