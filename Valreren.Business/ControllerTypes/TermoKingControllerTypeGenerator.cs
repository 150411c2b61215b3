/*
 * Supplies the four Thermoking rows for ControllerTypeEngine: byte one is 7, byte two picks the
 * model (1 SMXi, 2 SMXII, 3 MP3000, 5 MP4000), and bytes three and four repeat the first two.
 */
using System.Collections.Generic;

using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.ControllerTypes
{
    class TermoKingControllerTypeGenerator : IControllerTypeGenerator
    {
        public List<ControllerType> GenerateControllerTypes()
        {
            return new List<ControllerType>() 
            {
				//																		Software transmission bytes
				//Byte1		Byte	2		Byte	3		Byte	4					SftByte1	SftByte2	SftByte3	SftByte4
                new ControllerType(7,  1,  7 , 1,   ReeferControllerType.Thermoking_SMXi),
                new ControllerType(7,  2,  7 , 2,   ReeferControllerType.Thermoking_SMXII),
                new ControllerType(7,  3,  7 , 3,   ReeferControllerType.Thermoking_MP3000),
                new ControllerType(7,  5,  7 , 5,   ReeferControllerType.Thermoking_MP4000)
            };
        }
    }
}
