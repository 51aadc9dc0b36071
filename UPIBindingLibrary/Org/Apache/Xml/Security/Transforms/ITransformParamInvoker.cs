/*
 * Wraps a Java object that implements the TransformParam interface so managed code can hold it as
 * ITransformParam. Construction first checks the handle against the interface's Java class, then
 * keeps a global reference to the object's actual runtime class, which Dispose releases. The
 * static peer-members table names the interface type for JNI lookups.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;



namespace Org.Apache.Xml.Security.Transforms {
	// Metadata.xml XPath interface reference: path="/api/package[@name='org.apache.xml.security.transforms']/interface[@name='TransformParam']"
	[global::Android.Runtime.Register ("org/apache/xml/security/transforms/TransformParam", DoNotGenerateAcw=true)]
	internal class ITransformParamInvoker : global::Java.Lang.Object, ITransformParam {

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("org/apache/xml/security/transforms/TransformParam", typeof (ITransformParamInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public static new ITransformParam GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<ITransformParam> (handle, transfer);
		}

		/// <summary>
		/// Throws InvalidCastException when the Java object does not implement the interface;
		/// because it runs as the base-constructor argument, no wrapper is built around a
		/// mismatched handle.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "org.apache.xml.security.transforms.TransformParam"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The zero check, paired with the reset below, stops a second Dispose from deleting an
			// already released global reference.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		IntPtr class_ref;

		public ITransformParamInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, valid only in the current JNI frame, so it
			// is promoted to a global reference before the local one is dropped.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

	}
}
