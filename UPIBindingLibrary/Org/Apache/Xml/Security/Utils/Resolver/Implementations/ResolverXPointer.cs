/*
 * Binds a Java resource-resolver class so that its methods a and b can be called from managed code
 * as A and B, and overridden by managed subclasses. Outgoing calls marshal the arguments and go
 * through _members.InstanceMethods. Java-to-managed calls come in through the static n_ methods.
 * The handler factories named in the Register attributes return delegates that wrap those methods.
 * Each delegate is cached in a static field.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;



namespace Org.Apache.Xml.Security.Utils.Resolver.Implementations {
	[global::Android.Runtime.Register ("org/apache/xml/security/utils/resolver/implementations/ResolverXPointer", DoNotGenerateAcw=true)]
	public class ResolverXPointer : global::Org.Apache.Xml.Security.Utils.Resolver.ResourceResolverSpi {
		/// <summary>
		/// Cached handler delegates for A and B; each stays null until its Get...Handler method
		/// first runs.
		/// </summary>
		static Delegate cb_a_Lorg_w3c_dom_Attr_Ljava_lang_String_;
		static Delegate cb_b_Lorg_w3c_dom_Attr_Ljava_lang_String_;
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps an existing Java object instead of creating a new one.
		/// </summary>
		protected ResolverXPointer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe ResolverXPointer () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java peer is already bound, so no second instance is made.
			if (Handle != IntPtr.Zero)
				return;

			JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Named as the connector in A's Register attribute; it returns the delegate that Java
		/// calls of a are routed to.
		/// </summary>
		private static Delegate GetA_Lorg_w3c_dom_Attr_Ljava_lang_String_Handler ()
		{
			// Created on first request and reused after that.
			if (cb_a_Lorg_w3c_dom_Attr_Ljava_lang_String_ == null)
				cb_a_Lorg_w3c_dom_Attr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_A_Lorg_w3c_dom_Attr_Ljava_lang_String_);
			return cb_a_Lorg_w3c_dom_Attr_Ljava_lang_String_;
		}

		/// <summary>
		/// Wraps the raw Java handles without taking ownership, since the caller still owns them.
		/// It then calls the virtual A, so a managed override runs, and converts the result into a
		/// new local handle to return to Java.
		/// </summary>
		static IntPtr n_A_Lorg_w3c_dom_Attr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			ResolverXPointer __this = global::Java.Lang.Object.GetObject<ResolverXPointer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.W3c.Dom.IAttr p0 = global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.IAttr> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return Android.Runtime.JNIEnv.ToLocalJniHandle (__this.A (p0, p1));
		}

		[Register ("a", "(Lorg/w3c/dom/Attr;Ljava/lang/String;)Lorg/apache/xml/security/signature/XMLSignatureInput;", "GetA_Lorg_w3c_dom_Attr_Ljava_lang_String_Handler")]
		public override unsafe global::Org.Apache.Xml.Security.Signature.XMLSignatureInput A (global::Org.W3c.Dom.IAttr p0, string p1)
		{
			// The string is a new local reference, released in finally even if the Java call
			// throws.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null attribute is sent as a null Java reference; otherwise the wrapper's
				// existing handle is passed as is.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("a.(Lorg/w3c/dom/Attr;Ljava/lang/String;)Lorg/apache/xml/security/signature/XMLSignatureInput;", this, __args);
				// TransferLocalRef hands the returned local reference to the wrapper, so it is not
				// deleted here.
				return global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Signature.XMLSignatureInput> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only p0's raw handle went to Java, so the wrapper is kept reachable until the
				// call returns.
				global::System.GC.KeepAlive (p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		private static Delegate GetB_Lorg_w3c_dom_Attr_Ljava_lang_String_Handler ()
		{
			if (cb_b_Lorg_w3c_dom_Attr_Ljava_lang_String_ == null)
				cb_b_Lorg_w3c_dom_Attr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_B_Lorg_w3c_dom_Attr_Ljava_lang_String_);
			return cb_b_Lorg_w3c_dom_Attr_Ljava_lang_String_;
		}

		/// <summary>
		/// Works like n_A, except that B's bool result goes back to Java directly with no handle
		/// conversion.
		/// </summary>
		static bool n_B_Lorg_w3c_dom_Attr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			ResolverXPointer __this = global::Java.Lang.Object.GetObject<ResolverXPointer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.W3c.Dom.IAttr p0 = global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.IAttr> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.B (p0, p1);
		}

		[Register ("b", "(Lorg/w3c/dom/Attr;Ljava/lang/String;)Z", "GetB_Lorg_w3c_dom_Attr_Ljava_lang_String_Handler")]
		public override unsafe bool B (global::Org.W3c.Dom.IAttr p0, string p1)
		{
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				// Calls Java method b on this object with the same argument marshalling as A,
				// returning the Java boolean unchanged.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("b.(Lorg/w3c/dom/Attr;Ljava/lang/String;)Z", this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Shared lookup table binding the Java class name to ResolverXPointer; all member calls
		/// and the class handle come from here.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/utils/resolver/implementations/ResolverXPointer", typeof (ResolverXPointer));
	}
}
