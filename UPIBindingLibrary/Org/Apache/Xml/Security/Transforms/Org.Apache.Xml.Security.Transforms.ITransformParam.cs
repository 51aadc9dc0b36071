using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Apache.Xml.Security.Transforms {

	// Metadata.xml XPath interface reference: path="/api/package[@name='org.apache.xml.security.transforms']/interface[@name='TransformParam']"
	[Register ("org/apache/xml/security/transforms/TransformParam", "", "Org.Apache.Xml.Security.Transforms.ITransformParamInvoker")]
	public partial interface ITransformParam : IJavaObject, IJavaPeerable {
	}
}
