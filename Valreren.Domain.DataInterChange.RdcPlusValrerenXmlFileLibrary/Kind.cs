/*
 * Twelve value kinds, None (0) through String (11), covering physical measurements, flags, times,
 * air exchange and text.
 */
namespace Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary
{
    public enum Kind
    {
        None            = 0,
        Temperature     = 1,
        Pressure        = 2,
        Voltage         = 3,
        Concentration   = 4,
        Current         = 5,
        Flag            = 6,
        Time            = 7,
        TimeSpan        = 8,
        Frequency       = 9,
        AirExchange     = 10,
        String          = 11,
    }
}
