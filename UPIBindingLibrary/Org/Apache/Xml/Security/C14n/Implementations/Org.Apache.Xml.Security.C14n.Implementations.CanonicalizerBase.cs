/*
 * Exposes a Java canonicalizer class to .NET over JNI, with calls going both ways. In the
 * managed-to-Java direction, each method turns its arguments into JNI handles, packs them into a
 * stack buffer and invokes the Java method by name and signature through the shared _members
 * table. In the Java-to-managed direction, static n_ callbacks wrap the raw handles back into
 * managed objects and call the managed override, which lets subclasses replace behaviour. The
 * Register attribute on each method names the getter that supplies its callback delegate.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Apache.Xml.Security.C14n.Implementations {
	/// <summary>
	/// <para>This abstract class does all the work which is shared amongst all the derived canonicalization methods which are specified in http://www.w3.org/TR/xml-c14n">"Canonical
	/// XML"</a></code> and http://www.w3.org/TR/xml-exc-c14n/">"Exclusive XML Canonicalization"</a></code>.</para>
	/// </summary>
	/// <java-name>org/apache/xml/security/c14n/implementations/CanonicalizerBase</java-name>
	[global::Android.Runtime.Register ("org/apache/xml/security/c14n/implementations/CanonicalizerBase", DoNotGenerateAcw=true)]
	public abstract class CanonicalizerBase : global::Org.Apache.Xml.Security.C14n.CanonicalizerSpi {
		/// <java-name>I</java-name>
		[global::Android.Runtime.Register ("i")]
		protected static unsafe global::Org.W3c.Dom.IAttr I {
			get {
				// The key combines the Java field name and its JNI type, and both must match the
				// Java field exactly.
				const string __id = "i.Lorg/w3c/dom/Attr;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				// TransferLocalRef hands the local reference returned by the field read to the
				// wrapper, so nothing here has to delete it.
				return global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.IAttr> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Every constructor call, field read and method invocation in this class goes through this
		/// table, which is keyed by the Java class name.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/c14n/implementations/CanonicalizerBase", typeof (CanonicalizerBase));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// ThresholdClass and ThresholdType tell the runtime which Java class and managed type
			// this binding stands for, so the InvokeVirtual calls can route correctly when the
			// object is a managed subclass.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes over
		/// the given reference.
		/// </summary>
		protected CanonicalizerBase (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		/// <java-name>
		/// &lt;init&gt;
		/// </java-name>
		[global::Android.Runtime.Register (".ctor", "(Z)V", "")]
		public unsafe CanonicalizerBase (bool p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the Java object is already bound, so a second Java instance
			// must not be constructed.
			if (Handle != IntPtr.Zero)
				return;

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// The handle must be set between StartCreateInstance and FinishCreateInstance so the
			// new Java object is bound to this wrapper before construction completes.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Z)V", GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Z)V", this, __args);
		}

		static Delegate cb_a_Ljava_io_OutputStream_;
#pragma warning disable 0169
		/// <summary>
		/// The delegate is created on first request and then cached in the static field, so every
		/// later registration of the Stream overload reuses the same instance.
		/// </summary>
		static Delegate GetA_Ljava_io_OutputStream_Handler ()
		{
			if (cb_a_Ljava_io_OutputStream_ == null)
				cb_a_Ljava_io_OutputStream_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_A_Ljava_io_OutputStream_);
			return cb_a_Ljava_io_OutputStream_;
		}

		/// <summary>
		/// Java enters here when it calls a on an object with a managed override; neither handle is
		/// taken over, so the Java caller keeps ownership of both.
		/// </summary>
		static void n_A_Ljava_io_OutputStream_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Org.Apache.Xml.Security.C14n.Implementations.CanonicalizerBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.IO.Stream p0 = (global::System.IO.Stream) global::Android.Runtime.OutputStreamInvoker.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.A (p0);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("a", "(Ljava/io/OutputStream;)V", "GetA_Ljava_io_OutputStream_Handler")]
		public override unsafe void A (global::System.IO.Stream p0)
		{
			// The Stream is adapted into a new local Java OutputStream reference, which the
			// finally block deletes even if the Java call throws.
			IntPtr native_p0 = global::Android.Runtime.OutputStreamAdapter.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("a.(Ljava/io/OutputStream;)V", this, __args);
			} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				// KeepAlive keeps p0 reachable until the Java call has returned, so it cannot be
				// collected while Java still uses the adapter.
				GC.KeepAlive (p0);
			}
		}

		static Delegate cb_a_Ljava_util_Set_;
#pragma warning disable 0169
		static Delegate GetA_Ljava_util_Set_Handler ()
		{
			if (cb_a_Ljava_util_Set_ == null)
				cb_a_Ljava_util_Set_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_A_Ljava_util_Set_);
			return cb_a_Ljava_util_Set_;
		}

		static IntPtr n_A_Ljava_util_Set_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Org.Apache.Xml.Security.C14n.Implementations.CanonicalizerBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The incoming Java Set is wrapped as an ICollection without taking its reference.
			global::System.Collections.ICollection p0 = (global::System.Collections.ICollection) global::Android.Runtime.JavaSet.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			var __ret = __this.A (p0);
			// The managed result is copied into a new Java byte array, and that array's handle is
			// returned to the Java caller.
			return global::Android.Runtime.JNIEnv.NewArray (__ret);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("a", "(Ljava/util/Set;)[B", "GetA_Ljava_util_Set_Handler")]
		public unsafe virtual byte[] A (global::System.Collections.ICollection p0)
		{
			// The collection is converted into a new local Java Set reference, which the finally
			// block always deletes.
			IntPtr native_p0 = global::Android.Runtime.JavaSet.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("a.(Ljava/util/Set;)[B", this, __args);
				// GetArray copies the Java byte array into a managed one and releases the local
				// reference it was given.
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p0);
			}
		}

		static Delegate cb_a_Lorg_w3c_dom_Node_;
#pragma warning disable 0169
		static Delegate GetA_Lorg_w3c_dom_Node_Handler ()
		{
			if (cb_a_Lorg_w3c_dom_Node_ == null)
				cb_a_Lorg_w3c_dom_Node_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_A_Lorg_w3c_dom_Node_);
			return cb_a_Lorg_w3c_dom_Node_;
		}

		static IntPtr n_A_Lorg_w3c_dom_Node_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Org.Apache.Xml.Security.C14n.Implementations.CanonicalizerBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.W3c.Dom.INode p0 = global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.INode> (native_p0, JniHandleOwnership.DoNotTransfer);
			var __ret = __this.A (p0);
			return global::Android.Runtime.JNIEnv.NewArray (__ret);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("a", "(Lorg/w3c/dom/Node;)[B", "GetA_Lorg_w3c_dom_Node_Handler")]
		public override unsafe byte[] A (global::Org.W3c.Dom.INode p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null node is passed as a zero handle; otherwise the node's own handle is
				// passed, so there is no local reference to delete, unlike in the Stream and Set
				// overloads.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("a.(Lorg/w3c/dom/Node;)[B", this, __args);
				// The result handle is owned by this call and is released once the bytes have been
				// copied.
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				GC.KeepAlive (p0);
			}
		}

		static Delegate cb_b_Lorg_apache_xml_security_signature_XMLSignatureInput_;
#pragma warning disable 0169
		static Delegate GetB_Lorg_apache_xml_security_signature_XMLSignatureInput_Handler ()
		{
			if (cb_b_Lorg_apache_xml_security_signature_XMLSignatureInput_ == null)
				cb_b_Lorg_apache_xml_security_signature_XMLSignatureInput_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_B_Lorg_apache_xml_security_signature_XMLSignatureInput_);
			return cb_b_Lorg_apache_xml_security_signature_XMLSignatureInput_;
		}

		static IntPtr n_B_Lorg_apache_xml_security_signature_XMLSignatureInput_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Org.Apache.Xml.Security.C14n.Implementations.CanonicalizerBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The XMLSignatureInput handle is wrapped without taking ownership before the managed
			// B is called.
			global::Org.Apache.Xml.Security.Signature.XMLSignatureInput p0 = global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Signature.XMLSignatureInput> (native_p0, JniHandleOwnership.DoNotTransfer);
			var __ret = __this.B (p0);
			return global::Android.Runtime.JNIEnv.NewArray (__ret);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("b", "(Lorg/apache/xml/security/signature/XMLSignatureInput;)[B", "GetB_Lorg_apache_xml_security_signature_XMLSignatureInput_Handler")]
		public unsafe virtual byte[] B (global::Org.Apache.Xml.Security.Signature.XMLSignatureInput p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// This follows the same null-to-zero handle rule as the node overload; KeepAlive
				// in the finally block keeps p0 reachable until the call ends.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("b.(Lorg/apache/xml/security/signature/XMLSignatureInput;)[B", this, __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				GC.KeepAlive (p0);
			}
		}

	}
}
