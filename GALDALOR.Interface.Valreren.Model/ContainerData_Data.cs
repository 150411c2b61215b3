/*
 * Holds one container's ID and last-update source and time, plus optional measured, planning,
 * power line, controller and modem sections and a list of alarms, and writes them as one
 * ContainerData XML element. Sections and alarms are filled through the Set and Add methods, in
 * any order, before WriteXML runs. WriteXML turns the three public properties into attributes
 * through ModelBase reflection, nests each non-null section as a child element in a fixed order,
 * and then closes the element itself.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace GALDALOR.Interface.Valreren.Model
{
    public class ContainerData_Data : ModelBase
    {
        // plugins can only target subclasses of ContainerData
        internal MeasuredData_Data m_MeasuredData = null;
        internal PlanningData_Data m_PlanningData = null;
        internal PowerLineData_Data m_PowerLineData = null;
        internal ControllerData_Data m_ControllerData = null;
        internal ModemData_Data m_ModemData = null;
        internal List<Alarm_Data> m_Alarms = new List<Alarm_Data>();

        private string m_ContainerID = null;
        /// <summary>
        /// Only these three public properties become ContainerData attributes; the internal section
        /// fields are not properties, so reflection skips them.
        /// </summary>
        public string ContainerID
        {
            get { return this.m_ContainerID; }
            set { this.m_ContainerID = value; }
        }
        private string m_LastUpdateSource = null;
        public string LastUpdateSource
        {
            get { return this.m_LastUpdateSource; }
            set { this.m_LastUpdateSource = value; }
        }
        private DateTime? m_LastUpdateTime_UTC = null;
        public DateTime? LastUpdateTime_UTC
        {
            get { return this.m_LastUpdateTime_UTC; }
            set { this.m_LastUpdateTime_UTC = value; }
        }

        public void SetMeasuredData(MeasuredData_Data measuredData)
        {
            this.m_MeasuredData = measuredData;
        }

        public void SetPlanningData(PlanningData_Data planningData)
        {
            this.m_PlanningData = planningData;
        }

        public void SetPowerlineData(PowerLineData_Data powerlineData)
        {
            this.m_PowerLineData = powerlineData;
        }

        public void SetControllerData(ControllerData_Data controllerData)
        {
            this.m_ControllerData = controllerData;
        }

        public void SetModemData(ModemData_Data modemData)
        {
            this.m_ModemData = modemData;
        }

        public void AddContainerAlarm(Alarm_Data containerAlarm)
        {
            // SetAlarms can store null, so the list is recreated before adding.
            if (this.m_Alarms == null) this.m_Alarms = new List<Alarm_Data>();
            this.m_Alarms.Add(containerAlarm);
        }

        public void SetAlarms(List<Alarm_Data> alarms)
        {
            // Keeps the caller's list itself, not a copy, so a later AddContainerAlarm also adds
            // to that list.
            this.m_Alarms = alarms;
        }

        public override void WriteXML(XmlWriter w)
        {

            // Passing false leaves ContainerData open so the sections below nest inside it; the
            // WriteEndElement at the end closes it.
            base.WritePropertiesAsAttributes(w, "ContainerData", false);

            
            if (this.m_MeasuredData != null) this.m_MeasuredData.WriteXML(w);
            if (this.m_PlanningData != null) this.m_PlanningData.WriteXML(w);
            if (this.m_PowerLineData != null) this.m_PowerLineData.WriteXML(w);
            if (this.m_ControllerData != null) this.m_ControllerData.WriteXML(w);
            if (this.m_ModemData != null) this.m_ModemData.WriteXML(w);

            // A null or empty alarm list writes no alarms element.
            if (this.m_Alarms != null && this.m_Alarms.Count > 0)
            {
                Alarms_Data alarms = new Alarms_Data();
                alarms.m_alarms.AddRange(this.m_Alarms);
                alarms.WriteXML(w);
            }

            w.WriteEndElement();
        }
    }
}
