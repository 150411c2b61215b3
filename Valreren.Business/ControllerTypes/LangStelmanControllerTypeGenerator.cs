/*
 * Supplies the LangStelman rows for ControllerTypeEngine; unlike most tables, bytes three and four
 * differ from bytes one and two and tell variants apart.
 */
using System.Collections.Generic;
using System;

using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.ControllerTypes
{
    class LangStelmanControllerTypeGenerator : IControllerTypeGenerator
    {
        public List<ControllerType> GenerateControllerTypes()
        {
            // A first pair of 255, 255 or 0, 10 picks the family, and a last pair of 0, 0 or 0, 1
            // picks controller or logger; the row of four zeros yields LangStelmanNoType rather
            // than the engine's IAC_actcont fallback.
            return new List<ControllerType>() 
            {
				//																		Software transmission bytes
				//Byte1		Byte	2		Byte	3		Byte	4					SftByte1	SftByte2	SftByte3	SftByte4
                new ControllerType(255,255,  0  , 0,   ReeferControllerType.LangStelman),
                new ControllerType(255,255,  0  , 1,   ReeferControllerType.LangStelmanLogger),
                new ControllerType(  0, 10,255,255,   ReeferControllerType.LangStelmanV10),
                new ControllerType(  0, 10,  0 , 0,   ReeferControllerType.LangStelmanV10Controller),
                new ControllerType(  0, 10,  0 , 1,   ReeferControllerType.LangStelmanV10Logger),
                new ControllerType(  0,  0,  0 , 0,   ReeferControllerType.LangStelmanNoType)
            };
        }
    }
}
