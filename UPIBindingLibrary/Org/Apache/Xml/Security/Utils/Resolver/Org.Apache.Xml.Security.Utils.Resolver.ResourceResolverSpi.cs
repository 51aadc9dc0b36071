using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Apache.Xml.Security.Utils.Resolver {

	// Metadata.xml XPath class reference: path="/api/package[@name='org.apache.xml.security.utils.resolver']/class[@name='ResourceResolverSpi']"
	[global::Android.Runtime.Register ("org/apache/xml/security/utils/resolver/ResourceResolverSpi", DoNotGenerateAcw=true)]
	public abstract partial class ResourceResolverSpi : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/utils/resolver/ResourceResolverSpi", typeof (ResourceResolverSpi));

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

		protected ResourceResolverSpi (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package/class[@name='ResourceResolverSpi']/constructor[@name='ResourceResolverSpi' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ResourceResolverSpi () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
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

		// Metadata.xml XPath method reference: path="/api/package/class/method[@name='a' and count(parameter)=2]"
		[Register ("a", "(Lorg/w3c/dom/Attr;Ljava/lang/String;)Lorg/apache/xml/security/signature/XMLSignatureInput;", "")]
		public abstract global::Org.Apache.Xml.Security.Signature.XMLSignatureInput A (global::Org.W3c.Dom.IAttr p0, string p1);

		// Metadata.xml XPath method reference: path="/api/package/class/method[@name='b' and count(parameter)=2]"
		[Register ("b", "(Lorg/w3c/dom/Attr;Ljava/lang/String;)Z", "")]
		public abstract bool B (global::Org.W3c.Dom.IAttr p0, string p1);
	}

	[global::Android.Runtime.Register ("org/apache/xml/security/utils/resolver/ResourceResolverSpi", DoNotGenerateAcw=true)]
	internal partial class ResourceResolverSpiInvoker : ResourceResolverSpi {
		public ResourceResolverSpiInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/utils/resolver/ResourceResolverSpi", typeof (ResourceResolverSpiInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package/class/method[@name='a' and count(parameter)=2]"
		[Register ("a", "(Lorg/w3c/dom/Attr;Ljava/lang/String;)Lorg/apache/xml/security/signature/XMLSignatureInput;", "")]
		public override unsafe global::Org.Apache.Xml.Security.Signature.XMLSignatureInput A (global::Org.W3c.Dom.IAttr p0, string p1)
		{
			const string __id = "a.(Lorg/w3c/dom/Attr;Ljava/lang/String;)Lorg/apache/xml/security/signature/XMLSignatureInput;";
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Signature.XMLSignatureInput> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package/class/method[@name='b' and count(parameter)=2]"
		[Register ("b", "(Lorg/w3c/dom/Attr;Ljava/lang/String;)Z", "")]
		public override unsafe bool B (global::Org.W3c.Dom.IAttr p0, string p1)
		{
			const string __id = "b.(Lorg/w3c/dom/Attr;Ljava/lang/String;)Z";
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}
	}
}
