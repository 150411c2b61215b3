/*
 * Base class for named daily log files. Each instance appends lines to BaseDir plus name.txt. When
 * TimeStamp raises UTCDateChanged, it closes that file and shifts it into a DebugLogs folder as
 * 1_Days_ plus name, aging older copies up to m_daysToLog. Subclasses write through WriteToFile
 * and react through StartNewFile, called once at construction, and FileMoved, called after each
 * rotation. One static lock object is shared by every instance, so writes, rotation, stream setup
 * and disposal of all these logs are serialized against each other.
 */
using System;
using System.IO;
using ValrerenTimeHandling;
using System.Threading;

namespace Valreren.Framework.Utilities
{
    public abstract class DebugLog : IDisposable
    {
        private static string m_dir = "";
        /// <summary>
        /// Highest day number kept; with 3, rotation leaves at most the 1_Days_, 2_Days_ and
        /// 3_Days_ copies, and the previous 3_Days_ copy is deleted.
        /// </summary>
        private static int m_daysToLog = 3;

        private StreamWriter m_logStream = null;
        private string m_logName = "";

        #region constructors and destructors
		        
        protected DebugLog(string logName)
        {
            m_logName = logName;
            InitLogStream();
            StartNewFile();
            // Each instance subscribes, so every live log rotates its own file when the UTC date
            // changes.
            TimeStamp.UTCDateChanged += new DummyEventHandler(TimeStamp_UTCDateChanged);
        }

        #endregion
        
        #region properties
        public string LogName
        {
            get
            {
                return m_logName;
            }
        }

        public static string BaseDir
        { 
            get
            {
                // Empty means not yet resolved, and the next read fills it from the application
                // base directory, so assigning an empty string restores the default.
                if (m_dir == "")
                {
                    m_dir = (AppDomain.CurrentDomain).BaseDirectory;
					
                    // Paths are built by plain concatenation, so the directory must end in a
                    // backslash; a value given to the setter is used as is.
                    if (!m_dir.EndsWith("\\"))
                        m_dir += "\\";
                }
				
                return m_dir;
            }
            set { m_dir = value; }
        }

        #endregion

        #region WriteTOFile

        protected void WriteToFile(string newEntry)
        {
            using (SmartMonitor.Lock(m_syncobject))
            {
                try
                {
                    // After Dispose the stream is closed, so later entries are dropped without
                    // error.
                    if (Disposed) return;

                    bool cr_exists = false;
                    // An entry already ending in CRLF is written unchanged; anything else,
                    // including an empty string, gets CRLF appended so each entry takes its own
                    // line.
                    if (newEntry.Length >= 2 && newEntry.Substring(newEntry.Length - 2, 2) == "\r\n") cr_exists = true;

                    if (!cr_exists) newEntry += "\r\n";

                    // A stream left null by a failed open or by a failed rotation is reopened here
                    // on the next write.
                    if (m_logStream == null) InitLogStream();

                    if (m_logStream != null)
                    {
                        m_logStream.Write(newEntry);
                        // Flushing after each entry puts it in the file at once rather than
                        // leaving it buffered.
                        m_logStream.Flush();
                    }
                }
                catch (IOException) { }
            }
		}

        #endregion

        #region UTC

        private void TimeStamp_UTCDateChanged(object sender, EventArgs args)
		{
            // don't let other processes write till we're done... 
            // NOTE: can't call write to logs in here...
            try
            {
                using (SmartMonitor.Lock(m_syncobject))
                {
                    if (m_logStream != null)
                    {
                        // don't write anymore to files...
                        if (Disposed) return;

                        // The stream must be closed before the file it holds open can be moved.
                        m_logStream.Close();
                        m_logStream = null;
                    }

                    if (!Directory.Exists(BaseDir + "DebugLogs"))
                        Directory.CreateDirectory(BaseDir + "DebugLogs");

                    // Ages archives from oldest to newest: with m_daysToLog 3, i=3 deletes 3_Days_
                    // and renames 2_Days_ to it, then i=2 deletes 2_Days_ and renames 1_Days_ to
                    // it, freeing 1_Days_ for the current file.
                    for (int i = m_daysToLog; i > 1; i--)
					{
						string new_name = BaseDir + "DebugLogs\\" + i + "_Days_" + m_logName + ".txt";
						string old_name = BaseDir + "DebugLogs\\" + (i - 1) + "_Days_" + m_logName + ".txt";
						// get rid of old file, if there
						File.Delete(new_name);

						if (File.Exists(old_name))
							File.Move(old_name, new_name);
					}

                    // now move the log file
					string file_name = BaseDir + m_logName + ".txt";
					string new_file_name = BaseDir + "DebugLogs\\1_Days_" + m_logName + ".txt";
					// get rid of old file, if there
					File.Delete(new_file_name);

                    if (File.Exists(file_name))
                        File.Move(file_name, new_file_name);

                    // Creates a fresh current file, since the old one has just been moved away.
                    InitLogStream();
                    // this should be first thing on log
                    FileMoved();
                }
            }
			catch(Exception e)
			{
				// Any failure, such as from File.Move, is logged elsewhere and left; the stream
				// may stay null until the next WriteToFile reopens it.
				TextLog.WriteErrorLog("Error in Debuglog: UTCDateChanged: " + e.ToString());
			}
		}

        #endregion

        #region helper funcs

        private void InitLogStream()
        {
            // don't read or write till everything setup correctly
            using (SmartMonitor.Lock(m_syncobject))
            {
                try
                {
                    // try and create the dir, but just ignore if it already exists
                    if (!Directory.Exists(BaseDir + "DebugLogs"))
                        Directory.CreateDirectory(BaseDir + "DebugLogs");

                    // AppendText creates the file if absent and otherwise writes at its end, so
                    // earlier entries in the same file are kept.
                    m_logStream = File.AppendText(BaseDir + m_logName + ".txt");
                }
                catch (IOException e)
                {
                    // The error goes to a separate log, as this log's own stream failed to open.
                    SafeLog.WriteSafeLog("-0-DebugLog.txt", "Error in Debuglog: InitLogStream: " + e.ToString());
                    // if a stream is still open, close it
                    if (m_logStream != null)
                        m_logStream.Close();
                }
            }
        }

        /// <summary>
        /// Hook called once from the constructor after the stream is opened; the default does
        /// nothing.
        /// </summary>
        protected virtual void StartNewFile()
        {
        }

        /// <summary>
        /// Hook called after each rotation while the shared lock is still held, so what it writes
        /// becomes the first entry of the new file.
        /// </summary>
        protected virtual void FileMoved()
        {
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
        /// Holding the shared lock keeps the stream from closing mid-write or mid-rotation. The
        /// stream is closed only on the Dispose() path, while m_disposed is set either way.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            using (SmartMonitor.Lock(m_syncobject))
            {
                if (!this.Disposed)
                {
                    if (disposing)
                    {
                        if (m_logStream != null)
                            m_logStream.Close();
                    }
                }
                m_disposed = true;  
            }

        }
        private bool m_disposed = false;
        #endregion

        /// <summary>
        /// Static, so one lock guards every DebugLog instance, subclasses included.
        /// </summary>
        protected static LockObject m_syncobject = new LockObject("Static SyncObject for DebugLog class");
 }
}
