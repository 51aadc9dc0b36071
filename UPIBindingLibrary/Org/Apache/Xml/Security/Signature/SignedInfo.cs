/*
 * Exposes the Java class org/apache/xml/security/signature/SignedInfo to managed code as a peer
 * that extends the Manifest binding. Every member goes through the one static _members table,
 * which resolves methods from JNI name-and-signature strings such as "b.(Z)Z". Managed-to-Java
 * calls put their arguments into a stackalloc JniArgumentValue array, invoke the Java method
 * virtually, and release any local references in finally blocks. For the Java-to-managed
 * direction, each Register attribute names a Get…Handler method that builds and caches a delegate.
 * The n_ callback inside that delegate finds the managed peer and calls the virtual member, so
 * overrides in managed subclasses can be reached from Java.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Apache.Xml.Security.Signature {
	[global::Android.Runtime.Register ("org/apache/xml/security/signature/SignedInfo", DoNotGenerateAcw=true)]
	public class SignedInfo : global::Org.Apache.Xml.Security.Signature.Manifest {

		/// <summary>
		/// Handle of the Java class that _members resolves. The 'new' modifier hides the Manifest
		/// binding's class_ref, so lookups made through this type use SignedInfo's class and not
		/// its base's.
		/// </summary>
		internal new static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns this type's own member table, so calls routed through JniPeerMembers resolve
		/// against SignedInfo and not against Manifest.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1811:AvoidUnnecessaryCodePaths", Justification = "https://github.com/xamarin/java.interop/issues/655")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType give the interop runtime the Java class and managed
		/// type at which this binding sits, for its dispatch and activation decisions.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1810:AvoidUnnecessaryStaticConstructors", Justification = "Used to ensure that the native type is fully known, at this and base class levels, for JNI activation, etc.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1811:AvoidUnnecessaryCodePaths", Justification = "https://github.com/xamarin/java.interop/issues/655")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1810:AvoidUnnecessaryStaticConstructors", Justification = "Used to ensure that the native type is fully known, at this and base class levels, for JNI activation, etc.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1811:AvoidUnnecessaryCodePaths", Justification = "https://github.com/xamarin/java.interop/issues/655")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object handle. The transfer value says whether this peer takes
		/// over the given reference or leaves it with the caller.
		/// </summary>
		protected SignedInfo (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.xml.security.signature']/class[@name='SignedInfo']/constructor[@name='SignedInfo' and count(parameter)=2 and parameter[1][@type='org.w3c.dom.Element'] and parameter[2][@type='java.lang.String']]"
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1810:AvoidUnnecessaryStaticConstructors", Justification = "Used to ensure that the native type is fully known, at this and base class levels, for JNI activation, etc.")]
		[global::Android.Runtime.Register (".ctor", "(Lorg/w3c/dom/Element;Ljava/lang/String;)V", "")]
		public unsafe SignedInfo (global::Org.W3c.Dom.IElement p0, string p1) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means the peer is being attached to a Java object that already
			// exists, for example during activation from Java, so no second Java instance is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			// p1 becomes a new JNI local string reference; the finally block deletes it whether or
			// not construction throws.
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			try {
				// Two slots, in the order of the JNI signature (Element, then String). A null
				// element is passed as a null JNI reference.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				// StartCreateInstance creates the Java object for GetType(), so a managed subclass
				// is allocated as its own Java type. SetHandle must attach the peer before
				// FinishCreateInstance completes construction with the same arguments.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lorg/w3c/dom/Element;Ljava/lang/String;)V", GetType (), __args);
				// TransferLocalRef makes the peer take over the returned local reference as its
				// own longer-lived handle.
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lorg/w3c/dom/Element;Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				// Only p0's raw Handle was passed to Java, and the collector cannot see that use,
				// so p0 must stay reachable until the call has returned.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached callback delegate for Java calls to a(OutputStream). It stays null until the
		/// handler below first runs.
		/// </summary>
		static Delegate cb_a_Ljava_io_OutputStream_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on A. It builds the delegate on first use and returns
		/// the cached one after that; the null check is not locked.
		/// </summary>
		static Delegate GetA_Ljava_io_OutputStream_Handler ()
		{
			if (cb_a_Ljava_io_OutputStream_ == null)
				cb_a_Ljava_io_OutputStream_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_A_Ljava_io_OutputStream_);
			return cb_a_Ljava_io_OutputStream_;
		}

		/// <summary>
		/// Java entry point. It maps native__this to its managed SignedInfo peer and wraps the Java
		/// OutputStream as a Stream, taking ownership of neither reference, then dispatches to the
		/// virtual A.
		/// </summary>
		static void n_A_Ljava_io_OutputStream_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Signature.SignedInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Android.Runtime.OutputStreamInvoker.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.A (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.xml.security.signature']/class[@name='SignedInfo']/method[@name='a' and count(parameter)=1 and parameter[1][@type='java.io.OutputStream']]"
		[global::Android.Runtime.Register ("a", "(Ljava/io/OutputStream;)V", "GetA_Ljava_io_OutputStream_Handler")]
		public virtual unsafe void A (global::System.IO.Stream? p0)
		{
			// Converts the managed Stream into a local JNI OutputStream reference, which the
			// finally block deletes after the call.
			IntPtr native_p0 = global::Android.Runtime.OutputStreamAdapter.ToLocalJniHandle (p0);

			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				// Invokes a virtually, so the implementation belonging to the Java object's
				// runtime class runs.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("a.(Ljava/io/OutputStream;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached callback delegate for Java calls to b(), filled lazily by GetBHandler.
		/// </summary>
		static Delegate cb_b;
#pragma warning disable 0169
		static Delegate GetBHandler ()
		{
			if (cb_b == null)
				cb_b = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_B);
			return cb_b;
		}

		/// <summary>
		/// Returns the managed result to the Java caller as a new local string reference.
		/// </summary>
		static IntPtr n_B (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Signature.SignedInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.B ();
			return global::Android.Runtime.JNIEnv.NewString (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.xml.security.signature']/class[@name='SignedInfo']/method[@name='b' and count(parameter)=0]"
		[global::Android.Runtime.Register ("b", "()Ljava/lang/String;", "GetBHandler")]
		public virtual unsafe string? B ()
		{
			// The Java String's local reference is turned into a managed string and released. A
			// Java null gives a null result.
			return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("b.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached callback delegate for the boolean overload b(boolean).
		/// </summary>
		static Delegate cb_b_Z;
#pragma warning disable 0169
		static Delegate GetB_ZHandler ()
		{
			if (cb_b_Z == null)
				cb_b_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_Z) n_B_Z);
			return cb_b_Z;
		}

		/// <summary>
		/// Booleans cross JNI by value, so this callback needs no conversion or cleanup beyond
		/// finding the peer.
		/// </summary>
		static bool n_B_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Signature.SignedInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.B (p0);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.xml.security.signature']/class[@name='SignedInfo']/method[@name='b' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("b", "(Z)Z", "GetB_ZHandler")]
		public virtual unsafe bool B (bool p0)
		{
			// No try/finally is needed here: the only argument is a value, and no local reference
			// is created.
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (p0);
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("b.(Z)Z", this, __args);
			return __rm;
		}

		static Delegate cb_c;
#pragma warning disable 0169
		static Delegate GetCHandler ()
		{
			if (cb_c == null)
				cb_c = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_C);
			return cb_c;
		}

		/// <summary>
		/// Hands the managed SignatureAlgorithm back to Java as a local reference.
		/// </summary>
		static IntPtr n_C (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Signature.SignedInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.C ();
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.xml.security.signature']/class[@name='SignedInfo']/method[@name='c' and count(parameter)=0]"
		[global::Android.Runtime.Register ("c", "()Lorg/apache/xml/security/algorithms/SignatureAlgorithm;", "GetCHandler")]
		protected virtual unsafe global::Org.Apache.Xml.Security.Algorithms.SignatureAlgorithm C ()
		{
			// C is protected, so only subclasses call it. GetObject returns the managed peer for
			// the returned Java object, taking over its local reference.
			return global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Algorithms.SignatureAlgorithm> (_members.InstanceMethods.InvokeVirtualObjectMethod ("c.()Lorg/apache/xml/security/algorithms/SignatureAlgorithm;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_f;
#pragma warning disable 0169
		static Delegate GetFHandler ()
		{
			if (cb_f == null)
				cb_f = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_F);
			return cb_f;
		}

		/// <summary>
		/// Returns F's managed string to Java as a new local string reference.
		/// </summary>
		static IntPtr n_F (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Signature.SignedInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.F ();
			return global::Android.Runtime.JNIEnv.NewString (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.xml.security.signature']/class[@name='SignedInfo']/method[@name='f' and count(parameter)=0]"
		[global::Android.Runtime.Register ("f", "()Ljava/lang/String;", "GetFHandler")]
		public virtual unsafe string? F ()
		{
			// The string comes back through the same local-reference-to-string conversion as B().
			return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("f.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// The member table shared by every member above. As a static field, it is initialized
		/// before any constructor or method of the type uses it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/signature/SignedInfo", typeof (SignedInfo));
	}
}
