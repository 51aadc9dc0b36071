/*
 * Exposes a Java OutputStream subclass that is constructed over another stream; a .NET Stream
 * passed in is wrapped as a Java OutputStream by the output adapter. Write(int) is the one member
 * overridden here, and it works in both directions. Managed calls forward the int to the Java
 * write method, and Java calls on a managed subclass come in through n_Write_I to reach the
 * managed override. All other stream members come from the Java.IO.OutputStream base.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Org.Apache.Xml.Security.Utils {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.apache.xml.security.utils']/class[@name='UnsyncBufferedOutputStream']"
	[global::Android.Runtime.Register ("org/apache/xml/security/utils/UnsyncBufferedOutputStream", DoNotGenerateAcw=true)]
	public class UnsyncBufferedOutputStream : global::Java.IO.OutputStream {
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected UnsyncBufferedOutputStream (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.xml.security.utils']/class[@name='UnsyncBufferedOutputStream']/constructor[@name='UnsyncBufferedOutputStream' and count(parameter)=1 and parameter[1][@type='java.io.OutputStream']]"
		[Register (".ctor", "(Ljava/io/OutputStream;)V", "")]
		public unsafe UnsyncBufferedOutputStream (global::System.IO.Stream p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Creation is skipped when a Java object is already attached to this peer.
			if (Handle != IntPtr.Zero)
				return;

			// The adapter yields a local reference to a Java OutputStream backed by p0. The
			// finally block deletes it once the Java constructor has run.
			IntPtr native_p0 = global::Android.Runtime.OutputStreamAdapter.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				const string __id = "(Ljava/io/OutputStream;)V";
				var __temp2 = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__temp2.Handle, JniHandleOwnership.TransferLocalRef);
				// FinishCreateInstance runs the Java constructor with the adapted stream after the
				// handle has been bound to this peer.
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps p0 reachable until construction has ended, since the adapter handed to
				// Java refers to it.
				GC.KeepAlive (p0);
			}
		}

		static Delegate cb_write_I;
#pragma warning disable 0169
		static Delegate GetWrite_IHandler ()
		{
			// The callback delegate is built on first request and reused afterwards, which keeps
			// it reachable for Java.
			if (cb_write_I == null)
				cb_write_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Write_I);
			return cb_write_I;
		}

		static void n_Write_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// Recovers the managed peer for the Java receiver; the int arrives as a plain value
			// and needs no conversion.
			var __this = global::Java.Lang.Object.GetObject<Org.Apache.Xml.Security.Utils.UnsyncBufferedOutputStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Write (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.xml.security.utils']/class[@name='UnsyncBufferedOutputStream']/method[@name='write' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("write", "(I)V", "GetWrite_IHandler")]
		public override unsafe void Write (int p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The int is passed unchanged. Under the OutputStream contract only its low eight bits
			// form the byte, so 0x141 (321) writes 0x41 (65).
			__args [0] = new JniArgumentValue (p0);
			// A virtual invoke, so an override of write in a Java subclass runs, and a managed
			// override called from Java re-enters through n_Write_I.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("write.(I)V", this, __args);
		}

		/// <summary>
		/// Shared member table for this type, through which the constructor and Write resolve their
		/// JNI IDs.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/utils/UnsyncBufferedOutputStream", typeof (UnsyncBufferedOutputStream));
	}
}
