using System.Collections.Generic;

namespace Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary
{
    /// <summary>
    /// This static class contains translations between:
    ///   - Refcons notion of a controller *GROUP* [i.e. used for contents of warnings/alarms]
    ///   - RDCs notion of a controller *NAME* [i.e. used for the displayed name]
    ///   - RDCs 2nd notion of a controller *GROUP*
    ///  NB: The SW becomes more strict regarding ValrerenGroup v RdcName vs. RdcGroup,
    ///      the desired migration path is, though...
    ///      * There should only be one definition of controller *GROUP*
    ///      * There should only be one definition of controller *NAME*
    ///      * There might well be minor/major distinction between the *MODELS*, 
    ///        but this is similar to telephone distinction between mobile ON/OFF,
    ///        which has more of a C.RT aesthetics point of view than anything real
    ///        business requiring or even related to.........;-)
    /// </summary>
    public static class ControllerGroupName
    {
        /// <summary>
        /// Maps a controller name to its numeric alarm group. Unknown and any unlisted name fall to
        /// group 5, so 5 is the catch-all.
        /// </summary>
        public static int ToAlarmGroup(ControllerGroupNames name)
        {
            switch (name)
            {
                case ControllerGroupNames.StarCool:
                    return 2;   // v1.0:StarlineDigit IV = StarCool
                case ControllerGroupNames.MP3000:
                // Both names share group 3, so the mapping is many-to-one and cannot be reversed
                // to a single name.
                case ControllerGroupNames.MP4000:
                    return 3;   // v1.0:ThermoKing = MP3000/4000
                case ControllerGroupNames.Daikin:
                    return 4;   // v1.0:Carrier Viewline = Daikin VariSTAR (Saf/Drimax)
                case ControllerGroupNames.Carrier:
                    return 6;   // new
                case ControllerGroupNames.Gree:
                    return 7;
                case ControllerGroupNames.Denso:
                    return 8;
                default:
                    return 5;   // v1.0:Generic ~ ISO/?/?//Mitsubishi/?
            }
        }
        /// <summary>
        /// Reverse of ToAlarmGroup, giving every name in the group. An unlisted group, such as 0 or
        /// 1, returns an empty list, not null. Unknown never comes back, even though ToAlarmGroup
        /// sends it to 5.
        /// </summary>
        public static List<ControllerGroupNames> ToNames(int group)
        {
            var result = new List<ControllerGroupNames>();
            switch (group)
            {
                case 2:
                    result.Add(ControllerGroupNames.StarCool);   // v1.0:StarCool = StarlineDigit IV 
                    break;
                case 3:
                    result.Add(ControllerGroupNames.MP3000);
                    result.Add(ControllerGroupNames.MP4000);    // v1.0:ThermoKing = MP3000/4000
                    break;
                case 4:
                    result.Add(ControllerGroupNames.Daikin); // v1.0:Carrier Viewline = Daikin VariSTAR (Saf/Drimax)
                    break;
                case 5:
                    result.Add(ControllerGroupNames.ISO);
                    result.Add(ControllerGroupNames.Mitsubishi);
                    result.Add(ControllerGroupNames.OtherMake); // v1.0:Generic ~ ISO/?/?//Mitsubishi/?;
                    break;
                case 6:
                    result.Add(ControllerGroupNames.Carrier);   // new : Brand
                    break;
                case 7:
                    result.Add(ControllerGroupNames.Gree);   // new : Gree
                    break;
                case 8:
                    result.Add(ControllerGroupNames.Denso);   // new : Denso
                    break;
            }
            return result;
        }
    }
}
