using System;
using Android.Runtime;

namespace Org.Apache.Xml.Security.Algorithms.Implementations {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.apache.xml.security.algorithms.implementations']/class[@name='IntegrityHmac']"
	[global::Android.Runtime.Register ("org/apache/xml/security/algorithms/implementations/IntegrityHmac", DoNotGenerateAcw=true)]
	internal class IntegrityHmacInvoker : global::Org.Apache.Xml.Security.Algorithms.Implementations.IntegrityHmac {
		/// <summary>
		/// One JNI member table per type, bound to the Java class path and to IntegrityHmacInvoker;
		/// every instance reuses it for method lookups and calls.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("org/apache/xml/security/algorithms/implementations/IntegrityHmac", typeof (IntegrityHmacInvoker));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returning the shared table makes JNI calls inherited from the base class resolve
			// against this Java class.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override System.Type ThresholdType {
			// The threshold type is read from the member table, so it is IntegrityHmacInvoker
			// itself.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object handle; transfer says how ownership of that JNI reference
		/// is taken.
		/// </summary>
		public IntegrityHmacInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
		{}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.xml.security.algorithms.implementations']/class[@name='IntegrityHmac']/method[@name='d' and count(parameter)=0]"
		[global::Android.Runtime.Register ("d", "()Ljava/lang/String;", "GetDHandler")]
		public override unsafe string D ()
		{
			// The key joins the Java name "d" with its JNI signature: no parameters, returning
			// java.lang.String.
			const string __id = "d.()Ljava/lang/String;";
			// Dispatches to the Java object's implementation of d, then converts the returned
			// local reference to a .NET string and releases it.
			return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

	}
}
