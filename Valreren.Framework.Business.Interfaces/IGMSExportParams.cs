namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Parameters for the CSV export to dock system
	/// </summary>
	public interface IGMSExportParams
	{

		/// <summary>
		/// Defines the GALDALOR export folder network sharing parameters
		/// </summary>
		bool IsShared { get; }

		/// <summary>
		/// Defines the network sharing share name of the exported container file folder
		/// </summary>
		string ShareName { get; }

		/// <summary>
		/// Defines the network sharing user parameter
		/// </summary>
		string PermittedWindowsUser { get; }

		/// <summary>
		/// The file folder used when exporting Container data to a file
		/// </summary>
		string GALDALORExportFileFolder { get; }

		/// <summary>
		/// If true, generate a Container status file each time it changes
		/// </summary>
		bool GALDALORExportEnabled { get; }

	}
}
