/*
 * Binds the abstract Java class org/apache/xml/security/utils/ElementProxy. It exposes a protected
 * Document field m, two constructors, abstract methods d and e, overridable methods b, c, l, n and
 * o, a non-virtual k and a static d that takes two strings. Each overridable or abstract method
 * pairs a Get…Handler, which caches a delegate in its cb_ field, with an n_ callback that Java
 * uses to reach a managed override. The public method calls into Java through _members. Strings
 * sent to Java become local references that finally blocks delete after the call.
 * ElementProxyInvoker implements d and e for wrapped Java instances.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;
using Org.W3c.Dom;

#pragma warning disable 1591

namespace Org.Apache.Xml.Security.Utils
{
	[Register("org/apache/xml/security/utils/ElementProxy", DoNotGenerateAcw = true)]
	public abstract class ElementProxy : Java.Lang.Object
	{
		/// <summary>
		/// Cached delegates, one per overridable Java method. Each is filled on first request by
		/// its Get…Handler and reused afterwards.
		/// </summary>
		static Delegate cb_b_Ljava_lang_String_Ljava_lang_String_;
		static Delegate cb_c_Ljava_lang_String_Ljava_lang_String_;
		static Delegate cb_d;
		static Delegate cb_e;
		static Delegate cb_l;
		static Delegate cb_n;
		static Delegate cb_o;

		/// <summary>
		/// Abstract on the Java side too. A managed subclass must implement it, and Java reaches
		/// that code through GetDHandler and n_D.
		/// </summary>
		[Register("d", "()Ljava/lang/String;", "GetDHandler")]
		public abstract string D();

		[Register("e", "()Ljava/lang/String;", "GetEHandler")]
		public abstract string E();

		/// <summary>
		/// Binds the Java instance field m directly. The Register name matches the field, not a
		/// method.
		/// </summary>
		[Register("m")]
		protected IDocument M
		{
			get
			{
				JniObjectReference value = _members.InstanceFields.GetObjectValue("m.Lorg/w3c/dom/Document;", this);
				// GetObject takes ownership of the local reference that the field read returned.
				return Java.Lang.Object.GetObject<IDocument>(value.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set
			{
				// The value becomes a local reference only for the write. Invalid just marks a raw
				// handle. The finally block deletes the reference even if SetValue throws, so
				// local references don't pile up.
				IntPtr native_value = JNIEnv.ToLocalJniHandle(value);
				try
				{
					_members.InstanceFields.SetValue("m.Lorg/w3c/dom/Document;", this, new JniObjectReference(native_value, JniObjectReferenceType.Invalid));
				}
				finally
				{
					JNIEnv.DeleteLocalRef(native_value);
				}
			}
		}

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

		protected ElementProxy(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		[Register(".ctor", "()V", "")]
		public unsafe ElementProxy() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			JniObjectReference created = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
			SetHandle(created.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance("()V", this, null);
		}

		[Register(".ctor", "(Lorg/w3c/dom/Element;Ljava/lang/String;)V", "")]
		public unsafe ElementProxy(IElement p0, string p1) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string signature = "(Lorg/w3c/dom/Element;Ljava/lang/String;)V";

			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p1 = JNIEnv.NewString(p1);
			try
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[2];
				// p0 must derive from Java.Lang.Object, or the cast throws InvalidCastException. A
				// null p0 becomes a null Java reference.
				args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : ((Java.Lang.Object)p0).Handle);
				args[1] = new JniArgumentValue(native_p1);
				JniObjectReference created = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
				SetHandle(created.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance(signature, this, args);
			}
			finally
			{
				// native_p1 is deleted only after both creation steps, and GC.KeepAlive holds p0's
				// wrapper until then.
				JNIEnv.DeleteLocalRef(native_p1);
				GC.KeepAlive(p0);
			}
		}

		static Delegate GetB_Ljava_lang_String_Ljava_lang_String_Handler()
		{
			if (cb_b_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_b_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLL_L(n_B_Ljava_lang_String_Ljava_lang_String_));
			return cb_b_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Turns the lent Java strings into .NET strings, calls the possibly overridden B, and
		/// returns its result as a new Java string reference.
		/// </summary>
		static IntPtr n_B_Ljava_lang_String_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var proxy = Java.Lang.Object.GetObject<ElementProxy>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString(proxy.B(p0, p1));
		}

		[Register("b", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "GetB_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe string B(string p0, string p1)
		{
			IntPtr native_p0 = JNIEnv.NewString(p0);
			IntPtr native_p1 = JNIEnv.NewString(p1);
			try
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[2];
				args[0] = new JniArgumentValue(native_p0);
				args[1] = new JniArgumentValue(native_p1);
				// For a plain instance this dispatches virtually. For a managed subclass the peer
				// members make a non-virtual call, so base.B reaches Java's b instead of looping
				// back into the override.
				JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("b.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", this, args);
				return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				JNIEnv.DeleteLocalRef(native_p0);
				JNIEnv.DeleteLocalRef(native_p1);
			}
		}

		static Delegate GetC_Ljava_lang_String_Ljava_lang_String_Handler()
		{
			if (cb_c_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_c_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLL_I(n_C_Ljava_lang_String_Ljava_lang_String_));
			return cb_c_Ljava_lang_String_Ljava_lang_String_;
		}

		static int n_C_Ljava_lang_String_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var proxy = Java.Lang.Object.GetObject<ElementProxy>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
			// The int result goes back to Java unchanged; only the strings need converting.
			return proxy.C(p0, p1);
		}

		[Register("c", "(Ljava/lang/String;Ljava/lang/String;)I", "GetC_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe int C(string p0, string p1)
		{
			IntPtr native_p0 = JNIEnv.NewString(p0);
			IntPtr native_p1 = JNIEnv.NewString(p1);
			try
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[2];
				args[0] = new JniArgumentValue(native_p0);
				args[1] = new JniArgumentValue(native_p1);
				// The primitive return leaves no result reference to release; only the two
				// argument strings are deleted.
				return _members.InstanceMethods.InvokeVirtualInt32Method("c.(Ljava/lang/String;Ljava/lang/String;)I", this, args);
			}
			finally
			{
				JNIEnv.DeleteLocalRef(native_p0);
				JNIEnv.DeleteLocalRef(native_p1);
			}
		}

		static Delegate GetDHandler()
		{
			if (cb_d == null)
				cb_d = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_D));
			return cb_d;
		}

		static IntPtr n_D(IntPtr jnienv, IntPtr native__this)
		{
			var proxy = Java.Lang.Object.GetObject<ElementProxy>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString(proxy.D());
		}

		/// <summary>
		/// A static Java method that shares the name d with the abstract instance method. The JNI
		/// signatures differ, so these are separate methods. The empty connector means it cannot be
		/// overridden.
		/// </summary>
		[Register("d", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static unsafe void D(string p0, string p1)
		{
			IntPtr native_p0 = JNIEnv.NewString(p0);
			IntPtr native_p1 = JNIEnv.NewString(p1);
			try
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[2];
				args[0] = new JniArgumentValue(native_p0);
				args[1] = new JniArgumentValue(native_p1);
				// No instance handle is passed, only the two string arguments.
				_members.StaticMethods.InvokeVoidMethod("d.(Ljava/lang/String;Ljava/lang/String;)V", args);
			}
			finally
			{
				JNIEnv.DeleteLocalRef(native_p0);
				JNIEnv.DeleteLocalRef(native_p1);
			}
		}

		static Delegate GetEHandler()
		{
			if (cb_e == null)
				cb_e = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_E));
			return cb_e;
		}

		static IntPtr n_E(IntPtr jnienv, IntPtr native__this)
		{
			var proxy = Java.Lang.Object.GetObject<ElementProxy>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString(proxy.E());
		}

		/// <summary>
		/// With no connector and InvokeNonvirtualObjectMethod, this always runs ElementProxy's own
		/// k, even on a subclass that declares its own k in Java.
		/// </summary>
		[Register("k", "()Lorg/w3c/dom/Element;", "")]
		public unsafe IElement K()
		{
			JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("k.()Lorg/w3c/dom/Element;", this, null);
			// Wraps the returned element and takes ownership of its local reference.
			return Java.Lang.Object.GetObject<IElement>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate GetLHandler()
		{
			if (cb_l == null)
				cb_l = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_L));
			return cb_l;
		}

		static IntPtr n_L(IntPtr jnienv, IntPtr native__this)
		{
			var proxy = Java.Lang.Object.GetObject<ElementProxy>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString(proxy.L());
		}

		[Register("l", "()Ljava/lang/String;", "GetLHandler")]
		public virtual unsafe string L()
		{
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("l.()Ljava/lang/String;", this, null);
			return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate GetNHandler()
		{
			if (cb_n == null)
				cb_n = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_N));
			return cb_n;
		}

		static IntPtr n_N(IntPtr jnienv, IntPtr native__this)
		{
			var proxy = Java.Lang.Object.GetObject<ElementProxy>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The byte[] that N returns is copied into a new Java byte array.
			return JNIEnv.NewArray(proxy.N());
		}

		[Register("n", "()[B", "GetNHandler")]
		public virtual unsafe byte[] N()
		{
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("n.()[B", this, null);
			// Copies the Java array into a new managed byte[] and releases the local reference.
			return (byte[])JNIEnv.GetArray(result.Handle, JniHandleOwnership.TransferLocalRef, typeof(byte));
		}

		static Delegate GetOHandler()
		{
			if (cb_o == null)
				cb_o = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_O));
			return cb_o;
		}

		static IntPtr n_O(IntPtr jnienv, IntPtr native__this)
		{
			var proxy = Java.Lang.Object.GetObject<ElementProxy>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString(proxy.O());
		}

		[Register("o", "()Ljava/lang/String;", "GetOHandler")]
		public virtual unsafe string O()
		{
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("o.()Ljava/lang/String;", this, null);
			return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Peer member table used by every call and field access in this class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers("org/apache/xml/security/utils/ElementProxy", typeof(ElementProxy));
	}

	/// <summary>
	/// ElementProxy is abstract, so the runtime instantiates this type to wrap Java ElementProxy
	/// objects whose real class has no managed binding.
	/// </summary>
	[Register("org/apache/xml/security/utils/ElementProxy", DoNotGenerateAcw = true)]
	internal class ElementProxyInvoker : ElementProxy
	{
		public ElementProxyInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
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

		[Register("d", "()Ljava/lang/String;", "GetDHandler")]
		public override unsafe string D()
		{
			// InvokeAbstractObjectMethod dispatches virtually, so the wrapped Java object's own d
			// runs.
			JniObjectReference result = _members.InstanceMethods.InvokeAbstractObjectMethod("d.()Ljava/lang/String;", this, null);
			return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register("e", "()Ljava/lang/String;", "GetEHandler")]
		public override unsafe string E()
		{
			// Same as D: the Java object's implementation of e supplies the string.
			JniObjectReference result = _members.InstanceMethods.InvokeAbstractObjectMethod("e.()Ljava/lang/String;", this, null);
			return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static readonly JniPeerMembers _members = new XAPeerMembers("org/apache/xml/security/utils/ElementProxy", typeof(ElementProxyInvoker));
	}
}
