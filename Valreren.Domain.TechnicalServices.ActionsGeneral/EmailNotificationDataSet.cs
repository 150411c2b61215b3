using System;
using System.Data;
using System.Runtime.Serialization;

namespace Valreren.Domain.TechnicalServices.ActionsGeneral
{
    /// <summary>
    /// The e-mail side of the action rule set: common parameters, parameter sets (action type and
    /// template), recipients, and which recipients each parameter set mails to.
    /// </summary>
    [Serializable]
    public class EmailNotificationDataSet : DataSet
    {
        public EmailNotificationDataSet()
        {
            InitTables();
        }

        protected EmailNotificationDataSet(SerializationInfo info, StreamingContext context)
            : base(info, context, false)
        {
            InitTables();
            GetSerializationData(info, context);
        }

        private void InitTables()
        {
            DataSetName = "EmailNotificationDataSet";
            Tables.Add(new EmailCommonParametersDataTable());
            Tables.Add(new SendEmailNotificationParametersDataTable());
            Tables.Add(new EmailRecipientDataTable());
            Tables.Add(new EmailRecipientsDataTable());
        }

        public EmailCommonParametersDataTable EmailCommonParameters { get { return (EmailCommonParametersDataTable)Tables["EmailCommonParameters"]; } }
        public SendEmailNotificationParametersDataTable SendEmailNotificationParameters { get { return (SendEmailNotificationParametersDataTable)Tables["SendEmailNotificationParameters"]; } }
        public EmailRecipientDataTable EmailRecipient { get { return (EmailRecipientDataTable)Tables["EmailRecipient"]; } }
        public EmailRecipientsDataTable EmailRecipients { get { return (EmailRecipientsDataTable)Tables["EmailRecipients"]; } }

        public class EmailCommonParametersDataTable : TypedDataTable<EmailCommonParametersRow>
        {
            public EmailCommonParametersDataTable() : base("EmailCommonParameters", typeof(int), true, "EmailNotificationEnabled", typeof(bool)) { }

            public EmailCommonParametersRow AddEmailCommonParametersRow(bool EmailNotificationEnabled)
            {
                return AddRow(null, EmailNotificationEnabled);
            }
        }

        public class EmailCommonParametersRow : TypedDataRow
        {
            internal EmailCommonParametersRow(DataRowBuilder rb) : base(rb) { }
            public int ID { get { return Get<int>("ID"); } }
            public bool EmailNotificationEnabled { get { return Get<bool>("EmailNotificationEnabled"); } set { this["EmailNotificationEnabled"] = value; } }
        }

        public class SendEmailNotificationParametersDataTable : TypedDataTable<SendEmailNotificationParametersRow>
        {
            public SendEmailNotificationParametersDataTable() : base("SendEmailNotificationParameters", typeof(int), true,
                "ActionTypeRef", typeof(int), "TemplateRef", typeof(int), "CommonParametersRef", typeof(int)) { }

            public DataColumn TemplateRefColumn { get { return Columns["TemplateRef"]; } }

            public SendEmailNotificationParametersRow AddSendEmailNotificationParametersRow(int ActionTypeRef, int TemplateRef, EmailCommonParametersRow commonParameters)
            {
                return AddRow(null, ActionTypeRef, TemplateRef, commonParameters);
            }
        }

        public class SendEmailNotificationParametersRow : TypedDataRow
        {
            internal SendEmailNotificationParametersRow(DataRowBuilder rb) : base(rb) { }
            public int ID { get { return Get<int>("ID"); } }
            public int TemplateRef { get { return Get<int>("TemplateRef"); } set { this["TemplateRef"] = value; } }
            public EmailCommonParametersRow EmailCommonParametersRow { get { return Parent(((EmailNotificationDataSet)Table.DataSet).EmailCommonParameters, "CommonParametersRef"); } }
        }

        public class EmailRecipientDataTable : TypedDataTable<EmailRecipientRow>
        {
            public EmailRecipientDataTable() : base("EmailRecipient", typeof(int), true, "Description", typeof(string), "EmailAddress", typeof(string)) { }

            public DataColumn DescriptionColumn { get { return Columns["Description"]; } }
            public DataColumn EmailAddressColumn { get { return Columns["EmailAddress"]; } }

            public EmailRecipientRow AddEmailRecipientRow(string Description, string EmailAddress)
            {
                return AddRow(null, Description, EmailAddress);
            }
        }

        public class EmailRecipientRow : TypedDataRow
        {
            internal EmailRecipientRow(DataRowBuilder rb) : base(rb) { }
            public int ID { get { return Get<int>("ID"); } }
            public string Description { get { return Get<string>("Description"); } set { this["Description"] = value; } }
            public string EmailAddress { get { return Get<string>("EmailAddress"); } set { this["EmailAddress"] = value; } }
        }

        /// <summary>
        /// Links a parameter set (ParmSetRef) to a recipient (RecipientRef).
        /// </summary>
        public class EmailRecipientsDataTable : TypedDataTable<EmailRecipientsRow>
        {
            public EmailRecipientsDataTable() : base("EmailRecipients", typeof(int), true, "ParmSetRef", typeof(int), "RecipientRef", typeof(int)) { }

            public DataColumn ParmSetRefColumn { get { return Columns["ParmSetRef"]; } }
            public DataColumn RecipientRefColumn { get { return Columns["RecipientRef"]; } }

            public EmailRecipientsRow AddEmailRecipientsRow(SendEmailNotificationParametersRow parameterSet, EmailRecipientRow recipient)
            {
                return AddRow(null, parameterSet, recipient);
            }
        }

        public class EmailRecipientsRow : TypedDataRow
        {
            internal EmailRecipientsRow(DataRowBuilder rb) : base(rb) { }
            public int ParmSetRef { get { return Get<int>("ParmSetRef"); } set { this["ParmSetRef"] = value; } }
            public EmailRecipientRow EmailRecipientRow { get { return Parent(((EmailNotificationDataSet)Table.DataSet).EmailRecipient, "RecipientRef"); } }
        }
    }
}
