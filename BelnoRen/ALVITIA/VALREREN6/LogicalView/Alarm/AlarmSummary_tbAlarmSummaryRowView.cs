/*
 * Gives typed, named access to one alarm-summary row held in an ADO.NET DataRow. Each property
 * reads its column by name and returns a fixed default when the cell is DBNull. Each setter first
 * reads the current value through the getter and writes to the row only when the new value
 * differs. The wrapper keeps no copy of the data, so every read and write goes straight to the
 * shared row.
 */
using System;
using System.Data;

namespace ALVITIA.VALREREN6.LogicalView.Alarm
{

    public class AlarmSummary_tbAlarmSummaryRowView
    {
        #region Members
        /// <summary>
        /// The wrapped row, which every property reads and writes directly; nothing checks it for
        /// null, so a null row fails on the first property access.
        /// </summary>
        private DataRow m_sourceRow;
        #endregion Members

        #region Construction and Initialisation

        /// <summary>
        /// Takes the row without checking its columns, so a property whose column is missing from
        /// the row's table fails only when that property is used.
        /// </summary>
        public AlarmSummary_tbAlarmSummaryRowView(DataRow alarmRow)
        {
            m_sourceRow = alarmRow;
        }
        #endregion Construction and Initialisation

        /// <summary>
        /// Get/Set Owner ID of the Alarm
        /// </summary>
        public Guid OwnerID
        {
            get
            {
                string columnName = "OwnerID";
                // DBNull maps to Guid.Empty, so a caller cannot tell an empty cell from a stored
                // empty Guid; the cast expects the column to hold Guid values.
                if (!m_sourceRow.IsNull(columnName))
                    return (Guid)m_sourceRow[columnName];
                else
                    return Guid.Empty;
            }
            // Comparing against the getter means a default never overwrites DBNull. If the cell is
            // null, OwnerID reads Guid.Empty, so assigning Guid.Empty is skipped and the cell
            // stays DBNull; every other setter here does the same with its own default.
            set { if (this.OwnerID != value) m_sourceRow["OwnerID"] = value; }
        }

        public Guid AlarmID
        {
            get
            {
                string columnName = "AlarmID";
                if (!m_sourceRow.IsNull(columnName))
                    return (Guid)m_sourceRow[columnName];
                else
                    return Guid.Empty;
            }
            set { if (this.AlarmID != value) m_sourceRow["AlarmID"] = value; }
        }

        public bool HasUnackedAlarm
        {
            get
            {
                string columnName = "HasUnackedAlarm";
                if (!m_sourceRow.IsNull(columnName))
                    return (bool)m_sourceRow[columnName];
                else
                    return false;
            }
            set { if (this.HasUnackedAlarm != value) m_sourceRow["HasUnackedAlarm"] = value; }
        }

        public String Location
        {
            get
            {
                string columnName = "Location";
                // A null text cell reads as an empty string, and the cast expects the column to
                // hold strings.
                if (!m_sourceRow.IsNull(columnName))
                    return (String)m_sourceRow[columnName];
                else
                    return "";
            }
            set
            {
                if (this.Location != value) m_sourceRow["Location"] = value;
            }
        }

        public String Origin
        {
            get
            {
                string columnName = "Origin";
                if (!m_sourceRow.IsNull(columnName))
                    return (String)m_sourceRow[columnName];
                else
                    return "";
            }
            set
            {
                if (this.Origin != value) m_sourceRow["Origin"] = value;
            }
        }

        public String Text
        {
            get
            {
                string columnName = "Text";
                if (!m_sourceRow.IsNull(columnName))
                    return (String)m_sourceRow[columnName];
                else
                    return "";
            }
            set
            {
                if (this.Text != value) m_sourceRow["Text"] = value;
            }
        }

        public int Alarms
        {
            get
            {
                string columnName = "Alarms";
                // -1 marks a DBNull count; the (int) cast unboxes, so the column must store Int32
                // values and not another numeric type.
                if (!m_sourceRow.IsNull(columnName))
                    return (int)m_sourceRow[columnName];
                else
                    return -1;
            }
            set { if (this.Alarms != value) m_sourceRow["Alarms"] = value; }
        }

        public String Initials
        {
            get
            {
                string columnName = "Initials";
                if (!m_sourceRow.IsNull(columnName))
                    return (String)m_sourceRow[columnName];
                else
                    return "";
            }
            set
            {
                if (this.Initials != value) m_sourceRow["Initials"] = value;
            }
        }

        public DateTime Time_UTC
        {
            get
            {
                // Column names can differ from property names: this one contains a space, as do
                // Time LMT and Generated By, so renaming the property does not change the column
                // it maps to.
                string columnName = "Time UTC";
                if (!m_sourceRow.IsNull(columnName))
                    return (DateTime)m_sourceRow[columnName];
                else
                    return DateTime.MinValue;
            }
            set { if (this.Time_UTC != value) m_sourceRow["Time UTC"] = value; }
        }

        public DateTime Time_LMT
        {
            get
            {
                string columnName = "Time LMT";
                if (!m_sourceRow.IsNull(columnName))
                    return (DateTime)m_sourceRow[columnName];
                else
                    return DateTime.MinValue;
            }
            set { if (this.Time_LMT != value) m_sourceRow["Time LMT"] = value; }
        }

        public String UsersNote
        {
            get
            {
                string columnName = "UsersNote";
                if (!m_sourceRow.IsNull(columnName))
                    return (String)m_sourceRow[columnName];
                else
                    return "";
            }
            set
            {
                if (this.UsersNote != value) m_sourceRow["UsersNote"] = value;
            }
        }

        public String GeneratedBy
        {
            get
            {
                string columnName = "Generated By";
                if (!m_sourceRow.IsNull(columnName))
                    return (String)m_sourceRow[columnName];
                else
                    return "";
            }
            set
            {
                if (this.GeneratedBy != value) m_sourceRow["Generated By"] = value;
            }
        }

        public int Category
        {
            get
            {
                string columnName = "Category";
                if (!m_sourceRow.IsNull(columnName))
                    return (int)m_sourceRow[columnName];
                else
                    return -1;
            }
            // Category shares the -1 default with Alarms, so a stored -1 and an empty cell read
            // the same, and assigning -1 to an empty cell leaves it DBNull.
            set { if (this.Category != value) m_sourceRow["Category"] = value; }
        }
    }
}
