using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Apache.Xml.Security.C14n {

	// Metadata.xml XPath class reference: path="/api/package[@name='org.apache.xml.security.c14n']/class[@name='CanonicalizerSpi']"
	[global::Android.Runtime.Register ("org/apache/xml/security/c14n/CanonicalizerSpi", DoNotGenerateAcw=true)]
	public abstract partial class CanonicalizerSpi : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/c14n/CanonicalizerSpi", typeof (CanonicalizerSpi));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected CanonicalizerSpi (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package/class[@name='CanonicalizerSpi']/constructor[@name='CanonicalizerSpi' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe CanonicalizerSpi () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package/class/method[@name='a' and count(parameter)=1]"
		[Register ("a", "(Ljava/io/OutputStream;)V", "")]
		public abstract void A (global::System.IO.Stream p0);

		// Metadata.xml XPath method reference: path="/api/package/class/method[@name='a' and count(parameter)=1]"
		[Register ("a", "(Lorg/w3c/dom/Node;)[B", "")]
		public abstract byte[] A (global::Org.W3c.Dom.INode p0);

		// Metadata.xml XPath method reference: path="/api/package/class/method[@name='a' and count(parameter)=2]"
		[Register ("a", "(Lorg/w3c/dom/Node;Ljava/lang/String;)[B", "")]
		public abstract byte[] A (global::Org.W3c.Dom.INode p0, string p1);
	}

	[global::Android.Runtime.Register ("org/apache/xml/security/c14n/CanonicalizerSpi", DoNotGenerateAcw=true)]
	internal partial class CanonicalizerSpiInvoker : CanonicalizerSpi {
		public CanonicalizerSpiInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/c14n/CanonicalizerSpi", typeof (CanonicalizerSpiInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package/class/method[@name='a' and count(parameter)=1]"
		[Register ("a", "(Ljava/io/OutputStream;)V", "")]
		public override unsafe void A (global::System.IO.Stream p0)
		{
			const string __id = "a.(Ljava/io/OutputStream;)V";
			IntPtr native_p0 = global::Android.Runtime.OutputStreamAdapter.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package/class/method[@name='a' and count(parameter)=1]"
		[Register ("a", "(Lorg/w3c/dom/Node;)[B", "")]
		public override unsafe byte[] A (global::Org.W3c.Dom.INode p0)
		{
			const string __id = "a.(Lorg/w3c/dom/Node;)[B";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package/class/method[@name='a' and count(parameter)=2]"
		[Register ("a", "(Lorg/w3c/dom/Node;Ljava/lang/String;)[B", "")]
		public override unsafe byte[] A (global::Org.W3c.Dom.INode p0, string p1)
		{
			const string __id = "a.(Lorg/w3c/dom/Node;Ljava/lang/String;)[B";
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				global::System.GC.KeepAlive (p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}
	}
}
