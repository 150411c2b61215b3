using System;

namespace Valreren.Utilities
{
    /// <summary>
    /// Defines a set of methods that are available for the business domain object "Terminal"::<br />
    /// -PerformCommand(CommandRequest)<br />
    /// -CancelCommand(Guid)<br />
    /// -PollActionState(Guid).<br />
    /// </summary>
    public interface ICommandable
    {
        #region Members

        /// <summary>
        /// Tells the container to start executing the requested command synchronously, or 
        /// begin executing it asynchronously based on the nature of the command request.<br /> 
        /// <br />
        /// Note: Blocking on this call is equivalent to a true synchronous method call.
        /// </summary>
        /// <param name="commandRequest">Arguments of the command request</param>
        /// <returns>
        /// Containing the result:<br />
        /// -1. CommandResult.Status = Succeeded, if the command ran successfully. The token will also contain data for this command result.<br />
        /// -2. CommandResult.Status = Failed, if the requested command results in an exception.<br />
        /// -3. CommandResult.Status = Pending, for a valid asynchronous command request.<br />
        /// -4. CommandResult.Status = TimedOut, for a command that does not complete within the configured Message Engine timeout duration.<br />
        /// -5. CommandResult.Status = Aborted, for any command on which the PerformCommand() partially runs and the RTC time indicates that the command terminates prematurely. For instance, requesting a container stop on a container that tunes itself off partway through the stop command and no longer responds.
        /// </returns>
        CommandResult PerformCommand(CommandRequest commandRequest);

        /// <summary>
        /// Tells the container to cancel all outstanding actions with a given command identifier.
        /// </summary>
        /// <param name="commandHandle"></param>
        /// <returns>
        /// Containing the result:<br />
        /// -1. CommandResult.Status = Succeeded, if the CancelCommand(command) succeeds. The result token will also indicate the actions on the command which still persist after the cancellation request.<br />
        /// -2. CommandResult.Status = Failed, if the CancelCommand(command) results in an exception.<br />
        /// Note: Only queued actions on active command handle can be cancelled. When the cancel command executes, all queued actions on the command handle are truncated. Any in progress, timed-out or aborted actions on the command are not influenced by the cancel command.
        /// </returns>
        CommandResult CancelCommand(Guid commandHandle);
    
        /// <summary>
        /// Asks the container for the latest state of a possibly long asynchronous command.
        /// </summary>
        /// <param name="commandHandle"></param>
        /// <returns>Returns the state of a possibly long asynchronous command. 
        /// If the request to poll succeeds, the action status – NotStarted, InProgress, Succeeded, Failed, TimedOut, or Aborted, is captured in 
        /// ActionState.CurrentStatus and the details related to the command are returned in CommandResult.Result token.
        /// If the request to poll fails, the CommandResult.Status is set to Failed.</returns>
        CommandResult PollActionState(Guid commandHandle);

        #endregion
    }
}
