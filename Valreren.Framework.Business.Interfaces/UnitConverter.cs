/*
 * Maps a Unit value to the short suffix printed after a reading, using one static switch with no
 * state. Unit.None gives an empty string so that a bare number is shown, and any value with no
 * case returns "?". For example, Unit.HoursMinutes gives "hh:mm".
 */
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Framework.Business.Interfaces
{
    public class UnitConverter
    {
        public static string GetUnitString(Unit theUnit)
        {
            // Stays "?" only for Unit values not listed below, which marks a missing mapping in
            // the display.
            string retVal = "?";
            switch (theUnit)
            {
                case Unit.None:
                    retVal = "";
                    break;
                case Unit.Celcius:
                    // Adding a char to a string gives a string, so this yields "°C".
                    retVal = '°' + "C";
                    break;
                case Unit.Percent:
                    retVal = "%";
                    break;
                case Unit.Volts:
                    retVal = "V";
                    break;
                case Unit.Amps:
                    retVal = "A";
                    break;
                case Unit.Bar:
                    retVal = "Bar";
                    break;
                case Unit.Hertz:
                    retVal = "Hz";
                    break;
                case Unit.M3PrHour:
                    retVal = "m3/h";
                    break;
                case Unit.Days:
                    retVal = "days";
                    break;
                case Unit.Hours:
                    retVal = "hours";
                    break;
                case Unit.Minutes:
                    retVal = "min";
                    break;
                case Unit.Seconds:
                    retVal = "sec";
                    break;
                case Unit.Months:
                    retVal = "months";
                    break;
                case Unit.HoursMinutes:
                    retVal = "hh:mm";
                    break;
                // This suffix uses a dot between minutes and seconds, while HoursMinutes above
                // uses a colon.
                case Unit.MinutesSeconds:
                    retVal = "mm.ss";
                    break;
            }

            return retVal;
        }
    }
}
