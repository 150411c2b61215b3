/*
 * Holds one master unit's reported properties and alarms, converts a running message total into a
 * per-call delta, and writes itself as an "RmmMaster" XML element. The previous totals live in a
 * static dictionary keyed by Name, so they carry over between instances.
 */
using System.Xml;
using System.Collections.Generic;

namespace GALDALOR.Interface.Valreren.Model
{
    public class RmmMaster_Data : ModelBase
    {
        public RmmMaster_Data()
            : base()
        {
        }

        /// <summary>
        /// Shared by every instance; Name must be set before computing a delta.
        /// </summary>
        private static Dictionary<string, long> m_LastMessagesSent = new Dictionary<string, long>();

        internal List<Alarm_Data> m_Alarms = new List<Alarm_Data>();
        public void AddAlarm(Alarm_Data alarm)
        {
            this.m_Alarms.Add(alarm);
        }

        public string Name { get; set; }
        public byte NetworkNo { get; set; }
        public byte NodeNo { get; set; }
        public string Model { get; set; }
        public string EepromVersion { get; set; }
        public string FlashVersion { get; set; }
        public string RunningMode { get; set; }
        public byte MasterGroup { get; set; }
        public int ContainersServed { get; set; }
        public long MessagesSent { get; set; }
        public string UsersDescription { get; set; }
        public bool Online { get; set; }

        /// <summary>
        /// With a stored 100 and a current 130, MessagesSent becomes 30. If the total falls below
        /// the stored value, or Name is new, the raw total is reported.
        /// </summary>
        public void CalculateAndSetMessagesSentDelta(long currentTotalMessages)
        {
            MessagesSent = currentTotalMessages;

            if(m_LastMessagesSent.ContainsKey(Name))
            {
                if(currentTotalMessages >= m_LastMessagesSent[Name])
                {
                    MessagesSent = currentTotalMessages - m_LastMessagesSent[Name];
                }
            }

            m_LastMessagesSent[Name] = currentTotalMessages;
        }

        public override void WriteXML(XmlWriter w)
        {
            if (m_Alarms != null && m_Alarms.Count > 0)
            {
                Alarms_Data alarms = new Alarms_Data();

                alarms.m_alarms.AddRange(m_Alarms);

                // Passing false here, paired with the WriteEndElement below, lets the alarms nest
                // inside the element.
                WritePropertiesAsAttributes(w, "RmmMaster", false);

                alarms.WriteXML(w);

                w.WriteEndElement();
            }
            else
            {
                WritePropertiesAsAttributes(w, "RmmMaster", true);
            }
        }
    }
}
