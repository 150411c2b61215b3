using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Valreren.Domain.TechnicalServices.ActionsGeneral;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Framework.Business.IBroker;

namespace BelnoRen.Configuration.EmailSettings
{
    /// <summary>
    /// One person who may get notification mails.
    /// </summary>
    public interface IRecipient
    {
        string Description { get; set; }
        string EmailAddress { get; set; }
    }

    /// <summary>
    /// A mail template of the server (subject, sender, body), chosen by name.
    /// </summary>
    public interface IEmailTemplate
    {
        int ID { get; }
        string Name { get; }
    }

    /// <summary>
    /// One e-mail action category: its name, whether it sends, the template and who gets it.
    /// </summary>
    public interface INotificationGroup
    {
        int ID { get; }
        string Name { get; set; }
        bool Enabled { get; set; }
        IEmailTemplate MailTemplate { get; set; }
        ICollection<IRecipient> Recipients { get; }
        void AddRecipient(IRecipient recipient);
        void RemoveAllRecipients();
    }

    /// <summary>
    /// The e-mail notification settings the settings form edits: on/off, the recipients, the
    /// templates and the notification groups.
    /// </summary>
    public interface IEmailSettings
    {
        bool EmailEnabled { get; set; }
        bool AnythingChanged { get; }
        List<IRecipient> AllRecipients { get; }
        List<IEmailTemplate> MailTemplates { get; }
        IEnumerable<INotificationGroup> NotificationGroups { get; }
        IRecipient CreateAndAddGlobalRecipient();
        void RemoveGlobalRecipient(IRecipient recipient);
        void UpdateRecipients(IList<IRecipient> recipients);
    }

    public class Recipient : IRecipient
    {
        private static readonly Regex s_Email = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        public Recipient(string description, string emailAddress)
        {
            Description = description;
            EmailAddress = emailAddress;
        }

        public string Description { get; set; }
        public string EmailAddress { get; set; }

        public static bool IsEmail(string text)
        {
            return text != null && s_Email.IsMatch(text);
        }

        public override string ToString()
        {
            return Description + " <" + EmailAddress + ">";
        }
    }

    /// <summary>
    /// The settings read from the server's general actions (ActionsGeneralCommon): edits stay here
    /// until GetAsActions writes them back, and MakeChangeEvents logs each one.
    /// </summary>
    public class EmailSettings : IEmailSettings
    {
        private class Template : IEmailTemplate
        {
            public int ID { get; set; }
            public string Name { get; set; }
            public override string ToString() { return Name; }
        }

        private class Group : INotificationGroup
        {
            private readonly List<IRecipient> m_Recipients = new List<IRecipient>();
            public int ID { get; set; }
            public int ParametersID { get; set; }
            public string Name { get; set; }
            public bool Enabled { get; set; }
            public IEmailTemplate MailTemplate { get; set; }
            public ICollection<IRecipient> Recipients { get { return m_Recipients; } }
            public void AddRecipient(IRecipient recipient) { if (!m_Recipients.Contains(recipient)) m_Recipients.Add(recipient); }
            public void RemoveAllRecipients() { m_Recipients.Clear(); }
            public override string ToString() { return Name; }
        }

        private readonly ActionsGeneralCommon m_Actions;
        private readonly List<IRecipient> m_Recipients = new List<IRecipient>();
        private readonly List<IEmailTemplate> m_Templates = new List<IEmailTemplate>();
        private readonly List<Group> m_Groups = new List<Group>();
        private Dictionary<string, string> m_Original;

        private EmailSettings(ActionsGeneralCommon actions)
        {
            m_Actions = actions;
            var mail = actions.EmailNotificationParms;
            EmailEnabled = mail.EmailCommonParameters.Count > 0 && mail.EmailCommonParameters[0].EmailNotificationEnabled;
            var recipientOfRow = new Dictionary<int, IRecipient>();
            foreach (var row in mail.EmailRecipient)
                m_Recipients.Add(recipientOfRow[row.ID] = new Recipient(row.Description, row.EmailAddress));
            foreach (var row in actions.EmailTemplates.EmailTemplate)
                m_Templates.Add(new Template { ID = row.ID, Name = row["TemplateName"] as string });
            foreach (var spec in actions.Actions.ActionSpec)
            {
                if (spec.ActionTypeRow == null || spec.ActionTypeRow["UniqueName"] as string != ActionTypeTags.EmailNotification.ToString())
                    continue;
                var parameters = mail.SendEmailNotificationParameters.FindByID(spec.ParametersRef);
                var group = new Group { ID = spec.ID, ParametersID = spec.ParametersRef, Name = spec.Name, Enabled = spec.ActionEnabled };
                if (parameters != null)
                    group.MailTemplate = m_Templates.FirstOrDefault(t => t.ID == parameters.TemplateRef);
                foreach (var link in mail.EmailRecipients.Where(l => l.ParmSetRef == spec.ParametersRef && l.EmailRecipientRow != null))
                    group.AddRecipient(recipientOfRow[link.EmailRecipientRow.ID]);
                m_Groups.Add(group);
            }
            m_Original = Snapshot();
        }

        public static EmailSettings CreateFrom(ActionsGeneralCommon actions)
        {
            return new EmailSettings(actions);
        }

        public bool EmailEnabled { get; set; }

        public List<IRecipient> AllRecipients { get { return new List<IRecipient>(m_Recipients); } }

        public List<IEmailTemplate> MailTemplates { get { return m_Templates; } }

        public IEnumerable<INotificationGroup> NotificationGroups { get { return m_Groups.Cast<INotificationGroup>(); } }

        public bool AnythingChanged
        {
            get { return !Snapshot().OrderBy(p => p.Key).SequenceEqual(m_Original.OrderBy(p => p.Key)); }
        }

        public IRecipient CreateAndAddGlobalRecipient()
        {
            var recipient = new Recipient("", "");
            m_Recipients.Add(recipient);
            return recipient;
        }

        public void RemoveGlobalRecipient(IRecipient recipient)
        {
            m_Recipients.Remove(recipient);
            foreach (var group in m_Groups)
                group.Recipients.Remove(recipient);
        }

        /// <summary>
        /// The recipient list becomes the given one; groups drop the recipients no longer in it.
        /// </summary>
        public void UpdateRecipients(IList<IRecipient> recipients)
        {
            foreach (var gone in m_Recipients.Except(recipients).ToList())
                RemoveGlobalRecipient(gone);
            foreach (var added in recipients.Except(m_Recipients).ToList())
                m_Recipients.Add(added);
        }

        /// <summary>
        /// Each setting as one text, keyed by what it is; the basis of AnythingChanged and the
        /// change events.
        /// </summary>
        private Dictionary<string, string> Snapshot()
        {
            var result = new Dictionary<string, string> { { "Enabled", EmailEnabled.ToString() } };
            result["Recipients"] = string.Join("; ", m_Recipients.Select(r => r.ToString()));
            foreach (var group in m_Groups)
            {
                result["Group" + group.ID + ".Name"] = group.Name;
                result["Group" + group.ID + ".Enabled"] = group.Enabled.ToString();
                result["Group" + group.ID + ".Template"] = group.MailTemplate == null ? "" : group.MailTemplate.Name;
                result["Group" + group.ID + ".Recipients"] = string.Join("; ", group.Recipients.Select(r => r.ToString()));
            }
            return result;
        }

        /// <summary>
        /// Logs one event per changed setting under the user; true when anything changed.
        /// </summary>
        public bool MakeChangeEvents(IRcEventLogBroker rcEventLogBroker, string userName)
        {
            bool changed = false;
            foreach (var now in Snapshot())
            {
                string before;
                m_Original.TryGetValue(now.Key, out before);
                if (before == now.Value)
                    continue;
                changed = true;
                RcUserActionIDs action = now.Key == "Enabled" ? RcUserActionIDs.ToggleEmailNotification
                    : now.Key == "Recipients" ? RcUserActionIDs.ChangeEmailRecipientList
                    : now.Key.EndsWith(".Name") ? RcUserActionIDs.ChangeEmailGroupName
                    : now.Key.EndsWith(".Enabled") ? RcUserActionIDs.ToggleEmailGroupEnable
                    : now.Key.EndsWith(".Template") ? RcUserActionIDs.ChangeEmailTemplateSelection
                    : RcUserActionIDs.ChangeEmailRecipientSelection;
                rcEventLogBroker.RcSubmitEvent(new RcGeneralEvent(action, now.Value, before ?? "", "", Guid.Empty, "Email notification", now.Key, userName));
            }
            return changed;
        }

        /// <summary>
        /// The server's general actions with these settings written into them; from then on they count as unchanged.
        /// </summary>
        public ActionsGeneralCommon GetAsActions()
        {
            var mail = m_Actions.EmailNotificationParms;
            if (mail.EmailCommonParameters.Count > 0)
                mail.EmailCommonParameters[0].EmailNotificationEnabled = EmailEnabled;
            mail.EmailRecipients.Clear();
            mail.EmailRecipient.Clear();
            var rowOfRecipient = new Dictionary<IRecipient, EmailNotificationDataSet.EmailRecipientRow>();
            foreach (var recipient in m_Recipients)
                rowOfRecipient[recipient] = mail.EmailRecipient.AddEmailRecipientRow(recipient.Description, recipient.EmailAddress);
            foreach (var group in m_Groups)
            {
                var spec = m_Actions.Actions.ActionSpec.FindByID(group.ID);
                spec.Name = group.Name;
                spec.ActionEnabled = group.Enabled;
                var parameters = mail.SendEmailNotificationParameters.FindByID(group.ParametersID);
                if (parameters == null)
                    continue;
                if (group.MailTemplate != null)
                    parameters.TemplateRef = group.MailTemplate.ID;
                foreach (var recipient in group.Recipients)
                    mail.EmailRecipients.AddEmailRecipientsRow(parameters, rowOfRecipient[recipient]);
            }
            m_Original = Snapshot();
            return m_Actions;
        }
    }
}
