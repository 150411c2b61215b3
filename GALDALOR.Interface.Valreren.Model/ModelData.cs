/*
 * Three model types write themselves to XML by overriding WriteXML from ModelBase, each putting
 * its properties as attributes on one named element through WritePropertiesAsAttributes. The
 * boolean passed to that helper is true when the element gets no children. When it is false, the
 * caller writes child content and then closes the element itself with WriteEndElement. RS2LAN
 * nests its alarms, PlanningDataImport nests the raw import file, and PlanningData writes nothing
 * without a location.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace GALDALOR.Interface.Valreren.Model
{
    public class Rs2Lan_Data : ModelBase
    {
        public string Name { get; set; }
        public byte NetworkNo { get; set; }
        public byte NodeNo { get; set; }
        public bool Online { get; set; }
        public string UsersDescription { get; set; }
        public string IP { get; set; }
        public int Port { get; set; }
        public byte RMMMastersServed { get; set; }
        /// <summary>
        /// A public field that can be replaced, including with null, so WriteXML checks for null
        /// before counting.
        /// </summary>
        public List<Alarm_Data> m_Alarms = new List<Alarm_Data>();
        public override void WriteXML(XmlWriter w)
        {
            // A null or empty list gives a single self-closed RS2LAN element with no alarm
            // children.
            if (m_Alarms != null && m_Alarms.Count > 0)
            {
                // The alarms are copied into an Alarms_Data wrapper, which writes the nested alarm
                // XML inside the still-open RS2LAN element.
                Alarms_Data alarms = new Alarms_Data();
                alarms.m_alarms.AddRange(m_Alarms);
                WritePropertiesAsAttributes(w, "RS2LAN", false);
                alarms.WriteXML(w);
                w.WriteEndElement();
            }
            else
            {
                WritePropertiesAsAttributes(w, "RS2LAN", true);
            }
        }
    }
    public class PlanningData_Data : ModelBase
    {
        public double? ExpTempSetpoint { get; set; }
        public double? ExpFreshAirExchRel { get; set; }
        public double? ExpFreshAirExchAbs { get; set; }
        public double? ExpHumidity { get; set; }
        public double? ExpO2 { get; set; }
        public double? ExpCO2 { get; set; }
        public long? ExpDefrostIntervalMs { get; set; }
        public string LocationOnSite { get; set; }
        public string Inbound { get; set; }
        public string Outbound { get; set; }
        public string Note { get; set; }
        public string NatureOfCargo { get; set; }
        public string Size { get; set; }
        public string ClientCode { get; set; }
        public string ExpFanSetting { get; set; }
        public string Drain { get; set; }
        public string BulbMode { get; set; }
        public double? DefrostTemp { get; set; }
        public override void WriteXML(XmlWriter w)
        {
            // An import row whose location is null, empty or whitespace writes no element at all.
            if (!string.IsNullOrWhiteSpace(LocationOnSite))
                WritePropertiesAsAttributes(w, "PlanningData", true);
        }
    }
    public class PlanningDataImport_Data : ModelBase
    {
        public DateTime? ImportTime_UTC { get; set; }
        public int ContsCreated { get; set; }
        public int ContsUpdated { get; set; }
        public int ContsDeleted { get; set; }
        public int ContsIgnored { get; set; }
        public int ContsRejected { get; set; }
        public string StrictnessUsed { get; set; }
        public string LocationRequirementsUsed { get; set; }
        public string BadSetpointResultUsed { get; set; }
        public string CurrentStatus { get; set; }
        public string JobStatus { get; set; }
        public string FailureDescription { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// Holds the array reference passed to SetLoadFileBytes.
        /// </summary>
        internal byte[] m_LoadFileBytes = null;
        public void SetLoadFileBytes(byte[] bytes) => m_LoadFileBytes = bytes;
        public override void WriteXML(XmlWriter w)
        {
            if (m_LoadFileBytes != null)
            {
                WritePropertiesAsAttributes(w, "PlanningDataImport", false);
                w.WriteStartElement("ImportFileBytes");
                // The whole array is written as base64 text. An empty array still gives an empty
                // ImportFileBytes element.
                w.WriteBase64(m_LoadFileBytes, 0, m_LoadFileBytes.Length);
                w.WriteEndElement();
                // This second end closes PlanningDataImport, after the first one closed
                // ImportFileBytes.
                w.WriteEndElement();
            }
            else
            {
                WritePropertiesAsAttributes(w, "PlanningDataImport", true);
            }
        }
    }
}
