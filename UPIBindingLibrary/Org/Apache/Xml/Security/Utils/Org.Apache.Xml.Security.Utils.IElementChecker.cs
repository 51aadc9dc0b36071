using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Apache.Xml.Security.Utils {

	// Metadata.xml XPath interface reference: path="/api/package[@name='org.apache.xml.security.utils']/interface[@name='ElementChecker']"
	[Register ("org/apache/xml/security/utils/ElementChecker", "", "Org.Apache.Xml.Security.Utils.IElementCheckerInvoker")]
	public partial interface IElementChecker : IJavaObject, IJavaPeerable {
	}
}
