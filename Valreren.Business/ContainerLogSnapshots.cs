using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;

namespace Valreren.Business
{
    /// <summary>
    /// One logged quantity of a container's temperature log: its name, kind and unit, and the data
    /// point it comes from. In the file it is a Serie element whose text is the name.
    /// </summary>
    public class Serie
    {
        public Serie(string name, string kind, string unit, string dataPoint)
        {
            Name = name;
            Kind = kind;
            Unit = unit;
            DataPoint = dataPoint ?? string.Empty;
        }

        /// <summary>
        /// Reads the Serie element the reader is on and leaves it on its end.
        /// </summary>
        public Serie(XmlReader reader)
        {
            Kind = reader.GetAttribute("Kind") ?? string.Empty;
            Unit = reader.GetAttribute("Unit") ?? string.Empty;
            DataPoint = reader.GetAttribute("DataPoint") ?? string.Empty;
            using (XmlReader serie = reader.ReadSubtree())
            {
                serie.Read();
                Name = serie.ReadElementContentAsString();
            }
        }

        public string Name { get; private set; }
        public string Kind { get; private set; }
        public string Unit { get; private set; }
        public string DataPoint { get; set; }

        public override bool Equals(object obj)
        {
            Serie other = obj as Serie;
            return other != null && other.Name == Name && other.Kind == Kind && other.Unit == Unit && other.DataPoint == DataPoint;
        }

        public override int GetHashCode()
        {
            return (Name ?? string.Empty).GetHashCode();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Serie");
            writer.WriteAttributeString("Kind", Kind);
            writer.WriteAttributeString("Unit", Unit);
            writer.WriteAttributeString("DataPoint", DataPoint);
            writer.WriteString(Name);
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// The series of a log, each name once.
    /// </summary>
    public class Series
    {
        private readonly Dictionary<string, Serie> m_Series = new Dictionary<string, Serie>();

        /// <summary>
        /// Adds the serie unless one with its name is there already.
        /// </summary>
        public void AddSerie(Serie serie)
        {
            if (!m_Series.ContainsKey(serie.Name))
                m_Series.Add(serie.Name, serie);
        }

        public bool Contains(Serie serie)
        {
            Serie known;
            return m_Series.TryGetValue(serie.Name, out known) && known.Equals(serie);
        }

        public Dictionary<string, Serie> AllSeries
        {
            get { return m_Series; }
        }

        public void WriteXml(XmlWriter writer)
        {
            foreach (Serie serie in m_Series.Values)
                serie.WriteXml(writer);
        }
    }

    /// <summary>
    /// One logged value: the serie it belongs to, the value as text and when it was measured.
    /// </summary>
    public class LogPoint
    {
        public LogPoint(string name, string value, DateTime dataTime)
        {
            Name = name;
            ValueAsString = value;
            DataTime = dataTime;
        }

        public string Name { get; private set; }
        public string ValueAsString { get; private set; }
        public DateTime DataTime { get; private set; }

        /// <summary>
        /// The value as a number (flags as 1 and 0); 0 if it is not one.
        /// </summary>
        public double Value
        {
            get
            {
                double d;
                bool b;
                if (double.TryParse(ValueAsString, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    return d;
                if (bool.TryParse(ValueAsString, out b))
                    return b ? 1 : 0;
                return 0;
            }
        }
    }

    /// <summary>
    /// The values of one container logged at one time. In the file a Snapshot element with a Time
    /// attribute holds one LogPoint element per value (attributes Name and Time, text the value).
    /// </summary>
    public class Snapshot
    {
        private readonly List<Serie> m_SerieList = new List<Serie>();
        private readonly List<LogPoint> m_LogPoints = new List<LogPoint>();

        public Snapshot(DateTime timeOfSnapshot)
        {
            TimeOfSnapshot = timeOfSnapshot;
        }

        /// <summary>
        /// Reads the Snapshot element the reader is on and leaves it on its end.
        /// </summary>
        public Snapshot(XmlReader reader)
        {
            TimeOfSnapshot = XmlConvert.ToDateTime(reader.GetAttribute("Time"), XmlDateTimeSerializationMode.RoundtripKind);
            using (XmlReader snapshot = reader.ReadSubtree())
            {
                snapshot.Read();
                while (snapshot.ReadToFollowing("LogPoint"))
                {
                    string name = snapshot.GetAttribute("Name");
                    DateTime time = XmlConvert.ToDateTime(snapshot.GetAttribute("Time"), XmlDateTimeSerializationMode.RoundtripKind);
                    m_LogPoints.Add(new LogPoint(name, snapshot.ReadElementContentAsString(), time));
                }
            }
        }

        public DateTime TimeOfSnapshot { get; private set; }

        /// <summary>
        /// The series of the values added to this snapshot.
        /// </summary>
        public List<Serie> SerieList
        {
            get { return m_SerieList; }
        }

        public List<LogPoint> AllLogPoints
        {
            get { return m_LogPoints; }
        }

        public void AddLogPoint(string nameOfValue, string theKind, string theUnit, string theValue, DateTime theDataTime, string dataPoint)
        {
            Serie serie = new Serie(nameOfValue, theKind, theUnit, dataPoint);
            if (!m_SerieList.Contains(serie))
                m_SerieList.Add(serie);
            m_LogPoints.Add(new LogPoint(nameOfValue, theValue, theDataTime));
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Snapshot");
            writer.WriteAttributeString("Time", XmlConvert.ToString(TimeOfSnapshot, XmlDateTimeSerializationMode.RoundtripKind));
            WriteLogPoints(writer);
            writer.WriteEndElement();
        }

        private void WriteLogPoints(XmlWriter writer)
        {
            foreach (LogPoint point in m_LogPoints)
            {
                writer.WriteStartElement("LogPoint");
                writer.WriteAttributeString("Name", point.Name);
                writer.WriteAttributeString("Time", XmlConvert.ToString(point.DataTime, XmlDateTimeSerializationMode.RoundtripKind));
                writer.WriteString(point.ValueAsString);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Fills the (empty) Snapshot element the navigator is on.
        /// </summary>
        public void WriteNavigator(XPathNavigator navigator)
        {
            navigator.CreateAttribute("", "Time", "", XmlConvert.ToString(TimeOfSnapshot, XmlDateTimeSerializationMode.RoundtripKind));
            using (XmlWriter writer = navigator.AppendChild())
            {
                WriteLogPoints(writer);
            }
        }
    }
}
