/*
 * Binds a Java StorageResolverSpi subclass whose single method a, returning a Java iterator, can
 * be called from .NET or overridden by a managed subclass. Calls from .NET use the static member
 * table, while calls from Java enter through n_A, whose delegate GetAHandler creates on first use.
 */
using Android.Runtime;
using Org.Apache.Xml.Security.Keys.Storage;
using Org.Apache.Xml.Security.Signature;
using Org.Apache.Xml.Security.Utils;
using Org.W3c.Dom;
using Java.Interop;
using Java.Util;
using System;

namespace Org.Apache.Xml.Security.Keys.Storage.Implementations
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.apache.xml.security.keys.storage.implementations']/class[@name='KeyStoreResolver']"
	[Register ("org/apache/xml/security/keys/storage/implementations/KeyStoreResolver", DoNotGenerateAcw=true)]
	public class KeyStoreResolver : StorageResolverSpi
	{
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected KeyStoreResolver (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// One cached delegate per class for the Java-to-managed path of a; GetAHandler fills it
		/// lazily and hands back the same instance afterwards.
		/// </summary>
		static Delegate cb_a;
#pragma warning disable 0169
		static Delegate GetAHandler ()
		{
			if (cb_a == null)
				cb_a = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_A);
			return cb_a;
		}

		static IntPtr n_A (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves the reference with the JNI caller, because the native frame
			// still owns native__this.
			global::Org.Apache.Xml.Security.Keys.Storage.Implementations.KeyStoreResolver __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Keys.Storage.Implementations.KeyStoreResolver> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a fresh local reference to the iterator that A returned.
			return JNIEnv.ToLocalJniHandle (__this.A ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.xml.security.keys.storage']/class[@name='StorageResolverSpi']/method[@name='a' and count(parameter)=0]"
		[Register ("a", "()Ljava/util/Iterator;", "GetAHandler")]
		public override unsafe global::Java.Util.IIterator A ()
		{
			try {
				// Virtual dispatch goes to the Java override unless the instance is a managed
				// subclass, in which case this Java class's own method is called directly; the
				// resulting local reference is taken over by the iterator wrapper.
				return global::Java.Lang.Object.GetObject<global::Java.Util.IIterator> (_members.InstanceMethods.InvokeVirtualObjectMethod ("a.()Ljava/util/Iterator;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Created once at type initialization; all JNI lookups for this class go through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/keys/storage/implementations/KeyStoreResolver", typeof (KeyStoreResolver));
	}
}
