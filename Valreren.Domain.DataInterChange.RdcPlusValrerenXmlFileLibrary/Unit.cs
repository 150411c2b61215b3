/*
 * Lists the measurement units a value may carry, each with a fixed integer.
 */
namespace Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary
{
    public enum Unit
    {
        /// <summary>
        /// Zero, so a default or unset Unit reads as None.
        /// </summary>
        None = 0,
        Celcius = 1,
        Percent = 2,
        Volts = 3,
        Amps = 4,
        Bar = 5,
        Hertz = 6,
        M3PrHour = 7,
        Days = 8,
        Hours = 9,
        Minutes = 10,
        Seconds = 11
    }
}
