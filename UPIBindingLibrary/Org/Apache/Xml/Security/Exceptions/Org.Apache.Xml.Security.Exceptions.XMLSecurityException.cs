using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Apache.Xml.Security.Exceptions {

	// Metadata.xml XPath class reference: path="/api/package[@name='org.apache.xml.security.exceptions']/class[@name='XMLSecurityException']"
	[global::Android.Runtime.Register ("org/apache/xml/security/exceptions/XMLSecurityException", DoNotGenerateAcw=true)]
	public partial class XMLSecurityException : global::Java.Lang.Exception {
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/exceptions/XMLSecurityException", typeof (XMLSecurityException));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected XMLSecurityException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package/class[@name='XMLSecurityException']/constructor[@name='XMLSecurityException' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe XMLSecurityException () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			if (Handle != IntPtr.Zero)
				return;

			try {
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}
	}
}
