/*
 * Turns ContainerDataPoint enum values into text: display labels in three lengths, upper-case
 * underscore identifiers for a web service, a coarse DataPointGroup, and log column names. The
 * three label methods and WebServiceDataPointName all end in GetContainerDataPointName, a nested
 * switch over the data point and a private NameType. The web name is the short label with spaces
 * and dots rewritten, except for two ThermoKing values that get fixed names. GetDataPointGroup and
 * KeyToLogName work apart from the label table: the first uses the enum member's name prefix plus
 * an override list, the second its own table with the public DataPointNotLogged string as
 * fallback. The nullable isTerminal argument matters only for the load and discharge port points,
 * where null raises ArgumentOutOfRangeException.
 */
using System;
using System.Linq;

namespace Valreren.Framework.Business.Interfaces
{
    /// <summary>
    /// All members are static, and the class keeps no instance state. Callers reach everything
    /// through the type name, and no member needs another to have been called first.
    /// </summary>
    public class ContainerDataPointConverter
    {
        /// <summary>
        /// Sentinel that KeyToLogName returns for every data point without a log name, so callers
        /// can test a result against this field to skip a point. The field is public, static and
        /// assignable. Whatever it holds at the time of a call is what KeyToLogName hands back for
        /// unlisted points, so assigning it changes that fallback for the whole process.
        /// </summary>
        public static string DataPointNotLogged = "key missing";

        #region String output methods

        /// <summary>
        /// Chooses which column of the label table GetContainerDataPointName reads. Each inner
        /// switch tests shortest and shortname explicitly, and fullname reaches its text through
        /// the default arm. A new NameType value would therefore silently get the full text rather
        /// than an error.
        /// </summary>
        private enum NameType { shortest, shortname, fullname };

        /// <summary>
        /// Most compact label, meant for narrow displays. Like the other two label wrappers, it
        /// passes isTerminal through unchanged. It throws ArgumentOutOfRangeException for a data
        /// point with no entry in the table, or for a port data point with a null isTerminal.
        /// </summary>
        public static string ShortestContainerDataPointName(ContainerDataPoint cdp, bool? isTerminal)
        {
            return GetContainerDataPointName(cdp, NameType.shortest, isTerminal);
        }
        /// <summary>
        /// Medium-length label. WebServiceDataPointName derives its identifiers from this form, so
        /// editing a short label here also changes the web service name for that data point, unless
        /// that point has one of the two fixed web overrides.
        /// </summary>
        public static string ShortContainerDataPointName(ContainerDataPoint cdp, bool? isTerminal)
        {
            return GetContainerDataPointName(cdp, NameType.shortname, isTerminal);
        }
        /// <summary>
        /// Longest, descriptive label, taken from the default arm of each inner switch. For some
        /// points it matches the short form exactly, as with Online, PTI status, Defrosting and CA
        /// mode.
        /// </summary>
        public static string FullContainerDataPointName(ContainerDataPoint cdp, bool? isTerminal)
        {
            return GetContainerDataPointName(cdp, NameType.fullname, isTerminal);
        }

        /// <summary>
        /// Builds an upper-case, underscore-separated identifier from the short label. Example:
        /// Generic_General_ControllerManufacturer has short label "Ctrl Manuf.". ToUpper gives
        /// "CTRL MANUF.", spaces become "CTRL_MANUF.", dots become "CTRL_MANUF_", and TrimEnd
        /// removes the final underscore, leaving "CTRL_MANUF". The result depends on isTerminal for
        /// the two port points, and it throws in the same cases as the label methods.
        /// </summary>
        public static string WebServiceDataPointName(ContainerDataPoint cdp, bool? isTerminal)
        {
            string result;
            // Two ThermoKing configuration points are special-cased first. Each of them shares its
            // short label with a Generic_LoadData point, so the derived identifiers would
            // otherwise coincide.
            switch (cdp)
            {
                // ThermoKing_Config_Size shares its label arm with Generic_LoadData_Size, so both
                // would derive "SIZE". The "_TK" suffix keeps the ThermoKing identifier separate
                // from the load data one.
                case ContainerDataPoint.ThermoKing_Config_Size:
                    result = "SIZE_TK";
                    break;
                // ThermoKing_Config_BulbMode and Generic_LoadData_BulpMode both have short label
                // "Bulb mode", so both would derive "BULB_MODE". The fixed name keeps them apart.
                case ContainerDataPoint.ThermoKing_Config_BulbMode:
                    result = "BULB_MODE_TK";
                    break;
                default:
                    // The steps run in a fixed order. ToUpper without arguments uses the current
                    // culture. Dots become underscores only after spaces do, so a "dot space" pair
                    // turns into a double underscore. A single left-to-right Replace then
                    // collapses each "__" pair. Example: "Op. mode" becomes "OP. MODE", then
                    // "OP._MODE", then "OP__MODE", and finally "OP_MODE". TrimEnd strips
                    // underscores left by trailing dots, as in "Ctrl.Conn." becoming "CTRL_CONN".
                    // Hyphens and digits pass through, so "Supply-SP" gives "SUPPLY-SP".
                    result = ShortContainerDataPointName(cdp, isTerminal).ToUpper().Replace(' ', '_').Replace('.', '_').Replace("__", "_").TrimEnd('_');
                    break;
            }
            return result;
        }

        /// <summary>
        /// Central label table. The outer switch picks the data point and an inner switch picks the
        /// length. Every arm either assigns result or throws, so the empty initial value is never
        /// returned. The isTerminal flag is read only by the LoadPort and DischargePort arms, so
        /// callers may pass null for any other point. Adding a value to ContainerDataPoint needs an
        /// arm here, or every label method and WebServiceDataPointName throws for it.
        /// </summary>
        private static string GetContainerDataPointName(ContainerDataPoint cdp, NameType variant, bool? isTerminal)
        {
            string result = "";

            // Arms are grouped by the enum name prefix: Generic_General, LoadData, Measurement,
            // Setpoint, Modem, ThermoKing, Diagnostic, Internal, Carrier, RDC and Fourpole. The
            // grouping is only for reading; GetDataPointGroup does its own prefix test on the enum
            // name.
            switch (cdp)
            {
                // Shows the pattern used by nearly every arm: shortest, then short, with the full
                // text in default. The web identifier derived from "CtrlType" is "CTRLTYPE",
                // because the short label has no spaces or dots.
                case ContainerDataPoint.Generic_General_ControllerType:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "CType";
                            break;
                        case NameType.shortname:
                            result = "CtrlType";
                            break;
                        default:
                            result = "Controller type";
                            break;
                    }
                    break;
                // All three Online labels except the shortest are the same word. KeyToLogName also
                // logs this point as "Online". GetDataPointGroup leaves it in the Other group,
                // because it is not in the Measurement override list.
                case ContainerDataPoint.Generic_General_Online:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Onl";
                            break;
                        case NameType.shortname:
                            result = "Online";
                            break;
                        default:
                            result = "Online";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_General_ControllerManufacturer:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "CManuf";
                            break;
                        case NameType.shortname:
                            result = "Ctrl Manuf.";
                            break;
                        default:
                            result = "Controller manufacturer";
                            break;
                    }
                    break;
                // The short label "Ctrl SW version" gives the web identifier "CTRL_SW_VERSION".
                // The hardware version arm below follows the same pattern and gives
                // "CTRL_HW_VERSION".
                case ContainerDataPoint.Generic_General_ControllerSoftwareVersion:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "C SW vers";
                            break;
                        case NameType.shortname:
                            result = "Ctrl SW version";
                            break;
                        default:
                            result = "Controller software version";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_General_ControllerTime:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Ctime";
                            break;
                        case NameType.shortname:
                            result = "Ctrl time";
                            break;
                        default:
                            result = "Controller time";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_General_ControllerSerial:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Cserial";
                            break;
                        case NameType.shortname:
                            result = "Ctrl serial";
                            break;
                        default:
                            result = "Controller serial number";
                            break;
                    }
                    break;
                // The short label "Op. mode" is the standard case for the double-underscore
                // collapse in WebServiceDataPointName, and ends as "OP_MODE". RunningMode and
                // RunningState are both moved to the Measurement group by GetDataPointGroup.
                case ContainerDataPoint.Generic_General_RunningMode:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "OpMode";
                            break;
                        case NameType.shortname:
                            result = "Op. mode";
                            break;
                        default:
                            result = "Operating mode";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_General_RunningState:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "OpState";
                            break;
                        case NameType.shortname:
                            result = "Op. state";
                            break;
                        default:
                            result = "Operating mode state";
                            break;
                    }
                    break;
                // The shortest label "InRange" is also the shortest label of
                // ThermoKing_Config_InRangeTempLimit. The two are told apart only in the short and
                // full forms. The log name for this point is "Temp.in range", which differs from
                // its short label "In range".
                case ContainerDataPoint.Generic_General_InRange:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "InRange";
                            break;
                        case NameType.shortname:
                            result = "In range";
                            break;
                        default:
                            result = "Temperature is in range";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_General_ControllerHardwareVersion:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "C HW vers";
                            break;
                        case NameType.shortname:
                            result = "Ctrl HW version";
                            break;
                        default:
                            result = "Controller hardware version";
                            break;
                    }
                    break;
                // The short label "Eff.Mode" has a dot but no space, so it becomes "EFF_MODE" with
                // no underscore to trim. GetDataPointGroup counts this point as a Measurement.
                case ContainerDataPoint.Generic_General_EfficiencyMode:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Eff.Md";
                            break;
                        case NameType.shortname:
                            result = "Eff.Mode";
                            break;
                        default:
                            result = "Efficiency mode";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_General_HumidityControlMode:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Hum.Ct";
                            break;
                        case NameType.shortname:
                            result = "Hum.Ctrl";
                            break;
                        default:
                            result = "Humidity Control mode";
                            break;
                    }
                    break;
                // The shortest and short labels are identical, so the web identifier is simply
                // "IMEI". The point is not in the Measurement override list and so falls under
                // Other.
                case ContainerDataPoint.Generic_General_IMEI:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "IMEI";
                            break;
                        case NameType.shortname:
                            result = "IMEI";
                            break;
                        default:
                            result = "Unique IMEI number of GSM-modem in RMM+";
                            break;
                    }
                    break;
                // Labelled "Pwr stat", which gives "PWR_STAT", and logged as "PwrStat". This is
                // one of the Generic_General points that GetDataPointGroup moves to Measurement.
                case ContainerDataPoint.Generic_General_PowerStatus:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Power";
                            break;
                        case NameType.shortname:
                            result = "Pwr stat";
                            break;
                        default:
                            result = "Power status";
                            break;
                    }
                    break;
                // The short label "Ctrl.Conn." ends in a dot. After upper-casing and replacement
                // it is "CTRL_CONN_", and only the final TrimEnd gives "CTRL_CONN".
                case ContainerDataPoint.Generic_General_ControllerConnected:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "CtrlOK";
                            break;
                        case NameType.shortname:
                            result = "Ctrl.Conn.";
                            break;
                        default:
                            result = "Controller Connected";
                            break;
                    }
                    break;
                // The shortest and short labels are identical. The full text spells out the
                // acronym used in several other labels, such as the modem's powerline CPU entries.
                case ContainerDataPoint.Generic_General_OnPCT:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "On PCT";
                            break;
                        case NameType.shortname:
                            result = "On PCT";
                            break;
                        default:
                            result = "On power cable transmission network according to RMM+ modem (wireless communicated)";
                            break;
                    }
                    break;
                // The longitude, latitude and combined location points are all moved to
                // Measurement by GetDataPointGroup. None of them has a log name, so KeyToLogName
                // returns DataPointNotLogged for each.
                case ContainerDataPoint.Generic_General_GPS_Longitude:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Longitude";
                            break;
                        case NameType.shortname:
                            result = "Longitude";
                            break;
                        default:
                            result = "GPS position longitude";
                            break;
                    }
                    break;

                case ContainerDataPoint.Generic_General_GPS_Latitude:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Latitude";
                            break;
                        case NameType.shortname:
                            result = "Latitude";
                            break;
                        default:
                            result = "GPS position latitude";
                            break;
                    }
                    break;
                // The full text contains a semicolon between latitude and longitude. The short
                // label "GPS Position" gives the web identifier "GPS_POSITION".
                case ContainerDataPoint.Generic_General_GPS_Location:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Position";
                            break;
                        case NameType.shortname:
                            result = "GPS Position";
                            break;
                        default:
                            result = "GPS Position Latitude; Longitude";
                            break;
                    }
                    break;
                // The short label "Wakeup period" gives "WAKEUP_PERIOD". The point is grouped as
                // Measurement through the override list and is not logged.
                case ContainerDataPoint.Generic_General_ExpectedWakeupPeriod:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Wakeup";
                            break;
                        case NameType.shortname:
                            result = "Wakeup period";
                            break;
                        default:
                            result = "Expected Wakeup Period of modem on battery";
                            break;
                    }
                    break;
                // The full texts for the ASC and ACT modes carry the spelled-out meanings in
                // parentheses. The short forms "ASC mode" and "ACT mode" give "ASC_MODE" and
                // "ACT_MODE".
                case ContainerDataPoint.Generic_General_ASCmode:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "ASCmode";
                            break;
                        case NameType.shortname:
                            result = "ASC mode";
                            break;
                        default:
                            result = "ASC mode (Automatic Setpoint Change)";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_General_ACTmode:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "ACTmode";
                            break;
                        case NameType.shortname:
                            result = "ACT mode";
                            break;
                        default:
                            result = "ACT mode (Automatic Cold Treatment)";
                            break;
                    }
                    break;
                // The shortest and short labels start with "On", while the full text says
                // "enabled". The web identifier is "ON_SMART_PTI".
                case ContainerDataPoint.Generic_General_SmartPTIenabled:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "OnSmartPTI";
                            break;
                        case NameType.shortname:
                            result = "On Smart PTI";
                            break;
                        default:
                            result = "Smart PTI enabled";
                            break;
                    }
                    break;
                // The short label "SmartPTIvalid" has neither spaces nor dots, so its web
                // identifier is "SMARTPTIVALID", with no separators.
                case ContainerDataPoint.Generic_General_DaysSmartPTIvalid:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "SPTIvalid";
                            break;
                        case NameType.shortname:
                            result = "SmartPTIvalid";
                            break;
                        default:
                            result = "Number of days the smart PTI status evaluation is valid";
                            break;
                    }
                    break;
                // The short and full labels are both "PTI status". This is one of several
                // Generic_General points that GetDataPointGroup reports as Measurement.
                case ContainerDataPoint.Generic_General_PTIstatus:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "PTIstat";
                            break;
                        case NameType.shortname:
                            result = "PTI status";
                            break;
                        default:
                            result = "PTI status";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_General_CondenserMotorStatus:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "CmotStat";
                            break;
                        case NameType.shortname:
                            result = "CondMotorStat";
                            break;
                        default:
                            result = "Condenser Motor Status";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_General_EvaporatorMotorStatus:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "EmotStat";
                            break;
                        case NameType.shortname:
                            result = "EvapMotorStat";
                            break;
                        default:
                            result = "Evaporator Motor Status";
                            break;
                    }
                    break;
                // TimeForNextDefrost is in GetDataPointGroup's Measurement override list.
                // TimeForLastDefrost, in the next arm, is not, so it stays in Other. The short
                // label "Time to defr." gives "TIME_TO_DEFR" once the trailing underscore is
                // trimmed.
                case ContainerDataPoint.Generic_General_TimeForNextDefrost:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "TimeToDefr";
                            break;
                        case NameType.shortname:
                            result = "Time to defr.";
                            break;
                        default:
                            result = "Time for next defrost";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_General_TimeForLastDefrost:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "TimeLastDefr";
                            break;
                        case NameType.shortname:
                            result = "Time last defr.";
                            break;
                        default:
                            result = "Time for last defrost";
                            break;
                    }
                    break;
                // The short label "Defr. interv." gives "DEFR_INTERV". The load data arm for the
                // same quantity uses "Defr.interval" and yields "DEFR_INTERVAL", so the two
                // identifiers stay distinct.
                case ContainerDataPoint.Generic_General_DefrostInterval:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "DefrIntv";
                            break;
                        case NameType.shortname:
                            result = "Defr. interv.";
                            break;
                        default:
                            result = "Defrost interval";
                            break;
                    }
                    break;
                // LogInterval and TripStart stay in the Other group, because the Measurement
                // override list does not contain them. Their short labels give "LOG_INTERV" and
                // "TRIPSTART".
                case ContainerDataPoint.Generic_General_LogInterval:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "LogIntvl";
                            break;
                        case NameType.shortname:
                            result = "Log interv.";
                            break;
                        default:
                            result = "Log interval";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_General_TripStart:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "TrpStrt";
                            break;
                        case NameType.shortname:
                            result = "TripStart";
                            break;
                        default:
                            result = "Trip start";
                            break;
                    }
                    break;
                // Logged as "Defrosting", the same as its short label. It is moved to Measurement.
                // The four-pole defrost point further down uses the distinct labels "Defr4p" and
                // "Defrosting4p".
                case ContainerDataPoint.Generic_General_Defrosting:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Defr";
                            break;
                        case NameType.shortname:
                            result = "Defrosting";
                            break;
                        default:
                            result = "Defrosting";
                            break;
                    }
                    break;
                // The two last-passed PTI timestamps share the same structure. The short labels
                // "Last OK PTI" and "Last OK Brief PTI" give "LAST_OK_PTI" and
                // "LAST_OK_BRIEF_PTI".
                case ContainerDataPoint.Generic_General_TimeForLastPassedPTI:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "LastPTI";
                            break;
                        case NameType.shortname:
                            result = "Last OK PTI";
                            break;
                        default:
                            result = "Time for last passed PTI";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_General_TimeForLastPassedBriefPTI:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "LastBriefPTI";
                            break;
                        case NameType.shortname:
                            result = "Last OK Brief PTI";
                            break;
                        default:
                            result = "Time for last passed brief PTI";
                            break;
                    }
                    break;
                // The first load data arm. GetDataPointGroup assigns every Generic_LoadData_ point
                // to LoadData by prefix. The short label "Temp. SP Exp." gives "TEMP_SP_EXP",
                // while KeyToLogName uses the different text "SP Exp.".
                case ContainerDataPoint.Generic_LoadData_Temperature:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "SP Exp";
                            break;
                        case NameType.shortname:
                            result = "Temp. SP Exp.";
                            break;
                        default:
                            result = "Temperature Expected setpoint";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_LoadData_Location:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Loc";
                            break;
                        case NameType.shortname:
                            result = "Location";
                            break;
                        default:
                            result = "Location";
                            break;
                    }
                    break;
                // Null is checked before Value is read, because reading Value on a null nullable
                // would throw InvalidOperationException. With this check, the caller gets an
                // ArgumentOutOfRangeException naming the data point instead. The flag selects
                // between two label sets, and the same choice carries into
                // WebServiceDataPointName, which gives "INBOUND" when isTerminal is false and
                // "LOADPORT" when it is true.
                case ContainerDataPoint.Generic_LoadData_LoadPort:
                    if (!isTerminal.HasValue)
                        throw new ArgumentOutOfRangeException("Need to know if it is ship or terminal " + cdp.ToString());
                    // False chooses the Inbound labels; true falls through to the Load port labels
                    // below.
                    if (isTerminal.Value == false)
                    {
                        switch (variant)
                        {
                            case NameType.shortest:
                                result = "Inb.";
                                break;
                            case NameType.shortname:
                                result = "Inbound";
                                break;
                            default:
                                result = "Inbound";
                                break;
                        }
                        // This break is outside the inner switch, so it leaves the outer switch.
                        // That skips the terminal labels that follow. Without it, control would
                        // run on and overwrite result with the Load port text.
                        break;
                    }
                    // Reached only when isTerminal is true. The shortest form "L.P." is never used
                    // for the web identifier, because that is built from the short label
                    // "LoadPort".
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "L.P.";
                            break;
                        case NameType.shortname:
                            result = "LoadPort";
                            break;
                        default:
                            result = "Load port";
                            break;
                    }
                    break;
                // Mirrors LoadPort. Null throws, false gives the Outbound labels ("OUTBOUND" on
                // the web), and true gives the Discharge port labels ("DISCH_PORT" on the web).
                case ContainerDataPoint.Generic_LoadData_DischargePort:
                    if (!isTerminal.HasValue)
                        throw new ArgumentOutOfRangeException("Need to know if it is ship or terminal " + cdp.ToString());
                    if (isTerminal.Value == false)
                    {
                        switch (variant)
                        {
                            case NameType.shortest:
                                result = "Outb.";
                                break;
                            case NameType.shortname:
                                result = "Outbound";
                                break;
                            default:
                                result = "Outbound";
                                break;
                        }
                        // Like the break in the LoadPort arm, this leaves the outer switch, so the
                        // Outbound text is not replaced by the discharge port text.
                        break;
                    }
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "D.P.";
                            break;
                        case NameType.shortname:
                            result = "Disch.Port";
                            break;
                        default:
                            result = "Discharge port";
                            break;
                    }
                    break;
                // The shortest label "Note" is also the shortest label of RDC_General_NoteText.
                // The short labels differ ("Note" against "RDC note"), so the web identifiers
                // "NOTE" and "RDC_NOTE" stay distinct.
                case ContainerDataPoint.Generic_LoadData_FreeText:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Note";
                            break;
                        case NameType.shortname:
                            result = "Note";
                            break;
                        default:
                            result = "Note origin from Planning Data";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_LoadData_NatureOfCargo:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Contents";
                            break;
                        case NameType.shortname:
                            result = "Contents";
                            break;
                        default:
                            result = "Contents (nature of cargo)";
                            break;
                    }
                    break;
                // Two enum values share this arm, so the load data size and the ThermoKing
                // configuration size get identical labels in all three lengths. Only
                // WebServiceDataPointName tells them apart, through its SIZE_TK override.
                case ContainerDataPoint.Generic_LoadData_Size:
                case ContainerDataPoint.ThermoKing_Config_Size:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Size";
                            break;
                        case NameType.shortname:
                            result = "Size"; ;
                            break;
                        default:
                            result = "Container size";
                            break;
                    }
                    break;
                // The expected humidity, CO2 and O2 points keep their short labels as log names
                // ("Hum. Exp.", "CO2 Exp.", "O2 Exp."). The humidity web identifier goes from
                // "HUM._EXP." through "HUM__EXP_" to "HUM_EXP".
                case ContainerDataPoint.Generic_LoadData_Humidity:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Hum Exp";
                            break;
                        case NameType.shortname:
                            result = "Hum. Exp.";
                            break;
                        default:
                            result = "Humidity Expected setpoint";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_LoadData_CO2:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "CO2 Exp";
                            break;
                        case NameType.shortname:
                            result = "CO2 Exp.";
                            break;
                        default:
                            result = "CO2 Expected setpoint";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_LoadData_O2:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "O2 Exp";
                            break;
                        case NameType.shortname:
                            result = "O2 Exp.";
                            break;
                        default:
                            result = "O2 Expected setpoint";
                            break;
                    }
                    break;
                // The shortest label "F.A.r.SPexp" is dots only. The web identifier comes from the
                // short label instead: "FreshAir rel. SP Exp." becomes "FRESHAIR_REL__SP_EXP_",
                // then "FRESHAIR_REL_SP_EXP_", and finally "FRESHAIR_REL_SP_EXP".
                case ContainerDataPoint.Generic_LoadData_FreshAirExchangeRelative:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "F.A.r.SPexp";
                            break;
                        case NameType.shortname:
                            result = "FreshAir rel. SP Exp.";
                            break;
                        default:
                            result = "Fresh air exchange relative expected setpoint";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_LoadData_FreshAirExchangeAbsolute:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "F.A.a.SPexp";
                            break;
                        case NameType.shortname:
                            result = "FreshAir abs. SP Exp.";
                            break;
                        default:
                            result = "Fresh air exchange absolute expected setpoint";
                            break;
                    }
                    break;
                // The client code, fan setting, drain, bulb mode and the two defrost values below
                // all mention the Planning System in their full text. None of them has a log name.
                case ContainerDataPoint.Generic_LoadData_ClientCode:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Client";
                            break;
                        case NameType.shortname:
                            result = "Client";
                            break;
                        default:
                            result = "Client code (info received from Planning System)";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_LoadData_FanSetting:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Fan";
                            break;
                        case NameType.shortname:
                            result = "Fan set";
                            break;
                        default:
                            result = "Fan setting (info received from Planning System)";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_LoadData_Drain:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Drain";
                            break;
                        case NameType.shortname:
                            result = "Drain";
                            break;
                        default:
                            result = "Drain (info received from Planning System)";
                            break;
                    }
                    break;
                // The enum member is spelled BulpMode, but the labels read "Bulb mode". That short
                // label is shared with ThermoKing_Config_BulbMode, which is why
                // WebServiceDataPointName overrides the ThermoKing value.
                case ContainerDataPoint.Generic_LoadData_BulpMode:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Bulb";
                            break;
                        case NameType.shortname:
                            result = "Bulb mode";
                            break;
                        default:
                            result = "Bulb mode (info received from Planning System)";
                            break;
                    }
                    break;
                // The short labels "Defr.temperature" and "Defr.interval" contain dots but no
                // spaces, so they become "DEFR_TEMPERATURE" and "DEFR_INTERVAL".
                case ContainerDataPoint.Generic_LoadData_DefrostTemperature:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Defr.tmp";
                            break;
                        case NameType.shortname:
                            result = "Defr.temperature";
                            break;
                        default:
                            result = "Defrost temperature (info received from Planning System)";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_LoadData_DefrostInterval:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Defr.intv";
                            break;
                        case NameType.shortname:
                            result = "Defr.interval";
                            break;
                        default:
                            result = "Defrost interval (info received from Planning System)";
                            break;
                    }
                    break;
                // The first measurement arm. Every Generic_Measurement_ point is grouped as
                // Measurement by prefix. Supply and Return have identical shortest and short
                // labels, and the same text serves as their log name.
                case ContainerDataPoint.Generic_Measurement_SupplyTemp:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Supply";
                            break;
                        case NameType.shortname:
                            result = "Supply";
                            break;
                        default:
                            result = "Supply temperature measured";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Measurement_ReturnTemp:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Return";
                            break;
                        case NameType.shortname:
                            result = "Return";
                            break;
                        default:
                            result = "Return temperature measured";
                            break;
                    }
                    break;
                // "Evap. Temp." gives "EVAP_TEMP" on the web, following the same dot-space
                // collapse as "Op. mode". The log name "Evap.Temp" matches the shortest label
                // rather than the short one.
                case ContainerDataPoint.Generic_Measurement_EvaporatorTemp:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Evap.Temp";
                            break;
                        case NameType.shortname:
                            result = "Evap. Temp.";
                            break;
                        default:
                            result = "Evaporator temperature measured";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Measurement_CondenserTemp:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Cond.Temp";
                            break;
                        case NameType.shortname:
                            result = "Cond. Temp.";
                            break;
                        default:
                            result = "Condenser temperature measured";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Measurement_CompressorTemp:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Comp.Temp";
                            break;
                        case NameType.shortname:
                            result = "Comp. Temp.";
                            break;
                        default:
                            result = "Compressor temperature measured";
                            break;
                    }
                    break;
                // "Comp2. Temp." gives "COMP2_TEMP". KeyToLogName logs the two compressor
                // temperatures as "Compressor" and "Compressor 2", which differ from these labels.
                case ContainerDataPoint.Generic_Measurement_Compressor2Temp:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Comp2.Temp";
                            break;
                        case NameType.shortname:
                            result = "Comp2. Temp.";
                            break;
                        default:
                            result = "Compressor 2 temperature measured";
                            break;
                    }
                    break;
                // The battery points are logged as "Batt.Temp" and "Batt.Volt", without the space
                // that the short labels "Batt. Temp." and "Batt. Volt." contain.
                case ContainerDataPoint.Generic_Measurement_BatteryTemp:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Batt Temp";
                            break;
                        case NameType.shortname:
                            result = "Batt. Temp.";
                            break;
                        default:
                            result = "Battery temperature";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Measurement_BatteryVoltage:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Batt Volt";
                            break;
                        case NameType.shortname:
                            result = "Batt. Volt.";
                            break;
                        default:
                            result = "Battery voltage";
                            break;
                    }
                    break;
                // The four USDA probe arms have identical shortest and short labels. Each is
                // logged under the same text, so the web identifier, label and log name agree
                // apart from case.
                case ContainerDataPoint.Generic_Measurement_USDA1Temp:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "USDA1";
                            break;
                        case NameType.shortname:
                            result = "USDA1";
                            break;
                        default:
                            result = "Cargo probe 1 temperature (USDA) measured";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Measurement_USDA2Temp:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "USDA2";
                            break;
                        case NameType.shortname:
                            result = "USDA2";
                            break;
                        default:
                            result = "Cargo probe 2 temperature (USDA) measured";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Measurement_USDA3Temp:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "USDA3";
                            break;
                        case NameType.shortname:
                            result = "USDA3";
                            break;
                        default:
                            result = "Cargo probe 3 temperature (USDA) measured";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Measurement_USDA4Temp:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "USDA4";
                            break;
                        case NameType.shortname:
                            result = "USDA4";
                            break;
                        default:
                            result = "Cargo probe 4 temperature (USDA) measured";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Measurement_AmbientTemp:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Ambient";
                            break;
                        case NameType.shortname:
                            result = "Ambient";
                            break;
                        default:
                            result = "Ambient temperature";
                            break;
                    }
                    break;
                // CO2, O2 and N2 use the bare chemical formula for both compact labels and for the
                // log name. Only the full text adds "measured".
                case ContainerDataPoint.Generic_Measurement_CO2:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "CO2";
                            break;
                        case NameType.shortname:
                            result = "CO2";
                            break;
                        default:
                            result = "CO2 measured";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Measurement_O2:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "O2";
                            break;
                        case NameType.shortname:
                            result = "O2";
                            break;
                        default:
                            result = "O2 measured";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Measurement_Humidity:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Hum";
                            break;
                        case NameType.shortname:
                            result = "Humidity";
                            break;
                        default:
                            result = "Humidity measured";
                            break;
                    }
                    break;
                // The suction and discharge pressures log as "Suct.Press" and "Disc.Press", while
                // their web identifiers come from the short labels as "SUCT_PRESS" and
                // "DISCH_PRESS".
                case ContainerDataPoint.Generic_Measurement_SuctionPressure:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Suct.Pres";
                            break;
                        case NameType.shortname:
                            result = "Suct. Press.";
                            break;
                        default:
                            result = "Suction pressure measured";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Measurement_DischargePressure:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Disc.Pres";
                            break;
                        case NameType.shortname:
                            result = "Disch. Press.";
                            break;
                        default:
                            result = "Discharge pressure measured";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Measurement_N2:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "N2";
                            break;
                        case NameType.shortname:
                            result = "N2";
                            break;
                        default:
                            result = "N2 measured";
                            break;
                    }
                    break;
                // The per-sensor supply and return arms (Supply1, Supply2, and Return1 and Return2
                // further down) all use the sensor name unchanged as shortest label, short label
                // and log name.
                case ContainerDataPoint.Generic_Measurement_Supply1Sensor:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Supply1";
                            break;
                        case NameType.shortname:
                            result = "Supply1";
                            break;
                        default:
                            result = "Supply temperature sensor 1 measured";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Measurement_Supply2Sensor:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Supply2";
                            break;
                        case NameType.shortname:
                            result = "Supply2";
                            break;
                        default:
                            result = "Supply temperature sensor 2 measured";
                            break;
                    }
                    break;
                // The fresh air exchange measurements have no log name. KeyToLogName returns
                // DataPointNotLogged for the relative, absolute and delay points alike.
                case ContainerDataPoint.Generic_Measurement_FreshAirExchangeRelative:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "F.A.rel.";
                            break;
                        case NameType.shortname:
                            result = "FreshAir rel.";
                            break;
                        default:
                            result = "Fresh air exchange relative measured";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Measurement_FreshAirExchangeAbsolute:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "F.A.abs.";
                            break;
                        case NameType.shortname:
                            result = "FreshAir abs.";
                            break;
                        default:
                            result = "Fresh air exchange absolute measured";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Measurement_FreshAirExchangeDelay:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "F.A. delay";
                            break;
                        case NameType.shortname:
                            result = "FreshAir delay";
                            break;
                        default:
                            result = "Fresh air exchange delay reported by controller";
                            break;
                    }
                    break;
                // "Current Ph.A" becomes "CURRENT PH.A", then "CURRENT_PH.A", then "CURRENT_PH_A".
                // The log name "Current ph.A" uses a lower-case "ph", so it is not the short
                // label.
                case ContainerDataPoint.Generic_Measurement_CurrentPhaseA:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Current A";
                            break;
                        case NameType.shortname:
                            result = "Current Ph.A";
                            break;
                        default:
                            result = "Current draw phase A measured";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Measurement_CurrentPhaseB:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Current B";
                            break;
                        case NameType.shortname:
                            result = "Current Ph.B";
                            break;
                        default:
                            result = "Current draw phase B measured";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Measurement_CurrentPhaseC:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Current C";
                            break;
                        case NameType.shortname:
                            result = "Current Ph.C";
                            break;
                        default:
                            result = "Current draw phase C measured";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Measurement_SuctionTemperature:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Suct.Temp";
                            break;
                        case NameType.shortname:
                            result = "Suct. Temp.";
                            break;
                        default:
                            result = "Suction Temperature";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Measurement_DischargeTemperature:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Disc.Temp";
                            break;
                        case NameType.shortname:
                            result = "Disch. Temp.";
                            break;
                        default:
                            result = "Discharge Temperature";
                            break;
                    }
                    break;
                // Voltage, Frequency and CurrentDraw have identical shortest and short labels, and
                // KeyToLogName uses those words again as log names.
                case ContainerDataPoint.Generic_Measurement_Voltage:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Voltage";
                            break;
                        case NameType.shortname:
                            result = "Voltage";
                            break;
                        default:
                            result = "Voltage of supplied power";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Measurement_Frequency:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Frequency";
                            break;
                        case NameType.shortname:
                            result = "Frequency";
                            break;
                        default:
                            result = "Frequency of supplied power";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Measurement_CurrentDraw:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Current";
                            break;
                        case NameType.shortname:
                            result = "Current";
                            break;
                        default:
                            result = "Current draw measured";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Measurement_Return1Sensor:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Return1";
                            break;
                        case NameType.shortname:
                            result = "Return1";
                            break;
                        default:
                            result = "Return temperature sensor 1 measured";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Measurement_Return2Sensor:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Return2";
                            break;
                        case NameType.shortname:
                            result = "Return2";
                            break;
                        default:
                            result = "Return temperature sensor 2 measured";
                            break;
                    }
                    break;
                // The first setpoint arm. The Generic_Setpoint_ prefix puts these points in the
                // Measurement group. The temperature setpoint is logged as "Setpoint", and the
                // humidity one as "Humidity SP", rather than the short label "Hum SP".
                case ContainerDataPoint.Generic_Setpoint_Temperature:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Temp SP";
                            break;
                        case NameType.shortname:
                            result = "Temp SP";
                            break;
                        default:
                            result = "Temperature setpoint reported by controller";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Setpoint_Humidity:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Hum SP";
                            break;
                        case NameType.shortname:
                            result = "Hum SP";
                            break;
                        default:
                            result = "Humidity setpoint reported by controller";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Setpoint_CO2:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "CO2 SP";
                            break;
                        case NameType.shortname:
                            result = "CO2 SP";
                            break;
                        default:
                            result = "CO2 setpoint reported by controller";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Setpoint_O2:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "O2 SP";
                            break;
                        case NameType.shortname:
                            result = "O2 SP";
                            break;
                        default:
                            result = "O2 setpoint reported by controller";
                            break;
                    }
                    break;
                // "FreshAir rel. SP" becomes "FRESHAIR_REL_SP" on the web after the double
                // underscore from "REL._" collapses. Neither fresh air setpoint is logged.
                case ContainerDataPoint.Generic_Setpoint_FreshAirExchangeRelative:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "F.A.rel.SP";
                            break;
                        case NameType.shortname:
                            result = "FreshAir rel. SP";
                            break;
                        default:
                            result = "Fresh air exchange relative setpoint reported by controller";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Setpoint_FreshAirExchangeAbsolute:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "F.A.abs.SP";
                            break;
                        case NameType.shortname:
                            result = "FreshAir abs. SP";
                            break;
                        default:
                            result = "Fresh air exchange absolute setpoint reported by controller";
                            break;
                    }
                    break;
                // The short label "Defrost SP" gives "DEFROST_SP". This setpoint is grouped as
                // Measurement by prefix but has no log name.
                case ContainerDataPoint.Generic_Setpoint_DefrostTermination:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Def. SP";
                            break;
                        case NameType.shortname:
                            result = "Defrost SP";
                            break;
                        default:
                            result = "Defrost termination setpoint reported by controller";
                            break;
                    }
                    break;
                // The first modem arm. GetDataPointGroup puts all Generic_Modem_ points in Other,
                // and KeyToLogName logs none of them.
                case ContainerDataPoint.Generic_Modem_SlaveModem:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Modem";
                            break;
                        case NameType.shortname:
                            result = "Modem";
                            break;
                        default:
                            result = "Container modem";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Modem_Routing:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Routing";
                            break;
                        case NameType.shortname:
                            result = "Routing";
                            break;
                        default:
                            result = "Modem routing";
                            break;
                    }
                    break;
                // The enum member says Bluetooth, while the labels use "WL" and describe a short
                // range wireless address. The web identifier is "WLADDRESS".
                case ContainerDataPoint.Generic_Modem_BluetoothAddress:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "WLaddr";
                            break;
                        case NameType.shortname:
                            result = "WLaddress";
                            break;
                        default:
                            result = "Short range WireLess address of modem";
                            break;
                    }
                    break;
                // The version labels "ModemSWver" and "ModemFWver" have no separators, so their
                // web identifiers are simply upper-cased: "MODEMSWVER" and "MODEMFWVER".
                case ContainerDataPoint.Generic_Modem_SoftwareVersion:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "ModemSW";
                            break;
                        case NameType.shortname:
                            result = "ModemSWver";
                            break;
                        default:
                            result = "Modems software version";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Modem_FirmwareVersion:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "ModemFW";
                            break;
                        case NameType.shortname:
                            result = "ModemFWver";
                            break;
                        default:
                            result = "Modems firmware version";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Modem_PowerlineCPU_HWversion:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "PCTcpuHW";
                            break;
                        case NameType.shortname:
                            result = "PCTcpuHWver";
                            break;
                        default:
                            result = "Modems powerline processors hardware version";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Modem_PowerlineCPU_SWversion:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "PCTcpuSW";
                            break;
                        case NameType.shortname:
                            result = "PCTcpuSWver";
                            break;
                        default:
                            result = "Modems powerline processors software version";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Modem_DIDAinfo:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Modem DIDA";
                            break;
                        case NameType.shortname:
                            result = "Modem DIDA";
                            break;
                        default:
                            result = "Modems DIDA info / serial number";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Modem_DefaultPowerlineID:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "DefPCTid";
                            break;
                        case NameType.shortname:
                            result = "DefaultPCTid";
                            break;
                        default:
                            result = "Default powerline communication ID";
                            break;
                    }
                    break;
                // The first ThermoKing arm. GetDataPointGroup puts every ThermoKing_ value in
                // Measurement by prefix, including IDs, caption text and configuration items.
                // KeyToLogName returns DataPointNotLogged for all of them.
                case ContainerDataPoint.ThermoKing_General_EvaporatorSpeed:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Evap.speed";
                            break;
                        case NameType.shortname:
                            result = "Evap. speed";
                            break;
                        default:
                            result = "Evaporator speed";
                            break;
                    }
                    break;
                case ContainerDataPoint.ThermoKing_General_ControllerId:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Ctrl ID";
                            break;
                        case NameType.shortname:
                            result = "Controller ID";
                            break;
                        default:
                            result = "Controller ID number";
                            break;
                    }
                    break;
                case ContainerDataPoint.ThermoKing_General_ControllerCaptionText:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Ctrl text";
                            break;
                        case NameType.shortname:
                            result = "Controller text";
                            break;
                        default:
                            result = "Controller caption text";
                            break;
                    }
                    break;
                // The shortest and short labels are both "Unit ID", giving "UNIT_ID" on the web.
                // Only the full text adds the qualifier in parentheses.
                case ContainerDataPoint.ThermoKing_General_Unit_Id:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Unit ID";
                            break;
                        case NameType.shortname:
                            result = "Unit ID";
                            break;
                        default:
                            result = "Unit ID number (TK internal SCM number)";
                            break;
                    }
                    break;
                // The power on and last power off points use the same text for shortest and short
                // labels, which gives "POWER_ON" and "POWER_OFF".
                case ContainerDataPoint.ThermoKing_General_Power_On:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Power on";
                            break;
                        case NameType.shortname:
                            result = "Power on";
                            break;
                        default:
                            result = "Controller power on time";
                            break;
                    }
                    break;
                case ContainerDataPoint.ThermoKing_General_Last_Power_Off:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Power off";
                            break;
                        case NameType.shortname:
                            result = "Power off";
                            break;
                        default:
                            result = "Controller last power off time";
                            break;
                    }
                    break;
                case ContainerDataPoint.ThermoKing_General_UnitReengageTime:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Reengage";
                            break;
                        case NameType.shortname:
                            result = "Reengage time";
                            break;
                        default:
                            result = "Time until unit reengage (stopped by operator functionality)";
                            break;
                    }
                    break;
                case ContainerDataPoint.ThermoKing_General_LimitedCapacity:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Lim.Cap.";
                            break;
                        case NameType.shortname:
                            result = "Limited cap.";
                            break;
                        default:
                            result = "Running with limited capacity";
                            break;
                    }
                    break;
                // "Op. sub mode" goes from "OP._SUB_MODE" through "OP__SUB_MODE" to "OP_SUB_MODE",
                // the same pattern as the generic running mode.
                case ContainerDataPoint.ThermoKing_General_RunningSubMode:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "OpSubMode";
                            break;
                        case NameType.shortname:
                            result = "Op. sub mode";
                            break;
                        default:
                            result = "Operating sub mode";
                            break;
                    }
                    break;
                // The four USDA correction arms differ only in the probe number. "USDA1 Corr."
                // gives "USDA1_CORR" once the trailing underscore is trimmed.
                case ContainerDataPoint.ThermoKing_Config_USDA1Correction:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "USDA1Corr.";
                            break;
                        case NameType.shortname:
                            result = "USDA1 Corr.";
                            break;
                        default:
                            result = "Cargo probe 1 correction (USDA)";
                            break;
                    }
                    break;
                case ContainerDataPoint.ThermoKing_Config_USDA2Correction:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "USDA2Corr.";
                            break;
                        case NameType.shortname:
                            result = "USDA2 Corr.";
                            break;
                        default:
                            result = "Cargo probe 2 correction (USDA)";
                            break;
                    }
                    break;
                case ContainerDataPoint.ThermoKing_Config_USDA3Correction:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "USDA3Corr.";
                            break;
                        case NameType.shortname:
                            result = "USDA3 Corr.";
                            break;
                        default:
                            result = "Cargo probe 3 correction (USDA)";
                            break;
                    }
                    break;
                case ContainerDataPoint.ThermoKing_Config_USDA4Correction:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "USDA4Corr.";
                            break;
                        case NameType.shortname:
                            result = "USDA4 Corr.";
                            break;
                        default:
                            result = "Cargo probe 4 correction (USDA)";
                            break;
                    }
                    break;
                case ContainerDataPoint.ThermoKing_Config_WaterCooledOperation:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "WaterCool";
                            break;
                        case NameType.shortname:
                            result = "Water Cooled";
                            break;
                        default:
                            result = "Water cooled operation";
                            break;
                    }
                    break;
                // The shortest label "InRange" duplicates Generic_General_InRange. The short label
                // "In Range temp." gives the distinct web identifier "IN_RANGE_TEMP".
                case ContainerDataPoint.ThermoKing_Config_InRangeTempLimit:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "InRange";
                            break;
                        case NameType.shortname:
                            result = "In Range temp.";
                            break;
                        default:
                            result = "In range temperature limit";
                            break;
                    }
                    break;
                case ContainerDataPoint.ThermoKing_Config_HumidityMode:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "HumMode.";
                            break;
                        case NameType.shortname:
                            result = "Humidity Mode";
                            break;
                        default:
                            result = "Humidity mode";
                            break;
                    }
                    break;
                // The shortest label "FAE mode." has a trailing dot that the short label lacks.
                // The web identifier comes from the short label, so it is "FAE_MODE".
                case ContainerDataPoint.ThermoKing_Config_FreshAirExchangeMode:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "FAE mode.";
                            break;
                        case NameType.shortname:
                            result = "FAE mode";
                            break;
                        default:
                            result = "Fresh air exchange mode";
                            break;
                    }
                    break;
                case ContainerDataPoint.ThermoKing_Config_EvaporatorFanType:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "EvapType.";
                            break;
                        case NameType.shortname:
                            result = "Evap. fan type";
                            break;
                        default:
                            result = "Evaporator fan type";
                            break;
                    }
                    break;
                // Economy mode uses the same text for the short and full labels. The minimum and
                // maximum arms below give "ECONOMY_MIN" and "ECONOMY_MAX" once the trailing
                // underscores are trimmed.
                case ContainerDataPoint.ThermoKing_Config_EconomyMode:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Eco.Mode";
                            break;
                        case NameType.shortname:
                            result = "Economy mode";
                            break;
                        default:
                            result = "Economy mode";
                            break;
                    }
                    break;
                case ContainerDataPoint.ThermoKing_Config_EconomyMin:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Eco.Min";
                            break;
                        case NameType.shortname:
                            result = "Economy min.";
                            break;
                        default:
                            result = "Economy minimum";
                            break;
                    }
                    break;
                case ContainerDataPoint.ThermoKing_Config_EconomyMax:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Eco.Max";
                            break;
                        case NameType.shortname:
                            result = "Economy max.";
                            break;
                        default:
                            result = "Economy maximum";
                            break;
                    }
                    break;
                case ContainerDataPoint.ThermoKing_Config_CondenserFanType:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "CondType";
                            break;
                        case NameType.shortname:
                            result = "Cond. fan type";
                            break;
                        default:
                            result = "Condenser fan type";
                            break;
                    }
                    break;
                // All three CA mode labels are identical, giving "CA_MODE" on the web.
                case ContainerDataPoint.ThermoKing_Config_CaMode:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "CA mode";
                            break;
                        case NameType.shortname:
                            result = "CA mode";
                            break;
                        default:
                            result = "CA mode";
                            break;
                    }
                    break;
                // All three labels are "Bulb mode", the same as Generic_LoadData_BulpMode's short
                // label. WebServiceDataPointName never reaches this arm for its own output,
                // because it returns BULB_MODE_TK first.
                case ContainerDataPoint.ThermoKing_Config_BulbMode:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Bulb mode";
                            break;
                        case NameType.shortname:
                            result = "Bulb mode";
                            break;
                        default:
                            result = "Bulb mode";
                            break;
                    }
                    break;
                // The short and full labels are identical here; the web identifier is
                // "AFAM_MOTOR_TYPE".
                case ContainerDataPoint.ThermoKing_Config_AfamMotorType:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "AFAMMotor";
                            break;
                        case NameType.shortname:
                            result = "AFAM motor type";
                            break;
                        default:
                            result = "AFAM motor type";
                            break;
                    }
                    break;
                // The first diagnostic arm. GetDataPointGroup puts all Generic_Diagnostic_ points
                // in Other. Several of these arms use one token for both compact forms, such as
                // "MsgCount" and "Invalids".
                case ContainerDataPoint.Generic_Diagnostic_CurrentMaster:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "CurMaster";
                            break;
                        case NameType.shortname:
                            result = "CurrentMaster";
                            break;
                        default:
                            result = "Current Master";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Diagnostic_CurrentMasterNodeNo:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Mnode";
                            break;
                        case NameType.shortname:
                            result = "MastNode";
                            break;
                        default:
                            result = "Current Master Node No.";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Diagnostic_CurrentMasterNetNo:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Mnet";
                            break;
                        case NameType.shortname:
                            result = "MastNet";
                            break;
                        default:
                            result = "Current Master Network No.";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Diagnostic_MessageCount:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "MsgCount";
                            break;
                        case NameType.shortname:
                            result = "MsgCount";
                            break;
                        default:
                            result = "Message Count";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Diagnostic_InvalidCount:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Invalids";
                            break;
                        case NameType.shortname:
                            result = "Invalids";
                            break;
                        default:
                            result = "Invalid Messages Count";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Diagnostic_NoResponseCount:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "NoResp";
                            break;
                        case NameType.shortname:
                            result = "NoResp";
                            break;
                        default:
                            result = "No Response Count";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Diagnostic_LoginCount:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Logins";
                            break;
                        case NameType.shortname:
                            result = "Logins";
                            break;
                        default:
                            result = "Login Count";
                            break;
                    }
                    break;
                // The UTC timestamp arms use single tokens with no spaces or dots, so their web
                // identifiers are just upper-cased: "FIRSTLOGINUTC", "LASTLOGINUTC" and so on.
                case ContainerDataPoint.Generic_Diagnostic_FirstLoginUTC:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "FirstLoginUTC";
                            break;
                        case NameType.shortname:
                            result = "FirstLoginUTC";
                            break;
                        default:
                            result = "First Login (UTC)";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Diagnostic_LastLoginUTC:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "LastLoginUTC";
                            break;
                        case NameType.shortname:
                            result = "LastLoginUTC";
                            break;
                        default:
                            result = "Last Login (UTC)";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Diagnostic_LastPollTryUTC:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "LastPollTryUTC";
                            break;
                        case NameType.shortname:
                            result = "LastPollTryUTC";
                            break;
                        default:
                            result = "Last Poll Try (UTC)";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Diagnostic_LastPollAnswerUTC:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "LastPollAnswerUTC";
                            break;
                        case NameType.shortname:
                            result = "LastPollAnswerUTC";
                            break;
                        default:
                            result = "Last Poll Answer (UTC)";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Diagnostic_TotalTimeOnline:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "TotalTimeOnline";
                            break;
                        case NameType.shortname:
                            result = "TotalTimeOnline";
                            break;
                        default:
                            result = "Total Time Online";
                            break;
                    }
                    break;
                // The member name contains LoadData, but its prefix is Generic_Diagnostic_. The
                // StartsWith("Generic_LoadData") test in GetDataPointGroup therefore fails, and
                // the point is grouped as Other.
                case ContainerDataPoint.Generic_Diagnostic_LoadData_FirstUpdateUTC:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "FirstPD";
                            break;
                        case NameType.shortname:
                            result = "First PlanData UTC";
                            break;
                        default:
                            result = "UTC time when Planning Data was first received from Planning System";
                            break;
                    }
                    break;
                // The full text contains an apostrophe in "unack'ed". The short label
                // "PDdeleteFailed" gives "PDDELETEFAILED".
                case ContainerDataPoint.Generic_Diagnostic_LoadData_CouldNotBeDeleted:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "PDdelFail";
                            break;
                        case NameType.shortname:
                            result = "PDdeleteFailed";
                            break;
                        default:
                            result = "No more in Planning Data, but could not delete (online/unack'ed)";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Diagnostic_LastUpdated_Externally:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "LastUpdatedExt";
                            break;
                        case NameType.shortname:
                            result = "LastUpdatedExt";
                            break;
                        default:
                            result = "UTC time when live data was last updated from external system";
                            break;
                    }
                    break;
                // The enum member says LGPRS, while the labels say CMN. The timestamp's web
                // identifier is "LASTUPDATEDCMN".
                case ContainerDataPoint.Generic_Diagnostic_LastUpdated_LGPRS:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "LastUpdatedCMN";
                            break;
                        case NameType.shortname:
                            result = "LastUpdatedCMN";
                            break;
                        default:
                            result = "UTC time when live data was last updated from Container Mobile Network";
                            break;
                    }
                    break;
                // The first internal arm. GetDataPointGroup puts all Generic_Internal_ points in
                // Other. Of these, only Source has a log name.
                case ContainerDataPoint.Generic_Internal_OnlineDataOK:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "OnlDataOK";
                            break;
                        case NameType.shortname:
                            result = "OnlineDataOK";
                            break;
                        default:
                            result = "Container has data (Temp SP, Supply and Return temp) via PCT or other online source, and it is not obsolete";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Internal_RDCdataOK:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "RDCdataOK";
                            break;
                        case NameType.shortname:
                            result = "RDCdataOK";
                            break;
                        default:
                            result = "Container has data (Temp SP, Supply or Return temp) via RDC or other offline source, and it is not obsolete";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Internal_ContainerIsObsolete:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Obsolete";
                            break;
                        case NameType.shortname:
                            result = "Obsolete";
                            break;
                        default:
                            result = "Container has data (Supply, Return temp/temp SP) but it is obsolete";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Internal_ModemExpected:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "ModemExp";
                            break;
                        case NameType.shortname:
                            result = "ModemExpected";
                            break;
                        default:
                            result = "The container is expected to have a modem due to historical data";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Internal_Monitored:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Monitored";
                            break;
                        case NameType.shortname:
                            result = "Monitored";
                            break;
                        default:
                            result = "The container is automatically monitored = it is discrete online";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Internal_LGPRSmonitored:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "CMNmon";
                            break;
                        case NameType.shortname:
                            result = "CMNmonitored";
                            break;
                        default:
                            result = "The container is automatically monitored by Container Mobile Network";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Internal_LGPRSmisc:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "CMNmisc";
                            break;
                        case NameType.shortname:
                            result = "CMNmiscInfo";
                            break;
                        default:
                            result = "Miscellaneous info related to the Container Mobile Network communication";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Internal_Source:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Source";
                            break;
                        case NameType.shortname:
                            result = "Source";
                            break;
                        default:
                            result = "Data source of measuring values for this container";
                            break;
                    }
                    break;
                // "Temp.SP match" becomes "TEMP.SP_MATCH" after the space is replaced, and
                // "TEMP_SP_MATCH" after the dot is.
                case ContainerDataPoint.Generic_Internal_TemperatureSetpointIsOK:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "TempSPok";
                            break;
                        case NameType.shortname:
                            result = "Temp.SP match";
                            break;
                        default:
                            result = "Temperature actual and expected setpoints are matching";
                            break;
                    }
                    break;
                // The hyphen in "Supply-SP" and "Return-SP" is not rewritten, so the web
                // identifiers keep it: "SUPPLY-SP" and "RETURN-SP".
                case ContainerDataPoint.Generic_Internal_SupplyDiffSP:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Sup-SP";
                            break;
                        case NameType.shortname:
                            result = "Supply-SP";
                            break;
                        default:
                            result = "Supply temperature minus actual setpoint";
                            break;
                    }
                    break;
                case ContainerDataPoint.Generic_Internal_ReturnDiffSP:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Ret-SP";
                            break;
                        case NameType.shortname:
                            result = "Return-SP";
                            break;
                        default:
                            result = "Return temperature minus actual setpoint";
                            break;
                    }
                    break;
                // The only Carrier arm. The Carrier_General prefix places it in Other, and the
                // short label "Extern.datacord" gives "EXTERN_DATACORD".
                case ContainerDataPoint.Carrier_General_HasExternalDatacorder:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "ExtDatac.";
                            break;
                        case NameType.shortname:
                            result = "Extern.datacord";
                            break;
                        default:
                            result = "Has external Datacorder";
                            break;
                    }
                    break;
                // The RDC note's shortest label "Note" duplicates Generic_LoadData_FreeText's. The
                // RDC points are grouped as Other.
                case ContainerDataPoint.RDC_General_NoteText:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Note";
                            break;
                        case NameType.shortname:
                            result = "RDC note";
                            break;
                        default:
                            result = "Note written by user on RDC";
                            break;
                    }
                    break;
                case ContainerDataPoint.RDC_General_LastUpdated:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Updated";
                            break;
                        case NameType.shortname:
                            result = "Last updated RDC";
                            break;
                        default:
                            result = "Latest time when container's data were updated in RDC";
                            break;
                    }
                    break;
                // The first four-pole arm. StationID and PlugNo stay in Other by prefix. The
                // CompressorRunning, Defrosting and InRange points are moved to Measurement by the
                // override list in GetDataPointGroup.
                case ContainerDataPoint.Fourpole_General_StationID:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Station";
                            break;
                        case NameType.shortname:
                            result = "4P Station ID";
                            break;
                        default:
                            result = "User's description of the four-pole station / unit";
                            break;
                    }
                    break;
                case ContainerDataPoint.Fourpole_General_PlugNo:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Plug";
                            break;
                        case NameType.shortname:
                            result = "PlugNo";
                            break;
                        default:
                            result = "Number of the plug at the four-pole station / unit";
                            break;
                    }
                    break;
                // Logged as "Compr.running". This is the only Fourpole_ point that KeyToLogName
                // covers.
                case ContainerDataPoint.Fourpole_General_CompressorRunning:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "C.Run";
                            break;
                        case NameType.shortname:
                            result = "Cmpr.Runn";
                            break;
                        default:
                            result = "Compressor running";
                            break;
                    }
                    break;
                case ContainerDataPoint.Fourpole_General_Defrosting:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "Defr4p";
                            break;
                        case NameType.shortname:
                            result = "Defrosting4p";
                            break;
                        default:
                            result = "Defrosting due to four pole signal";
                            break;
                    }
                    break;
                case ContainerDataPoint.Fourpole_General_InRange:
                    switch (variant)
                    {
                        case NameType.shortest:
                            result = "InRange4p";
                            break;
                        case NameType.shortname:
                            result = "In range 4p";
                            break;
                        default:
                            result = "Temperature is in range due to four pole signal";
                            break;
                    }
                    break;
                // Reached for any enum value without an arm, including an undefined numeric value
                // cast to ContainerDataPoint. The single-string constructor stores this text as
                // the exception's ParamName.
                default:
                    throw new ArgumentOutOfRangeException("No text defined for datapoint " + cdp.ToString());
            }
            return result;
        }

        #endregion

        #region Constants

        /// <summary>
        /// Classifies in two stages. First a prefix test on the enum member's name picks LoadData,
        /// Measurement or Other, with Unknown if no prefix matches. Then a fixed list of General
        /// and Fourpole points is forced to Measurement. Example: Generic_General_Defrosting
        /// matches "Generic_General" and becomes Other, then the switch changes it to Measurement.
        /// Generic_General_IMEI stays Other.
        /// </summary>
        public static DataPointGroup GetDataPointGroup(ContainerDataPoint cdp)
        {
            DataPointGroup result = DataPointGroup.Unknown;
            // The grouping depends on the enum member names themselves, so renaming a member can
            // move it to another group. An undefined numeric value formats as digits, matches no
            // prefix, and stays Unknown unless the switch lists it.
            string cdpname = cdp.ToString();
            // The LoadData test comes first. Every "ThermoKing_" value, configuration points
            // included, falls under Measurement together with the generic measurement and setpoint
            // prefixes.
            if (cdpname.StartsWith("Generic_LoadData")) result = DataPointGroup.LoadData;
            else if (cdpname.StartsWith("Generic_Measurement") || cdpname.StartsWith("Generic_Setpoint") || cdpname.StartsWith("ThermoKing_")) result = DataPointGroup.Measurement;
            else if (cdpname.StartsWith("Generic_Diagnostic") || cdpname.StartsWith("Generic_Modem") || cdpname.StartsWith("Generic_Internal") || cdpname.StartsWith("Generic_General") || cdpname.StartsWith("RDC_General") || cdpname.StartsWith("Carrier_General") || cdpname.StartsWith("Fourpole_General")) result = DataPointGroup.Other;


            // Overrides the prefix result only for the listed points, all of which had been
            // grouped as Other. Points not listed keep the prefix result, among them Online, the
            // controller identity points, TimeForLastDefrost, LogInterval and TripStart.
            switch (cdp)
            {
                case ContainerDataPoint.Generic_General_Defrosting:
                case ContainerDataPoint.Generic_General_InRange:
                case ContainerDataPoint.Fourpole_General_Defrosting:
                case ContainerDataPoint.Fourpole_General_InRange:
                case ContainerDataPoint.Fourpole_General_CompressorRunning:
                case ContainerDataPoint.Generic_General_ControllerTime:
                case ContainerDataPoint.Generic_General_RunningMode:
                case ContainerDataPoint.Generic_General_EfficiencyMode:
                case ContainerDataPoint.Generic_General_HumidityControlMode:
                case ContainerDataPoint.Generic_General_TimeForNextDefrost:
                case ContainerDataPoint.Generic_General_RunningState:
                case ContainerDataPoint.Generic_General_PowerStatus:
                case ContainerDataPoint.Generic_General_ControllerConnected:
                case ContainerDataPoint.Generic_General_OnPCT:
                case ContainerDataPoint.Generic_General_GPS_Longitude:
                case ContainerDataPoint.Generic_General_GPS_Latitude:
                case ContainerDataPoint.Generic_General_GPS_Location:
                case ContainerDataPoint.Generic_General_ExpectedWakeupPeriod:
                case ContainerDataPoint.Generic_General_ASCmode:
                case ContainerDataPoint.Generic_General_ACTmode:
                case ContainerDataPoint.Generic_General_SmartPTIenabled:
                case ContainerDataPoint.Generic_General_DaysSmartPTIvalid:
                case ContainerDataPoint.Generic_General_PTIstatus:
                case ContainerDataPoint.Generic_General_CondenserMotorStatus:
                case ContainerDataPoint.Generic_General_EvaporatorMotorStatus:
                    result = DataPointGroup.Measurement;
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Maps a subset of data points to the names used for log columns. Some log names differ
        /// from the short labels, for example "Batt.Temp" against "Batt. Temp.", and "Setpoint"
        /// against "Temp SP". Every other point, including all ThermoKing, Modem and Diagnostic
        /// values, gets the current value of DataPointNotLogged.
        /// </summary>
        public static string KeyToLogName(ContainerDataPoint cdp)
        {
            // The fallback value is read from the static field at call time, so an assignment to
            // DataPointNotLogged changes what this method returns for unlisted points.
            string result = DataPointNotLogged;
            switch (cdp)
            {
                case ContainerDataPoint.Generic_General_Defrosting:
                    result = "Defrosting";
                    break;
                case ContainerDataPoint.Generic_General_InRange:
                    result = "Temp.in range";
                    break;
                case ContainerDataPoint.Fourpole_General_CompressorRunning:
                    result = "Compr.running";
                    break;
                case ContainerDataPoint.Generic_General_Online:
                    result = "Online";
                    break;
                // Only four load data points are logged (CO2, Humidity, O2 and Temperature). The
                // expected temperature uses "SP Exp.", while the other three reuse their short
                // labels.
                case ContainerDataPoint.Generic_LoadData_CO2:
                    result = "CO2 Exp.";
                    break;
                case ContainerDataPoint.Generic_LoadData_Humidity:
                    result = "Hum. Exp.";
                    break;
                case ContainerDataPoint.Generic_LoadData_O2:
                    result = "O2 Exp.";
                    break;
                case ContainerDataPoint.Generic_LoadData_Temperature:
                    result = "SP Exp.";
                    break;
                case ContainerDataPoint.Generic_Measurement_AmbientTemp:
                    result = "Ambient";
                    break;
                case ContainerDataPoint.Generic_Measurement_BatteryTemp:
                    result = "Batt.Temp";
                    break;
                case ContainerDataPoint.Generic_Measurement_BatteryVoltage:
                    result = "Batt.Volt";
                    break;
                case ContainerDataPoint.Generic_Measurement_CO2:
                    result = "CO2";
                    break;
                case ContainerDataPoint.Generic_Measurement_CurrentDraw:
                    result = "Current";
                    break;
                case ContainerDataPoint.Generic_Measurement_DischargePressure:
                    result = "Disc.Press";
                    break;
                case ContainerDataPoint.Generic_Measurement_EvaporatorTemp:
                    result = "Evap.Temp";
                    break;
                case ContainerDataPoint.Generic_Measurement_Humidity:
                    result = "Humidity";
                    break;
                case ContainerDataPoint.Generic_Measurement_N2:
                    result = "N2";
                    break;
                case ContainerDataPoint.Generic_Measurement_O2:
                    result = "O2";
                    break;
                case ContainerDataPoint.Generic_Measurement_Return1Sensor:
                    result = "Return1";
                    break;
                case ContainerDataPoint.Generic_Measurement_Return2Sensor:
                    result = "Return2";
                    break;
                case ContainerDataPoint.Generic_Measurement_ReturnTemp:
                    result = "Return";
                    break;
                case ContainerDataPoint.Generic_Measurement_SuctionPressure:
                    result = "Suct.Press";
                    break;
                case ContainerDataPoint.Generic_Measurement_Supply1Sensor:
                    result = "Supply1";
                    break;
                case ContainerDataPoint.Generic_Measurement_Supply2Sensor:
                    result = "Supply2";
                    break;
                case ContainerDataPoint.Generic_Measurement_SupplyTemp:
                    result = "Supply";
                    break;
                case ContainerDataPoint.Generic_Measurement_USDA1Temp:
                    result = "USDA1";
                    break;
                case ContainerDataPoint.Generic_Measurement_USDA2Temp:
                    result = "USDA2";
                    break;
                case ContainerDataPoint.Generic_Measurement_USDA3Temp:
                    result = "USDA3";
                    break;
                case ContainerDataPoint.Generic_Measurement_USDA4Temp:
                    result = "USDA4";
                    break;
                // The setpoint log names are "CO2 SP", "Humidity SP", "O2 SP" and "Setpoint".
                // Neither fresh air setpoint nor the defrost termination setpoint appears here.
                case ContainerDataPoint.Generic_Setpoint_CO2:
                    result = "CO2 SP";
                    break;
                case ContainerDataPoint.Generic_Setpoint_Humidity:
                    result = "Humidity SP";
                    break;
                case ContainerDataPoint.Generic_Setpoint_O2:
                    result = "O2 SP";
                    break;
                case ContainerDataPoint.Generic_Setpoint_Temperature:
                    result = "Setpoint";
                    break;

                // This second block covers the compressor, phase current, suction and discharge
                // temperature, voltage and frequency measurements. Their names differ slightly
                // from the short labels, for example "Current ph.A" and "Disc.Temp".
                case ContainerDataPoint.Generic_Measurement_CondenserTemp:
                    result = "Condenser";
                    break;
                case ContainerDataPoint.Generic_Measurement_CompressorTemp:
                    result = "Compressor";
                    break;
                case ContainerDataPoint.Generic_Measurement_Compressor2Temp:
                    result = "Compressor 2";
                    break;
                case ContainerDataPoint.Generic_Measurement_CurrentPhaseA:
                    result = "Current ph.A";
                    break;
                case ContainerDataPoint.Generic_Measurement_CurrentPhaseB:
                    result = "Current ph.B";
                    break;
                case ContainerDataPoint.Generic_Measurement_CurrentPhaseC:
                    result = "Current ph.C";
                    break;
                case ContainerDataPoint.Generic_Measurement_SuctionTemperature:
                    result = "Suct.Temp";
                    break;
                case ContainerDataPoint.Generic_Measurement_DischargeTemperature:
                    result = "Disc.Temp";
                    break;
                case ContainerDataPoint.Generic_Measurement_Voltage:
                    result = "Voltage";
                    break;
                case ContainerDataPoint.Generic_Measurement_Frequency:
                    result = "Frequency";
                    break;
                // Source and PwrStat are the only Internal and General status points in this
                // table, apart from Defrosting, InRange and Online above.
                case ContainerDataPoint.Generic_Internal_Source:
                    result = "Source";
                    break;
                case ContainerDataPoint.Generic_General_PowerStatus:
                    result = "PwrStat";
                    break;
                // Leaves result at the DataPointNotLogged value, which is how callers learn that a
                // point has no log column.
                default:
                    break;
            }
            return result;
        }
        #endregion
    }
}
