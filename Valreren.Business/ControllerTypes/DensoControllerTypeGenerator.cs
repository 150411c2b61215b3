/*
 * Supplies the single Denso row, matched by the bytes 0x09, 0x00, 0x09, 0x00, to
 * ControllerTypeEngine's lookup table.
 */
using System;
using System.Collections.Generic;

using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.ControllerTypes
{
    class DensoControllerTypeGenerator : IControllerTypeGenerator
    {
        public List<ControllerType> GenerateControllerTypes()
        {
            return new List<ControllerType>() 
            {
				//																		Software transmission bytes
				//Byte1		Byte	2		Byte	3		Byte	4					SftByte1	SftByte2	SftByte3	SftByte4
                //
                new ControllerType( 0x09, 0x00,   0x09, 0x00,     ReeferControllerType.Denso)
            }; 
        }
    }
}
