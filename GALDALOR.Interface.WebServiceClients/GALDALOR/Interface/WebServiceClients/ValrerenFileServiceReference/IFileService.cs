using System;
using System.ServiceModel;
using System.CodeDom.Compiler;

namespace GALDALOR.Interface.WebServiceClients.ValrerenFileServiceReference
{
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[ServiceContract(Namespace="http://services.example/GALDALOR.Interface/WebServices/Valreren",
	                 ConfigurationName="ValrerenFileServiceReference.IFileService")]
	public interface IFileService
	{
		[OperationContract(Action="http://services.example/GALDALOR.Interface/WebServices/Valreren/IFileService/Echo", ReplyAction="http://services.example/GALDALOR.Interface/WebServices/Valreren/IFileService/EchoResponse")]
		string Echo(string message);
		
		[OperationContract(Action="http://services.example/GALDALOR.Interface/WebServices/Valreren/IFileService/UploadLogFile", ReplyAction="http://services.example/GALDALOR.Interface/WebServices/Valreren/IFileService/UploadLogFileResponse")]
		void UploadLogFile(byte[] fileContent);
	}
}
