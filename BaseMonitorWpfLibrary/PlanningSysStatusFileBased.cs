/*
 * Extends the common planning system status with file-import state: whether manual import is
 * allowed, whether an import is running, whether a new file was found, and the last file name
 * read. Each constructor sets every field through the property setters. The parameterless one
 * gives a neutral state with no activity, and Used decides whether the system counts as active.
 */
using System;
using Valreren.Foundation.TimeHandling;

namespace BaseMonitorWpfLibrary
{
    public class PlanningSysStatusFileBased : PlanningSysStatusBase
    {

        private bool m_ManualFileImportEnabled;
        private bool m_ImportingNow;
        private bool m_NewFileFound;
        private string m_LastFileRead;

        public bool ManualFileImportEnabled
        {
            get { return m_ManualFileImportEnabled; }
            set { m_ManualFileImportEnabled = value; }
        }
        public bool ImportingNow
        {
            get { return m_ImportingNow; }
            set { m_ImportingNow = value; }
        }
        public bool NewFileFound
        {
            get { return m_NewFileFound; }
            set { m_NewFileFound = value; }
        }

        public string LastFileRead
        {
            get { return m_LastFileRead; }
            set { m_LastFileRead = value; }
        }

        public PlanningSysStatusFileBased
            (bool manualFileImportEnabled,
            bool importingNow,
            bool newFileFound,
            string lastFileRead,
            bool enabled,
            bool inAuto,
            bool connected,
            DateTime lastActivityTime,
            bool inAlarm,
            bool alarmIsAcked,
            StatusOfData dataStatus
            )
        {
            ManualFileImportEnabled = manualFileImportEnabled;
            ImportingNow = importingNow;
            NewFileFound = newFileFound;
            LastFileRead = lastFileRead;
            Enabled = enabled;
            InAuto = inAuto;
            Connected = connected;
            LastActivityTime = lastActivityTime;
            InAlarm = inAlarm;
            AlarmIsAcked = alarmIsAcked;
            DataStatus = dataStatus;
        }

        /// <summary>
        /// These defaults mean no activity and no open alarm. MinValue keeps the base status text
        /// empty, and AlarmIsAcked starts true. DataStatus starts as NeverGotData, so the
        /// data-error text does not show.
        /// </summary>
        public PlanningSysStatusFileBased()
        {
            ManualFileImportEnabled = false;
            ImportingNow = false;
            NewFileFound = false;
            LastFileRead = string.Empty;
            Enabled = false;
            InAuto = false;
            Connected = false;
            LastActivityTime = DateTime.MinValue;
            InAlarm = false;
            AlarmIsAcked = true;
            DataStatus = StatusOfData.NeverGotData;
        }

        /// <summary>
        /// The system counts as used only when it is enabled and either runs in auto or allows
        /// manual file import, so a setup that only allows manual import still counts.
        /// </summary>
        public bool Used
        {
            get
            {
                return (Enabled && (InAuto || ManualFileImportEnabled));
            }
        }
    }
}
