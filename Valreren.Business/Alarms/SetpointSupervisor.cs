/*
 * Compares two double setpoint data points of one owner and raises or clears a computer alarm when
 * they drift apart by more than a configured delta. Each instance subscribes to value updates of
 * both points and re-checks on every update, and a static registry lets callers re-check all of
 * them or stop, suspend or resume them per owner. A check also writes whether the setpoints agree
 * to a boolean data point of a reefer container owner. The alarm broker is called only when the
 * alarm state changes, so the previous result is kept per instance.
 */
using System;
using System.Collections.Generic;

using Valreren.Business.Broker;
using Valreren.Business.Slaves;
using Valreren.Business.DataPoints;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Utilities;


namespace Valreren.Business.Alarms
{

    /// <summary>
    /// Class SetpointSupervisor watches the two setpoints (required setpoint and actual setpoint) of
    /// a reefer cotainer. If the two differ by more that the preset value, an alarm is raised.
    /// </summary>
    public class SetpointSupervisor : IDisposable
    {
        /// <summary>
        /// The actual required setpoint.
        /// </summary>
        private DataPoint<double> m_Setpoint;

        /// <summary>
        /// The expected setpoint.
        /// </summary>
        private DataPoint<double> m_ExpSetpoint;

        /// <summary>
        /// The owner to use for alarms
        /// </summary>
        private IAlarmable m_Owner;

        /// <summary>
        /// true, if supervision was suspended.
        /// </summary>
        private bool m_Suspended;

        /// <summary>
        /// Result of last alarm check. true, if an alarm was raised last time.
        /// </summary>
        private bool m_LastAlarmResult;

        /// <summary>
        /// Optional boolean point for the setpoints-agree result; null until passed in, or until
        /// the first check that writes it fetches it from a reefer container owner.
        /// </summary>
        private DataPoint<bool> m_SetpointsDiffer = null;

        /// <summary>
        /// Shared registry of every constructed supervisor; all access to it locks the list itself.
        /// </summary>
        private static readonly List<SetpointSupervisor> m_AllSetpointSupervisors = new List<SetpointSupervisor>();


        public SetpointSupervisor(IDataPoint setp, IDataPoint expSetp, IAlarmable owner)
        {
            InitSetpointSupervisor(setp, expSetp, owner,null);
        }

        public SetpointSupervisor(IDataPoint setp, IDataPoint expSetp, IAlarmable owner, IDataPoint setpointsDiffer)
        {
            InitSetpointSupervisor(setp, expSetp, owner, setpointsDiffer);
        }


        private void InitSetpointSupervisor(IDataPoint setp, IDataPoint expSetp, IAlarmable owner, IDataPoint setpointsDiffer)
        {
            // The casts throw if either point is not a DataPoint<double>, so both must be double
            // points.
            m_Setpoint = (DataPoint<double>)setp;
            m_ExpSetpoint = (DataPoint<double>)expSetp;

            if(setpointsDiffer != null)
                m_SetpointsDiffer = (DataPoint<bool>) setpointsDiffer;

            m_Owner = owner;

            m_LastAlarmResult = false;
            m_Suspended = false;

            // Both points share one handler, so a change to either side triggers the same
            // comparison.
            m_Setpoint.DataPointValueUpdated += new EventHandler<DataPointValueUpdatedEventArgs>(m_Setpoint_DataPointValueUpdated);
            m_ExpSetpoint.DataPointValueUpdated += new EventHandler<DataPointValueUpdatedEventArgs>(m_Setpoint_DataPointValueUpdated);

            using (SmartMonitor.Lock(m_AllSetpointSupervisors))
                m_AllSetpointSupervisors.Add(this);
        }

        /// <summary>
        /// Check all active setpoint supervisors.
        /// </summary>
        public static void CheckAll()
        {
            using (SmartMonitor.Lock(m_AllSetpointSupervisors))
                foreach (var sp in m_AllSetpointSupervisors)
                    sp.CheckNow();
        }

        /// <summary>
        /// Event handler, checks if the value has changed. If an alarm change is detected,
        /// update the alarm.
        /// </summary>
        /// <param name="sender">Sender of the event, probably a datapoint.</param>
        /// <param name="e">The actual EventArgs.</param>
        private void m_Setpoint_DataPointValueUpdated(object sender, DataPointValueUpdatedEventArgs e)
        {
            CheckNow();
        }

        private void CheckNow()
        {
            if (!m_Suspended)
            {
                bool alarmState;
                double delta;
                bool alarmsEnabled, bothSetpointsValid;

                // Locks the instance so concurrent updates of the two points cannot interleave a
                // check and corrupt the last alarm result.
                using (SmartMonitor.Lock(this))
                {
                    alarmState = false;

                    delta = SystemSettingsBroker.BusinessInstance.Settings.AlarmOptions.SetpointDelta;
                    alarmsEnabled = SystemSettingsBroker.BusinessInstance.Settings.AlarmOptions.SetpointAlarmsEnabled;

                    // An invalid point never raises the alarm; it counts as no difference, which
                    // can clear an active alarm.
                    bothSetpointsValid = 
                        (m_ExpSetpoint != null && m_Setpoint != null && m_ExpSetpoint.State == ErrorState.VALID && m_Setpoint.State == ErrorState.VALID);

                    if (bothSetpointsValid)
                    {
                        double actualSetpoint = (double)m_Setpoint.ObjectValue;
                        double expectedSetpoint = (double)m_ExpSetpoint.ObjectValue;

                        double setpointDifference = Math.Abs(actualSetpoint - expectedSetpoint);
                        // The comparison is strict: with delta 2.0, setpoints 5.0 and 2.5 differ
                        // by 2.5 and alarm, while 5.0 and 3.0 differ by exactly 2.0 and do not.
                        alarmState = (setpointDifference > delta);
                    }

                    // This is true when a result point is already known or when the setpoints
                    // differ, so a container that never saw a difference has no value written
                    // until the first difference appears.
                    if (!(m_SetpointsDiffer == null && (m_SetpointsDiffer != null || !alarmState)))
                    {
                        var c = m_Owner as ReeferContainer;

                        // The written value is the inverse of the raw difference, taken before the
                        // alarms-enabled switch below, so it reflects a mismatch even with
                        // setpoint alarms disabled.
                        if(c != null)
                                   c.UpdateDatapointValue(
                                                ContainerDataPoint.Generic_Internal_TemperatureSetpointIsOK,
                                                !alarmState,
                                                UpdateSource.RFC,
                                                false,
                                                ErrorState.VALID,
                                                DoubleTime.Now);

                        // Caching the point here keeps later checks writing the value, including
                        // the clearing write once the setpoints match again.
                        if (c != null)
                            m_SetpointsDiffer = (DataPoint<bool>) c.GetDataPoint(ContainerDataPoint.Generic_Internal_TemperatureSetpointIsOK);
                    }

                    // Disabling setpoint alarms turns a pending alarm into a clear, so an active
                    // alarm is cleared on the next check.
                    if (!alarmsEnabled)
                        alarmState = false;

                    // The broker is called only on a transition; for example, two successive
                    // checks that both find a difference update the alarm once.
                    if (alarmState != m_LastAlarmResult)
                    {
                        if (m_Owner != null)
                        {
                            AlarmBroker.BusinessInstance.UpdateAlarm(
                                AlarmGroupEnum.CompAlarm, 
                                ContComputerAlarmNumbers.HvacSetpointIsDifferent, 
                                m_Owner,
                                alarmState,
                                AlarmCreator.System,
                                AlarmCreator.System.ToString());
                        }
                    }

                    // Stored even when the owner is null, so a transition is not reported again.
                    m_LastAlarmResult = alarmState;

                }
            }
        }



        /// <summary>
        /// Stop the supervision for a given owner, e.g. container provider.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public static void StopSupervisionForOwner(IAlarmable owner)
        { 
            List<SetpointSupervisor> copy;

            // Matches go into a separate list first because removing from the registry while
            // enumerating it would throw.
            using (SmartMonitor.Lock(m_AllSetpointSupervisors))
            {
                copy = new List<SetpointSupervisor>();
                foreach (SetpointSupervisor ssc in m_AllSetpointSupervisors)
                {
                    if (ssc.m_Owner == owner) copy.Add(ssc);
                }     

                foreach (SetpointSupervisor ssc in copy)
                {
                    m_AllSetpointSupervisors.Remove(ssc);
                    // Disposing unsubscribes the handlers, so removed supervisors stop reacting to
                    // updates.
                    ssc.Dispose();
    
                }
            }
        }

        /// <summary>
        /// Suspend supervision the given owner.
        /// </summary>
        /// <param name="owner"></param>
        public static void SuspendSupervisionForOwner(IAlarmable owner)
        {
            SetpointSupervisor susp = null;

            using (SmartMonitor.Lock(m_AllSetpointSupervisors))
            {
                // If several supervisors share the owner, only the last one in registration order
                // is suspended.
                foreach (SetpointSupervisor ss in m_AllSetpointSupervisors)
                {
                    if (ss.m_Owner == owner) susp = ss;
                }
            }
            // Called outside the registry lock; suspending only sets a flag and leaves the current
            // alarm as it is.
            if (susp != null) susp.Suspend();
        }

        /// <summary>
        /// Resume supervision for a given owner.
        /// </summary>
        /// <param name="owner"></param>
        public static void ResumeSupervisionForOwner(IAlarmable owner)
        {
            SetpointSupervisor susp = null;

            using (SmartMonitor.Lock(m_AllSetpointSupervisors))
            {
                foreach (SetpointSupervisor ss in m_AllSetpointSupervisors)
                {
                    // As with suspension, only the last matching supervisor is resumed.
                    if (ss.m_Owner == owner) susp = ss;
                }
            }
            if (susp != null) susp.Resume();
        }

        /// <summary>
        /// Suspend supervision
        /// </summary>
        public void Suspend()
        {
            m_Suspended = true;
        }

        /// <summary>
        /// Resume supervision
        /// </summary>
        public void Resume()
        {
            m_Suspended = false;
            // Checks at once so changes that arrived while suspended are reflected without waiting
            // for the next update.
            CheckNow();
        }

        /// <summary>
        /// Dispose the object.
        /// </summary>
        public void Dispose()
        {
            using (SmartMonitor.Lock(this))
            {
                // The null check makes a second Dispose a no-op, since the fields are cleared
                // below.
                if (m_ExpSetpoint != null)
                {
                    // A new delegate with the same target and method equals the subscribed one, so
                    // this removes the original subscription.
                    m_ExpSetpoint.DataPointValueUpdated -= new EventHandler<DataPointValueUpdatedEventArgs>(m_Setpoint_DataPointValueUpdated);
                    m_Setpoint.DataPointValueUpdated -= new EventHandler<DataPointValueUpdatedEventArgs>(m_Setpoint_DataPointValueUpdated);

                    m_ExpSetpoint = null;
                    m_Setpoint = null;
                    m_Owner = null;
                }
            }
        }

        /// <summary>
        /// NUnit function.
        /// </summary>
        /// <returns></returns>
        public static int SupervisionCount()
        {
           // Counts every registered supervisor, suspended ones included.
           return m_AllSetpointSupervisors.Count;
        }


    }
}
