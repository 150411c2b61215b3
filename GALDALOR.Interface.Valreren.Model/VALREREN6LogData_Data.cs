/*
 * Represents the VALREREN6LogData element that Log_Data nests inside its Log element. It carries
 * header attributes, such as the log version, the log file GUID and the installation and project
 * identifiers. It also has two optional children, timed log data and event log data, each set and
 * read through a paired getter and setter. WriteXML always emits the timed data before the event
 * data.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace GALDALOR.Interface.Valreren.Model
{
    /// <summary>
    /// Root of the VALREREN6LogData element. Attributes are written first and children after, then
    /// the element is closed here.
    /// </summary>
    public class VALREREN6LogData_Data: ModelBase
    {
        // Child elements
        internal TimedLogData_Data m_TimedLogData = null;
        internal EventLogData_Data m_EventLogData = null;
        
        // Attributes
        protected string m_XmlLogVersion = null;
        /// <summary>
        /// LogFileGuid starts as Guid.Empty and IsTerminal as false, and both keep those values
        /// unless a caller sets them. The string attributes start as null.
        /// </summary>
        protected Guid m_LogFileGuid = Guid.Empty;
        protected string m_InstallationName = null;
        protected string m_ProjectNo = null;
        protected string m_ValrerenVersion = null;
        protected string m_ImoNumber = null;
        protected bool m_IsTerminal = false;

        public string XmlLogVersion { get { return m_XmlLogVersion; } set { m_XmlLogVersion = value; } }
        public Guid LogFileGuid { get { return m_LogFileGuid; } set { m_LogFileGuid = value; } }
        public string InstallationName { get { return m_InstallationName; } set { m_InstallationName = value; } }
        public string ProjectNo { get { return m_ProjectNo; } set { m_ProjectNo = value; } }
        public string ValrerenVersion { get { return m_ValrerenVersion; } set { m_ValrerenVersion = value; } }
        public string ImoNumber { get { return m_ImoNumber; } set { m_ImoNumber = value; } }
        public bool IsTerminal { get { return m_IsTerminal; } set { m_IsTerminal = value; } } 
        
        /// <summary>
        /// Returns the stored child object itself, or null when none was set, so a caller can fill
        /// it in after attaching it.
        /// </summary>
        public TimedLogData_Data GetTimedLogData()
        {
            return m_TimedLogData;
        }

        public void SetTimedLogData(TimedLogData_Data logData)
        {
            m_TimedLogData = logData;
        }

        public EventLogData_Data GetEventLogData()
        {
            return m_EventLogData;
        }

        public void SetEventLogData(EventLogData_Data logData)
        {
            m_EventLogData = logData;
        }

        public override void WriteXML(XmlWriter w)
        {
            // Write all own public properties as attributes
            WritePropertiesAsAttributes(w, "VALREREN6LogData", false);
 
            // Write timed log data (normal buffer log)
            if (m_TimedLogData != null)
            {
                m_TimedLogData.WriteXML(w);
            }

            // Write event log data (events, alarms)
            if (m_EventLogData != null)
            {
                m_EventLogData.WriteXML(w);
            }

            // Closes VALREREN6LogData only after both children have been written, which is why the
            // attribute helper was called with false.
            w.WriteEndElement();
        }
    }
}
