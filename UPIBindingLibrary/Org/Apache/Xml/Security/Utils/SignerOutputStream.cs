/*
 * Exposes a Java class that extends ByteArrayOutputStream and is built from a SignatureAlgorithm;
 * once created, it is used through the inherited stream members. The single public constructor
 * marshals the algorithm's handle, has the Java object allocated for the concrete managed type,
 * binds that handle to this peer, and then runs the Java constructor. If a handle is already set,
 * the Java object exists and creation is skipped.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Org.Apache.Xml.Security.Utils {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.apache.xml.security.utils']/class[@name='SignerOutputStream']"
	[global::Android.Runtime.Register ("org/apache/xml/security/utils/SignerOutputStream", DoNotGenerateAcw=true)]
	public class SignerOutputStream : global::Java.IO.ByteArrayOutputStream {
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java instance; transfer decides whether this peer owns the reference.
		/// </summary>
		protected SignerOutputStream (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.xml.security.utils']/class[@name='SignerOutputStream']/constructor[@name='SignerOutputStream' and count(parameter)=1 and parameter[1][@type='org.apache.xml.security.algorithms.SignatureAlgorithm']]"
		[Register (".ctor", "(Lorg/apache/xml/security/algorithms/SignatureAlgorithm;)V", "")]
		public unsafe SignerOutputStream (global::Org.Apache.Xml.Security.Algorithms.SignatureAlgorithm p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null algorithm is passed to Java as a null reference; otherwise the wrapper's
				// existing handle is reused and no new reference is made.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				const string __id = "(Lorg/apache/xml/security/algorithms/SignatureAlgorithm;)V";
				var __temp2 = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				// The handle is bound before FinishCreateInstance so that the Java constructor
				// runs against the object this peer now owns.
				SetHandle (__temp2.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps the algorithm wrapper reachable until the Java constructor has returned.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Ties this type to its Java class; the constructor resolves its JNI IDs through this
		/// table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/utils/SignerOutputStream", typeof (SignerOutputStream));
	}
}
