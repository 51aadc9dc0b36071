/*
 * Lets managed code raise and catch a Java signature exception as a subclass of
 * XMLSignatureException. Only a no-argument constructor and the handle constructor exist; the Java
 * class handle and managed type both come from the single static _members table.
 */
using System;
using Java.Interop;
using Android.Runtime;

namespace Org.Apache.Xml.Security.Signature {
	[global::Android.Runtime.Register ("org/apache/xml/security/signature/InvalidSignatureValueException", DoNotGenerateAcw=true)]
	public class InvalidSignatureValueException : global::Org.Apache.Xml.Security.Signature.XMLSignatureException {
		/// <summary>
		/// Reads the Java class handle from _members, hiding the base class member of the same
		/// name.
		/// </summary>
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

		protected InvalidSignatureValueException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe InvalidSignatureValueException ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips Java construction when a peer handle is already attached, so one managed
			// object never gets two Java objects.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The three steps must run in this order: create the Java object, adopt its local
				// reference, then finish linking it to this instance.
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/signature/InvalidSignatureValueException", typeof (InvalidSignatureValueException));
	}
}
