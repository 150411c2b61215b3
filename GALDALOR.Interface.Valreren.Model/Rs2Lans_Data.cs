/*
 * Gathers Rs2Lan records and writes each one, in insertion order, inside a single RS2LANs element.
 */
using Galdalor.Interface.Valreren.Utilities;
using System.Collections.Generic;
using System.Xml;

namespace GALDALOR.Interface.Valreren.Model
{
    public class Rs2Lans_Data : ModelBase
    {
        // plugins can only target subclasses of Rs2Lan_Data
        internal List<Rs2Lan_Data> m_Rs2Lans = new List<Rs2Lan_Data>();

        public void AddRs2Lan(Model.Rs2Lan_Data rs2lan)
        {
            this.m_Rs2Lans.Add(rs2lan);
        }

        public List<Model.Rs2Lan_Data> GetRs2Lans()
        {
            // Hands out the list itself, not a copy, so edits through it change what WriteXML
            // later writes.
            return this.m_Rs2Lans;
        }

        public override void WriteXML(XmlWriter w)
        {
            // An empty list produces no output at all, and the wrapper element carries no
            // attributes.
            if (this.m_Rs2Lans != null && this.m_Rs2Lans.Count > 0)
            {
                w.WriteStartElement("RS2LANs");

                foreach (Model.Rs2Lan_Data rs2lan in this.m_Rs2Lans)
                {
                    rs2lan.WriteXML(w);
                }

                w.WriteEndElement();
            }
        }
    }
}
