/*
 * Binds the sealed Java class org/apache/xml/security/signature/XMLSignature as a managed
 * SignatureElementProxy. Because the type is sealed, it registers no Java callbacks. Its methods
 * only call into Java: each marshals its arguments, invokes through _members, and converts the
 * result to a SignedInfo peer, a bool, a byte array or a string. Construction takes a DOM element
 * and a string and follows the same start, attach and finish sequence as SignedInfo.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Apache.Xml.Security.Signature {
	/// <summary>
	/// <para>Handles <c> &lt;ds:Signature&gt; </c> elements.</para>
	/// </summary>
	/// <java-name>
	/// org/apache/xml/security/signature/XMLSignature
	/// </java-name>
	[global::Android.Runtime.Register ("org/apache/xml/security/signature/XMLSignature", DoNotGenerateAcw=true)]
	public sealed class XMLSignature : global::Org.Apache.Xml.Security.Utils.SignatureElementProxy {

		/// <summary>
		/// Handle of the Java XMLSignature class; it hides the base proxy's class_ref.
		/// </summary>
		internal new static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns this type's own member table, so calls resolve against XMLSignature and not
		/// against its base.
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
		/// Wraps an existing Java object handle under the given ownership. Being internal, it
		/// cannot be called from other assemblies.
		/// </summary>
		internal XMLSignature (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.xml.security.signature']/class[@name='XMLSignature']/constructor[@name='XMLSignature' and count(parameter)=2 and parameter[1][@type='org.w3c.dom.Element'] and parameter[2][@type='java.lang.String']]"
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1810:AvoidUnnecessaryStaticConstructors", Justification = "Used to ensure that the native type is fully known, at this and base class levels, for JNI activation, etc.")]
		[global::Android.Runtime.Register (".ctor", "(Lorg/w3c/dom/Element;Ljava/lang/String;)V", "")]
		public unsafe XMLSignature (global::Org.W3c.Dom.IElement p0, string p1) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// The peer is already bound to a Java object, so creation is skipped.
			if (Handle != IntPtr.Zero)
				return;

			// Local string reference for p1, deleted in finally.
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// A null element is sent as a null JNI reference; otherwise its Handle is used.
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lorg/w3c/dom/Element;Ljava/lang/String;)V", GetType (), __args);
				// Adopts the new Java object before FinishCreateInstance runs, so the peer is
				// attached while construction completes.
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lorg/w3c/dom/Element;Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				// Keeps p0 alive until Java has finished using its raw Handle.
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.xml.security.signature']/class[@name='XMLSignature']/method[@name='a' and count(parameter)=0]"
		[global::Android.Runtime.Register ("a", "()Lorg/apache/xml/security/signature/SignedInfo;", "")]
		public unsafe global::Org.Apache.Xml.Security.Signature.SignedInfo? A ()
		{
			// Converts the returned Java SignedInfo into its managed peer. A Java null gives null,
			// which matches the nullable return type.
			return global::Java.Lang.Object.GetObject<global::Org.Apache.Xml.Security.Signature.SignedInfo> (_members.InstanceMethods.InvokeAbstractObjectMethod ("a.()Lorg/apache/xml/security/signature/SignedInfo;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.xml.security.signature']/class[@name='XMLSignature']/method[@name='a' and count(parameter)=1 and parameter[1][@type='java.security.Key']]"
		[global::Android.Runtime.Register ("a", "(Ljava/security/Key;)Z", "")]
		public unsafe bool A (global::Java.Security.IKey? p0)
		{
			// The key is passed by its raw Handle, or as a null reference if it is null. No local
			// reference is created, so the finally block only keeps p0 alive.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				return _members.InstanceMethods.InvokeAbstractBooleanMethod ("a.(Ljava/security/Key;)Z", this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.xml.security.signature']/class[@name='XMLSignature']/method[@name='b' and count(parameter)=0]"
		[global::Android.Runtime.Register ("b", "()[B", "")]
		public unsafe byte[]? B ()
		{
			// GetArray copies the Java byte[] into a new managed byte[] and releases the local
			// reference. A Java null gives null.
			return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (_members.InstanceMethods.InvokeAbstractObjectMethod ("b.()[B", this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.xml.security.signature']/class[@name='XMLSignature']/method[@name='e' and count(parameter)=0]"
		[global::Android.Runtime.Register ("e", "()Ljava/lang/String;", "")]
		public override unsafe string? E ()
		{
			// Overrides E from SignatureElementProxy; the Java String's local reference is
			// converted to a managed string and released.
			return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("e.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Member table used by every call in this type, keyed by JNI name-and-signature strings.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/signature/XMLSignature", typeof (XMLSignature));
	}
}
