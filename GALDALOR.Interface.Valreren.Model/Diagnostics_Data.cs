/*
 * Carries four counters and writes them as attributes of a Diagnostics element, with no child
 * elements. Only HoursAtSea is nullable. The other three are plain ints that read as 0 when never
 * set, so an unset count cannot be told apart from a real zero.
 */
using System.Xml;
using System.Xml.Serialization;

namespace GALDALOR.Interface.Valreren.Model
{
    public class Diagnostics_Data : ModelBase
    {
        // Attributes
        protected int m_ContainerCount; 
        protected int m_PlannedContainersCount;
        protected int? m_HoursAtSea = null;
        protected int m_HoursSinceRestart;

        public int ContainerCount { get { return m_ContainerCount; } set { m_ContainerCount = value; } }
        public int PlannedContainersCount { get { return m_PlannedContainersCount; } set { m_PlannedContainersCount = value; } }
        public int? HoursAtSea { get { return m_HoursAtSea; } set { m_HoursAtSea = value; } }
        public int HoursSinceRestart { get { return m_HoursSinceRestart; } set { m_HoursSinceRestart = value; } }

        public override void WriteXML(XmlWriter w)
        {
            // Write all own public properties as attributes
            WritePropertiesAsAttributes(w, "Diagnostics", true);
        }
    }
}
