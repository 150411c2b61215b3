using Galdalor.Interface.Valreren.Utilities;
using System.Xml;

namespace GALDALOR.Interface.Valreren.Model
{
    /// <summary>
    /// This is the system-wide section, with no attributes of its own. Each part is written only if
    /// it has been set.
    /// </summary>
    public class System_Data : ModelBase
    {
        /// <summary>
        /// Contains overall stats about the polling, through a Valreren controller
        /// </summary>
        internal Diagnostics_Data m_Diagnostics;

        /// <summary>
        /// Contains the overall physical geography of communicated equipment,
        /// including RS2LANs and RMMMasters
        /// </summary>
        internal Equipment_Data m_Equipment;

        /// <summary>
        /// Likely contains OCP import data, if it exists.
        /// Can determine container sizes and commodities
        /// </summary>
        internal PlanningDataImport_Data m_PlanningData;

        /// <summary>
        /// Supposedly contains the lists of all MasterGroups that the
        /// Valreren controller is polling
        /// </summary>
        internal MasterGroups_Data m_MasterGroups;

        /// <summary>
        /// Any system alarms, such as defrost
        /// </summary>
        internal Alarms_Data m_Alarms;

        public void SetDiagnosticsData(Diagnostics_Data diag)
        {
            this.m_Diagnostics = diag;
        }

        public void SetEquipmentData(Equipment_Data equip)
        {
            this.m_Equipment = equip;
        }

        public void SetPlanningImportData(PlanningDataImport_Data planning)
        {
            this.m_PlanningData = planning;
        }

        public void SetMasterGroupsData(MasterGroups_Data masterGroups)
        {
            this.m_MasterGroups = masterGroups;
        }

        public void SetAlarms(Alarms_Data alarms)
        {
            this.m_Alarms = alarms;
        }

        public override void WriteXML(XmlWriter w)
        {
            // Written directly rather than through WritePropertiesAsAttributes, so System never
            // gets any attributes from its properties.
            w.WriteStartElement("System");

            // Children are always written in this order: diagnostics, equipment, planning import,
            // master groups, alarms.
            if (this.m_Diagnostics != null) this.m_Diagnostics.WriteXML(w);
            if (this.m_Equipment != null) this.m_Equipment.WriteXML(w);
            if (this.m_PlanningData != null) this.m_PlanningData.WriteXML(w);
            if (this.m_MasterGroups != null) this.m_MasterGroups.WriteXML(w);
            // Unlike the other parts, alarms are also skipped when the list inside is empty. This
            // assumes m_alarms itself is never null.
            if (this.m_Alarms != null && this.m_Alarms.m_alarms.Count > 0) this.m_Alarms.WriteXML(w);

            w.WriteEndElement();
        }
    }
}
