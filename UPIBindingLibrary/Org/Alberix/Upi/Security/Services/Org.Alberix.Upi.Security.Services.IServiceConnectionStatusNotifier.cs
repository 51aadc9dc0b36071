using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Alberix.Upi.Security.Services {

	// Metadata.xml XPath interface reference: path="/api/package[@name='org.alberix.upi.security.services']/interface[@name='ServiceConnectionStatusNotifier']"
	[Register ("org/alberix/upi/security/services/ServiceConnectionStatusNotifier", "", "Org.Alberix.Upi.Security.Services.IServiceConnectionStatusNotifierInvoker")]
	public partial interface IServiceConnectionStatusNotifier : IJavaObject, IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='org.alberix.upi.security.services']/interface[@name='ServiceConnectionStatusNotifier']/method[@name='serviceConnected' and count(parameter)=1 and parameter[1][@type='org.alberix.upi.security.services.CLServices']]"
		[Register ("serviceConnected", "(Lorg/alberix/upi/security/services/CLServices;)V", "GetServiceConnected_Lorg_alberix_upi_security_services_CLServices_Handler:Org.Alberix.Upi.Security.Services.IServiceConnectionStatusNotifierInvoker, UPIBindingLibrary")]
		void ServiceConnected (global::Org.Alberix.Upi.Security.Services.CLServices p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.alberix.upi.security.services']/interface[@name='ServiceConnectionStatusNotifier']/method[@name='serviceDisconnected' and count(parameter)=0]"
		[Register ("serviceDisconnected", "()V", "GetServiceDisconnectedHandler:Org.Alberix.Upi.Security.Services.IServiceConnectionStatusNotifierInvoker, UPIBindingLibrary")]
		void ServiceDisconnected ();

	}
}
