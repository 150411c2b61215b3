using System;
using System.ComponentModel;
using Valreren.Framework.Business.Interfaces;


namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Interface exposed by Valreren Settings
	/// </summary>
	public interface ISystemSettings : IBusinessObject,
		INotifyPropertyChanged
	{
		/// <summary>
		/// True if Valreren is in Sea Mode
		/// </summary>
		bool bSeaMode { get; }

		/// <summary>
		/// Parameters for the cleaning up of log files
		/// </summary>
		ICleaningUpParams CleaningUpParams { get; }

		/// <summary>
		/// Parameters defining what alarms will be enabled
		/// </summary>
		IAlarmOptions AlarmOptions { get; }

		/// <summary>
		/// Parameters for 4 pole
		/// </summary>
		IFourPoleParams FourPoleParams { get; }

		/// <summary>
		/// Parameters defining when containers go obsolete
		/// </summary>
		IObsoletionParams ObsoletionParams { get; }

		/// <summary>
		/// Parameters defining temperature logging (to log files)
		/// </summary>
		ITempLogParams TempLogParams { get; }

		/// <summary>
		/// Parameters defining how to import data from planning system
		/// </summary>
		ILoadDataParams LoadDataParams { get; }

		/// <summary>
		/// Interface to the "Valreren" user, if defined.
		/// </summary>
		IValrerenDefinedUser ValrerenDefinedUser { get; }

		/// <summary>
		/// Parameters defining export to GALDALOR
		/// </summary>
		IGMSExportParams GALDALORExportParams { get; }

		/// <summary>
		/// Parameters defining how to export container log files
		/// </summary>
		IGMSPlugInParams GALDALORPlugInParams { get; }

		/// <summary>
		/// The parameters for the mail server
		/// </summary>
		/// <returns>The parameters</returns>
		IMailServerParams MailServerParams { get; }

		/// <summary>
		/// The parameters for the clock configuration
		/// </summary>
		/// <returns>The parameters</returns>
		IClockConfigParams ClockConfigParams { get; }

		/// <summary>
		/// The parameters for security configuration
		/// </summary>
		/// <returns>The parameters</returns>
		ISecurityConfigParams SecurityConfigParams { get; }

		/// <summary>
		/// Event fire when the SecurityConfigParamsChanged
		/// </summary>
		event EventHandler<EventArgs> SecurityConfigParamsChanged;

		/// <summary>
		/// Event fired when the Plan Data "System" is changed
		/// </summary>
		event EventHandler<EventArgs> PlanningSystemParamsChanged;

		/// <summary>
		/// Event fired every time a user account has changed
		/// </summary>
		event EventHandler<EventArgs> UserAccountsChanged;

		/// <summary>
		/// Used internally by the system settings object to call the PropertyChanged stuff
		/// </summary>
		void OnUserAccountsChange();

		/// <summary>
		/// The parameters defining how this Valreren terminal system interfaces a terminal server
		/// (as opposed to a BelnoRen in Terminal Mode or regular Monitor plug).
		/// </summary>
        /// <returns>The Settings</returns>
		Valreren.Business.Interfaces.ITerminalServerSettings TerminalServerSettings { get; }

		/// <summary>
		/// True if monitor nodes should enter "Stress Mode" for load test purposes
		/// </summary>
		bool StressMode
		{ get; }

		/// <summary>
		/// Fires when the EnterStressMode is changed.  Each monitor should synch it's
		/// SystemSettingsRemote object when this happens
		/// </summary>
		event EventHandler<EventArgs> StressModeChanged;

	}
}
