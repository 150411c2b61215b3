/*
 * Provides eight-channel digital input and output on an ADlink PCI-7250 card through DAQPilot
 * engine tasks, plus a simulated driver with the same interface for demos and tests. The card
 * driver opens one engine task per direction in its constructor. For input, a System.Timers.Timer
 * polls the input byte every 250 ms, or 25 ms in high-speed mode. It unpacks the byte into a
 * cached bool array and raises DigitalInputChanged for each channel that changed, or for all eight
 * on the first tick. Output writes go through SetOutputChannelState, which updates a cached bool
 * array, raises DigitalOutputChanged and writes the whole eight-bit pattern back to the card. The
 * simulated driver keeps plain arrays and raises the same events whenever its setters are called.
 */
using System;
using System.Threading;
using System.Timers;
using adlink.daqpilot.engine.v1;
using Valreren.Domain.TechnicalServices.ActionsGeneral;

namespace Valreren.Foundation.DigitalAndAnalogIO
{
    #region Enums

    /// <summary>
    /// Both has the value 2, so PCI_7250 = 3 continues the count rather than aliasing an existing
    /// member.
    /// </summary>
    public enum DigitalIOdriverTypes
    {
        DigitalInput,       // Designator used to differentiate these drivers in the event handlers
        DigitalOutput,              //       --   ditto for these drivers
        Both,
        // Named so by the business layer (Valreren.Business).
        PCI_7250 = 3,
    };

    /// <summary>
    /// DI_LowPassFiltered is 2, so Filtered = 3 continues the count, and Normal, Standard and
    /// Virtual get 4, 5 and 6; no two members share a value.
    /// </summary>
    public enum DigitalInputTypes
    {
        DI_Standard,
        DI_Pushbutton,
        DI_LowPassFiltered,
        // Named so by the business layer (Valreren.Business).
        Filtered = 3,
        Normal,
        Standard,
        Virtual,
    };

    /// <summary>
    /// DO_DOmirror is 10, so DECAY = 11 continues the count, and the members after it run on to
    /// iBufopStatusWorker at 23; no two members share a value.
    /// </summary>
    public enum DigitalOutputTypes
    {
        DO_Standard,
        DO_Flicker,
        DO_AutoReset,
        DO_AutoSet,
        DO_DIreset,
        DO_DIset,
        DO_DImirror,
        DO_DIflicker,
        DO_DOsetDIreset,
        DO_DOsetDIorDOreset,
        DO_DOmirror,
        // Named so by the business layer (Valreren.Business).
        DECAY = 11,
        FLASHING,
        FLIPFLOP_EXT1_EXT2,
        FLIPFLOP_INVERTEXTCHANNEL,
        FLIPFLOP_LIKEEXT2EXT3,
        FLIPFLOP_MIRROREXTCHANNEL,
        FLIPFLOP_OPPOSITETOEXT2EXT3,
        LOGICOR_EXTS,
        Normal,
        PULS_EXT1,
        TIMED,
        iBufferControlWorker,
        iBufopStatusWorker,
    };

    /// <summary>
    /// Unlike the other enums, these two added names are true aliases: InputChannel equals
    /// DigitalInput (0) and OutputChannel equals DigitalOutput (1). A switch therefore cannot have
    /// case labels for both names of one value.
    /// </summary>
    public enum IOchannelTypes
    {
        DigitalInput,
        DigitalOutput,
        // The business layer's names of the same two (Valreren.Business configures them, its channels read these).
        InputChannel = DigitalInput,
        OutputChannel = DigitalOutput,
    };

    #endregion

    #region Interfaces

    /// <summary>
    /// Channels are addressed by absolute number, from the first channel for the given count. Both
    /// implementations here return false from the getters for channels outside that range, and
    /// false from SetOutputChannelState when nothing was stored.
    /// </summary>
    public interface IDigitalIOdriver
    {
        byte FirstInputChannel { get; }
        byte NoOfInputChannels { get; }
        byte FirstOutputChannel { get; }
        byte NoOfOutputChannels { get; }

        Boolean GetInputChannelState(byte channel);
        Boolean GetOutputChannelState(byte channel);

        Boolean SetOutputChannelState(byte channel, Boolean state);

        Boolean HighSpeedReactionRequired { get; set; } //must be reset for proper normal speed operation 

        event System.EventHandler<IOchannelChangedEventArgs> DigitalInputChanged;
        event System.EventHandler<IOchannelChangedEventArgs> DigitalOutputChanged;

    }

    #endregion

    #region ADlink_PCI_7250_Interface
    ///////////////////////////////////////////////////////////////////////
    ///       ADlink_PCI_7250_Interface
    ///       provides digital input and output on a single ADlink PCI-7250 card
    /// </summary>
    public class ADlink_PCI_7250_Interface : IDigitalIOdriver
    {
        #region Constants

        /// <summary>
        /// The card exposes channels 0 to 7 in each direction; the two timings are the input poll
        /// intervals in milliseconds.
        /// </summary>
        private const byte c_FirstChannel = 0;
        private const byte c_NoOfChannels = 8;
        private const int c_NormalSpeedTiming = 250;
        private const int c_HighSpeedTiming = 25;
        #endregion

        #region Fields

        /// <summary>
        /// Set once in the constructor; decides which engine tasks exist and which getters, setters
        /// and the finalizer act.
        /// </summary>
        private readonly DigitalIOdriverTypes m_DriverType;
        /// <summary>
        /// Created at normal speed, but only subscribed and started when an input task is opened.
        /// </summary>
        private System.Timers.Timer m_ReadInputsTimer = new System.Timers.Timer(c_NormalSpeedTiming);
        private DAQPilotEngine m_DigInputsEngine = new DAQPilotEngine();
        private DAQPilotEngine m_DigOutputsEngine = new DAQPilotEngine();
        /// <summary>
        /// Both caches are indexed by channel, with bit n of the card byte mapped to index n.
        /// ReadInputs compares against the input cache to detect changes. SetOutput compares
        /// against the output cache to skip redundant writes and rebuilds the output byte from it.
        /// </summary>
        private Boolean[] m_DigInputStates = new Boolean[c_NoOfChannels];
        private Boolean[] m_DigOutputStates = new Boolean[c_NoOfChannels];
        private Boolean m_HighSpeedReactionRequired = false;
        /// <summary>
        /// Stays true until the first timer tick has run ReadInputs, so that read reports every
        /// input channel once, including those reading false, giving subscribers a full starting
        /// picture.
        /// </summary>
        private Boolean m_Firsttime = true;
        /// <summary>
        /// Counts timer ticks modulo 8.
        /// </summary>
        private byte m_toggle = 0;
        #endregion

        #region Constructor & Destructor

        /// <summary>
        /// NOTE: that currently only one instance of this driver is allowed because there 
        /// may only be one instance of PCI-7250-112 (8 channels digital input per board) 
        ///  and PCI-7250-122 (8 channels relay output per board).
        /// Two are possible if the digital input on the first card is used to read the relay output board
        /// </summary>
        public ADlink_PCI_7250_Interface(byte cardIndex, DigitalIOdriverTypes driverType, ref Boolean success)
        {
            // The input task is opened first; if it fails, success is false and no output task is
            // tried. In Both mode, a failure to open the output task ends the input task again
            // before returning with success false.
            m_DriverType = driverType;
            if (m_DriverType == DigitalIOdriverTypes.DigitalInput || m_DriverType == DigitalIOdriverTypes.Both)
            {
                success = (m_DigInputsEngine.CreateTask(262145, 140, (int)cardIndex));
                if (!success)
                {
                    return;
                }
                m_DigInputsEngine.Config();
                // The handler is attached before Start so that no tick can arrive without it.
                m_ReadInputsTimer.Elapsed += m_ReadInputsTimer_Elapsed;
                m_ReadInputsTimer.Start();
            }
            if ((m_DriverType == DigitalIOdriverTypes.DigitalOutput) || (m_DriverType == DigitalIOdriverTypes.Both))
            {
                success = (m_DigOutputsEngine.CreateTask(524289, 140, (int)cardIndex));
                if (!success)
                {
                    if (m_DriverType != DigitalIOdriverTypes.DigitalOutput)
                    {
                        m_DigInputsEngine.EndTask();
                    }
                    return;
                }
                m_DigOutputsEngine.Config();
                // Seeds m_DigOutputStates with the pattern the card currently drives. The first
                // SetOutput then compares against real states and rewrites the other seven
                // channels unchanged instead of clearing them.
                ReadOutputs();
            }
            // Reached only when every task the driver type asked for was created.
            success = true;
        }
        #endregion

        #region Private

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread and repeats by default, so
        /// DigitalInputChanged handlers run on that thread, not the thread that built the driver.
        /// </summary>
        void m_ReadInputsTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            ReadInputs();
            // Cleared after ReadInputs so only the first tick's read sees the flag set and reports
            // all channels.
            m_Firsttime = false;
            m_toggle++;
            // Example: the eighth increment takes the counter from 7 to 8, which is reset to 0, so
            // its values stay within 0 to 7.
            if (m_toggle > 7)
            {
                m_toggle = 0;
            }
        }

        /// <summary>
        /// Delegates to the same ReadInputs the timer uses, so change detection and events are
        /// identical for both paths.
        /// </summary>
        private void m_DigInputsEngine_DataArrival(object sender,DAQPilotEngine.DAQPilotDataEventArgs e)
        {
            ReadInputs();
        }

        /// <summary>
        /// Unpacks the output task's byte into m_DigOutputStates. It tests weights from 128 down to
        /// 1 and subtracts each one found, so the remainder always holds only the lower bits.
        /// Example: 37 = 32 + 4 + 1 sets channels 5, 2 and 0 and clears the other five.
        /// </summary>
        private void ReadOutputs()
        {
            object input = m_DigOutputsEngine.Read();
            byte inputByte;
            if (input == null)
            {
                // A null read leaves the cache as it was, all false if this is the constructor's
                // call.
                return;
            }
            // The value must be a boxed byte; unboxing any other boxed type, such as an int,
            // throws InvalidCastException.
            inputByte = (byte)input;
            if (inputByte >= 128)
            {
                m_DigOutputStates[7] = true;
                inputByte -= 128;
            }
            else
                m_DigOutputStates[7] = false;

            if (inputByte >= 64)
            {
                m_DigOutputStates[6] = true;
                inputByte -= 64;
            }
            else
                m_DigOutputStates[6] = false;

            if (inputByte >= 32)
            {
                m_DigOutputStates[5] = true;
                inputByte -= 32;
            }
            else
                m_DigOutputStates[5] = false;

            if (inputByte >= 16)
            {
                m_DigOutputStates[4] = true;
                inputByte -= 16;
            }
            else
                m_DigOutputStates[4] = false;

            if (inputByte >= 8)
            {
                m_DigOutputStates[3] = true;
                inputByte -= 8;
            }
            else
                m_DigOutputStates[3] = false;

            if (inputByte >= 4)
            {
                m_DigOutputStates[2] = true;
                inputByte -= 4;
            }
            else
                m_DigOutputStates[2] = false;

            if (inputByte >= 2)
            {
                m_DigOutputStates[1] = true;
                inputByte -= 2;
            }
            else
                m_DigOutputStates[1] = false;

            if (inputByte >= 1)
                m_DigOutputStates[0] = true;
            else
                m_DigOutputStates[0] = false;
        }

        /// <summary>
        /// Uses the same high-to-low bit decomposition for the input byte. Each channel's old state
        /// is saved in origState before being overwritten, and an event is raised when the new
        /// value differs or on the first tick. Events go from channel 7 down to 0. Example: with
        /// all cached false after the first tick, byte 160 (128 + 32) raises events only for
        /// channels 7 and 5, both true.
        /// </summary>
        private void ReadInputs()
        {
            object input = m_DigInputsEngine.Read();
            byte inputByte;
            Boolean origState;
            if (input == null)
            {
                // A null read keeps the previous states and raises no events.
                return;
            }
            inputByte = (byte)input;

            origState = m_DigInputStates[7];
            if (inputByte >= 128)
            {
                m_DigInputStates[7] = true;
                inputByte -= 128;
            }
            else
                m_DigInputStates[7] = false;
            if (origState != m_DigInputStates[7] || m_Firsttime)
            {
                FireInputChangedEvent(7, m_DigInputStates[7]);
            }
            origState = m_DigInputStates[6];
            if (inputByte >= 64)
            {
                m_DigInputStates[6] = true;
                inputByte -= 64;
            }
            else
                m_DigInputStates[6] = false;
            if (origState != m_DigInputStates[6] || m_Firsttime)
            {
                FireInputChangedEvent(6, m_DigInputStates[6]);
            }
            origState = m_DigInputStates[5];
            if (inputByte >= 32)
            {
                m_DigInputStates[5] = true;
                inputByte -= 32;
            }
            else
                m_DigInputStates[5] = false;
            if (origState != m_DigInputStates[5] || m_Firsttime)
            {
                FireInputChangedEvent(5, m_DigInputStates[5]);
            }
            origState = m_DigInputStates[4];
            if (inputByte >= 16)
            {
                m_DigInputStates[4] = true;
                inputByte -= 16;
            }
            else
                m_DigInputStates[4] = false;
            if (origState != m_DigInputStates[4] || m_Firsttime)
            {
                FireInputChangedEvent(4, m_DigInputStates[4]);
            }
            origState = m_DigInputStates[3];
            if (inputByte >= 8)
            {
                m_DigInputStates[3] = true;
                inputByte -= 8;
            }
            else
                m_DigInputStates[3] = false;
            if (origState != m_DigInputStates[3] || m_Firsttime)
            {
                FireInputChangedEvent(3, m_DigInputStates[3]);
            }
            origState = m_DigInputStates[2];
            if (inputByte >= 4)
            {
                m_DigInputStates[2] = true;
                inputByte -= 4;
            }
            else
                m_DigInputStates[2] = false;
            if (origState != m_DigInputStates[2] || m_Firsttime)
            {
                FireInputChangedEvent(2, m_DigInputStates[2]);
            }
            origState = m_DigInputStates[1];
            if (inputByte >= 2)
            {
                m_DigInputStates[1] = true;
                inputByte -= 2;
            }
            else
                m_DigInputStates[1] = false;
            if (origState != m_DigInputStates[1] || m_Firsttime)
            {
                FireInputChangedEvent(1, m_DigInputStates[1]);
            }
            origState = m_DigInputStates[0];
            if (inputByte >= 1)
                m_DigInputStates[0] = true;
            else
                m_DigInputStates[0] = false;
            if (origState != m_DigInputStates[0] || m_Firsttime)
            {
                FireInputChangedEvent(0, m_DigInputStates[0]);
            }
        }

        /// <summary>
        /// Raises the event only when someone has subscribed. The args here set only Channel and
        /// State, whereas the simulated driver also fills Module and ReadingAsString.
        /// </summary>
        private void FireInputChangedEvent(byte chan, Boolean state)
        {
            if (DigitalInputChanged != null)
            {
                IOchannelChangedEventArgs e = new IOchannelChangedEventArgs();
                e.Channel = chan;
                e.State = state;
                DigitalInputChanged(this, e);
            }
        }

        private void FireOutputChangedEvent(byte chan, Boolean state)
        {
            if (DigitalOutputChanged != null)
            {
                IOchannelChangedEventArgs e = new IOchannelChangedEventArgs();
                e.Channel = chan;
                e.State = state;
                DigitalOutputChanged(this, e);
            }
        }

        /// <summary>
        /// The caller has already range-checked chan. Returns false without touching the card when
        /// the channel is already in the requested state. Otherwise it rebuilds the full byte from
        /// all eight cached states. Example: channels 0 and 3 on gives 1 + 8 = 9.
        /// </summary>
        private Boolean SetOutput(byte chan, Boolean state)
        {
            byte outVal;
            if (m_DigOutputStates[chan] == state)
            {
                return false;
            }
            else
            {
                m_DigOutputStates[chan] = state;
                // The event is raised before Write, so subscribers see the new state before the
                // card has been written.
                FireOutputChangedEvent(chan, state);
                outVal = 0;
                if (m_DigOutputStates[0])
                    outVal++;
                if (m_DigOutputStates[1])
                    outVal += 2;
                if (m_DigOutputStates[2])
                    outVal += 4;
                if (m_DigOutputStates[3])
                    outVal += 8;
                if (m_DigOutputStates[4])
                    outVal += 16;
                if (m_DigOutputStates[5])
                    outVal += 32;
                if (m_DigOutputStates[6])
                    outVal += 64;
                if (m_DigOutputStates[7])
                    outVal += 128;
                m_DigOutputsEngine.Write(outVal);
                return true;
            }
        }
        /// <summary>
        /// The finalizer ends the input task unless the driver is output-only, and the output task
        /// unless it is input-only, so Both ends both. It runs on the garbage collector's finalizer
        /// thread at a time the program does not control.
        /// </summary>
        ~ADlink_PCI_7250_Interface()
        {
            if (m_DriverType != DigitalIOdriverTypes.DigitalOutput)
            {
                m_DigInputsEngine.EndTask();
            }
            if (m_DriverType != DigitalIOdriverTypes.DigitalInput)
            {
                m_DigOutputsEngine.EndTask();
            }
        }
        #endregion

        #region Public functions
        #region Accessor functions

        public byte FirstInputChannel
        {
            get { return c_FirstChannel; }
        }
        public byte NoOfInputChannels
        {
            get { return c_NoOfChannels; }
        }
        public byte FirstOutputChannel
        {
            get { return c_FirstChannel; }
        }
        public byte NoOfOutputChannels
        {
            get { return c_NoOfChannels; }
        }

        /// <summary>
        /// Returns false for output-only drivers and for channels 8 and up, which a caller cannot
        /// tell apart from a low input. The value is the last polled state, not a live read of the
        /// card.
        /// </summary>
        public Boolean GetInputChannelState(byte channel)
        {
            if (m_DriverType == DigitalIOdriverTypes.DigitalOutput)
            {
                return false;
            }
            if (channel < c_FirstChannel || channel >= c_NoOfChannels)
            {
                return false;
            }
            return m_DigInputStates[channel];
        }
        /// <summary>
        /// Returns the cache, last set by SetOutput or seeded from the card by ReadOutputs in the
        /// constructor.
        /// </summary>
        public Boolean GetOutputChannelState(byte channel)
        {
            if (m_DriverType == DigitalIOdriverTypes.DigitalInput)
            {
                return false;
            }
            if (channel < c_FirstChannel || channel >= c_NoOfChannels)
            {
                return false;
            }
            return m_DigOutputStates[channel];
        }
        #endregion

        #region Set functions

        /// <summary>
        /// Returns true only when the state changed and the byte was written. It returns false for
        /// input-only drivers, for channels 8 and up, and for a request matching the current state.
        /// </summary>
        public Boolean SetOutputChannelState(byte channel, Boolean state)
        {
            if (m_DriverType == DigitalIOdriverTypes.DigitalInput)
                return false;
            if (channel < c_FirstChannel || channel >= c_NoOfChannels)
                return false;
            return (SetOutput(channel, state));
        }
        #endregion

        /// <summary>
        /// Switches the poll interval between 250 and 25 ms, touching the timer only when the value
        /// actually changes. Output-only drivers ignore the setter, so the getter stays false for
        /// them.
        /// </summary>
        public Boolean HighSpeedReactionRequired
        { 
            get 
            {
                return m_HighSpeedReactionRequired; 
            }
            set
            { 
                if ( m_DriverType == DigitalIOdriverTypes.DigitalOutput)
                    return;
                if (value != m_HighSpeedReactionRequired)
                {
                    m_HighSpeedReactionRequired = value;
                    if (value)
                    {
                        m_ReadInputsTimer.Interval = c_HighSpeedTiming;
                    }
                    else
                    {
                        m_ReadInputsTimer.Interval = c_NormalSpeedTiming;
                    }
                }
            }
        }

        public event System.EventHandler<IOchannelChangedEventArgs> DigitalInputChanged;
        public event System.EventHandler<IOchannelChangedEventArgs> DigitalOutputChanged;
        #endregion
    }
    #endregion

    #region DigitalIOdemoAndTestDriver

    /// <summary>
    /// Adds SetInputChannelState so tests can inject input changes that the card driver would
    /// otherwise discover by polling.
    /// </summary>
    public interface IDigitalIOdemoAndTestDriver : IDigitalIOdriver
    {
        void SetInputChannelState(byte channel, Boolean state);
    }

    /// <summary>
    /// Simulates input and output channels in memory with no hardware and no timer; every change
    /// comes from a setter call and is reported at once through the events.
    /// </summary>
    public class DigitalIOdemoAndTestDriver : IDigitalIOdemoAndTestDriver
    {
        private readonly byte m_firstInputChannel = 0;
        private readonly byte m_NoOfInputChannels = 8;
        private readonly byte m_firstOutputChannel = 0;
        private readonly byte m_NoOfOutputChannels = 8;
        /// <summary>
        /// Starts as Both and is overwritten by either constructor; each range field keeps its
        /// default of first channel 0 and 8 channels unless a constructor sets it.
        /// </summary>
        private readonly DigitalIOdriverTypes m_DriverType = DigitalIOdriverTypes.Both;
        private Boolean m_HighSpeedFlipFlop = false;
        /// <summary>
        /// Indexed by absolute channel number, not by offset from the first channel.
        /// </summary>
        private Boolean[] m_SimulatedInputs = new Boolean[255];
        private Boolean[] m_SimulatedOutputs = new Boolean[255];

        #region Constructor
        /// <summary>
        /// Rejects Both by setting success to false, leaving every field at its default. Otherwise
        /// only one direction is configured, and the other direction keeps the default range of
        /// channels 0 to 7.
        /// </summary>
        public DigitalIOdemoAndTestDriver(byte firstChannel, byte noOfChannels, DigitalIOdriverTypes driverType, ref Boolean success)
        {
            if (driverType == DigitalIOdriverTypes.Both)
            {
                success = false;
                return;
            }
            m_DriverType = driverType;
            if (m_DriverType == DigitalIOdriverTypes.DigitalInput)
            {
                m_firstInputChannel = firstChannel;
                m_NoOfInputChannels = noOfChannels;
                // The bound first + count is computed as int. Example: first 4 and count 4 clears
                // channels 4 to 7. The entries are already false by array default, so the loop
                // changes no value.
                for (byte i = m_firstInputChannel; i < m_NoOfInputChannels + m_firstInputChannel; i++)
                {
                    m_SimulatedInputs[i] = false;
                }
            }
            else
            {
                m_firstOutputChannel = firstChannel;
                m_NoOfOutputChannels = noOfChannels;
                for (byte i = m_firstOutputChannel; i < m_NoOfOutputChannels + m_firstOutputChannel; i++)
                {
                    m_SimulatedOutputs[i] = false;
                }
            }
            success = true;
        }

        /// <summary>
        /// This constructor always builds a Both driver and sets success to true.
        /// </summary>
        public DigitalIOdemoAndTestDriver(byte firstInChannel, byte noOfInChannels, byte firstOutChannel, byte noOfOutChannels, ref Boolean success)
        {
            m_DriverType = DigitalIOdriverTypes.Both;
            m_firstInputChannel = firstInChannel;
            m_NoOfInputChannels = noOfInChannels;
            for (byte i = m_firstInputChannel; i < m_NoOfInputChannels + m_firstInputChannel; i++)
            {
                m_SimulatedInputs[i] = false;
            }
            m_firstOutputChannel = firstOutChannel;
            m_NoOfOutputChannels = noOfOutChannels;
            for (byte i = m_firstOutputChannel; i < m_NoOfOutputChannels + m_firstOutputChannel; i++)
            {
                m_SimulatedOutputs[i] = false;
            }
            success = true;
        }
        #endregion
        #region Public functions
        /// <summary>
        /// Out-of-range channels are ignored silently. In range, the event is raised on every call,
        /// even when the state is unchanged, unlike the card driver, which reports only changes.
        /// </summary>
        public void SetInputChannelState(byte channel, Boolean state)
        {
            if (channel < m_firstInputChannel || channel >= m_NoOfInputChannels + m_firstInputChannel)
            {
                return;
            }
            m_SimulatedInputs[channel] = state;
            FireInputChangedEvent(channel, state);
        }
        #region Accessor functions

        public byte FirstInputChannel
        {
            get { return m_firstInputChannel; }
        }
        public byte NoOfInputChannels
        {
            get { return m_NoOfInputChannels; }
        }
        public byte FirstOutputChannel
        {
            get { return m_firstOutputChannel; }
        }
        public byte NoOfOutputChannels
        {
            get { return m_NoOfOutputChannels; }
        }
        public Boolean GetInputChannelState(byte channel)
        {
            if (channel < m_firstInputChannel || channel >= m_NoOfInputChannels + m_firstInputChannel)
            {
                return false;
            }
            return m_SimulatedInputs[channel];
        }
        public Boolean GetOutputChannelState(byte channel)
        {
            if (channel < m_firstOutputChannel || channel >= m_NoOfOutputChannels + m_firstOutputChannel)
            {
                return false;
            }
            return m_SimulatedOutputs[channel];
        }
        #endregion

        #region Set functions
        /// <summary>
        /// Within range it always returns true and raises the event, even when the state was
        /// already set. The card driver returns false for an unchanged state.
        /// </summary>
        public Boolean SetOutputChannelState(byte channel, Boolean state)
        {
            if (channel < m_firstOutputChannel || channel >= m_NoOfOutputChannels + m_firstOutputChannel)
                return false;
            m_SimulatedOutputs[channel] = state;
            FireOutputChangedEvent(channel, state);
            return true;
        }
        #endregion

        /// <summary>
        /// Only stores the flag; there is no poll timer whose interval it could change.
        /// </summary>
        public Boolean HighSpeedReactionRequired
        {
            get
            {
                return m_HighSpeedFlipFlop;
            }
            set
            {
                m_HighSpeedFlipFlop = value;
            }
        }

        public event System.EventHandler<IOchannelChangedEventArgs> DigitalInputChanged;
        public event System.EventHandler<IOchannelChangedEventArgs> DigitalOutputChanged;
        #endregion

        #region Private functions

        /// <summary>
        /// Tags the args with the DI member of IOtypeTags as a string, and gives ReadingAsString as
        /// On or Off to match State.
        /// </summary>
        private void FireInputChangedEvent(byte chan, Boolean state)
        {
            if (DigitalInputChanged != null)
            {
                IOchannelChangedEventArgs e = new IOchannelChangedEventArgs();
                e.Module = IOtypeTags.DI.ToString();
                e.Channel = chan;
                e.State = state;
                if (state)
                {
                    e.ReadingAsString = "On";
                }
                else
                { e.ReadingAsString = "Off"; }
                DigitalInputChanged(this, e);
            }
        }
        /// <summary>
        /// Same as the input version, but tags the args with the DO member of IOtypeTags and raises
        /// DigitalOutputChanged.
        /// </summary>
        private void FireOutputChangedEvent(byte chan, Boolean state)
        {
            if (DigitalOutputChanged != null)
            {
                IOchannelChangedEventArgs e = new IOchannelChangedEventArgs();
                e.Module = IOtypeTags.DO.ToString();
                e.Channel = chan;
                e.State = state;
                if (state)
                {
                    e.ReadingAsString = "On";
                }
                else
                { e.ReadingAsString = "Off"; }
                DigitalOutputChanged(this, e);
            }
        }
        #endregion
    }
    #endregion
}
