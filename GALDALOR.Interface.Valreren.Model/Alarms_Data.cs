/*
 * Gathers Alarm_Data records in insertion order and writes each one, through its own WriteXML,
 * inside a single Alarms element. An empty list still yields an empty Alarms element.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace GALDALOR.Interface.Valreren.Model
{
    public class Alarms_Data: ModelBase
    {
        internal List<Alarm_Data> m_alarms = new List<Alarm_Data>(); 

        public void AddAlarm(Alarm_Data alarm)
        {
            m_alarms.Add(alarm);
        }

        /// <summary>
        /// Returns the internal list itself rather than a copy, so changes a caller makes to it
        /// appear in the next WriteXML.
        /// </summary>
        public List<Alarm_Data> GetAlarms()
        {
            return m_alarms;
        }

        public override void WriteXML(XmlWriter w)
        {
            w.WriteStartElement("Alarms");

            foreach (Alarm_Data alarm in m_alarms)
            {
                alarm.WriteXML(w);
            }

            w.WriteEndElement();
        }
    }
}
