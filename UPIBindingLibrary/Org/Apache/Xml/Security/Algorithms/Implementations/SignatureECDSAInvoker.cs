/*
 * Gives the abstract SignatureECDSA a concrete managed type whose D forwards to the Java object's
 * d. This lets a Java SignatureECDSA reference be used from C# without a managed subclass.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Org.Apache.Xml.Security.Algorithms.Implementations
{
	[global::Android.Runtime.Register ("org/apache/xml/security/algorithms/implementations/SignatureECDSA", DoNotGenerateAcw=true)]
	internal class SignatureECDSAInvoker : global::Org.Apache.Xml.Security.Algorithms.Implementations.SignatureECDSA {

		/// <summary>
		/// Only wraps an existing Java reference; no constructor here creates a Java object.
		/// </summary>
		public SignatureECDSAInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Its own lookup table for the same Java class, so D uses this invoker's method cache.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("org/apache/xml/security/algorithms/implementations/SignatureECDSA", typeof (SignatureECDSAInvoker));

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
			// Abstract-method dispatch runs whatever d the Java object's class provides; GetString
			// copies the result and frees the local reference.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}

	}
}
