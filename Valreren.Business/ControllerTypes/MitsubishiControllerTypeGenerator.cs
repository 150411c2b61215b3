using System.Collections.Generic;

using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.ControllerTypes
{
    /// <summary>
    /// Single Mitsubishi entry with the pattern 6,0,6,0.
    /// </summary>
    class MitsubishiControllerTypeGenerator : IControllerTypeGenerator
    {
        public List<ControllerType> GenerateControllerTypes()
        {
            return new List<ControllerType>() 
            {

				//																		Software transmission bytes
				//Byte1		Byte	2		Byte	3		Byte	4					SftByte1	SftByte2	SftByte3	SftByte4
                new ControllerType(  6,  0,   6, 0,   ReeferControllerType.Mitsubishi)
            }; 
        }
    }
}
