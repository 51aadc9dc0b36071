/*
 * Exposes a Java SAX error handler class to managed code, with each instance wrapping a Java
 * object reached through a JNI handle. The shared static _members table resolves the Java class
 * and its methods for every member. Calls run in two directions. Managed calls to Error,
 * FatalError and Warning forward the exception handle to the Java method of the same name. Java
 * calls to those methods on a managed subclass enter through the static n_ callbacks, which
 * rebuild the managed objects and dispatch to the virtual overrides.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Org.Apache.Xml.Security.Utils {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.apache.xml.security.utils']/class[@name='IgnoreAllErrorHandler']"
	[global::Android.Runtime.Register ("org/apache/xml/security/utils/IgnoreAllErrorHandler", DoNotGenerateAcw=true)]
	public class IgnoreAllErrorHandler : global::Java.Lang.Object, global::Org.Xml.Sax.IErrorHandler {
		/// <summary>
		/// Returns the JNI class handle that _members resolves; the new modifier hides the base
		/// type's class_ref so lookups made through this type use this Java class.
		/// </summary>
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
		/// Wraps an existing Java object; transfer tells the peer whether it takes over the given
		/// reference or only borrows it.
		/// </summary>
		protected IgnoreAllErrorHandler (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.xml.security.utils']/class[@name='IgnoreAllErrorHandler']/constructor[@name='IgnoreAllErrorHandler' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe IgnoreAllErrorHandler () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the Java object already exists, for example when Java code
			// created this managed peer, so a second Java instance must not be made.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			// StartCreateInstance allocates the Java object for GetType(), so a managed subclass
			// gets its own Java class. SetHandle must bind the local ref before
			// FinishCreateInstance runs the Java constructor on it.
			var __temp2 = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__temp2.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		static Delegate cb_error_Lorg_xml_sax_SAXParseException_;
#pragma warning disable 0169
		static Delegate GetError_Lorg_xml_sax_SAXParseException_Handler ()
		{
			// The delegate is built on first request and cached in the static field, so later
			// requests return the same delegate and it stays reachable while Java may still call
			// it.
			if (cb_error_Lorg_xml_sax_SAXParseException_ == null)
				cb_error_Lorg_xml_sax_SAXParseException_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Error_Lorg_xml_sax_SAXParseException_);
			return cb_error_Lorg_xml_sax_SAXParseException_;
		}

		static void n_Error_Lorg_xml_sax_SAXParseException_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer is used because both handles belong to the JNI call frame, so the
			// peers only borrow them.
			var __this = global::Java.Lang.Object.GetObject<Org.Apache.Xml.Security.Utils.IgnoreAllErrorHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.Xml.Sax.SAXParseException p0 = global::Java.Lang.Object.GetObject<global::Org.Xml.Sax.SAXParseException> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Error (p0);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("error", "(Lorg/xml/sax/SAXParseException;)V", "GetError_Lorg_xml_sax_SAXParseException_Handler")]
		public virtual unsafe void Error (global::Org.Xml.Sax.SAXParseException p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null exception goes to Java as IntPtr.Zero. Otherwise the wrapper's existing
				// handle is passed and no new reference is created.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Throwable) p0).Handle);
				// The lookup key pairs the Java method name with its JNI signature, so the
				// overload taking a SAXParseException is the one resolved.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("error.(Lorg/xml/sax/SAXParseException;)V", this, __args);
			} finally {
				// Keeps p0 reachable until the Java call returns, so the collector cannot release
				// its handle while Java is still using it.
				GC.KeepAlive (p0);
			}
		}

		static Delegate cb_fatalError_Lorg_xml_sax_SAXParseException_;
#pragma warning disable 0169
		static Delegate GetFatalError_Lorg_xml_sax_SAXParseException_Handler ()
		{
			if (cb_fatalError_Lorg_xml_sax_SAXParseException_ == null)
				cb_fatalError_Lorg_xml_sax_SAXParseException_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_FatalError_Lorg_xml_sax_SAXParseException_);
			return cb_fatalError_Lorg_xml_sax_SAXParseException_;
		}

		static void n_FatalError_Lorg_xml_sax_SAXParseException_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Same callback path as n_Error, but it ends in the FatalError override.
			var __this = global::Java.Lang.Object.GetObject<Org.Apache.Xml.Security.Utils.IgnoreAllErrorHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.Xml.Sax.SAXParseException p0 = global::Java.Lang.Object.GetObject<global::Org.Xml.Sax.SAXParseException> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.FatalError (p0);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("fatalError", "(Lorg/xml/sax/SAXParseException;)V", "GetFatalError_Lorg_xml_sax_SAXParseException_Handler")]
		public virtual unsafe void FatalError (global::Org.Xml.Sax.SAXParseException p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Throwable) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("fatalError.(Lorg/xml/sax/SAXParseException;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		static Delegate cb_warning_Lorg_xml_sax_SAXParseException_;
#pragma warning disable 0169
		static Delegate GetWarning_Lorg_xml_sax_SAXParseException_Handler ()
		{
			if (cb_warning_Lorg_xml_sax_SAXParseException_ == null)
				cb_warning_Lorg_xml_sax_SAXParseException_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Warning_Lorg_xml_sax_SAXParseException_);
			return cb_warning_Lorg_xml_sax_SAXParseException_;
		}

		static void n_Warning_Lorg_xml_sax_SAXParseException_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Same callback path as n_Error, but it ends in the Warning override.
			var __this = global::Java.Lang.Object.GetObject<Org.Apache.Xml.Security.Utils.IgnoreAllErrorHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.Xml.Sax.SAXParseException p0 = global::Java.Lang.Object.GetObject<global::Org.Xml.Sax.SAXParseException> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Warning (p0);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("warning", "(Lorg/xml/sax/SAXParseException;)V", "GetWarning_Lorg_xml_sax_SAXParseException_Handler")]
		public virtual unsafe void Warning (global::Org.Xml.Sax.SAXParseException p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Throwable) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("warning.(Lorg/xml/sax/SAXParseException;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Created once per type and tied to the Java class name; every member above uses it to
		/// find the JNI class and method IDs.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/utils/IgnoreAllErrorHandler", typeof (IgnoreAllErrorHandler));
	}
}
