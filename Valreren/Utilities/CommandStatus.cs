using System;

namespace Valreren.Utilities
{
    #region Command Status Definition

    /// <summary>
    /// Enumeration of command request status result
    /// </summary>
    [Serializable()]
    public enum CommandStatus
    {
        /// <summary>
        /// Default invalid value
        /// </summary>
        NotDefined,

        /// <summary>
        /// Command has not yet been started
        /// </summary>
        NotStarted,

        /// <summary>
        /// Command is in progress
        /// </summary>
        InProgress,

        /// <summary>
        /// Command partially succeeded - some targets in succeeded state and others in failed state
        /// </summary>
        PartlySucceeded,

        /// <summary>
        /// Command succeeded
        /// </summary>
        Succeeded,

        /// <summary>
        /// Command failed - all targets for the command have failed
        /// </summary>
        Failed,

        /// <summary>
        /// The request has timed out
        /// </summary>
        TimedOut,

        /// <summary>
        /// The request has aborted. This is used for the case where the command commits a destructive action partially and then cannot continue
        /// </summary>
        Aborted,

        /// <summary>
        /// States named by the brokers, commands and the monitor (idle, running, finished, busy).
        /// </summary>
        Unknown,
        NoCommand,
        NotActive,
        Idle,
        BusyWithOtherCommand,
        Running = InProgress,
        Executing = Running,
        Completed = Succeeded,
        Success = Succeeded,
        PartialSuccess = PartlySucceeded,
        FinishedOk = Succeeded,
        FinishedWithErrors = Failed,
        Error = Failed,
        Canceled = Aborted
    }

    #endregion
}
