/*
 * Evaluates one action specification and, when its condition holds, either sends an email
 * notification or drives a digital output through the IO broker. EvaluateAndExecute first rejects
 * unsupported action types. For email actions it then checks that the global option and the
 * notification parameters are enabled. After that it checks the action's own enabled flag,
 * evaluates its condition row and finally executes. Values needed at run time are requested
 * through OperandNeeded, which also forwards requests from the condition and the email handler;
 * the outcome is reported as an ActionSpecificReturnCodes value.
 */
using System;
using Valreren.Domain.TechnicalServices.ActionsGeneral;
using Valreren.Framework.Business.Interfaces;
using Valreren.Domain.DataInterChange.EmailNotificationServer;

namespace Valreren.Domain.TechnicalServices.ActionsServer
{
    /// <summary>
    /// Outcomes of a single action, which the caller aggregates across all actions.
    /// </summary>
    public enum ActionSpecificReturnCodes
    {
        Error,
        EmailNotifNotEnabled,
        ActionNotEnabled,
        WasExecuted,
        DidNotExecute
    }

    public class ActionSpecific
    {
        private ActionsDataSet.ActionSpecRow m_ActionSpec;
        private readonly Valreren.Framework.Business.IBroker.IDigitalAndAnalogIOBrokerBusiness m_DigitalAndAnalogIOBrokerBusiness;
        private IMailServerParams m_mailServerParams;
        private ActionsGeneralCommon m_ActionConfig;
        /// <summary>
        /// Shared by all instances; it is resolved on the first log call and then reused for the
        /// rest of the process.
        /// </summary>
        private static string m_LogFilePath = string.Empty;

        public ActionSpecific(ActionsDataSet.ActionSpecRow actionspec, ActionsGeneralCommon actionsConfig,Valreren.Framework.Business.IBroker.IDigitalAndAnalogIOBrokerBusiness digitalAndAnalogIOBrokerBusiness, IMailServerParams mailServerParams)
        {
            m_ActionSpec = actionspec;
            m_ActionConfig =  actionsConfig;
            m_DigitalAndAnalogIOBrokerBusiness = digitalAndAnalogIOBrokerBusiness;
            m_mailServerParams = mailServerParams;
        }

        public event EventHandler<SetActionOperandEventArgs> OperandNeeded;
        protected void OnOperandNeeded(object sender, SetActionOperandEventArgs e)
        {
            if (OperandNeeded!=null) OperandNeeded(sender, e);
        }

        /// <summary>
        /// Check order decides the result: an email action whose global option is off returns
        /// Error, and one with notifications disabled returns EmailNotifNotEnabled, even when the
        /// action itself is disabled, because those checks come before ActionEnabled.
        /// </summary>
        public ActionSpecificReturnCodes EvaluateAndExecute()
        {
            // Only these four types are supported, and any other type is logged and throws
            // NotImplementedException instead of returning a code.
            if (!m_ActionSpec.ActionTypeRow.UniqueName.Equals(ActionTypeTags.EmailNotification.ToString()) &&
                !m_ActionSpec.ActionTypeRow.UniqueName.Equals(ActionTypeTags.DigitalOutputAlarmSet.ToString()) &&
                !m_ActionSpec.ActionTypeRow.UniqueName.Equals(ActionTypeTags.DigitalOutputAlarmReset.ToString()) &&
                !m_ActionSpec.ActionTypeRow.UniqueName.Equals(ActionTypeTags.DigitalOutputAlarmSoftSet.ToString())
                )
            {
                string message = "Action type " + m_ActionSpec.ActionTypeRow.UniqueName + " has not been implemented";
                LogEmailProgress("ActionSpecific", false, message);
                throw new NotImplementedException(message);
            }

            // Stays null for output actions, because it is read only in the email branch.
            EmailNotificationDataSet.SendEmailNotificationParametersRow emailNotificationParms=null;

            if (m_ActionSpec.ActionTypeRow.UniqueName.Equals(ActionTypeTags.EmailNotification.ToString()))
            {
                SetActionOperandEventArgs emailNotificationOptionEnabled = new SetActionOperandEventArgs(ActionTags.EmailNotificationOptionEnabled.ToString(), OperandTypeEnum.Boolean);
                OnOperandNeeded(this, emailNotificationOptionEnabled);
                // A missing value and an explicit false are treated alike, and both return Error.
                if (
                       emailNotificationOptionEnabled.Value == null ||
                       !emailNotificationOptionEnabled.BoolValue
                   ) 
                {
                    LogEmailProgress("ActionSpecific", false, "EmailNotificationOptionEnabled operand null or not bool");
                    return ActionSpecificReturnCodes.Error;
                }

                // ParametersRef is used as a row position. For email actions it points into the
                // email parameter table, while for output actions the same field indexes the IO
                // parameter table below.
                emailNotificationParms = m_ActionConfig.EmailNotificationParms.SendEmailNotificationParameters.Rows[m_ActionSpec.ParametersRef] as EmailNotificationDataSet.SendEmailNotificationParametersRow;
                if (emailNotificationParms==null || !emailNotificationParms.EmailCommonParametersRow.EmailNotificationEnabled)
                {
                    if (emailNotificationParms == null)
                    {
                        LogEmailProgress("ActionSpecific", false, "SendEmailNotificationParameters null");
                        return ActionSpecificReturnCodes.Error;
                    }
                    else return ActionSpecificReturnCodes.EmailNotifNotEnabled;
                }
            }
            
            if (!m_ActionSpec.ActionEnabled) return ActionSpecificReturnCodes.ActionNotEnabled;

            // ConditionRef is likewise a row position, here in the conditions table.
            ConditionsDataSet.ConditionsRow conditionsRow = m_ActionConfig.Conditions.Conditions.Rows[m_ActionSpec.ConditionRef] as ConditionsDataSet.ConditionsRow;
            ActionCondition condition = new ActionCondition(conditionsRow);
            condition.OperandNeeded += OnOperandNeeded;
            bool conditionTrue = condition.Evaluate();
            condition.OperandNeeded -= OnOperandNeeded;

            if (conditionTrue)
            {
                if (m_ActionSpec.ActionTypeRow.UniqueName.Equals(ActionTypeTags.EmailNotification.ToString()))
                {
                    EmailHandler emailer = new EmailHandler(emailNotificationParms, m_ActionConfig, m_mailServerParams);
                    emailer.OperandNeeded += OnOperandNeeded;
                    emailer.Execute();
                    emailer.OperandNeeded -= OnOperandNeeded;
                    // WasExecuted is returned as soon as Execute returns, with no result from the
                    // handler checked.
                    return ActionSpecificReturnCodes.WasExecuted;
                }
                else 
                {
                    IOparametersDataSet.IOparametersRow iOParms = m_ActionConfig.VariousParameters.IOparameters.Rows[m_ActionSpec.ParametersRef] as IOparametersDataSet.IOparametersRow;
                    if (iOParms == null) return ActionSpecificReturnCodes.Error;

                    if (m_ActionSpec.ActionTypeRow.UniqueName.Equals(ActionTypeTags.DigitalOutputAlarmSet.ToString()))
                    {
                        m_DigitalAndAnalogIOBrokerBusiness.SetOutput(iOParms.ModuleID, iOParms.ChannelNumber, true);
                        return ActionSpecificReturnCodes.WasExecuted;
                    }

                    if (m_ActionSpec.ActionTypeRow.UniqueName.Equals(ActionTypeTags.DigitalOutputAlarmReset.ToString()))
                    {
                        m_DigitalAndAnalogIOBrokerBusiness.SetOutput(iOParms.ModuleID, iOParms.ChannelNumber, false);
                        return ActionSpecificReturnCodes.WasExecuted;
                    }

                    if (m_ActionSpec.ActionTypeRow.UniqueName.Equals(ActionTypeTags.DigitalOutputAlarmSoftSet.ToString()))
                    {
                        // Set and reset pass true and false as the output state, and the soft-set
                        // variant passes an extra true argument.
                        m_DigitalAndAnalogIOBrokerBusiness.SetOutput(iOParms.ModuleID, iOParms.ChannelNumber,true,true);
                        return ActionSpecificReturnCodes.WasExecuted;
                    }
                }
            }
            // Reached when the condition evaluates to false.
            return ActionSpecificReturnCodes.DidNotExecute;
        }

        /// <summary>
        /// Appends a line with a UTC timestamp, Success or Failure, the owner and the message to
        /// EmailLog.txt in a fixed folder under the temp directory, creating the folder if needed.
        /// The size check runs only when the path is first resolved, so a file above 99999 bytes is
        /// deleted at most once per process and may grow afterwards. Any exception is swallowed, so
        /// logging never changes the caller's outcome.
        /// </summary>
        public static void LogEmailProgress(string owner, bool success, string message)
        {
            try
            {
                if (string.IsNullOrEmpty(m_LogFilePath))
                {
                    m_LogFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Velledex");
                    if (!System.IO.Directory.Exists(m_LogFilePath)) System.IO.Directory.CreateDirectory(m_LogFilePath);

                    m_LogFilePath = System.IO.Path.Combine(m_LogFilePath, "EmailLog.txt");
                    if (System.IO.File.Exists(m_LogFilePath))
                    {
                        System.IO.FileInfo fileInfo = new System.IO.FileInfo(m_LogFilePath);
                        if (fileInfo.Length > 99999) System.IO.File.Delete(m_LogFilePath); 
                    }
                }

                string result = "Failure";
                if (success) result = "Success";
                System.IO.File.AppendAllText(m_LogFilePath, DateTime.UtcNow.ToString() + "  " + result + "  " + owner  + "  " + message + "\r\n");
            }
            catch
            {
                //Do nothing
            }
        }
    }
}
