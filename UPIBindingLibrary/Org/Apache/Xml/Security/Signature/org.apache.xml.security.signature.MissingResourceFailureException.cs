/*
 * Lets managed code construct a Java signature exception that carries a message and a related
 * Reference, with a longer form that adds an argument array and a cause. Each constructor turns
 * its managed arguments into JNI values and runs the Java constructor through _members.
 * Afterwards, the finally block releases the temporary Java references and keeps the managed
 * arguments alive until the call is done.
 */
using System;
using Java.Interop;
using Android.Runtime;

namespace Org.Apache.Xml.Security.Signature {
	[global::Android.Runtime.Register ("org/apache/xml/security/signature/MissingResourceFailureException", DoNotGenerateAcw=true)]
	public class MissingResourceFailureException : global::Org.Apache.Xml.Security.Signature.XMLSignatureException {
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

		protected MissingResourceFailureException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;[Ljava/lang/Object;Ljava/lang/Exception;Lorg/apache/xml/security/signature/Reference;)V", "")]
		public unsafe MissingResourceFailureException (string p0, global::Java.Lang.Object[] p1, global::Java.Lang.Exception p2, global::Org.Apache.Xml.Security.Signature.Reference p3)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// An attached handle means the Java object already exists, so construction is skipped.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p0 = JNIEnv.NewString (p0);
			// p1 is copied into a Java array whose local reference is released in the finally
			// block.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The cause and the Reference are passed by their existing handles; a null
				// argument becomes a null Java reference.
				__args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Throwable) p2).Handle);
				__args [3] = new JniArgumentValue (p3 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;[Ljava/lang/Object;Ljava/lang/Exception;Lorg/apache/xml/security/signature/Reference;)V", GetType (), __args);
				// Adopts the new object's local reference before FinishCreateInstance, which needs
				// this instance's handle.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;[Ljava/lang/Object;Ljava/lang/Exception;Lorg/apache/xml/security/signature/Reference;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// For a non-null array only, elements as the Java side left them are copied back
				// into p1 before the Java array reference is deleted.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// These keep the managed arguments from being collected while only their raw
				// handles sat in __args.
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
				GC.KeepAlive (p3);
			}
		}

		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Lorg/apache/xml/security/signature/Reference;)V", "")]
		public unsafe MissingResourceFailureException (string p0, global::Org.Apache.Xml.Security.Signature.Reference p1)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// This follows the same steps as the four-argument form, and only the message needs a
			// temporary Java reference here.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Lorg/apache/xml/security/signature/Reference;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Lorg/apache/xml/security/signature/Reference;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the Reference alive until the Java constructor has used its handle.
				GC.KeepAlive (p1);
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/signature/MissingResourceFailureException", typeof (MissingResourceFailureException));
	}
}
