using System;
using System.Data;
using System.Runtime.Serialization;

namespace Valreren.Domain.TechnicalServices.ActionsGeneral
{
    /// <summary>
    /// The digital I/O channels that output actions set: module (an IOtypeTags name) and channel.
    /// </summary>
    [Serializable]
    public class IOparametersDataSet : DataSet
    {
        public IOparametersDataSet()
        {
            InitTables();
        }

        protected IOparametersDataSet(SerializationInfo info, StreamingContext context)
            : base(info, context, false)
        {
            InitTables();
            GetSerializationData(info, context);
        }

        private void InitTables()
        {
            DataSetName = "IOparametersDataSet";
            Tables.Add(new IOparametersDataTable());
        }

        public IOparametersDataTable IOparameters { get { return (IOparametersDataTable)Tables["IOparameters"]; } }

        public class IOparametersDataTable : TypedDataTable<IOparametersRow>
        {
            public IOparametersDataTable() : base("IOparameters", typeof(int), true, "ModuleID", typeof(string), "ChannelNumber", typeof(byte)) { }

            public IOparametersRow AddIOparametersRow(string ModuleID, byte ChannelNumber)
            {
                return AddRow(null, ModuleID, ChannelNumber);
            }
        }

        public class IOparametersRow : TypedDataRow
        {
            internal IOparametersRow(DataRowBuilder rb) : base(rb) { }
            public int ID { get { return Get<int>("ID"); } }
            public string ModuleID { get { return Get<string>("ModuleID"); } set { this["ModuleID"] = value; } }
            public byte ChannelNumber { get { return Get<byte>("ChannelNumber"); } set { this["ChannelNumber"] = value; } }
        }
    }
}
