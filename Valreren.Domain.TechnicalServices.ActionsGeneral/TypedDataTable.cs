using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Valreren.Domain.TechnicalServices.ActionsGeneral
{
    /// <summary>
    /// Common part of the typed tables of the action rule set: typed rows, an ID column
    /// (auto-increment from 0 unless the caller gives the IDs) and lookup by ID.
    /// </summary>
    [Serializable]
    public abstract class TypedDataTable<TRow> : DataTable, IEnumerable<TRow> where TRow : DataRow
    {
        protected TypedDataTable(string tableName, Type idType, bool autoIncrement, params object[] columns)
            : base(tableName)
        {
            DataColumn id = Columns.Add("ID", idType);
            id.AutoIncrement = autoIncrement;
            id.AutoIncrementSeed = 0;
            PrimaryKey = new DataColumn[] { id };
            for (int i = 0; i < columns.Length; i += 2) Columns.Add((string)columns[i], (Type)columns[i + 1]);
        }

        public TRow this[int index]
        {
            get { return (TRow)Rows[index]; }
        }

        public int Count
        {
            get { return Rows.Count; }
        }

        public DataColumn IDColumn
        {
            get { return Columns["ID"]; }
        }

        public TRow FindByID(object id)
        {
            return (TRow)Rows.Find(id);
        }

        /// <summary>
        /// Adds a row with the given column values in column order after ID; a null value or row
        /// leaves the column null, a row stands for its ID.
        /// </summary>
        protected TRow AddRow(object id, params object[] values)
        {
            TRow row = (TRow)NewRow();
            if (id != null) row["ID"] = id;
            for (int i = 0; i < values.Length; i++)
            {
                object v = values[i];
                if (v is DataRow) v = ((DataRow)v)["ID"];
                row[i + 1] = v ?? DBNull.Value;
            }
            Rows.Add(row);
            return row;
        }

        protected override Type GetRowType()
        {
            return typeof(TRow);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return (TRow)Activator.CreateInstance(typeof(TRow), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { builder }, null);
        }

        public IEnumerator<TRow> GetEnumerator()
        {
            foreach (DataRow row in Rows) yield return (TRow)row;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Base of the typed rows: column access by name, and the rows of the same data set that a
    /// reference column points at.
    /// </summary>
    public abstract class TypedDataRow : DataRow
    {
        protected TypedDataRow(DataRowBuilder builder) : base(builder) { }

        protected T Get<T>(string column)
        {
            return (T)this[column];
        }

        protected TRow Parent<TRow>(TypedDataTable<TRow> table, string column) where TRow : DataRow
        {
            return IsNull(column) ? null : table.FindByID(this[column]);
        }
    }
}
