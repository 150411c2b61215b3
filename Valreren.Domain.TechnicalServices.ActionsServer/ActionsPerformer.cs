/*
 * Runs every action specification in the current configuration once per call, then decides whether
 * to log that nothing happened. Each spec is wrapped in an ActionSpecific whose operand requests
 * are forwarded to this class's OperandNeeded subscribers, and its return code is folded into
 * flags. A log entry is written only when there are no specs, or when a new alarm is reported and
 * no action executed, errored or reported as not enabled.
 */
using System;
using Valreren.Domain.TechnicalServices.ActionsGeneral;
using Valreren.Domain.DataInterChange.EmailNotificationServer;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;

namespace Valreren.Domain.TechnicalServices.ActionsServer
{
    public class ActionsPerformer
    {
        public ActionsGeneralCommon ActionsConfig { get; set; } // config data for current cycle
        private readonly IDigitalAndAnalogIOBrokerBusiness m_DigitalAndAnalogIOBrokerBusiness;
        private IMailServerParams m_MailServerParams;

        public ActionsPerformer(ActionsGeneralCommon agc, IDigitalAndAnalogIOBrokerBusiness digitalAndAnalogIOBrokerBusiness, IMailServerParams mailServerParams)
        {
            ActionsConfig = agc;
            m_DigitalAndAnalogIOBrokerBusiness = digitalAndAnalogIOBrokerBusiness;
            m_MailServerParams = mailServerParams;
        }

        public event EventHandler<SetActionOperandEventArgs> OperandNeeded;
        
        public void EvaluateAndExecute()
        {
            bool atLeastOneActionError = false;
            bool atLeastOneActionNotEnabled = false;
            bool atLeastOneActionEnabled = false;
            bool atLeastOneExecuted = false;
            bool atLeastOneNotExecuted = false;

            // Actions run in table order, and one action's return code does not stop the others,
            // though an exception thrown by one ends the loop.
            foreach (ActionsDataSet.ActionSpecRow actionspec in ActionsConfig.Actions.ActionSpec)
            {
                ActionSpecific actspec = new ActionSpecific(actionspec, ActionsConfig, m_DigitalAndAnalogIOBrokerBusiness, m_MailServerParams);
                actspec.OperandNeeded += OnOperandNeeded;
                ActionSpecificReturnCodes executeResult = actspec.EvaluateAndExecute();
                actspec.OperandNeeded -= OnOperandNeeded;
                switch (executeResult)
                {
                    case ActionSpecificReturnCodes.Error:
                        { atLeastOneActionError = true; break; }
                    case ActionSpecificReturnCodes.EmailNotifNotEnabled:
                        { atLeastOneActionNotEnabled = true; break; }
                    case ActionSpecificReturnCodes.ActionNotEnabled:
                        {atLeastOneActionEnabled = true; break; }
                    case ActionSpecificReturnCodes.WasExecuted:
                        {atLeastOneExecuted = true; break; }
                    case ActionSpecificReturnCodes.DidNotExecute:
                        {atLeastOneNotExecuted = true; break; }
                }
            }

            // If any action executed, no diagnostic is needed.
            if (atLeastOneExecuted) return;

            if (ActionsConfig.Actions.ActionSpec.Rows.Count==0)
            {
                ActionSpecific.LogEmailProgress("ActionsPerformer", false, "No action specifications found");
            }

            bool continueEvaluating = false;
            SetActionOperandEventArgs unacknowledgedAlarmState = new SetActionOperandEventArgs(ActionTags.IsNewAlarm.ToString(), OperandTypeEnum.Boolean);
            OnOperandNeeded(this, unacknowledgedAlarmState);
            // The IsNewAlarm operand decides whether a lack of execution is worth logging, and
            // without a new alarm the method returns silently.
            if (unacknowledgedAlarmState.BoolValue) continueEvaluating = true;

            if (!continueEvaluating)
            {
                return;
            }

            if (atLeastOneActionError) return;

            // Errors and not-enabled results already account for the lack of execution, so only
            // the case where every condition was false is logged.
            if (atLeastOneActionNotEnabled || atLeastOneActionEnabled) return; 

            if (atLeastOneNotExecuted)
            {
                ActionSpecific.LogEmailProgress("ActionsPerformer", false, "Though new alarm, no action did evaluate to \"execute\"");
            }
        }

        private void OnOperandNeeded(object sender, SetActionOperandEventArgs e)
        {
            if (OperandNeeded != null) OperandNeeded(sender, e);
        }
    }
}
