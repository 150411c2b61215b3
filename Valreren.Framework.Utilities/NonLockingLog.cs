/*
 * Writes timestamped entries to name.txt, a path relative to the current directory, truncating any
 * existing file when the stream opens. Each written entry is prefixed with UTC time, milliseconds
 * and a TextLog entry index. Entries are dropped until TimeStamp reports sync with system time.
 * After each call the file size is checked, and past 1,000,000,000 bytes the file moves into
 * DebugLogs under a numbered name and a new one starts. Nothing here synchronizes access between
 * threads.
 */
using System;
using System.IO;
using ValrerenTimeHandling;

namespace Valreren.Framework.Utilities
{
    public class NonLockingLog : IDisposable
    {
        private StreamWriter m_logStream = null;
        private string m_logName = "";
        /// <summary>
        /// Suffix for the next archive; it starts at 0 per instance, so the first rollover produces
        /// name000.txt, replacing any file already there.
        /// </summary>
        private int m_logIndex = 0;
        private bool m_disposed = false;

        public NonLockingLog(string logName)
        {
            m_logName = logName;
            InitLogStream();
        }
               
        public string LogName
        {
            get{ return m_logName;}
        }

        #region WriteTOFile

        public void WriteToLog(string newEntry)
        {
            try
            {

                if (Disposed) return;

                bool cr_exists = false;
                if (newEntry.Length >= 2 && newEntry.Substring(newEntry.Length - 2, 2) == "\r\n") cr_exists = true;

                if (!cr_exists) newEntry += "\r\n";

                if (m_logStream == null) InitLogStream();

                if (m_logStream != null)
                {
                    // Entries written before the clock is synced are discarded, not buffered.
                    if (TimeStamp.SyncedToSystemTime) // don't log before the time is set
                    {
                        TimeStamp now = TimeStamp.Now_UnSafe;
                        int index = TextLog.GetEntryIndex(now);
                        // Example: 7 ms and index 12 give UTC.007_012 followed by a bar and the
                        // entry, as "000" and "#000" pad to at least three digits.
                        string formattedEntry = now.UTC.ToString() + "." + now.UTC.Millisecond.ToString("000") + "_" + index.ToString("#000") + " | " + newEntry;
                        m_logStream.Write(formattedEntry);
                        m_logStream.Flush();
                    }
                }

                string file_name = m_logName + ".txt";
                FileInfo fi = new FileInfo(file_name);

                if (fi.Exists)
                {
                    // Checked on every call, even when the entry was discarded, against the file
                    // on disk.
                    if (fi.Length > 1000000000)
                    {
                        // Closed before moving, since the open stream holds the file.
                        m_logStream.Close();

                        string new_name = "DebugLogs\\" + m_logName + m_logIndex.ToString("000") + ".txt";
                        m_logIndex++;
                        // get rid of old file, if there
                        File.Delete(new_name);

                        if (File.Exists(file_name))
                            File.Move(file_name, new_name);
                        // Reopening with append off starts an empty file under the original name.
                        InitLogStream();
                    }
                }
                    
            }
            catch (IOException) { }
        }

        #endregion
 
        #region helper funcs

        private void InitLogStream()
        {      
            try
            {
                // try and create the dir, but just ignore if it already exists
                if (!Directory.Exists("DebugLogs"))
                    Directory.CreateDirectory("DebugLogs");

                // want the file delted each time, so don't append
                m_logStream = new StreamWriter(m_logName + ".txt", false);
            }
            catch (IOException e)
            {
                // The failure is only recorded in TextLog's error log.
                TextLog.WriteErrorLog("Error in Debuglog: InitLogStream: " + e.ToString());
            }
        }

        #endregion    

        #region IDispose

        public bool Disposed
        {
            get { return m_disposed; }
        }
        
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Closes the stream only on the Dispose() path; m_disposed is set either way, so later
        /// writes are ignored.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.Disposed)
            { 
                if (disposing) 
                {
                    if(m_logStream != null)
                        m_logStream.Close();
                }
            }
            m_disposed = true;  
        }

        #endregion
}
}
