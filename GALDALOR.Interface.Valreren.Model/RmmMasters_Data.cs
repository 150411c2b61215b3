/*
 * Gathers RMM master records and writes them, in insertion order, as children of one RMMMasters
 * element.
 */
using System.Collections.Generic;
using System.Xml;

namespace GALDALOR.Interface.Valreren.Model
{
    public class RmmMasters_Data : ModelBase
    {
        // plugins can only target subclasses of RmmMaster_Data
        internal List<RmmMaster_Data> m_RmmMasters = new List<RmmMaster_Data>();

        public void AddRmmMaster(RmmMaster_Data rmmMaster)
        {
            this.m_RmmMasters.Add(rmmMaster);
        }

        public List<RmmMaster_Data> GetRmmMasters()
        {
            // Returns the live list, so changes made through it show up in the next WriteXML.
            return this.m_RmmMasters;
        }

        public override void WriteXML(XmlWriter w)
        {
            // With no masters nothing is written, not even an empty RMMMasters element.
            if (this.m_RmmMasters != null && this.m_RmmMasters.Count > 0)
            {
                w.WriteStartElement("RMMMasters");

                foreach (RmmMaster_Data rmmMaster in this.m_RmmMasters)
                {
                    rmmMaster.WriteXML(w);
                }

                w.WriteEndElement();
            }
        }
    }
}
