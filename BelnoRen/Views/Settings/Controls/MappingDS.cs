using System;
using System.Data;
using System.Runtime.Serialization;
using Valreren.Domain.TechnicalServices.ActionsGeneral;

namespace BelnoRen.Views.Settings.Controls
{
    /// <summary>
    /// The CSV format editor's data: the format (name, delimiter, header and footer lines,
    /// encoding, test file) and which source column fills which container data point.
    /// </summary>
    [Serializable]
    public class MappingDS : DataSet
    {
        public MappingDS()
        {
            DataSetName = "MappingDS";
            Tables.Add(new FormatDataTable());
            Tables.Add(new SourceColumn2DataPointDataTable());
        }

        protected MappingDS(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public FormatDataTable Format { get { return (FormatDataTable)Tables["Format"]; } }
        public SourceColumn2DataPointDataTable SourceColumn2DataPoint { get { return (SourceColumn2DataPointDataTable)Tables["SourceColumn2DataPoint"]; } }

        public class FormatDataTable : TypedDataTable<FormatRow>
        {
            public FormatDataTable() : base("Format", typeof(int), true, "Name", typeof(string), "Delimiter", typeof(string),
                "HeaderLines", typeof(ushort), "FooterLines", typeof(ushort), "Encoding", typeof(string), "TestFile", typeof(string), "IsDefault", typeof(bool)) { }

            public FormatRow NewFormatRow() { return (FormatRow)NewRow(); }
            public void AddFormatRow(FormatRow row) { Rows.Add(row); }
        }

        public class FormatRow : TypedDataRow
        {
            internal FormatRow(DataRowBuilder rb) : base(rb) { }
            public string Name { get { return Get<string>("Name"); } set { this["Name"] = value; } }
            public string Delimiter { get { return Get<string>("Delimiter"); } set { this["Delimiter"] = value; } }
            public ushort HeaderLines { get { return Get<ushort>("HeaderLines"); } set { this["HeaderLines"] = value; } }
            public ushort FooterLines { get { return Get<ushort>("FooterLines"); } set { this["FooterLines"] = value; } }
            public string Encoding { get { return Get<string>("Encoding"); } set { this["Encoding"] = value; } }
            public string TestFile { get { return Get<string>("TestFile"); } set { this["TestFile"] = value; } }
            public bool IsDefault { get { return Get<bool>("IsDefault"); } set { this["IsDefault"] = value; } }
            public bool IsTestFileNull() { return IsNull("TestFile"); }
        }

        public class SourceColumn2DataPointDataTable : TypedDataTable<SourceColumn2DataPointRow>
        {
            public SourceColumn2DataPointDataTable() : base("SourceColumn2DataPoint", typeof(int), true, "Source column", typeof(ushort),
                "Search", typeof(string), "Replace", typeof(string), "DataPoint", typeof(string), "DataPoint Unit", typeof(string),
                "DataPoint Kind", typeof(string), "DataPoint Type", typeof(string), "DataPointEnumString", typeof(string)) { }

            public DataColumn Source_columnColumn { get { return Columns["Source column"]; } }
            public DataColumn SearchColumn { get { return Columns["Search"]; } }
            public DataColumn ReplaceColumn { get { return Columns["Replace"]; } }
            public DataColumn DataPointColumn { get { return Columns["DataPoint"]; } }
            public DataColumn DataPoint_UnitColumn { get { return Columns["DataPoint Unit"]; } }
            public DataColumn DataPoint_KindColumn { get { return Columns["DataPoint Kind"]; } }
            public DataColumn DataPoint_TypeColumn { get { return Columns["DataPoint Type"]; } }
            public DataColumn DataPointEnumStringColumn { get { return Columns["DataPointEnumString"]; } }
        }

        public class SourceColumn2DataPointRow : TypedDataRow
        {
            internal SourceColumn2DataPointRow(DataRowBuilder rb) : base(rb) { }
            public ushort Source_column { get { return Get<ushort>("Source column"); } set { this["Source column"] = value; } }
            public string Search { get { return Get<string>("Search"); } set { this["Search"] = value; } }
            public string Replace { get { return Get<string>("Replace"); } set { this["Replace"] = value; } }
            public string DataPoint_Type { get { return Get<string>("DataPoint Type"); } set { this["DataPoint Type"] = value; } }
            public string DataPointEnumString { get { return Get<string>("DataPointEnumString"); } set { this["DataPointEnumString"] = value; } }
            public bool IsSource_columnNull() { return IsNull("Source column"); }
            public bool IsSearchNull() { return IsNull("Search"); }
            public bool IsReplaceNull() { return IsNull("Replace"); }
        }
    }
}
