using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Text.RegularExpressions;
using Valreren.Domain.TechnicalServices.ActionsGeneral;
using Valreren.Domain.TechnicalServices.ActionsServer;
using Valreren.Foundation.EmailSending;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Domain.DataInterChange.EmailNotificationServer
{
    /// <summary>
    /// Sends the e-mail of one parameter set: its template with each [[Name]] placeholder replaced
    /// by the operand of that name, to the recipients linked to the set, through the mail server
    /// (or pickup folder) of the settings.
    /// </summary>
    public class EmailHandler
    {
        private readonly EmailNotificationDataSet.SendEmailNotificationParametersRow m_Parameters;
        private readonly ActionsGeneralCommon m_ActionConfig;
        private readonly IMailServerParams m_MailServerParams;

        public EmailHandler(EmailNotificationDataSet.SendEmailNotificationParametersRow parameters, ActionsGeneralCommon actionConfig, IMailServerParams mailServerParams)
        {
            m_Parameters = parameters;
            m_ActionConfig = actionConfig;
            m_MailServerParams = mailServerParams;
        }

        public event EventHandler<SetActionOperandEventArgs> OperandNeeded;

        /// <summary>
        /// Returns the sender's result text; a missing template or recipient is logged and returned.
        /// </summary>
        public string Execute()
        {
            EmailTemplateDataSet.EmailTemplateRow template = m_ActionConfig.EmailTemplates.EmailTemplate.FindByID(m_Parameters.TemplateRef);
            if (template == null) return Fail("Email template " + m_Parameters.TemplateRef + " not found");

            MailMessage msg = new MailMessage();
            foreach (EmailNotificationDataSet.EmailRecipientsRow link in m_ActionConfig.EmailNotificationParms.EmailRecipients)
            {
                EmailNotificationDataSet.EmailRecipientRow recipient = link.EmailRecipientRow;
                if (link.ParmSetRef == m_Parameters.ID && recipient != null && !string.IsNullOrEmpty(recipient.EmailAddress))
                    msg.To.Add(recipient.EmailAddress);
            }
            if (msg.To.Count == 0) return Fail("No recipient for email parameter set " + m_Parameters.ID);

            try
            {
                msg.From = new MailAddress(Fill(template.Sender));
            }
            catch (FormatException ex)
            {
                return Fail(ex.Message);
            }
            msg.Subject = Fill(template.Subject);
            msg.Body = Fill(template.Body);

            Emailsender sender = new Emailsender(m_MailServerParams.MailServerName, m_MailServerParams.MailUseSSL, m_MailServerParams.MailUsername,
                m_MailServerParams.MailPassword, m_MailServerParams.MailDomain, m_MailServerParams.MailServerPort);
            return sender.SendEmailMessage(msg);
        }

        private string Fail(string message)
        {
            ActionSpecific.LogEmailProgress("EmailHandler", false, message);
            return message;
        }

        /// <summary>
        /// FromDomain comes from the mail server settings; every other name is asked for as a
        /// string operand under the text of its ActionTags value (a data point under the data
        /// point prefix), and one nobody answers becomes empty.
        /// </summary>
        private string Fill(string text)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            return Regex.Replace(text, @"\[\[([^\]]+)\]\]", m =>
            {
                string name = m.Groups[1].Value;
                if (!values.ContainsKey(name))
                {
                    if (name == ActionTags.FromDomain.ToString())
                        values[name] = m_MailServerParams.MailSenderDomain;
                    else
                    {
                        string dataPointPrefix = nameof(ActionTags.ContainerDataPoint_).Replace('_', '.');
                        ActionTags tag;
                        string operandName = name;
                        if (name.StartsWith(dataPointPrefix))
                            operandName = ActionTags.ContainerDataPoint_.ToString().Replace('_', '.') + name.Substring(dataPointPrefix.Length);
                        else if (Enum.TryParse(name, out tag))
                            operandName = tag.ToString();
                        values[name] = Ask(operandName, OperandTypeEnum.String) ?? Ask(operandName, OperandTypeEnum.Numeric) ?? "";
                    }
                }
                return values[name];
            });
        }

        /// <summary>
        /// Null when the answer is not of the asked type (counts and categories come as numbers).
        /// </summary>
        private string Ask(string operandName, OperandTypeEnum type)
        {
            SetActionOperandEventArgs operand = new SetActionOperandEventArgs(operandName, type);
            try
            {
                if (OperandNeeded != null) OperandNeeded(this, operand);
            }
            catch (OperandException)
            {
                return null;
            }
            return operand.StringValue;
        }
    }
}
