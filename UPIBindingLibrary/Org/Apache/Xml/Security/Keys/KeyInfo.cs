/*
 * Lets .NET code create and call three Java classes through JNI: an exception type, a
 * proxy-derived class with one constructor, one static method and one overridable string method,
 * and a class with no public constructor. Each wrapper keeps a static JniPeerMembers table built
 * from its Java class name, and its class handle, threshold values and method calls all go through
 * that table. Construction runs in a fixed order: create the Java object, attach its handle to the
 * managed peer, then run the Java constructor. The string method is bound both ways, so a Java
 * call on a managed subclass comes back through a cached native delegate.
 */
using Android.Runtime;
using Org.Apache.Xml.Security.Exceptions;
using Org.Apache.Xml.Security.Utils;
using Org.W3c.Dom;
using Java.Interop;
using Java.Util;
using System;
using System.Text;

namespace Org.Apache.Xml.Security.Keys
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.apache.xml.security.keys']/class[@name='ContentHandlerAlreadyRegisteredException']"
	[Register ("org/apache/xml/security/keys/ContentHandlerAlreadyRegisteredException", DoNotGenerateAcw=true)]
	public class ContentHandlerAlreadyRegisteredException : XMLSecurityException
	{
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType this names the Java class and managed type this peer stands
		/// for. When an instance's runtime type is a managed subclass, virtual calls through the
		/// member table go non-virtually to this Java class, so a managed override that calls base
		/// does not loop back into itself.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists instead of creating one; transfer tells the peer
		/// whether it now owns the given reference or must leave it to the caller.
		/// </summary>
		protected ContentHandlerAlreadyRegisteredException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.xml.security.keys']/class[@name='ContentHandlerAlreadyRegisteredException']/constructor[@name='ContentHandlerAlreadyRegisteredException' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ContentHandlerAlreadyRegisteredException () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the peer already has a Java object, for example because it is being activated
			// from Java, returning here keeps a second Java instance from being made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// StartCreateInstance allocates the Java object for GetType(), so a managed
				// subclass gets its own Java type. SetHandle binds it to this peer before
				// FinishCreateInstance runs the Java constructor, so callbacks made during that
				// constructor already find this peer.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/keys/ContentHandlerAlreadyRegisteredException", typeof (ContentHandlerAlreadyRegisteredException));
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='org.apache.xml.security.keys']/class[@name='KeyInfo']"
	[Register ("org/apache/xml/security/keys/KeyInfo", DoNotGenerateAcw=true)]
	public class KeyInfo : Org.Apache.Xml.Security.Utils.SignatureElementProxy
	{
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected KeyInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.xml.security.keys']/class[@name='KeyInfo']/constructor[@name='KeyInfo' and count(parameter)=2 and parameter[1][@type='org.w3c.dom.Element'] and parameter[2][@type='java.lang.String']]"
		[Register (".ctor", "(Lorg/w3c/dom/Element;Ljava/lang/String;)V", "")]
		public unsafe KeyInfo (global::Org.W3c.Dom.IElement p0, string p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// The string becomes a Java local reference before the call and is deleted in the
			// finally block, so it is released even if the Java constructor throws.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// Two JNI arguments in constructor-signature order, element then string; a null
				// element is sent as a Java null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("(Lorg/w3c/dom/Element;Ljava/lang/String;)V", GetType (), __args);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lorg/w3c/dom/Element;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps p0's managed wrapper, and with it the Java reference behind its handle,
				// alive until the JNI call that uses that handle has returned.
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.xml.security.keys']/class[@name='KeyInfo']/method[@name='a' and count(parameter)=0]"
		[Register ("a", "()V", "")]
		public static unsafe void A ()
		{
			// Calls the static Java method a with no arguments and no return value.
			_members.StaticMethods.InvokeVoidMethod ("a.()V", null);
		}

		static Delegate cb_e;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on E names this method, which is how the runtime finds the native
		/// callback to register when a managed subclass overrides E; the delegate is built once and
		/// then reused.
		/// </summary>
		static Delegate GetEHandler ()
		{
			if (cb_e == null)
				cb_e = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_E);
			return cb_e;
		}

		/// <summary>
		/// Java-side entry for e: finds the managed peer without taking ownership of the caller's
		/// reference, runs E (which may be a managed override), and returns the result as a new
		/// Java string local reference.
		/// </summary>
		static IntPtr n_E (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Xml.Security.Keys.KeyInfo __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Keys.KeyInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.E ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.xml.security.keys']/class[@name='KeyInfo']/method[@name='e' and count(parameter)=0]"
		[Register ("e", "()Ljava/lang/String;", "GetEHandler")]
		public override unsafe string E ()
		{
			try {
				// The call returns a local reference; GetString copies it into a .NET string, and
				// TransferLocalRef deletes that reference afterwards.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("e.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/keys/KeyInfo", typeof (KeyInfo));
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='org.apache.xml.security.keys']/class[@name='KeyUtils']"
	[Register ("org/apache/xml/security/keys/KeyUtils", DoNotGenerateAcw=true)]
	public class KeyUtils : Java.Lang.Object
	{
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The only constructor adopts an existing Java reference, so a KeyUtils peer can only wrap
		/// a Java object that was created elsewhere.
		/// </summary>
		protected KeyUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/keys/KeyUtils", typeof (KeyUtils));
	}
}
