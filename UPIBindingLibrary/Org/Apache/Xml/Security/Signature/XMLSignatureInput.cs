/*
 * Wraps a Java XMLSignatureInput object so managed code can construct one and call its Java
 * methods through JNI, and so Java can call back into managed overrides. Each Java method is bound
 * by three pieces: a public or protected virtual method that packs arguments into JniArgumentValue
 * slots and invokes the Java method by its "name.signature" key through the shared _members table;
 * a static n_ callback that turns the Java "this" handle back into the managed peer and calls that
 * virtual method; and a Get...Handler method, named in the Register attribute, that builds and
 * caches the callback delegate. Managed streams, strings, arrays and collections are turned into
 * local JNI references before a call, and those references are released afterwards. Returned Java
 * objects are wrapped as managed streams, collections, strings, arrays or nodes.
 */
using System;
using System.IO;
using Android.Runtime;
using Java.Interop;

namespace Org.Apache.Xml.Security.Signature
{
	/// <summary>
	/// Maps this managed type to the Java class of the same path; DoNotGenerateAcw stops a Java
	/// callable wrapper being produced for it, so the existing Java class is used as is.
	/// </summary>
	[Register ("org/apache/xml/security/signature/XMLSignatureInput", DoNotGenerateAcw = true)]
	public class XMLSignatureInput : global::Java.Lang.Object, global::Java.Lang.ICloneable
	{
		/// <summary>
		/// Shared JNI member table for the Java class, created once per type; it resolves and
		/// caches the class reference and method IDs, and every constructor and method call below
		/// looks up its target here by name and JNI signature.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/signature/XMLSignatureInput", typeof (XMLSignatureInput));

		/// <summary>
		/// Raw JNI handle of the Java class, read from the cached peer type rather than looked up
		/// again on each access.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this peer takes over the
		/// reference or leaves it with the caller.
		/// </summary>
		protected XMLSignatureInput (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Binds the Java constructor taking a byte array; the base call passes IntPtr.Zero so no
		/// Java object exists until the steps below create one.
		/// </summary>
		[Register (".ctor", "([B)V", "")]
		public unsafe XMLSignatureInput (byte[] p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "([B)V";

			// If a handle is already set, the Java object exists and this peer is only being
			// attached to it, so creating a second instance is skipped.
			if (Handle != IntPtr.Zero)
				return;

			// Copies the managed bytes into a new Java byte array held as a local reference; it
			// must be released in the finally block below.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// StartCreateInstance allocates the Java object for GetType(), so a managed
				// subclass gets its own Java class; SetHandle then takes ownership of the local
				// reference, and FinishCreateInstance runs the Java constructor with the argument.
				// This order is required: the handle must be set before the constructor runs so
				// that callbacks during construction find this peer.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Only a non-null array was turned into a Java array, so copy-back and release
				// happen just in that case; CopyArray writes any changes the Java side made back
				// into p0.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				// Keeps p0 reachable until the native call has finished, so the collector cannot
				// reclaim it while Java still reads its copy.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Binds the Java constructor taking an InputStream; follows the same create-then-finish
		/// sequence as the byte-array constructor.
		/// </summary>
		[Register (".ctor", "(Ljava/io/InputStream;)V", "")]
		public unsafe XMLSignatureInput (Stream p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Ljava/io/InputStream;)V";

			if (Handle != IntPtr.Zero)
				return;

			// Wraps the managed Stream in a Java InputStream and returns a local reference to it;
			// that reference is deleted after the constructor returns, which only drops this
			// call's reference and not the Java object.
			IntPtr native_p0 = InputStreamAdapter.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Binds the Java constructor taking a DOM node; the node is passed by its existing handle,
		/// so no local reference is created or released here.
		/// </summary>
		[Register (".ctor", "(Lorg/w3c/dom/Node;)V", "")]
		public unsafe XMLSignatureInput (global::Org.W3c.Dom.INode p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Lorg/w3c/dom/Node;)V";

			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null node is passed to Java as a null reference; otherwise the node must be a
				// Java.Lang.Object, since the cast throws InvalidCastException for any other INode
				// implementation.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Caches the callback delegate for Java method a()Z; it stays null until Java first asks
		/// for the handler.
		/// </summary>
		static Delegate cb_a;
		/// <summary>
		/// Creates the delegate on first call and returns the same instance afterwards; the
		/// Register attribute on A() names this method so the runtime can find it.
		/// </summary>
		static Delegate GetAHandler ()
		{
			if (cb_a == null)
				cb_a = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_Z (n_A));
			return cb_a;
		}

		/// <summary>
		/// Entry point Java uses when a()Z is invoked on an object whose managed type overrides A;
		/// DoNotTransfer is used because the "this" handle belongs to the Java caller, and calling
		/// the virtual A lets the override run.
		/// </summary>
		static bool n_A (IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.A ();
		}

		/// <summary>
		/// Links the Java method a with signature ()Z to this managed method and to GetAHandler,
		/// through which Java reaches managed overrides.
		/// </summary>
		[Register ("a", "()Z", "GetAHandler")]
		public virtual unsafe bool A ()
		{
			// No arguments, so null is passed for the argument pointer; the Java boolean result is
			// returned directly.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("a.()Z", this, null);
		}

		/// <summary>
		/// Callback cache for a(Z)V, the one-argument overload of a; same lazy pattern as cb_a.
		/// </summary>
		static Delegate cb_a_Z;
		static Delegate GetA_ZHandler ()
		{
			if (cb_a_Z == null)
				cb_a_Z = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPZ_V (n_A_Z));
			return cb_a_Z;
		}

		/// <summary>
		/// Receives the Java boolean already converted to bool and forwards it to the managed
		/// overload.
		/// </summary>
		static void n_A_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.A (p0);
		}

		[Register ("a", "(Z)V", "GetA_ZHandler")]
		public virtual unsafe void A (bool p0)
		{
			// One stack slot holds the bool; the slot order must match the parameter order of the
			// JNI signature.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("a.(Z)V", this, __args);
		}

		static Delegate cb_a_Ljava_io_OutputStream_;
		static Delegate GetA_Ljava_io_OutputStream_Handler ()
		{
			if (cb_a_Ljava_io_OutputStream_ == null)
				cb_a_Ljava_io_OutputStream_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPL_V (n_A_Ljava_io_OutputStream_));
			return cb_a_Ljava_io_OutputStream_;
		}

		/// <summary>
		/// Converts the incoming Java OutputStream to a managed Stream wrapper without taking
		/// ownership of the caller's reference.
		/// </summary>
		static void n_A_Ljava_io_OutputStream_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = OutputStreamInvoker.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.A (p0);
		}

		[Register ("a", "(Ljava/io/OutputStream;)V", "GetA_Ljava_io_OutputStream_Handler")]
		public virtual unsafe void A (Stream p0)
		{
			// Wraps the managed Stream as a Java OutputStream local reference so Java can write
			// into it; the reference is deleted in the finally block and p0 is kept alive until
			// the call returns.
			IntPtr native_p0 = OutputStreamAdapter.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("a.(Ljava/io/OutputStream;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p0);
			}
		}

		static Delegate cb_a_Ljava_io_OutputStream_Z;
		static Delegate GetA_Ljava_io_OutputStream_ZHandler ()
		{
			if (cb_a_Ljava_io_OutputStream_Z == null)
				cb_a_Ljava_io_OutputStream_Z = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPLZ_V (n_A_Ljava_io_OutputStream_Z));
			return cb_a_Ljava_io_OutputStream_Z;
		}

		/// <summary>
		/// Forwards both Java arguments, stream then bool, to the two-argument managed overload.
		/// </summary>
		static void n_A_Ljava_io_OutputStream_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = OutputStreamInvoker.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.A (p0, p1);
		}

		[Register ("a", "(Ljava/io/OutputStream;Z)V", "GetA_Ljava_io_OutputStream_ZHandler")]
		public virtual unsafe void A (Stream p0, bool p1)
		{
			IntPtr native_p0 = OutputStreamAdapter.ToLocalJniHandle (p0);
			try {
				// Two slots, stream first and bool second, matching the signature
				// (Ljava/io/OutputStream;Z)V.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("a.(Ljava/io/OutputStream;Z)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p0);
			}
		}

		static Delegate cb_a_Ljava_lang_String_;
		static Delegate GetA_Ljava_lang_String_Handler ()
		{
			if (cb_a_Ljava_lang_String_ == null)
				cb_a_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPL_V (n_A_Ljava_lang_String_));
			return cb_a_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the Java string into a managed string; the reference stays owned by the Java
		/// caller.
		/// </summary>
		static void n_A_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.A (p0);
		}

		[Register ("a", "(Ljava/lang/String;)V", "GetA_Ljava_lang_String_Handler")]
		public virtual unsafe void A (string p0)
		{
			// Creates a Java string local reference from p0; it is deleted after the call, so the
			// Java method must hold its own reference to keep the string.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("a.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_a_Lorg_apache_xml_security_signature_NodeFilter_;
		static Delegate GetA_Lorg_apache_xml_security_signature_NodeFilter_Handler ()
		{
			if (cb_a_Lorg_apache_xml_security_signature_NodeFilter_ == null)
				cb_a_Lorg_apache_xml_security_signature_NodeFilter_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPL_V (n_A_Lorg_apache_xml_security_signature_NodeFilter_));
			return cb_a_Lorg_apache_xml_security_signature_NodeFilter_;
		}

		/// <summary>
		/// Looks up or creates the managed INodeFilter peer for the Java argument before forwarding
		/// it.
		/// </summary>
		static void n_A_Lorg_apache_xml_security_signature_NodeFilter_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = GetObject<INodeFilter> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.A (p0);
		}

		[Register ("a", "(Lorg/apache/xml/security/signature/NodeFilter;)V", "GetA_Lorg_apache_xml_security_signature_NodeFilter_Handler")]
		public virtual unsafe void A (INodeFilter p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Same null-to-zero and cast rule as the node constructor: a non-null filter must
				// be a Java.Lang.Object.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("a.(Lorg/apache/xml/security/signature/NodeFilter;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		static Delegate cb_a_Lorg_w3c_dom_Node_;
		static Delegate GetA_Lorg_w3c_dom_Node_Handler ()
		{
			if (cb_a_Lorg_w3c_dom_Node_ == null)
				cb_a_Lorg_w3c_dom_Node_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPL_V (n_A_Lorg_w3c_dom_Node_));
			return cb_a_Lorg_w3c_dom_Node_;
		}

		/// <summary>
		/// Converts the Java node argument to its managed INode peer; the caller keeps ownership of
		/// the reference.
		/// </summary>
		static void n_A_Lorg_w3c_dom_Node_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = GetObject<global::Org.W3c.Dom.INode> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.A (p0);
		}

		[Register ("a", "(Lorg/w3c/dom/Node;)V", "GetA_Lorg_w3c_dom_Node_Handler")]
		public virtual unsafe void A (global::Org.W3c.Dom.INode p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("a.(Lorg/w3c/dom/Node;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		static Delegate cb_b;
		static Delegate GetBHandler ()
		{
			if (cb_b == null)
				cb_b = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_L (n_B));
			return cb_b;
		}

		/// <summary>
		/// Java expects a java.util.Set back, so the managed collection returned by B is converted
		/// to a local JNI reference that Java then owns.
		/// </summary>
		static IntPtr n_B (IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JavaSet.ToLocalJniHandle (__this.B ());
		}

		[Register ("b", "()Ljava/util/Set;", "GetBHandler")]
		public virtual unsafe System.Collections.ICollection B ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("b.()Ljava/util/Set;", this, null);
			// Wraps the returned Java Set as a managed ICollection; TransferLocalRef hands the
			// local reference to the wrapper so it is not leaked.
			return JavaSet.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_b_Z;
		static Delegate GetB_ZHandler ()
		{
			if (cb_b_Z == null)
				cb_b_Z = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPZ_L (n_B_Z));
			return cb_b_Z;
		}

		/// <summary>
		/// Same as n_B but forwards the bool argument to B(bool).
		/// </summary>
		static IntPtr n_B_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JavaSet.ToLocalJniHandle (__this.B (p0));
		}

		[Register ("b", "(Z)Ljava/util/Set;", "GetB_ZHandler")]
		public virtual unsafe System.Collections.ICollection B (bool p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// Same as B() except one bool argument is passed to b(Z) before the Set is wrapped.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("b.(Z)Ljava/util/Set;", this, __args);
			return JavaSet.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_b_Ljava_io_OutputStream_;
		static Delegate GetB_Ljava_io_OutputStream_Handler ()
		{
			if (cb_b_Ljava_io_OutputStream_ == null)
				cb_b_Ljava_io_OutputStream_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPL_V (n_B_Ljava_io_OutputStream_));
			return cb_b_Ljava_io_OutputStream_;
		}

		/// <summary>
		/// Forwards a Java OutputStream to the managed B(Stream) overload, wrapped without taking
		/// ownership.
		/// </summary>
		static void n_B_Ljava_io_OutputStream_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = OutputStreamInvoker.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.B (p0);
		}

		[Register ("b", "(Ljava/io/OutputStream;)V", "GetB_Ljava_io_OutputStream_Handler")]
		public virtual unsafe void B (Stream p0)
		{
			// Same stream handling as A(Stream): local reference created, used for the call, then
			// deleted with p0 kept alive.
			IntPtr native_p0 = OutputStreamAdapter.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("b.(Ljava/io/OutputStream;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p0);
			}
		}

		static Delegate cb_b_Ljava_lang_String_;
		static Delegate GetB_Ljava_lang_String_Handler ()
		{
			if (cb_b_Ljava_lang_String_ == null)
				cb_b_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPL_V (n_B_Ljava_lang_String_));
			return cb_b_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the Java string argument and forwards it to B(string).
		/// </summary>
		static void n_B_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.B (p0);
		}

		[Register ("b", "(Ljava/lang/String;)V", "GetB_Ljava_lang_String_Handler")]
		public virtual unsafe void B (string p0)
		{
			// Same string handling as A(string); the local reference is released whether or not
			// the call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("b.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_c;
		static Delegate GetCHandler ()
		{
			if (cb_c == null)
				cb_c = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_L (n_C));
			return cb_c;
		}

		/// <summary>
		/// Converts the managed Stream returned by C into a Java InputStream reference for the Java
		/// caller.
		/// </summary>
		static IntPtr n_C (IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return InputStreamAdapter.ToLocalJniHandle (__this.C ());
		}

		[Register ("c", "()Ljava/io/InputStream;", "GetCHandler")]
		public virtual unsafe Stream C ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("c.()Ljava/io/InputStream;", this, null);
			// Wraps the Java InputStream result as a managed Stream that takes ownership of the
			// local reference.
			return InputStreamInvoker.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_c_Z;
		static Delegate GetC_ZHandler ()
		{
			if (cb_c_Z == null)
				cb_c_Z = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPZ_V (n_C_Z));
			return cb_c_Z;
		}

		/// <summary>
		/// Forwards the Java bool to C(bool); nothing is returned to Java.
		/// </summary>
		static void n_C_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.C (p0);
		}

		[Register ("c", "(Z)V", "GetC_ZHandler")]
		public virtual unsafe void C (bool p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// Invokes c(Z)V with the single bool slot; no result to convert.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("c.(Z)V", this, __args);
		}

		static Delegate cb_d;
		static Delegate GetDHandler ()
		{
			if (cb_d == null)
				cb_d = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_L (n_D));
			return cb_d;
		}

		/// <summary>
		/// Same conversion as n_C: the managed Stream from D becomes a Java InputStream reference.
		/// </summary>
		static IntPtr n_D (IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return InputStreamAdapter.ToLocalJniHandle (__this.D ());
		}

		[Register ("d", "()Ljava/io/InputStream;", "GetDHandler")]
		public virtual unsafe Stream D ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("d.()Ljava/io/InputStream;", this, null);
			// Wraps the returned Java InputStream, taking over its local reference.
			return InputStreamInvoker.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_d_Z;
		static Delegate GetD_ZHandler ()
		{
			if (cb_d_Z == null)
				cb_d_Z = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPZ_V (n_D_Z));
			return cb_d_Z;
		}

		/// <summary>
		/// Forwards the Java bool to D(bool).
		/// </summary>
		static void n_D_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.D (p0);
		}

		[Register ("d", "(Z)V", "GetD_ZHandler")]
		public virtual unsafe void D (bool p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("d.(Z)V", this, __args);
		}

		static Delegate cb_e;
		static Delegate GetEHandler ()
		{
			if (cb_e == null)
				cb_e = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_L (n_E));
			return cb_e;
		}

		/// <summary>
		/// Copies the managed byte array returned by E into a new Java byte array for the Java
		/// caller.
		/// </summary>
		static IntPtr n_E (IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.E ());
		}

		[Register ("e", "()[B", "GetEHandler")]
		public virtual unsafe byte[] E ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("e.()[B", this, null);
			// Copies the Java byte array into a new managed byte[] and releases the local
			// reference because of TransferLocalRef.
			return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		static Delegate cb_f;
		static Delegate GetFHandler ()
		{
			if (cb_f == null)
				cb_f = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_Z (n_F));
			return cb_f;
		}

		/// <summary>
		/// Boolean callbacks such as this one return the managed result directly, since bool needs
		/// no JNI reference.
		/// </summary>
		static bool n_F (IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.F ();
		}

		[Register ("f", "()Z", "GetFHandler")]
		public virtual unsafe bool F ()
		{
			// Invokes f()Z with no arguments and returns its boolean.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("f.()Z", this, null);
		}

		static Delegate cb_g;
		static Delegate GetGHandler ()
		{
			if (cb_g == null)
				cb_g = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_Z (n_G));
			return cb_g;
		}

		static bool n_G (IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.G ();
		}

		[Register ("g", "()Z", "GetGHandler")]
		public virtual unsafe bool G ()
		{
			// Invokes g()Z with no arguments and returns its boolean.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("g.()Z", this, null);
		}

		static Delegate cb_h;
		static Delegate GetHHandler ()
		{
			if (cb_h == null)
				cb_h = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_Z (n_H));
			return cb_h;
		}

		static bool n_H (IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.H ();
		}

		[Register ("h", "()Z", "GetHHandler")]
		public virtual unsafe bool H ()
		{
			// Invokes h()Z with no arguments and returns its boolean.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("h.()Z", this, null);
		}

		static Delegate cb_i;
		static Delegate GetIHandler ()
		{
			if (cb_i == null)
				cb_i = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_Z (n_I));
			return cb_i;
		}

		static bool n_I (IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.I ();
		}

		[Register ("i", "()Z", "GetIHandler")]
		public virtual unsafe bool I ()
		{
			// Invokes i()Z with no arguments and returns its boolean.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("i.()Z", this, null);
		}

		static Delegate cb_j;
		static Delegate GetJHandler ()
		{
			if (cb_j == null)
				cb_j = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_Z (n_J));
			return cb_j;
		}

		static bool n_J (IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.J ();
		}

		[Register ("j", "()Z", "GetJHandler")]
		public virtual unsafe bool J ()
		{
			// Invokes j()Z with no arguments and returns its boolean.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("j.()Z", this, null);
		}

		static Delegate cb_k;
		static Delegate GetKHandler ()
		{
			if (cb_k == null)
				cb_k = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_L (n_K));
			return cb_k;
		}

		static IntPtr n_K (IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed string returned by K into a new Java string reference for the
			// caller.
			return JNIEnv.NewString (__this.K ());
		}

		[Register ("k", "()Ljava/lang/String;", "GetKHandler")]
		public virtual unsafe string K ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("k.()Ljava/lang/String;", this, null);
			// Copies the returned Java string into a managed string and frees the local reference.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_l;
		static Delegate GetLHandler ()
		{
			if (cb_l == null)
				cb_l = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_L (n_L));
			return cb_l;
		}

		static IntPtr n_L (IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the managed node's Java handle as a new local reference for the Java caller.
			return JNIEnv.ToLocalJniHandle (__this.L ());
		}

		[Register ("l", "()Lorg/w3c/dom/Node;", "GetLHandler")]
		public virtual unsafe global::Org.W3c.Dom.INode L ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("l.()Lorg/w3c/dom/Node;", this, null);
			// Finds or creates the managed INode peer for the returned handle, taking ownership of
			// the local reference.
			return GetObject<global::Org.W3c.Dom.INode> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_m;
		static Delegate GetMHandler ()
		{
			if (cb_m == null)
				cb_m = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_L (n_M));
			return cb_m;
		}

		static IntPtr n_M (IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.M ());
		}

		[Register ("m", "()Lorg/w3c/dom/Node;", "GetMHandler")]
		public virtual unsafe global::Org.W3c.Dom.INode M ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("m.()Lorg/w3c/dom/Node;", this, null);
			// Same lookup as L(), but for the node returned by Java method m.
			return GetObject<global::Org.W3c.Dom.INode> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_n;
		static Delegate GetNHandler ()
		{
			if (cb_n == null)
				cb_n = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_Z (n_N));
			return cb_n;
		}

		static bool n_N (IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.N ();
		}

		[Register ("n", "()Z", "GetNHandler")]
		public virtual unsafe bool N ()
		{
			// Invokes n()Z with no arguments and returns its boolean.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("n.()Z", this, null);
		}

		static Delegate cb_o;
		static Delegate GetOHandler ()
		{
			if (cb_o == null)
				cb_o = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_L (n_O));
			return cb_o;
		}

		static IntPtr n_O (IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return InputStreamAdapter.ToLocalJniHandle (__this.O ());
		}

		/// <summary>
		/// Protected, so only subclasses can call it from managed code, yet Java still reaches an
		/// override through GetOHandler.
		/// </summary>
		[Register ("o", "()Ljava/io/InputStream;", "GetOHandler")]
		protected virtual unsafe Stream O ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("o.()Ljava/io/InputStream;", this, null);
			// Wraps the Java InputStream result as a managed Stream, as C() and D() do.
			return InputStreamInvoker.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_p;
		static Delegate GetPHandler ()
		{
			if (cb_p == null)
				cb_p = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_L (n_P));
			return cb_p;
		}

		static IntPtr n_P (IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<XMLSignatureInput> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed IList returned by P into a Java List local reference for the
			// Java caller.
			return JavaList.ToLocalJniHandle (__this.P ());
		}

		[Register ("p", "()Ljava/util/List;", "GetPHandler")]
		public virtual unsafe System.Collections.IList P ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("p.()Ljava/util/List;", this, null);
			// Wraps the returned Java List as a managed IList that takes ownership of the local
			// reference.
			return JavaList.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}
}
