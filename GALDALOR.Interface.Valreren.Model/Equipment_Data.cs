/*
 * Writes an Equipment element that wraps the RmmMasters and Rs2Lans child data, in that order.
 * Each child is written only when its setter has supplied a non-null object, so with neither set
 * the element is empty.
 */
using System.Xml;
using System.Xml.Serialization;

namespace GALDALOR.Interface.Valreren.Model
{
    public class Equipment_Data:ModelBase
    {
        internal RmmMasters_Data m_RmmMasters = null;
        internal Rs2Lans_Data m_Rs2Lans = null; 

        /// <summary>
        /// Replaces any earlier value. Passing null drops this child from the output.
        /// </summary>
        public void SetRmmMasters(RmmMasters_Data rmmMasters)
        {
            m_RmmMasters = rmmMasters;
        }
        public void SetRs2Lans(Rs2Lans_Data rs2lans)
        {
            m_Rs2Lans = rs2lans;
        }

        public override void WriteXML(XmlWriter w)
        {
            w.WriteStartElement("Equipment");

            if (m_RmmMasters != null)
            {
                m_RmmMasters.WriteXML(w);
            }
            if (m_Rs2Lans != null)
            {
                m_Rs2Lans.WriteXML(w);
            }

            w.WriteEndElement();
        }
    }
}
