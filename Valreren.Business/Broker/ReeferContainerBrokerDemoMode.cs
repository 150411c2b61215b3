/*
 * Simulates a fleet of reefer containers for demo mode. MakeDemoContainers fills an empty broker
 * list with one container per 40-foot position in the container plan. StartUpdateData then starts
 * a timer that refreshes one container per tick in round-robin order. Each refresh writes random
 * setpoint, measurement, status and optionally alarm values back through UpdateDatapointValue and
 * AlarmBroker. The simulation flags, random source, ID counter and round-robin cursor are static,
 * so every instance shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Valreren.Business.Slaves;
using Valreren.Utilities.Collections;
using Valreren.Framework.Business.Interfaces;
using System.Threading;
using System.Diagnostics;
using Valreren.Business.Broker;
using Valreren.Framework.Utilities;
using ContainerPlanModel;

namespace Valreren.Business.Broker
{
    public class ReeferContainerBrokerDemoMode
    {
        #region Demo mode members
        /// <summary>
        /// Static, so toggling it on any instance changes data simulation for all of them;
        /// UpdateContainer reads it on every tick.
        /// </summary>
        private static bool m_DataSimulationEnabled = true;
        /// <summary>
        /// Internal and static, so code outside this class can read it. It is checked both in
        /// UpdateContainer and inside UpdateTemperatures, where it enables the occasional +5
        /// offsets.
        /// </summary>
        internal static bool m_AlarmSimulationEnabled = false;

        /// <summary>
        /// One shared generator for every random choice in this class, apart from the unused local
        /// in MakeDemoContainers.
        /// </summary>
        private static Random rnd = new Random();
        /// <summary>
        /// Counter behind CreateContID; it only increases, so IDs stay distinct within one process
        /// run.
        /// </summary>
        private static int ContainerSerial = 1;
        /// <summary>
        /// True only while MakeDemoContainers runs its two initial updates per container, so
        /// UpdateContainer raises no alarms on containers not yet in the broker list.
        /// </summary>
        private static bool m_InCreationPhase = false;

        /// <summary>
        /// Round-robin cursor. It starts at -1 so the first increment in PickNextContainerToUpdate
        /// selects index 0.
        /// </summary>
        private static int m_LastDemoContUpdated = -1;

        private static bool Ongoing = false;
        private delegate void ContainerScopeHandler(ReeferContainer r);

        #endregion // Demo mode members
        #region Demo mode private members

        /// <summary>
        /// The broker's shared list that demo containers are added to and picked from; its lock
        /// object guards index access.
        /// </summary>
        private readonly BusinessObjectList<IReeferContainer> brokerObjects_;
        private readonly IStatistics m_Statistics;
        /// <summary>
        /// Held in a field so the timer stays referenced while its callbacks keep firing.
        /// </summary>
        private System.Threading.Timer updateDataTimer_;
        /// <summary>
        /// Cleared once the cursor first wraps around to the start of the list.
        /// </summary>
        private bool m_FirstRound = true;
        #endregion
        #region Demo mode constructor
        internal ReeferContainerBrokerDemoMode(BusinessObjectList<IReeferContainer> brokerObjects, IStatistics statistics)
        {
            brokerObjects_ = brokerObjects;
            m_Statistics = statistics;
        }
        #endregion // Demo mode constructor
        #region Demo mode public methods
        /// <summary>
        /// Flips the shared flag and returns the new state, so the caller learns whether data
        /// simulation is now on.
        /// </summary>
        internal bool ToggleDataSimulation()
        {
            m_DataSimulationEnabled = !m_DataSimulationEnabled;
            return m_DataSimulationEnabled;
        }

        /// <summary>
        /// Same pattern as ToggleDataSimulation, for the alarm flag used by UpdateContainer and
        /// UpdateTemperatures.
        /// </summary>
        internal bool ToggleAlarmSimulation()
        {
            m_AlarmSimulationEnabled = !m_AlarmSimulationEnabled;
            return m_AlarmSimulationEnabled;
        }
        #endregion // Demo mode public methods
        #region Demo mode
        /// <summary>
        /// Builds the ID before incrementing the serial. With the serial at 1 it returns
        /// "DEMO1000002", and the next call returns "DEMO1000003".
        /// </summary>
        private string CreateContID()
        {
            string genID = "DEMO" + (1000000 + ContainerSerial + 1);
            ContainerSerial++;
            return genID;
        }

        private float CreateExpSetpoint()
        {
            // The upper bound of Next is exclusive, so this yields whole degrees from -25 to 10.
            return rnd.Next(-25, 11);
        }

        private IReeferContainer CreateDemoContainer(string location)
        {
            bool existing;
            // A fresh Guid is passed on each call, and the generated ID goes with it; existing is
            // not used afterwards.
            ReeferContainer r = brokerObjects_.GetNewOrExistingOutsideList<ReeferContainer>(Guid.NewGuid(), out existing, CreateContID());
            r.UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_Temperature, CreateExpSetpoint());
            // Next(0, 100) gives 0 to 99; UpdateTemperatures later reads this value as the base
            // for humidity.
            r.UpdateDatapointValue(ContainerDataPoint.ContainerWeightInKilograms, (float)rnd.Next(0, 100));
            // This value is later read back as the base for the O2 measurement.
            r.UpdateDatapointValue(ContainerDataPoint.ClassTemperatureInDegreesCelcius, (float)rnd.Next(0, 100));
            // An empty location skips the location datapoint, so such a container keeps no
            // position.
            if (location != "")
                r.UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_Location, location);
            r.UpdateDatapointValue(ContainerDataPoint.PlugStatus, true);
            return r;
        }

        /// <summary>
        /// Runs only when the broker list is empty, so calling it again after containers exist does
        /// nothing.
        /// </summary>
        internal void MakeDemoContainers() // used with Demo mode = true
        {
            Random rnd = new Random();

            // Create containers if none exists
            if (brokerObjects_.Count == 0)
            {
                m_InCreationPhase = true;
                string loc;

                // Each dictionary entry holds a list of position strings; every position becomes
                // one container.
                ContainerPlan allContainers = ContainerPlanBroker.Instance.GetContainerPlan();

                Dictionary<string, List<string>> containerPositions = allContainers.AllLocations_40feet;

                List<IReeferContainer> containerList = new List<IReeferContainer>();

                // The outer loop walks the per-bay lists and the inner loop walks the positions
                // within each bay.
                foreach (List<string> a in containerPositions.Values)
                {
                    int containersInBay = a.Count;

                    for (int i = 0; i < containersInBay; i++) // level loop
                    {
                        loc = a[i];

                        IReeferContainer reefercont = (CreateDemoContainer(loc));

                        if (reefercont != null) containerList.Add(reefercont);
                    }
                }

                // All containers are built before any is updated or added, so the broker list
                // stays empty until this loop runs.
                foreach (IReeferContainer r in containerList)
                {
                    // The first call finds no controller type and only assigns one. The second
                    // call sees the type and fills temperatures and status, so each container has
                    // data when it is added.
                    UpdateContainer(r); // twice on purpose!
                    UpdateContainer(r);
                    brokerObjects_.AddNewlyCreatedObject(r);
                }
                m_InCreationPhase = false;
            }
        }

        private void UpdateControllerType(IReeferContainer r)
        {
            Valreren.Framework.Business.Interfaces.ReeferControllerType type;
            // Next(100) < 3 hits 3 of the 100 values 0 to 99, which gives about 3% None.
            if (rnd.Next(100) < 3)
                type = ReeferControllerType.None; // 3% of the containers get no controller type
            else
            {
                // Rejection sampling: values are drawn uniformly from all enum members until one
                // is not None. This stops as long as the enum has any member other than None.
                ReeferControllerType[] vals = (ReeferControllerType[])Enum.GetValues(typeof(ReeferControllerType));
                type = vals[rnd.Next(vals.Length)];
                while (type == ReeferControllerType.None) // avoid to get 'None' in the rest
                    type = vals[rnd.Next(vals.Length)];
            }
            (r as Valreren.Business.Slaves.ReeferContainer).UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerType, type);
        }

        /// <summary>
        /// Moves temp by a random amount in [0, maxDelta), up or down with equal odds. For example,
        /// temp -18 with maxDelta 2 lands between -20 and -16, with -16 reachable only by the
        /// downward branch at zero delta.
        /// </summary>
        private double CalcTemp(double temp, double maxDelta)
        {
            double delta = rnd.NextDouble() * maxDelta;
            if (rnd.Next(0, 2) == 0)
                return temp + delta;
            return temp - delta;
        }

        private void UpdateTemperatures(IReeferContainer r)
        {
            // The expected setpoint written by CreateDemoContainer is the base for every
            // temperature below.
            object tempExpSP = r.GetDataPointValue(ContainerDataPoint.Generic_LoadData_Temperature);
            double expSP = 0.1234;
            if(null == tempExpSP)
            {
                expSP = 0.5678;
            }
            else
            {
                expSP = (double)tempExpSP;
            }

            double setp;
            // With alarm simulation on, Next(2000) equals 13 with a 1 in 2000 chance, and the
            // setpoint is then pushed 5 degrees above the expected one.
            if (m_AlarmSimulationEnabled && rnd.Next(2000) == 13)
            {
                setp = expSP + 5.0;
            }
            else
                setp = expSP;
            (r as ReeferContainer).UpdateDatapointValue(ContainerDataPoint.Generic_Setpoint_Temperature, setp, UpdateSource.Ems);
            // The variable is reused. Humidity is based on the ContainerWeightInKilograms
            // datapoint and falls back to 50 when that is null.
            tempExpSP = r.GetDataPointValue(ContainerDataPoint.ContainerWeightInKilograms);
            double expHum = 50;
            if (null != tempExpSP)
                expHum = (double)tempExpSP;
            double exphum;
            if (m_AlarmSimulationEnabled && rnd.Next(2000) == 13)
            {
                // The offset goes up below 95 and down otherwise. A base of 97 therefore gives 92,
                // not 102.
                if (expHum < 95)
                    exphum = expHum + 5.0;
                else
                    exphum = expHum - 5.0;
            }
            else
                exphum = expHum;
            (r as ReeferContainer).UpdateDatapointValue(ContainerDataPoint.Generic_LoadData_Humidity, exphum, UpdateSource.Ems);

            // The O2 value is based on the ClassTemperatureInDegreesCelcius datapoint, with the
            // same fallback of 50 and the same ±5 rule as humidity.
            tempExpSP = r.GetDataPointValue(ContainerDataPoint.ClassTemperatureInDegreesCelcius);
            double o2lev = 50;
            if (null != tempExpSP)
                o2lev = (double)tempExpSP;
            double o2le;
            if (m_AlarmSimulationEnabled && rnd.Next(2000) == 13)
            {
                if (o2lev < 95)
                    o2le = o2lev + 5.0;
                else
                    o2le = o2lev - 5.0;
            }
            else
                o2le = o2lev;
            (r as ReeferContainer).UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_O2, o2le, UpdateSource.Ems);
            (r as ReeferContainer).UpdateDatapointValue(ContainerDataPoint.PlugStatus, true);
            double dataValue1;

            // Each sensor value is drawn separately around the possibly offset setpoint. Supply
            // may stray up to 2 degrees, return up to 1, and the others up to 1.5.
            dataValue1 = CalcTemp(setp, 2.0);
            (r as ReeferContainer).UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_SupplyTemp, dataValue1, UpdateSource.Ems);

            double dataValue2;
            dataValue2 = CalcTemp(setp, 1.0);
            (r as ReeferContainer).UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_ReturnTemp, dataValue2, UpdateSource.Ems);

            double dataValue3;
            dataValue3 = CalcTemp(setp, 1.5);
            (r as ReeferContainer).UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_AmbientTemp, dataValue3, UpdateSource.Ems);
            dataValue3 = CalcTemp(setp, 1.5);
            (r as ReeferContainer).UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_Return2Sensor, dataValue3, UpdateSource.Ems);
            dataValue3 = CalcTemp(setp, 1.5);
            (r as ReeferContainer).UpdateDatapointValue(ContainerDataPoint.RemoteTemperature, dataValue3, UpdateSource.Ems);

            // function status
            string func = "Normal";
            // UpdateContainer only calls this method after it has found this datapoint, so dp is
            // not null here.
            IDataPoint dp = r.GetDataPoint(ContainerDataPoint.Generic_General_ControllerType);
            ReeferControllerType ctype = (ReeferControllerType)(dp.ObjectValue);
            // Any type whose name contains "Carrier" is handled here, ahead of the switch below.
            if (ctype.ToString().Contains("Carrier"))
            {
                // Next(11) gives 0 to 10: Defrosting for 2 of 11, Cooling for 4, Heating for 1.
                // Values 7 to 10 leave "Normal", so Normal comes up for 4 of 11.
                switch (rnd.Next(11))
                {
                    case 0:
                    case 1:
                        func = "Defrosting";
                        break;
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                        func = "Cooling";
                        break;
                    case 6:
                        func = "Heating";
                        break;
                }
            }
            else
            {
                switch (ctype)
                {
                    // Temperature controller
                    case Valreren.Framework.Business.Interfaces.ReeferControllerType.TemperaturecontrollerCarrier16:
                    case Valreren.Framework.Business.Interfaces.ReeferControllerType.TemperaturecontrollerCarrier2:
                    case Valreren.Framework.Business.Interfaces.ReeferControllerType.TemperaturecontrollerCarrier3:
                    case Valreren.Framework.Business.Interfaces.ReeferControllerType.TemperaturecontrollerCarrier4:
                    case Valreren.Framework.Business.Interfaces.ReeferControllerType.TemperaturecontrollerCarrier5:
                    case Valreren.Framework.Business.Interfaces.ReeferControllerType.TemperaturecontrollerStar:
                    case Valreren.Framework.Business.Interfaces.ReeferControllerType.TemperaturecontrollerThermoKing:
                    case Valreren.Framework.Business.Interfaces.ReeferControllerType.TemperaturecontrollerIntermodal:
                    case Valreren.Framework.Business.Interfaces.ReeferControllerType.TemperaturecontrollerIntermodalLiner:
                        // Default for this group. Next(25) gives 0 to 24, and only 0 to 15 change
                        // it, so Full cool stays for 9 of 25 draws.
                        func = "Full cool";
                        switch (rnd.Next(25))
                        {
                            case 0:
                            case 1:
                                func = "Defrost";
                                break;
                            case 2:
                                func = "Modulation";
                                break;
                            case 3:
                                func = "Thermo off";
                                break;
                            case 4:
                                func = "Remote unit off";
                                break;
                            case 5:
                                func = "Unit off";
                                break;
                            case 6:
                                func = "Emgcy. stop";
                                break;
                            case 7:
                                func = "Emgcy. shut down";
                                break;
                            case 8:
                                func = "Manual check";
                                break;
                            case 9:
                                func = "Short PTI";
                                break;
                            case 10:
                                func = "Full PTI";
                                break;
                            case 11:
                                func = "Emgcy. stop in PTI";
                                break;
                            case 12:
                                func = "Stop in PTI";
                                break;
                            case 13:
                                func = "Heating";
                                break;
                            case 14:
                                func = "Non control";
                                break;
                            case 15:
                                func = "Elect. pwr. off";
                                break;
                        }
                        break;
                    // Atmosphere controller
                    case Valreren.Framework.Business.Interfaces.ReeferControllerType.AtmosphereController:
                    case Valreren.Framework.Business.Interfaces.ReeferControllerType.AtmosphereControllerSoftware:
                    case Valreren.Framework.Business.Interfaces.ReeferControllerType.AtmosphereControllerUnknown:
                        // Next(12) gives 0 to 11, and each of those maps to its own status, so
                        // "Normal" never survives this branch.
                        switch (rnd.Next(12))
                        {
                            case 0:
                                func = "Power off";
                                break;
                            case 1:
                                func = "Startup";
                                break;
                            case 2:
                                func = "Manual";
                                break;
                            case 3:
                                func = "PTI";
                                break;
                            case 4:
                                func = "Function Test";
                                break;
                            case 5:
                                func = "Alarm shutdown";
                                break;
                            case 6:
                                func = "Defrost";
                                break;
                            case 7:
                                func = "Heat max.";
                                break;
                            case 8:
                                func = "Heat reduced";
                                break;
                            case 9:
                                func = "Fan reduction";
                                break;
                            case 10:
                                func = "Modulation";
                                break;
                            case 11:
                                func = "Cool reduced";
                                break;
                            case 12:
                                func = "Cool max.";
                                break;
                        }
                        break;
                    // Combination controller
                    default:
                        // Next(8) gives 0 to 7, each with its own status. This covers every type
                        // not matched above, None included.
                        switch (rnd.Next(8))
                        {
                            case 0:
                                func = "Power off";
                                break;
                            case 1:
                                func = "Defrost";
                                break;
                            case 2:
                                func = "Alarm shutdown";
                                break;
                            case 3:
                                func = "Heat max";
                                break;
                            case 4:
                                func = "Heat reduced";
                                break;
                            case 5:
                                func = "Fan reduced";
                                break;
                            case 6:
                                func = "Modulation";
                                break;
                            case 7:
                                func = "Cool reduced";
                                break;
                            case 8:
                                func = "Cool max";
                                break;
                        }
                        break;
                }
            }
            (r as ReeferContainer).UpdateDatapointValue(ContainerDataPoint.DecodedStatus, func);

        }

        /// <summary>
        /// Returns the controller type's display string when the datapoint exists, otherwise the
        /// Ems creator name. It is passed as the alarm's generator.
        /// </summary>
        private string GeneratedBy(IReeferContainer r)
        {
            string creator = AlarmCreator.Ems.ToString();
            IDataPoint dp = r.GetDataPoint(ContainerDataPoint.Generic_General_ControllerType);
            if (dp != null)
                creator = dp.ValueString;
            return creator;
        }

        /// <summary>
        /// Each call first clears the three temperature alarms (10, 20, 30) on a container that has
        /// any alarms, then may raise them again.
        /// </summary>
        private void UpdateAlarms(IReeferContainer r)
        {
            // Clear alarms if any
            if (r.Alarms.Count > 0)
            {
                AlarmBroker.BusinessInstance.UpdateAlarm(AlarmGroupEnum.Temperature, 10, r, false, AlarmCreator.Ems, GeneratedBy(r));
                AlarmBroker.BusinessInstance.UpdateAlarm(AlarmGroupEnum.Temperature, 20, r, false, AlarmCreator.Ems, GeneratedBy(r));
                AlarmBroker.BusinessInstance.UpdateAlarm(AlarmGroupEnum.Temperature, 30, r, false, AlarmCreator.Ems, GeneratedBy(r));            
            }
            // New alarms are only raised while the statistics show fewer than 30. Then a 1 in 500
            // draw raises codes 10, 20 and 30 together.
            if (m_Statistics.NoOfAlarms < 30)
            {
                if (rnd.Next(500) == 7)
                {
                    int noOfAlarms = rnd.Next(1, 4);
                    noOfAlarms = 3;
                    for (int i = 0; i < noOfAlarms; i++)
                    {
                        if (i == 0)
                            AlarmBroker.BusinessInstance.UpdateAlarm(AlarmGroupEnum.Temperature, 10, r, true, AlarmCreator.Ems, GeneratedBy(r));
                        if (i == 1)
                            AlarmBroker.BusinessInstance.UpdateAlarm(AlarmGroupEnum.Temperature, 20, r, true, AlarmCreator.Ems, GeneratedBy(r));
                        if (i == 2)
                            AlarmBroker.BusinessInstance.UpdateAlarm(AlarmGroupEnum.Temperature, 30, r, true, AlarmCreator.Ems, GeneratedBy(r));            
                    }
                    
                }
            }
        }
        // Used in demonstration mode

        private void UpdateContainer(IReeferContainer r)
        {
            // A missing controller type means the container has not been updated yet. That call
            // only assigns the type, and data follows on the next update.
            IDataPoint dp = r.GetDataPoint(ContainerDataPoint.Generic_General_ControllerType);

            if (dp == null)
                UpdateControllerType(r);
            else
            {
                ReeferControllerType ctype = (ReeferControllerType)(dp.ObjectValue);

                // Containers given type None are never simulated further, so their temperatures
                // and status stay unset.
                if (ctype != ReeferControllerType.None)
                {
                    if (m_DataSimulationEnabled)
                        UpdateTemperatures(r);
                    // No alarms are raised during initial creation, even when alarm simulation is
                    // on.
                    if (m_AlarmSimulationEnabled && !m_InCreationPhase)
                        UpdateAlarms(r);
                }
            }


        }

        private IReeferContainer PickNextContainerToUpdate()
        {
            IReeferContainer update = null;

            // The cursor moves and the item is read under the list's lock, so the Count check and
            // GetItemAt see the same list.
            using (SmartMonitor.Lock(brokerObjects_.GetLockObject()))
            {
                m_LastDemoContUpdated++;
                // Wraps to the start after the last item. With 3 containers the indexes go 0, 1,
                // 2, 0, and so on.
                if (m_LastDemoContUpdated >= brokerObjects_.Count)
                {
                    m_LastDemoContUpdated = 0;
                    m_FirstRound = false;
                }
                // Guards the case where the list has become empty: index 0 is not below a Count of
                // 0, so null is returned.
                if (m_LastDemoContUpdated < brokerObjects_.Count)
                    update = brokerObjects_.GetItemAt(m_LastDemoContUpdated);
                else
                    update = null;
            }
            return update;
        }

        private void UpdateData(object state)
        {
            // If the previous tick is still running, this callback returns at once and skips its
            // update.
            if (!Ongoing)
            {
                Ongoing = true;
                if (brokerObjects_.Count > 0)
                {
                    IReeferContainer r = PickNextContainerToUpdate();
                    if (r != null)
                    {
                        // Records which container this tick updated, or "-None-" when nothing
                        // could be picked.
                        StatisticsBroker.BusinessInstance.SetLastSlave(r.ContainerID);
                        UpdateContainer(r);
                    }
                    else
                        StatisticsBroker.BusinessInstance.SetLastSlave("-None-");
                }
                Ongoing = false;
            }
        }


        /// <summary>
        /// Waits 2 seconds, then updates one container every 500 ms. A full pass over 200
        /// containers therefore takes about 100 seconds.
        /// </summary>
        internal void StartUpdateData()
        {
            Debug.WriteLine(">>>DATA UPDATE THREAD STARTS...<<<");

            int updatePeriod = 500;
            // Calling this again replaces the field with a new timer; the earlier timer is not
            // disposed here.
            updateDataTimer_ = new System.Threading.Timer(this.UpdateData, null, 2000, updatePeriod);
        }

        #endregion // Demo mode
    }
}
