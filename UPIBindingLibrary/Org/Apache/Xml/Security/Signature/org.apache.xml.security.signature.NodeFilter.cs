/*
 * Lets managed code call a Java object that implements the NodeFilter interface, and lets Java
 * call back into managed INodeFilter implementations. The invoker first checks that a raw handle
 * is an instance of the interface. It then keeps a global reference to that object's concrete
 * class and looks up each Java method ID from that class on first use, caching it per instance.
 * The static n_ callbacks find the managed INodeFilter for a Java object and forward the call to
 * the matching A overload.
 */
using System;
using Java.Interop;
using Android.Runtime;

namespace Org.Apache.Xml.Security.Signature {
	[global::Android.Runtime.Register ("org/apache/xml/security/signature/NodeFilter", DoNotGenerateAcw=true)]
	internal class INodeFilterInvoker : global::Java.Lang.Object, INodeFilter {
		/// <summary>
		/// Handle of the interface class itself, used only for the instance check; class_ref holds
		/// the wrapped object's concrete class.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		IntPtr class_ref;

		public static INodeFilter GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Signature.INodeFilter> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Rejects a handle whose Java object does not implement the interface, naming both
			// classes in the error; this runs before the base constructor adopts the handle.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "org.apache.xml.security.signature.NodeFilter"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// This instance owns the global class reference; zeroing it after deletion makes a
			// repeated Dispose skip the delete.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public INodeFilterInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference, which is promoted to a global one so it
			// outlives this call, and the local is then freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_a_Lorg_w3c_dom_Node_;
		static Delegate GetA_Lorg_w3c_dom_Node_Handler ()
		{
			if (cb_a_Lorg_w3c_dom_Node_ == null)
				cb_a_Lorg_w3c_dom_Node_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_A_Lorg_w3c_dom_Node_);
			return cb_a_Lorg_w3c_dom_Node_;
		}

		static int n_A_Lorg_w3c_dom_Node_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.Apache.Xml.Security.Signature.INodeFilter __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Signature.INodeFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The node argument is wrapped without taking ownership of the caller's reference.
			global::Org.W3c.Dom.INode p0 = global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.INode> (native_p0, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.A (p0);
			return __ret;
		}

		IntPtr id_a_Lorg_w3c_dom_Node_;
		public unsafe int A (global::Org.W3c.Dom.INode p0)
		{
			// The method ID is looked up once per instance on the concrete class and reused on
			// later calls.
			if (id_a_Lorg_w3c_dom_Node_ == IntPtr.Zero)
				id_a_Lorg_w3c_dom_Node_ = JNIEnv.GetMethodID (class_ref, "a", "(Lorg/w3c/dom/Node;)I");
			JValue* __args = stackalloc JValue [1];
			// A null node is passed to Java as a null reference.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			int __ret = JNIEnv.CallIntMethod (Handle, id_a_Lorg_w3c_dom_Node_, __args);
			return __ret;
		}

		static Delegate cb_a_Lorg_w3c_dom_Node_I;
		static Delegate GetA_Lorg_w3c_dom_Node_IHandler ()
		{
			if (cb_a_Lorg_w3c_dom_Node_I == null)
				cb_a_Lorg_w3c_dom_Node_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_I) n_A_Lorg_w3c_dom_Node_I);
			return cb_a_Lorg_w3c_dom_Node_I;
		}

		static int n_A_Lorg_w3c_dom_Node_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Org.Apache.Xml.Security.Signature.INodeFilter __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Signature.INodeFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.W3c.Dom.INode p0 = global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.INode> (native_p0, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.A (p0, p1);
			return __ret;
		}

		IntPtr id_a_Lorg_w3c_dom_Node_I;
		public unsafe int A (global::Org.W3c.Dom.INode p0, int p1)
		{
			// Separate cached ID, because the (Node, int) overload has its own JNI signature.
			if (id_a_Lorg_w3c_dom_Node_I == IntPtr.Zero)
				id_a_Lorg_w3c_dom_Node_I = JNIEnv.GetMethodID (class_ref, "a", "(Lorg/w3c/dom/Node;I)I");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1);
			int __ret = JNIEnv.CallIntMethod (Handle, id_a_Lorg_w3c_dom_Node_I, __args);
			return __ret;
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/signature/NodeFilter", typeof (INodeFilterInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			// Returns the concrete class held by this instance, not the interface class behind
			// java_class_ref.
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
	}
}
