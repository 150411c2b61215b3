/*
 * Holds one alarm record as settable properties and writes it as an Alarm element whose attributes
 * come from those properties through the ModelBase helper. Alarms_Data collects these records and
 * calls WriteXML on each one inside its Alarms element.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace GALDALOR.Interface.Valreren.Model
{
   public class Alarm_Data: ModelBase
    {
        // Attributes
        protected int m_galdalorAlarmNo = 0;
        protected string m_DeviceID = null;
        protected string m_deviceSwVersion = null;
        protected string m_makersDisplayNo = null;
        protected string m_valrerenAlarmText = null;
        protected bool m_AlarmConditionCleared = false;
        protected DateTime m_AlarmTime_UTC;
        /// <summary>
        /// Only the acknowledgement time is nullable. AlarmTime_UTC is a plain DateTime and reads
        /// as DateTime.MinValue if it is never assigned.
        /// </summary>
        protected DateTime? m_AckTime_UTC = null;
        protected string m_AckName = null;

        public int GALDALOR_AlarmNo { get { return m_galdalorAlarmNo; } set { m_galdalorAlarmNo = value; } }
        public string DeviceID { get { return m_DeviceID; } set { m_DeviceID = value; } }
        public string DeviceSwVersion { get { return m_deviceSwVersion; } set { m_deviceSwVersion = value; } }
        public string MakersDisplayNo { get { return m_makersDisplayNo; } set { m_makersDisplayNo = value; } }
        public string ValrerenAlarmText { get { return m_valrerenAlarmText; } set { m_valrerenAlarmText = value; } }
        public bool AlarmConditionCleared { get { return m_AlarmConditionCleared; } set { m_AlarmConditionCleared = value; } }
        public DateTime AlarmTime_UTC { get { return m_AlarmTime_UTC; } set { m_AlarmTime_UTC = value; } }
        public DateTime? AckTime_UTC { get { return m_AckTime_UTC; } set { m_AckTime_UTC = value; } }
        public string AckName { get { return m_AckName; } set { m_AckName = value; } }

        /// <summary>
        /// Passes true and writes no WriteEndElement itself, like the other attribute-only classes
        /// here. Classes that add child elements pass false and close their element after the
        /// children.
        /// </summary>
        public override void WriteXML(XmlWriter w)
        {
            // Write all own public properties as attributes
            WritePropertiesAsAttributes(w, "Alarm", true);
        }
    }
}
