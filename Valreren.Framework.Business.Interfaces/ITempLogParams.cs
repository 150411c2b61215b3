namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Defines settings for container logging and their import to ground database (interface to Logfile
	/// Management System)
	/// </summary>
	public interface ITempLogParams
	{

		/// <summary>
		/// Defines if the logging of container log files is enabled
		/// </summary>
		bool TempLogEnabled
		{
			// When false, the other settings here are not used for logging.
			get;
		}

		/// <summary>
		/// Defines the maximum amount of days for deleting expired files that the Import has not
		/// taken care of
		/// </summary>
		int TempLogMaxArchiveAge
		{
			// Age is counted in days.
			get;
		}

		/// <summary>
		/// Defines when files shall be recycled
		/// </summary>
		int TempLogRecycleLimit
		{
			// Only a count is defined here; the unit of the limit is not given.
			get;
		}

		/// <summary>
		/// Defines the container log file folder network sharing parameters
		/// </summary>
		bool IsShared
		{
			// ShareName and PermittedWindowsUser apply only when IsShared is true.
			get;
		}

		/// <summary>
		/// Defines the network sharing share name of the container log file folder
		/// </summary>
		string ShareName
		{
			get;
		}

		/// <summary>
		/// Defines the network sharing user parameter
		/// </summary>
		string PermittedWindowsUser
		{
			get;
		}

		/// <summary>
		/// The container log files folder
		/// </summary>
		string TempLogStoreFolder
		{
			get;
		}

	}
}
