/*
 * Exposes the abstract Java SignatureECDSA class to C#, using the same two-way scheme as the DSA
 * binding. Managed methods call Java by JNI signature through _members, and static n_ callbacks
 * let Java reach managed overrides. D is abstract here. SignatureECDSAInvoker supplies a concrete
 * D that forwards to Java, and n_D routes Java calls of d to a managed subclass's D. The nested
 * SignatureECDSASHA1 class is declared in another part of this partial class.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Org.Apache.Xml.Security.Algorithms.Implementations
{
	[global::Android.Runtime.Register ("org/apache/xml/security/algorithms/implementations/SignatureECDSA", DoNotGenerateAcw=true)]
	public abstract partial class SignatureECDSA : global::Org.Apache.Xml.Security.Algorithms.SignatureAlgorithmSpi {

		/// <summary>
		/// Hides the base class_ref so members here resolve the SignatureECDSA Java class, not the
		/// base type's class.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Per-type JNI lookup table. Subclasses such as SignatureECDSASHA1 keep their own table,
		/// so their own calls resolve against their own Java class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("org/apache/xml/security/algorithms/implementations/SignatureECDSA", typeof (SignatureECDSA));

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
		/// Wraps an existing Java object and takes over its reference when transfer asks for that.
		/// </summary>
		protected SignatureECDSA (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe SignatureECDSA () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Skips Java allocation when a Java object is already bound, so a managed subclass
			// does not get two Java peers.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Allocates the Java object for GetType(), binds its handle, and only then runs
				// the Java constructor. This order lets callbacks from that constructor into the
				// n_ methods resolve to this instance.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__o.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Created once, on first use; the static field keeps the delegate from being collected
		/// while Java holds it.
		/// </summary>
		static Delegate cb_a;
#pragma warning disable 0169
		static Delegate GetAHandler ()
		{
			if (cb_a == null)
				cb_a = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_A);
			return cb_a;
		}

		/// <summary>
		/// Runs when Java calls a on an instance whose managed subclass overrides A; the string
		/// result becomes a fresh Java local reference.
		/// </summary>
		static IntPtr n_A (IntPtr jnienv, IntPtr native__this)
		{
			return global::Android.Runtime.JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Algorithms.Implementations.SignatureECDSA> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer).A ());
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("a", "()Ljava/lang/String;", "GetAHandler")]
		protected override unsafe string A ()
		{
			const string __id = "a.()Ljava/lang/String;";
			// Virtual JNI dispatch, so the Java class's own a, or a Java override of it, runs.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_a_B;
#pragma warning disable 0169
		static Delegate GetA_BHandler ()
		{
			if (cb_a_B == null)
				cb_a_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_V) n_A_B);
			return cb_a_B;
		}

		static void n_A_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			// The sbyte already arrives as a Java byte, so only the this reference needs
			// translating.
			global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Algorithms.Implementations.SignatureECDSA> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer).A (p0);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("a", "(B)V", "GetA_BHandler")]
		protected override unsafe void A (sbyte p0)
		{
			const string __id = "a.(B)V";
			// A single stack slot carries the Java byte for the call.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		static Delegate cb_a_arrayB;
#pragma warning disable 0169
		static Delegate GetA_arrayBHandler ()
		{
			if (cb_a_arrayB == null)
				cb_a_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_A_arrayB);
			return cb_a_arrayB;
		}

		static void n_A_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Apache.Xml.Security.Algorithms.Implementations.SignatureECDSA __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Algorithms.Implementations.SignatureECDSA> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Managed copy of the Java array. After the override writes into it, the contents go
			// back into native_p0 so the Java caller sees them. A null Java array yields null and
			// skips the copy.
			byte[] p0 = (byte[]) global::Android.Runtime.JNIEnv.GetArray (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.A (p0);
			if (p0 != null)
				global::Android.Runtime.JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("a", "([B)V", "GetA_arrayBHandler")]
		protected override unsafe void A (byte[] p0)
		{
			const string __id = "a.([B)V";
			// The Java-side copy of p0 is copied back and its local reference deleted in finally,
			// so both happen even if the Java call throws. For a null p0 neither step runs.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
				GC.KeepAlive (p0);
			}
		}

		static Delegate cb_a_arrayBII;
#pragma warning disable 0169
		static Delegate GetA_arrayBIIHandler ()
		{
			if (cb_a_arrayBII == null)
				cb_a_arrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_V) n_A_arrayBII);
			return cb_a_arrayBII;
		}

		static void n_A_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
		{
			global::Org.Apache.Xml.Security.Algorithms.Implementations.SignatureECDSA __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Algorithms.Implementations.SignatureECDSA> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// p1 and p2 need no conversion; only the array is translated, and it is written back
			// whole.
			byte[] p0 = (byte[]) global::Android.Runtime.JNIEnv.GetArray (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.A (p0, p1, p2);
			if (p0 != null)
				global::Android.Runtime.JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("a", "([BII)V", "GetA_arrayBIIHandler")]
		protected override unsafe void A (byte[] p0, int p1, int p2)
		{
			const string __id = "a.([BII)V";
			// Same copy-in, copy-back pattern as the one-argument overload, with p1 and p2 placed
			// after the array handle in slots 1 and 2.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
				GC.KeepAlive (p0);
			}
		}

		static Delegate cb_a_Ljava_security_Key_;
#pragma warning disable 0169
		static Delegate GetA_Ljava_security_Key_Handler ()
		{
			if (cb_a_Ljava_security_Key_ == null)
				cb_a_Ljava_security_Key_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_A_Ljava_security_Key_);
			return cb_a_Ljava_security_Key_;
		}

		static void n_A_Ljava_security_Key_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Apache.Xml.Security.Algorithms.Implementations.SignatureECDSA __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Algorithms.Implementations.SignatureECDSA> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Gets a managed wrapper for the Java key without taking ownership of native_p0.
			global::Java.Security.IKey p0 = global::Java.Lang.Object.GetObject<global::Java.Security.IKey> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.A (p0);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("a", "(Ljava/security/Key;)V", "GetA_Ljava_security_Key_Handler")]
		protected override unsafe void A (global::Java.Security.IKey p0)
		{
			const string __id = "a.(Ljava/security/Key;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null becomes a null Java reference. Otherwise the key's handle is read through a
				// Java.Lang.Object cast, which the key must support.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the key wrapper alive until the Java call has returned, so its reference
				// cannot be released during the call.
				GC.KeepAlive (p0);
			}
		}

		static Delegate cb_b;
#pragma warning disable 0169
		static Delegate GetBHandler ()
		{
			if (cb_b == null)
				cb_b = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_B);
			return cb_b;
		}

		static IntPtr n_B (IntPtr jnienv, IntPtr native__this)
		{
			// Callback for Java calls of b on a managed subclass, returning a new Java string.
			return global::Android.Runtime.JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Algorithms.Implementations.SignatureECDSA> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer).B ());
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("b", "()Ljava/lang/String;", "GetBHandler")]
		protected override unsafe string B ()
		{
			const string __id = "b.()Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_b_arrayB;
#pragma warning disable 0169
		static Delegate GetB_arrayBHandler ()
		{
			if (cb_b_arrayB == null)
				cb_b_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_B_arrayB);
			return cb_b_arrayB;
		}

		static bool n_B_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Apache.Xml.Security.Algorithms.Implementations.SignatureECDSA __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Algorithms.Implementations.SignatureECDSA> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) global::Android.Runtime.JNIEnv.GetArray (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (byte));
			// The result is saved so the array can be copied back to Java before returning.
			bool __ret = __this.B (p0);
			if (p0 != null)
				global::Android.Runtime.JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("b", "([B)Z", "GetB_arrayBHandler")]
		protected override unsafe bool B (byte[] p0)
		{
			const string __id = "b.([B)Z";
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// The return value is computed before finally runs, so p0 is updated with the
				// Java-side array contents before the caller gets the boolean.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Handler for d. Because D is abstract here, Java calls routed through n_D land in
		/// whichever subclass implements D.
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
			return global::Android.Runtime.JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Algorithms.Implementations.SignatureECDSA> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer).D ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Abstract, so every concrete subclass must implement it; SignatureECDSAInvoker and
		/// SignatureECDSASHA1 both do so by forwarding to Java's d.
		/// </summary>
		[global::Android.Runtime.Register ("d", "()Ljava/lang/String;", "GetDHandler")]
		public abstract string D ();

	}
}
