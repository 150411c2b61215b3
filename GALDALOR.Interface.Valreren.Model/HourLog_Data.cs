/*
 * Builds one HourLog element in this order: its own attributes (log time, GUID, sequence number),
 * then an optional System child, then one child per container in list order, then the closing tag.
 * It passes false to the attribute helper because it writes children and calls WriteEndElement
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace GALDALOR.Interface.Valreren.Model
{
    public class HourLog_Data:ModelBase
    {
        // Child elements
        internal System_Data m_SystemData = null;
        internal List<ContainerData_Data> m_Containers = new List<ContainerData_Data>();

        // Attributes
        protected DateTime m_LogTimeUTC;
        protected Guid m_HourLogGuid;
        protected Int64 m_SeqNo;

        public DateTime LogTimeUTC { get { return m_LogTimeUTC; } set { m_LogTimeUTC = value; } }
        public Guid HourLogGuid { get { return m_HourLogGuid; } set { m_HourLogGuid = value; } }
        public Int64 SeqNo { get { return m_SeqNo; } set { m_SeqNo = value; } }

        public void SetSystemData(System_Data systemData)
        {
            m_SystemData = systemData;
        }

        public void AddContainer(ContainerData_Data cont)
        {
            m_Containers.Add(cont);
        }

        /// <summary>
        /// Stores the caller's list reference rather than a copy, so later changes the caller makes
        /// to that list appear in the output. WriteXML tolerates a null list, but a later
        /// AddContainer would then throw NullReferenceException.
        /// </summary>
        public void SetContainers(List<ContainerData_Data> conts)
        {
            m_Containers = conts;
        }
        
        public override void WriteXML(XmlWriter w)
        {
            // Write all own public properties as attributes
            WritePropertiesAsAttributes(w, "HourLog", false);

            if (m_SystemData != null)
            {
                m_SystemData.WriteXML(w);
            }

            if (m_Containers != null && m_Containers.Count > 0)
            {
                foreach (ContainerData_Data cont in m_Containers)
                {
                    cont.WriteXML(w);
                }
            }

            w.WriteEndElement();
        }
    }
}
