/*
 * Converts a ReeferControllerType value into display text and into the AlarmGroup used for that
 * controller's alarms. The three static methods share no state and can be called in any order.
 * GetGroupedTypeString gives a fixed name for one member and the enum's own name for the rest.
 * GetDetailedTypeString gives a label for each listed member, with shorter labels for some members
 * when fullVersion is false. GetAlarmGroupForType sorts controller families into AlarmGroupEnum
 * groups and falls back to Bogus for anything it does not list.
 */
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Framework.Business.Interfaces
{
    /// <summary>
    /// Holds only static methods and no fields, so callers never need an instance.
    /// </summary>
    public class ReeferControllerTypeConverter
    {
        /// <summary>
        /// Only CarrierML1 gets a hand-written name. Every other value, including one with no named
        /// member, returns whatever ToString gives for that enum value, so renaming an enum member
        /// changes the text shown here.
        /// </summary>
        public static string GetGroupedTypeString(ReeferControllerType theType)
        {
            // The default branch assigns every unmatched value, so this "?" is always overwritten
            // and is never returned.
            string retVal = "?";
            switch (theType)
            {
                case ReeferControllerType.CarrierML1:
                    retVal = "Carrier MicroLink 1";
                    break;
                // All members without their own case end here, so a new enum member shows its
                // identifier until a case is added above.
                default:
                    retVal = theType.ToString();
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// fullVersion defaults to true. Passing false swaps in a shorter label only for the ML2
        /// and ML2i/3 members that test the flag. For example, CarrierML2_DC with false returns
        /// "Carrier ML2 with Data Rec" instead of the full wording. All other members return the
        /// same text whichever value is passed.
        /// </summary>
        public static string GetDetailedTypeString(ReeferControllerType theType, bool fullVersion = true)
        {
            // As in GetGroupedTypeString, the default branch below means this "?" is never
            // returned.
            string retVal = "?";
            switch (theType)
            {
                // Unknown and Unknown_ISOSupport get separate labels, so the display can tell an
                // unidentified controller from one that is known to speak ISO.
                case ReeferControllerType.Unknown:
                    retVal = "Unknown";
                    break;
                case ReeferControllerType.Unknown_ISOSupport:
                    retVal = "ISO Compatible controller";
                    break;
                case ReeferControllerType.ModemWithoutController:
                    retVal = "Modem without controller";
                    break;
                case ReeferControllerType.CarrierML1:
                    retVal = "Carrier MicroLink 1";
                    break;
                case ReeferControllerType.CarrierML2:
                    // This is the first of the flag-dependent cases, and each of them keeps both
                    // wordings next to each other. Any new abbreviated label should follow the
                    // same if/else pattern so that both callers' forms stay in step.
                    if (fullVersion)
                        retVal = "Carrier Microlink 2 (no Data Recorder)";
                    else
                        retVal = "Carrier ML2 (no Data Rec)";
                    break;
                case ReeferControllerType.CarrierML2_DC:
                    if (fullVersion)
                        retVal = "Carrier Microlink 2 with Data Recorder";
                    else
                        retVal = "Carrier ML2 with Data Rec";
                    break;
                case ReeferControllerType.CarrierML2_DC_CA:
                    if (fullVersion)
                        retVal = "Carrier Microlink 2 with Data Recorder and CA";
                    else
                        retVal = "Carrier ML2 w Data Rec and CA";
                    break;
                case ReeferControllerType.CarrierML2simML1:
                    retVal = "Carrier Microlink 2 simulating ML1";
                    break;
                case ReeferControllerType.CarrierML2i_3std:
                    if (fullVersion)
                        retVal = "Carrier Microlink 2i/3 (no Data Recorder)";
                    else
                        retVal = "Carrier ML2i/3 (no Data Rec)";
                    break;
                case ReeferControllerType.CarrierML2i_3_DC_ED:
                    if (fullVersion)
                        retVal = "Carrier Microlink 2i/3 with Data Recorder";
                    else
                        retVal = "Carrier ML2i/3 with Data Rec";
                    break;
                case ReeferControllerType.CarrierML2i_3_DC_CA_ED:
                    if (fullVersion)
                        retVal = "Carrier Microlink 2i/3 with Data Recorder and CA";
                    else
                        retVal = "Carrier ML2i/3 w Data Rec and CA";
                    break;
                case ReeferControllerType.CarrierML2i_3_Scroll_DC_ED:
                    if (fullVersion)
                        retVal = "Carrier Microlink 2i/3 Scroll with Data Recorder";
                    else
                        retVal = "Carrier ML2i/3 Scroll w Data Rec";
                    break;
                case ReeferControllerType.CarrierML2i_3_Scroll_Limited:
                    if (fullVersion)
                        retVal = "Carrier Microlink 2i/3 Scroll (no Data Recorder)";
                    else
                        retVal = "Carrier ML2i/3 Scroll (no DRec)";
                    break;
                // From here down, none of the cases read fullVersion, so the short and full forms
                // are identical for these members.
                case ReeferControllerType.CarrierML3_Std:
                    retVal = "Carrier Microlink 3";
                    break;
                case ReeferControllerType.CarrierML3_CA:
                    retVal = "Carrier Microlink 3 with CA";
                    break;
                case ReeferControllerType.CarrierML3_Naturaline:
                    retVal = "Carrier Microlink 3 Naturaline";
                    break;
                case ReeferControllerType.DaikinDecosIII:
                    retVal = "Daikin DECOS III";
                    break;
                case ReeferControllerType.DaikinDecosIIIa:
                    retVal = "Daikin DECOS IIIa";
                    break;
                case ReeferControllerType.DaikinDecosIIIb:
                    retVal = "Daikin DECOS IIIb";
                    break;
                case ReeferControllerType.DaikinDecosIIIc:
                    retVal = "Daikin DECOS IIIc";
                    break;
                case ReeferControllerType.DaikinDecosIIId:
                    retVal = "Daikin DECOS IIId";
                    break;
                // DaikinDecosIIId1 has a name here and, like the other DECOS types, gets the
                // Daikin alarm group in GetAlarmGroupForType.
                case ReeferControllerType.DaikinDecosIIId1:
                    retVal = "Daikin DECOS IIId-1";
                    break;
                case ReeferControllerType.DaikinDecosIIIe:
                    retVal = "Daikin DECOS IIIe or IIIf";
                    break;
                case ReeferControllerType.DaikinDecosIIIf:
                    retVal = "Daikin DECOS IIIf or IIIg";
                    break;
                case ReeferControllerType.DaikinDecosIIIg:
                    retVal = "Daikin DECOS IIIg";
                    break;
                case ReeferControllerType.DaikinDecosV:
                    retVal = "Daikin DECOS V";
                    break;
                case ReeferControllerType.Mitsubishi:
                    retVal = "Mitsubishi MMCC IIIA";
                    break;
                case ReeferControllerType.StarCool_RCCU5:
                    retVal = "StarCool RCCU5";
                    break;
                case ReeferControllerType.StarCool_SCC6:
                    retVal = "StarCool SCC6";
                    break;
                case ReeferControllerType.StarCool_Unknown:
                    retVal = "StarCool";
                    break;
                // The six LSMPCII members that follow all return the same label, so the text
                // cannot be mapped back to a single enum member. The same holds for the
                // YORKMPC2000 group and the TermoKinguPa group further down.
                case ReeferControllerType.LSMPCIINoController:
                    retVal = "Sabroe Reefercool MPC II";
                    break;
                case ReeferControllerType.LSMPCIINoController_2:
                    retVal = "Sabroe Reefercool MPC II";
                    break;
                case ReeferControllerType.LSMPCIINoDatalogger:
                    retVal = "Sabroe Reefercool MPC II";
                    break;
                case ReeferControllerType.LSMPCII:
                    retVal = "Sabroe Reefercool MPC II";
                    break;
                case ReeferControllerType.LSMPCII_2:
                    retVal = "Sabroe Reefercool MPC II";
                    break;
                case ReeferControllerType.LSMPCII_0:
                    retVal = "Sabroe Reefercool MPC II";
                    break;
                case ReeferControllerType.YORKMPC2000_NoUSDA:
                    retVal = "Thermo King MPC2000";
                    break;
                case ReeferControllerType.YORKMPC2000:
                    retVal = "Thermo King MPC2000";
                    break;
                case ReeferControllerType.YORKMPC2000_NoCode:
                    retVal = "Thermo King MPC2000";
                    break;
                case ReeferControllerType.YORKMP3000_NoUSDA:
                    retVal = "Thermo King MP-3000";
                    break;
                case ReeferControllerType.YORKMP3000:
                    retVal = "Thermo King MP-3000";
                    break;
                // The DeepFreeze variants are the only members in the YORKMP3000 and YORKMP4000
                // groups with a label of their own.
                case ReeferControllerType.YORKMP3000_DeepFreeze:
                    retVal = "Thermo King MP-3000 Deep Freeze";
                    break;
                case ReeferControllerType.YORKMP4000:
                    retVal = "Thermo King MP-4000";
                    break;
                case ReeferControllerType.YORKMP4000_DeepFreeze:
                    retVal = "Thermo King MP-4000 Deep Freeze";
                    break;
                case ReeferControllerType.TermoKinguPa_NoUSDA3:
                    retVal = "Thermo King µP-A";
                    break;
                case ReeferControllerType.TermoKinguPa_NoAlarms:
                    retVal = "Thermo King µP-A";
                    break;
                case ReeferControllerType.TermoKinguPa:
                    retVal = "Thermo King µP-A";
                    break;
                case ReeferControllerType.TermoKinguPa_plus:
                    retVal = "Thermo King µP-A+/ µP-D";
                    break;
                case ReeferControllerType.Gree:
                    retVal = "Gree";
                    break;
                case ReeferControllerType.Denso:
                    retVal = "Denso";
                    break;
                case ReeferControllerType.Fourpole:
                    retVal = "Fourpole";
                    break;
                case ReeferControllerType.FMM:
                    retVal = "FMM";
                    break;
                // Members with no case of their own, for example any added later, are shown by
                // their identifier text, just as in GetGroupedTypeString.
                default:
                    retVal = theType.ToString();
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Creates a new AlarmGroup on every call from the AlarmGroupEnum chosen by the switch.
        /// Unlisted members, Unknown and ModemWithoutController all keep the Bogus group set first.
        /// Several otherwise unrelated members share the ISO group, and every YORKMP3000 and
        /// YORKMP4000 variant shares the MP3000 group.
        /// </summary>
        public static AlarmGroup GetAlarmGroupForType(ReeferControllerType theType)
        {
            // Bogus is the fallback result. Only a matching case below replaces it.
            AlarmGroup retVal = new AlarmGroup(AlarmGroupEnum.Bogus);
            switch (theType)
            {
                // Unknown and ModemWithoutController share the default label, and break leaves
                // Bogus in place. Label order does not affect matching in C#, so putting default
                // first does not hide the cases after it.
                case ReeferControllerType.Unknown:
                case ReeferControllerType.ModemWithoutController:
                default:
                    break;

                case ReeferControllerType.CarrierML1:
                case ReeferControllerType.CarrierML2:
                case ReeferControllerType.CarrierML2_DC:
                case ReeferControllerType.CarrierML2_DC_CA:
                case ReeferControllerType.CarrierML2simML1:
                case ReeferControllerType.CarrierML2i_3std:
                case ReeferControllerType.CarrierML2i_3_DC_ED:
                case ReeferControllerType.CarrierML2i_3_DC_CA_ED:
                case ReeferControllerType.CarrierML2i_3_Scroll_DC_ED:
                case ReeferControllerType.CarrierML2i_3_Scroll_Limited:
                case ReeferControllerType.CarrierML3_Std:
                case ReeferControllerType.CarrierML3_CA:
                case ReeferControllerType.CarrierML3_Naturaline:
                    retVal = new AlarmGroup(AlarmGroupEnum.Carrier);
                    break;

                case ReeferControllerType.DaikinDecosIII:
                case ReeferControllerType.DaikinDecosIIIa:
                case ReeferControllerType.DaikinDecosIIIb:
                case ReeferControllerType.DaikinDecosIIIc:
                case ReeferControllerType.DaikinDecosIIId:
                case ReeferControllerType.DaikinDecosIIId1:
                case ReeferControllerType.DaikinDecosIIIe:
                case ReeferControllerType.DaikinDecosIIIf:
                case ReeferControllerType.DaikinDecosIIIg:
                case ReeferControllerType.DaikinDecosV:
                    retVal = new AlarmGroup(AlarmGroupEnum.Daikin);
                    break;

                // Unknown_ISOSupport is put in the ISO group even though its vendor is not known.
                // Being ISO-compatible is enough to use that alarm set.
                case ReeferControllerType.Unknown_ISOSupport:
                case ReeferControllerType.Mitsubishi:
                    retVal = new AlarmGroup(AlarmGroupEnum.ISO);
                    break;

                case ReeferControllerType.StarCool_RCCU5:
                case ReeferControllerType.StarCool_SCC6:
                case ReeferControllerType.StarCool_Unknown:
                    retVal = new AlarmGroup(AlarmGroupEnum.StarCool);
                    break;

                // LSMPCIINoController has a case of its own, but it assigns the same ISO group as
                // the block below, so its result matches that of the other LSMPCII members.
                case ReeferControllerType.LSMPCIINoController:
                    retVal = new AlarmGroup(AlarmGroupEnum.ISO);
                    break;

                case ReeferControllerType.LSMPCIINoController_2:
                case ReeferControllerType.LSMPCIINoDatalogger:
                case ReeferControllerType.LSMPCII:
                case ReeferControllerType.LSMPCII_2:
                case ReeferControllerType.LSMPCII_0:
                case ReeferControllerType.YORKMPC2000_NoUSDA:
                case ReeferControllerType.YORKMPC2000:
                case ReeferControllerType.YORKMPC2000_NoCode:
                case ReeferControllerType.TermoKinguPa_NoUSDA3:
                case ReeferControllerType.TermoKinguPa_NoAlarms:
                case ReeferControllerType.TermoKinguPa:
                case ReeferControllerType.TermoKinguPa_plus:
                    retVal = new AlarmGroup(AlarmGroupEnum.ISO);
                    break;

                // Both the MP3000 and MP4000 families, including their DeepFreeze forms, map to
                // the one MP3000 group.
                case ReeferControllerType.YORKMP3000_NoUSDA:
                case ReeferControllerType.YORKMP3000:
                case ReeferControllerType.YORKMP3000_DeepFreeze:
                case ReeferControllerType.YORKMP4000:
                case ReeferControllerType.YORKMP4000_DeepFreeze:
                    retVal = new AlarmGroup(AlarmGroupEnum.MP3000);
                    break;
                case ReeferControllerType.Gree:
                    retVal = new AlarmGroup(AlarmGroupEnum.Gree);
                    break;

                case ReeferControllerType.Denso:
                    retVal = new AlarmGroup(AlarmGroupEnum.Denso);
                    break;

                case ReeferControllerType.Fourpole:
                    retVal = new AlarmGroup(AlarmGroupEnum.Fourpole);
                    break;
            }
            // Always returns an AlarmGroup object, never null, because Bogus is assigned before
            // the switch.
            return retVal;
        }


    }

}
