/*
 * Wraps the Java class org/apache/xml/security/utils/DigesterOutputStream, a ByteArrayOutputStream
 * subclass, so .NET code can build one from a MessageDigestAlgorithm and call its method a, which
 * returns a byte array. All Java calls go through the static _members table. The GetAHandler and
 * n_A pair lets Java reach an override of A written in a managed subclass.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;
using Org.Apache.Xml.Security.Algorithms;

namespace Org.Apache.Xml.Security.Utils
{
	[Register("org/apache/xml/security/utils/DigesterOutputStream", DoNotGenerateAcw = true)]
	public class DigesterOutputStream : Java.IO.ByteArrayOutputStream
	{
		static Delegate cb_a;

		internal static IntPtr class_ref
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers
		{
			get { return _members; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override Type ThresholdType
		{
			get { return _members.ManagedPeerType; }
		}

		protected DigesterOutputStream(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		[Register(".ctor", "(Lorg/apache/xml/security/algorithms/MessageDigestAlgorithm;)V", "")]
		public unsafe DigesterOutputStream(MessageDigestAlgorithm p0) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string signature = "(Lorg/apache/xml/security/algorithms/MessageDigestAlgorithm;)V";

			// If Handle is already set, a Java object is bound to this instance, so a second one
			// is not created.
			if (Handle != IntPtr.Zero)
				return;

			try
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
				// Creation has three steps. StartCreateInstance allocates the Java object for
				// GetType(), so a managed subclass gets its own class. SetHandle takes over the
				// local reference. FinishCreateInstance then runs the Java constructor with args.
				JniObjectReference created = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
				SetHandle(created.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance(signature, this, args);
			}
			finally
			{
				GC.KeepAlive(p0);
			}
		}

		/// <summary>
		/// Builds on first use, and then reuses, the delegate named in A's Register attribute.
		/// </summary>
		static Delegate GetAHandler()
		{
			if (cb_a == null)
				cb_a = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_A));
			return cb_a;
		}

		static IntPtr n_A(IntPtr jnienv, IntPtr native__this)
		{
			// Java lends the reference to this object, hence DoNotTransfer. The byte[] that A
			// returns is copied into a new Java array for the caller.
			var stream = Java.Lang.Object.GetObject<DigesterOutputStream>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray(stream.A());
		}

		[Register("a", "()[B", "GetAHandler")]
		public virtual unsafe byte[] A()
		{
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("a.()[B", this, null);
			return (byte[])JNIEnv.GetArray(result.Handle, JniHandleOwnership.TransferLocalRef, typeof(byte));
		}

		static readonly JniPeerMembers _members = new XAPeerMembers("org/apache/xml/security/utils/DigesterOutputStream", typeof(DigesterOutputStream));
	}
}
