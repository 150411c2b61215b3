/*
 * Static helpers that turn flags and stored setting values into display text. Booleans map to
 * fixed word pairs. Values that parse as times are reformatted, and anything else is returned as
 * its raw text.
 */
using System;

namespace Valreren.Domain.TechnicalServices.RcEventLog
{
    public static class RcEventRoutines
    {
        //======================================================================

        // miscellaneous helper routines:

        #region Display Routines

        public static string BoolAsEnabledFlag(bool TheFlag)
        {
					if (TheFlag)
						return "Enabled";
					else
						return "Disabled";
        }

				public static string BoolAsBlockedFlag(bool TheFlag)
				{
					if (TheFlag)
						return "Blocked";
					else
						return "Unblocked";
				}

        public static string BoolAsIncludedFlag(bool TheFlag)
        {
					if (TheFlag)
						return "Included";
					else
						return "Excluded";
        }



        public static string IniValAsHoursMinutes(IComparable TheIniVal)
        {
            try
            {
                // Parses the value's text as a date/time and keeps only hours and minutes, so
                // "14:05:30" becomes "14:05". If parsing fails, the value's own text comes back
                // unchanged.
                return DateTime.Parse(TheIniVal.ToString()).ToString("HH:mm");
            }
            catch
            {
                return TheIniVal.ToString();
            }
        }

        public static string IniValAsMinutesSeconds(IComparable TheIniVal)
        {
            try
            {
                // In "mm.ss" the dot is a literal and the hours are dropped, so "00:07:45" yields
                // "07.45".
                return DateTime.Parse(TheIniVal.ToString()).ToString("mm.ss");
            }
            catch
            {
                return TheIniVal.ToString();
            }
        }

        #endregion





    }
}
