using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
namespace Valreren.Framework.EnterpriseLibrary.Extensions
{
    public sealed class SletMig7
    {
    }





    public sealed class SletMig5
    {
    }




    public sealed class SletMit1
    {
    }




    internal sealed class Sletmig3
    {
    }

    public class SletMig6
    {
        public static void DisableConfigurationWatcher()
        {
        }
    }


    /// <devdoc>
    ///   This class compares two file names (paths) first by the last modified time
    ///   then by the alphabetic order of file names.
    ///   If the last modified times lie within a few seconds of each other, the
    ///   file names decide the order.
    /// </devdoc>
    internal static class FileComparer
    {
        /// <summary>
        ///   Compare two paths and their related files in terms
        ///   of timestamps and alphanumeric order.
        /// </summary>
        ///
        /// <param name="fileName1">
        ///   The first path name to compare.
        /// </param>
        ///
        /// <param name="fileName2">
        ///   The second path name to compare.
        /// </param>
        ///
        /// <returns>
        ///   When two or more files have the same rounded-in-second-grade 
        ///   timestamps, comparison on file names is returned.
        /// </returns>
        public static int CompareLastModifiedTimes(string fileName1, string fileName2)
        {
            int compareResult = 0;

            // FileInfo does not throw for a missing file; its LastWriteTimeUtc is then the
            // 1601-01-01 UTC file-time origin, so missing files sort as oldest.
            DateTime lastModifiedTime1 = new FileInfo(fileName1).LastWriteTimeUtc;
            DateTime lastModifiedTime2 = new FileInfo(fileName2).LastWriteTimeUtc;

            int approximation = 5;

            // Files whose write times differ by under 5 seconds fall back to ordinal-aware culture
            // string order, so two files 4.9 s apart sort by name, not time. This tolerance is not
            // transitive: A-B and B-C may each be under 5 s while A-C is not, so sorts using it
            // may see inconsistent results.
            if (Math.Abs(lastModifiedTime1.Subtract(lastModifiedTime2).TotalSeconds) < approximation)
            {
                // Using the LastWriteFileTime of the file is not a reliable way on deciding 
                // file orders.

                // This is because when multiple files are moved or copied to a log directory, 
                // they might have the exact same LastWriteFileTime on NTFS. This is due
                // to the roundup done by CopyFile and MoveFile. Check http://support.microsoft.com/kb/188768/EN-US
                // for details. When this happens, files will then be listed in 
                // alphabetic order. The assumption here is that files are named in the way that
                // preserve the time order.

                // Note that the last modified time is a very coarse proxy for the creation time
                // of the file, especially for the heavily loaded server. You might see a big log 
                // file that is created only in 10 seconds have the same timestamp in seconds as
                // another file that was just created a few milliseconds ago. To resolve this, the 
                // timestamps will be rounded in seconds.

                compareResult = fileName1.CompareTo(fileName2);
            }
            else
            {
                // Both times are UTC, so daylight-saving shifts cannot reorder files.
                compareResult = lastModifiedTime1.CompareTo(lastModifiedTime2);
            }

            return compareResult;
        }
    }


    public sealed class SletMig4
    {
    }

    public enum AgeThresholdUnit
    {
        None = 0x0,
        /// <summary>
        /// Age units are ordinal codes, not durations; their values cannot be multiplied to get a
        /// time span.
        /// </summary>
        Minutes = 0x1,
        Hours = 0x2,
        Days = 0x3,
        Weeks = 0x4,
        Months = 0x5
    }

    public enum SizeThresholdUnit
    {
        None = 0x0,
        /// <summary>
        /// Each size unit's value is its byte count, so a limit in bytes is the amount times the
        /// unit, e.g. 10 Megabytes = 10 * 0x100000 = 10,485,760 bytes.
        /// </summary>
        Kilobytes = 0x400,
        Megabytes = 0x100000,
        Gigabytes = 0x40000000,
    }
}
