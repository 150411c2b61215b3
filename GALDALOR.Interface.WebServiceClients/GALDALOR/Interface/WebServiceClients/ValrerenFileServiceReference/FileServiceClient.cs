using System.ServiceModel;
using System.ServiceModel.Channels;

namespace GALDALOR.Interface.WebServiceClients.ValrerenFileServiceReference
{
	/// <summary>
	/// SOAP client of the GALDALOR file web service; each call goes to the far end's
	/// <see cref="IFileService"/>.
	/// </summary>
	public class FileServiceClient : ClientBase<IFileService>, IFileService
	{
		public FileServiceClient(Binding binding, EndpointAddress remoteAddress)
			: base(binding, remoteAddress)
		{
		}

		public string Echo(string message)
		{
			return Channel.Echo(message);
		}

		public void UploadLogFile(byte[] fileContent)
		{
			Channel.UploadLogFile(fileContent);
		}
	}
}
