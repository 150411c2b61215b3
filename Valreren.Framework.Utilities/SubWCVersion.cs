using System;
using System.IO;
using System.Reflection;

namespace Utilities
{
    /// <summary>
    /// The build's version, read from this library: its assembly version and the date it was built.
    /// </summary>
    public static class SubWCVersion
    {
        private static readonly Assembly m_Assembly = typeof(SubWCVersion).Assembly;

        public static string LatestRevision
        {
            get { return m_Assembly.GetName().Version.ToString(); }
        }

        public static string LatestRevisionDate
        {
            get { return File.GetLastWriteTimeUtc(m_Assembly.Location).ToString("yyyy-MM-dd"); }
        }

        public static string VersionString
        {
            // The server reports its version (Statistics.Version) in this form; the monitor compares the two.
            get { return "VALREREN 6:" + LatestRevision; }
        }
    }
}
