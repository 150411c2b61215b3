/*
 * Collects hour logs and writes them, in the order added, as children of a TimedLogData element.
 */
using System.Collections.Generic;
using System.Xml;

namespace GALDALOR.Interface.Valreren.Model
{
    public class TimedLogData_Data : ModelBase
    {
        // plugins can only target subclasses of TimedLogData
        internal List<HourLog_Data> m_HourLogs = new List<HourLog_Data>();

        public void AddHourLog(HourLog_Data hourLog)
        {
            this.m_HourLogs.Add(hourLog);
        }

        public override void WriteXML(XmlWriter w)
        {
            // Passing false keeps the element open for the hour logs; with none added, an empty
            // TimedLogData element is still written.
            base.WritePropertiesAsAttributes(w, "TimedLogData", false);

            foreach (HourLog_Data hourLog in this.m_HourLogs)
            {
                hourLog.WriteXML(w);
            }

            w.WriteEndElement();
        }
    }
}
