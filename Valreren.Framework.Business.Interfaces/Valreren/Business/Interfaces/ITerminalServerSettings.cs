using System;
using System.Net;
using System.Collections.Generic;



namespace Valreren.Business.Interfaces
{
	/// <summary>
	/// Settings for the terminal transmission server. Implementations must also supply IComparable
	/// so instances can be compared.
	/// </summary>
	public interface ITerminalServerSettings : IComparable
	{
		/// <summary>
		/// The integer value of the port number.
		/// </summary>
		int Portnumber
		{
			get;
			set;
		}
		/// <summary>
		/// File name, not path, of the log file(s)
		/// </summary>
		string LogName
		{
			get;
			set;
		}
		/// <summary>
		/// Path to the folder containing the log file.
		/// </summary>
		string LogPath
		{
			get;
			set;
		}
		/// <summary>
		/// Properties Databinding supporting string, 
		/// filling out only in case we need to
		/// databind to a ComboBox.
		/// </summary>
		string LogLevelString
		{
			get;
			set;
		}
		/// <summary>
		/// List of strings to support Databinding combo boxes. 
		/// Should be bound to LogLevelString. This list should 
		/// hold the various valid (user-readable) log levels.
		/// </summary>
		IList<string> LogLevels
		{
			get;
		}
		/// <summary>
		/// Properties Databinding supporting string,
		/// filling out only in case we need to
		/// databind to a ComboBox.
		/// </summary>
		string ProtocolVersionString
		{
			get;
			set;
		}
		/// <summary>
		/// List of strings to support Databinding combo boxes. 
		/// Should be bound to ProtocolVersionString. This list should 
		/// hold the various valid (user-readable) protocol versions.
		/// </summary>
		IList<string> ProtocolVersions
		{
			get;
		}
		/// <summary>
		/// Maximum number of connected clients at the same time. 
		/// </summary>
		int MaxTcpConnections
		{
			get;
			set;
		}
		/// <summary>
		/// If set to false, the whole server will shut down.
		/// </summary>
		bool ServerEnabled
		{
			get;
			set;
		}
		/// <summary>
		/// GetIPAddress/SetIPAddress and IPAddressString give two views of one address, the string
		/// form for data binding, so implementations should keep them in step.
		/// </summary>
		IPAddress GetIPAddress();
		void SetIPAddress(IPAddress newIP);
		string IPAddressString
		{
			get;
			set;
		}
		bool IgnoreNonCommPCT
		{
			get;
			set;
		}
		bool IgnoreNonRMM
		{
			get;
			set;
		}
		bool DiscardEmptyPos
		{
			get;
			set;
		}
		bool StampByUTC
		{
			get;
			set;
		}
		bool SendAlarms
		{
			get;
			set;
		}
		/// <summary>
		/// Together with FixedTimeOfTransmission and TransmissionsPerDay, this describes the
		/// transmission schedule.
		/// </summary>
		bool UseTimerBasedTransmission
		{
			get;
			set;
		}
		TimeSpan FixedTimeOfTransmission
		{
			get;
			set;
		}
		int TransmissionsPerDay
		{
			get;
			set;
		}
		int DaysToKeepLogFiles
		{
			get;
			set;
		}
		int DelayBetweenMessages
		{
			get;
			set;
		}
	}
}
