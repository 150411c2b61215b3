using System;
using System.Collections.Generic;
using Valreren.Framework.Business.Interfaces;

namespace ALVITIA.VALREREN6.LogicalView.Alarm
{
    /// <summary>
    /// A class to sort alarms by alarm time
    /// </summary>
    internal class AlarmSummaryAlarmPrioritizer_MostRecent : System.Collections.Generic.IComparer<IAlarm>
    {
        /// <summary>
        /// comparer 
        /// </summary>
        public int Compare(IAlarm x, IAlarm y)
        {
            // Ascending by UTC alarm time, so the oldest alarm sorts first. Comparing UTC keeps
            // the order correct across time-zone offsets.
            if (x!= null && x.AlarmTime != null &&
                y!= null && y.AlarmTime != null)
            return x.AlarmTime.UTC.CompareTo(y.AlarmTime.UTC);
            // A null alarm or null time compares equal to everything, so such alarms are left
            // where they fall rather than grouped at one end. This also means the ordering is not
            // strictly consistent.
            return 0;
        }

    }
}
