using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Apache.Xml.Security.Signature {

	// Metadata.xml XPath interface reference: path="/api/package[@name='org.apache.xml.security.signature']/interface[@name='NodeFilter']"
	[Register ("org/apache/xml/security/signature/NodeFilter", "", "Org.Apache.Xml.Security.Signature.INodeFilterInvoker")]
	public partial interface INodeFilter : IJavaObject, IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.xml.security.signature']/interface[@name='NodeFilter']/method[@name='a' and count(parameter)=1 and parameter[1][@type='org.w3c.dom.Node']]"
		[Register ("a", "(Lorg/w3c/dom/Node;)I", "GetA_Lorg_w3c_dom_Node_Handler:Org.Apache.Xml.Security.Signature.INodeFilterInvoker, UPIBindingLibrary")]
		int A (global::Org.W3c.Dom.INode p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.xml.security.signature']/interface[@name='NodeFilter']/method[@name='a' and count(parameter)=2 and parameter[1][@type='org.w3c.dom.Node'] and parameter[2][@type='int']]"
		[Register ("a", "(Lorg/w3c/dom/Node;I)I", "GetA_Lorg_w3c_dom_Node_IHandler:Org.Apache.Xml.Security.Signature.INodeFilterInvoker, UPIBindingLibrary")]
		int A (global::Org.W3c.Dom.INode p0, int p1);
	}
}
