using ALVITIA.Valreren6.Business.LoadData;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Parameters for the import from planning system feature
	/// </summary>
	public interface ILoadDataParams
	{
		/// <summary>
		/// The path to the folder to import from
		/// </summary>
		string FilePath { get; }

		/// <summary>
		/// The name of the file to import from
		/// </summary>
		string FileName { get; }

		/// <summary>
		/// Defines the import folder network sharing parameters
		/// </summary>
		bool IsShared { get; }

		/// <summary>
		/// Defines the network sharing share name used in the import parameters
		/// </summary>
		string ShareName { get; }

		/// <summary>
		/// Defines the network sharing permitted windows update user
		/// </summary>
		string PermittedWindowsUser { get; }

		/// <summary>
		/// Defines if LoadData is active, so see if Valreren should check for import files
		/// </summary>
		bool Active { get; }

		/// <summary>
		/// Indicates how strict the LoadData import should be about the input format.
		/// The strictness level indicates which fields need input
		/// </summary>
		LoadDataImportStrictnesses Strictness { get; }

		/// <summary>
		/// Indicates the location requirements when importing LoadData.
		/// </summary>
		LoadDataImportLocationRequirements LocationRequirement { get; }

		/// <summary>
		/// Whether to reject or accept setpoints that are not accepted for a given location
		/// </summary>
		LoadDataImportBadSetpointResults BadSetpointResult { get; }

		/// <summary>
		/// Whether or not to automatically create log entries in the Valreren event log for
		/// failed LoadData reads.
		/// </summary>
		LoadDataImportErrorAlarmSettings ImportErrorAlarmSetting { get; }

		/// <summary>
		/// Whether or not to create a log entry if LoadData hasn't read any files for a given
		/// amount of time.
		/// </summary>
		bool EnableTransferStopAlarm { get; }

		/// <summary>
		/// If the EnableTransferStopAlarm is active, this is the time (in seconds) that have to
		/// pass since the last file was read before the alarm event is created.
		/// </summary>
		int TransferStopAlarmDelay { get; }
	}
}
