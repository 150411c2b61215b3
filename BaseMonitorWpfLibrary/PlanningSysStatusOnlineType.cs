/*
 * Holds the status of an online planning system connection, with no file-import state. The
 * constructors set the shared base fields, and the parameterless one starts disabled, with no
 * activity and an acknowledged alarm.
 */
using System;
using Valreren.Foundation.TimeHandling;

namespace BaseMonitorWpfLibrary
{
    public class PlanningSysStatusOnlineType : PlanningSysStatusBase
    {
        public PlanningSysStatusOnlineType
            (bool enabled,
            bool inAuto,
            bool connected,
            DateTime lastActivityTime,
            bool inAlarm,
            bool alarmIsAcked,
            StatusOfData dataStatus
            )
        {
            Enabled = enabled;
            InAuto = inAuto;
            Connected = connected;
            LastActivityTime = lastActivityTime;
            InAlarm = inAlarm;
            AlarmIsAcked = alarmIsAcked;
            DataStatus = dataStatus;
        }

        public PlanningSysStatusOnlineType()
        {
            Enabled = false;
            InAuto = false;
            Connected = false;
            LastActivityTime = DateTime.MinValue;
            InAlarm = false;
            AlarmIsAcked = true;
            DataStatus = StatusOfData.NeverGotData;
        }

        /// <summary>
        /// Unlike the file-based status there is no manual path, so the system counts as used only
        /// when it is enabled and in auto.
        /// </summary>
        public bool Used
        {
            get
            {
                return (Enabled && InAuto);
            }
        }
    }
}
