// Stand-in for the GALDALOR file web service ("{WebServicesBaseAddress}/Valreren/FileService.svc",
// contract GALDALOR.Interface.WebServiceClients IFileService), the far end that receives the plug-in's logs; the GALDALOR server is
// not in the first commit. A SOAP (BasicHttp) endpoint on loopback that keeps each uploaded file
// in a folder.
using System;
using System.IO;
using System.ServiceModel;
using System.Threading;
using GALDALOR.Interface.WebServiceClients.ValrerenFileServiceReference;

namespace GaldalorFileService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple,
        Namespace = "http://services.example/GALDALOR.Interface/WebServices/Valreren")]
    public class FileServiceStandIn : IFileService, IDisposable
    {
        readonly ServiceHost m_host;
        int m_count;

        /// <param name="port">Loopback port; the service's base address is http://127.0.0.1:{port}/GALDALOR.Interface/WebServices.</param>
        /// <param name="folder">Where the uploaded files are kept.</param>
        public FileServiceStandIn(int port, string folder)
        {
            Folder = folder;
            Directory.CreateDirectory(folder);
            BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.None) { MaxReceivedMessageSize = 5242880 };
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            m_host = new ServiceHost(this);
            m_host.AddServiceEndpoint(typeof(IFileService), binding, string.Format("http://127.0.0.1:{0}/GALDALOR.Interface/WebServices/Valreren/FileService.svc", port));
            m_host.Open();
        }

        public string Folder { get; private set; }

        public string Echo(string message) { return message; }

        public void UploadLogFile(byte[] fileContent)
        {
            string name = string.Format("{0:yyyyMMdd_HHmmss}_{1}.zip", DateTime.UtcNow, Interlocked.Increment(ref m_count));
            File.WriteAllBytes(Path.Combine(Folder, name), fileContent);
            Console.WriteLine("Received {0} ({1} bytes)", name, fileContent.Length);
        }

        public void Dispose() { m_host.Close(); }
    }

    static class Program
    {
        /// <summary>GaldalorFileService [port [folder]]: serves until Enter is pressed or the process ends.</summary>
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 6295;
            string folder = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Received");
            using (new FileServiceStandIn(port, folder))
            {
                Console.WriteLine("GALDALOR file service stand-in on http://127.0.0.1:{0}/GALDALOR.Interface/WebServices, files in {1}", port, folder);
                if (Console.In.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
