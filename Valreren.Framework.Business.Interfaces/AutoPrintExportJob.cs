/*
 * Holds the settings of one recurring print or export job (target, printer or file naming and
 * folder, orientation) together with a schedule made of a first run, a last run and an interval.
 * CalcTimeOfNext derives TimeOfNext from that schedule, and IsOnlyOnce and IsLimited classify it.
 * The copy constructor duplicates every field, including the write-once Id and the last computed
 * TimeOfNext.
 */
using System;
using Valreren.Framework;

namespace Valreren.Framework.Business.Interfaces
{
    [Serializable]
    public class AutoPrintExportJob
    {
        private string m_Id;
        /// <summary>
        /// Id can be set only while it is null or empty; later assignments are silently ignored, so
        /// the first non-empty value sticks.
        /// </summary>
        public string Id
        {
            get { return m_Id; }
            set { if (string.IsNullOrEmpty(m_Id)) m_Id = value; }
        }

        private string m_JobTitle;
        public string JobTitle
        {
            get { return m_JobTitle; }
            set { m_JobTitle = value; }
        }

        private string m_ContainerListName;
        public string ContainerListName
        {
            get { return m_ContainerListName; }
            set { m_ContainerListName = value; }
        }

        private PrintExportTargets m_PrintExportTarget;
        public PrintExportTargets PrintExportTarget
        {
            get { return m_PrintExportTarget; }
            set { m_PrintExportTarget = value; }
        }

        private string m_PrinterName;
        public string PrinterName
        {
            get { return m_PrinterName; }
            set { m_PrinterName = value; }
        }

        private FileNamingMethods m_FileNamingMethod;
        public FileNamingMethods FileNamingMethod
        {
            get { return m_FileNamingMethod; }
            set { m_FileNamingMethod = value; }
        }

        private string m_FolderPath;
        public string FolderPath
        {
            get { return m_FolderPath; }
            set { m_FolderPath = value; }
        }

        private string m_FileName;
        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        private bool m_Landscape;
        public bool Landscape
        {
            get { return m_Landscape; }
            set { m_Landscape = value; }
        }

        private bool m_UseLmt;
        public bool UseLmt
        {
            get { return m_UseLmt; }
            set { m_UseLmt = value; }
        }

        private DateTime m_TimeOfFirst;
        public DateTime TimeOfFirst
        {
            get { return m_TimeOfFirst; }
            set { m_TimeOfFirst = value; }
        }

        private DateTime m_TimeOfLast;
        public DateTime TimeOfLast
        {
            get { return m_TimeOfLast; }
            set { m_TimeOfLast = value; }
        }

        private TimeSpan m_Interval;
        public TimeSpan Interval
        {
            get { return m_Interval; }
            set { m_Interval = value; }
        }

        /// <summary>
        /// Formats whole total hours and minutes, so hours can exceed 23: an interval of 1 day 2 h
        /// 5 min gives "26:05". Seconds are dropped.
        /// </summary>
        public string IntervalAsString
        {
            get
            {
                return ((int)Interval.TotalHours).ToString("00") + ":" + 
                       Interval.Minutes.ToString("00");
            }
        }

        private DateTime m_TimeOfNext;
        /// <summary>
        /// Only CalcTimeOfNext and the constructors change this value, since its setter is private.
        /// </summary>
        public DateTime TimeOfNext
        {
            get { return m_TimeOfNext; }
            private set { m_TimeOfNext = value; }
        }

        /// <summary>
        /// Sets TimeOfNext and returns true if a run is due; returns false when no run remains,
        /// leaving TimeOfNext unchanged. With UseLmt, times are compared against ValrerenTime.Now,
        /// otherwise against UtcNow.
        /// </summary>
        public bool CalcTimeOfNext()
        {
            // A first run that still lies in the future is the next run, whatever the interval or
            // last time are.
            if ((m_UseLmt && (m_TimeOfFirst > ValrerenTimeHandling.ValrerenTime.Now)) ||
                (!m_UseLmt && (m_TimeOfFirst > ValrerenTimeHandling.ValrerenTime.UtcNow)))
            {
                m_TimeOfNext = m_TimeOfFirst;
                return true;
            }

            // A single-shot job whose time has passed is reported due once; comparing against the
            // stored TimeOfNext makes later calls return false. The constructor starts TimeOfNext
            // at MinValue, so the first call returns true.
            if (m_TimeOfFirst.Equals(m_TimeOfLast))
            {
                if (m_TimeOfFirst.Equals(m_TimeOfNext)) 
                    return false;

                m_TimeOfNext = m_TimeOfFirst;
                return true;
            }

            DateTime now = ValrerenTimeHandling.ValrerenTime.UtcNow;
            if (m_UseLmt)
                now = ValrerenTimeHandling.ValrerenTime.Now;

            // Without a positive interval no later run can be reached.
            if (m_Interval <= TimeSpan.Zero)
                return false;

            // Steps from the first run by whole intervals until passing now. For example, first
            // 08:00, interval 2 h and now 11:30 give 10:00 and then 12:00, so the next run is
            // 12:00. The number of iterations grows with the number of intervals elapsed.
            DateTime time = m_TimeOfFirst;
            while (true)
            {
                time = time.Add(m_Interval);

                if (time > now)
                    break;
            }

            // A step beyond TimeOfLast means the series has ended, and TimeOfNext keeps its
            // previous value.
            if (time > m_TimeOfLast)
                return false;

            m_TimeOfNext = time;
            return true;
        }

        public AutoPrintExportJob()
        {
            // MinValue marks that no next run has been computed yet, which the single-shot check
            // in CalcTimeOfNext relies on.
            m_TimeOfNext = DateTime.MinValue;
        }

        public AutoPrintExportJob(AutoPrintExportJob source)
        {
            // Assigns the field directly instead of going through the write-once setter.
            this.m_Id = source.m_Id;
            this.JobTitle = source.JobTitle;
            this.ContainerListName = source.ContainerListName;
            this.PrintExportTarget = source.PrintExportTarget;
            this.PrinterName = source.PrinterName;
            this.FileNamingMethod = source.FileNamingMethod;
            this.FolderPath = source.FolderPath;
            this.FileName = source.FileName;
            this.Landscape = source.Landscape;
            this.UseLmt = source.UseLmt;
            this.TimeOfFirst = source.TimeOfFirst;
            this.TimeOfLast = source.TimeOfLast;
            // Carrying over TimeOfNext keeps a copied single-shot job from being reported due a
            // second time.
            this.TimeOfNext = source.TimeOfNext;
            this.Interval = source.Interval;
        }

        /// <summary>
        /// True when first and last coincide, the same case CalcTimeOfNext treats as a single run.
        /// </summary>
        public bool IsOnlyOnce 
        {
            get { return TimeOfFirst.Equals(TimeOfLast);}
        }

        /// <summary>
        /// A TimeOfLast of DateTime.MaxValue is what counts as an open-ended series.
        /// </summary>
        public bool IsLimited
        {
            get { return !TimeOfLast.Equals(DateTime.MaxValue); }
        }
    }
}
