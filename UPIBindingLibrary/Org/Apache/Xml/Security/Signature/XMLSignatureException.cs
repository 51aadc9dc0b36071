/*
 * Binds the Java exception org/apache/xml/security/signature/XMLSignatureException as a subclass
 * of the XMLSecurityException binding, so it can be created from managed code. It declares no
 * methods of its own. Its five public constructors each mirror one Java constructor, taking
 * nothing, a message, a message and a cause, a message and an object array, or all three. Each
 * constructor creates JNI local references for its arguments, runs StartCreateInstance, SetHandle
 * and FinishCreateInstance through _members, and releases those references in a finally block.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Apache.Xml.Security.Signature {
	/// <summary>
	/// <para>A general XMLSignature-related exception.</para>
	/// </summary>
	/// <java-name>
	/// org/apache/xml/security/signature/XMLSignatureException
	/// </java-name>
	[global::Android.Runtime.Register ("org/apache/xml/security/signature/XMLSignatureException", DoNotGenerateAcw=true)]
	public class XMLSignatureException : global::Org.Apache.Xml.Security.Exceptions.XMLSecurityException {

		/// <summary>
		/// Handle of the Java exception class; it hides the XMLSecurityException binding's
		/// class_ref.
		/// </summary>
		internal new static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns this type's own member table, so constructor lookups use XMLSignatureException's
		/// signatures.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1811:AvoidUnnecessaryCodePaths", Justification = "https://github.com/xamarin/java.interop/issues/655")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members; }
		}

		/// <summary>
		/// Tell the interop runtime the Java class and managed type at which this binding sits.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1810:AvoidUnnecessaryStaticConstructors", Justification = "Used to ensure that the native type is fully known, at this and base class levels, for JNI activation, etc.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1811:AvoidUnnecessaryCodePaths", Justification = "https://github.com/xamarin/java.interop/issues/655")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1810:AvoidUnnecessaryStaticConstructors", Justification = "Used to ensure that the native type is fully known, at this and base class levels, for JNI activation, etc.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1811:AvoidUnnecessaryCodePaths", Justification = "https://github.com/xamarin/java.interop/issues/655")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java exception handle. The transfer value decides whether the peer
		/// takes over that reference.
		/// </summary>
		protected XMLSignatureException (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.xml.security.signature']/class[@name='XMLSignatureException']/constructor[@name='XMLSignatureException' and count(parameter)=0]"
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1810:AvoidUnnecessaryStaticConstructors", Justification = "Used to ensure that the native type is fully known, at this and base class levels, for JNI activation, etc.")]
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe XMLSignatureException () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when this peer is being bound to an existing Java object, so
			// no new exception is created.
			if (Handle != IntPtr.Zero)
				return;

			// With no arguments, null is passed for the argument array and nothing needs releasing
			// afterwards.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.xml.security.signature']/class[@name='XMLSignatureException']/constructor[@name='XMLSignatureException' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1810:AvoidUnnecessaryStaticConstructors", Justification = "Used to ensure that the native type is fully known, at this and base class levels, for JNI activation, etc.")]
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe XMLSignatureException (string? p0) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// A null message becomes a null JNI reference; otherwise it is a local string that the
			// finally block deletes.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				// Allocates for GetType(), so a managed subclass gets its own Java type. The peer
				// is attached by SetHandle before FinishCreateInstance runs the Java constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", GetType (), __args);
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.xml.security.signature']/class[@name='XMLSignatureException']/constructor[@name='XMLSignatureException' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Exception']]"
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1810:AvoidUnnecessaryStaticConstructors", Justification = "Used to ensure that the native type is fully known, at this and base class levels, for JNI activation, etc.")]
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Ljava/lang/Exception;)V", "")]
		public unsafe XMLSignatureException (string? p0, global::Java.Lang.Exception? p1) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Message as a local string reference, released in finally whether or not construction
			// throws.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				// The cause is cast to Throwable to reach its Handle. A null cause is passed as a
				// null reference.
				__args [1] = new global::Java.Interop.JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Throwable) p1).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/Exception;)V", GetType (), __args);
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/Exception;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				// The cause was passed only by raw Handle, so it is kept reachable until
				// construction returns.
				global::System.GC.KeepAlive (p1);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.xml.security.signature']/class[@name='XMLSignatureException']/constructor[@name='XMLSignatureException' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object[]']]"
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1810:AvoidUnnecessaryStaticConstructors", Justification = "Used to ensure that the native type is fully known, at this and base class levels, for JNI activation, etc.")]
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;[Ljava/lang/Object;)V", "")]
		public unsafe XMLSignatureException (string? p0, global::Java.Lang.Object[]? p1) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Both conversions run before the try block, so they happen before any Java call.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			// NewArray builds a Java Object[] holding each element's Java reference. A null p1
			// gives a null reference and no array.
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewArray (p1);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;[Ljava/lang/Object;)V", GetType (), __args);
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;[Ljava/lang/Object;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				if (p1 != null) {
					// Copies the Java array's elements back into p1 so the managed array matches
					// what Java left in it, then deletes the local array reference. This is
					// skipped when p1 is null, because no array was made.
					global::Android.Runtime.JNIEnv.CopyArray (native_p1, p1);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 and its elements' peers reachable until the copy-back has finished.
				global::System.GC.KeepAlive (p1);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.xml.security.signature']/class[@name='XMLSignatureException']/constructor[@name='XMLSignatureException' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object[]'] and parameter[3][@type='java.lang.Exception']]"
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1810:AvoidUnnecessaryStaticConstructors", Justification = "Used to ensure that the native type is fully known, at this and base class levels, for JNI activation, etc.")]
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;[Ljava/lang/Object;Ljava/lang/Exception;)V", "")]
		public unsafe XMLSignatureException (string? p0, global::Java.Lang.Object[]? p1, global::Java.Lang.Exception? p2) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			// Same array conversion as the two-argument form; the finally block copies it back and
			// deletes it.
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewArray (p1);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				// The cause is passed by raw Handle, or as a null reference; it is kept alive in
				// finally.
				__args [2] = new global::Java.Interop.JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Throwable) p2).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;[Ljava/lang/Object;Ljava/lang/Exception;)V", GetType (), __args);
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;[Ljava/lang/Object;Ljava/lang/Exception;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				if (p1 != null) {
					// Copy-back happens before the local array reference is deleted, because
					// CopyArray still reads through native_p1.
					global::Android.Runtime.JNIEnv.CopyArray (native_p1, p1);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				}
				global::System.GC.KeepAlive (p1);
				// Keeps the cause reachable until Java has finished with its raw Handle.
				global::System.GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Member table that resolves each constructor signature string used above.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/signature/XMLSignatureException", typeof (XMLSignatureException));
	}
}
