using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace SELTEVIA.Util.Logging {
    /// <summary>
    /// Hands out loggers. Every entry is appended to the log file (one file a day in
    /// <see cref="LogFolder"/>) and kept in a short in-memory list that the log view shows.
    /// </summary>
    public static class LogManager {
        private const int MaxEntries = 1000;
        private static readonly object m_syncObj = new object();
        private static readonly List<string> m_entries = new List<string>();

        /// <summary>
        /// Raised with each formatted entry after it is written.
        /// </summary>
        public static event EventHandler<LogEntryEventArgs> EntryWritten;

        /// <summary>
        /// The folder of the log files: "Logs" beside the program's libraries.
        /// </summary>
        public static string LogFolder {
            get { return Path.Combine(Path.GetDirectoryName(typeof(LogManager).Assembly.Location), "Logs"); }
        }

        public static ILog GetLogger(object owner) {
            return GetLogger(owner is Type ? ((Type)owner).FullName : owner.GetType().FullName);
        }

        public static ILog GetLogger(string name) {
            return new Logger(name);
        }

        /// <summary>
        /// The entries written so far in this process, oldest first.
        /// </summary>
        public static string[] GetEntries() {
            lock (m_syncObj) return m_entries.ToArray();
        }

        private static void Write(string level, string name, string message, Exception exception) {
            DateTime now = DateTime.Now;
            string entry = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} {1,-7} {2} - {3}{4}",
                now, level, name, message, exception == null ? "" : Environment.NewLine + exception);
            lock (m_syncObj) {
                m_entries.Add(entry);
                if (m_entries.Count > MaxEntries) m_entries.RemoveAt(0);
                try {
                    Directory.CreateDirectory(LogFolder);
                    File.AppendAllText(Path.Combine(LogFolder, string.Format("{0:yyyy-MM-dd}.log", now)), entry + Environment.NewLine);
                } catch (IOException) {
                } catch (UnauthorizedAccessException) {
                }
            }
            EventHandler<LogEntryEventArgs> handler = EntryWritten;
            if (handler != null) handler(null, new LogEntryEventArgs(entry));
        }

        private sealed class Logger : ILog {
            private readonly string m_name;
            public Logger(string name) { m_name = name; }
            public void Debug(string message, Exception exception = null) { Write("DEBUG", m_name, message, exception); }
            public void Info(string message, Exception exception = null) { Write("INFO", m_name, message, exception); }
            public void Warning(string message, Exception exception = null) { Write("WARNING", m_name, message, exception); }
            public void Error(string message, Exception exception = null) { Write("ERROR", m_name, message, exception); }
            public void Fatal(string message, Exception exception = null) { Write("FATAL", m_name, message, exception); }
        }
    }

    /// <summary>
    /// Carries one formatted log entry.
    /// </summary>
    public class LogEntryEventArgs : System.EventArgs {
        public LogEntryEventArgs(string entry) { Entry = entry; }
        public string Entry { get; private set; }
    }
}
