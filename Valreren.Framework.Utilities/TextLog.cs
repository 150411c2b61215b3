/*
 * Writes text entries to a named log file and, optionally, to an in-memory buffer that keeps the
 * newest entries first. ProgramError and Unpleasant entries are also copied, prefixed by the log
 * name, into two shared static logs. Each line carries the UTC time with milliseconds and an index
 * counting entries that share that timestamp. Custom logs are created per name on first use.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;
using System.Runtime.InteropServices;
using Utilities;

namespace Valreren.Framework.Utilities
{
    public class TextLog : DebugLog
    {
        /// <summary>
        /// Shared by all instances: the timestamp of the last entry and its running index.
        /// </summary>
        static TimeStamp m_latestEntryTime = TimeStamp.MinValue;
        static int m_latestEntryIndex = 0;
        /// <summary>
        /// Newest entries first, changed only under SmartMonitor.Lock on this instance.
        /// </summary>
        StringBuilder m_log = new StringBuilder();
        string m_latestEntry = "";
        string m_latestEntryInMemoryLog = "";
        public event DummyEventHandler LogUpdated;
        public static event DummyEventHandler ErrorLogUpdated;
        public static event DummyEventHandler UnpleasantLogUpdated;
        static TextLog m_errorLog = new TextLog("Errors");
        static TextLog m_unpleasantLog = new TextLog("UnpleasantEvents");
        static Dictionary<string, TextLog> m_customLogs = new Dictionary<string, TextLog>();

        public TextLog(string logname)
            : base(logname)
        {
        }

        public void WriteToLog(string newEntry, bool includeInMemoryLog, LogLevel logLevel)
        {
            // Krav i Windows7 om, at logfiler skulle være dansk.
            CultureInfo oldCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The thread culture stays Danish for the whole call, so the timestamp below is
            // formatted in that culture; the old culture is restored at the end.
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("da-DK");
            
            m_latestEntry = newEntry;
            string logLevelText = "";
            // Only these two levels add a marker and forward the entry; other levels leave the
            // prefix empty. The shared logs are written at Normal level, so forwarding does not
            // recurse.
            switch (logLevel)
            {
                case LogLevel.ProgramError:
                    logLevelText = " >>!<< ";
                    WriteErrorLog(LogName + ": " + newEntry);
                    break;
                case LogLevel.Unpleasant:
                    logLevelText = "  (?)  ";
                    WriteUnpleasantLog(LogName + ": " + newEntry);
                    break;
            }
            logLevelText += newEntry;

            int entryIndex = GetEntryIndex(TimeStamp.Now);
            // Uses m_latestEntryTime, which GetEntryIndex has just set. For example, the third
            // entry at one timestamp gets index 2, printed as _002, followed by the marked text
            // and CRLF.
            string newEntry2 = m_latestEntryTime.UTC.ToString() + "." + m_latestEntryTime.UTC.Millisecond.ToString("000") + "_" + entryIndex.ToString("#000") + " | " + logLevelText + "\r\n";

            if (includeInMemoryLog)
            {
                using (SmartMonitor.Lock(this))
                {
                    try
                    {
                        m_latestEntryInMemoryLog = newEntry;
                        m_log.Insert(0, newEntry2);
                        // Past 10000 characters the buffer is cut back to its first 5000, keeping
                        // the newest entries; the cut can fall mid-line.
                        if (m_log.Length > 10000)
                            m_log.Remove(5000, m_log.Length - 5000);
                    }
                    catch (Exception ex)
                    {
                        WriteErrorLog("Error in WriteToLog. Length " + m_log.Length + " " + ex.ToString());
                    }
                }
            }

            WriteToFile(newEntry2);

            // Raised only for in-memory entries, after the file write and outside the lock.
            if (includeInMemoryLog && LogUpdated != null)
                LogUpdated(this, new EventArgs());
            
            System.Threading.Thread.CurrentThread.CurrentCulture = oldCulture;
        }

        public string LatestEntry
        {
            get
            {
                return m_latestEntry;
            }
        }

        public string LatestEntryInMemoryLog
        {
            get
            {
                return m_latestEntryInMemoryLog;
            }
        }

        protected override void StartNewFile()
        {
            // Writes a start banner framed by blank lines; only the banner line goes into the
            // memory buffer, while the blank lines and version go to the file alone.
            WriteToLog("", false, LogLevel.Normal);
            WriteToLog(" >+>+>+ Program Started +<+<+< ", true, LogLevel.Normal);
            WriteToLog(SubWCVersion.VersionString, false, LogLevel.Normal);
            WriteToLog("", false, LogLevel.Normal);
        }

        protected override void FileMoved()
        {
            WriteToLog("", false, LogLevel.Normal);
            WriteToLog(" >+>+>+ Continuing Log +<+<+< ", true, LogLevel.Normal);
            WriteToLog(SubWCVersion.VersionString, false, LogLevel.Normal);
            WriteToLog("", false, LogLevel.Normal);
        }

        public static int GetEntryIndex(TimeStamp now)
        {
            // Three calls with an equal timestamp return 0, 1 and 2; a different timestamp resets
            // the count to 0.
            if (m_latestEntryTime != now)
            {
                m_latestEntryTime = now;
                m_latestEntryIndex = 0;
            }
            else
                m_latestEntryIndex++;
            return m_latestEntryIndex;
        }

        public string GetLogText()
        {
            return m_log.ToString();
        }

        #region Error Log

        public static void WriteErrorLog(string errorText)
        {
            // Does nothing when the shared log is null or disposed; ErrorLogUpdated fires after
            // the entry is written.
            if (m_errorLog != null)
                if (!m_errorLog.Disposed)
                {
                    m_errorLog.WriteToLog(errorText, true, LogLevel.Normal);
                    if (ErrorLogUpdated != null)
                        ErrorLogUpdated(null, new EventArgs());
                }
        }

        public static void WriteUnpleasantLog(string errorText)
        {
            if (m_unpleasantLog != null)
                if (!m_unpleasantLog.Disposed)
                {
                    m_unpleasantLog.WriteToLog(errorText, true, LogLevel.Normal);
                    if (UnpleasantLogUpdated != null)
                        UnpleasantLogUpdated(null, new EventArgs());
                }
        }

        public static string ErrorLog
        {
            get
            {
                return m_errorLog.GetLogText();
            }
        }

        public static string UnpleasantLog
        {
            get
            {
                return m_unpleasantLog.GetLogText();
            }
        }

        #endregion

        #region Custom Logs

        public static void WriteToCustomLog(string logName, string errorText)
        {
            if (m_customLogs != null)
            {
                // A log is created on first use of a name and kept for later calls; the dictionary
                // is locked while the log is looked up or created.
                TextLog log;
                lock (m_customLogs)
                {
                    if (!m_customLogs.ContainsKey(logName))
                        m_customLogs.Add(logName, new TextLog(logName));
                    log = m_customLogs[logName];
                }
                // The write happens after the dictionary lock is released, so writes to different
                // custom logs do not wait on each other there.
                log.WriteToLog(errorText, true, LogLevel.Normal);
            }
        }

        #endregion
    }
}
