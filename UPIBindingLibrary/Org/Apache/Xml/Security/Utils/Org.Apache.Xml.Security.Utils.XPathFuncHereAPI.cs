/*
 * Binds a Java class for .NET and exposes only construction. The public constructor creates a new
 * Java instance through JNI and ties it to this wrapper, while the protected one wraps an existing
 * Java reference. The static _members table supplies the class lookup that creation needs.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;


namespace Org.Apache.Xml.Security.Utils {
	[global::Android.Runtime.Register ("org/apache/xml/security/utils/XPathFuncHereAPI", DoNotGenerateAcw=true)]
	public partial class XPathFuncHereAPI : global::Java.Lang.Object {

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
		/// Wraps an existing Java object; transfer decides whether the wrapper owns the reference.
		/// </summary>
		protected XPathFuncHereAPI (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The class path must match the Java class, or creating an instance fails at lookup.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("org/apache/xml/security/utils/XPathFuncHereAPI", typeof (XPathFuncHereAPI));

		// Metadata.xml XPath constructor reference: path="/package[@name='org.apache.xml.security.utils']/class[@name='XPathFuncHereAPI']/constructor[@name='XPathFuncHereAPI' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe XPathFuncHereAPI () : base (global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Creation is skipped when a Java object is already attached, so one wrapper never
			// holds two Java objects.
			if (Handle != IntPtr.Zero)
				return;

			// Creation is split so that SetHandle attaches the new reference before
			// FinishCreateInstance carries out the ()V constructor step.
			global::Java.Interop.JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

	}
}
