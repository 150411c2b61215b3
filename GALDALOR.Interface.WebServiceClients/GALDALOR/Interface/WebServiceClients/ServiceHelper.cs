/*
 * Supplies one shared, unsecured HTTP binding and builds endpoint addresses from the configured
 * base address, for client classes to pass to their WCF base constructors.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace GALDALOR.Interface.WebServiceClients
{
	internal static class ServiceHelper
	{
		private static readonly BasicHttpBinding m_binding;

		static ServiceHelper()
		{
			m_binding = new BasicHttpBinding(BasicHttpSecurityMode.None);
			m_binding.MaxReceivedMessageSize = 5242880;	// 5242880 (5M)
			m_binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
			m_binding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
			m_binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
		}

		internal static Binding Binding
		{
			get
			{
				return m_binding;
			}
		}

		internal static EndpointAddress GetEndpointAddress(string relativeServiceAddress)
		{
			// Trailing slashes are trimmed from the base, so a base of 'x/' with
			// 'Valreren/FileService.svc' gives 'x/Valreren/FileService.svc'.
			string endpointBaseAddress = string.Format("{0}/{1}", Settings.Instance.WebServicesBaseAddress.TrimEnd('/'), relativeServiceAddress);
			return new EndpointAddress(endpointBaseAddress);
		}
	}
}
