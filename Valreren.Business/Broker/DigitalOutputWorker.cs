/*
 * Drives one digital output channel according to a configured behaviour: delayed switch-off or
 * switch-on, continuous flashing, or reaction to other channels acting as switches, buttons or OR
 * inputs. The constructor checks the parameters for the chosen DigitalOutputTypes value. It then
 * either arms a one-shot System.Threading.Timer or subscribes to events of the external channels.
 * Every write goes to the driver by DriverChannelNumber. The driver's DigitalOutputChanged event
 * is the only path that updates the business object's state and re-arms DECAY and TIMED timers.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Valreren.Foundation.DigitalAndAnalogIO;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.Broker
{
    internal class DigitalOutputWorker
    {
        /// <summary>
        /// Business-side channel whose ChannelState the handlers read to choose the next write;
        /// this class updates it only in driver_DigitalOutputChanged.
        /// </summary>
        private readonly IIOchannelBusiness m_MyBusinessObject;
        private readonly IDigitalIOdriver m_DigitalIOdriver;
        private readonly DigitalOutputTypes m_OutputType;
        private readonly DigitalOutputParameters m_Parameters;
        /// <summary>
        /// Pending one-shot timer, or null when none is armed; both callbacks clear it first so
        /// that driver_DigitalOutputChanged may arm a new one.
        /// </summary>
        private System.Threading.Timer m_Timer = null;
        private System.Threading.TimerCallback m_timerCallback = null;
        private bool m_FirstTime = true;

        public DigitalOutputWorker(IIOchannelBusiness ioObj, IDigitalIOdriver driver, DigitalOutputTypes typ, DigitalOutputParameters parm)
        {
            m_MyBusinessObject = ioObj;
            m_DigitalIOdriver = driver;
            m_Parameters = parm;
            // Subscribed before any validation, so even when an early return below rejects the
            // parameters, driver changes on this channel are still forwarded to the business
            // object.
            driver.DigitalOutputChanged += driver_DigitalOutputChanged;

            switch (typ)
            {
                case DigitalOutputTypes.DECAY:
                case DigitalOutputTypes.TIMED:
                    if (parm.Milliseconds1 < 10) return;    // minimum 10 milliseconds
                    m_OutputType = typ;
                    m_timerCallback = new System.Threading.TimerCallback(m_Timer_Elapsed_AutoSet);
                    // Arms the timer only if the channel already sits in the state to be left:
                    // DECAY switches an on output off after Milliseconds1, and TIMED switches an
                    // off output on; otherwise driver_DigitalOutputChanged arms it later.
                    if ((m_MyBusinessObject.ChannelState && typ == DigitalOutputTypes.DECAY) || (!m_MyBusinessObject.ChannelState && typ == DigitalOutputTypes.TIMED))
                        m_Timer = new System.Threading.Timer(m_timerCallback, null, parm.Milliseconds1, Timeout.Infinite);
                    break;
                case DigitalOutputTypes.FLASHING:
                    if (parm.Milliseconds1 < 10 || parm.Milliseconds2 < 10) return;    // minimum 10 milliseconds
                    m_timerCallback = new System.Threading.TimerCallback(m_Timer_Elapsed_AutoFlicker);
                    // Milliseconds2 is the on-time and Milliseconds1 the off-time, so the first
                    // delay matches the phase the channel is in now.
                    if (m_MyBusinessObject.ChannelState)
                        m_Timer = new System.Threading.Timer(m_timerCallback, null, m_Parameters.Milliseconds2, Timeout.Infinite);
                    else
                        m_Timer = new System.Threading.Timer(m_timerCallback, null, m_Parameters.Milliseconds1, Timeout.Infinite);
                    break;
                case DigitalOutputTypes.FLIPFLOP_MIRROREXTCHANNEL:
                case DigitalOutputTypes.FLIPFLOP_INVERTEXTCHANNEL:
                case DigitalOutputTypes.FLIPFLOP_EXT1_EXT2:
                case DigitalOutputTypes.PULS_EXT1:
                    if (parm.ExtChannel1 == null) return;    // external channel must be applied
                    if (parm.ExtChannel2 == null && typ == DigitalOutputTypes.FLIPFLOP_EXT1_EXT2) return;
                    m_OutputType = typ;
                    // Mirror mode follows every ExtChannel1 change; the other modes react only to
                    // ExtChannel1 reaching its configured direction, as a button press.
                    if (typ == DigitalOutputTypes.FLIPFLOP_MIRROREXTCHANNEL) parm.ExtChannel1.ChannelChanged += m_ExtChannel1_ChannelChanged_DImirror;
                    else parm.ExtChannel1.ChannelChangedOneDirection += m_ExtChannel1_ChannelChangedPushbutton;
                    if (typ == DigitalOutputTypes.FLIPFLOP_EXT1_EXT2)
                    {
                        // When both external channels are equal no reset handler is added; the
                        // press handler then toggles instead.
                        if (!parm.ExtChannel1.Equals(parm.ExtChannel2))
                            parm.ExtChannel2.ChannelChangedOneDirection += m_ExtChannel2_ChannelChanged;
                    }
                    break;
                case DigitalOutputTypes.FLIPFLOP_LIKEEXT2EXT3:
                case DigitalOutputTypes.FLIPFLOP_OPPOSITETOEXT2EXT3:
                case DigitalOutputTypes.LOGICOR_EXTS:
                    // All three modes need a non-empty ExtChannel3 without null entries;
                    // ExtChannel1 may be absent only for LOGICOR_EXTS.
                    if (parm.ExtChannel3 == null || parm.ExtChannel3.Count == 0) return;    // external channel must be applied
                    foreach (IIOchannel extCH in parm.ExtChannel3)
                    {
                        if (extCH == null) return;                 // external channel must be applied
                    }
                    if (parm.ExtChannel1 == null && (typ == DigitalOutputTypes.FLIPFLOP_LIKEEXT2EXT3 || typ == DigitalOutputTypes.FLIPFLOP_OPPOSITETOEXT2EXT3))
                        return;    // external channel ext1 must be applied
                    m_OutputType = typ;
                    if (parm.ExtChannel1 != null) parm.ExtChannel1.ChannelChangedOneDirection += m_ExtChannel1_ChannelChangedPushbutton;
                    foreach (IIOchannel extCH in parm.ExtChannel3)
                    {
                        extCH.ChannelChangeTrigged += m_ExtChannel3_ChannelChanged;
                    }
                    break;
                default:
                    break;
            }
        }

        public byte GetChannelNumber()
        {
            return m_Parameters.DriverChannelNumber;
        }

        public void SetOutput(bool state)
        {
            // Writes only to the driver; m_MyBusinessObject changes only when
            // driver_DigitalOutputChanged handles a driver event.
            m_DigitalIOdriver.SetOutputChannelState(m_Parameters.DriverChannelNumber, state);
        }
        private void driver_DigitalOutputChanged(object sender, IOchannelChangedEventArgs e)
        {
            // Events for other channels are ignored; the filter uses the business object's
            // ChannelNumber, while writes use DriverChannelNumber.
            if (m_MyBusinessObject.ChannelNumber != e.Channel) return;
            m_MyBusinessObject.SetOutput(e.State);
            // Re-arms only when no timer is pending and the new state is the one to be left: for
            // DECAY an on state schedules the switch-off, for TIMED an off state schedules the
            // switch-on. Delegate equality matches the AutoSet method on this instance, which
            // excludes FLASHING.
            if (m_Timer == null && m_timerCallback != null && m_timerCallback.Equals(new System.Threading.TimerCallback(m_Timer_Elapsed_AutoSet))
                && e.State == (m_OutputType == DigitalOutputTypes.DECAY))
                m_Timer = new System.Threading.Timer(m_timerCallback, null, m_Parameters.Milliseconds1, Timeout.Infinite);
        }
        private void m_Timer_Elapsed_AutoSet(object stateInfo)
        {
            m_Timer = null;
            // TIMED targets on and DECAY targets off; an output already in its target state is not
            // written again.
            if (m_MyBusinessObject.ChannelState != (m_OutputType == DigitalOutputTypes.TIMED))
                m_DigitalIOdriver.SetOutputChannelState(m_Parameters.DriverChannelNumber, m_OutputType == DigitalOutputTypes.TIMED);
        }
        private void m_Timer_Elapsed_AutoFlicker(object stateInfo)
        {
            m_Timer = null;
            // Example with Milliseconds1 = 500 and Milliseconds2 = 200: an on output is switched
            // off and the next toggle follows in 500 ms; an off output is switched on and the next
            // follows in 200 ms.
            bool actualState = m_MyBusinessObject.ChannelState;
            m_DigitalIOdriver.SetOutputChannelState(m_Parameters.DriverChannelNumber, !m_MyBusinessObject.ChannelState);
            if (actualState)
                m_Timer = new System.Threading.Timer(m_timerCallback, null, m_Parameters.Milliseconds1, Timeout.Infinite);
            else
                m_Timer = new System.Threading.Timer(m_timerCallback, null, m_Parameters.Milliseconds2, Timeout.Infinite);
        }

        private void m_ExtChannel1_ChannelChanged_DImirror(object sender, IOchannelChangedEventArgs e) // extChannel1 mirrored
        {
            m_DigitalIOdriver.SetOutputChannelState(m_Parameters.DriverChannelNumber, e.State);
        }
        private void m_ExtChannel1_ChannelChangedPushbutton(object sender, IOchannelChangedEventArgs e) // extChannel1 decay, ext1 timed, pulse ext1, flipflop
        {
            bool state = false;
            switch (m_OutputType)
            {
                case DigitalOutputTypes.FLIPFLOP_INVERTEXTCHANNEL:
                    if (m_MyBusinessObject.ChannelState)
                        state = false;
                    else
                        return;
                    break;
                case DigitalOutputTypes.PULS_EXT1:
                    if (!m_MyBusinessObject.ChannelState)
                        state = true;
                    else
                        return;
                    break;
                case DigitalOutputTypes.FLIPFLOP_MIRROREXTCHANNEL:
                    state = e.State;
                    break;
                case DigitalOutputTypes.FLIPFLOP_EXT1_EXT2:
                    // With one shared button each press toggles; with separate buttons ExtChannel1
                    // sets on and ExtChannel2 resets.
                    if (m_Parameters.ExtChannel1.Equals(m_Parameters.ExtChannel2))
                        state = !m_MyBusinessObject.ChannelState;
                    else state = true;
                    break;
                case DigitalOutputTypes.FLIPFLOP_LIKEEXT2EXT3:
                case DigitalOutputTypes.FLIPFLOP_OPPOSITETOEXT2EXT3:
                    state = false;
                    break;
                default:
                    return;
            }
            m_DigitalIOdriver.SetOutputChannelState(m_Parameters.DriverChannelNumber, state);
        }
        private void m_ExtChannel2_ChannelChanged(object sender, IOchannelChangedEventArgs e) // extChannel2 reset-button
        {
            m_DigitalIOdriver.SetOutputChannelState(m_Parameters.DriverChannelNumber, false);
        }
        private void m_ExtChannel3_ChannelChanged(object sender, IOchannelChangedEventArgs e) // extChannel3 activating
        {
            // OR mode keeps the output on while any channel in ExtChannel3 is on.
            if (m_OutputType == DigitalOutputTypes.LOGICOR_EXTS)
            {
                // Starts from the event's own state and ORs in every ExtChannel3 state; channels
                // off, off, on give on, and all off gives off.
                bool anyOn = e.State;
                foreach (IIOchannel extCH in m_Parameters.ExtChannel3)
                {
                    if (extCH.ChannelState) anyOn = true;
                }
                m_DigitalIOdriver.SetOutputChannelState(m_Parameters.DriverChannelNumber, anyOn);
            }
            else
            {
                if (e.State)
                    m_DigitalIOdriver.SetOutputChannelState(m_Parameters.DriverChannelNumber, true);
                else
                {
                    // Only the opposite mode switches off on an off event, and only once no ext
                    // channel is still on; the like mode ignores off events, leaving ExtChannel1
                    // to reset.
                    if (m_OutputType == DigitalOutputTypes.FLIPFLOP_OPPOSITETOEXT2EXT3)
                    {
                        foreach (IIOchannel extCH in m_Parameters.ExtChannel3)
                        {
                            if (extCH.ChannelState)
                                return;
                        }
                        m_DigitalIOdriver.SetOutputChannelState(m_Parameters.DriverChannelNumber, false);
                    }
                }
            }
        }
    }

    internal class DigitalOutputParameters
    {
        internal byte DriverChannelNumber { get; set; }
        internal int Milliseconds1 { get; set; }
        internal int Milliseconds2 { get; set; }
        internal IIOchannel ExtChannel1 { get; set; }
        internal IIOchannel ExtChannel2 { get; set; }
        /// <summary>
        /// Created once and has no setter, so callers fill this list before constructing the
        /// worker, whose constructor subscribes to each entry.
        /// </summary>
        internal List<IIOchannel> ExtChannel3 { get; } = new List<IIOchannel>();
    }
}
