using System.Collections.Generic;
using System.ComponentModel;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Possible states of a monitor node in relation to WCF
	/// </summary>
	public enum MonitorNodeStates
	{
		/// <summary>
		/// Monitor node has never been online for WCF calls
		/// </summary>
		NeverOnline = 0,

		/// <summary>
		/// Monitor node is online for WCF calls
		/// </summary>
		Online,

		/// <summary>
		/// Monitor node has been online for WCF calls but is not on now
		/// </summary>
		HasBeenOnline,

		/// <summary>
		/// Monitor node is currently signing on
		/// </summary>
		SigningOn,

		/// <summary>
		/// Monitor node is currently signing off
		/// </summary>
		SingingOff,
		// Named so by the business layer (Valreren.Business).
		Offline = 5,
		OfflineByChange,
		OfflineLostContact,
		OnlineByChange,
		unknown,
	};

	/// <summary>
	/// Public properties of a MonitorNode
	/// </summary>
	public interface IMonitorNode : IBusinessObject,
		INotifyPropertyChanged
	{

		/// <summary>
		/// A unique name for this node - to be used as a key in collections
		/// </summary>
		string UniqueName { get; }

		/// <summary>
		/// The part of the name that was decided by the user in the MonitorToolNodeName.xml file.
		/// </summary>
		string UserDecidedNamePart { get; }

		/// <summary>
		/// The name of the machine that the monitor runs on
		/// </summary>
		string MonitorMachineName { get; }

		/// <summary>
		/// The name of the user that started the monitor
		/// </summary>
		string UsersWindowsLoginName { get; }

		/// <summary>
		/// The current on/offline state of this monitor
		/// </summary>
		MonitorNodeStates OnlineState { get; }

		/// <summary>
		/// True if an RDC has ever been connected to this monitor
		/// </summary>
		bool RDChasBeenConnected { get; }

		/// <summary>
		/// True if an RDC is currently connected
		/// </summary>
		bool RDCisConnected { get; }

		/// <summary>
		/// The machines IP addresses.
		/// </summary>
		List<string> CurrentIPaddresses { get; }

		/// <summary>
		/// The Printer Export jobs that the monitor has
		/// </summary>
		List<AutoPrintExportJob> AutoPrintExportJobs { get; }
	}
}
