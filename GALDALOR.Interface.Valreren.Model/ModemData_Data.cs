/*
 * Holds three modem description strings and writes them as attributes of a ModemData element with
 * no children. Each field starts as null and keeps that value until its setter is called.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace GALDALOR.Interface.Valreren.Model
{
    public class ModemData_Data : ModelBase
    {
        // Attributes
        protected string m_ModemType = null;
        protected string m_ModemTypeName = null;
        protected string m_ModemSerialNo = null;
        
        public string ModemType { get { return m_ModemType; } set { m_ModemType = value; } }
        public string ModemTypeName { get { return m_ModemTypeName; } set { m_ModemTypeName = value; } }
        public string ModemSerialNo { get { return m_ModemSerialNo; } set { m_ModemSerialNo = value; } }

        public override void WriteXML(XmlWriter w)
        {
            WritePropertiesAsAttributes(w, "ModemData", true);
       }
    }
}
