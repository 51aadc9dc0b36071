/*
 * Wraps the Java class XMLSignatureInputDebugger as a .NET peer with no callable methods; it
 * exposes only the class handle and threshold values from a static member table, and its one
 * constructor adopts an existing Java reference.
 */
using Android.Runtime;
using Org.Apache.Xml.Security.Exceptions;
using Org.Apache.Xml.Security.Utils;
using Org.W3c.Dom;
using Java.Interop;
using System;

namespace Org.Apache.Xml.Security.Signature
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.apache.xml.security.signature']/class[@name='XMLSignatureInputDebugger']"
	[Register ("org/apache/xml/security/signature/XMLSignatureInputDebugger", DoNotGenerateAcw=true)]
	public class XMLSignatureInputDebugger : Java.Lang.Object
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
		/// With no public constructor, instances exist only as wrappers around Java objects passed
		/// to .NET; transfer decides whether the wrapper takes ownership of the reference.
		/// </summary>
		protected XMLSignatureInputDebugger (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Built once when the type is initialized, from the Java class name; class_ref and both
		/// threshold properties read from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/signature/XMLSignatureInputDebugger", typeof (XMLSignatureInputDebugger));
	}
}
