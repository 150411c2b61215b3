using System.Windows.Forms;
using System;
using System.Diagnostics;
using System.Threading;
using System.IO;
using ValrerenTimeHandling;

namespace Valreren.Framework.Utilities
{
	public static class ApplicationControl
	{

        public static event EventHandler MonitorCommittingSuicide;

        /// <summary>
        /// The marker file lives in the user's temp folder, so only a copy started by the same user
        /// under the same temp path sees it.
        /// </summary>
        static private string RestartTimeFileName
        {
            get
            {
                return Path.Combine(Path.GetTempPath(), "RestartTime");
            }
        }

        /// <summary>
        /// Reads "0" when the file is missing or can't be read. "0" means no restart is pending,
        /// and setting "0" only deletes the file.
        /// </summary>
        static private string PersistedRestartTime
        {
            get
            {
                string returnValue = "0";
                try
                {
                    if (File.Exists(RestartTimeFileName))
                    {
                        // The text is returned as it was written. IsRestarting parses it with
                        // long.Parse, so the file must hold only a tick count.
                        returnValue = File.ReadAllText(RestartTimeFileName);
                    }
                }
                catch (Exception)
                {

                }

                return returnValue;
            }

            set
            {
                /*
                 * Delete file if it exists
                 */
                try
                {
                    if (File.Exists(RestartTimeFileName))
                    {
                        File.Delete(RestartTimeFileName);
                    }

                    /*
                     * Write new restart time(if any specified) into file
                     */
                    if (value != "0")
                    {
                        File.WriteAllText(RestartTimeFileName, value);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The tick time is written before the restart so that the new copy can see, within 30
        /// seconds, that the second process is deliberate.
        /// </summary>
        static public void ApplicationRestart()
        {
            /*
             * Write restart time in file
             */
            PersistedRestartTime = ValrerenTime.UtcNow.Ticks.ToString();

            //Start new instance of application
            var tryAgain = true;

            // Restart is tried at most five times in total. RetryCount is static and never reset,
            // so failures in earlier calls also use up those tries.
            while (tryAgain)
            {
                tryAgain = false;

                //Wait for 300 ms in order that running application can fail
                //if it tries to use global mutex during this time.
                Thread.Sleep(300);
                try
                {
                    System.Windows.Forms.Application.Restart();
                }

                catch (Exception)
                {
                    RetryCount += 1;

                    if (RetryCount < 5)
                    {
                        tryAgain = true;
                    }
                }
            }
        }

        /// <summary>
        /// Clears teh restarting flag
        /// </summary>
        static private void ClearRestartingFlag()
        {
            PersistedRestartTime = "0";
        }

        /// <summary>
        /// Determines wether the current instance of the application is started as a result of a restart.
        /// The test is based on the fact that we have written the restart time in a file just before we restarted.
        ///
        /// Clears the restarting flag as a side effect.
        /// </summary>
        static private bool IsRestarting()
        {
            // Consuming the flag means that only the first check after a restart is treated as a
            // restart. A later launch counts as a second copy again.
            var returnValue = false;

            /*
             * Read and clear stored value for restart time
             */
            var restartTime = PersistedRestartTime;
            // The flag is cleared before the value is parsed, so a bad value in the file is
            // removed even if long.Parse throws.
            ClearRestartingFlag();

            /*
             * If time persisted then check the time, if within a sensible difference of now we assume this is a restart
             */
            if (restartTime != "0")
            {
                // The ticks come from ValrerenTime.UtcNow, so they are compared against the same
                // clock and not against local time.
                var restartDateTime = new DateTime(long.Parse(restartTime));
                var span = ValrerenTime.UtcNow - restartDateTime;
                // Only a restart stamped between 0 and 30 seconds ago counts. For example, a stamp
                // 45 s old, or a clock that moved backwards, is treated as a second copy.
                returnValue = span.TotalSeconds > 0 && span.TotalSeconds < 30;
            }

            return returnValue;
        }

        /// <summary>
        /// Checks whether the application is already running
        /// </summary>
		static public bool ApplicationAlreadyRunning()
		{
		    var returnValue = false;
            // Copies are matched only by process name, so any other program with the same
            // executable name also counts.
            var processName = Process.GetCurrentProcess().ProcessName;

            /*
             * If more than 1 processes running with same name then we need to check some more, else we return false
             */
            if (Process.GetProcessesByName(processName).Length > 1)
		    {
                /*
                 * If restarting the return false
                 */
                if (IsRestarting())
                {
                    /*
                     * Wait until the other instance stops
                     */
                    while (Process.GetProcessesByName(processName).Length > 1)
                    {
                        // After a restart this waits until the old copy exits, with no timeout, so
                        // a copy that never exits blocks startup here.
                        Thread.Sleep(100);
                    }
                }
                else
                {
                    returnValue = true;
                }
		    }

			return returnValue;
		}

        /// <summary>
        /// Kilss the current process
        /// </summary>
		static public void CommitSuicide()
		{
		    // Exceptions thrown by handlers are swallowed so that the process is always killed
		    // afterwards.
		    try
            {
                /*
                 * Fire event
                 */
                if (MonitorCommittingSuicide != null)
                    MonitorCommittingSuicide(null, new EventArgs());
            }
		    catch (Exception)
		    {

		    }

			//kill the process
			Process.GetCurrentProcess().Kill();
		}

	    static int RetryCount = 0;
	}
}
