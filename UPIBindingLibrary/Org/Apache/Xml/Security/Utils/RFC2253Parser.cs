/*
 * Exposes a Java class through a public no-argument constructor and one static string-to-string
 * method, A. A copies the managed string into a new Java string, calls the Java static method a,
 * and copies the Java result back into a managed string. The constructor uses the same start, bind
 * and finish sequence as the other wrappers, and skips creation when a handle is already set.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Org.Apache.Xml.Security.Utils {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.apache.xml.security.utils']/class[@name='RFC2253Parser']"
	[global::Android.Runtime.Register ("org/apache/xml/security/utils/RFC2253Parser", DoNotGenerateAcw=true)]
	public class RFC2253Parser : global::Java.Lang.Object {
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

		protected RFC2253Parser (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.xml.security.utils']/class[@name='RFC2253Parser']/constructor[@name='RFC2253Parser' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe RFC2253Parser () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object exists and this peer is only
			// being attached to it.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			var __temp2 = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			// The handle has to be bound before FinishCreateInstance, because the Java constructor
			// runs against this peer's handle.
			SetHandle (__temp2.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.xml.security.utils']/class[@name='RFC2253Parser']/method[@name='a' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("a", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string A (string p0)
		{
			// Creates a local Java string from p0. The finally block deletes it whether or not the
			// call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("a.(Ljava/lang/String;)Ljava/lang/String;", __args);
				// TransferLocalRef lets GetString copy the Java text into a managed string and
				// then delete the returned local reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// One shared member table per type; both A and the constructor resolve their JNI IDs
		/// through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/utils/RFC2253Parser", typeof (RFC2253Parser));
	}
}
