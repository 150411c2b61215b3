/*
 * Holds the status shared by planning system connections: the enable, auto and connection flags,
 * the alarm state, the data quality and the last activity time. It turns that status into a short
 * translated suffix for display. Derived types fill the fields through the property setters.
 * ResultingParenthesisString reads them again on each call, so the text always follows whatever
 * was last set.
 */
using System;
using Valreren.Foundation.TimeHandling;
using Valreren.Translation;

namespace BaseMonitorWpfLibrary
{
    public abstract class PlanningSysStatusBase
    {
        private bool m_Enabled;
        private bool m_InAuto;
        private bool m_Connected;
        private DateTime m_LastActivityTime;
        private bool m_InAlarm;
        private bool m_AlarmIsAcked;
        private StatusOfData m_DataStatus;

        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }
        public bool InAuto
        {
            get { return m_InAuto; }
            set { m_InAuto = value; }
        }
        public bool Connected
        {
            get { return m_Connected; }
            set { m_Connected = value; }
        }
        public DateTime LastActivityTime
        {
            get { return m_LastActivityTime; }
            set { m_LastActivityTime = value; }
        }

        public bool InAlarm
        {
            get { return m_InAlarm; }
            set { m_InAlarm = value; }
        }
        public bool AlarmIsAcked
        {
            get { return m_AlarmIsAcked; }
            set { m_AlarmIsAcked = value; }
        }
        public StatusOfData DataStatus
        {
            get { return m_DataStatus; }
            set { m_DataStatus = value; }
        }

        /// <summary>
        /// The checks run in priority order. A disabled system shows nothing. Bad data shows the
        /// error text even when no activity was recorded. The DateTime.MinValue sentinel, meaning
        /// no activity, shows nothing rather than an age of many centuries.
        /// </summary>
        public string ResultingParenthesisString
        {
            get
            {
                if (!Enabled)
                    return string.Empty;

                if (DataStatus == StatusOfData.DataIsBad)
                    return Translator.Translate(" (data error)");

                if (LastActivityTime.Equals(DateTime.MinValue))
                    return string.Empty;

                string ret = string.Empty;
                // LastActivityTime must be on the same basis as ValrerenTime.UtcNow, since DateTime
                // subtraction ignores Kind.
                TimeSpan timeFrom = ValrerenTimeHandling.ValrerenTime.UtcNow - LastActivityTime;

                // Whole days must exceed 2, so the day form starts at 3 days; for example, 2.9
                // days falls through to the hour form and gives " (69 hours ago)".
                if ((int)timeFrom.TotalDays > 2)
                {
                    int minutes = (int)timeFrom.TotalDays;
                    ret = " (" + minutes.ToString() + " " + Translator.Translate("days ago") + ")";
                }
                else
                {
                    // Below one whole hour the age is shown in truncated minutes, so 59.9 minutes
                    // gives " (59 min. ago)"; exactly one whole hour uses the singular text.
                    if ((int)timeFrom.TotalHours > 0)
                    {
                        int minutes = (int)timeFrom.TotalHours;
                        if (minutes == 1)
                            ret = " (" + minutes.ToString() + " " + Translator.Translate("hour ago") + ")";
                        else
                            ret = " (" + minutes.ToString() + " " + Translator.Translate("hours ago") + ")";
                    }
                    else
                    {
                        int minutes = (int)timeFrom.TotalMinutes;
                        ret = " (" + minutes.ToString() + " " + Translator.Translate("min. ago") + ")";
                    }
                }

                return ret;
            }
        }
    }
}
