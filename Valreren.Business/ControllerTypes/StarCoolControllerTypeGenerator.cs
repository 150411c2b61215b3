using System.Collections.Generic;

using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.ControllerTypes
{
    /// <summary>
    /// All three types share the same byte patterns. Because the engine returns the first match,
    /// incoming bytes 8,0 or 8,1 always resolve to StarCool; the experimental types can only be
    /// turned into bytes, not detected.
    /// </summary>
    class StarCoolControllerTypeGenerator : IControllerTypeGenerator
    {
        public List<ControllerType> GenerateControllerTypes()
        {
            return new List<ControllerType>() 
            {
				//																		Software transmission bytes
				//Byte1		Byte	2		Byte	3		Byte	4					SftByte1	SftByte2	SftByte3	SftByte4
                //																		Note: SftBytes are hard coded now because they are sent as 01	00	01	01 and 00 00 00 00.
                //																		Hence there is no way to read the new controllertype from controller (sofatware cancel with error)
                //																		The best one can do at the moment is just to leave the hard coded controller type in there, so that the controllertype can
                //																		be assured by the reeferserver, instead of "controllerdidn't send any type".
                new ControllerType(  8,  0,   8, 0,   ReeferControllerType.StarCool),                        // Can be read
                new ControllerType(  8,  1,   8, 1,   ReeferControllerType.StarCool),                        // Can be read
                new ControllerType(  8,  0,   8, 0,   ReeferControllerType.StarCool_NOMISSMATCH),            // Can be read; EXPERIMENTAL
                new ControllerType(  8,  1,   8, 1,   ReeferControllerType.StarCool_NOMISSMATCH),            // Can be read; EXPERIMENTAL
                new ControllerType(  8,  0,   8, 0,   ReeferControllerType.StarCool_Carrier69NT40516_520),   // Can be read; EXPERIMENTAL
                new ControllerType(  8,  1,   8, 1,   ReeferControllerType.StarCool_Carrier69NT40516_520)    // Can be read; EXPERIMENTAL
            };
        }
    }
}
