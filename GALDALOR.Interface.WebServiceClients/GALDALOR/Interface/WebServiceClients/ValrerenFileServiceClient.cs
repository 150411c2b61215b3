/*
 * Creates the file-service client with the shared binding and the 'Valreren/FileService.svc'
 * endpoint under the current base address.
 */
using GALDALOR.Interface.WebServiceClients.ValrerenFileServiceReference;

namespace GALDALOR.Interface.WebServiceClients
{
	public sealed class ValrerenFileServiceClient : FileServiceClient
	{
		public ValrerenFileServiceClient()
			: base(ServiceHelper.Binding, ServiceHelper.GetEndpointAddress("Valreren/FileService.svc"))
		{
		}
	}
}
