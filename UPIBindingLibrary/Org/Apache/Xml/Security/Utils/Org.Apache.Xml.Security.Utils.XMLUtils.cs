/*
 * Exposes static methods of a Java XML utility class to .NET over JNI. Each overload forwards to
 * the Java static method whose name and signature string it passes to the shared _members table.
 * Every call follows the same pattern: convert the arguments to JNI values, invoke the method, and
 * convert the returned reference to a managed wrapper, string or array. In finally, each call then
 * deletes the local references it created and keeps its managed arguments alive until the call
 * returns. Instances come only through the protected constructor that wraps an existing Java
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;


namespace Org.Apache.Xml.Security.Utils {
	[global::Android.Runtime.Register ("org/apache/xml/security/utils/XMLUtils", DoNotGenerateAcw=true)]
	public partial class XMLUtils : global::Java.Lang.Object {

		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// This is the only way to get an instance: it wraps an existing Java reference, and
		/// transfer decides who owns that reference.
		/// </summary>
		protected XMLUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Every static call below shares this table, and the class path must match the Java class
		/// for method lookup to succeed.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("org/apache/xml/security/utils/XMLUtils", typeof (XMLUtils));

		/// <summary>
		/// Java tells these overloads apart only by the signature string each one passes. A change
		/// to a parameter or return type must therefore be matched both in that string and in this
		/// Register attribute.
		/// </summary>
		[global::Android.Runtime.Register ("a", "(Ljava/util/Set;)Lorg/w3c/dom/Document;", "")]
		public static unsafe global::Org.W3c.Dom.IDocument A (global::System.Collections.ICollection p0)
		{
			// The collection is turned into a local java.util.Set reference that this method owns
			// and deletes in finally, even if the call throws.
			IntPtr native_p0 = global::Android.Runtime.JavaSet.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("a.(Ljava/util/Set;)Lorg/w3c/dom/Document;", __args);
				// TransferLocalRef lets the returned wrapper take over the local reference, so it
				// is not deleted here.
				return global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.IDocument> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				global::System.GC.KeepAlive (p0);
			}
		}

		[global::Android.Runtime.Register ("a", "(Lorg/w3c/dom/Document;)V", "")]
		public static unsafe void A (global::Org.W3c.Dom.IDocument p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null document is passed as Java null. A non-null value must be a
				// Java.Lang.Object, or the cast throws InvalidCastException before any call is
				// made.
				__args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) (p0)).Handle);
				_members.StaticMethods.InvokeVoidMethod ("a.(Lorg/w3c/dom/Document;)V", __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		[global::Android.Runtime.Register ("a", "(Lorg/w3c/dom/Document;Ljava/lang/String;)Lorg/w3c/dom/Element;", "")]
		public static unsafe global::Org.W3c.Dom.IElement A (global::Org.W3c.Dom.IDocument p0, string p1)
		{
			// A new local Java string is made for p1 and deleted in finally, whether the call
			// returns or throws.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) (p0)).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("a.(Lorg/w3c/dom/Document;Ljava/lang/String;)Lorg/w3c/dom/Element;", __args);
				return global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.IElement> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				// KeepAlive stops the collector from finalizing p0's wrapper, and with it the Java
				// reference its Handle names, while Java still uses that handle.
				global::System.GC.KeepAlive (p0);
			}
		}

		[global::Android.Runtime.Register ("a", "(Lorg/w3c/dom/Element;)Ljava/lang/String;", "")]
		public static unsafe string A (global::Org.W3c.Dom.IElement p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) (p0)).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("a.(Lorg/w3c/dom/Element;)Ljava/lang/String;", __args);
				// The Java string result is converted to a managed string, and its local reference
				// is released through TransferLocalRef.
				return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		[global::Android.Runtime.Register ("a", "(Lorg/w3c/dom/Node;)Lorg/w3c/dom/Element;", "")]
		public static unsafe global::Org.W3c.Dom.IElement A (global::Org.W3c.Dom.INode p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) (p0)).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("a.(Lorg/w3c/dom/Node;)Lorg/w3c/dom/Element;", __args);
				return global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.IElement> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		[global::Android.Runtime.Register ("a", "(Lorg/w3c/dom/Node;Ljava/lang/String;)[Lorg/w3c/dom/Element;", "")]
		public static unsafe global::Org.W3c.Dom.IElement[] A (global::Org.W3c.Dom.INode p0, string p1)
		{
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) (p0)).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("a.(Lorg/w3c/dom/Node;Ljava/lang/String;)[Lorg/w3c/dom/Element;", __args);
				// GetArray converts the returned Java element array into a managed IElement[] and
				// takes over the local reference.
				return (global::Org.W3c.Dom.IElement[]) JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Org.W3c.Dom.IElement));
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				global::System.GC.KeepAlive (p0);
			}
		}

		[global::Android.Runtime.Register ("a", "(Lorg/w3c/dom/Node;Ljava/lang/String;I)Lorg/w3c/dom/Element;", "")]
		public static unsafe global::Org.W3c.Dom.IElement A (global::Org.W3c.Dom.INode p0, string p1, int p2)
		{
			// The string is converted before the try. Inside it, the argument slots must follow
			// the signature's order: node, string, int.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) (p0)).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				// p2 goes across as a raw Java int; no range check is made on this side.
				__args [2] = new JniArgumentValue (p2);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("a.(Lorg/w3c/dom/Node;Ljava/lang/String;I)Lorg/w3c/dom/Element;", __args);
				return global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.IElement> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				global::System.GC.KeepAlive (p0);
			}
		}

		[global::Android.Runtime.Register ("a", "(Lorg/w3c/dom/Node;Ljava/lang/String;Ljava/lang/String;)[Lorg/w3c/dom/Element;", "")]
		public static unsafe global::Org.W3c.Dom.IElement[] A (global::Org.W3c.Dom.INode p0, string p1, string p2)
		{
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// Each string gets its own local reference, and each is deleted in finally.
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) (p0)).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("a.(Lorg/w3c/dom/Node;Ljava/lang/String;Ljava/lang/String;)[Lorg/w3c/dom/Element;", __args);
				return (global::Org.W3c.Dom.IElement[]) JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Org.W3c.Dom.IElement));
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				global::System.GC.KeepAlive (p0);
			}
		}

		[global::Android.Runtime.Register ("a", "(Lorg/w3c/dom/Node;Ljava/lang/String;Ljava/lang/String;I)Lorg/w3c/dom/Element;", "")]
		public static unsafe global::Org.W3c.Dom.IElement A (global::Org.W3c.Dom.INode p0, string p1, string p2, int p3)
		{
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) (p0)).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				// The fourth slot holds the int. The stackalloc size of 4 must equal the number of
				// parameters in the signature.
				__args [3] = new JniArgumentValue (p3);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("a.(Lorg/w3c/dom/Node;Ljava/lang/String;Ljava/lang/String;I)Lorg/w3c/dom/Element;", __args);
				return global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.IElement> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				global::System.GC.KeepAlive (p0);
			}
		}

		[global::Android.Runtime.Register ("a", "(Lorg/w3c/dom/Node;Ljava/util/Set;Lorg/w3c/dom/Node;Z)V", "")]
		public static unsafe void A (global::Org.W3c.Dom.INode p0, global::System.Collections.ICollection p1, global::Org.W3c.Dom.INode p2, bool p3)
		{
			// p1 is the only argument this method converts itself, so it is the only local
			// reference deleted in finally. p0 and p2 pass handles that belong to their own
			// wrappers.
			IntPtr native_p1 = global::Android.Runtime.JavaSet.ToLocalJniHandle (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) (p0)).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue ((object) p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) (p2)).Handle);
				// The bool is passed as a JNI boolean, the Z in the signature.
				__args [3] = new JniArgumentValue (p3);
				_members.StaticMethods.InvokeVoidMethod ("a.(Lorg/w3c/dom/Node;Ljava/util/Set;Lorg/w3c/dom/Node;Z)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				global::System.GC.KeepAlive (p0);
				// All three managed arguments are kept alive, p1 included, even though its Java
				// Set was already built from it.
				global::System.GC.KeepAlive (p1);
				global::System.GC.KeepAlive (p2);
			}
		}

		[global::Android.Runtime.Register ("a", "(Lorg/w3c/dom/Node;Lorg/w3c/dom/Node;)Z", "")]
		public static unsafe bool A (global::Org.W3c.Dom.INode p0, global::Org.W3c.Dom.INode p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) (p0)).Handle);
				__args [1] = new JniArgumentValue ((object) p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) (p1)).Handle);
				// A primitive result leaves no reference to clean up, so it is returned straight
				// from the call.
				var __rm = _members.StaticMethods.InvokeBooleanMethod ("a.(Lorg/w3c/dom/Node;Lorg/w3c/dom/Node;)Z", __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		[global::Android.Runtime.Register ("a", "()Z", "")]
		public static unsafe bool A ()
		{
			// With no parameters a null argument pointer is passed. There is nothing to release,
			// so no try/finally is needed.
			var __rm = _members.StaticMethods.InvokeBooleanMethod ("a.()Z", null);
			return __rm;
		}

		[global::Android.Runtime.Register ("b", "(Lorg/w3c/dom/Element;)V", "")]
		public static unsafe void B (global::Org.W3c.Dom.IElement p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) (p0)).Handle);
				_members.StaticMethods.InvokeVoidMethod ("b.(Lorg/w3c/dom/Element;)V", __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		[global::Android.Runtime.Register ("b", "(Lorg/w3c/dom/Node;)Lorg/w3c/dom/Document;", "")]
		public static unsafe global::Org.W3c.Dom.IDocument B (global::Org.W3c.Dom.INode p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) (p0)).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("b.(Lorg/w3c/dom/Node;)Lorg/w3c/dom/Document;", __args);
				// The Document result is wrapped from the returned local reference, which the
				// wrapper now owns.
				return global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.IDocument> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		[global::Android.Runtime.Register ("b", "(Lorg/w3c/dom/Node;Ljava/lang/String;I)Lorg/w3c/dom/Text;", "")]
		public static unsafe global::Org.W3c.Dom.IText B (global::Org.W3c.Dom.INode p0, string p1, int p2)
		{
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) (p0)).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("b.(Lorg/w3c/dom/Node;Ljava/lang/String;I)Lorg/w3c/dom/Text;", __args);
				// The Java Text result is wrapped as IText, and the wrapper takes over the
				// returned local reference.
				return global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.IText> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				global::System.GC.KeepAlive (p0);
			}
		}

	}
}
