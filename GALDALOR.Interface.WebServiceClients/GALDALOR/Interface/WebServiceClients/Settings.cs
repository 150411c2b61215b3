/*
 * Holds one process-wide web-services base address, which starts at the default. Changing it
 * affects only endpoint addresses built afterwards, not clients that already exist.
 */
namespace GALDALOR.Interface.WebServiceClients
{
	public sealed class Settings
	{
		public const string DefaultWebServicesBaseAddress = "https://services.example/GALDALOR.Interface/WebServices";

		private static readonly Settings m_instance = new Settings();

		private Settings()
		{
			WebServicesBaseAddress = DefaultWebServicesBaseAddress;
		}

		public static Settings Instance
		{
			get
			{
				return m_instance;
			}
		}

		private string m_webServicesBaseAddress;
		public string WebServicesBaseAddress
		{
			get
			{
				return m_webServicesBaseAddress;
			}
			set
			{
				m_webServicesBaseAddress = value;
			}
		}
	}
}
