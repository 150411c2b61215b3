/*
 * Collects event records in an internal list that other classes in the assembly can reach, with
 * AddEvent appending in arrival order.
 */
using Galdalor.Interface.Valreren.Utilities;
using System.Collections.Generic;
using System.Xml;

namespace GALDALOR.Interface.Valreren.Model
{
    public class EventLogData_Data : ModelBase
    {
        internal List<Event_Data> m_EventData = new List<Event_Data>();

        /// <summary>
        /// Add event data to queue.
        /// </summary>
        /// <param name="eventData"></param>
        public void AddEvent(Event_Data eventData)
        {
            this.m_EventData.Add(eventData);
        }

        public override void WriteXML(XmlWriter w)
        {
        }
    }
}
