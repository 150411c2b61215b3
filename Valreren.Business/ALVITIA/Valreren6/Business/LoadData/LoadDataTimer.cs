/*
 * Polls a load data file once a second for each request ID, and hands the file's bytes to the
 * static LoadDataHandler when something has changed since the last read. A change means a new last
 * write time on the file, or a change in one of the job's four import settings. Timers live in a
 * static dictionary keyed by the job's RequestID. RequestTimerBasedRead creates or retargets a
 * timer, and StartStopTimeBasedRead pauses, resumes or disposes it. The last write time and last
 * settings are static, so all timers share them rather than keeping them per request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ALVITIA.Valreren6.Business.LoadData;

namespace ALVITIA.Valreren6.Business.LoadData
{
    class LoadDataTimer
    {
        /// <summary>
        /// Maps each job's RequestID to its timer; an entry is removed only when
        /// StartStopTimeBasedRead is called with kill set.
        /// </summary>
        private static Dictionary<string, LoadDataTimer> timedLoaders = new Dictionary<string, LoadDataTimer>();

        /// <summary>
        /// MinValue makes the first existing file count as changed, because its write time will
        /// differ from it.
        /// </summary>
        private static DateTime _lastRead = DateTime.MinValue;
        private static LoadDataImportStrictnesses _lastStrictness= default(LoadDataImportStrictnesses);
        private static LoadDataImportLocationRequirements _lastLocationRequirement = LoadDataImportLocationRequirements.AfterSetEqualsTrue;
        private static LoadDataImportBadSetpointResults _lastBadSetpointResult = LoadDataImportBadSetpointResults.ImportWithError;
        private static LoadDataImportErrorAlarmSettings _lastImportErrorAlarmSetting = LoadDataImportErrorAlarmSettings.AddAlarm;


        private System.Timers.Timer _mytimer;
        private string _filename;
        private LoadDataJob _ldj = null;
        /// <summary>
        /// Counts ticks toward the next auto transfer stop alarm update; it never holds more than
        /// 51, so a byte is enough.
        /// </summary>
        private byte _NotEveryTime = 0;

        /// <summary>
        /// OnTimedEvent uses this on every tick, so it must be assigned before a timer first fires,
        /// about a second after creation.
        /// </summary>
        private static LoadDataHandler _ld = null;

        public static LoadDataHandler LoadDataHandler
        {
            set { _ld = value; }
        }
        private LoadDataTimer(LoadDataJob ldj, string filename)
        {
            _ldj = ldj;
            _filename = filename;
            // Elapsed is raised on a thread pool thread, so OnTimedEvent runs away from the thread
            // that created the timer.
            _mytimer = new System.Timers.Timer(1000);
            _mytimer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
            _mytimer.Enabled = true;
        }
        public static void RequestTimerBasedRead(LoadDataJob ldj, string filename)
        {
            LoadDataTimer ldt = null;
            // For an existing entry only the filename changes; the job passed in is not stored,
            // and the timer's running state is left as it is.
            if (timedLoaders.ContainsKey(ldj.RequestID))
            {
                ldt = timedLoaders[ldj.RequestID];
                ldt._filename = filename;
            }
            else
            {
                ldt = new LoadDataTimer(ldj, filename);
                timedLoaders.Add(ldj.RequestID, ldt);
            }
        }

        /// <summary>
        /// Unknown request IDs are ignored. With kill set, the timer is disposed and the entry
        /// dropped, so the ID can later be registered again with a new timer; otherwise running
        /// switches the timer on or off.
        /// </summary>
        public static void StartStopTimeBasedRead(string requestrId, bool running, bool kill)
        {
            LoadDataTimer ldt = null;
            timedLoaders.TryGetValue(requestrId, out ldt);

            if (ldt != null)
            {
                if (kill)
                {
                    ldt.KillInternalTimer();
                    removeFromList(requestrId);
                }
                else
                {
                    ldt.StartStopTimer(running);
                }
            }
        }

        private static void removeFromList(string requestId)
        {
            LoadDataTimer ldt = null;
            if (timedLoaders.ContainsKey(requestId))
            {
                ldt = timedLoaders[requestId];
                timedLoaders.Remove(requestId);
            }
        }

        private void OnTimedEvent(object source, System.Timers.ElapsedEventArgs e)
        {
            if (ShouldRead())
            {
                // The timer is switched off before reading and, unless the read fails, is not
                // switched back on here, so after one read it stays stopped until
                // StartStopTimeBasedRead is called with running set to true.
                _mytimer.Enabled = false; //No more events while were reading and enqueing data - 

                ReadData();
            }
            // With useEvery 50 the counter runs from 1 to 51, so the alarm update happens on every
            // 51st tick, about every 51 seconds; in high speed test mode it happens on every 4th
            // tick. While the timer is disabled there are no ticks, so the count pauses.
            byte useEvery = 50;
            if (_ld._TestAtHighSpeed) useEvery = 3;
            if (++_NotEveryTime > useEvery) //..instead of "use every" times..
            {
                _NotEveryTime = 0;
                _ld.UpdateLoaddataAutoTransferStopAlarm(false);
            }
        }

        private bool ShouldRead()
        {
            // ISDifferentFile returns false for a missing file, so in that case only a change to
            // one of the four import settings triggers a read.
            if (ISDifferentFile() || _ldj.status.Strictness != _lastStrictness || (_ldj.status.LocationRequirement != _lastLocationRequirement)
                || _ldj.status.BadSetpointResult != _lastBadSetpointResult || _ldj.status.ImportErrorAlarmSetting != _lastImportErrorAlarmSetting)
                return true;
            return false;
        }

        private void ReadData()
        {
            // Fresh lists, so NewContainers and UpdatedContainers report only the containers from
            // this read.
            _ldj._newCon = new List<string>();
            _ldj._upDatedCon = new List<string>();

            // The settings are recorded before the read, so after a failed read the retry comes
            // from the file time still differing, not from the settings.
            _lastStrictness = _ldj.status.Strictness;
            _lastLocationRequirement = _ldj.status.LocationRequirement;
            _lastBadSetpointResult = _ldj.status.BadSetpointResult;
            _lastImportErrorAlarmSetting = _ldj.status.ImportErrorAlarmSetting;

            try
            {
                ReadFile();
            }
            catch (Exception ex)
            {
                Console.WriteLine(_ldj.RequestID + " Load data file read failed: " + ex.Message);
                _mytimer.Enabled = true;
                return;
            }
            // If the file was missing, ReadFile leaves Data with its previous bytes, and the job
            // is still enqueued.
            _ld.EnqueueLoadData(_ldj);
        }
        private bool ISDifferentFile()
        {
            bool isDifferent = false;
            if (System.IO.File.Exists(_filename))
            {
                DateTime lwt = System.IO.File.GetLastWriteTime(_filename);
                isDifferent = lwt != _lastRead;

            }
            return isDifferent;
        }
        private void ReadFile()
        {
            try
            {
                if (System.IO.File.Exists(_filename))
                {
                    // If reading throws, Data becomes null and _lastRead keeps its old value, so
                    // the job is not enqueued and the read is tried again on a later tick.
                    _ldj.Data = System.IO.File.ReadAllBytes(_filename);
                    _lastRead = System.IO.File.GetLastWriteTime(_filename);
                }
            }
            catch (Exception) { _ldj.Data = null; throw; }
        }

        private void KillInternalTimer()
        {
            _mytimer.Enabled = false;
            _mytimer.Dispose();
            _mytimer = null;
            Console.WriteLine(_ldj.RequestID + "Internal timer Disposed");
        }

        private void StartStopTimer(bool running)
        {
            _mytimer.Enabled = running;
        }

    }
}
