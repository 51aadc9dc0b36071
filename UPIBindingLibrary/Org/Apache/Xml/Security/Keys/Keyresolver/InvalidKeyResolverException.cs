/*
 * Lets .NET code create and catch the Java InvalidKeyResolverException, a subclass of
 * XMLSecurityException, with its class handle, threshold values and constructor call all routed
 * through one static member table.
 */
using Android.Runtime;
using Org.Apache.Xml.Security.Exceptions;
using Java.Interop;
using System;

namespace Org.Apache.Xml.Security.Keys.Keyresolver
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.apache.xml.security.keys.keyresolver']/class[@name='InvalidKeyResolverException']"
	[Register ("org/apache/xml/security/keys/keyresolver/InvalidKeyResolverException", DoNotGenerateAcw=true)]
	public class InvalidKeyResolverException : XMLSecurityException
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

		/// <summary>
		/// Names the Java class used when a managed subclass's calls have to be sent non-virtually
		/// to this exact Java class.
		/// </summary>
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
		/// Used when a Java exception of this class already exists and only needs a managed
		/// wrapper; no Java constructor runs.
		/// </summary>
		protected InvalidKeyResolverException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.xml.security.keys.keyresolver']/class[@name='InvalidKeyResolverException']/constructor[@name='InvalidKeyResolverException' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe InvalidKeyResolverException () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle set before this body means the peer is already bound, so no second Java
			// exception object is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The Java object is created, bound to this peer, and only then constructed, so
				// the peer can be found during the Java constructor.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Built once when the type is initialized, from the Java class name and this managed type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/keys/keyresolver/InvalidKeyResolverException", typeof (InvalidKeyResolverException));
	}
}
