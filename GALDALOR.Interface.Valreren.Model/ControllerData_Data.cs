/*
 * Carries a controller's ID, software, clock time and serial number and writes them as the
 * attributes of one ControllerData element.
 */
using Galdalor.Interface.Valreren.Utilities;
using System;
using System.Xml;

namespace GALDALOR.Interface.Valreren.Model
{
    public class ControllerData_Data : ModelBase
    {
        private string m_ControllerID;
        public string ControllerID
        {
            get { return this.m_ControllerID; }
            set { this.m_ControllerID = value; }
        }

        private string m_ControllerSw;
        public string ControllerSw
        {
            get { return this.m_ControllerSw; }
            set { this.m_ControllerSw = value; }
        }

        /// <summary>
        /// When set, ModelBase writes this time in round-trip "o" format; null drops the attribute.
        /// </summary>
        private DateTime? m_ControllerTime;
        public DateTime? ControllerTime
        {
            get { return this.m_ControllerTime; }
            set { this.m_ControllerTime = value; }
        }

        private string m_ControllerSerialNo;
        public string ControllerSerialNo
        {
            get { return this.m_ControllerSerialNo; }
            set { this.m_ControllerSerialNo = value; }
        }

        /// <summary>
        /// Only the four public properties become attributes, and any that are null are omitted;
        /// with all four null the element is written with no attributes.
        /// </summary>
        public override void WriteXML(XmlWriter w)
        {
            // Note: This element must be written as self-closing
            base.WritePropertiesAsAttributes(w, "ControllerData", true);
        }
    }
}
