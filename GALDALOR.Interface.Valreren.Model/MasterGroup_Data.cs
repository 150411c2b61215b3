/*
 * Model type whose WriteXML is empty, so it emits no XML.
 */
using System.Xml;
using System.Xml.Serialization;

namespace GALDALOR.Interface.Valreren.Model
{
    public class MasterGroup_Data: ModelBase
    {
        public override void WriteXML(XmlWriter w)
        {
        }
    }
}
