using System;
using System.Data;
using System.Runtime.Serialization;

namespace Valreren.Domain.TechnicalServices.ActionsGeneral
{
    /// <summary>
    /// The actions of the action rule set: action types, and action specifications that join a
    /// condition (ConditionRef) to the parameters of their type (ParametersRef).
    /// </summary>
    [Serializable]
    public class ActionsDataSet : DataSet
    {
        public ActionsDataSet()
        {
            InitTables();
        }

        protected ActionsDataSet(SerializationInfo info, StreamingContext context)
            : base(info, context, false)
        {
            InitTables();
            GetSerializationData(info, context);
        }

        private void InitTables()
        {
            DataSetName = "ActionsDataSet";
            Tables.Add(new ActionTypeDataTable());
            Tables.Add(new ActionSpecDataTable());
        }

        public ActionTypeDataTable ActionType { get { return (ActionTypeDataTable)Tables["ActionType"]; } }
        public ActionSpecDataTable ActionSpec { get { return (ActionSpecDataTable)Tables["ActionSpec"]; } }

        public class ActionTypeDataTable : TypedDataTable<ActionTypeRow>
        {
            public ActionTypeDataTable() : base("ActionType", typeof(int), true, "UniqueName", typeof(string), "Description", typeof(string)) { }

            public ActionTypeRow AddActionTypeRow(string UniqueName, string Description)
            {
                return AddRow(null, UniqueName, Description);
            }
        }

        public class ActionTypeRow : TypedDataRow
        {
            internal ActionTypeRow(DataRowBuilder rb) : base(rb) { }
            public int ID { get { return Get<int>("ID"); } }
            public string UniqueName { get { return Get<string>("UniqueName"); } set { this["UniqueName"] = value; } }
            public string Description { get { return Get<string>("Description"); } set { this["Description"] = value; } }
        }

        public class ActionSpecDataTable : TypedDataTable<ActionSpecRow>
        {
            public ActionSpecDataTable() : base("ActionSpec", typeof(int), true, "Name", typeof(string), "Remark", typeof(string),
                "ActionTypeRef", typeof(int), "ActionEnabled", typeof(bool), "ConditionRef", typeof(int), "ParametersRef", typeof(int)) { }

            public DataColumn NameColumn { get { return Columns["Name"]; } }
            public DataColumn ParametersRefColumn { get { return Columns["ParametersRef"]; } }

            public ActionSpecRow AddActionSpecRow(string Name, string Remark, ActionTypeRow actionType, bool ActionEnabled, int ConditionRef, int ParametersRef)
            {
                return AddRow(null, Name, Remark, actionType, ActionEnabled, ConditionRef, ParametersRef);
            }
        }

        public class ActionSpecRow : TypedDataRow
        {
            internal ActionSpecRow(DataRowBuilder rb) : base(rb) { }
            public int ID { get { return Get<int>("ID"); } }
            public string Name { get { return Get<string>("Name"); } set { this["Name"] = value; } }
            public bool ActionEnabled { get { return Get<bool>("ActionEnabled"); } set { this["ActionEnabled"] = value; } }
            public int ConditionRef { get { return Get<int>("ConditionRef"); } set { this["ConditionRef"] = value; } }
            public int ParametersRef { get { return Get<int>("ParametersRef"); } set { this["ParametersRef"] = value; } }
            public ActionTypeRow ActionTypeRow { get { return Parent(((ActionsDataSet)Table.DataSet).ActionType, "ActionTypeRef"); } }
        }
    }
}
