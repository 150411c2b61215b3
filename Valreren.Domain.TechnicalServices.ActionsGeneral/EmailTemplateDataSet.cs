using System;
using System.Data;
using System.Runtime.Serialization;

namespace Valreren.Domain.TechnicalServices.ActionsGeneral
{
    /// <summary>
    /// E-mail templates. Subject, sender and body hold [[Name]] placeholders for operands.
    /// </summary>
    [Serializable]
    public class EmailTemplateDataSet : DataSet
    {
        public EmailTemplateDataSet()
        {
            InitTables();
        }

        protected EmailTemplateDataSet(SerializationInfo info, StreamingContext context)
            : base(info, context, false)
        {
            InitTables();
            GetSerializationData(info, context);
        }

        private void InitTables()
        {
            DataSetName = "EmailTemplateDataSet";
            Tables.Add(new EmailTemplateDataTable());
        }

        public EmailTemplateDataTable EmailTemplate { get { return (EmailTemplateDataTable)Tables["EmailTemplate"]; } }

        public class EmailTemplateDataTable : TypedDataTable<EmailTemplateRow>
        {
            public EmailTemplateDataTable() : base("EmailTemplate", typeof(int), false, "TemplateName", typeof(string), "Language", typeof(string),
                "Subject", typeof(string), "Sender", typeof(string), "Body", typeof(string)) { }

            public DataColumn TemplateNameColumn { get { return Columns["TemplateName"]; } }
            public DataColumn LanguageColumn { get { return Columns["Language"]; } }

            public EmailTemplateRow AddEmailTemplateRow(int ID, string TemplateName, string Language, string Subject, string Sender, string Body)
            {
                return AddRow(ID, TemplateName, Language, Subject, Sender, Body);
            }
        }

        public class EmailTemplateRow : TypedDataRow
        {
            internal EmailTemplateRow(DataRowBuilder rb) : base(rb) { }
            public int ID { get { return Get<int>("ID"); } }
            public string Subject { get { return Get<string>("Subject"); } set { this["Subject"] = value; } }
            public string Sender { get { return Get<string>("Sender"); } set { this["Sender"] = value; } }
            public string Body { get { return Get<string>("Body"); } set { this["Body"] = value; } }
        }
    }
}
