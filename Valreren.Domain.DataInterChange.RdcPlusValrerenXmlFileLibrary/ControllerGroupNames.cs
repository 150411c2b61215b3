/*
 * Controller makes and models from 0 to 10, with Unknown as 0; ControllerGroupName maps them to
 * and from numeric alarm groups.
 */
namespace Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary
{
    public enum ControllerGroupNames
    {
        Unknown		= 0,
        StarCool	= 1,
        MP3000		= 2,
        MP4000		= 3,
        Daikin		= 4,
        ISO			= 5,
        Carrier     = 6,
        Gree        = 7,
        Denso       = 8,
        Mitsubishi  = 9,
        OtherMake   = 10,
    }
}
