/*
 * Gives the runtime a concrete managed type to use when a Java object whose class is
 * CanonicalizerBase has to be exposed to .NET and no managed subclass exists. It keeps its own
 * _members table for the same Java class, keyed to this invoker type. Through that table it
 * implements the two-argument A, which takes a node and a string, by calling the Java object's
 * method directly.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Org.Apache.Xml.Security.C14n.Implementations {
	/// <summary>
	/// <para>This abstract class does all the work which is shared amongst all the derived canonicalization methods which are specified in http://www.w3.org/TR/xml-c14n">"Canonical
	/// XML"</a></code> and http://www.w3.org/TR/xml-exc-c14n/">"Exclusive XML Canonicalization"</a></code>.</para>
	/// </summary>
	/// <java-name>org/apache/xml/security/c14n/implementations/CanonicalizerBase</java-name>
	[global::Android.Runtime.Register ("org/apache/xml/security/c14n/implementations/CanonicalizerBase", DoNotGenerateAcw=true)]
	internal class CanonicalizerBaseInvoker : global::Org.Apache.Xml.Security.C14n.Implementations.CanonicalizerBase {

		/// <summary>
		/// Only wraps an existing handle, since an object of this type cannot create a new Java
		/// object.
		/// </summary>
		public CanonicalizerBaseInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/c14n/implementations/CanonicalizerBase", typeof (CanonicalizerBaseInvoker));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		[global::Android.Runtime.Register ("a", "(Lorg/w3c/dom/Node;Ljava/lang/String;)[B", "GetA_Lorg_w3c_dom_Node_Ljava_lang_String_Handler")]
		public override unsafe byte[] A (global::Org.W3c.Dom.INode p0, string p1)
		{
			// The string is copied into a new local Java string; the finally block deletes it even
			// when the call throws.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null node becomes a zero handle; otherwise the node's existing handle is
				// passed without creating a new reference.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				// The call goes straight to the Java object's implementation of a, using this
				// invoker's own _members table.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("a.(Lorg/w3c/dom/Node;Ljava/lang/String;)[B", this, __args);
				// TransferLocalRef lets GetArray release the returned array reference after it
				// copies the bytes into a managed array.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				GC.KeepAlive (p0);
			}
		}

	}
}
