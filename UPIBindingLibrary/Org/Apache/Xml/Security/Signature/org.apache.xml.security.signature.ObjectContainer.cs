/*
 * Wraps a Java signature-element class for managed code and exposes only its string-returning
 * method E. No public constructor is defined, so instances come through the handle constructor.
 * Managed calls reach Java through _members, and the cached n_E callback lets a Java call reach a
 * managed override of E.
 */
using System;
using Java.Interop;
using Android.Runtime;

namespace Org.Apache.Xml.Security.Signature {
	[global::Android.Runtime.Register ("org/apache/xml/security/signature/ObjectContainer", DoNotGenerateAcw=true)]
	public class ObjectContainer : global::Org.Apache.Xml.Security.Utils.SignatureElementProxy {
		/// <summary>
		/// Java class handle resolved by _members, hiding the base proxy's class_ref.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected ObjectContainer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate cb_e;
		static Delegate GetEHandler ()
		{
			// The delegate is created on first request and cached for later registrations.
			if (cb_e == null)
				cb_e = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_E);
			return cb_e;
		}

		static IntPtr n_E (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Xml.Security.Signature.ObjectContainer __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Signature.ObjectContainer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls E on the managed peer and returns the result to Java as a new Java string
			// reference.
			return JNIEnv.NewString (__this.E ());
		}

		[global::Android.Runtime.Register ("e", "()Ljava/lang/String;", "GetEHandler")]
		public override unsafe string E ()
		{
			// Calls Java method e virtually; TransferLocalRef lets GetString release the returned
			// reference after converting it.
			return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("e.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/signature/ObjectContainer", typeof (ObjectContainer));
	}
}
