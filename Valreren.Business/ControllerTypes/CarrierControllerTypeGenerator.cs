/*
 * Supplies the Carrier rows of the table that ControllerTypeEngine matches four identification
 * bytes against. In every row bytes three and four repeat bytes one and two; byte one is 2 or 130,
 * and byte two picks the variant.
 */
using System;
using System.Collections.Generic;

using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.ControllerTypes
{
    class CarrierControllerTypeGenerator : IControllerTypeGenerator
    {
        public List<ControllerType> GenerateControllerTypes()
        {
            // The engine needs all four bytes to match, so (2,1,2,1) and (130,1,130,1) resolve to
            // different types even though they share the second byte.
            return new List<ControllerType>() 
            {
				//																		Software transmission bytes
				//Byte1		Byte	2		Byte	3		Byte	4					SftByte1	SftByte2	SftByte3	SftByte4
                //
                new ControllerType(  2,  0,   2, 0,   ReeferControllerType.Carrier_69NT40_511), 
                new ControllerType(130,  1, 130, 1,   ReeferControllerType.Carrier_69NT40_541_1), // Indistartbar Ibox aggreat
                new ControllerType(130,  2, 130, 2,   ReeferControllerType.Carrier_69NT40_541_2), // Indistartbar Ibox aggreat
                new ControllerType(130,  3, 130, 3,   ReeferControllerType.Carrier_69NT40_541_3), // Ibox aggreat
                new ControllerType(  2,  1,   2, 1,   ReeferControllerType.Carrier_69NT40_541), 
                new ControllerType(130,129, 130,129,  ReeferControllerType.Carrier_69NT40_541_129),
                new ControllerType(130,130, 130,130,  ReeferControllerType.Carrier_69NT40_541_130),
                new ControllerType(130,131, 130,131,  ReeferControllerType.Carrier_69NT40_541_131),
                new ControllerType(130,132, 130,132,  ReeferControllerType.Carrier_69NT40_541_132),
                new ControllerType(130,133, 130,133,  ReeferControllerType.Carrier_69NT40_541_133),
                new ControllerType(130,146, 130,146,  ReeferControllerType.Carrier_69NT40_672),
                new ControllerType(130,147, 130,147,  ReeferControllerType.Carrier_69NT40_672_147),
                new ControllerType(130,150, 130,150,  ReeferControllerType.Carrier_69NT40_672_150)
            };
        }
    }
}
