/*
 * Exposes a Java resource-resolver class to .NET through JNI. Managed calls to A and B marshal an
 * attribute and a string into JNI arguments and invoke the Java methods a and b. In the other
 * direction, the static n_ callbacks let Java calls to a and b reach managed overrides in
 * subclasses. Both directions share the per-class _members table, whose cached class reference
 * also backs class_ref and ThresholdClass. Only the handle constructor is declared, so an instance
 * either wraps an existing Java object or comes from a managed subclass.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;
using Org.W3c.Dom;
using Org.Apache.Xml.Security.Signature;

namespace Org.Apache.Xml.Security.Utils.Resolver.Implementations {
	/// <summary>
	/// Maps this type to the named Java class. DoNotGenerateAcw means no Java wrapper class is
	/// produced for it, because the Java class already exists.
	/// </summary>
	[Register ("org/apache/xml/security/utils/resolver/implementations/ResolverAnonymous", DoNotGenerateAcw = true)]
	public class ResolverAnonymous : ResourceResolverSpi {
		/// <summary>
		/// One member table for this Java class, resolved by its JNI name. Every method call and
		/// the type properties below go through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/utils/resolver/implementations/ResolverAnonymous", typeof (ResolverAnonymous));

		/// <summary>
		/// Callback delegates stay null until the matching connector getter first runs, and are
		/// reused after that.
		/// </summary>
		static Delegate cb_a_Lorg_w3c_dom_Attr_Ljava_lang_String_;
		static Delegate cb_b_Lorg_w3c_dom_Attr_Ljava_lang_String_;

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when an existing Java reference is wrapped. transfer tells whether this wrapper
		/// takes over the reference or leaves it with the caller.
		/// </summary>
		protected ResolverAnonymous (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// The Register attribute on A names this getter. It wraps the native callback so it can be
		/// bound to the Java method, and builds the delegate only on the first call.
		/// </summary>
		static Delegate GetA_Lorg_w3c_dom_Attr_Ljava_lang_String_Handler ()
		{
			if (cb_a_Lorg_w3c_dom_Attr_Ljava_lang_String_ == null)
				cb_a_Lorg_w3c_dom_Attr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_L (n_A_Lorg_w3c_dom_Attr_Ljava_lang_String_));
			return cb_a_Lorg_w3c_dom_Attr_Ljava_lang_String_;
		}

		/// <summary>
		/// Runs when Java invokes a on an object backed by a managed subclass. It wraps the Java
		/// this, the attribute and the string without taking ownership of their references, then
		/// dispatches to the managed override.
		/// </summary>
		static IntPtr n_A_Lorg_w3c_dom_Attr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = Java.Lang.Object.GetObject<ResolverAnonymous> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = Java.Lang.Object.GetObject<IAttr> (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// The result goes back to Java as a new local reference that Java then owns.
			return JNIEnv.ToLocalJniHandle (__this.A (p0, p1));
		}

		[Register ("a", "(Lorg/w3c/dom/Attr;Ljava/lang/String;)Lorg/apache/xml/security/signature/XMLSignatureInput;", "GetA_Lorg_w3c_dom_Attr_Ljava_lang_String_Handler")]
		public override unsafe XMLSignatureInput A (IAttr p0, string p1)
		{
			// The string becomes a Java local reference owned by this method. The finally block
			// frees it whether the call returns or throws.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// Two argument slots on the stack, in Java parameter order. A null attribute is
				// passed as a zero handle, which Java receives as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod (
						"a.(Lorg/w3c/dom/Attr;Ljava/lang/String;)Lorg/apache/xml/security/signature/XMLSignatureInput;", this, __args);
				// TransferLocalRef lets the returned wrapper take over the local reference
				// produced by the call, so it is not deleted here.
				return Java.Lang.Object.GetObject<Org.Apache.Xml.Security.Signature.XMLSignatureInput> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the attribute's wrapper reachable until the Java call has finished, so its
				// handle is not released mid-call.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Same one-time caching as the getter for A, but the delegate returns a JNI boolean.
		/// </summary>
		static Delegate GetB_Lorg_w3c_dom_Attr_Ljava_lang_String_Handler ()
		{
			if (cb_b_Lorg_w3c_dom_Attr_Ljava_lang_String_ == null)
				cb_b_Lorg_w3c_dom_Attr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_Z (n_B_Lorg_w3c_dom_Attr_Ljava_lang_String_));
			return cb_b_Lorg_w3c_dom_Attr_Ljava_lang_String_;
		}

		/// <summary>
		/// The Java-to-managed path for b. The bool result is returned directly, with no reference
		/// to hand back.
		/// </summary>
		static bool n_B_Lorg_w3c_dom_Attr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = Java.Lang.Object.GetObject<ResolverAnonymous> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = Java.Lang.Object.GetObject<IAttr> (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.B (p0, p1);
		}

		[Register ("b", "(Lorg/w3c/dom/Attr;Ljava/lang/String;)Z", "GetB_Lorg_w3c_dom_Attr_Ljava_lang_String_Handler")]
		public override unsafe bool B (IAttr p0, string p1)
		{
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				// Returns the Java boolean as it is; the string reference is still freed in
				// finally.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (
						"b.(Lorg/w3c/dom/Attr;Ljava/lang/String;)Z", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				GC.KeepAlive (p0);
			}
		}
	}
}
