/*
 * Turns data received from reefer containers into datapoint updates, alarm updates and GALDALOR
 * logging, and stores walk routes as XML files. A Telegram_17 quick-status is read in a fixed
 * order: time conversion, controller type, general flags, then fields flagged as present, then
 * optional alarm reconciliation, then a datapoint log. Every value is written through the
 * container's UpdateDatapointValue with the caller's UpdateSource and one local-time stamp made
 * for that telegram. Telegram 33 data updates the modem version datapoints and is then queued
 * twice, once through LGPRSbroker and once in the local GALDALOR queue. Walk routes are checked
 * for an existing file and a bare file name, then handed to the file server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ALVITIA.Valreren6.Business;
using Valreren.Business.Interfaces;
using Valreren.Domain.DataInterChange.FileBasedGALDALORData;
using Valreren.Domain.DataInterChange.RDCcommon;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Utilities;
using Valreren.Foundation.EmailSending;
using RMMPlus.Telegrams;
using Valreren.Foundation.UserAuthenticationCommon;
using Valreren.Business.Slaves;
using Valreren.Business.Slaves.ControllerSpecific;
using Valreren.Business.Alarms;
using LGPRSserver;

namespace Valreren.Business.Broker
{
    public partial class ReeferContainerBroker : BrokerBase<IReeferContainer>, IReeferContainerBrokerBusiness
    {
        /// <summary>
        /// Applies one quick-status telegram to the container. handleAlarms switches alarm
        /// reconciliation on or off, and doLog controls the final LogDataPoints call. The
        /// controller type worked out here also picks the alarm scheme further down, so the type
        /// block must stay ahead of the alarm block.
        /// </summary>
        private void UpdateDataPointsAndAlarmsAndLogFile(Valreren.Business.Slaves.ReeferContainer cont, RMMPlus.Telegrams.Telegram_17 QuickStatus, bool handleAlarms, UpdateSource usedSource, bool doLog = true)
        {
            // convert to lmt
            DoubleTime dbtime = DoubleTime.Now;
            // The offset between local time and UTC is taken from the current clock and applied to
            // the telegram's UTC time, not to the time the telegram was sent. Example: when local
            // time is two hours ahead of UTC, a telegram stamped 10:00 UTC is stored with a local
            // time of 12:00.
            TimeSpan delta = dbtime.LMT - dbtime.UTC;
            DoubleTime updateLMTtime = new DoubleTime(QuickStatus.UTC_DateTime, QuickStatus.UTC_DateTime + delta);

            // master data
            ReeferControllerType controllerType = ControllerSequenceHandler_Login.GetTypeFromBytes(QuickStatus.EquipmentID[0], QuickStatus.EquipmentID[1], QuickStatus.EquipmentID[2], QuickStatus.EquipmentID[3]);

            // special 449 case, check if current datapoint type is 400 or 401
            if (controllerType == ReeferControllerType.ML2IcF449)
            {
                // When the telegram reports ML2IcF449, the value already stored for the container
                // is read so that a type set earlier can be kept.
                object dbOldDataPoint = cont.GetDataPointValue(ContainerDataPoint.Generic_General_ControllerType);
                if (dbOldDataPoint != null)
                {
                    // Equals is true only when the stored object is a boxed ReeferControllerType
                    // of the same value. So a stored ML2PlusCF400 or ML2iCF401 survives a 449
                    // report, and any other stored value lets 449 through.
                    if (dbOldDataPoint.Equals(ReeferControllerType.ML2PlusCF400) || dbOldDataPoint.Equals(ReeferControllerType.ML2iCF401))
                        controllerType = (ReeferControllerType)dbOldDataPoint;
                }
            }

            // relog unknown
            if (controllerType == ReeferControllerType.Unknown)
            {
                // On an unknown type nothing is written, so the controller type datapoint keeps
                // its previous value. Unknown also matches none of the alarm branches below, so no
                // alarms are touched.
                TextLog.WriteUnpleasantLog("Got unknown controller type from QuickStatus telegram: Contid=" + QuickStatus.ContainerID + " EquipmentID=[" + QuickStatus.EquipmentID[0] + "," + QuickStatus.EquipmentID[1] + ","
                    + QuickStatus.EquipmentID[2] + "," + QuickStatus.EquipmentID[3]+"]");
            }
            else
            {
                // The controller type and IMEI are passed false in the fourth argument, where most
                // readings below pass true.
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerType, controllerType, usedSource, false, ErrorState.Ok, updateLMTtime);
            }

            // IMEI always the same length
            cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_IMEI, QuickStatus.IMEINumber, usedSource, false, ErrorState.Ok, updateLMTtime);

            // Mostly used datapoints
            bool tmpBool;
            // Each flag below follows one rule. A true value is always written. A false value is
            // written only if the datapoint already exists. So a flag that was never set creates
            // no datapoint, but one that was set is later cleared back to false.
            tmpBool = QuickStatus.Defrosting;
            if (tmpBool || cont.GetDataPoint(ContainerDataPoint.Generic_General_Defrosting) != null)
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_Defrosting, tmpBool, usedSource, true, ErrorState.Ok, updateLMTtime);
            // Power status has no existence check and is written on every telegram.
            cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_PowerStatus, QuickStatus.PowerStatus, usedSource, true, ErrorState.Ok, updateLMTtime);
            tmpBool = QuickStatus.ControllerConnected;
            if (tmpBool || cont.GetDataPoint(ContainerDataPoint.Generic_General_ControllerConnected) != null)
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerConnected, tmpBool, usedSource, true, ErrorState.Ok, updateLMTtime);
            tmpBool = QuickStatus.OnPCT;
            if (tmpBool || cont.GetDataPoint(ContainerDataPoint.Generic_General_OnPCT) != null)
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_OnPCT, tmpBool, usedSource, true, ErrorState.Ok, updateLMTtime);
            tmpBool = QuickStatus.ASCmode;
            if (tmpBool || cont.GetDataPoint(ContainerDataPoint.Generic_General_ASCmode) != null)
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_ASCmode, tmpBool, usedSource, true, ErrorState.Ok, updateLMTtime);
            tmpBool = QuickStatus.ACTmode;
            if (tmpBool || cont.GetDataPoint(ContainerDataPoint.Generic_General_ACTmode) != null)
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_ACTmode, tmpBool, usedSource, true, ErrorState.Ok, updateLMTtime);
            tmpBool = QuickStatus.SmartPTIenabled;
            if (tmpBool || cont.GetDataPoint(ContainerDataPoint.Generic_General_SmartPTIenabled) != null)
            {
                // The SmartPTI days and PTI status are handled only in the same case as the flag
                // itself: the flag is true, or its datapoint already exists.
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_SmartPTIenabled, tmpBool, usedSource, true, ErrorState.Ok, updateLMTtime);
                byte days = QuickStatus.DaysSmartPTIvalid;
                string stat = QuickStatus.PTIstatus;
                bool doUpdateDays = true;
                // When SmartPTI is off, days becomes 0 and status becomes empty, and false is
                // passed in place of true. The telegram's own days and status values are then
                // ignored.
                if (!tmpBool)
                {
                    days = 0;
                    doUpdateDays = false;
                    stat = String.Empty;
                }
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_DaysSmartPTIvalid, (double)days, usedSource, doUpdateDays, ErrorState.Ok, updateLMTtime);
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_PTIstatus, stat, usedSource, doUpdateDays, ErrorState.Ok, updateLMTtime);
            }

            // Optional, dynamic datapoints (will not clear if not set)
    #region normal datapoints
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.Location))
            {
                // The location is stored three times: as numeric latitude, as numeric longitude,
                // and as one combined text.
                double lat = QuickStatus.GPSLocation_Lat;
                double lon = QuickStatus.GPSLocation_Lon;
                
                // CONT-14 content starts here
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_GPS_Latitude, lat, usedSource, true, ErrorState.Ok, updateLMTtime);
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_GPS_Longitude, lon, usedSource, true, ErrorState.Ok, updateLMTtime);
                // A fixed en-US culture makes the decimal separator a dot whatever the server's
                // regional settings are.
                System.Globalization.CultureInfo cinv = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
                string slat = string.Empty;
                // Only values above zero get an explicit plus sign. Negative values bring their
                // own minus sign from ToString, and zero gets no sign. Example: lat 55.5 and lon
                // -3.25 give "+55.500000 -3.250000".
                if (lat > 0.0)
                    slat = "+";
                slat += lat.ToString("F6", cinv);
                string slon = string.Empty;
                if (lon > 0.0)
                    slon = "+";
                slon += lon.ToString("F6", cinv);
                // The combined text is the signed latitude, one space, and the signed longitude,
                // each with six decimals.
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_GPS_Location, slat + " " + slon, usedSource, true, ErrorState.Ok, updateLMTtime);
                // CONT-14 content ends here
            }
            // A time field that is flagged present but holds DateTime.MinValue is skipped. The
            // stored time then keeps its earlier value, just as when the flag is missing.
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.ControllerTime))
                if (QuickStatus.ControllerDateTime != DateTime.MinValue) // must be checked because of a design-bug in TestTool Telegram 36 message
                    cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerTime, QuickStatus.ControllerDateTime, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.TripStartTime))
                if (QuickStatus.TripStartDateTime != DateTime.MinValue) // must be checked because of a design-bug in TestTool Telegram 36 message
                    cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_TripStart, QuickStatus.TripStartDateTime, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.LastDefrostTime))
                if (QuickStatus.LastDefrostDateTime != DateTime.MinValue) // must be checked because of a design-bug in TestTool Telegram 36 message
                    cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_TimeForLastDefrost, QuickStatus.LastDefrostDateTime, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.LastOKBriefPrettripInspectionTime))
                if (QuickStatus.LastOKBriefPTIDateTime != DateTime.MinValue) // must be checked because of a design-bug in TestTool Telegram 36 message
                    cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_TimeForLastPassedBriefPTI, QuickStatus.LastOKBriefPTIDateTime, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.LastOKFullPrettripInspectionTime))
                if (QuickStatus.LastOKFullPTIDateTime != DateTime.MinValue) // must be checked because of a design-bug in TestTool Telegram 36 message
                    cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_TimeForLastPassedPTI, QuickStatus.LastOKFullPTIDateTime, usedSource, true, ErrorState.Ok, updateLMTtime);
    #endregion
    #region dynamic datapoints
            // Each reading below is written only when its DynamicFields flag is set in the
            // telegram. A missing flag leaves the earlier value and its timestamp untouched.
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.SetpointAndActual))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Setpoint_Temperature, QuickStatus.Temperature_Setpoint_Actual, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.SupplyTem_Average))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_SupplyTemp, QuickStatus.SupplyTemp, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.SupplyTemperatureProbe1))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_Supply1Sensor, QuickStatus.SupplyTempProbe1, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.SupplyTemperatureProbe2))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_Supply2Sensor, QuickStatus.SupplyTempProbe2, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.ReturnTemp_Filtered))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_ReturnTemp, QuickStatus.ReturnTemp, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.ReturnTemp_Probe1))
            {
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_Return1Sensor, QuickStatus.ReturnTempProbe1, usedSource, true, ErrorState.Ok, updateLMTtime);
            }
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.ReturnTemp_Probe2))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_Return2Sensor, QuickStatus.ReturnTempProbe2, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.Evaporator))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_EvaporatorTemp, QuickStatus.EvaporatorTemp, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.AmbientTemp))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_AmbientTemp, QuickStatus.AmbientTemp, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.USDAsensor1))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_USDA1Temp, QuickStatus.USDA1, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.USDAsensor2))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_USDA2Temp, QuickStatus.USDA2, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.USDAsensor3))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_USDA3Temp, QuickStatus.USDA3, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.USDAsensor4))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_USDA4Temp, QuickStatus.USDA4, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.CO2Setpoint))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Setpoint_CO2, QuickStatus.CO2_Setpoint_Actual, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.CO2_Actual))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_CO2, QuickStatus.CO2, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.O2Setpoint))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Setpoint_O2, QuickStatus.O2_Setpoint_Actual, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.O2_Actual))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_O2, QuickStatus.O2, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.HumiditySetpoint))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Setpoint_Humidity, QuickStatus.Humidity_Setpoint_Actual, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.Humidity_Actual))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_Humidity, QuickStatus.Humidity, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.VentilationSetpoint))
                cont.UpdateDatapointValue(ContainerDataPoint.Ventilation_Setpoint, QuickStatus.Ventilation_Setpoint_Actual, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.Ventilation_Actual))
                cont.UpdateDatapointValue(ContainerDataPoint.RetVentilation, QuickStatus.Ventilation, usedSource, true, ErrorState.Ok, updateLMTtime);
            //no datapoint for "QuickStatus.ExpectedRunTimeUntilNextStart"
            //no datapoint for "QuickStatus.ExpectedDefrostTimeUntilNextStart"
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.DynamicFields.ExpectedWakeupPeriod))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_ExpectedWakeupPeriod, QuickStatus.ExpectedWakeupPeriod, usedSource, true, ErrorState.Ok, updateLMTtime);

    #endregion
    #region additional dynamic datapoints
            // One Current flag covers all three phases, so phases A, B and C are always updated
            // together from the same CurrentPhaseABC value.
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.AdditionalDynamicFields.Current))
            {
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_CurrentPhaseA, QuickStatus.CurrentPhaseABC.PhaseAvalue, usedSource, true, ErrorState.Ok, updateLMTtime);
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_CurrentPhaseB, QuickStatus.CurrentPhaseABC.PhaseBvalue, usedSource, true, ErrorState.Ok, updateLMTtime);
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_CurrentPhaseC, QuickStatus.CurrentPhaseABC.PhaseCvalue, usedSource, true, ErrorState.Ok, updateLMTtime);
            }
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.AdditionalDynamicFields.SuctionPres))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_SuctionPressure, QuickStatus.SuctionPres, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.AdditionalDynamicFields.SuctionTemp))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_SuctionTemperature, QuickStatus.SuctionTemp, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.AdditionalDynamicFields.DischargePres))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_DischargePressure, QuickStatus.DischargePres, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.AdditionalDynamicFields.DischargeTemp))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_DischargeTemperature, QuickStatus.DischargeTemp, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.AdditionalDynamicFields.CondenserTemp))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_CondenserTemp, QuickStatus.CondenserTemp, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.AdditionalDynamicFields.Voltage))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_Voltage, QuickStatus.Voltage, usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.AdditionalDynamicFields.Frequency))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_Frequency, QuickStatus.Frequency, usedSource, true, ErrorState.Ok, updateLMTtime);
            // The motor status values are stored as their enum names, as returned by ToString.
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.AdditionalDynamicFields.CondenserMotorStatus))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_CondenserMotorStatus, QuickStatus.CondenserMotorStatus.ToString(), usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.AdditionalDynamicFields.EvaporatorMotorStatus))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_EvaporatorMotorStatus, QuickStatus.EvaporatorMotorStatus.ToString(), usedSource, true, ErrorState.Ok, updateLMTtime);
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.AdditionalDynamicFields.EfficiencyMode))
            {
                // EffNone is stored only when the efficiency-mode datapoint already exists. Any
                // other mode is always written, so the datapoint first appears with a real mode.
                bool doUpl = true;
                // New standard . . . do not log unless the datapoint was already active
                if (QuickStatus.EfficiencyMode == EfficiencyModes.EffNone)
                {
                    IDataPoint dp = cont.GetDataPoint(ContainerDataPoint.Generic_General_EfficiencyMode);
                    if (dp == null)
                        doUpl = false;
                }

                if (doUpl)
                    cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_EfficiencyMode, QuickStatus.EfficiencyMode.ToString(), usedSource, true, ErrorState.Ok, updateLMTtime);
            }
            // Later, HandleTelegram33s may replace this datapoint with a version that carries a
            // marker. It does so only while the stored text is "E0" or already holds that marker.
            if (QuickStatus.HasField(RMMPlus.Telegrams.Telegram_17.AdditionalDynamicFields.ControllerSWversion))
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerSoftwareVersion, QuickStatus.ControllerSWversion, usedSource, true, ErrorState.Ok, updateLMTtime);
    #endregion
            // Alarm reconciliation works against a fixed range of alarm numbers for each
            // controller family. Each number in range is set active if the telegram lists it, and
            // inactive otherwise. Numbers outside the range are ignored.
            if (handleAlarms)
            {
                // ---- First, parse QS(17) active alarm numbers and create dictionary - for quick search ----
                List<DynamicAlarmInfo> activeQSalarms = QuickStatus.ActiveAlarmNumbers;
                // Because the indexer assigns, a number listed twice keeps its last entry. Only
                // membership is used, except in the StarCool branch, which also reads the
                // priority.
                Dictionary<int, DynamicAlarmInfo> alarmDict = new Dictionary<int, DynamicAlarmInfo>();
                foreach(DynamicAlarmInfo info in activeQSalarms)
                    alarmDict[info.AlarmNumber] = info; // the dictionary receives the actual objects from the complete list

                // ---- run through alarms ----
                if (IsCarrierML2_ML2i_or_ML3(controllerType))
                {
                    // These controllers each have 128 alarms with following group
                    CarrierAlarmInterpreter interpreter = new CarrierAlarmInterpreter(cont);
                    // Telegram numbers 0 to 127 are turned into keys by CarrierAlarmInterpreter. A
                    // null key means that index has no mapping, and no alarm is updated for it.
                    for (int i = 0; i < 128; i++)
                    {
                        AlarmKey key = interpreter.GetAlarmKey(i);
                        if(key != null)
                            AlarmBroker.BusinessInstance.UpdateAlarm(key, cont, alarmDict.ContainsKey(i), definition: "Carrier");
                    }
                }
                else if (IsMP3004000(controllerType))
                {
                    // This controller has 132 alarms with following group
                    for (int i = 1; i <= 132; i++)
                    {
                        // Telegram alarm numbers 1 to 132 map directly to ReeferRCM keys with the
                        // same number, so an alarm 0 in the telegram is never looked at.
                        AlarmKey key = new AlarmKey(AlarmGroupEnum.ReeferRCM, i);
                        AlarmBroker.BusinessInstance.UpdateAlarm(key, cont, alarmDict.ContainsKey(i), definition: "MP3000/MP4000");
                    }
                }
                else if (IsStarCool(controllerType))
                {
                    // Find correct alarm info - these no are only for starcool
                    string mainInfo;
                    // The third equipment ID byte only chooses which definition text goes with the
                    // StarCool alarms.
                    if (QuickStatus.EquipmentID[2] == 0x00)
                        mainInfo = "StarCool RCCU5";
                    else
                        mainInfo = "StarCool SCC6";

                    // remove unused alarm to make it possible to clear old active alarms
                    int maxAlarmNumber = 1000;

                    // The flags mark every alarm number the container already has, from any group,
                    // that is below 1000. That lets alarms missing from this telegram be found and
                    // cleared.
                    bool[] trueStarCoolAlarms = new bool[maxAlarmNumber];
                    List<IAlarmBusiness> existingAlarms = AlarmBroker.BusinessInstance.GetAllAlarmsForOwner(cont);
                    foreach(IAlarmBusiness alarm in existingAlarms)
                        if (alarm.Key.AlarmNo < trueStarCoolAlarms.Length)
                            trueStarCoolAlarms[alarm.Key.AlarmNo] = true;

                    // all starcool alarms
                    for (int i = 100; i < maxAlarmNumber; i++)
                    {
                        // update -if- in incoming or if we allready has that alarm
                        bool rxAlarm = alarmDict.ContainsKey(i);
                        // Only numbers 100 to 999 are scanned. A number is updated if it arrived
                        // now or already exists, so an existing alarm that is absent from the
                        // telegram is updated as inactive. Numbers never seen are skipped, which
                        // avoids about 900 updates per telegram.
                        if(rxAlarm || trueStarCoolAlarms[i])
                        {
                            // deliver (remove) dynamic alarm priority, if any
                            Valreren.Framework.Business.Interfaces.AlarmPriorityEnum dynPrio = Valreren.Framework.Business.Interfaces.AlarmPriorityEnum.Warning;
                            // The priority defaults to Warning. Only a received Critical or Notice
                            // changes it. Any other received priority, and every cleared alarm, is
                            // passed as Warning.
                            if (rxAlarm)
                            {
                                switch(alarmDict[i].DynamicPriority)
                                {
                                    case RMMPlus.Telegrams.AlarmPriorityEnum.Critical:
                                    dynPrio = Valreren.Framework.Business.Interfaces.AlarmPriorityEnum.Critical;
                                    break;
                                    case RMMPlus.Telegrams.AlarmPriorityEnum.Notice:
                                    dynPrio = Valreren.Framework.Business.Interfaces.AlarmPriorityEnum.Notice;
                                    break;
                                }
                            }

                            // update
                            AlarmBroker.BusinessInstance.UpdateAlarmDynamic(AlarmGroupEnum.ReeferUSDA, i, cont, rxAlarm, definition: mainInfo, overridePriority: dynPrio);
                        }
                    }
                }
                else if (IsDaikin(controllerType))
                {
                    // This controller has 128 alarms with following group - offsetted so we can share the same GUI
                    for (int i = 0; i <= 127; i++)
                    {
                        // The key is shifted by 32 while the lookup uses the unshifted number.
                        // Example: telegram alarm 5 is checked as 5 in the dictionary and stored
                        // under ReeferDaikin key 37, so keys run from 32 to 159.
                        AlarmKey key = new AlarmKey(AlarmGroupEnum.ReeferDaikin, i+32);
                        AlarmBroker.BusinessInstance.UpdateAlarm(key, cont, alarmDict.ContainsKey(i), definition: "Daikin");
                    }
                }
            }
            // Always log to GALDALOR when we get that data through RDC server
            if (doLog)
            {
                // The log is stamped with the telegram's UTC time, not the current time. It runs
                // whether or not alarms were handled.
                cont.LogDataPoints(QuickStatus.UTC_DateTime);
            }
        }

        /// <summary>
        /// Handles telegram 33 data from a container: updates the version datapoints and registers the telegrams for GALDALOR
        /// </summary>
        /// <param name="cont"></param>
        /// <param name="tlg33s"></param>
        /// <param name="usedSource"></param>
        /// <param name="updateTimeUtc"></param>
        /// <returns></returns>
        public bool HandleTelegram33s(Valreren.Business.Slaves.ReeferContainer cont, Domain.DataInterChange.RDCcommon.Telegram33sFromContainer tlg33s, UpdateSource usedSource, DateTime updateTimeUtc)
        {
            // Always try and log to GALDALOR
            bool retOk = false;
            // Any exception from parsing, an update or either queue call ends in a false result.
            // Datapoint updates made before the failure are not undone.
            try
            {
                // Convert to single telegram33
                Telegram_33 tlg = new Telegram_33(tlg33s.ActualValues.TheTelegram);

                // create lmt
                DoubleTime dt = DoubleTime.Now;
                // Same current-offset conversion as for quick status, but applied to the caller's
                // updateTimeUtc rather than to a time inside the telegram.
                TimeSpan delta = dt.LMT - dt.UTC;
                DoubleTime updateLMTtime = new DoubleTime(updateTimeUtc, updateTimeUtc + delta);

                // update
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Modem_SoftwareVersion, tlg.RMMplusSWversion, usedSource, false, ErrorState.Ok, updateLMTtime);
                // Only the actual values update datapoints. The historic telegrams are used for
                // queueing alone.
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Modem_FirmwareVersion, tlg.RMMplusFWversion, usedSource, false, ErrorState.Ok, updateLMTtime);
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Modem_PowerlineCPU_HWversion, tlg.PowerlineProcHWversion, usedSource, false, ErrorState.Ok, updateLMTtime);
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Modem_PowerlineCPU_SWversion, tlg.PowerlineProcSWversion, usedSource, false, ErrorState.Ok, updateLMTtime);
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Modem_DIDAinfo, tlg.DIDAinfo, usedSource, false, ErrorState.Ok, updateLMTtime);
                cont.UpdateDatapointValue(ContainerDataPoint.Generic_Modem_DefaultPowerlineID, tlg.DefaultRMMUid, usedSource, false, ErrorState.Ok, updateLMTtime);
                // added this because the controller SW version was missing sometimes
                string tmpStr = cont.GetDataPointValueString(ContainerDataPoint.Generic_General_ControllerSoftwareVersion);
                // The controller version is overwritten only while it reads exactly "E0" or
                // already has the " (*)" marker. The marker is added here after two spaces, so
                // values written here stay open to later telegram 33 updates. A plain version
                // written from a quick status is never replaced.
                if (tmpStr.Equals("E0") || tmpStr.Contains(" (*)"))
                    cont.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerSoftwareVersion, tlg.ControllerSWversion + "  (*)", usedSource, false, ErrorState.Ok, updateLMTtime);

                // Register in GALDALOR-queue
                List<Byte[]> telegram33List = new List<byte[]>();
                // The actual telegram goes first, then any historic ones in their given order. A
                // null HistoricValues simply gives a one-item list.
                telegram33List.Add(tlg33s.ActualValues.TheTelegram);
                if (tlg33s.HistoricValues != null)
                {
                    foreach (Telegram33info info in tlg33s.HistoricValues)
                        telegram33List.Add(info.TheTelegram);
                }
                Dictionary<string, List<byte[]>> callsReceived = new Dictionary<string, List<byte[]>>();
                // The dictionary holds one entry, keyed by the IMEI parsed from the actual
                // telegram, and it holds the raw byte arrays, not the parsed telegram.
                callsReceived.Add(tlg.IMEINumber, telegram33List);
                // The LGPRSbroker acknowledgement runs before the local registration. If it
                // throws, the local queue is never reached.
                LGPRSbroker.Instance.AcknowledgeT33handling(callsReceived);

                // Register in Local GALDALOR-queue
                global::GlobalMonitoring.GALDALOR.RegisterTelegram33s(cont.ContainerID, tlg33s);

                // True is only reached after both GALDALOR registrations succeed.
                retOk = true;
            }
            catch (Exception)
            {
                // The exception itself is discarded, and only this fixed message is logged.
                TextLog.WriteErrorLog("Illegal telegram 33 received");
            }
            return retOk;
        }

        /// <summary>
        /// Stores a walk route as an xml-file on allocated server
        /// </summary>
        /// <param name="walkRoute">RDC walkroute-object</param>
        /// <param name="fileName">Filename</param>
        /// <param name="overWrite">If 'true' old files of same name will be overwritten</param>
        /// <returns>True if ok</returns>
        public bool StoreWalkRoute(RDCwalkRoute walkRoute, string fileName, bool overWrite)
        {
            // The existence check comes before the name checks and uses the name as given, before
            // any ".xml" is added. With overWrite true, the check is skipped altogether.
            if((!overWrite) && CheckWalkRouteExists(fileName))
                return false;
            else
            {
                // Null, blank and names holding either directory separator are refused, so a route
                // can only be named as a bare file name, never as a path.
                if ((fileName == null) || (fileName.Trim().Equals(String.Empty)) || (fileName.Contains(Path.DirectorySeparatorChar)) || (fileName.Contains(Path.AltDirectorySeparatorChar)))
                    return false;
                string xmlFileName = fileName;
                
                // The extension test ignores case. Example: "route" becomes "route.xml",
                // "route.XML" stays as it is, and "route.txt" becomes "route.txt.xml".
                if(!Path.GetExtension(xmlFileName).Equals(".xml", StringComparison.OrdinalIgnoreCase))
                    xmlFileName = xmlFileName.Trim() + ".xml";

                // The route is serialized by its own Save method and handed to the file server.
                // True is returned once StoreFile returns, without a further check.
                FileServerBroker.ClientInstance.StoreFile(xmlFileName, walkRoute.Save());
                return true;
            }
        }
    }
}
