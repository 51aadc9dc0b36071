/*
 * Wraps a Java signature-element class so managed code can build it from a DOM element and a
 * string and call three of its Java methods. Managed calls go out through _members as virtual Java
 * calls. The static n_ callbacks run the other way, letting a Java call reach a managed override
 * of A or E. Each Get…Handler builds its delegate on first use and caches it in a static field,
 * and each Register attribute ties a Java name and signature to its handler.
 */
using System;
using Java.Interop;
using Android.Runtime;

namespace Org.Apache.Xml.Security.Signature {
	[global::Android.Runtime.Register ("org/apache/xml/security/signature/Manifest", DoNotGenerateAcw=true)]
	public class Manifest : global::Org.Apache.Xml.Security.Utils.SignatureElementProxy {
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

		protected Manifest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


		[global::Android.Runtime.Register (".ctor", "(Lorg/w3c/dom/Element;Ljava/lang/String;)V", "")]
		public unsafe Manifest (global::Org.W3c.Dom.IElement p0, string p1)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when the Java peer already exists, so no second Java object is
			// constructed.
			if (Handle != IntPtr.Zero)
				return;

			// The Java copy of p1 is a local reference; the finally block deletes it even if the
			// constructor throws.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null element becomes a null Java reference; otherwise its JNI handle is read
				// through the Java.Lang.Object cast.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("(Lorg/w3c/dom/Element;Ljava/lang/String;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lorg/w3c/dom/Element;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps p0 reachable until the Java constructor has returned, because __args held
				// only its raw handle.
				GC.KeepAlive (p0);
			}
		}

		static Delegate cb_a;
		static Delegate GetAHandler ()
		{
			// The delegate is built on the first request and the same instance is returned
			// afterwards.
			if (cb_a == null)
				cb_a = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_A);
			return cb_a;
		}

		static int n_A (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed peer for the Java object without taking over the caller's
			// reference, then calls A virtually so a managed override runs.
			global::Org.Apache.Xml.Security.Signature.Manifest __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Signature.Manifest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.A ();
			return __ret;
		}

		[global::Android.Runtime.Register ("a", "()I", "GetAHandler")]
		public virtual unsafe int A ()
		{
			return _members.InstanceMethods.InvokeVirtualInt32Method ("a.()I", this, null);
		}

		static Delegate cb_a_Z;
		static Delegate GetA_ZHandler ()
		{
			if (cb_a_Z == null)
				cb_a_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_Z) n_A_Z);
			return cb_a_Z;
		}

		static bool n_A_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Org.Apache.Xml.Security.Signature.Manifest __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Signature.Manifest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.A (p0);
			return __ret;
		}

		[global::Android.Runtime.Register ("a", "(Z)Z", "GetA_ZHandler")]
		public virtual unsafe bool A (bool p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// The bool travels as the single JNI argument, and the Java boolean result comes back
			// unchanged.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("a.(Z)Z", this, __args);
		}

		static Delegate cb_e;
		static Delegate GetEHandler ()
		{
			if (cb_e == null)
				cb_e = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_E);
			return cb_e;
		}

		static IntPtr n_E (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Xml.Security.Signature.Manifest __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Signature.Manifest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed result into a new Java string reference handed back to the Java
			// caller.
			return JNIEnv.NewString (__this.E ());
		}

		[global::Android.Runtime.Register ("e", "()Ljava/lang/String;", "GetEHandler")]
		public override unsafe string E ()
		{
			// TransferLocalRef passes the returned local reference to GetString, which converts it
			// to a managed string and releases it.
			return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("e.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/signature/Manifest", typeof (Manifest));
	}
}
