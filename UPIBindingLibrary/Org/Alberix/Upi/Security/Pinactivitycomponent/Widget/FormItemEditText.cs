/*
 * Exposes a Java EditText subclass to C#, so managed code can create it and call its ten setters.
 * Each setter passes its argument across JNI to the Java method of the same name. The shared
 * static _members table resolves the Java class and caches the constructor and method IDs that
 * every member here uses. Calls can also come from Java: when a managed subclass overrides a
 * setter, the runtime asks the matching Get…Handler for a cached delegate and registers its n_…
 * method as the Java native. That method then finds the managed peer and calls the override. A
 * constructor must have set the Java handle before any setter is called.
 */
using System;
using Android.Runtime;

namespace Org.Alberix.Upi.Security.Pinactivitycomponent.Widget
{
    // Metadata.xml XPath class reference: path="/api/package[@name='org.alberix.upi.security.pinactivitycomponent.widget']/class[@name='FormItemEditText']"
    [global::Android.Runtime.Register("org/alberix/upi/security/pinactivitycomponent/widget/FormItemEditText", DoNotGenerateAcw=true)]
    public class FormItemEditText : global::Android.Widget.EditText {
        /// <summary>
        /// One table for the whole type, keyed by the JNI class name, which must match the name in
        /// the Register attribute above. It holds the Java class reference and caches method and
        /// constructor IDs by the signature strings used below, so each JNI lookup happens once.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("org/alberix/upi/security/pinactivitycomponent/widget/FormItemEditText", typeof (FormItemEditText));

        /// <summary>
        /// Raw JNI handle of the Java class. The `new` hides EditText's class_ref, so code in this
        /// type refers to this class rather than its parent.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Returning this type's own table makes the runtime resolve member lookups against this
        /// Java class instead of EditText.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType tell the runtime which Java class and managed type this
        /// peer stands for. When the instance is a managed subclass, calls made through this class
        /// are dispatched non-virtually to this Java class, so an override that calls base does not
        /// loop back into itself.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Paired with ThresholdClass; the runtime compares the instance's actual type with this
        /// one to choose virtual or non-virtual dispatch.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used by the runtime to wrap a Java object that has no managed peer yet, such as the
        /// lookups in the n_… methods. transfer says whether the wrapper takes over the passed
        /// reference.
        /// </summary>
        protected FormItemEditText (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) { }

        /// <summary>
        /// Delegate that Java calls when setAnimateText reaches a managed override. It stays null
        /// until the handler is first requested.
        /// </summary>
        static Delegate? cb_setAnimateText_Z;
#pragma warning disable 0169
        /// <summary>
        /// Named in SetAnimateText's Register attribute, and the runtime finds it by that name
        /// while registering natives for a managed subclass, so renaming it breaks registration. It
        /// builds the wrapping delegate on the first call and returns the same one afterwards.
        /// Keeping it in a static field also keeps it from being collected while Java may still
        /// call it.
        /// </summary>
        static Delegate GetSetAnimateText_ZHandler ()
        {
            if (cb_setAnimateText_Z == null)
                cb_setAnimateText_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetAnimateText_Z);
            return cb_setAnimateText_Z;
        }

        /// <summary>
        /// Entry point from Java. jnienv is the calling thread's JNI environment, native__this is
        /// the Java object, and p0 is the Java boolean already marshalled to bool.
        /// </summary>
        static void n_SetAnimateText_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            // Finds the managed peer of the Java object, or wraps it through the (IntPtr,
            // JniHandleOwnership) constructor. DoNotTransfer is used because the reference belongs
            // to the JNI frame and is released when the call returns.
            global::Org.Alberix.Upi.Security.Pinactivitycomponent.Widget.FormItemEditText? __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Pinactivitycomponent.Widget.FormItemEditText> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            // Calls through the virtual setter, so the managed override runs.
            __this!.SetAnimateText (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Same caching pattern for setCharSize, whose Java parameter is a float (JNI descriptor
        /// F), marshalled by _JniMarshal_PPF_V.
        /// </summary>
        static Delegate? cb_setCharSize_F;
#pragma warning disable 0169
        static Delegate GetSetCharSize_FHandler ()
        {
            if (cb_setCharSize_F == null)
                cb_setCharSize_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetCharSize_F);
            return cb_setCharSize_F;
        }

        /// <summary>
        /// Called from Java with the float passed unchanged. It resolves the peer and forwards to
        /// SetCharSize, which may be overridden.
        /// </summary>
        static void n_SetCharSize_F (IntPtr jnienv, IntPtr native__this, float p0)
        {
            global::Org.Alberix.Upi.Security.Pinactivitycomponent.Widget.FormItemEditText? __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Pinactivitycomponent.Widget.FormItemEditText> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this!.SetCharSize (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Delegate cache for setColorStates. Its marshaller, _JniMarshal_PPL_V, receives the
        /// argument as a raw object reference (L) rather than a primitive.
        /// </summary>
        static Delegate? cb_setColorStates_Landroid_content_res_ColorStateList_;
#pragma warning disable 0169
        static Delegate GetSetColorStates_Landroid_content_res_ColorStateList_Handler ()
        {
            if (cb_setColorStates_Landroid_content_res_ColorStateList_ == null)
                cb_setColorStates_Landroid_content_res_ColorStateList_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetColorStates_Landroid_content_res_ColorStateList_);
            return cb_setColorStates_Landroid_content_res_ColorStateList_;
        }

        static void n_SetColorStates_Landroid_content_res_ColorStateList_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Org.Alberix.Upi.Security.Pinactivitycomponent.Widget.FormItemEditText? __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Pinactivitycomponent.Widget.FormItemEditText> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            // The ColorStateList reference is also borrowed from the JNI frame, so it is wrapped
            // with DoNotTransfer. A Java null arrives as IntPtr.Zero and gives a null p0.
            global::Android.Content.Res.ColorStateList? p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Res.ColorStateList> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this!.SetColorStates (p0!);
        }
#pragma warning restore 0169

        /// <summary>
        /// Delegate cache for setError(boolean), filled on the first request to
        /// GetSetError_ZHandler.
        /// </summary>
        static Delegate? cb_setError_Z;
#pragma warning disable 0169
        static Delegate GetSetError_ZHandler ()
        {
            if (cb_setError_Z == null)
                cb_setError_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetError_Z);
            return cb_setError_Z;
        }

        /// <summary>
        /// Routes a Java call of setError to the managed SetError, so an override sees calls made
        /// from Java as well as from C#.
        /// </summary>
        static void n_SetError_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            global::Org.Alberix.Upi.Security.Pinactivitycomponent.Widget.FormItemEditText? __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Pinactivitycomponent.Widget.FormItemEditText> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this!.SetError (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Delegate cache for setFontSize(float), built once and then reused.
        /// </summary>
        static Delegate? cb_setFontSize_F;
#pragma warning disable 0169
        static Delegate GetSetFontSize_FHandler ()
        {
            if (cb_setFontSize_F == null)
                cb_setFontSize_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetFontSize_F);
            return cb_setFontSize_F;
        }

        /// <summary>
        /// Forwards the Java float to SetFontSize on the resolved peer.
        /// </summary>
        static void n_SetFontSize_F (IntPtr jnienv, IntPtr native__this, float p0)
        {
            global::Org.Alberix.Upi.Security.Pinactivitycomponent.Widget.FormItemEditText? __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Pinactivitycomponent.Widget.FormItemEditText> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this!.SetFontSize (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Delegate cache for setLineStroke(float).
        /// </summary>
        static Delegate? cb_setLineStroke_F;
#pragma warning disable 0169
        static Delegate GetSetLineStroke_FHandler ()
        {
            if (cb_setLineStroke_F == null)
                cb_setLineStroke_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetLineStroke_F);
            return cb_setLineStroke_F;
        }

        static void n_SetLineStroke_F (IntPtr jnienv, IntPtr native__this, float p0)
        {
            global::Org.Alberix.Upi.Security.Pinactivitycomponent.Widget.FormItemEditText? __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Pinactivitycomponent.Widget.FormItemEditText> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this!.SetLineStroke (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Delegate cache for setLineStrokeCentered(boolean), using the bool marshaller
        /// _JniMarshal_PPZ_V.
        /// </summary>
        static Delegate? cb_setLineStrokeCentered_Z;
#pragma warning disable 0169
        static Delegate GetSetLineStrokeCentered_ZHandler ()
        {
            if (cb_setLineStrokeCentered_Z == null)
                cb_setLineStrokeCentered_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetLineStrokeCentered_Z);
            return cb_setLineStrokeCentered_Z;
        }

        static void n_SetLineStrokeCentered_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            global::Org.Alberix.Upi.Security.Pinactivitycomponent.Widget.FormItemEditText? __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Pinactivitycomponent.Widget.FormItemEditText> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this!.SetLineStrokeCentered (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Delegate cache for setLineStrokeSelected(float).
        /// </summary>
        static Delegate? cb_setLineStrokeSelected_F;
#pragma warning disable 0169
        static Delegate GetSetLineStrokeSelected_FHandler ()
        {
            if (cb_setLineStrokeSelected_F == null)
                cb_setLineStrokeSelected_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetLineStrokeSelected_F);
            return cb_setLineStrokeSelected_F;
        }

        static void n_SetLineStrokeSelected_F (IntPtr jnienv, IntPtr native__this, float p0)
        {
            global::Org.Alberix.Upi.Security.Pinactivitycomponent.Widget.FormItemEditText? __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Pinactivitycomponent.Widget.FormItemEditText> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this!.SetLineStrokeSelected (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// setMargin takes an int array, which JNI passes as an object reference. That is why it
        /// shares the PPL_V marshaller with setColorStates.
        /// </summary>
        static Delegate? cb_setMargin_arrayI;
#pragma warning disable 0169
        static Delegate GetSetMargin_arrayIHandler ()
        {
            if (cb_setMargin_arrayI == null)
                cb_setMargin_arrayI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetMargin_arrayI);
            return cb_setMargin_arrayI;
        }

        static void n_SetMargin_arrayI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Org.Alberix.Upi.Security.Pinactivitycomponent.Widget.FormItemEditText? __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Pinactivitycomponent.Widget.FormItemEditText> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            // Copies the Java int[] into a new managed array. A null Java array gives null.
            int[]? p0 = (int[]?) global::Android.Runtime.JNIEnv.GetArray (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (int));
            __this!.SetMargin (p0!);
            // After the override returns, this writes the managed array back into the Java array,
            // so element changes reach the Java caller. For example, if Java passes {1,2,3,4} and
            // the override sets index 0 to 0, the caller then sees {0,2,3,4}.
            if (p0 != null)
                global::Android.Runtime.JNIEnv.CopyArray (p0, native_p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Delegate cache for setMaxLength(int), using the int marshaller _JniMarshal_PPI_V.
        /// </summary>
        static Delegate? cb_setMaxLength_I;
#pragma warning disable 0169
        static Delegate GetSetMaxLength_IHandler ()
        {
            if (cb_setMaxLength_I == null)
                cb_setMaxLength_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetMaxLength_I);
            return cb_setMaxLength_I;
        }

        /// <summary>
        /// The Java int arrives as a C# int with no conversion and is forwarded to SetMaxLength.
        /// </summary>
        static void n_SetMaxLength_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Org.Alberix.Upi.Security.Pinactivitycomponent.Widget.FormItemEditText? __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Pinactivitycomponent.Widget.FormItemEditText> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this!.SetMaxLength (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Delegate cache for setSpace(float).
        /// </summary>
        static Delegate? cb_setSpace_F;
#pragma warning disable 0169
        static Delegate GetSetSpace_FHandler ()
        {
            if (cb_setSpace_F == null)
                cb_setSpace_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetSpace_F);
            return cb_setSpace_F;
        }

        static void n_SetSpace_F (IntPtr jnienv, IntPtr native__this, float p0)
        {
            global::Org.Alberix.Upi.Security.Pinactivitycomponent.Widget.FormItemEditText? __this = global::Java.Lang.Object.GetObject<global::Org.Alberix.Upi.Security.Pinactivitycomponent.Widget.FormItemEditText> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this!.SetSpace (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath constructor reference: path="/api/package[@name='org.alberix.upi.security.pinactivitycomponent.widget']/class[@name='FormItemEditText']/constructor[@name='FormItemEditText' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
        [global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
        public unsafe FormItemEditText (global::Android.Content.Context? p0) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero handle means Java already created the object and the runtime is now
            // building its managed peer. In that case no second Java object must be created.
            if (Handle != IntPtr.Zero)
                return;

            try {
                // JNI signature of the Java constructor to call: one Context argument and a void
                // return.
                const string __id = "(Landroid/content/Context;)V";
                var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                // A null context is sent as a null Java reference (IntPtr.Zero) instead of failing
                // here.
                __args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // Creates the Java object. Passing GetType() lets a managed subclass get an
                // instance of its own Java type rather than this one.
                var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
                // Adopts the returned local reference as this peer's handle. TransferLocalRef
                // means the peer takes ownership and the local reference is released.
                SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                // Runs the Java constructor when StartCreateInstance only allocated the object, as
                // it does for managed subclasses. After this step the setters can be used.
                _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
            } finally {
                // Keeps the context reachable until the JNI calls finish, so its Java reference
                // stays valid while in use.
                global::System.GC.KeepAlive (p0);
            }
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='org.alberix.upi.security.pinactivitycomponent.widget']/class[@name='FormItemEditText']/constructor[@name='FormItemEditText' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet']]"
        [global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
        public unsafe FormItemEditText (global::Android.Content.Context? p0, global::Android.Util.IAttributeSet? p1) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            // Skips creation when the runtime is activating a peer for an existing Java object, as
            // in the one-argument constructor.
            if (Handle != IntPtr.Zero)
                return;

            try {
                // Selects the (Context, AttributeSet) constructor, the one layout inflation uses.
                const string __id = "(Landroid/content/Context;Landroid/util/AttributeSet;)V";
                var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
                __args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // A null attribute set becomes a null Java reference, just as a null context does.
                __args [1] = new global::Java.Interop.JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
                SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
            } finally {
                global::System.GC.KeepAlive (p0);
                // Both reference arguments are kept alive until the JNI call completes.
                global::System.GC.KeepAlive (p1);
            }
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='org.alberix.upi.security.pinactivitycomponent.widget']/class[@name='FormItemEditText']/constructor[@name='FormItemEditText' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet'] and parameter[3][@type='int']]"
        [global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
        public unsafe FormItemEditText (global::Android.Content.Context? p0, global::Android.Util.IAttributeSet? p1, int p2) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            try {
                // Signature of the (Context, AttributeSet, int) constructor, where the int is
                // passed as a JNI int (I).
                const string __id = "(Landroid/content/Context;Landroid/util/AttributeSet;I)V";
                var __args = stackalloc global::Java.Interop.JniArgumentValue [3];
                __args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                __args [1] = new global::Java.Interop.JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                // An int is passed by value in the argument slot, so no handle is involved.
                __args [2] = new global::Java.Interop.JniArgumentValue (p2);
                var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
                SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
            } finally {
                // Only the two object arguments need KeepAlive; p2 is a plain value.
                global::System.GC.KeepAlive (p0);
                global::System.GC.KeepAlive (p1);
            }
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='org.alberix.upi.security.pinactivitycomponent.widget']/class[@name='FormItemEditText']/constructor[@name='FormItemEditText' and count(parameter)=4 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
        [global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;II)V", "")]
        public unsafe FormItemEditText (global::Android.Content.Context? p0, global::Android.Util.IAttributeSet? p1, int p2, int p3) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            try {
                // Signature of the four-argument constructor, which takes two trailing ints.
                const string __id = "(Landroid/content/Context;Landroid/util/AttributeSet;II)V";
                var __args = stackalloc global::Java.Interop.JniArgumentValue [4];
                __args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                __args [1] = new global::Java.Interop.JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                __args [2] = new global::Java.Interop.JniArgumentValue (p2);
                // p3 fills the fourth argument slot in the order the signature lists.
                __args [3] = new global::Java.Interop.JniArgumentValue (p3);
                var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
                SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
            } finally {
                // As before, only p0 and p1 hold Java references that must stay reachable.
                global::System.GC.KeepAlive (p0);
                global::System.GC.KeepAlive (p1);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.alberix.upi.security.pinactivitycomponent.widget']/class[@name='FormItemEditText']/method[@name='setAnimateText' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [global::Android.Runtime.Register ("setAnimateText", "(Z)V", "GetSetAnimateText_ZHandler")]
        public virtual unsafe void SetAnimateText (bool p0)
        {
            // Key made of the method name and JNI signature. _members uses it to look up and cache
            // the Java method ID on the first call.
            const string __id = "setAnimateText.(Z)V";

            var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
            __args [0] = new global::Java.Interop.JniArgumentValue (p0);
                        // Uses virtual dispatch when this is exactly FormItemEditText. For a
                        // managed subclass it makes a non-virtual call to this class's Java
                        // method, so base.SetAnimateText inside an override does not call the
                        // override again.
                        _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.alberix.upi.security.pinactivitycomponent.widget']/class[@name='FormItemEditText']/method[@name='setCharSize' and count(parameter)=1 and parameter[1][@type='float']]"
        [global::Android.Runtime.Register ("setCharSize", "(F)V", "GetSetCharSize_FHandler")]
        public virtual unsafe void SetCharSize (float p0)
        {
            // Looked up once and then served from the cache in _members.
            const string __id = "setCharSize.(F)V";

            var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
            __args [0] = new global::Java.Interop.JniArgumentValue (p0);
                        // Sends the float unchanged to the Java setCharSize.
                        _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.alberix.upi.security.pinactivitycomponent.widget']/class[@name='FormItemEditText']/method[@name='setColorStates' and count(parameter)=1 and parameter[1][@type='android.content.res.ColorStateList']]"
        [global::Android.Runtime.Register ("setColorStates", "(Landroid/content/res/ColorStateList;)V", "GetSetColorStates_Landroid_content_res_ColorStateList_Handler")]
        public virtual unsafe void SetColorStates (global::Android.Content.Res.ColorStateList p0)
        {
            // The L…; part of the key names the Java parameter type, ColorStateList.
            const string __id = "setColorStates.(Landroid/content/res/ColorStateList;)V";

            try {
                var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                // A null list is sent as a null Java reference. What that means is up to the Java
                // method.
                __args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Keeps the list's Java reference valid for the whole call.
                global::System.GC.KeepAlive (p0);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.alberix.upi.security.pinactivitycomponent.widget']/class[@name='FormItemEditText']/method[@name='setError' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [global::Android.Runtime.Register ("setError", "(Z)V", "GetSetError_ZHandler")]
        public virtual unsafe void SetError (bool p0)
        {
            // Key for setError(boolean).
            const string __id = "setError.(Z)V";

            var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
            __args [0] = new global::Java.Interop.JniArgumentValue (p0);
                        // Passes the flag to the Java setError.
                        _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.alberix.upi.security.pinactivitycomponent.widget']/class[@name='FormItemEditText']/method[@name='setFontSize' and count(parameter)=1 and parameter[1][@type='float']]"
        [global::Android.Runtime.Register ("setFontSize", "(F)V", "GetSetFontSize_FHandler")]
        public virtual unsafe void SetFontSize (float p0)
        {
            // Key for setFontSize(float).
            const string __id = "setFontSize.(F)V";

            var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
            __args [0] = new global::Java.Interop.JniArgumentValue (p0);
                        // Passes the float to the Java setFontSize.
                        _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.alberix.upi.security.pinactivitycomponent.widget']/class[@name='FormItemEditText']/method[@name='setLineStroke' and count(parameter)=1 and parameter[1][@type='float']]"
        [global::Android.Runtime.Register ("setLineStroke", "(F)V", "GetSetLineStroke_FHandler")]
        public virtual unsafe void SetLineStroke (float p0)
        {
            // Key for setLineStroke(float).
            const string __id = "setLineStroke.(F)V";

            var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
            __args [0] = new global::Java.Interop.JniArgumentValue (p0);
                        // Passes the float to the Java setLineStroke.
                        _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.alberix.upi.security.pinactivitycomponent.widget']/class[@name='FormItemEditText']/method[@name='setLineStrokeCentered' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [global::Android.Runtime.Register ("setLineStrokeCentered", "(Z)V", "GetSetLineStrokeCentered_ZHandler")]
        public virtual unsafe void SetLineStrokeCentered (bool p0)
        {
            // Key for setLineStrokeCentered(boolean).
            const string __id = "setLineStrokeCentered.(Z)V";

            var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
            __args [0] = new global::Java.Interop.JniArgumentValue (p0);
                        // Passes the flag to the Java setLineStrokeCentered.
                        _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.alberix.upi.security.pinactivitycomponent.widget']/class[@name='FormItemEditText']/method[@name='setLineStrokeSelected' and count(parameter)=1 and parameter[1][@type='float']]"
        [global::Android.Runtime.Register ("setLineStrokeSelected", "(F)V", "GetSetLineStrokeSelected_FHandler")]
        public virtual unsafe void SetLineStrokeSelected (float p0)
        {
            // Key for setLineStrokeSelected(float).
            const string __id = "setLineStrokeSelected.(F)V";

            var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
            __args [0] = new global::Java.Interop.JniArgumentValue (p0);
                        // Passes the float to the Java setLineStrokeSelected.
                        _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.alberix.upi.security.pinactivitycomponent.widget']/class[@name='FormItemEditText']/method[@name='setMargin' and count(parameter)=1 and parameter[1][@type='int[]']]"
        [global::Android.Runtime.Register ("setMargin", "([I)V", "GetSetMargin_arrayIHandler")]
        public virtual unsafe void SetMargin (int[]? p0)
        {
            const string __id = "setMargin.([I)V";

            // Copies the managed array into a new Java int[] local reference, so {8,16,8,16}
            // becomes a four-element Java array. A null array gives IntPtr.Zero.
            IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
            try {
                var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
                                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                if (p0 != null) {
                    // Copies the Java array back into p0, so any element changes made by the Java
                    // method show up in the caller's array.
                    global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
                    // Frees the local reference. This is skipped for null, because no Java array
                    // was created in that case.
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
                }
                                global::System.GC.KeepAlive (p0);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.alberix.upi.security.pinactivitycomponent.widget']/class[@name='FormItemEditText']/method[@name='setMaxLength' and count(parameter)=1 and parameter[1][@type='int']]"
        [global::Android.Runtime.Register ("setMaxLength", "(I)V", "GetSetMaxLength_IHandler")]
        public virtual unsafe void SetMaxLength (int p0)
        {
            // Key for setMaxLength(int).
            const string __id = "setMaxLength.(I)V";

            var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
            __args [0] = new global::Java.Interop.JniArgumentValue (p0);
                        // Passes the int to the Java setMaxLength, with no range check on this
                        // side.
                        _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.alberix.upi.security.pinactivitycomponent.widget']/class[@name='FormItemEditText']/method[@name='setSpace' and count(parameter)=1 and parameter[1][@type='float']]"
        [global::Android.Runtime.Register ("setSpace", "(F)V", "GetSetSpace_FHandler")]
        public virtual unsafe void SetSpace (float p0)
        {
            // Key for setSpace(float).
            const string __id = "setSpace.(F)V";

            var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
            __args [0] = new global::Java.Interop.JniArgumentValue (p0);
                        // Passes the float to the Java setSpace.
                        _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

    }
}
