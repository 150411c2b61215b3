using System;
using System.Data;
using System.Runtime.Serialization;

namespace Valreren.Domain.TechnicalServices.ActionsGeneral
{
    /// <summary>
    /// The conditions of the action rule set: numeric comparisons (operand, operator, operand),
    /// boolean operators, and conditions that AND subconditions, a comparison and a boolean test.
    /// </summary>
    [Serializable]
    public class ConditionsDataSet : DataSet
    {
        public ConditionsDataSet()
        {
            InitTables();
        }

        protected ConditionsDataSet(SerializationInfo info, StreamingContext context)
            : base(info, context, false)
        {
            InitTables();
            GetSerializationData(info, context);
        }

        private void InitTables()
        {
            DataSetName = "ConditionsDataSet";
            Tables.Add(new NumCompOperatorsDataTable());
            Tables.Add(new NumOperandsDataTable());
            Tables.Add(new NumComparisonsDataTable());
            Tables.Add(new BoolOperatorsDataTable());
            Tables.Add(new ConditionsDataTable());
        }

        public NumCompOperatorsDataTable NumCompOperators { get { return (NumCompOperatorsDataTable)Tables["NumCompOperators"]; } }
        public NumOperandsDataTable NumOperands { get { return (NumOperandsDataTable)Tables["NumOperands"]; } }
        public NumComparisonsDataTable NumComparisons { get { return (NumComparisonsDataTable)Tables["NumComparisons"]; } }
        public BoolOperatorsDataTable BoolOperators { get { return (BoolOperatorsDataTable)Tables["BoolOperators"]; } }
        public ConditionsDataTable Conditions { get { return (ConditionsDataTable)Tables["Conditions"]; } }

        public class NumCompOperatorsDataTable : TypedDataTable<NumCompOperatorsRow>
        {
            public NumCompOperatorsDataTable() : base("NumCompOperators", typeof(int), true, "Description", typeof(string)) { }

            public NumCompOperatorsRow AddNumCompOperatorsRow(string Description)
            {
                return AddRow(null, Description);
            }
        }

        public class NumCompOperatorsRow : TypedDataRow
        {
            internal NumCompOperatorsRow(DataRowBuilder rb) : base(rb) { }
            public int ID { get { return Get<int>("ID"); } }
            public string Description { get { return Get<string>("Description"); } set { this["Description"] = value; } }
        }

        public class NumOperandsDataTable : TypedDataTable<NumOperandsRow>
        {
            public NumOperandsDataTable() : base("NumOperands", typeof(int), true, "IsConst", typeof(bool), "VarName", typeof(string), "ConstValue", typeof(double)) { }

            public NumOperandsRow AddNumOperandsRow(bool IsConst, string VarName, double ConstValue)
            {
                return AddRow(null, IsConst, VarName, ConstValue);
            }
        }

        public class NumOperandsRow : TypedDataRow
        {
            internal NumOperandsRow(DataRowBuilder rb) : base(rb) { }
            public int ID { get { return Get<int>("ID"); } }
            public bool IsConst { get { return Get<bool>("IsConst"); } set { this["IsConst"] = value; } }
            public string VarName { get { return Get<string>("VarName"); } set { this["VarName"] = value; } }
            public double ConstValue { get { return Get<double>("ConstValue"); } set { this["ConstValue"] = value; } }
        }

        public class NumComparisonsDataTable : TypedDataTable<NumComparisonsRow>
        {
            public NumComparisonsDataTable() : base("NumComparisons", typeof(int), true, "Operand1Ref", typeof(int), "Operand2Ref", typeof(int), "OperatorRef", typeof(int)) { }

            public NumComparisonsRow AddNumComparisonsRow(NumOperandsRow operand1, NumOperandsRow operand2, NumCompOperatorsRow numCompOperator)
            {
                return AddRow(null, operand1, operand2, numCompOperator);
            }
        }

        public class NumComparisonsRow : TypedDataRow
        {
            internal NumComparisonsRow(DataRowBuilder rb) : base(rb) { }
            private ConditionsDataSet Set { get { return (ConditionsDataSet)Table.DataSet; } }
            public int ID { get { return Get<int>("ID"); } }
            public bool IsOperand1RefNull() { return IsNull("Operand1Ref"); }
            public bool IsOperand2RefNull() { return IsNull("Operand2Ref"); }
            public bool IsOperatorRefNull() { return IsNull("OperatorRef"); }
            public NumOperandsRow NumOperandsRowByFK_NumOperands_NumComparisons { get { return Parent(Set.NumOperands, "Operand1Ref"); } }
            public NumOperandsRow NumOperandsRowByFK_NumOperands_NumComparisons1 { get { return Parent(Set.NumOperands, "Operand2Ref"); } }
            public NumCompOperatorsRow NumCompOperatorsRow { get { return Parent(Set.NumCompOperators, "OperatorRef"); } }
        }

        public class BoolOperatorsDataTable : TypedDataTable<BoolOperatorsRow>
        {
            public BoolOperatorsDataTable() : base("BoolOperators", typeof(short), false, "Description", typeof(string)) { }

            public BoolOperatorsRow AddBoolOperatorsRow(short ID, string Description)
            {
                return AddRow(ID, Description);
            }
        }

        public class BoolOperatorsRow : TypedDataRow
        {
            internal BoolOperatorsRow(DataRowBuilder rb) : base(rb) { }
            public short ID { get { return Get<short>("ID"); } }
            public string Description { get { return Get<string>("Description"); } set { this["Description"] = value; } }
        }

        /// <summary>
        /// Subcondition1Ref and Subcondition2Ref hold the IDs of other rows of this table.
        /// </summary>
        public class ConditionsDataTable : TypedDataTable<ConditionsRow>
        {
            public ConditionsDataTable() : base("Conditions", typeof(int), true, "Subcondition1Ref", typeof(int), "Subcondition2Ref", typeof(int),
                "NumComparisonRef", typeof(int), "BoolOperatorRef", typeof(short), "Flag1", typeof(bool), "Flag2", typeof(bool),
                "VarName", typeof(string), "Description", typeof(string), "Remark", typeof(string)) { }

            public ConditionsRow AddConditionsRow(ConditionsRow subcondition1, ConditionsRow subcondition2, NumComparisonsRow numComparison,
                BoolOperatorsRow boolOperator, bool Flag1, bool Flag2, string VarName, string Description, string Remark)
            {
                return AddRow(null, subcondition1, subcondition2, numComparison, boolOperator, Flag1, Flag2, VarName, Description, Remark);
            }
        }

        public class ConditionsRow : TypedDataRow
        {
            internal ConditionsRow(DataRowBuilder rb) : base(rb) { }
            private ConditionsDataSet Set { get { return (ConditionsDataSet)Table.DataSet; } }
            public int ID { get { return Get<int>("ID"); } }
            public int Subcondition1Ref { get { return Get<int>("Subcondition1Ref"); } set { this["Subcondition1Ref"] = value; } }
            public int Subcondition2Ref { get { return Get<int>("Subcondition2Ref"); } set { this["Subcondition2Ref"] = value; } }
            public string VarName { get { return Get<string>("VarName"); } set { this["VarName"] = value; } }
            public bool IsSubcondition1RefNull() { return IsNull("Subcondition1Ref"); }
            public bool IsSubcondition2RefNull() { return IsNull("Subcondition2Ref"); }
            public bool IsNumComparisonRefNull() { return IsNull("NumComparisonRef"); }
            public bool IsBoolOperatorRefNull() { return IsNull("BoolOperatorRef"); }
            public bool IsVarNameNull() { return IsNull("VarName"); }
            public NumComparisonsRow NumComparisonsRow { get { return Parent(Set.NumComparisons, "NumComparisonRef"); } }
            public BoolOperatorsRow BoolOperatorsRow { get { return Parent(Set.BoolOperators, "BoolOperatorRef"); } }
        }
    }
}
