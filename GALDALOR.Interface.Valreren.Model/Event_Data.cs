/*
 * Model type whose WriteXML writes nothing to the writer, so an instance adds no XML.
 */
using System.Xml;
using System.Xml.Serialization;

namespace GALDALOR.Interface.Valreren.Model
{
    public class Event_Data : ModelBase
    {
        public override void WriteXML(XmlWriter w)
        {
          
        }
    }
}
