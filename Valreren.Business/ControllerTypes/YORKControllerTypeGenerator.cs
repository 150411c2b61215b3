/*
 * Supplies the YORK rows for ControllerTypeEngine, plus a catch-all Unknown_Reefer row matched
 * when all four bytes are 255.
 */
using System;
using System.Collections.Generic;

using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.ControllerTypes
{
    class YORKControllerTypeGenerator : IControllerTypeGenerator
    {
        #region IControllerTypeGenerator Members

        public List<ControllerType> GenerateControllerTypes()
        {
            // With byte one 0, a second byte of 0x16 or 0x14 gives the rows whose bytes repeat in
            // pairs, while the 0x17 and 0x18 rows are told apart by the third byte; for example,
            // (0, 0x18, 4, 0) gives YORK_MERIDIAN_FLEX_1STFGMIGENCELLMOLSP. The YORK_FMM row is
            // the one ControllerTypeEngine.RemoveFMM drops.
            return new List<ControllerType>() 
            {
				//																		Software transmission bytes
				//Byte1		Byte	2		Byte	3		Byte	4					SftByte1	SftByte2	SftByte3	SftByte4
                new ControllerType(  0,  0x16,   0 , 0x16,    ReeferControllerType.YORK),
                new ControllerType(  0,  0x14,   0 , 0x14,    ReeferControllerType.YORK_MERIDIAN),
                new ControllerType(  0,  0x17, 255,   255,    ReeferControllerType.YORK_MERIDIAN_FLEX),
                new ControllerType(  0,  0x17,   1,     0,    ReeferControllerType.YORK_MERIDIAN_FLEX2Liner),
                new ControllerType(  0,  0x17,   0,     0,    ReeferControllerType.YORK_MERIDIAN_FLEX_GEN2FGM),
                new ControllerType(  0,  0x17,   4,     0,    ReeferControllerType.YORK_MERIDIAN_FLEXGEN3_CELLMO), // 0,23,4,0
                new ControllerType(  0,  0x18,   0,     0,    ReeferControllerType.YORK_MERIDIAN_FLEX_GEN2_3FGM), // 0,24,0,0
                new ControllerType(  0,  0x18,   4,     0,    ReeferControllerType.YORK_MERIDIAN_FLEX_1STFGMIGENCELLMOLSP), // 0,24,4,0
                new ControllerType(  0,  0x18,   1,     0,    ReeferControllerType.YORK_FMM),
                new ControllerType(255,255, 255, 255,         ReeferControllerType.Unknown_Reefer)
            };
        }
        #endregion
    }
}
