using System;
using System.Globalization;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.DataPoints
{
    /// <summary>
    /// One value of a container (a set point, a reading, a status), with when, from where and in
    /// which state it was last written. T is the type of the value, e.g. double for temperatures.
    /// </summary>
    [Serializable]
    public class DataPoint<T> : IDataPoint
    {
        private readonly ContainerDataPoint m_Key;
        private T m_Value;
        private DoubleTime m_LastUpdate;
        private UpdateSource m_LastUpdateSource;
        private ErrorState m_State;
        private bool m_Obsoletable;
        private Kind m_Kind;
        private Unit m_Unit;

        [NonSerialized]
        private EventHandler<DataPointValueUpdatedEventArgs> m_DataPointValueUpdated;
        [NonSerialized]
        private EventHandler m_DataPointObsoleted;

        public DataPoint(ContainerDataPoint key, T value, UpdateSource source, bool obsoletable, ErrorState state, DoubleTime lastUpdate)
        {
            m_Key = key;
            m_Value = value;
            m_LastUpdateSource = source;
            m_Obsoletable = obsoletable;
            m_State = state;
            m_LastUpdate = lastUpdate ?? DoubleTime.Now;
            Type type;
            GetDatapointParameters(key, out m_Unit, out m_Kind, out type);
            if (typeof(T) != type)
            {
                m_Unit = Unit.None;
                m_Kind = typeof(T) == typeof(bool) ? Kind.Flag
                    : typeof(T) == typeof(TimeSpan) ? Kind.TimeSpan
                    : typeof(T) == typeof(DateTime) || typeof(T) == typeof(DoubleTime) ? Kind.Time
                    : Kind.None;
            }
        }

        /// <summary>
        /// The unit, kind and value type a data point has by its key: temperatures and set points
        /// are doubles in degrees Celsius, anything else text until a value of another type is
        /// written.
        /// </summary>
        public static void GetDatapointParameters(ContainerDataPoint key, out Unit unit, out Kind kind, out Type type)
        {
            string name = key.ToString();
            if (name.IndexOf("Temp", StringComparison.OrdinalIgnoreCase) >= 0 || name.IndexOf("SetPoint", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                unit = Unit.Celcius;
                kind = Kind.Temperature;
                type = typeof(double);
            }
            else
            {
                unit = Unit.None;
                kind = Kind.None;
                type = typeof(string);
            }
        }

        /// <summary>
        /// The value with its own type; through IDataPoint it is an object.
        /// </summary>
        public T ObjectValue
        {
            get { return m_Value; }
        }

        object IDataPoint.ObjectValue
        {
            get { return m_Value; }
        }

        /// <summary>
        /// Stores a new value and raises DataPointValueUpdated, whether or not the value changed.
        /// Returns true if the value differs from the one it replaces.
        /// </summary>
        public bool Update(T value, UpdateSource source, bool obsoletable, ErrorState state, DoubleTime lastUpdate)
        {
            T previousValue = m_Value;
            DoubleTime previousLastUpdate = m_LastUpdate;
            UpdateSource previousSource = m_LastUpdateSource;

            m_Value = value;
            m_LastUpdateSource = source;
            m_Obsoletable = obsoletable;
            m_State = state;
            m_LastUpdate = lastUpdate ?? DoubleTime.Now;

            EventHandler<DataPointValueUpdatedEventArgs> handler = m_DataPointValueUpdated;
            if (handler != null)
                handler(this, new DataPointValueUpdatedEventArgs(m_Key, previousValue, value, previousLastUpdate, m_LastUpdate, previousSource, source));
            return !Equals(previousValue, value);
        }

        /// <summary>
        /// Marks the value obsolete (it was not refreshed in time) and raises DataPointObsoleted.
        /// </summary>
        public void Obsolete()
        {
            m_State = ErrorState.ValueObsolete;
            EventHandler handler = m_DataPointObsoleted;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public DoubleTime LastUpdate { get { return m_LastUpdate; } }
        public UpdateSource LastUpdateSource { get { return m_LastUpdateSource; } }
        public ErrorState State { get { return m_State; } }
        public ContainerDataPoint Key { get { return m_Key; } }
        public Kind Kind { get { return m_Kind; } }
        public Type DataPointType { get { return typeof(T); } }
        public bool Obsoletable { get { return m_Obsoletable; } }

        public string UnitString
        {
            get { return UnitConverter.GetUnitString(m_Unit); }
        }

        public string ValueNoUnitString
        {
            get
            {
                if (m_Value == null)
                    return string.Empty;
                IFormattable formattable = m_Value as IFormattable;
                if (m_Value is double || m_Value is float)
                    return formattable.ToString("0.0", CultureInfo.CurrentCulture);
                return formattable != null ? formattable.ToString(null, CultureInfo.CurrentCulture) : m_Value.ToString();
            }
        }

        public string ValueString
        {
            get
            {
                string unit = UnitString;
                return string.IsNullOrEmpty(unit) ? ValueNoUnitString : ValueNoUnitString + " " + unit;
            }
        }

        public event EventHandler<DataPointValueUpdatedEventArgs> DataPointValueUpdated
        {
            add { m_DataPointValueUpdated += value; }
            remove { m_DataPointValueUpdated -= value; }
        }

        public event EventHandler DataPointObsoleted
        {
            add { m_DataPointObsoleted += value; }
            remove { m_DataPointObsoleted -= value; }
        }

        public override string ToString()
        {
            return m_Key + " = " + ValueString;
        }
    }
}
