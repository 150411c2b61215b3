/*
 * Declares a read-only view of a web service client: its name, online state, install and log
 * folders, current and next versions, with change notification inherited from
 * INotifyPropertyChanged.
 */
using System.ComponentModel;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Interface for accessing web service client information
	/// </summary>
	public interface IWebServiceClient : IBusinessObject,
		INotifyPropertyChanged
	{
		string Name
		{ get; }

		bool Online
		{ get; }

		string ServiceDescription
		{ get; }

		string MachineInstalledOn
		{ get; }

		string InstallationFolder
		{ get; }

		string LogFilesFolder
		{ get; }

		/// <summary>
		/// As System.Version values, CurrentVersion and NextVersion compare by major, minor, build
		/// and revision.
		/// </summary>
		System.Version CurrentVersion
		{ get; }

		System.Version NextVersion
		{ get; }

		bool UninstallsWithValreren
		{ get; }

		string HelpFile
		{ get; }

		bool InstalledLocally
		{ get; }

		bool Disregarded
		{ get; }
	}
}
