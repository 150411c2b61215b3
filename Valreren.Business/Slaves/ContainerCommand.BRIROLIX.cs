/*
 * Two container commands that record the value before and after the change when they are built.
 * They expose these values through NewValue, OldValue and ValueUnit, which the base Execute and
 * ReportFinished put into their started and finished event-log entries. Both pass a fixed action
 * key to the base, so callers cannot give them the wrong action.
 */
using System;
using Valreren.Utilities;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.Slaves
{
    public class ChangeSetpointContainerCommand : ContainerCommand
    {
        private string m_OldSetpoint;
        private string m_NewSetpoint;
        private string m_Unit;

        public ChangeSetpointContainerCommand(ReeferContainer targetReefer, string description, string requester,
                                              bool doSynchronously, double newSetpoint, Guid idToUse,
                                              CommandRouting routing)
            : base(targetReefer, ContainerAction.ChangeSetpoint, description, requester, doSynchronously, idToUse,
                   routing)
        {
            m_OldSetpoint = "";
            // "F01" gives one decimal place in the current culture, so -18 becomes "-18.0".
            m_NewSetpoint = newSetpoint.ToString("F01");
            m_Unit = "°C";

            // The old setpoint and its unit are read now, before the command runs. If the data
            // point is missing, the old value stays empty and the unit stays °C.
            IDataPoint dp = targetReefer.GetDataPoint(ContainerDataPoint.Generic_Setpoint_Temperature);
            if(dp != null)
            {
                m_OldSetpoint = ((double)dp.ObjectValue).ToString("F01");
                m_Unit = dp.UnitString;
            }

        }

        public override string NewValue
        {
            get { return m_NewSetpoint; }
        }

        public override string OldValue
        {
            get { return m_OldSetpoint; }
        }

        public override string ValueUnit
        {
            get
            {
                return m_Unit;
            }
        }


    }

    public class ChangeContainerIDContainerCommand : ContainerCommand
    {
        private string m_OldID;
        private string m_NewID;

        public ChangeContainerIDContainerCommand(ReeferContainer targetReefer, string description, string requester, bool doSynchronously, string newID, Guid idToUse, CommandRouting routing)
            : base(targetReefer, ContainerAction.ChangeContainerID, description, requester, doSynchronously, idToUse, routing)
        {
            // The current ID is read here, so OldValue still holds the ID from before the change.
            m_OldID = targetReefer.ContainerID;
            m_NewID = newID;
        }


        public override string NewValue
        {
            get { return m_NewID; }
        }

        public override string OldValue
        {
            get { return m_OldID; }
        }
    }
}
