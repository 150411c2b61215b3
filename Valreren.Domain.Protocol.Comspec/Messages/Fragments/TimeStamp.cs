/*
 * Converts between DateTime and the protocol's 14-character yyyyMMddHHmmss ASCII timestamp, with
 * 14 spaces standing for DateTime.MinValue.
 */
using System;
using System.Text;
using System.Globalization;

namespace Valreren.Domain.Protocol.Comspec.Messages.Fragments
{
    using System.Diagnostics.Contracts;
    using Valreren.Domain.Protocol.IMessages.Fragments;

    public static class TimeStamp
    {
        public const int ArrayLength = 14;

        static ASCIIEncoding enc = new ASCIIEncoding();

        public static DateTime ToDateTime(byte[] tsArray)
        {
            return ToDateTime(enc.GetString(tsArray));
        }
        /// <summary>
        /// Null or any trimmed length other than 14 gives DateTime.MinValue; 14 characters that
        /// aren't a valid date make ParseExact throw a FormatException.
        /// </summary>
        public static DateTime ToDateTime(string tsString)
        {
            var result = DateTime.MinValue;
            if (tsString != null)
            {
                var actualTs = tsString.Trim();
                if (actualTs.Length == ArrayLength)
                    result = DateTime.ParseExact(actualTs, "yyyyMMddHHmmss", CultureInfo.CurrentCulture);
            }
            return result;
        }

        /// <summary>
        /// Extension method; MinValue writes 14 spaces, which ToDateTime trims to empty and reads
        /// back as MinValue, so the blank value round-trips. Other values lose any fraction of a
        /// second.
        /// </summary>
        public static byte[] ToTimeStamp(this DateTime dt)
        {
            if (dt == DateTime.MinValue)
                return enc.GetBytes("              "); //14 spaces
            else
            {
                string str = dt.ToString("yyyyMMddHHmmss", CultureInfo.CurrentCulture);
                return enc.GetBytes(str);
            }
        }
    }
}
