/*
 * Lets managed code call the methods of one Java class through JNI, and lets Java calls to those
 * same virtual methods reach managed overrides. Each outbound method turns managed strings into
 * Java local string references and packs them, with any object handles, into a stack-allocated
 * argument array. It then calls the Java method by its "name.signature" key through the shared
 * _members table and frees the local references in a finally block. Inbound, the runtime asks a
 * Get...Handler method for a cached delegate wrapping an n_ method, which turns JNI handles back
 * into managed objects, calls the virtual member and converts its result to a JNI value.
 * InitService is static and has no inbound path.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Alberix.Upi.Security.Services
{
    /// <summary>
    /// Ties this managed type to the Java class at the given JNI path. DoNotGenerateAcw=true means
    /// no Java-side wrapper class is produced for it, so instances stand for objects of that
    /// existing Java class.
    /// </summary>
    [global::Android.Runtime.RegisterAttribute("org/alberix/upi/security/services/CLServices", DoNotGenerateAcw=true)]
    public class CLServices : global::Java.Lang.Object
    {
        /// <summary>
        /// Raw JNI handle of the Java class, taken from the same peer-type reference that
        /// ThresholdClass returns. It stays valid for as long as _members holds that class
        /// reference.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Each cb_ field caches the delegate that its matching Get...Handler method builds, so the
        /// runtime gets the same delegate object on every lookup instead of a new one. Each field
        /// stays null until its handler method is first called, which happens only when a managed
        /// subclass overrides the related member and Java needs to call into it.
        /// </summary>
        static Delegate cb_isUpiLiteSupported;
        static Delegate cb_execute_Ljava_lang_String_;
        static Delegate cb_getChallenge_Ljava_lang_String_Ljava_lang_String_;
        static Delegate cb_getCredential_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lorg_alberix_upi_security_services_CLRemoteResultReceiver_;
        static Delegate cb_getCredentialIntent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lorg_alberix_upi_security_services_CLRemoteResultReceiver_;
        static Delegate cb_getUPILiteBalance_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
        static Delegate cb_isUpiLiteBound_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
        static Delegate cb_registerApp_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
        static Delegate cb_registerUPILiteOnboarding_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
        static Delegate cb_registerUPILiteState_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
        static Delegate cb_unBindDevice_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
        static Delegate cb_unbindService;
        /// <summary>
        /// Hands the base Java.Lang.Object the same member table that every method here uses, so
        /// lookups of the class and its method IDs share one cache.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// JNI class handle that the runtime uses as the boundary between this bound class and any
        /// managed subclasses of it.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Managed type matched to the Java class by _members. The invoke helpers compare a call's
        /// runtime type against it to choose between a virtual and a non-virtual JNI call.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java object reference rather than creating a new Java object. transfer
        /// says whether this peer takes over the given reference (and later frees it) or must make
        /// its own copy of it.
        /// </summary>
        protected CLServices(IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Called by the runtime through the name in the Register attribute on IsUpiLiteSupported
        /// when a subclass overrides it. The null check makes creation lazy. If two threads race,
        /// each may build a delegate and the last assignment wins, but both wrap the same n_
        /// method. The cast to _JniMarshal_PP_Z fixes the native shape: env, this, and a boolean
        /// return.
        /// </summary>
        static Delegate GetIsUpiLiteSupportedHandler ()
        {
            if (cb_isUpiLiteSupported == null)
                cb_isUpiLiteSupported = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsUpiLiteSupported);
            return cb_isUpiLiteSupported;
        }

        /// <summary>
        /// Entry point for Java calls to isUpiLiteSupported on an overriding object. DoNotTransfer
        /// is used because JNI owns native__this for the length of the call, so the managed peer
        /// must not free it. Reading the virtual property then runs the override.
        /// </summary>
        static bool n_IsUpiLiteSupported (IntPtr jnienv, IntPtr native__this)
        {
            global::Org.Alberix.Upi.Security.Services.CLServices __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Services.CLServices> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.IsUpiLiteSupported;
        }

        /// <summary>
        /// Bound as a read-only property over the Java method isUpiLiteSupported, whose "()Z"
        /// signature means no arguments and a boolean result. The Register attribute sits on the
        /// getter because the Java side is a method, not a field.
        /// </summary>
        public virtual unsafe bool IsUpiLiteSupported {
            [global::Android.Runtime.RegisterAttribute ("isUpiLiteSupported", "()Z", "GetIsUpiLiteSupportedHandler")]
            get {
                const string __id = "isUpiLiteSupported.()Z";

                // Passes null for the argument pointer because the Java method takes no
                // parameters.
                return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
            }
        }

        /// <summary>
        /// Builds and caches the delegate for execute. _JniMarshal_PPL_V stands for env, this, one
        /// reference argument and a void return.
        /// </summary>
        static Delegate GetExecute_Ljava_lang_String_Handler ()
        {
            if (cb_execute_Ljava_lang_String_ == null)
                cb_execute_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Execute_Ljava_lang_String_);
            return cb_execute_Ljava_lang_String_;
        }

        /// <summary>
        /// Converts the incoming Java string handle to a managed string without taking ownership,
        /// then runs the possibly overridden Execute. Nothing is returned to Java.
        /// </summary>
        static void n_Execute_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Org.Alberix.Upi.Security.Services.CLServices __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Services.CLServices> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.Execute (p0);
        }

        /// <summary>
        /// Calls Java execute(String). The Java string is made before the try, so if NewString
        /// throws there is no reference to free yet. After that point, the finally deletes the
        /// reference whether the Java call returns normally or ends in an exception that surfaces
        /// in managed code.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("execute", "(Ljava/lang/String;)V", "GetExecute_Ljava_lang_String_Handler")]
        public virtual unsafe void Execute (string p0)
        {
            const string __id = "execute.(Ljava/lang/String;)V";
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
            try {
                // One slot, matching the single parameter in the "(Ljava/lang/String;)V"
                // signature. The memory belongs to this stack frame and is gone once the method
                // returns, which is fine because JNI only reads the arguments during the call.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Local references pile up in the thread's JNI local reference table until the
                // native frame ends. Deleting each one here keeps a loop of repeated calls from
                // filling that table.
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Caches the delegate for getChallenge. _JniMarshal_PPLL_L stands for two reference
        /// arguments and a reference result.
        /// </summary>
        static Delegate GetGetChallenge_Ljava_lang_String_Ljava_lang_String_Handler ()
        {
            if (cb_getChallenge_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_getChallenge_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_GetChallenge_Ljava_lang_String_Ljava_lang_String_);
            return cb_getChallenge_Ljava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Receives two Java strings, passes them as managed strings to the possibly overridden
        /// GetChallenge, then returns its result to Java.
        /// </summary>
        static IntPtr n_GetChallenge_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Org.Alberix.Upi.Security.Services.CLServices __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Services.CLServices> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            string p1 = Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            string __ret = __this.GetChallenge (p0, p1);
            // NewString makes a fresh local reference that is handed back as the JNI return value,
            // so it is not deleted here.
            return Android.Runtime.JNIEnv.NewString (__ret);
        }

        /// <summary>
        /// Calls Java getChallenge(String, String) and returns its String result. Both argument
        /// references are released in the finally block, in the order they were made.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("getChallenge", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "GetGetChallenge_Ljava_lang_String_Ljava_lang_String_Handler")]
        public virtual unsafe string GetChallenge (string p0, string p1)
        {
            const string __id = "getChallenge.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;";
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
            IntPtr native_p1 = Android.Runtime.JNIEnv.NewString (p1);
            try {
                // Two slots, in the same order as the two String parameters in the signature:
                // index 0 holds p0 and index 1 holds p1.
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (native_p0);
                __args [1] = new JniArgumentValue (native_p1);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                // TransferLocalRef lets GetString read the returned Java string and then delete
                // that local reference, so the caller gets a managed string with nothing left to
                // free.
                return Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
            }
        }

        /// <summary>
        /// Caches the delegate for getCredential. _JniMarshal_PPLLLLLLLLL_V stands for env, this,
        /// nine reference arguments (eight strings and one receiver) and a void return.
        /// </summary>
        static Delegate GetGetCredential_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lorg_alberix_upi_security_services_CLRemoteResultReceiver_Handler ()
        {
            if (cb_getCredential_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lorg_alberix_upi_security_services_CLRemoteResultReceiver_ == null)
                cb_getCredential_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lorg_alberix_upi_security_services_CLRemoteResultReceiver_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLLLLLLL_V) n_GetCredential_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lorg_alberix_upi_security_services_CLRemoteResultReceiver_);
            return cb_getCredential_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lorg_alberix_upi_security_services_CLRemoteResultReceiver_;
        }

        /// <summary>
        /// Java-to-managed bridge for getCredential. Eight parameters are read as strings, and the
        /// ninth is looked up as a managed CLRemoteResultReceiver peer. All nine are borrowed, so
        /// none of their handles are freed here.
        /// </summary>
        static void n_GetCredential_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lorg_alberix_upi_security_services_CLRemoteResultReceiver_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4, IntPtr native_p5, IntPtr native_p6, IntPtr native_p7, IntPtr native_p8)
        {
            global::Org.Alberix.Upi.Security.Services.CLServices __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Services.CLServices> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            string p1 = Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            string p2 = Android.Runtime.JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
            string p3 = Android.Runtime.JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
            string p4 = Android.Runtime.JNIEnv.GetString (native_p4, JniHandleOwnership.DoNotTransfer);
            string p5 = Android.Runtime.JNIEnv.GetString (native_p5, JniHandleOwnership.DoNotTransfer);
            string p6 = Android.Runtime.JNIEnv.GetString (native_p6, JniHandleOwnership.DoNotTransfer);
            string p7 = Android.Runtime.JNIEnv.GetString (native_p7, JniHandleOwnership.DoNotTransfer);
            // This GetObject overload takes no env pointer. DoNotTransfer again leaves the
            // reference owned by the JNI caller.
            global::Org.Alberix.Upi.Security.Services.CLRemoteResultReceiver p8 = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Services.CLRemoteResultReceiver> (native_p8, JniHandleOwnership.DoNotTransfer);
            __this.GetCredential (p0, p1, p2, p3, p4, p5, p6, p7, p8);
        }

        /// <summary>
        /// Calls Java getCredential with eight strings and a receiver object and returns nothing.
        /// Any result has to come back later through p8. Only the eight string references are
        /// created here, so only they are deleted.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("getCredential", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lorg/alberix/upi/security/services/CLRemoteResultReceiver;)V", "GetGetCredential_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lorg_alberix_upi_security_services_CLRemoteResultReceiver_Handler")]
        public virtual unsafe void GetCredential (string p0, string p1, string p2, string p3, string p4, string p5, string p6, string p7, global::Org.Alberix.Upi.Security.Services.CLRemoteResultReceiver p8)
        {
            const string __id = "getCredential.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lorg/alberix/upi/security/services/CLRemoteResultReceiver;)V";
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
            IntPtr native_p1 = Android.Runtime.JNIEnv.NewString (p1);
            IntPtr native_p2 = Android.Runtime.JNIEnv.NewString (p2);
            IntPtr native_p3 = Android.Runtime.JNIEnv.NewString (p3);
            IntPtr native_p4 = Android.Runtime.JNIEnv.NewString (p4);
            IntPtr native_p5 = Android.Runtime.JNIEnv.NewString (p5);
            IntPtr native_p6 = Android.Runtime.JNIEnv.NewString (p6);
            IntPtr native_p7 = Android.Runtime.JNIEnv.NewString (p7);
            try {
                // Nine slots: indices 0 to 7 carry the string handles in the order p0 to p7, and
                // index 8 carries the receiver, matching the order of the JNI signature.
                JniArgumentValue* __args = stackalloc JniArgumentValue [9];
                __args [0] = new JniArgumentValue (native_p0);
                __args [1] = new JniArgumentValue (native_p1);
                __args [2] = new JniArgumentValue (native_p2);
                __args [3] = new JniArgumentValue (native_p3);
                __args [4] = new JniArgumentValue (native_p4);
                __args [5] = new JniArgumentValue (native_p5);
                __args [6] = new JniArgumentValue (native_p6);
                __args [7] = new JniArgumentValue (native_p7);
                // A null receiver is passed as IntPtr.Zero, which Java sees as null. Otherwise the
                // peer's existing Handle is borrowed rather than copied into a new local
                // reference, which is why the finally block deletes nothing for p8.
                __args [8] = new JniArgumentValue ((p8 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p8).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p4);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p5);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p6);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p7);
                // Only the raw handle of p8 went into the argument array. KeepAlive keeps the
                // managed peer reachable until the Java call has returned, so it cannot be
                // collected and release that handle mid-call.
                GC.KeepAlive (p8);
            }
        }

        /// <summary>
        /// Caches the delegate for getCredentialIntent. It has the same nine reference arguments as
        /// getCredential, but the trailing L in _JniMarshal_PPLLLLLLLLL_L marks an object result
        /// instead of void.
        /// </summary>
        static Delegate GetGetCredentialIntent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lorg_alberix_upi_security_services_CLRemoteResultReceiver_Handler ()
        {
            if (cb_getCredentialIntent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lorg_alberix_upi_security_services_CLRemoteResultReceiver_ == null)
                cb_getCredentialIntent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lorg_alberix_upi_security_services_CLRemoteResultReceiver_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLLLLLLL_L) n_GetCredentialIntent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lorg_alberix_upi_security_services_CLRemoteResultReceiver_);
            return cb_getCredentialIntent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lorg_alberix_upi_security_services_CLRemoteResultReceiver_;
        }

        /// <summary>
        /// Same argument marshalling as n_GetCredential, but the managed result is an Intent that
        /// must be turned back into a JNI handle.
        /// </summary>
        static IntPtr n_GetCredentialIntent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lorg_alberix_upi_security_services_CLRemoteResultReceiver_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4, IntPtr native_p5, IntPtr native_p6, IntPtr native_p7, IntPtr native_p8)
        {
            global::Org.Alberix.Upi.Security.Services.CLServices __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Services.CLServices> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            string p1 = Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            string p2 = Android.Runtime.JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
            string p3 = Android.Runtime.JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
            string p4 = Android.Runtime.JNIEnv.GetString (native_p4, JniHandleOwnership.DoNotTransfer);
            string p5 = Android.Runtime.JNIEnv.GetString (native_p5, JniHandleOwnership.DoNotTransfer);
            string p6 = Android.Runtime.JNIEnv.GetString (native_p6, JniHandleOwnership.DoNotTransfer);
            string p7 = Android.Runtime.JNIEnv.GetString (native_p7, JniHandleOwnership.DoNotTransfer);
            global::Org.Alberix.Upi.Security.Services.CLRemoteResultReceiver p8 = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Services.CLRemoteResultReceiver> (native_p8, JniHandleOwnership.DoNotTransfer);
            global::Android.Content.Intent __ret = __this.GetCredentialIntent (p0, p1, p2, p3, p4, p5, p6, p7, p8);
            // ToLocalJniHandle gives a new local reference to the Java object behind the returned
            // Intent, so Java owns what it receives. For a null Intent it yields a zero handle,
            // which Java sees as null.
            return Android.Runtime.JNIEnv.ToLocalJniHandle (__ret);
        }

        /// <summary>
        /// Calls Java getCredentialIntent with the same nine arguments as GetCredential and returns
        /// the android.content.Intent it produces. The eight string references and the receiver are
        /// handled as in GetCredential.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("getCredentialIntent", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lorg/alberix/upi/security/services/CLRemoteResultReceiver;)Landroid/content/Intent;", "GetGetCredentialIntent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lorg_alberix_upi_security_services_CLRemoteResultReceiver_Handler")]
        public virtual unsafe global::Android.Content.Intent GetCredentialIntent (string p0, string p1, string p2, string p3, string p4, string p5, string p6, string p7, global::Org.Alberix.Upi.Security.Services.CLRemoteResultReceiver p8)
        {
            const string __id = "getCredentialIntent.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lorg/alberix/upi/security/services/CLRemoteResultReceiver;)Landroid/content/Intent;";
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
            IntPtr native_p1 = Android.Runtime.JNIEnv.NewString (p1);
            IntPtr native_p2 = Android.Runtime.JNIEnv.NewString (p2);
            IntPtr native_p3 = Android.Runtime.JNIEnv.NewString (p3);
            IntPtr native_p4 = Android.Runtime.JNIEnv.NewString (p4);
            IntPtr native_p5 = Android.Runtime.JNIEnv.NewString (p5);
            IntPtr native_p6 = Android.Runtime.JNIEnv.NewString (p6);
            IntPtr native_p7 = Android.Runtime.JNIEnv.NewString (p7);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [9];
                __args [0] = new JniArgumentValue (native_p0);
                __args [1] = new JniArgumentValue (native_p1);
                __args [2] = new JniArgumentValue (native_p2);
                __args [3] = new JniArgumentValue (native_p3);
                __args [4] = new JniArgumentValue (native_p4);
                __args [5] = new JniArgumentValue (native_p5);
                __args [6] = new JniArgumentValue (native_p6);
                __args [7] = new JniArgumentValue (native_p7);
                __args [8] = new JniArgumentValue ((p8 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p8).Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                // Wraps the returned Java Intent in a managed peer and hands that peer the
                // returned local reference through TransferLocalRef, so no separate delete is
                // needed.
                return global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p4);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p5);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p6);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p7);
                GC.KeepAlive (p8);
            }
        }

        /// <summary>
        /// Caches the delegate for getUPILiteBalance. _JniMarshal_PPLLL_L stands for three
        /// reference arguments and a reference result.
        /// </summary>
        static Delegate GetGetUPILiteBalance_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
        {
            if (cb_getUPILiteBalance_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_getUPILiteBalance_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_GetUPILiteBalance_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
            return cb_getUPILiteBalance_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Receives three Java strings, calls the possibly overridden GetUPILiteBalance and returns
        /// its string to Java as a new local reference.
        /// </summary>
        static IntPtr n_GetUPILiteBalance_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
        {
            global::Org.Alberix.Upi.Security.Services.CLServices __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Services.CLServices> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            string p1 = Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            string p2 = Android.Runtime.JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
            string __ret = __this.GetUPILiteBalance (p0, p1, p2);
            return Android.Runtime.JNIEnv.NewString (__ret);
        }

        /// <summary>
        /// Calls Java getUPILiteBalance with three strings and returns its String result converted
        /// to a managed string. The three argument references are freed in the finally block.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("getUPILiteBalance", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "GetGetUPILiteBalance_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
        public virtual unsafe string GetUPILiteBalance (string p0, string p1, string p2)
        {
            const string __id = "getUPILiteBalance.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;";
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
            IntPtr native_p1 = Android.Runtime.JNIEnv.NewString (p1);
            IntPtr native_p2 = Android.Runtime.JNIEnv.NewString (p2);
            try {
                // Three slots for p0, p1 and p2, in signature order.
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue (native_p0);
                __args [1] = new JniArgumentValue (native_p1);
                __args [2] = new JniArgumentValue (native_p2);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                return Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
            }
        }

        /// <summary>
        /// Calls the static Java method initService with a Context and a
        /// ServiceConnectionStatusNotifier. The empty connector string in the Register attribute
        /// means no handler is registered, so Java calls to this static method never reach managed
        /// code. Being static, it is called without an instance.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("initService", "(Landroid/content/Context;Lorg/alberix/upi/security/services/ServiceConnectionStatusNotifier;)V", "")]
        public static unsafe void InitService (global::Android.Content.Context p0, global::Org.Alberix.Upi.Security.Services.IServiceConnectionStatusNotifier p1)
        {
            const string __id = "initService.(Landroid/content/Context;Lorg/alberix/upi/security/services/ServiceConnectionStatusNotifier;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // The Context is passed by its existing handle, and null becomes IntPtr.Zero. No
                // local reference is created, so there is nothing to delete afterwards.
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // p1 is typed as an interface, so it is cast to Java.Lang.Object to reach Handle.
                // An implementation that does not derive from Java.Lang.Object makes this cast
                // throw InvalidCastException before the Java call.
                __args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                // Uses the static-method table, which resolves the method ID on the class itself
                // and needs no instance.
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                // Both objects were passed only as raw handles, so both peers are kept reachable
                // until the static call has returned.
                GC.KeepAlive (p0);
                GC.KeepAlive (p1);
            }
        }

        /// <summary>
        /// Caches the delegate for isUpiLiteBound. Its marshal type ends in L, not Z, because the
        /// Java method returns a String.
        /// </summary>
        static Delegate GetIsUpiLiteBound_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
        {
            if (cb_isUpiLiteBound_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_isUpiLiteBound_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_IsUpiLiteBound_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
            return cb_isUpiLiteBound_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Receives three Java strings and forwards them to the possibly overridden IsUpiLiteBound.
        /// The string it returns goes back to Java as a new local reference.
        /// </summary>
        static IntPtr n_IsUpiLiteBound_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
        {
            global::Org.Alberix.Upi.Security.Services.CLServices __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Services.CLServices> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            string p1 = Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            string p2 = Android.Runtime.JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
            string __ret = __this.IsUpiLiteBound (p0, p1, p2);
            return Android.Runtime.JNIEnv.NewString (__ret);
        }

        /// <summary>
        /// Calls Java isUpiLiteBound. Despite the "is" prefix, the signature ends in
        /// Ljava/lang/String;, so the result is a managed string, not a bool, and callers must read
        /// its contents themselves.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("isUpiLiteBound", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "GetIsUpiLiteBound_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
        public virtual unsafe string IsUpiLiteBound (string p0, string p1, string p2)
        {
            const string __id = "isUpiLiteBound.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;";
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
            IntPtr native_p1 = Android.Runtime.JNIEnv.NewString (p1);
            IntPtr native_p2 = Android.Runtime.JNIEnv.NewString (p2);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue (native_p0);
                __args [1] = new JniArgumentValue (native_p1);
                __args [2] = new JniArgumentValue (native_p2);
                // Object-returning invoke, because the Java method returns a String. The handle it
                // gives back is then consumed by GetString with TransferLocalRef.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                return Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
            }
        }

        /// <summary>
        /// Caches the delegate for registerApp. _JniMarshal_PPLLLLL_Z stands for five reference
        /// arguments and a boolean result.
        /// </summary>
        static Delegate GetRegisterApp_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
        {
            if (cb_registerApp_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_registerApp_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLLL_Z) n_RegisterApp_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
            return cb_registerApp_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Java-to-managed bridge for registerApp. It reads five borrowed string handles as managed
        /// strings and returns the override's bool unchanged, since a JNI boolean needs no
        /// reference handling.
        /// </summary>
        static bool n_RegisterApp_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4)
        {
            global::Org.Alberix.Upi.Security.Services.CLServices __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Services.CLServices> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            string p1 = Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            string p2 = Android.Runtime.JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
            string p3 = Android.Runtime.JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
            string p4 = Android.Runtime.JNIEnv.GetString (native_p4, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.RegisterApp (p0, p1, p2, p3, p4);
            return __ret;
        }

        /// <summary>
        /// Calls Java registerApp with five strings and returns its boolean. The value is returned
        /// from inside the try, but the finally still deletes all five string references before
        /// control reaches the caller.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("registerApp", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Z", "GetRegisterApp_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
        public virtual unsafe bool RegisterApp (string p0, string p1, string p2, string p3, string p4)
        {
            const string __id = "registerApp.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Z";
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
            IntPtr native_p1 = Android.Runtime.JNIEnv.NewString (p1);
            IntPtr native_p2 = Android.Runtime.JNIEnv.NewString (p2);
            IntPtr native_p3 = Android.Runtime.JNIEnv.NewString (p3);
            IntPtr native_p4 = Android.Runtime.JNIEnv.NewString (p4);
            try {
                // Five slots, p0 to p4 in signature order. The count must match the descriptor, or
                // JNI would read the wrong arguments.
                JniArgumentValue* __args = stackalloc JniArgumentValue [5];
                __args [0] = new JniArgumentValue (native_p0);
                __args [1] = new JniArgumentValue (native_p1);
                __args [2] = new JniArgumentValue (native_p2);
                __args [3] = new JniArgumentValue (native_p3);
                __args [4] = new JniArgumentValue (native_p4);
                return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
            } finally {
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p4);
            }
        }

        /// <summary>
        /// Caches the delegate for registerUPILiteOnboarding. _JniMarshal_PPLLLL_Z stands for four
        /// reference arguments and a boolean result.
        /// </summary>
        static Delegate GetRegisterUPILiteOnboarding_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
        {
            if (cb_registerUPILiteOnboarding_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_registerUPILiteOnboarding_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLL_Z) n_RegisterUPILiteOnboarding_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
            return cb_registerUPILiteOnboarding_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Reads four borrowed strings and returns the boolean from the possibly overridden
        /// RegisterUPILiteOnboarding.
        /// </summary>
        static bool n_RegisterUPILiteOnboarding_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
        {
            global::Org.Alberix.Upi.Security.Services.CLServices __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Services.CLServices> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            string p1 = Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            string p2 = Android.Runtime.JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
            string p3 = Android.Runtime.JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.RegisterUPILiteOnboarding (p0, p1, p2, p3);
            return __ret;
        }

        /// <summary>
        /// Calls Java registerUPILiteOnboarding with four strings and returns its boolean. The four
        /// local string references are released in the finally block.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("registerUPILiteOnboarding", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Z", "GetRegisterUPILiteOnboarding_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
        public virtual unsafe bool RegisterUPILiteOnboarding (string p0, string p1, string p2, string p3)
        {
            const string __id = "registerUPILiteOnboarding.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Z";
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
            IntPtr native_p1 = Android.Runtime.JNIEnv.NewString (p1);
            IntPtr native_p2 = Android.Runtime.JNIEnv.NewString (p2);
            IntPtr native_p3 = Android.Runtime.JNIEnv.NewString (p3);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [4];
                __args [0] = new JniArgumentValue (native_p0);
                __args [1] = new JniArgumentValue (native_p1);
                __args [2] = new JniArgumentValue (native_p2);
                __args [3] = new JniArgumentValue (native_p3);
                return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
            } finally {
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
            }
        }

        /// <summary>
        /// Caches the delegate for registerUPILiteState. It uses the same marshal shape as
        /// registerUPILiteOnboarding: four references in, boolean out.
        /// </summary>
        static Delegate GetRegisterUPILiteState_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
        {
            if (cb_registerUPILiteState_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_registerUPILiteState_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLL_Z) n_RegisterUPILiteState_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
            return cb_registerUPILiteState_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Reads four borrowed strings and returns the boolean from the possibly overridden
        /// RegisterUPILiteState.
        /// </summary>
        static bool n_RegisterUPILiteState_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
        {
            global::Org.Alberix.Upi.Security.Services.CLServices __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Services.CLServices> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            string p1 = Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            string p2 = Android.Runtime.JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
            string p3 = Android.Runtime.JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.RegisterUPILiteState (p0, p1, p2, p3);
            return __ret;
        }

        /// <summary>
        /// Calls Java registerUPILiteState with four strings and returns its boolean, freeing each
        /// argument reference afterwards.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("registerUPILiteState", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Z", "GetRegisterUPILiteState_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
        public virtual unsafe bool RegisterUPILiteState (string p0, string p1, string p2, string p3)
        {
            const string __id = "registerUPILiteState.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Z";
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
            IntPtr native_p1 = Android.Runtime.JNIEnv.NewString (p1);
            IntPtr native_p2 = Android.Runtime.JNIEnv.NewString (p2);
            IntPtr native_p3 = Android.Runtime.JNIEnv.NewString (p3);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [4];
                __args [0] = new JniArgumentValue (native_p0);
                __args [1] = new JniArgumentValue (native_p1);
                __args [2] = new JniArgumentValue (native_p2);
                __args [3] = new JniArgumentValue (native_p3);
                return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
            } finally {
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
            }
        }

        /// <summary>
        /// Caches the delegate for unBindDevice. _JniMarshal_PPLLL_Z stands for three reference
        /// arguments and a boolean result.
        /// </summary>
        static Delegate GetUnBindDevice_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
        {
            if (cb_unBindDevice_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_unBindDevice_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_Z) n_UnBindDevice_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
            return cb_unBindDevice_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Reads three borrowed strings and returns the boolean from the possibly overridden
        /// UnBindDevice.
        /// </summary>
        static bool n_UnBindDevice_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
        {
            global::Org.Alberix.Upi.Security.Services.CLServices __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Services.CLServices> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            string p1 = Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            string p2 = Android.Runtime.JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.UnBindDevice (p0, p1, p2);
            return __ret;
        }

        /// <summary>
        /// Calls Java unBindDevice with three strings and returns its boolean. Note the capital B
        /// in the Java name, which is distinct from unbindService below.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("unBindDevice", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Z", "GetUnBindDevice_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
        public virtual unsafe bool UnBindDevice (string p0, string p1, string p2)
        {
            const string __id = "unBindDevice.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Z";
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
            IntPtr native_p1 = Android.Runtime.JNIEnv.NewString (p1);
            IntPtr native_p2 = Android.Runtime.JNIEnv.NewString (p2);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue (native_p0);
                __args [1] = new JniArgumentValue (native_p1);
                __args [2] = new JniArgumentValue (native_p2);
                return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
            } finally {
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
            }
        }

        /// <summary>
        /// Caches the delegate for unbindService. _JniMarshal_PP_V stands for no arguments beyond
        /// env and this, and a void return.
        /// </summary>
        static Delegate GetUnbindServiceHandler ()
        {
            if (cb_unbindService == null)
                cb_unbindService = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_UnbindService);
            return cb_unbindService;
        }

        /// <summary>
        /// Java-to-managed bridge for unbindService. It resolves the managed peer without taking
        /// over its handle and runs the possibly overridden method.
        /// </summary>
        static void n_UnbindService (IntPtr jnienv, IntPtr native__this)
        {
            global::Org.Alberix.Upi.Security.Services.CLServices __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Services.CLServices> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.UnbindService ();
        }

        /// <summary>
        /// Calls Java unbindService with no arguments. No references are created, so the method
        /// needs no try/finally.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("unbindService", "()V", "GetUnbindServiceHandler")]
        public virtual unsafe void UnbindService ()
        {
            const string __id = "unbindService.()V";

            // Null argument pointer, as the "()V" signature declares no parameters.
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
        }

        /// <summary>
        /// Member table that every call in this class uses. It is keyed by the JNI class path and
        /// this managed type, and it looks up and caches method IDs from the "name.signature"
        /// strings in each __id. Being a static readonly initializer, it is set up before any
        /// static member of this class is used.
        /// </summary>
        private static  readonly JniPeerMembers _members = new XAPeerMembers ("org/alberix/upi/security/services/CLServices", typeof (CLServices));
    }
}
