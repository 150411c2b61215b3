/*
 * Two thin container commands that pass their action key straight to the base. Defrost adds no
 * behaviour of its own. Quick poll turns off event-log entries.
 */
using System;

using Valreren.Utilities;
using Valreren.Framework.Business.IBroker;

namespace Valreren.Business.Slaves
{
    public class StartDefrostContainerCommand : ContainerCommand
    {

        public StartDefrostContainerCommand(ReeferContainer targetReefer, ContainerAction commandKey, string description, string requester, bool doSynchronously, Guid idToUse, CommandRouting routing)
            : base(targetReefer, commandKey, description, requester, doSynchronously, idToUse, routing)
        { }

    }

    public class QuickPollContainerCommand : ContainerCommand
    {
        public QuickPollContainerCommand(ReeferContainer targetReefer, ContainerAction commandKey, string description, string requester, bool doSynchronously, Guid idToUse, CommandRouting routing)
            : base(targetReefer, commandKey, description, requester, doSynchronously, idToUse, routing)
        {
        }

        /// <summary>
        /// False skips the event-log entries in Execute and ReportFinished, but statistics, alarms
        /// and OnFinished still run.
        /// </summary>
        public override bool GenerateEvents
        {
            get
            {
                return false;
            }
        }
    }
}
