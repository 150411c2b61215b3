/*
 * Builds the Daikin rows by running every possible version byte through the Original mapping and
 * keeping the recognised ones as (0x04, v, 0x04, v). For example, v = 0x22 gives the row (4, 0x22,
 * 4, 0x22) for Daikin_Version2, and eight rows result in all. GetDaikinControllerType is public,
 * so version bytes reported under the other indicators can be mapped with their own tables.
 */
using System.Collections.Generic;

using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.ControllerTypes
{
    class DaikinControllerTypeGenerator : IControllerTypeGenerator
    {
        public List<ControllerType> GenerateControllerTypes()
        {
            List<ControllerType> typeList = new List<ControllerType>();

            // A byte counter can never exceed 0xFF, so the condition alone would wrap 0xFF back to
            // 0x00 and loop forever; the break after handling 0xFF stops the loop after 256
            // values.
            for(byte version = 0x00; version <= 0xFF; version++)
            {
                ReeferControllerType controllerType = GetDaikinControllerType(DaikinVersionIndicators.Original, version);
                
                // IAC_actcont from the mapper means unrecognised, so that value gets no row.
                if (controllerType != ReeferControllerType.IAC_actcont)
                    typeList.Add(new ControllerType(0x04, version,    0x04, version,     controllerType));

                if (version == 0xFF)
                    break;
            }

            return typeList;
        }

        public static ReeferControllerType GetDaikinControllerType(DaikinVersionIndicators daikinVersionIndicator, byte version)
        {
            // Each indicator has its own numbering; a value not listed for the given indicator
            // falls through to IAC_actcont.
            switch (daikinVersionIndicator)
            {
                case DaikinVersionIndicators.Original:
                    switch (version)
                    {
                        case 0x20: return ReeferControllerType.Daikin_Version0;
                        case 0x21: return ReeferControllerType.Daikin_Version1;
                        case 0x22: return ReeferControllerType.Daikin_Version2;
                        case 0x23: return ReeferControllerType.Daikin_Version3;
                        case 0x24: return ReeferControllerType.Daikin_Version4;
                        case 0x25: return ReeferControllerType.Daikin_Version6;
                        case 0x26: return ReeferControllerType.Daikin_Version8;
                        case 0x30: return ReeferControllerType.Daikin_Version9;
                    }
                    break;
                case DaikinVersionIndicators.HardwareVersion: // Note: it is off by one!!
                    // In this table 0x04 maps to Version6, 0x05 to Version5 and 0x0A to Version9,
                    // while 0x08 and 0x09 are not listed.
                    switch (version)
                    {
                        case 0x00: return ReeferControllerType.Daikin_Version1;
                        case 0x01: return ReeferControllerType.Daikin_Version2;
                        case 0x02: return ReeferControllerType.Daikin_Version3;
                        case 0x03: return ReeferControllerType.Daikin_Version4;
                        case 0x04: return ReeferControllerType.Daikin_Version6;
                        case 0x05: return ReeferControllerType.Daikin_Version5;
                        case 0x06: return ReeferControllerType.Daikin_Version7;
                        case 0x07: return ReeferControllerType.Daikin_Version8;
                        case 0x0A: return ReeferControllerType.Daikin_Version9;
                    }
                    break;
                case DaikinVersionIndicators.VersionForPC:
                case DaikinVersionIndicators.VersionForRDC:
                    // PC and RDC share one table, in which 0xFF rather than 0x00 gives
                    // Daikin_Version0 and 0x07 gives Daikin_Version9.
                    switch (version)
                    {
                        case 0xFF: return ReeferControllerType.Daikin_Version0;
                        case 0x01: return ReeferControllerType.Daikin_Version1;
                        case 0x02: return ReeferControllerType.Daikin_Version2;
                        case 0x03: return ReeferControllerType.Daikin_Version3;
                        case 0x04: return ReeferControllerType.Daikin_Version4;
                        case 0x05: return ReeferControllerType.Daikin_Version6;
                        case 0x06: return ReeferControllerType.Daikin_Version7;
                        case 0x07: return ReeferControllerType.Daikin_Version9;
                    }
                    break;
            }

            return ReeferControllerType.IAC_actcont;
        }        
    }
}
