/*
 * Makes a Java TransformSpi subclass available to managed code through its no-argument constructor
 * or an existing handle. JNI lookups use the static _members table, which binds the Java class
 * name to this managed type.
 */
using System;
using Java.Interop;
using Android.Runtime;

namespace Org.Apache.Xml.Security.Transforms.Implementations {
	[global::Android.Runtime.Register ("org/apache/xml/security/transforms/implementations/TransformXSLT", DoNotGenerateAcw=true)]
	public class TransformXSLT : global::Org.Apache.Xml.Security.Transforms.Implementations.TransformSpi {
		/// <summary>
		/// Java class handle obtained through _members for this transform class.
		/// </summary>
		internal static IntPtr class_ref {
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

		protected TransformXSLT (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe TransformXSLT ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The constructor leaves early when a Java peer is already attached, so it never
			// builds a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The Java object is created first, its local reference is taken over here, and
				// FinishCreateInstance then completes the pairing with this instance.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/transforms/implementations/TransformXSLT", typeof (TransformXSLT));
	}
}
