/*
 * Binds three Java types for .NET: a resolver class with a no-argument constructor, an exception
 * type, and an abstract class whose single abstract method returns a Java iterator. The abstract
 * class works in two directions: Java calls on a managed subclass reach n_A through a delegate
 * cached by GetAHandler, and Java objects typed only as the abstract class are wrapped by the
 * internal invoker type, which forwards the method back to Java. Each type keeps its own static
 * member table keyed by its Java class name. Constructors create the Java object, attach its
 * handle, then run the Java constructor, in that order.
 */
using Android.Runtime;
using Org.Apache.Xml.Security.Exceptions;
using Java.Interop;
using Java.Util;
using System;

namespace Org.Apache.Xml.Security.Keys.Storage
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.apache.xml.security.keys.storage']/class[@name='StorageResolver']"
	[Register ("org/apache/xml/security/keys/storage/StorageResolver", DoNotGenerateAcw=true)]
	public class StorageResolver : Java.Lang.Object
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

		/// <summary>
		/// Wraps an already existing Java StorageResolver without running a constructor; transfer
		/// decides who owns the reference afterwards.
		/// </summary>
		protected StorageResolver (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.xml.security.keys.storage']/class[@name='StorageResolver']/constructor[@name='StorageResolver' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe StorageResolver () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips Java construction when the peer was bound to a Java object before this body
			// ran, so one managed peer never ends up with two Java objects.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Creating the object for GetType() lets a managed subclass get a matching Java
				// type; the handle is attached to this peer before FinishCreateInstance runs the
				// Java constructor.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/keys/storage/StorageResolver", typeof (StorageResolver));
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='org.apache.xml.security.keys.storage']/class[@name='StorageResolverException']"
	[Register ("org/apache/xml/security/keys/storage/StorageResolverException", DoNotGenerateAcw=true)]
	public class StorageResolverException : XMLSecurityException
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

		/// <summary>
		/// Used to surface a Java StorageResolverException that already exists as a managed
		/// exception.
		/// </summary>
		protected StorageResolverException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.xml.security.keys.storage']/class[@name='StorageResolverException']/constructor[@name='StorageResolverException' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe StorageResolverException () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Same three-step order as the other constructors: allocate, bind the handle with
				// TransferLocalRef so the local reference is taken over, then construct.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/keys/storage/StorageResolverException", typeof (StorageResolverException));
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='org.apache.xml.security.keys.storage']/class[@name='StorageResolverSpi']"
	[Register ("org/apache/xml/security/keys/storage/StorageResolverSpi", DoNotGenerateAcw=true)]
	public abstract class StorageResolverSpi : Java.Lang.Object
	{
		/// <summary>
		/// Shared by all subclasses that keep this class's callback; GetAHandler creates it on
		/// first use.
		/// </summary>
		static Delegate cb_a;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on A names this method, so the runtime can register n_A as the
		/// native body of a for any managed subclass that overrides A.
		/// </summary>
		static Delegate GetAHandler ()
		{
			if (cb_a == null)
				cb_a = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_A);
			return cb_a;
		}

		/// <summary>
		/// Receives Java calls of a on a managed subclass: the peer is found without taking
		/// ownership of the caller's reference, the managed override of A runs, and its iterator
		/// goes back to Java as a new local handle.
		/// </summary>
		static IntPtr n_A (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Xml.Security.Keys.Storage.StorageResolverSpi __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Keys.Storage.StorageResolverSpi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.A ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.xml.security.keys.storage']/class[@name='StorageResolverSpi']/method[@name='a' and count(parameter)=0]"
		[Register ("a", "()Ljava/util/Iterator;", "GetAHandler")]
		public abstract global::Java.Util.IIterator A ();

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

		protected StorageResolverSpi (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.xml.security.keys.storage']/class[@name='StorageResolverSpi']/constructor[@name='StorageResolverSpi' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe StorageResolverSpi () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when the handle is already set, so a subclass being activated from
			// Java keeps the object it was given.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType() here is the concrete subclass, so the Java object created matches the
				// managed type actually being built.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Built once at type initialization; class_ref, ThresholdClass and every call made through
		/// this class read from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/keys/storage/StorageResolverSpi", typeof (StorageResolverSpi));
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='org.apache.xml.security.keys.storage']/class[@name='StorageResolverSpi']"
	[global::Android.Runtime.Register ("org/apache/xml/security/keys/storage/StorageResolverSpi", DoNotGenerateAcw=true)]
	internal class StorageResolverSpiInvoker : StorageResolverSpi {

		/// <summary>
		/// The only constructor, so an invoker is only ever made around an existing Java reference.
		/// </summary>
		public StorageResolverSpiInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// ThresholdType is the invoker type, while ThresholdClass is inherited from the
			// abstract class and so still names the Java abstract class.
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.xml.security.keys.storage']/class[@name='StorageResolverSpi']/method[@name='a' and count(parameter)=0]"
		[Register ("a", "()Ljava/util/Iterator;", "GetAHandler")]
		public override unsafe global::Java.Util.IIterator A ()
		{
			try {
				// InvokeAbstractObjectMethod always dispatches virtually, so the concrete Java
				// object's own implementation of a runs and its iterator is wrapped with ownership
				// of the local reference.
				return global::Java.Lang.Object.GetObject<global::Java.Util.IIterator> (_members.InstanceMethods.InvokeAbstractObjectMethod ("a.()Ljava/util/Iterator;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Same Java class name as the abstract class, but with the invoker as managed type so
		/// dispatch checks compare against StorageResolverSpiInvoker.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/keys/storage/StorageResolverSpi", typeof (StorageResolverSpiInvoker));
	}
}
