using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Alberix.Upi.Security.Services {

	// Metadata.xml XPath class reference: path="/api/package[@name='org.alberix.upi.security.services']/class[@name='CLRemoteResultReceiver']"
	[global::Android.Runtime.Register ("org/alberix/upi/security/services/CLRemoteResultReceiver", DoNotGenerateAcw=true)]
	public partial class CLRemoteResultReceiver : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/alberix/upi/security/services/CLRemoteResultReceiver", typeof (CLRemoteResultReceiver));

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

		protected CLRemoteResultReceiver (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.alberix.upi.security.services']/class[@name='CLRemoteResultReceiver']/constructor[@name='CLRemoteResultReceiver' and count(parameter)=1 and parameter[1][@type='android.os.ResultReceiver']]"
		[Register (".ctor", "(Landroid/os/ResultReceiver;)V", "")]
		public unsafe CLRemoteResultReceiver (global::Android.OS.ResultReceiver p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Landroid/os/ResultReceiver;)V";

			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		static Delegate cb_getResultReceiver;
#pragma warning disable 0169
		static Delegate GetGetResultReceiverHandler ()
		{
			if (cb_getResultReceiver == null)
				cb_getResultReceiver = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetResultReceiver);
			return cb_getResultReceiver;
		}

		static IntPtr n_GetResultReceiver (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Services.CLRemoteResultReceiver> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ResultReceiver);
		}
#pragma warning restore 0169

		public virtual unsafe global::Android.OS.ResultReceiver ResultReceiver {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.alberix.upi.security.services']/class[@name='CLRemoteResultReceiver']/method[@name='getResultReceiver' and count(parameter)=0]"
			[Register ("getResultReceiver", "()Landroid/os/ResultReceiver;", "GetGetResultReceiverHandler")]
			get {
				const string __id = "getResultReceiver.()Landroid/os/ResultReceiver;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Android.OS.ResultReceiver> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

	}
}
