/*
 * Forms the outermost Log element. It writes its GeneratedUTC attribute, nests the
 * VALREREN6LogData child when one has been set, and then closes the element. The false flag goes
 * with the WriteEndElement here, because the child must be written before Log is closed.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace GALDALOR.Interface.Valreren.Model
{
    /// <summary>
    /// Outermost Log element, which wraps the VALREREN6 data.
    /// </summary>
    public class Log_Data: ModelBase
    {
        internal VALREREN6LogData_Data m_Valreren6LogData = null;

        // Attributes
        protected DateTime m_GeneratedUTC;

        /// <summary>
        /// Reads as DateTime.MinValue until it is assigned.
        /// </summary>
        public DateTime GeneratedUTC { get { return m_GeneratedUTC; } set { m_GeneratedUTC = value; } }

        public void SetValreren6LogData(VALREREN6LogData_Data logData)
        {
            m_Valreren6LogData = logData;
        }
        public VALREREN6LogData_Data GetValreren6Logdata()
        {
            return m_Valreren6LogData;
        }
        
        public override void WriteXML(XmlWriter w)
        {
            // Write all own public properties as attributes
            WritePropertiesAsAttributes(w, "Log", false);

            if (m_Valreren6LogData != null)
            {
                m_Valreren6LogData.WriteXML(w);
            }

            w.WriteEndElement();
        }
    }
}
