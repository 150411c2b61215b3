/*
 * Formats DateTime values as fixed-pattern text on a 24-hour clock, and also returns those
 * patterns so other code can format or parse against the same layout. The patterns are private
 * constants shared by the formatting and getter methods.
 */
using System;

namespace Valreren.Foundation.TimeHandling
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Zero-padded fields mean month 3 and day 5 print as 03 and 05, so sorting the text also
        /// sorts by date.
        /// </summary>
        private const string c_StandardDateFormatString = "yyyy-MM-dd";
        /// <summary>
        /// HH runs 0 to 23, so 3 PM prints as 15; in .NET custom formats the colon stands for the
        /// culture's time separator, not always a literal colon.
        /// </summary>
        private const string c_StandardTimeFormatString = "HH:mm:ss";
        private const string c_StandardHoursMinutesFormatString = "HH:mm";
        private const string c_StandardDateAndTimeFormatString = "yyyy-MM-dd HH:mm:ss";
        private const string c_StandardDateAndShortTimeFormatString = "yyyy-MM-dd HH:mm";

        /// <summary>
        /// ToString with a custom pattern still uses the current culture for the separators and the
        /// calendar.
        /// </summary>
        public static string ToStandardDateAndTime(this DateTime dt)
        {
            return dt.ToString(c_StandardDateAndTimeFormatString);
        }

        public static string ToStandardDateAndShortTime(this DateTime dt)
        {
            return dt.ToString(c_StandardDateAndShortTimeFormatString);
        }

        public static string ToStandardDate(this DateTime dt)
        {
            return dt.ToString(c_StandardDateFormatString);
        }

        public static string ToStandardTime(this DateTime dt)
        {
            return dt.ToString(c_StandardTimeFormatString);
        }

        public static string ToStandardHoursMinutes(this DateTime dt)
        {
            return dt.ToString(c_StandardHoursMinutesFormatString);
        }

        public static string GetStandardDateFormatString()
        {
            return c_StandardDateFormatString;
        }

        public static string GetStandardTimeFormatString()
        {
            return c_StandardTimeFormatString;
        }

        public static string GetStandardHoursMinutesFormatString()
        {
            return c_StandardHoursMinutesFormatString;
        }

        public static string GetStandardDateAndTimeFormatString()
        {
            return c_StandardDateAndTimeFormatString;
        }

    }
}
