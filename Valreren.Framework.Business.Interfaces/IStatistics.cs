using System;
using ALVITIA.Valreren6.Business.LoadData;
using System.ComponentModel;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Interface exposed by the Statistics
	/// </summary>
	public interface IStatistics : IBusinessObject,
		INotifyPropertyChanged
	{
		/// <summary>
		/// String representing this system, possibly empty
		/// </summary>
		string SystemName { get; }

		/// <summary>
		/// SystemID, possibly empty
		/// </summary>
		string SystemID { get; }

		/// <summary>
		/// String representing the IMO number, possibly empty
		/// </summary>
		string IMONumber { get; }

		/// <summary>
		/// String representing the version, possibly empty
		/// </summary>
		string Version { get; }

		/// <summary>
		/// TRUE, if system is a terminal system
		/// </summary>
		bool IsTerminal { get; }

		/// <summary>
		/// The number of all alarms given
		/// </summary>
		int NoOfAlarms { get; }

		/// <summary>
		/// The number of all unacked alarms given
		/// </summary>
		int NoOfUnackedAlarms { get; }

		/// <summary>
		/// The number of system alarms given
		/// </summary>
		int NoOfSystemAlarms { get; }

		/// <summary>
		/// The number of system unacked alarms given
		/// </summary>
		int NoOfUnackedSystemAlarms { get; }

		/// <summary>
		/// The number of Standard Reefer Alarms
		/// </summary>
		int NoOfStandardReeferAlarms { get; }

		/// <summary>
		/// The number of unacked Standard Reefer Alarms
		/// </summary>
		int NoOfUnackedStandardReeferAlarms { get; }

		/// <summary>
		/// The number of Special Reefer Alarms
		/// </summary>
		int NoOfSpecialReeferAlarms { get; }

		/// <summary>
		/// The number of unacked Special Reefer Alarms
		/// </summary>
		int NoOfUnackedSpecialReeferAlarms { get; }

		/// <summary>
		/// The number of all containers
		/// </summary>
		int NoOfContainers { get; }

		/// <summary>
		/// The number of containers possibly missing a modem
		/// </summary>
		int NoOfContainersMissingModem { get; }

		/// <summary>
		/// The number of containers that should have a modem
		/// </summary>
		int NoOfContainersShouldHaveModem { get; }

		/// <summary>
		/// The number of containers for which the controller is known
		/// </summary>
		int NoOfContainersNoController { get; }

		/// <summary>
		/// The number of obsolete containers
		/// </summary>
		int NoOfObsoleteContainers { get; }

		/// <summary>
		/// The number of containers monitored by an RDC
		/// </summary>
		int NoOfRDCmonitoredContainers { get; }

		/// <summary>
		/// The number of containers monitored by a PCT
		/// </summary>
		int NoOfPCTmonitoredContainers { get; }

		/// <summary>
		/// The number of containers monitored by a Fourpole Monitor
		/// </summary>
		int NoOfFourpoleMonitoredContainers { get; }

		/// <summary>
		/// The number of containers planned by the planning system
		/// </summary>
		int NoOfPlannedContainers { get; }

		/// <summary>
		/// The number of containers with different types of rail PCLs
		/// </summary>
		int NoOfPCTContainers { get; }

		/// <summary>
		/// The number of communicating Containers
		/// </summary>
		int NoOfCommunicatingContaineers { get; }

		/// <summary>
		/// The number of containers with data in the container base
		/// </summary>
		int NoOfContainersWithData { get; }

		/// <summary>
		/// The number of communicating containers with data in the container base
		/// </summary>
		int NoOfCommunicatingContainersWithData { get; }

		/// <summary>
		/// The number of Containers in last imported data file from Planning system
		/// </summary>
		int NoOfContainersInLastImport { get; }

		/// <summary>
		/// Time of last import in UTC of planning system data file
		/// </summary>
		DoubleTime TimeOfLastImport { get; }

		/// <summary>
		/// Poll rounds completed since program start
		/// </summary>
		int PollRoundsCompleted { get; }

		/// <summary>
		/// Time of last poll round as DateTime, given in UTC
		/// </summary>
		DateTime TimeLastPollRoundCompleted { get; }

		/// <summary>
		/// Duration of last poll round
		/// </summary>
		TimeSpan DurationOfLastPollRound { get; }

		/// <summary>
		/// Running hours as DeltaTime
		/// </summary>
		TimeSpan RunningHours { get; }

		/// <summary>
		/// Hours at sea as DeltaTime
		/// </summary>
		TimeSpan HoursAtSea { get; }

		/// <summary>
		/// Name of last Slave of the LAN. Used for debugging purposes.
		/// </summary>
		string LastSlave { get; }

		/// <summary>
		/// TimesLastSlaveChanged is increased when new Slave principle is discovered
		/// </summary>
		long TimesLastSlaveChanged { get; }

		/// <summary>
		/// Indicates if the plan loading system is connected
		/// </summary>
		bool PLSConnected { get; }

		/// <summary>
		/// Current version of the plugin in use
		/// </summary>
		string GALDALORPlugInName { get; }

		/// <summary>
		/// Communication Quality as % of total queue amount
		/// </summary>
		float CommQuality { get; }

		/// <summary>
		/// Communcation Quantity as % off max queue length
		/// </summary>
		float CommQuantity { get; }

		/// <summary>
		/// The command currently beeing issued
		/// </summary>
		string CurrentCommand { get; }

		/// <summary>
		/// The state of the command currently beeing issued
		/// </summary>
		string CurrentCommandStep { get; }

		/// <summary>
		/// The state of the command currently beeing issued
		/// </summary>
		string CurrentCommandStatus { get; }

		/// <summary>
		/// Why did the execution of a command fail
		/// </summary>
		string CurrentCommandFailureReason { get; }

		/// <summary>
		/// The routing of the current command as there is a change made in the node infrastructure
		/// to ensure that a command indicated to be issued to a container on board a vessel visits
		/// the gateway supporting the particular ship.
		/// </summary>
		string CurrentCommandRouting { get; }

		/// <summary>
		/// The status of the load data communication channel
		/// </summary>
		LoadDataStatus LoadDataStatus { get; }

		/// <summary>
		/// Event fired when the containers has been logged, the event is fired
		/// regardless of the logging succeeding or failing
		/// </summary>
		event EventHandler<EventArgs> ContainersLogged;

        /// <summary>
        /// Time of the latest container logging start
        /// </summary>
		DoubleTime ContainerLoggingLatestStart { get; }

        /// <summary>
        /// Time of the latest completed container staring
        /// </summary>
		DoubleTime ContainerLoggingLatestCompleted { get; }

		/// <summary>
		/// Event fired when main PC clock has been changed locally
		/// </summary>
		event EventHandler<EventArgs> MainPCtimeChanged;

		/// <summary>
		/// Fires the main PC time change event in the business layer
		/// </summary>
		void OnMainPCtimeChange();

		/// <summary>
		/// The current offset between localtime and UTC on this computer.
		/// </summary>
		TimeSpan UTCOffset { get; }

		/// <summary>
		/// The time of the last UTC time syncroization from an external source on this machine.
		/// </summary>
		DoubleTime TimeOfLastExternalUTCTimeSync { get; }

		/// <summary>
		/// The time of the last LMT (local mean time) change on this machine because of an external source.
		/// </summary>
		DoubleTime TimeOfLastExternalLMTChange { get; }

		/// <summary>
		/// Event fired when a plan data message has been exchanged on the network between the system and
		/// the planning system.
		/// </summary>
		event EventHandler<PlanningSystemEventArgs> MessageExchanged;

		/// <summary>
		/// True if planning system connection is up (or assumed to be up if no communcation issues have been detected so far \)
		/// </summary>
		bool PlanningSystemConnected { get; }

        /// <summary>
        /// Raised when a new version of valreren is available to be installed.
        /// </summary>
		event EventHandler<EventArgs> UpdateAvailable;

        /// <summary>
        /// Returns the name of the version avaiable
        /// </summary>
		string NextVersionName { get; }

        /// <summary>
        /// Returns the release notes from the next version of valreren
        /// </summary>
		string NextVersionReleaseNotes { get; }

		/// <summary>
		/// Raised when the plug factor limitation has been changed (that is, when a plug factor limit has been triggered)
		/// </summary>
		event EventHandler<EventArgs> PlugLimitationChanged;

		/// <summary>
		/// Returns true if a command refusal is is running because a plug factor limitation is active
		/// </summary>
		bool PlugLimitationActive { get; }

		/// <summary>
		/// Time loss of power surveillance mechanism was last enabled (after App start or loss of power signal)
		/// </summary>
		DoubleTime TimeOfLastLossOfPowerSurveillanceEnable { get; }

        /// <summary>
        /// Raise the event an external application can subscribe to to listen in on system traffic.
        /// Only used when enabled in the license.
        /// </summary>
        event EventHandler<OnlineWithSlaveEventArgs> DebugEventReceived;
	}
}
