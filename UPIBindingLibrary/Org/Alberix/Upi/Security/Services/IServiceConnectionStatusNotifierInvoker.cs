/*
 * Wraps a Java object that implements the ServiceConnectionStatusNotifier interface, so managed
 * code can call its serviceConnected and serviceDisconnected methods through JNI. Managed calls
 * look up Java method IDs on the instance's runtime class and invoke them on the wrapped handle.
 * The static n_ methods run the other way: they take a call arriving from Java, find the managed
 * peer, and forward the call to it. The Get…Handler methods build the delegates for those n_
 * methods.
 */
using System;

using Android.Runtime;
using Java.Interop;

namespace Org.Alberix.Upi.Security.Services {
	[Register ("org/alberix/upi/security/services/ServiceConnectionStatusNotifier", DoNotGenerateAcw=true)]
	internal class IServiceConnectionStatusNotifierInvoker : global::Java.Lang.Object, global::Org.Alberix.Upi.Security.Services.IServiceConnectionStatusNotifier {
		/// <summary>
		/// Binds the Java type name to this managed type; java_class_ref and ThresholdType are both
		/// read from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/alberix/upi/security/services/ServiceConnectionStatusNotifier", typeof (IServiceConnectionStatusNotifierInvoker));
		/// <summary>
		/// Global reference to the runtime class of the wrapped instance, used for method ID
		/// lookups; the constructor creates it and Dispose releases it.
		/// </summary>
		IntPtr class_ref;

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public static global::Org.Alberix.Upi.Security.Services.IServiceConnectionStatusNotifier GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Services.IServiceConnectionStatusNotifier> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Validate runs as the base constructor's argument, so a handle whose object is not an
			// instance of the Java interface throws InvalidCastException before any wrapping
			// happens.
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
				                                               global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "org.alberix.upi.security.services.ServiceConnectionStatusNotifier"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing class_ref after deleting it means a second Dispose skips the delete instead
			// of freeing the same global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IServiceConnectionStatusNotifierInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is valid only for the current JNI
			// frame, so it is promoted to a global reference and the local one is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_serviceConnected_Lorg_alberix_upi_security_services_CLServices_;
#pragma warning disable 0169
		static Delegate GetServiceConnected_Lorg_alberix_upi_security_services_CLServices_Handler ()
		{
			// The delegate is created on first request and kept in a static field, so every later
			// request returns the same instance.
			if (cb_serviceConnected_Lorg_alberix_upi_security_services_CLServices_ == null)
				cb_serviceConnected_Lorg_alberix_upi_security_services_CLServices_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_ServiceConnected_Lorg_alberix_upi_security_services_CLServices_);
			return cb_serviceConnected_Lorg_alberix_upi_security_services_CLServices_;
		}

		static void n_ServiceConnected_Lorg_alberix_upi_security_services_CLServices_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Both the Java this and the argument are resolved with DoNotTransfer, so the incoming
			// handles stay owned by the caller.
			global::Org.Alberix.Upi.Security.Services.IServiceConnectionStatusNotifier __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Services.IServiceConnectionStatusNotifier> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.Alberix.Upi.Security.Services.CLServices p0 = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Services.CLServices> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ServiceConnected (p0);
		}
#pragma warning restore 0169

		IntPtr id_serviceConnected_Lorg_alberix_upi_security_services_CLServices_;
		public unsafe void ServiceConnected (global::Org.Alberix.Upi.Security.Services.CLServices p0)
		{
			// The method ID is looked up on the first call and cached per instance; later calls
			// reuse it.
			if (id_serviceConnected_Lorg_alberix_upi_security_services_CLServices_ == IntPtr.Zero)
				id_serviceConnected_Lorg_alberix_upi_security_services_CLServices_ = JNIEnv.GetMethodID (class_ref, "serviceConnected", "(Lorg/alberix/upi/security/services/CLServices;)V");
			JValue* __args = stackalloc JValue [1];
			// A null argument is passed as a zero handle, which Java receives as null.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_serviceConnected_Lorg_alberix_upi_security_services_CLServices_, __args);
		}

		static Delegate cb_serviceDisconnected;
#pragma warning disable 0169
		static Delegate GetServiceDisconnectedHandler ()
		{
			if (cb_serviceDisconnected == null)
				cb_serviceDisconnected = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ServiceDisconnected);
			return cb_serviceDisconnected;
		}

		static void n_ServiceDisconnected (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Alberix.Upi.Security.Services.IServiceConnectionStatusNotifier __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Services.IServiceConnectionStatusNotifier> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ServiceDisconnected ();
		}
#pragma warning restore 0169

		IntPtr id_serviceDisconnected;
		public void ServiceDisconnected ()
		{
			// Same lazy lookup as ServiceConnected, with the no-argument, void signature "()V".
			if (id_serviceDisconnected == IntPtr.Zero)
				id_serviceDisconnected = JNIEnv.GetMethodID (class_ref, "serviceDisconnected", "()V");
			JNIEnv.CallVoidMethod (Handle, id_serviceDisconnected);
		}

	}
}
