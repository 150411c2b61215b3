/*
 * Holds one I/O channel's identity and current on/off state, and tells subscribers about state
 * updates through three events. ChannelState is changed only by SetOutput for DigitalOutput
 * channels and by SetInput for DigitalInput channels. ChannelChanged fires on a real change, or on
 * the first call whatever the state. ChannelChangedOneDirection fires when the new state equals
 * the configured direction. ChannelChangeTrigged fires on every accepted call. IOchannelConfig
 * sets type, module, number, description and direction after construction.
 */
using System;
using System.Collections.Generic;
using Valreren.Foundation;
using Valreren.Foundation.DigitalAndAnalogIO;
using Valreren.Framework.Business.Interfaces;
using System.Runtime.Serialization;

namespace Valreren.Business.DigitalAndAnalogIO
{
    /// <summary>
    /// This business is used for Input or Output channels
    /// </summary>
    [Serializable]
    [DataContract]
    [PrimaryClientInterface(typeof(IIOchannel))]
    public class IOchannel : BusinessObjectBase<IOchannel>, IIOchannelBusiness
    {
        /// <summary>
        /// Gets set during constructionor
        /// </summary>
        [DataMember]
        public virtual IOchannelTypes ChannelType { get; protected set; }
        /// <summary>
        /// Gets set during constructionor
        /// </summary>
        [DataMember]
        public virtual string ModuleID { get; protected set; }
        /// <summary>
        /// Gets set during constructionor
        /// </summary>
        [DataMember]
        public virtual byte ChannelNumber { get; protected set; }
        public virtual bool ChannelState { get; protected set; }
        /// <summary>
        /// Set only by the constructors; ChannelName exposes it read-only.
        /// </summary>
        [OptionalField]
        [DataMember]
        private string m_ChannelName;
        public virtual string ChannelName
        {
            get { return m_ChannelName; }
        }
        [DataMember]
        public virtual string ChannelDescription { get; set; }
        /// <summary>
        /// The subscriber lists of all three events are marked NonSerialized, so handlers are not
        /// serialized with the channel.
        /// </summary>
        [NonSerialized]
        private EventHandler<IOchannelChangedEventArgs> m_ChannelChanged;
        public event EventHandler<IOchannelChangedEventArgs> ChannelChanged
        {
            add { m_ChannelChanged += value; }
            remove { m_ChannelChanged -= value; }
        }
        [NonSerialized]
        private EventHandler<IOchannelChangedEventArgs> m_ChannelChangedOneDirection;
        public event EventHandler<IOchannelChangedEventArgs> ChannelChangedOneDirection
        {
            add { m_ChannelChangedOneDirection += value; }
            remove { m_ChannelChangedOneDirection -= value; }
        }
        [NonSerialized]
        private EventHandler<IOchannelChangedEventArgs> m_ChannelChangeTrigged;
        public event EventHandler<IOchannelChangedEventArgs> ChannelChangeTrigged
        {
            add { m_ChannelChangeTrigged += value; }
            remove { m_ChannelChangeTrigged -= value; }
        }

        public IOchannel() : this("") { }
        /// <summary>
        /// Direction that triggers ChannelChangedOneDirection; stays true unless IOchannelConfig
        /// changes it.
        /// </summary>
        [NonSerialized]
        private bool m_DirectionOn = true;
        /// <summary>
        /// Makes the first SetInput or SetOutput call raise ChannelChanged even when the state
        /// equals the current value.
        /// </summary>
        [NonSerialized]
        private bool m_FirstTime = true;
        public IOchannel(string name)
            : base(name)
        {
            m_ChannelName = name;
        }
        /// <summary>
        /// Copy-Constructor
        /// </summary>
        /// <param name="toCopyFrom"></param>
        public IOchannel(object toCopyFrom) : base("")
        {
            // toCopyFrom must be an IOchannel, or the as cast yields null and the next line throws
            // NullReferenceException; ChannelState, direction and subscribers are not copied.
            IOchannel copyingObj = toCopyFrom as IOchannel;
            ChannelType = copyingObj.ChannelType;
            ModuleID = copyingObj.ModuleID;
            ChannelNumber = copyingObj.ChannelNumber;
            m_ChannelName = copyingObj.m_ChannelName;
            ChannelDescription = copyingObj.ChannelDescription;
        }
        /// <summary>
        /// Does not reset ChannelState or m_FirstTime, so reconfiguring keeps the current state.
        /// </summary>
        public void IOchannelConfig(IOchannelTypes typ, string moduleID, byte channelNumber, string channelDescription, bool directionOn)
        {
            ChannelType = typ;
            ModuleID = moduleID;
            ChannelNumber = channelNumber;
            ChannelDescription = channelDescription;
            m_DirectionOn = directionOn;
        }
        public static List<Type> GetTypesInvolved()
        {
            List<Type> definingTypes = new List<Type>();
            definingTypes.Add(typeof(IOchannel));
            return definingTypes;
        }
        protected void FireChannelChangedEvent()
        {
            if (m_ChannelChanged != null)
            {
                IOchannelChangedEventArgs ea = new IOchannelChangedEventArgs();
                ea.Module = ModuleID;
                ea.Channel = ChannelNumber;
                // State and ReadingAsString are filled only for digital types; for other types
                // they keep the event args' defaults.
                if (ChannelType == IOchannelTypes.DigitalInput || ChannelType == IOchannelTypes.DigitalOutput)
                {
                    ea.State = ChannelState;
                    if (ChannelState) ea.ReadingAsString = "On"; else ea.ReadingAsString = "Off";
                }
                m_ChannelChanged(this, ea);
            }
        }
        private void FireChannelChangedOneDirectionEvent()
        {
            if (m_ChannelChangedOneDirection != null)
            {
                IOchannelChangedEventArgs ea = new IOchannelChangedEventArgs();
                ea.Module = ModuleID;
                ea.Channel = ChannelNumber;
                // Carries the configured direction instead of reading ChannelState; at both call
                // sites the two are equal.
                ea.State = m_DirectionOn;
                ea.ReadingAsString = "Activated";
                m_ChannelChangedOneDirection(this, ea);
            }
        }
        protected void FireChannelChangeTriggedEvent()
        {
            if (m_ChannelChangeTrigged != null)
            {
                IOchannelChangedEventArgs ea = new IOchannelChangedEventArgs();
                ea.Module = ModuleID;
                ea.Channel = ChannelNumber;
                if (ChannelType == IOchannelTypes.DigitalInput || ChannelType == IOchannelTypes.DigitalOutput)
                {
                    ea.State = ChannelState;
                    if (ChannelState) ea.ReadingAsString = "On"; else ea.ReadingAsString = "Off";
                }
                m_ChannelChangeTrigged(this, ea);
            }
        }

        /// <summary>
        /// This method sets the state of the I/O channel
        /// </summary>
        /// <param name="state">gets set at the I/O channel</param>
        [Propagate(InterfaceType = typeof(IIOchannelBusiness))]
        public virtual void SetOutput(bool state)
        {
            // Calls on a channel of any other type are ignored and raise no events.
            if (ChannelType != IOchannelTypes.DigitalOutput) return;
            // Example with direction true: a first SetOutput(false) raises ChannelChanged Off but
            // no OneDirection event; SetOutput(true) then raises ChannelChanged On and
            // OneDirection; repeating SetOutput(true) raises only ChannelChangeTrigged.
            if (m_FirstTime || ChannelState != state)
            {
                ChannelState = state;
                FireChannelChangedEvent();
                if (ChannelState == m_DirectionOn)
                    FireChannelChangedOneDirectionEvent();
            }
            // Raised on every accepted call, including repeats of the same state.
            FireChannelChangeTriggedEvent();
            m_FirstTime = false;
        }
        [Propagate(InterfaceType = typeof(IIOchannelBusiness))]
        public virtual void SetInput(bool state)
        {
            // Same rules as SetOutput, applied to DigitalInput channels.
            if (ChannelType != IOchannelTypes.DigitalInput) return;
            if (m_FirstTime || ChannelState != state)
            {
                ChannelState = state;
                FireChannelChangedEvent();
                if (ChannelState == m_DirectionOn)
                    FireChannelChangedOneDirectionEvent();
            }
            FireChannelChangeTriggedEvent();
            m_FirstTime = false;
        }
    }
}
