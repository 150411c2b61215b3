/*
 * Passes state changes of one digital input channel from the driver to its business object, with
 * optional debouncing. The constructor subscribes to the driver's DigitalInputChanged event, and
 * the handler drops events for other channel numbers. For Filtered inputs, a change that differs
 * from the stored state starts a one-shot timer. A return to the stored state cancels that timer,
 * and if the timer fires, the stored state is flipped.
 */
using System;
using System.Threading;
using Valreren.Foundation.DigitalAndAnalogIO;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.Broker
{
    internal class DigitalInputWorker
    {
        private readonly IIOchannelBusiness m_MyBusinessObject;
        private readonly DigitalInputTypes m_InputType = DigitalInputTypes.Standard;
        /// <summary>
        /// Debounce delay in milliseconds, used as the due time of the one-shot timer; only
        /// Filtered inputs use it.
        /// </summary>
        private readonly int m_LowPassDelay = 0;	// anti-jitter timeout for debounce circuit 
        private Timer m_Timer = null;
        private TimerCallback m_timerCallback = null;		// Delegate variable (namespace System.Threading)
        /// <summary>
        /// Cleared after the first event for this channel, so that first state is taken directly
        /// without debouncing.
        /// </summary>
        private bool m_FirstTime = true;				// False direkte sammen med live-ok

        public DigitalInputWorker(IIOchannelBusiness ioObj, IDigitalIOdriver driver, DigitalInputTypes typ, int milliseconds)
        {
            m_MyBusinessObject = ioObj;
            m_InputType = typ;
            m_LowPassDelay = milliseconds;
            driver.DigitalInputChanged += new EventHandler<IOchannelChangedEventArgs>(driver_DigitalInputChanged);

            // Delegate variable (anti-jitter)
            m_timerCallback = new TimerCallback(m_Timer_Elapsed);
        }
        /// <summary>
        /// Compares the event's channel with this worker's channel number first, so one driver
        /// event can be shared by many workers that each react only to their own channel.
        /// </summary>
        private void driver_DigitalInputChanged(object sender, IOchannelChangedEventArgs e)
        {
            if (((IIOchannel)m_MyBusinessObject).ChannelNumber != e.Channel)		// Er det vores input?
                return;

            // Any type other than Filtered, Standard included, falls to default and passes the
            // state straight through.
            switch (m_InputType)
            {
                default:
                    m_MyBusinessObject.SetInput(e.State);
                    break;

                case DigitalInputTypes.Filtered:	// anti-jitter
                    if (m_FirstTime)
                        m_MyBusinessObject.SetInput(e.State);	// Live-ok
                    else
                    {
                        // The input is back at the stored state, so the pending change was jitter:
                        // the timer is cancelled and no update is made.
                        if (((IIOchannel)m_MyBusinessObject).ChannelState == e.State)
                        {
                            if (m_Timer != null)
                            {
                                m_Timer.Dispose();
                                m_Timer = null;
                            }
                        }
                        else	// state changed, start debounce timer
                        {
                            if (m_Timer != null)
                                m_Timer.Dispose();
                            // A period of 0 makes the timer fire once after m_LowPassDelay ms, and
                            // each further differing event restarts the countdown. Example: with
                            // 50 ms, a differing event at t=0 and again at t=20 fires at t=70.
                            m_Timer = new Timer(m_timerCallback, null, m_LowPassDelay, 0);
                        }
                    }
                    break;
            }
            m_FirstTime = false;
        }

        /// <summary>
        /// Runs on a thread-pool thread once the input has differed for the whole delay; it writes
        /// the inverse of the stored state because a two-state input that differs can only be the
        /// opposite.
        /// </summary>
        void m_Timer_Elapsed(Object stateInfo)
        {
            m_Timer = null;
            m_MyBusinessObject.SetInput(!((IIOchannel)m_MyBusinessObject).ChannelState);
        }
    }
}
