/*
 * Turns the raw text of one BAPLIE container group into display-ready fields: load and discharge
 * ports, stowage position, free-text notes, dangerous-goods and cargo text, reefer setpoint,
 * container id, and a combined size, type and weight string. All parsing happens in the
 * constructor. It splits the group into segments, picks segments by their tag prefix and fills the
 * fields in a fixed order. Problems go through AddError and AddLogMsg into one shared parse log. A
 * fatal error clears MetaData_HasUsefulData and usually returns at once, leaving every later field
 * unset. The LoadDataStatus settings decide whether missing position or setpoint data is ignored,
 * logged as non-fatal, or fatal.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Valreren.Utilities;
using ALVITIA.Valreren.Utils.Domain.LoadData.Navis;
using ALVITIA.Valreren6.Business.LoadData;

namespace Valreren.Domain.LoadData.BaplieReader
{
    /// <summary>
    /// Parse a BAPLIE Container Group message
    /// </summary>
    [DataContract]
    public class BaplieContainer
    {
        /// <summary>
        /// Separator placed between entries in the display strings built from FTX, DGS and GDS
        /// segments; RemoveTrailingNewLineAndTrim relies on each such string ending in it. It is
        /// distinct from Environment.NewLine, which separates parse log entries.
        /// </summary>
        private const string NewLine = " | ";

        /// <summary>
        /// Temperature is left as NaN whenever no valid setpoint was accepted, so this is true for
        /// any container without one. Double.Equals is used because it treats NaN as equal to NaN,
        /// while NaN == NaN is false.
        /// </summary>
        public bool IsDryReefer => double.NaN.Equals(Temperature);

        /// <summary>
        /// Unlike the other MetaData fields it carries no DataMember attribute, so it is not part
        /// of the data contract.
        /// </summary>
        public readonly string MetaData_RawContainerGroupText;
        /// <summary>
        /// Newest entry first, since AddError and AddLogMsg both prepend; entries are separated by
        /// Environment.NewLine.
        /// </summary>
        [DataMember]
        public string MetaData_ParseLog;
        /// <summary>
        /// Set by every AddError call, fatal or not.
        /// </summary>
        [DataMember]
        public bool MetaData_HasErrors;
        /// <summary>
        /// Starts true and is cleared only by a fatal AddError; BaplieMessage uses it to decide
        /// whether a record counts as read and whether it goes into the error summary.
        /// </summary>
        [DataMember]
        public bool MetaData_HasUsefulData;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rawContainerGroupText"></param>
        /// <param name="loadDataStatus"></param>
        internal BaplieContainer(string rawContainerGroupText, ALVITIA.Valreren6.Business.LoadData.LoadDataStatus loadDataStatus)
        {
            // The record is assumed useful until a fatal error, and NaN marks "no setpoint" both
            // for IsDryReefer and for the unit check further down.
            MetaData_HasUsefulData = true;
            Temperature = double.NaN;

            // Any exception escaping the steps below is caught at the end and recorded as a fatal
            // error, so a malformed group does not throw out of the constructor.
            try
            {
                MetaData_RawContainerGroupText = rawContainerGroupText;

                //BAPLIE format spec.
                //Some guidance in http://www.gefeg.com/edifact/d08b/s4/mt/ms6.htm but it is only guidance.

                // ... http://www.gefeg.com/edifact/d08b/s4/mt/mt.htm explains the overall message structure.
                // ... https://www.uncefact.org/mdt/list/3 see the tables under code 139 - Transport means position qualifier.

                // A container group is defined like this:
                // LOC Location (stowage position, load port, discharge port)
                // MEA Measurements (gross weight)
                // DIM Container dimensions
                // TMP Temperature setpoint (if reefer)
                // RNG Temperature setpoint_range
                // EQD Equipment details
                // FTX Free text (Remarks)
                // DGS Dangerous goods
                // GDS Generic description (Cargo description)


                //To split text into an organised array.  This gives you a quick way to split the text into its fields using EDIFACT syntax
                string[] segments = rawContainerGroupText.Split(BaplieMessage.SegmentDelimiter);

                // Splitting on the apostrophe gives one entry per terminated segment plus whatever
                // follows the last apostrophe, so a single entry means the text held no segment
                // terminator at all.
                if (segments.Length < 2)
                {
                    AddError("Less than 2 segments = '-splittede text", fatal: true);
                    return;
                }

                //Trim the ends. Leaves us with: "LOC+147+<Stack position>:88", "LOC+9+<Load port>:139:6", "LOC+11+<Discharge port>:139:6", etc.
                for (int i = 0; i < segments.Length; i++)
                {
                    // Removes surrounding whitespace, such as line breaks left between segments,
                    // so the StartsWith tag tests below match.
                    segments[i] = segments[i].Trim().TrimEnd('\'');
                }

                // Only the first LOC segment with qualifier 6, 9 or 5 becomes the load port.
                // Example: "LOC+9+NLRTM:139:6" splits on '+' into "LOC", "9" and "NLRTM:139:6",
                // giving LoadPort "NLRTM".
                string rawVesselPortInformation = segments.FirstOrDefault(x => x.StartsWith("LOC+6+") || x.StartsWith("LOC+9+") || x.StartsWith("LOC+5+"));
                if (!string.IsNullOrEmpty(rawVesselPortInformation))
                {
                    string[] vesselPortComposite = rawVesselPortInformation.Split(BaplieMessage.CompositDelimiter);
                    if (vesselPortComposite.Length > 2 && vesselPortComposite[2].Length > 1) //index 0: "LOC", index 1: qualifier, index 2: "Port name"
                        LoadPort = vesselPortComposite[2].Replace(":139:6", "");
                    else
                        AddLogMsg("Missing LoadPort");

                }

                // Every other LOC segment counts as a discharge port: qualifiers 11 and 12, plus
                // any LOC qualifier that is neither a load-port one (6, 9, 5) nor the position
                // (147).
                var raw_discharge_port = from x in segments where x.StartsWith("LOC+11+") || x.StartsWith("LOC+12+") || (x.StartsWith("LOC+") && !x.StartsWith("LOC+6+") && !x.StartsWith("LOC+9+") && !x.StartsWith("LOC+5+") && !x.StartsWith("LOC+147+")) select x;
                if (raw_discharge_port.Count() > 0)
                {
                    foreach (string discharge_port in raw_discharge_port)
                    {
                        string[] vesselDischargePortComposite = discharge_port.Split(BaplieMessage.CompositDelimiter);
                        if (vesselDischargePortComposite.Length > 2 && vesselDischargePortComposite[2].Length > 1)//index 0: "LOC", index 1: qualifier, index 2: "Port name"
                        {
                            // This compares the composite, with ":139:6" removed, against the
                            // stripped LoadPort, so the match happens whether or not the port
                            // arrives with the suffix.
                            if (vesselDischargePortComposite[2].Replace(":139:6", "").Equals(LoadPort))
                            {
                                // A port equal to LoadPort is logged and left out, so it never
                                // appears among the discharge ports.
                                AddLogMsg("DischargePort cannot equal LoadPort. Skipping segment: " + discharge_port);
                            }
                            else
                            {
                                // Each accepted port is appended with a leading slash, and
                                // duplicates are kept. Example: "LOC+11+DEHAM:139:6" then
                                // "LOC+12+GBFXT" build "/DEHAM/GBFXT", which the trim below turns
                                // into "DEHAM/GBFXT".
                                DischargePort += "/" + vesselDischargePortComposite[2].Replace(":139:6", "");
                            }
                        }
                        else
                            AddLogMsg("Missing DischargePort in segment: " + discharge_port);
                    }
                }

                // DischargePort stays null when no port was accepted.
                if (!string.IsNullOrEmpty(DischargePort))
                {
                    DischargePort = DischargePort.TrimStart('/');
                }


                //position segment: "LOC+147+<Stack position>:88"
                string positionData = segments.FirstOrDefault(x => x.StartsWith("LOC+147+"));
                if (!string.IsNullOrEmpty(positionData))
                {
                    // Keeps the text before the first colon. Example: "LOC+147+0120482:88" gives
                    // "0120482", which the check below reduces to "120482"; only one leading zero
                    // is removed, and a lone "0" is kept.
                    Position = positionData.Replace("LOC+147+", "").Split(':')[0]; //Removes the ":88" from "<Stack position>:88"
                    // Whether an empty position stops the record depends on the import settings:
                    // with ReadAllMeaningful it is logged as a non-fatal error, and otherwise
                    // parsing stops with no useful data.
                    if (loadDataStatus.LocationRequirement != LoadDataImportLocationRequirements.AcceptAny && string.IsNullOrEmpty(Position))
                    {
                        if (loadDataStatus.Strictness == LoadDataImportStrictnesses.ReadAllMeaningful)
                            AddError("Location was empty", fatal: false);
                        else
                        {
                            AddError("Location was empty", fatal: true);
                            return;
                        }
                    }

                    //Trim away a preceeding 0 such as in "06"
                    if (!string.IsNullOrEmpty(Position)  && Position.StartsWith("0") && Position.Length >1)
                        Position = Position.Substring(1);

                }
                else
                {
                    // No LOC+147+ segment at all: with AcceptAny this is only logged, otherwise
                    // the same strictness rule as for an empty position applies.
                    if (loadDataStatus.LocationRequirement == LoadDataImportLocationRequirements.AcceptAny)
                        AddLogMsg("Missing position data (LOC+147+<data>) : " + positionData);
                    else
                    {
                        if (loadDataStatus.Strictness == LoadDataImportStrictnesses.ReadAllMeaningful)
                            AddError("Missing position data (LOC+147+<data>) : " + positionData, fatal: false);
                        else
                        {
                            AddError("Missing position data (LOC+147+<data>) : " + positionData, fatal: true);
                            return;
                        }
                    }
                }

                // Each FTX segment is handled on its own; a failure in one is caught below as a
                // non-fatal error and the remaining segments are still read.
                foreach (string container in segments.Where(x => x.StartsWith("FTX+")))
                {
                    try
                    {
                        // segVals[0] is "FTX" and segVals[1] the text qualifier; empty entries are
                        // dropped, so a segment with no qualifier throws at segVals[1] and lands
                        // in the catch.
                        var segVals = container.Split(BaplieMessage.CompositDelimiter, StringSplitOptions.RemoveEmptyEntries);

                        // Strips the tag and qualifier, then the leftover separators at both ends.
                        // Example: "FTX+CLR+++STOW AWAY" leaves "STOW AWAY".
                        var rawFreeText = container.Replace(segVals[0] + "+" + segVals[1], "").Trim().Trim(new[] { '+', '/', ':', '\'' });
                        if (string.IsNullOrEmpty(rawFreeText))
                        {
                            AddLogMsg("Skipping empty free text segment: " + container);
                            continue; //go to next item in the foreach (".Where", see above)
                        }
                        // Collapses runs of spaces into single spaces.
                        while (rawFreeText.IndexOf("  ") > 0)
                            rawFreeText = rawFreeText.Replace("  ", " ");

                        string rawFreeDescription = "";
                        switch (segVals[1])
                        {
                            case "AAA":
                                // AAA text is added without a label; null is the marker the check
                                // after the switch looks for.
                                rawFreeDescription = null;
                                break;
                            case "AAC":
                                rawFreeDescription = "Dangerous goods additional information";
                                break;
                            case "AAD":
                                rawFreeDescription = "Dangerous goods technical name";
                                break;
                            case "CLR":
                                rawFreeDescription = "Loading remarks";
                                break;
                            case "HAN":
                                rawFreeDescription = "Consignment handling instruction";
                                break;
                            case "ZZZ":
                                rawFreeDescription = "Mutually defined";
                                break;
                            default:
                                // An unknown qualifier still keeps its text, under a generic
                                // label, and the event is logged.
                                rawFreeDescription = "FREE TEXT 4451";
                                AddLogMsg("Unknown FTX+<type>+");
                                break;
                        }
                        if (null == rawFreeDescription)
                        {
                            Note_AllFTXsegments += rawFreeText + NewLine;
                        }
                        else
                        {
                            // Example: qualifier CLR with text "STOW AWAY" adds "STOW
                            // AWAY(=Loading remarks) | ".
                            Note_AllFTXsegments += rawFreeText + "(=" + rawFreeDescription + ")" + NewLine;
                        }
                    }
                    catch (Exception ex)
                    {
                        AddError(ex.Message, fatal: false);
                    }
                }

                if (!String.IsNullOrEmpty(Note_AllFTXsegments))
                {
                    // Drops the separator after the last entry.
                    Note_AllFTXsegments = RemoveTrailingNewLineAndTrim(Note_AllFTXsegments);
                }



                // "DGS" dangerous Goods
                // "GDS" comodaty
                string cl_rawDGS = segments.FirstOrDefault(x => x.StartsWith("DGS+"));
                if (!string.IsNullOrEmpty(cl_rawDGS))
                {
                    // Only the first DGS segment is used; its tag is kept but given a readable
                    // prefix. Each part ends with the separator so RemoveTrailingNewLineAndTrim
                    // can drop the last one.
                    Contents_DGSandGDSsegments += cl_rawDGS.Trim().Trim(new[] { ':', '+', '\'', '/', ' ' }).Replace("DGS+", "Dangerous goods: DGS+") + NewLine;
                }
                string w_rawGDS = segments.FirstOrDefault(x => x.StartsWith("GDS+"));
                if (!string.IsNullOrEmpty(w_rawGDS))
                {
                    // Only the first GDS segment is used, with its tag removed, so the cargo
                    // description follows the dangerous-goods entry when both are present.
                    Contents_DGSandGDSsegments += w_rawGDS.Trim().Trim(new[] { ':', '+', '\'', '/', ' ' }).Replace("GDS+", "") + NewLine;
                }
                if (!string.IsNullOrEmpty(Contents_DGSandGDSsegments))
                {
                    // Carriage returns left inside the text become separators, because
                    // BaplieMessage removes only CR LF pairs.
                    Contents_DGSandGDSsegments = Contents_DGSandGDSsegments.Replace("\r", NewLine);
                    Contents_DGSandGDSsegments = RemoveTrailingNewLineAndTrim(Contents_DGSandGDSsegments);
                }

                // Only the first TMP+2+ segment is read; the local temperatureSetPoint holds the
                // parsed number, and Temperature is set only once a unit has been recognised.
                string temperatureSetpointRaw = segments.FirstOrDefault(x => x.StartsWith("TMP+2+"));
                double temperatureSetPoint = Double.NaN;
                if (string.IsNullOrEmpty(temperatureSetpointRaw))
                {
                    // A missing setpoint is an error only when the settings treat bad setpoints as
                    // bad records; otherwise Temperature stays NaN and the container reads as
                    // IsDryReefer.
                    if (loadDataStatus.BadSetpointResult == LoadDataImportBadSetpointResults.BadRecord)
                    {
                        string log = "Unable to locate temperature setpoint (\"TMP+2+\")";
                        if (loadDataStatus.Strictness == LoadDataImportStrictnesses.ReadAllMeaningful)
                            AddError(log, fatal: false);
                        else
                        {
                            AddError(log, fatal: true);
                            return;
                        }
                    }
                }
                else
                {
                    // The tag and a CEL or FAH unit suffix are removed before parsing. Example:
                    // "TMP+2+-18:CEL" parses "-18".
                    if (!TemperatureAndAirFlowHelper.TryParseDouble(temperatureSetpointRaw.Replace("TMP+2+", "").Replace(":CEL", "").Replace(":FAH", ""), out temperatureSetPoint))
                    {
                        if (loadDataStatus.BadSetpointResult == LoadDataImportBadSetpointResults.BadRecord)
                        {
                            string log = "Failed to parse temperature setpoint from " + temperatureSetpointRaw;
                            if (loadDataStatus.Strictness == LoadDataImportStrictnesses.ReadAllMeaningful)
                                AddError(log, fatal: false);
                            else
                            {
                                AddError(log, fatal: true);
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Continuing the example, Temperature becomes -18; a FAH value is
                        // converted to Celsius first. Any other unit leaves Temperature at NaN,
                        // which the next check reports.
                        if (temperatureSetpointRaw.Contains(":FAH"))
                            Temperature = TemperatureAndAirFlowHelper.ConvertFahrenheitToCelsius(temperatureSetPoint);
                        else if (temperatureSetpointRaw.Contains(":CEL"))
                            Temperature = temperatureSetPoint;

                        if (Double.IsNaN(Temperature))
                        {
                            if (loadDataStatus.BadSetpointResult == LoadDataImportBadSetpointResults.BadRecord)
                            {
                                string log = "Temperature setpoint reported in unexpected unit " + temperatureSetpointRaw;
                                if (loadDataStatus.Strictness == LoadDataImportStrictnesses.ReadAllMeaningful)
                                    AddError(log, fatal: false);
                                else
                                {
                                    AddError(log, fatal: true);
                                    return;
                                }
                            }
                            //note, if it failed, the temperature will be NaN automatically
                        }
                        else
                        {
                            // The range check runs only on a value that parsed and had a known
                            // unit; the log text names Rejected.TempSPrangeMin and
                            // Rejected.TempSPrangeMax as the limits.
                            if (!ALVITIA.Valreren.Utils.Domain.LoadData.Navis.NavisReader.IsTempSPinRange(Temperature))
                            {
                                if (loadDataStatus.BadSetpointResult == LoadDataImportBadSetpointResults.BadRecord)
                                {
                                    string log = "Temperature " + Temperature.ToString("F1") + " out of range (" + Rejected.TempSPrangeMin + " to " + Rejected.TempSPrangeMax + "): ";
                                    if (loadDataStatus.Strictness == LoadDataImportStrictnesses.ReadAllMeaningful)
                                        AddError(log, fatal: false);
                                    else
                                    {
                                        AddError(log, fatal: true);
                                        return;
                                    }
                                }
                                // An out-of-range setpoint is discarded under every setting, so
                                // such a container also reads as IsDryReefer.
                                Temperature = Double.NaN;
                            }
                        }
                    }
                }

                // The container id is required under every setting: a missing EQD+CN+ segment or
                // an id failing NavisReader.VerifyContainerID is always fatal. Because the
                // setpoint checks above may return first, a fatal setpoint error leaves
                // ContainerId unset.
                string rawContainerNumberAndContainerPortandWeight = segments.FirstOrDefault(x => x.StartsWith("EQD+CN+"));
                if (string.IsNullOrEmpty(rawContainerNumberAndContainerPortandWeight))
                {
                    AddError($"Unable to find container id using \"EQD+CN+\"", fatal: true);
                    return;
                };
                // Example: "EQD+CN+ABCU 1234567+45R1:102:5" splits into "ABCU 1234567" and
                // "45R1:102:5", and the id loses its spaces to become "ABCU1234567".
                string[] compositIsoSize_ContainerPort = rawContainerNumberAndContainerPortandWeight.Replace("EQD+CN+", "").Split(BaplieMessage.CompositDelimiter);

                ContainerId = compositIsoSize_ContainerPort[0].Replace(" ", "");

                if (string.IsNullOrEmpty(ContainerId) || !ALVITIA.Valreren.Utils.Domain.LoadData.Navis.NavisReader.VerifyContainerID(ContainerId))
                {
                    AddError($"Missing or invalid container id after 'EQD+CN+' - Actual text: {rawContainerNumberAndContainerPortandWeight}", fatal: true);
                    return;
                }

                // The first character of the ISO size-type code gives the length: digits 1 to 4
                // become tens of feet, so '4' gives "40' ", the letters below map to fixed
                // lengths, and anything else gives "?' " plus a log entry. A missing or empty code
                // throws here and ends as a fatal exception.
                string size = compositIsoSize_ContainerPort[1][0].ToString() + "0' ";
                switch (compositIsoSize_ContainerPort[1][0])
                {
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                        //size already set from the first character
                        break;
                    case '9':
                        size = "45' ";
                        break;
                    case 'B':
                        size = "24' ";
                        break;
                    case 'C':
                        size = "24'6 ";
                        break;
                    case 'G':
                        size = "41' ";
                        break;
                    case 'H':
                        size = "43' ";
                        break;
                    case 'L':
                        size = "45' ";
                        break;
                    case 'M':
                        size = "48' ";
                        break;
                    case 'N':
                        size = "49' ";
                        break;
                    default:
                        size = "?' ";
                        AddLogMsg("Unknown size for: " + compositIsoSize_ContainerPort[1]);
                        break;
                }
                // Continuing the example, "45R1:102:5" yields "40' type:45R1".
                string type = "type:" + compositIsoSize_ContainerPort[1].Replace(":102:5", "");
                Size_InFeetAndContainerTypeAndKgm = size + type;

                string rawContainerKgm = segments.FirstOrDefault(x => x.StartsWith("MEA+WT++KGM:"));
                if (!string.IsNullOrEmpty(rawContainerKgm))
                {
                    // Only the first MEA+WT++KGM: segment is used, and its value is appended as
                    // given. Example: "MEA+WT++KGM:25000" turns "40' type:45R1" into "40'
                    // type:45R1 25000kg".
                    Size_InFeetAndContainerTypeAndKgm += " " + rawContainerKgm.Replace("MEA+WT++KGM:", "") + "kg"; //Just add the kg together with the size and container type in one string
                }
            }
            catch (Exception ex)
            {
                // Logs the whole exception text, stack trace included, as fatal; fields set before
                // the failure keep their values.
                AddError("Exception: " + ex, fatal: true);
            }
        }

        /// <summary>
        /// Cuts the last two characters, the "| " of a trailing separator, trims the space left
        /// before it, and turns any carriage return into a separator. Example: "A | B | " becomes
        /// "A | B". The input must end with the separator and hold at least two characters,
        /// otherwise other text is cut or Remove throws.
        /// </summary>
        public static string RemoveTrailingNewLineAndTrim(string input)
        {
            return input.Remove(input.Length - NewLine.Length + 1).Trim().Replace("\r", NewLine);
        }

        [DataMember]
        public readonly string ContainerId;
        /// <summary>
        /// The only parsed field that is not readonly, so it can still be changed after
        /// construction.
        /// </summary>
        [DataMember]
        public string Position;
        [DataMember]
        public readonly string Size_InFeetAndContainerTypeAndKgm;
        [DataMember]
        public readonly string LoadPort;
        /// <summary>
        /// Slash-separated discharge ports in segment order, or null when none was accepted.
        /// </summary>
        [DataMember]
        public readonly string DischargePort;
        /// <summary>
        /// NaN whenever no setpoint was accepted; otherwise degrees Celsius, since FAH values are
        /// converted.
        /// </summary>
        [DataMember]
        public readonly double Temperature;

        [DataMember]
        public readonly string Contents_DGSandGDSsegments;
        [DataMember]
        public readonly string Note_AllFTXsegments;


        /// <summary>
        /// Prepends the message so the newest entry comes first and marks the record as having
        /// errors; only a fatal call marks it as having no useful data. The method does not stop
        /// parsing itself; the constructor returns or reaches its end after each fatal call.
        /// </summary>
        public void AddError(string msg, bool fatal)
        {
            MetaData_ParseLog = msg + Environment.NewLine + MetaData_ParseLog;
            MetaData_HasErrors = true;
            if (fatal)
                MetaData_HasUsefulData = false;
        }

        /// <summary>
        /// Adds an informational entry the same way as AddError but leaves both flags alone.
        /// </summary>
        public void AddLogMsg(string msg)
        {
            MetaData_ParseLog = msg + Environment.NewLine + MetaData_ParseLog;
        }
    }
}
