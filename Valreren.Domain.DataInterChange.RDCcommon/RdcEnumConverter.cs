/*
 * Translates four enums between the internal model and the exchange-file model: controller type,
 * container data point, unit and kind. Each To-Plus and To-Six method turns the value into its
 * name and parses that name as the other enum, so a value keeps its name but may change its
 * number. Each Check method walks both enums' name lists and returns false on the first name
 * missing from the other side, which tells whether the name-based converters can throw for a
 * defined member. The V1_0 method is a fixed switch table for a target enum whose members do not
 * match the internal names.
 */
using System;

using Valreren.Framework.Business.Interfaces;
using Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary;

namespace Valreren.Domain.DataInterChange.RDCcommon
{
    /// <summary>
    /// Converts enums between the internal model (the "Six" side,
    /// Valreren.Framework.Business.Interfaces) and the exchange-file model (the "Plus" side,
    /// RdcPlusValrerenXmlFileLibrary). Except for the V1_0 switch, each conversion matches by member
    /// name, not by numeric value, so both enums must keep identical names even if their numbers
    /// differ.
    /// </summary>
    public class RdcEnumConverter
    {
        // ReeferControllerType
        public static Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerType ConvertReeferControllerTypeToPlus(Valreren.Framework.Business.Interfaces.ReeferControllerType source)
        {
            // Maps by name. A member named the same on both sides converts even if the numbers
            // differ: a member worth 3 internally and 7 in the file enum comes out as 7. If the
            // name does not exist in the file enum, Enum.Parse throws ArgumentException. A number
            // that is no member prints as its digits, such as "57", and Enum.Parse then returns 57
            // cast to the file enum without any check.
            Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerType rc;
            rc = (Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerType)Enum.Parse(typeof(Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerType), source.ToString());
            return rc;
        }
        /// <summary>
        /// Same name-based parse in the other direction, with the same rules. A name missing from
        /// the internal enum throws, and an undefined number passes through as that number.
        /// </summary>
        public static Valreren.Framework.Business.Interfaces.ReeferControllerType ConvertReeferControllerTypeToSix(Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerType source)
        {
            Valreren.Framework.Business.Interfaces.ReeferControllerType rc;
            rc = (Valreren.Framework.Business.Interfaces.ReeferControllerType)Enum.Parse(typeof(Valreren.Framework.Business.Interfaces.ReeferControllerType), source.ToString());
            return rc;
        }
        /// <summary>
        /// Fixed one-way table from internal controller types to the V1_0 file enum. Several inputs
        /// share one output: the members ending _198, _199, _201, _205, _206 and _207 all give the
        /// same V1_0 value, so the input cannot be told back from the result. isScroll is read only
        /// for the members ending _110 and _111, and the other cases ignore it.
        /// </summary>
        public static Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0 ConvertReeferControllerTypeToPlusV1_0(Valreren.Framework.Business.Interfaces.ReeferControllerType source, bool isScroll)
        {
            // Starting at Unknown means any input not listed in the switch returns Unknown rather
            // than throwing, unlike the name-based converters.
            Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0 rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.Unknown;
            switch (source)
            {
                // Default, PredefinedController and SpecializedController have no V1_0 counterpart
                // and are sent as Unknown, as NiceTb is further down.
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.Default:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.Unknown;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.PredefinedController:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.Unknown;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.SpecializedController:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.Unknown;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.MicroLink_IC2505_Cooling_ThermoKingTypeB_100:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.CarrierML1;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.ReeferLink_IC2519_Cooling_ThermoKingTypeC_101:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.CarrierML2;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.MicroLink_IC2505_Cooling_CarrierType1_102:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.CarrierML2_DC;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.MicroLink_IC2505_Cooling_CarrierType2_103:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.CarrierML2_DC_CA;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.MicroLink_IC2505_Cooling_CarrierType3_104:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.CarrierML2simML1;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.MicroLink_IC2505_Cooling_Carrier3_Scroll_105:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.CarrierML2_LP;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.ReeferManager_IC2520_Cooling_CarrierType5_106:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.CarrierML2_DC_ED;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.ReeferLink_IC2520_Cooling_DaikinGen1_107:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.CarrierML2_DC_CA_ED;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.ReeferLink_IC2519_Cooling_DaikinGen2_108:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.CarrierML2Scroll_DC_ED;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.ReeferLink_IC2519_Cooling_DaikinGen1_109:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.CarrierML2Scroll_LP;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.MicroLink_IC2505_Cooling_DaikinInverter_110:
                    // The scroll flag picks the target. True gives the Scroll_DC_ED value, and
                    // false gives the _LP value, so _110 with isScroll false returns the same as
                    // the _105 case.
                    rc = (isScroll) ? Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.CarrierML2Scroll_DC_ED : Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.CarrierML2_LP;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.ReeferLink_IC2519_Cooling_DaikinType8_111:
                    // Here true gives the same Scroll_DC_ED value as for _110, while false gives
                    // the DC_CA_ED value that _107 and _112 also map to.
                    rc = (isScroll) ? Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.CarrierML2Scroll_DC_ED : Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.CarrierML2_DC_CA_ED;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.ReeferManager_IC2520_DaikinType9_112:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.CarrierML2_DC_CA_ED;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.MicroLink_IC2501_Monitoring_198:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.DaikinDecosIIIc;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.CALog_IC2501v3_199:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.DaikinDecosIIIc;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.BulkMode_IC2501v2_Monitoring_200:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.DaikinDecosIIIb;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.BulkMode_IC2501v2_2_201:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.DaikinDecosIIIc;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.BulkMode_IC2501v3_202:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.DaikinDecosIIId;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.CALog_IC2501v2_203:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.DaikinDecosIIId;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.BulkMode_IC2501v5_204:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.DaikinDecosIIIe;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.CALog_IC2501v5_205:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.DaikinDecosIIIc;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.Star_StarA_206:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.DaikinDecosIIIc;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.Star_StarB_207:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.DaikinDecosIIIc;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.DEMU_IC2501_Monitoring_300:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.Mitsubishi;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.RemoteRFID_Monitoring_400:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.StarCool_RCCU5;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.RemoteRFIDusingI7000Module_401:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.StarCool_SCC6;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.RDCPlusRFID_Monitoring_449:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.StarCool_Unknown;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.CD12AirSamplingSystemUnit_Sampling_500:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.LSMPCIINoController;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.SampleUnitMiniVAC_501:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.LSMPCIINoController_2;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.SampleUnit_Pelican_502:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.LSMPCIINoDatalogger;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.AirSampler_Confidex_503:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.LSMPCII;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.SampleUnit_PerishableCore_504:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.LSMPCII_2;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.SampleUnit_TransCore_505:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.LSMPCII_0;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.GPS_Controller_AWC7_Monitoring_600:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.YORKMPC2000_NoUSDA;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.GPS_Controller_AWC7v5_601:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.YORKMPC2000;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.GPS_Controller_NVipQV6_602:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.YORKMPC2000_NoCode;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.GPS_Controller_NVipQV7_603:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.YORKMP3000_NoUSDA;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.GPS_Controller_V7Plus_604:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.YORKMP3000;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.GPS_Controller_ACM40_605:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.YORKMP3000_DeepFreeze;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.GPS_Controller_AWC11_606:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.YORKMP4000;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.GPS_Controller_SPX_607:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.YORKMP4000_DeepFreeze;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.VoltageLevelController_XVoltageLevel_700:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.TermoKinguPa_NoUSDA3;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.VoltageLevelController_VoltageInjector_701:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.TermoKinguPa_NoAlarms;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.Dimco_RSE_702:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.TermoKinguPa;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.Generator_703:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.TermoKinguPa_plus;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.SignalWitness_SW8_800:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.Gree;
                    break;
                case Valreren.Framework.Business.Interfaces.ReeferControllerType.NiceTb:
                    rc = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerTypeV1_0.Unknown;
                    break;
                // Any value not named above, including numbers that are no member, falls through
                // here and keeps the Unknown set at the start.
                default:
                    break;
            }
            return rc;
        }

        /// <summary>
        /// Returns true only when the two controller-type enums have exactly the same set of names.
        /// Numbers are not compared, since the name-based converters ignore them. Each name is
        /// parsed on the other side, and the first failure ends the check with false. This
        /// Enum.Parse overload is case-sensitive, so names that differ only in capitals count as
        /// missing.
        /// </summary>
        public static bool CheckReeferControllerTypeMatch()
        {
            // Enum.GetNames lists every declared name, including aliases that share a value, so
            // each alias must also exist on the file side.
            foreach (string name in Enum.GetNames(typeof(Valreren.Framework.Business.Interfaces.ReeferControllerType)))
            {
                Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerType res;
                try
                {
                    // An unknown name makes Enum.Parse throw ArgumentException, which is caught
                    // here and turned into a false result.
                    res = (Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerType)Enum.Parse(typeof(Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerType), name);
                } catch (Exception)
                {
                    return false;
                }
            }
            // The first loop only shows that every internal name exists in the file enum. This
            // second pass catches names that exist only in the file enum, which would make
            // ConvertReeferControllerTypeToSix throw for that value.
            foreach (string name in Enum.GetNames(typeof(Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ReeferControllerType)))
            {
                Valreren.Framework.Business.Interfaces.ReeferControllerType res2;
                try
                {
                    res2 = (Valreren.Framework.Business.Interfaces.ReeferControllerType)Enum.Parse(typeof(Valreren.Framework.Business.Interfaces.ReeferControllerType), name);
                } catch (Exception)
                {
                    return false;
                }
            }
            // Reached only when both passes succeed, so each name exists on both sides.
            return true;
        }
        // ContainerDataPoint
        public static Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ContainerDataPoint ConvertContainerDataPointToPlus(Valreren.Framework.Business.Interfaces.ContainerDataPoint source)
        {
            // Name-based like the controller-type pair. A data point named the same in both enums
            // converts whatever its numbers are, a name missing on the file side throws
            // ArgumentException, and an undefined number passes through unchanged.
            Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ContainerDataPoint rc;
            rc = (Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ContainerDataPoint)Enum.Parse(typeof(Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ContainerDataPoint), source.ToString());
            return rc;
        }
        /// <summary>
        /// Reverse direction with the same rules; a file-side value whose name the internal enum
        /// lacks throws.
        /// </summary>
        public static Valreren.Framework.Business.Interfaces.ContainerDataPoint ConvertContainerDataPointToSix(Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ContainerDataPoint source)
        {
            Valreren.Framework.Business.Interfaces.ContainerDataPoint rc;
            rc = (Valreren.Framework.Business.Interfaces.ContainerDataPoint)Enum.Parse(typeof(Valreren.Framework.Business.Interfaces.ContainerDataPoint), source.ToString());
            return rc;
        }

        /// <summary>
        /// Same two-pass name check as for controller types, applied to the data-point enums. It
        /// returns false on the first name found on only one side and true when both name sets are
        /// equal. A true result means neither data-point converter can throw for a defined member.
        /// </summary>
        public static bool CheckContainerDataPointMatch()
        {
            foreach (string name in Enum.GetNames(typeof(Valreren.Framework.Business.Interfaces.ContainerDataPoint)))
            {
                Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ContainerDataPoint res;
                try
                {
                    // Catching here turns a missing name into a false result instead of letting
                    // the exception leave the check.
                    res = (Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ContainerDataPoint)Enum.Parse(typeof(Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ContainerDataPoint), name);
                } catch (Exception)
                {
                    return false;
                }
            }
            // Second direction. Without it, a member present only in the file enum would pass the
            // check yet make ConvertContainerDataPointToSix throw.
            foreach (string name in Enum.GetNames(typeof(Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.ContainerDataPoint)))
            {
                Valreren.Framework.Business.Interfaces.ContainerDataPoint res2;
                try
                {
                    res2 = (Valreren.Framework.Business.Interfaces.ContainerDataPoint)Enum.Parse(typeof(Valreren.Framework.Business.Interfaces.ContainerDataPoint), name);
                } catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }
        // Unit
        public static Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.Unit ConvertUnitToPlus(Valreren.Framework.Business.Interfaces.Unit source)
        {
            // Unit values move by name. Renaming a unit on one side only makes this conversion
            // throw ArgumentException until the other side matches; renumbering alone does not
            // break it.
            Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.Unit rc;
            rc = (Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.Unit)Enum.Parse(typeof(Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.Unit), source.ToString());
            return rc;
        }
        /// <summary>
        /// Reverse of ConvertUnitToPlus with the same name rule. For example, a file unit worth 2
        /// whose name is worth 5 internally returns 5.
        /// </summary>
        public static Valreren.Framework.Business.Interfaces.Unit ConvertUnitToSix(Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.Unit source)
        {
            Valreren.Framework.Business.Interfaces.Unit rc;
            rc = (Valreren.Framework.Business.Interfaces.Unit)Enum.Parse(typeof(Valreren.Framework.Business.Interfaces.Unit), source.ToString());
            return rc;
        }

        /// <summary>
        /// Checks the unit enums the same way, internal names first and then file names. The order
        /// only decides which side's missing name is met first; the result is the same.
        /// </summary>
        public static bool CheckUnitMatch()
        {
            // Walks every internal unit name; the first one not declared in the file enum ends the
            // check.
            foreach (string name in Enum.GetNames(typeof(Valreren.Framework.Business.Interfaces.Unit)))
            {
                Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.Unit res;
                try
                {
                    res = (Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.Unit)Enum.Parse(typeof(Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.Unit), name);
                } catch (Exception)
                {
                    return false;
                }
            }
            // Needed for names present only in the file enum, which the first loop never visits.
            foreach (string name in Enum.GetNames(typeof(Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.Unit)))
            {
                Valreren.Framework.Business.Interfaces.Unit res2;
                try
                {
                    res2 = (Valreren.Framework.Business.Interfaces.Unit)Enum.Parse(typeof(Valreren.Framework.Business.Interfaces.Unit), name);
                } catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }
        // Kind        
        public static Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.Kind ConvertKindToPlus(Valreren.Framework.Business.Interfaces.Kind source)
        {
            // Kind follows the same name-based rule: identical names convert, numbers may differ,
            // and a missing name throws ArgumentException.
            Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.Kind rc;
            rc = (Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.Kind)Enum.Parse(typeof(Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.Kind), source.ToString());
            return rc;
        }
        /// <summary>
        /// Reverse direction. An undefined file value such as 99 comes back as internal 99, since
        /// its text is digits.
        /// </summary>
        public static Valreren.Framework.Business.Interfaces.Kind ConvertKindToSix(Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.Kind source)
        {
            Valreren.Framework.Business.Interfaces.Kind rc;
            rc = (Valreren.Framework.Business.Interfaces.Kind)Enum.Parse(typeof(Valreren.Framework.Business.Interfaces.Kind), source.ToString());
            return rc;
        }
        /// <summary>
        /// Name check for the kind enums, same as the others. Each internal name must parse as a
        /// file kind and each file name as an internal kind, otherwise the result is false.
        /// </summary>
        public static bool CheckKindMatch()
        {
            foreach (string name in Enum.GetNames(typeof(Valreren.Framework.Business.Interfaces.Kind)))
            {
                Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.Kind res;
                try
                {
                    // Case-sensitive parse, so a kind spelled with different capitals on the file
                    // side counts as missing.
                    res = (Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.Kind)Enum.Parse(typeof(Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.Kind), name);
                } catch (Exception)
                {
                    return false;
                }
            }
            // This second pass over the file kinds catches names that only the file enum has.
            foreach (string name in Enum.GetNames(typeof(Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.Kind)))
            {
                Valreren.Framework.Business.Interfaces.Kind res2;
                try
                {
                    res2 = (Valreren.Framework.Business.Interfaces.Kind)Enum.Parse(typeof(Valreren.Framework.Business.Interfaces.Kind), name);
                } catch (Exception)
                {
                    return false;
                }
            }
            // True means ConvertKindToPlus and ConvertKindToSix accept every defined member on
            // either side.
            return true;
        }
    }
}
