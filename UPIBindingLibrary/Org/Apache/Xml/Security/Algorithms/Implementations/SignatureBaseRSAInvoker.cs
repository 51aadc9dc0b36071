/*
 * Wraps a Java SignatureBaseRSA object as a concrete managed instance so that its d method can be
 * called from C#. The constructor takes an existing Java reference, and D forwards through JNI to
 * whatever implementation that Java object carries, returning the Java string as a managed string.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Apache.Xml.Security.Algorithms.Implementations
{
	[global::Android.Runtime.Register ("org/apache/xml/security/algorithms/implementations/SignatureBaseRSA", DoNotGenerateAcw=true)]
	internal class SignatureBaseRSAInvoker : global::Org.Apache.Xml.Security.Algorithms.Implementations.SignatureBaseRSA {

		/// <summary>
		/// Only wraps an existing Java reference; transfer says whether this wrapper takes over the
		/// JNI reference it is handed.
		/// </summary>
		public SignatureBaseRSAInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Peer-member table keyed to the same Java class as the base type but to this managed
		/// type, so lookups made by D go through this invoker's own cache.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("org/apache/xml/security/algorithms/implementations/SignatureBaseRSA", typeof (SignatureBaseRSAInvoker));

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		[global::Android.Runtime.Register ("d", "()Ljava/lang/String;", "GetDHandler")]
		public override unsafe string D ()
		{
			const string __id = "d.()Ljava/lang/String;";
			// InvokeAbstractObjectMethod dispatches on the Java object's runtime class, and
			// TransferLocalRef lets GetString free the returned local reference after copying it.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}

	}
}
