namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Parameters for the GALDALOR plug in
	/// </summary>
	public interface IGMSPlugInParams
	{
		/// <summary>
		/// The time interval (in minutes) to send log files to server
		/// </summary>
		int SendLogDataInterval_Minutes { get; }

		/// <summary>
		/// The interval in Minutes for sending events to event server.
		/// </summary>
		int SendEventDataInterval_Minutes { get; }

		/// <summary>
		/// The time interval (in minutes) to write flat container log files.
		/// </summary>
		int VALRERENLogInterval_Minutes { get; }

        /// <summary>
        /// Indicate if the log file is stored in a local folder.
        /// </summary>
		bool LogToLocalFolder { get; }

        /// <summary>
        /// Indicate if regular logs be sent by email.
        /// </summary>
		bool SendLogsByEmail { get; }

        /// <summary>
        /// Indicate if regular logs be sent by web service.
        /// </summary>
		bool SendLogsByWebService { get; }

        /// <summary>
        /// Set the local folder path if the log file is saved in a local folder.
        /// </summary>
		string LocalFolderPath { get; }

        /// <summary>
        /// Set the web service address for sending logs and events.
        /// </summary>
		string WebServiceAddress { get; }

        /// <summary>
        /// Set the email address of the log receiver.
        /// </summary>
		string MailReceiverAddress { get; }
	}
}
