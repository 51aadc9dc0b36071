/*
 * Wraps a Java output stream class for .NET through JNI. Managed calls to Write, A and B are
 * forwarded to the Java methods named in their Register attributes, and the same attributes let
 * Java call back into managed code. The static _members table finds the Java class and method IDs
 * by name and signature, and every forwarding call shares it. For callbacks, each Get*Handler
 * builds and caches a delegate to an n_* method. That method finds the managed wrapper for the
 * Java object and calls the virtual member, so a managed subclass's override runs even when Java
 * makes the call.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;


namespace Org.Apache.Xml.Security.Utils {
	[global::Android.Runtime.Register ("org/apache/xml/security/utils/UnsyncByteArrayOutputStream", DoNotGenerateAcw=true)]
	public partial class UnsyncByteArrayOutputStream : global::Java.IO.OutputStream {

		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer decides whether this wrapper takes over the JNI
		/// reference or leaves it with the caller.
		/// </summary>
		protected UnsyncByteArrayOutputStream (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The class path must match the Java class exactly, because every member lookup by name
		/// and signature in this file goes through this table.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("org/apache/xml/security/utils/UnsyncByteArrayOutputStream", typeof (UnsyncByteArrayOutputStream));

		// Metadata.xml XPath constructor reference: path="/package[@name='org.apache.xml.security.utils']/class[@name='UnsyncByteArrayOutputStream']/constructor[@name='UnsyncByteArrayOutputStream' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe UnsyncByteArrayOutputStream () : base (global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already present means a Java object is already attached to this wrapper, so
			// no second one is created.
			if (Handle != IntPtr.Zero)
				return;

			// Creation is split in two so that SetHandle can attach the new reference to this
			// wrapper before FinishCreateInstance completes construction; TransferLocalRef hands
			// that local reference to the wrapper to manage.
			global::Java.Interop.JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Callback delegates stay null until the matching Get*Handler first runs; after that the
		/// same delegate is reused for every later request.
		/// </summary>
		static Delegate cb_a;
		static Delegate cb_b;
		static Delegate cb_write_I;
		// Metadata.xml XPath method reference: path="/package[@name='org.apache.xml.security.utils']/class[@name='UnsyncByteArrayOutputStream']/method[@name='b' and count(parameter)=0]"
		[global::Android.Runtime.Register ("b", "()V", "GetBHandler")]
		public virtual unsafe void B ()
		{
			// The call is made virtually on the Java side, so an override of b in a Java subclass
			// is the one that runs.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("b.()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/package[@name='org.apache.xml.security.utils']/class[@name='UnsyncByteArrayOutputStream']/method[@name='write' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("write", "(I)V", "GetWrite_IHandler")]
		public override unsafe void Write (int p0)
		{
			// One JNI argument slot on the stack holds the int for the length of the call; it
			// matches the single int in the (I)V signature.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("write.(I)V", this, __args);
		}

		static Delegate GetAHandler ()
		{
			if (cb_a == null)
				cb_a = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_A);
			return cb_a;
		}

		static IntPtr n_A (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Xml.Security.Utils.UnsyncByteArrayOutputStream __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Utils.UnsyncByteArrayOutputStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer leaves the incoming reference with the JNI runtime. The managed result
			// of A, which may come from an override, is turned into a new Java byte array and
			// returned to Java.
			return JNIEnv.NewArray (__this.A ());
		}

		static Delegate GetBHandler ()
		{
			if (cb_b == null)
				cb_b = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_B);
			return cb_b;
		}

		static void n_B (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Xml.Security.Utils.UnsyncByteArrayOutputStream __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Utils.UnsyncByteArrayOutputStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.B ();
		}

		static Delegate GetWrite_IHandler ()
		{
			if (cb_write_I == null)
				cb_write_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Write_I);
			return cb_write_I;
		}

		static void n_Write_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Org.Apache.Xml.Security.Utils.UnsyncByteArrayOutputStream __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Utils.UnsyncByteArrayOutputStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Dispatches virtually, so a managed subclass's Write override receives the bytes that
			// Java code writes.
			__this.Write (p0);
		}

		// Metadata.xml XPath method reference: path="/package[@name='org.apache.xml.security.utils']/class[@name='UnsyncByteArrayOutputStream']/method[@name='a' and count(parameter)=0]"
		[global::Android.Runtime.Register ("a", "()[B", "GetAHandler")]
		public virtual unsafe byte[] A ()
		{
			const string __id = "a.()[B";
			try {
				global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The returned local reference goes to GetArray with TransferLocalRef, so it is
				// released once it has been converted to a managed byte[].
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

	}
}
