/*
 * Binds the abstract Java class org/apache/xml/security/utils/ElementCheckerImpl and its nested
 * classes EmptyChecker, FullChecker and InternedNsChecker, each exposed here only through a
 * parameterless constructor. Each class keeps its own static _members table naming its Java class.
 * Its JniPeerMembers, ThresholdClass and ThresholdType overrides return data from that table, so
 * lookups made through an instance resolve against the matching Java type.
 * ElementCheckerImplInvoker gives the runtime a concrete type for wrapping a Java
 * ElementCheckerImpl whose actual class has no managed binding.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Org.Apache.Xml.Security.Utils
{
    /// <summary>
    /// DoNotGenerateAcw stops the build from emitting a Java callable wrapper, because the Java
    /// class already exists. Implementing IElementChecker lets instances be passed wherever that
    /// interface is expected.
    /// </summary>
    [Register("org/apache/xml/security/utils/ElementCheckerImpl", DoNotGenerateAcw = true)]
    public abstract class ElementCheckerImpl : Java.Lang.Object, IElementChecker
    {
        /// <summary>
        /// Raw JNI class handle, read from the peer type cached in _members.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType tell the binding runtime which Java class and managed
        /// type this binding declares. The runtime uses them to tell a direct instance from a
        /// managed subclass.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// The runtime calls this to wrap an existing Java object. transfer says whether this
        /// wrapper takes over the given reference.
        /// </summary>
        protected ElementCheckerImpl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "()V", "")]
        public unsafe ElementCheckerImpl() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle that is already set means a Java object is bound to this instance, so
            // creating another would leave two Java objects for one wrapper.
            if (Handle != IntPtr.Zero)
                return;

            // The class is abstract, so GetType() is always a concrete managed subclass, and the
            // Java object is created for that type.
            JniObjectReference created = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            SetHandle(created.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        /// <summary>
        /// Initialized once per type. It holds the JNI lookups for the Java class named in the
        /// string.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("org/apache/xml/security/utils/ElementCheckerImpl", typeof(ElementCheckerImpl));

        /// <summary>
        /// Nested Java class ElementCheckerImpl$EmptyChecker, bound with the same pattern as its
        /// outer class.
        /// </summary>
        [Register("org/apache/xml/security/utils/ElementCheckerImpl$EmptyChecker", DoNotGenerateAcw = true)]
        public class EmptyChecker : ElementCheckerImpl
        {
            /// <summary>
            /// new hides the outer class_ref, so this returns the nested class's handle instead of
            /// ElementCheckerImpl's.
            /// </summary>
            internal static new IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public override JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            protected override Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            protected EmptyChecker(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            [Register(".ctor", "()V", "")]
            public unsafe EmptyChecker() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                if (Handle != IntPtr.Zero)
                    return;

                // _members here is EmptyChecker's own field, which hides the outer one, so the
                // no-argument constructor of $EmptyChecker is the one that runs.
                JniObjectReference created = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
                SetHandle(created.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("()V", this, null);
            }

            static readonly JniPeerMembers _members = new XAPeerMembers("org/apache/xml/security/utils/ElementCheckerImpl$EmptyChecker", typeof(EmptyChecker));
        }

        /// <summary>
        /// Same pattern as EmptyChecker, bound to ElementCheckerImpl$FullChecker with its own
        /// _members.
        /// </summary>
        [Register("org/apache/xml/security/utils/ElementCheckerImpl$FullChecker", DoNotGenerateAcw = true)]
        public class FullChecker : ElementCheckerImpl
        {
            internal static new IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public override JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            protected override Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            protected FullChecker(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            [Register(".ctor", "()V", "")]
            public unsafe FullChecker() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                if (Handle != IntPtr.Zero)
                    return;

                JniObjectReference created = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
                SetHandle(created.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("()V", this, null);
            }

            static readonly JniPeerMembers _members = new XAPeerMembers("org/apache/xml/security/utils/ElementCheckerImpl$FullChecker", typeof(FullChecker));
        }

        /// <summary>
        /// Same pattern again, bound to ElementCheckerImpl$InternedNsChecker.
        /// </summary>
        [Register("org/apache/xml/security/utils/ElementCheckerImpl$InternedNsChecker", DoNotGenerateAcw = true)]
        public class InternedNsChecker : ElementCheckerImpl
        {
            internal static new IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public override JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            protected override Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            protected InternedNsChecker(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            [Register(".ctor", "()V", "")]
            public unsafe InternedNsChecker() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                if (Handle != IntPtr.Zero)
                    return;

                JniObjectReference created = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
                SetHandle(created.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("()V", this, null);
            }

            static readonly JniPeerMembers _members = new XAPeerMembers("org/apache/xml/security/utils/ElementCheckerImpl$InternedNsChecker", typeof(InternedNsChecker));
        }
    }

    /// <summary>
    /// Registered under the same Java class name as ElementCheckerImpl. It adds no members and only
    /// supplies a concrete type for wrapping Java references.
    /// </summary>
    [Register("org/apache/xml/security/utils/ElementCheckerImpl", DoNotGenerateAcw = true)]
    internal class ElementCheckerImplInvoker : ElementCheckerImpl
    {
        /// <summary>
        /// Public handle constructor used by the runtime when it wraps a Java instance.
        /// </summary>
        public ElementCheckerImplInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// typeof(ElementCheckerImplInvoker) makes ManagedPeerType the invoker type, and
        /// ThresholdType returns that value.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("org/apache/xml/security/utils/ElementCheckerImpl", typeof(ElementCheckerImplInvoker));
    }
}
