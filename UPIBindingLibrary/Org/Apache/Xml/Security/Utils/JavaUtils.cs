/*
 * Exposes one static Java method to managed code. A wraps a .NET Stream as a Java InputStream
 * handle, calls the Java static method a with it, and copies the returned Java byte array into a
 * managed byte[]. Only the protected constructor exists, and it wraps an existing Java object.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Org.Apache.Xml.Security.Utils {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.apache.xml.security.utils']/class[@name='JavaUtils']"
	[global::Android.Runtime.Register ("org/apache/xml/security/utils/JavaUtils", DoNotGenerateAcw=true)]
	public class JavaUtils : global::Java.Lang.Object {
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

		protected JavaUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.xml.security.utils']/class[@name='JavaUtils']/method[@name='a' and count(parameter)=1 and parameter[1][@type='java.io.InputStream']]"
		[Register ("a", "(Ljava/io/InputStream;)[B", "")]
		public static unsafe byte[] A (global::System.IO.Stream p0)
		{
			// The adapter returns a local JNI reference that presents p0 to Java as an
			// InputStream. The finally block deletes it after the call, so local references do not
			// pile up.
			IntPtr native_p0 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("a.(Ljava/io/InputStream;)[B", __args);
				// With TransferLocalRef, GetArray copies the Java array into a new managed byte[]
				// and then releases the returned local reference.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the stream reachable until the Java call has finished, because Java reads
				// through the adapter that refers to it.
				GC.KeepAlive (p0);
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/utils/JavaUtils", typeof (JavaUtils));
	}
}
