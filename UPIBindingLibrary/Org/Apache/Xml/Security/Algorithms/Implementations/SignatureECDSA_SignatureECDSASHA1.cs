/*
 * Binds the nested Java class SignatureECDSA$SignatureECDSASHA1 as a concrete subclass of
 * SignatureECDSA. It adds a constructor that creates a Java object and an overridable D. Inherited
 * methods such as A and B keep using the base type's private table. D and construction use this
 * class's own _members, which is keyed to the nested Java class name with its dollar sign.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Org.Apache.Xml.Security.Algorithms.Implementations
{
	public partial class SignatureECDSA
	{
		[global::Android.Runtime.Register ("org/apache/xml/security/algorithms/implementations/SignatureECDSA$SignatureECDSASHA1", DoNotGenerateAcw=true)]
		public class SignatureECDSASHA1 : global::Org.Apache.Xml.Security.Algorithms.Implementations.SignatureECDSA {

			/// <summary>
			/// Hides the base class_ref so lookups here resolve the nested Java class.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("org/apache/xml/security/algorithms/implementations/SignatureECDSA$SignatureECDSASHA1", typeof (SignatureECDSASHA1));

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java object; transfer says whether this wrapper owns the
			/// reference.
			/// </summary>
			protected SignatureECDSASHA1 (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe SignatureECDSASHA1 () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				// A handle that is already bound means a Java object exists for this instance, so
				// creation is skipped.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// Creates the Java object for the runtime type, binds it, then runs the Java
					// constructor. This order lets callbacks made during construction find this
					// instance.
					var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (__o.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// Built on the first request and cached, so Java keeps calling through the same
			/// delegate.
			/// </summary>
			static Delegate cb_d;
#pragma warning disable 0169
			static Delegate GetDHandler ()
			{
				if (cb_d == null)
					cb_d = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_D);
				return cb_d;
			}

			static IntPtr n_D (IntPtr jnienv, IntPtr native__this)
			{
				// Java calls of d on a managed subclass land here and get the managed result back
				// as a new Java string.
				return global::Android.Runtime.JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Algorithms.Implementations.SignatureECDSA.SignatureECDSASHA1> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer).D ());
			}
#pragma warning restore 0169

			[global::Android.Runtime.Register ("d", "()Ljava/lang/String;", "GetDHandler")]
			public override unsafe string D ()
			{
				const string __id = "d.()Ljava/lang/String;";
				// Virtual dispatch through this class's table, so a Java override of d still runs;
				// GetString frees the returned local reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}

		}
	}
}
