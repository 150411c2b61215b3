/*
 * Sets up digital I/O channels and the worker objects that connect them to a digital I/O driver,
 * then routes output and input changes to those workers. AfterLoad picks a hardware driver or a
 * demo driver depending on the license and option checks. It then creates one channel object per
 * driver channel if nothing was loaded, or reuses the loaded channels, and calls InitWorkers to
 * build one worker per channel. Several output workers take other channels as parameters, so they
 * follow the state of those channels. SetOutput picks a worker by channel number, and
 * SetDigitalChannelIfAllowed adds license-dependent limits on top. TestSetup repeats the setup
 * with the demo driver for unit tests, and Instance exposes a single static broker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;

using Valreren.Framework.Business.Interfaces;
using Valreren.Business.DigitalAndAnalogIO;

using Valreren.Domain.TechnicalServices.ActionsGeneral;
using Valreren.Framework.Business.IBroker;
using Valreren.Utilities;

using System.Diagnostics;

namespace Valreren.Business.Broker
{
    [Serializable]
    public class DigitalAndAnalogIOBroker: BrokerBase<Valreren.Framework.Business.Interfaces.IIOchannel>
                                         , Valreren.Framework.Business.IBroker.IDigitalAndAnalogIOBroker
                                         , Valreren.Framework.Business.IBroker.IDigitalAndAnalogIOBrokerBusiness
                                         , ICommandable
    {
        /// <summary>
        /// indicates that the broker is created and contains objects.
        /// </summary>
        public bool BrokerInUse
        {
            // Set to true only at the end of AfterLoad or TestSetup, after the channel list is
            // filled. It stays false when those methods return early because no driver was created
            // or the driver cleared the demo flag.
            get { return m_BrokerInUse; }
        }


        /// <summary>
        /// Nothing is done here; channel and worker setup happens in AfterLoad, once loaded objects
        /// are available.
        /// </summary>
        protected override void InternalInitialize()
        {
        }

        /// <summary>
        /// Reports that this broker's objects can be persisted. When loaded channel objects are
        /// present, AfterLoad reuses them, with their descriptions, instead of creating defaults.
        /// </summary>
        protected override bool CanPersist()
        {
            return true;
        }

        /// <summary>
        /// sets the description for an input/output field
        /// </summary>
        /// <param name="moduleID"></param>
        /// <param name="channel"></param>
        /// <param name="newDescr"></param>
        /// <returns></returns>
        public bool SetDescription( string moduleID, byte channel, string newDescr )
        {
            // Linear search in which the first channel matching both module ID and number wins.
            // Returns false when nothing matches, which includes an empty list after AfterLoad
            // returned early.
            foreach (IOchannel curIO in m_IOchannels)
            {
                if (curIO.ModuleID == moduleID && curIO.ChannelNumber == channel)
                {
                    curIO.ChannelDescription = newDescr;
                    return true;
                }
            }
            return false;
        }

        public bool SetDigitalChannelIfAllowed( string moduleID, byte channel, bool newState )
        {
            // The module tag is tested by substring, so any module ID containing the input tag
            // takes this branch. Simulated inputs are only accepted while the license file cannot
            // be read, and then only through the demo driver.
            if (moduleID.Contains( IOtypeTags.Input.ToString() ))
            {
                // security check. only allowed if the license file cannot be read
                // this is used by the installer for testing
                if (JALBERIO.ValreRen.Options.OptionControl.LicenseFileOK())
                    return false;

                // sanity check that we got the demo and test driver object.
                if (m_DemoAndTestDigitalIODriver == null)
                    return false;
                // do the functio call on the driver
                m_DemoAndTestDigitalIODriver.SetInputChannelState( channel, newState );
                // return true, assuming that everything is OK. 
                return true;
            }
            else if (moduleID.Contains( IOtypeTags.Output.ToString() ))
            {
                // With a readable license, only channel 7 may be set from here. For example,
                // channel 3 gives false and channel 7 goes on to SetOutput.
                if (JALBERIO.ValreRen.Options.OptionControl.LicenseFileOK())
                {
                    if (channel != 7)
                        return false;

                    return SetOutput( moduleID, channel, newState );
                }
                else
                {
                    // do not allow setting servic channels, that could lead to inconsistent state of the outputs
                    if (channel >= 3 && channel <= 6)
                        return false;

                    // Without a license, channels 0 to 2 and 7 and above reach SetOutput, while
                    // channels 3 to 6 return false. InitWorkers wires those four outputs to follow
                    // other channels, so setting them by hand would bypass that.
                    return SetOutput( moduleID, channel, newState );
                }
            }
            // The module ID contains neither the input tag nor the output tag.
            return false;
        }

        public bool SetOutput( string moduleID, byte channel, bool state )
        {
            // Shorthand for the four-argument overload with soft set to false.
            return SetOutput( moduleID, channel, state, false );
        }

        public bool SetOutput( string moduleID, byte channel, bool state, bool soft )
        {
            // The module ID is used only for this tag check; the worker itself is chosen by
            // channel number alone.
            if (!moduleID.Contains( IOtypeTags.Output.ToString() ))
                return false;

            // The first output worker whose channel number equals the argument receives the state.
            // The result is false when no worker matches, for example before InitWorkers has run.
            foreach (DigitalOutputWorker worker in m_DigitalOutputWorkers)
            {
                if (worker.GetChannelNumber() == channel)
                {
                    worker.SetOutput( state );
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Kept apart from m_DigitalIOdriver so that simulated inputs and test readbacks can reach
        /// the demo-only calls. In unlicensed AfterLoad and in TestSetup, both fields refer to the
        /// same object.
        /// </summary>
        private Valreren.Foundation.DigitalAndAnalogIO.IDigitalIOdemoAndTestDriver m_DemoAndTestDigitalIODriver = null;
        /// <summary>
        /// Driver shared by every worker that InitWorkers creates; it stays null when no suitable
        /// driver is found.
        /// </summary>
        private Valreren.Foundation.DigitalAndAnalogIO.IDigitalIOdriver m_DigitalIOdriver = null;

        // indication that the broker is created and contains objects
        private bool m_BrokerInUse = false;
        /// <summary>
        /// Channels in creation or load order; SetDescription and GetIOchannel search this list.
        /// </summary>
        private List<IOchannel> m_IOchannels = new List<IOchannel>();
        private List<DigitalInputWorker> m_DigitalInputWorkers = new List<DigitalInputWorker>();
        /// <summary>
        /// Searched by SetOutput, so the order of Add calls in InitWorkers decides which worker
        /// wins if two share a channel number.
        /// </summary>
        private List<DigitalOutputWorker> m_DigitalOutputWorkers = new List<DigitalOutputWorker>();
 
        public DigitalAndAnalogIOBroker()
            : base()
        {
            // Each constructed broker replaces the static instance, so Instance returns the most
            // recently constructed one.
            instance = this;
        }
        /// <summary>
        /// Set only by TestSetup, and it gates ResetAllOutputs.
        /// </summary>
        private bool m_Unittesting = false;


        protected override string GetBrokerName()
        {
            return "DigitalAndAnalogIOBroker";
        }

        public static DigitalAndAnalogIOBroker Instance
        {
            get
            {
                // If no broker has been constructed in this process yet, one is fetched from the
                // remoting configuration and cast to this class.
                if (instance == null)
                {
                    instance = (DigitalAndAnalogIOBroker)Remoting.Configuration.RemotingConfigBase.Instance.GetBroker<IDigitalAndAnalogIOBroker, IIOchannel>();
                }
                return instance;
            }
        }
        /// <summary>
        /// A null lease in .NET Remoting means the remoted broker is never released by the lease
        /// manager.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Runs devcon.exe from the application folder with a find query and captures its standard
        /// output.
        /// </summary>
        private bool RelayCardPresentInPC()
        {
            string deviceIDString = "NOT FOUND";

            try
            {
                ProcessStartInfo procInitInfo = new ProcessStartInfo();
                procInitInfo.Arguments = "find *VEN_144A*";
                procInitInfo.CreateNoWindow = true;
                procInitInfo.FileName = System.IO.Path.Combine( ALVITIA.VALREREN6.Install.InstallationFolders.GetPath( ALVITIA.VALREREN6.Install.Valreren6Apps.ValrerenApplication ), "devcon.exe" );
                procInitInfo.WorkingDirectory = ALVITIA.VALREREN6.Install.InstallationFolders.GetPath( ALVITIA.VALREREN6.Install.Valreren6Apps.ValrerenApplication );
                procInitInfo.UseShellExecute = false;
                procInitInfo.RedirectStandardOutput = true;

                Process proc = Process.Start( procInitInfo );
                string correctValue = proc.StandardOutput.ReadToEnd();

                // Output is read to the end before waiting, so the process cannot block on a full
                // output pipe.
                proc.WaitForExit();

                // The text before the first colon is kept as the device ID. If there is no colon,
                // IndexOf returns -1 and Substring throws; that exception, like a failed process
                // start, is swallowed and the value stays "NOT FOUND".
                int pos = correctValue.IndexOf( ':' );
                deviceIDString = correctValue.Substring( 0, pos );
            }
            catch (Exception)
            {
            }
            // sets the device ID, so that the ADdriver can find it on the system, or return that
            // it is not available
            System.IO.File.WriteAllText( System.IO.Path.Combine( ALVITIA.VALREREN6.Install.InstallationFolders.GetPath( ALVITIA.VALREREN6.Install.Valreren6Apps.ValrerenApplication ), "DeviceID" ), deviceIDString );

            // The DeviceID file is written in every case, so a missing card overwrites any earlier
            // ID with the "NOT FOUND" marker.
            return deviceIDString != "NOT FOUND";
        }


        /// <summary>
        /// this method is called after the Load has been done from the PersistentLizer.
        /// this is equivalant to a constructor
        /// </summary>
        protected override void AfterLoad()
        {
            base.AfterLoad();

            string tmpInputID = IOtypeTags.Input.ToString();
            string tmpOutputID = IOtypeTags.Output.ToString();

            // Passed by reference to the driver constructors, which can change it; setup continues
            // further down only if it is still true.
            bool forcetoDemo = true;            
            // Option PLCcontrolledLocalAlarmPanel gives full IO HW support. OtherOptions demo only
            if (JALBERIO.ValreRen.Options.OptionControl.LicenseFileOK())
            {                
                // The hardware driver is only created when the option is enabled and the card
                // lookup succeeds; otherwise the driver stays null and the method returns below
                // with the broker not in use.
                if (JALBERIO.ValreRen.Options.OptionControl.OptionEnabled( ConfigOptions.PLCcontrolledLocalAlarmPanel ))
                    if (RelayCardPresentInPC())
                        m_DigitalIOdriver = new Valreren.Foundation.DigitalAndAnalogIO.ADlink_PCI_7250_Interface( 0, Valreren.Foundation.DigitalAndAnalogIO.DigitalIOdriverTypes.PCI_7250, ref forcetoDemo );
            }
            else
            {
                // With no readable license, the demo driver is used both as the general driver and
                // for simulated inputs.
                m_DemoAndTestDigitalIODriver = new Foundation.DigitalAndAnalogIO.DigitalIOdemoAndTestDriver(0, 8, 0, 8, ref forcetoDemo);
                m_DigitalIOdriver = m_DemoAndTestDigitalIODriver;
            }

            if (m_DigitalIOdriver == null)
                return;

            if (!forcetoDemo)
                return;

            // When nothing was loaded, one channel is created for each driver channel. The key is
            // the tag string followed by the channel number, and that name is then replaced by a
            // description.
            if (brokerObjects_.Count == 0)
            {
                byte i;
                string name;
                IOchannel curIOchannel;

                // Covers NoOfInputChannels channels starting at FirstInputChannel; for example,
                // first 0 and count 8 give channels 0 to 7.
                for (i = this.m_DigitalIOdriver.FirstInputChannel; i < (this.m_DigitalIOdriver.NoOfInputChannels + this.m_DigitalIOdriver.FirstInputChannel); i++)
                {
                    name = tmpInputID + i.ToString();
                    curIOchannel = this.brokerObjects_.GetNew<IOchannel>( name );

                    // The switch uses the absolute channel number, so if FirstInputChannel were
                    // not 0, every input would be described as "Spare".
                    switch (i)
                    {
                        case 0:
                            {
                                name = "Buzzer silence pushbutton (alarm panel option)";
                                break;
                            }
                        default:
                            {
                                name = "Spare";
                                break;
                            }
                    }

                    curIOchannel.IOchannelConfig( Valreren.Foundation.DigitalAndAnalogIO.IOchannelTypes.InputChannel, tmpInputID, i, name, true );

                    m_IOchannels.Add( curIOchannel );
                }

                // Same pattern for outputs: channels 0 to 6 get fixed descriptions and every later
                // channel becomes "Spare". These match the roles InitWorkers gives to offsets 0 to
                // 6 when FirstOutputChannel is 0.
                for (i = this.m_DigitalIOdriver.FirstOutputChannel; i < (this.m_DigitalIOdriver.NoOfOutputChannels + this.m_DigitalIOdriver.FirstOutputChannel); i++)
                {
                    name = tmpOutputID + i.ToString();
                    curIOchannel = this.brokerObjects_.GetNew<IOchannel>( name );

                    switch (i)
                    {
                        case 0:
                            {
                                name = "VALREREN system alarm (for main alarm system)";
                                break;
                            }
                        case 1:
                            {
                                name = "Normal reefer container alarm (main alarm system)";
                                break;
                            }
                        case 2:
                            {
                                name = "Special reefer container alarm (main alarm system)";
                                break;
                            }
                        case 3:
                            {
                                name = "Buzzer (alarm panel option)";
                                break;
                            }
                        case 4:
                            {
                                name = "VALREREN system alarm (alarm panel option)";
                                break;
                            }
                        case 5:
                            {
                                name = "Normal reefer container alarm (alarm panel option)";
                                break;
                            }
                        case 6:
                            {
                                name = "Special reefer container alarm (alarm panel option)";
                                break;
                            }
                        default:
                            {
                                name = "Spare";
                                break;
                            }
                    }

                    curIOchannel.IOchannelConfig( Valreren.Foundation.DigitalAndAnalogIO.IOchannelTypes.OutputChannel, tmpOutputID, i, name, true );

                    m_IOchannels.Add( curIOchannel );
                }
            }
            else
            {
                // Loaded channels are reused as they are, keeping any descriptions changed through
                // SetDescription.
                foreach (IOchannel curBrokerIOchannel in this.brokerObjects_)
                {

                    m_IOchannels.Add( curBrokerIOchannel );

                }
            }

            m_BrokerInUse = true;

            // initialize the workers - will find the correct channels in the broker, and 
            // connect them to the driver.
            InitWorkers();

        }

        /// <summary>
        /// Returns null when no channel matches, and InitWorkers passes that null on to the worker
        /// constructors.
        /// </summary>
        private IIOchannelBusiness GetIOchannel( string module, byte channel )
        {
            foreach (IOchannel curChannel in m_IOchannels)
                if (curChannel.ModuleID == module && curChannel.ChannelNumber == channel)
                    return curChannel;
            return null;
        }

        /// <summary>
        /// Builds the workers by channel offset from the driver's first channel. Input offset 0
        /// gets a Virtual worker and every other input gets a Normal one. Output offsets 0 to 2 are
        /// Normal alarm outputs. Offset 3 follows input 0 and all three alarm outputs. Offsets 4 to
        /// 6 each follow one alarm output, and offset 7 is Normal. The offsets assume eight output
        /// channels.
        /// </summary>
        private void InitWorkers()
        {
            DigitalInputWorker worker;

            // create the workers that monitor the inputs, and connects these to the related
            // broker object (IOchannel) I/O channel objects
            for (byte i = (byte)(this.m_DigitalIOdriver.FirstInputChannel + 1); i < (this.m_DigitalIOdriver.NoOfInputChannels + this.m_DigitalIOdriver.FirstInputChannel); i++)
            {
                worker = new DigitalInputWorker(
                    GetIOchannel( IOtypeTags.Input.ToString() , i ),
                    this.m_DigitalIOdriver, 
                    Valreren.Foundation.DigitalAndAnalogIO.DigitalInputTypes.Normal, 0 );

                m_DigitalInputWorkers.Add( worker );
            }

            // The first input channel is fetched separately because the buffer control output at
            // offset 3 needs it as ExtChannel1.
            IIOchannelBusiness receivedAlarmsChannel = GetIOchannel( IOtypeTags.Input.ToString(), this.m_DigitalIOdriver.FirstInputChannel );

            worker = new DigitalInputWorker(
                receivedAlarmsChannel,
                this.m_DigitalIOdriver,

                Valreren.Foundation.DigitalAndAnalogIO.DigitalInputTypes.Virtual, 0 );

            m_DigitalInputWorkers.Add( worker );


            // create the output channel workers
            DigitalOutputParameters parameters = new DigitalOutputParameters();
            // Each worker gets a fresh parameters object, so the ExtChannel3 entries added for one
            // worker are not shared with the next.
            parameters.DriverChannelNumber = this.m_DigitalIOdriver.FirstOutputChannel;

            // The three alarm output channels are fetched first because the later workers at
            // offsets 3 to 6 list them in ExtChannel3.
            IIOchannelBusiness MainSystemAlarmChannel = GetIOchannel( IOtypeTags.Output.ToString(), parameters.DriverChannelNumber );

            DigitalOutputWorker outputWorker = new DigitalOutputWorker(
                MainSystemAlarmChannel,
                this.m_DigitalIOdriver, 
                Valreren.Foundation.DigitalAndAnalogIO.DigitalOutputTypes.Normal, 
                parameters );

            m_DigitalOutputWorkers.Add( outputWorker );

            parameters = new DigitalOutputParameters();
            parameters.DriverChannelNumber = (byte)(this.m_DigitalIOdriver.FirstOutputChannel + 1);

            IIOchannelBusiness NormalContainerAlarmChannel = GetIOchannel( IOtypeTags.Output.ToString(), parameters.DriverChannelNumber );

            outputWorker = new DigitalOutputWorker(
                NormalContainerAlarmChannel,
                this.m_DigitalIOdriver,
                Valreren.Foundation.DigitalAndAnalogIO.DigitalOutputTypes.Normal,
                parameters );

            m_DigitalOutputWorkers.Add( outputWorker );

            parameters = new DigitalOutputParameters();
            parameters.DriverChannelNumber = (byte)(this.m_DigitalIOdriver.FirstOutputChannel + 2);

            IIOchannelBusiness SpecialContainerAlarmChannel = GetIOchannel( IOtypeTags.Output.ToString(), parameters.DriverChannelNumber );

            outputWorker = new DigitalOutputWorker(
                SpecialContainerAlarmChannel,
                this.m_DigitalIOdriver,
                Valreren.Foundation.DigitalAndAnalogIO.DigitalOutputTypes.Normal,
                parameters );

            m_DigitalOutputWorkers.Add( outputWorker );

            parameters = new DigitalOutputParameters();
            parameters.DriverChannelNumber = (byte)(this.m_DigitalIOdriver.FirstOutputChannel + 3);

            // Links the buffer control output to the first input channel, as well as to all three
            // alarm outputs below.
            parameters.ExtChannel1 = receivedAlarmsChannel;

            parameters.ExtChannel3.Add( (IIOchannel)MainSystemAlarmChannel );
            parameters.ExtChannel3.Add( (IIOchannel)NormalContainerAlarmChannel );
            parameters.ExtChannel3.Add( (IIOchannel)SpecialContainerAlarmChannel );

            outputWorker = new DigitalOutputWorker(
                GetIOchannel( IOtypeTags.Output.ToString(), parameters.DriverChannelNumber ),
                this.m_DigitalIOdriver, 
                Foundation.DigitalAndAnalogIO.DigitalOutputTypes.iBufferControlWorker, 
                parameters );
            m_DigitalOutputWorkers.Add( outputWorker );

            parameters = new DigitalOutputParameters();
            parameters.DriverChannelNumber = (byte)(this.m_DigitalIOdriver.FirstOutputChannel + 4);

            // Each status output at offsets 4 to 6 follows exactly one of the alarm outputs at
            // offsets 0 to 2, in the same order.
            parameters.ExtChannel3.Add( (IIOchannel)MainSystemAlarmChannel );

            outputWorker = new DigitalOutputWorker(
                GetIOchannel( IOtypeTags.Output.ToString(), parameters.DriverChannelNumber ),
                this.m_DigitalIOdriver, 
                Valreren.Foundation.DigitalAndAnalogIO.DigitalOutputTypes.iBufopStatusWorker, 
                parameters );
            m_DigitalOutputWorkers.Add( outputWorker );

            parameters = new DigitalOutputParameters();
            parameters.DriverChannelNumber = (byte)(this.m_DigitalIOdriver.FirstOutputChannel + 5);

            parameters.ExtChannel3.Add( (IIOchannel)NormalContainerAlarmChannel );

            outputWorker = new DigitalOutputWorker(
                GetIOchannel( IOtypeTags.Output.ToString(), parameters.DriverChannelNumber ),
                this.m_DigitalIOdriver, 
                Valreren.Foundation.DigitalAndAnalogIO.DigitalOutputTypes.iBufopStatusWorker, 
                parameters );
            m_DigitalOutputWorkers.Add( outputWorker );

            parameters = new DigitalOutputParameters();
            parameters.DriverChannelNumber = (byte)(this.m_DigitalIOdriver.FirstOutputChannel + 6);

            parameters.ExtChannel3.Add( (IIOchannel)SpecialContainerAlarmChannel );

            outputWorker = new DigitalOutputWorker(
                GetIOchannel( IOtypeTags.Output.ToString(), parameters.DriverChannelNumber ),
                this.m_DigitalIOdriver, 
                Valreren.Foundation.DigitalAndAnalogIO.DigitalOutputTypes.iBufopStatusWorker, 
                parameters );
            m_DigitalOutputWorkers.Add( outputWorker );

            parameters = new DigitalOutputParameters();
            parameters.DriverChannelNumber = (byte)(this.m_DigitalIOdriver.FirstOutputChannel + 7);

            outputWorker = new DigitalOutputWorker(
                GetIOchannel( IOtypeTags.Output.ToString(), parameters.DriverChannelNumber ),
                this.m_DigitalIOdriver, 
                Valreren.Foundation.DigitalAndAnalogIO.DigitalOutputTypes.Normal, 
                parameters );
            m_DigitalOutputWorkers.Add( outputWorker );
        }

        /// <summary>
        /// Unit-test version of AfterLoad: it skips the license checks and always uses the demo
        /// driver. It creates the demo driver only once, and fills the channel and worker lists
        /// only when they are empty, so calling it again does not duplicate channels or workers.
        /// </summary>
        public override void TestSetup()
        {
            m_Unittesting = true;


            string tmpInputID = IOtypeTags.Input.ToString();
            string tmpOutputID = IOtypeTags.Output.ToString();

            bool forcetoDemo = true;
            
    
            if( m_DemoAndTestDigitalIODriver == null )
            {   
                m_DemoAndTestDigitalIODriver = new Foundation.DigitalAndAnalogIO.DigitalIOdemoAndTestDriver( 0, 8, 0, 8, ref forcetoDemo );
                m_DigitalIOdriver = m_DemoAndTestDigitalIODriver;
            }

            if (m_DigitalIOdriver == null)
                return;

            if (!forcetoDemo)
                return;

            if (brokerObjects_.Count == 0)
            {
                byte i;
                string name;
                IOchannel curIOchannel;

                for (i = this.m_DigitalIOdriver.FirstInputChannel; i < (this.m_DigitalIOdriver.NoOfInputChannels + this.m_DigitalIOdriver.FirstInputChannel); i++)
                {
                    name = tmpInputID + i.ToString();
                    curIOchannel = this.brokerObjects_.GetNew<IOchannel>( name );

                    curIOchannel.IOchannelConfig( Valreren.Foundation.DigitalAndAnalogIO.IOchannelTypes.InputChannel, tmpInputID, i, name, true );

                    m_IOchannels.Add( curIOchannel );
                }

                for (i = this.m_DigitalIOdriver.FirstOutputChannel; i < (this.m_DigitalIOdriver.NoOfOutputChannels + this.m_DigitalIOdriver.FirstOutputChannel); i++)
                {
                    name = tmpOutputID + i.ToString();
                    curIOchannel = this.brokerObjects_.GetNew<IOchannel>( name );

                    curIOchannel.IOchannelConfig( Valreren.Foundation.DigitalAndAnalogIO.IOchannelTypes.OutputChannel, tmpOutputID, i, name, true );

                    m_IOchannels.Add( curIOchannel );
                }

                // Called only on the branch that created new channels, not when loaded channels
                // are reused.
                AllBrokersCreated();
            }
            else
            {
                // Loaded channels are copied only once, which keeps repeated TestSetup calls from
                // adding them twice.
                if (m_IOchannels.Count == 0)
                {
                    foreach (IOchannel curIOchannel in this.brokerObjects_)
                    {
                        m_IOchannels.Add( curIOchannel );
                    }
                }
            }

            m_BrokerInUse = true;

            if (this.m_DigitalInputWorkers.Count == 0 && this.m_DigitalOutputWorkers.Count == 0)
                InitWorkers();

        }


        /// <summary>
        /// Has no effect outside unit tests. Otherwise it clears outputs 0 to 7 through SetOutput,
        /// so channels without a matching worker are silently skipped.
        /// </summary>
        public void ResetAllOutputs()
        {
            if (!m_Unittesting)
                return;

            for (byte i = 0; i < 8; i++)
                SetOutput( IOtypeTags.Output.ToString(), i, false);

        }

        public void GetDriverOutputValuesForTest( out bool[] outputs )
        {

            // Reads eight states straight from the demo driver; that driver must already exist,
            // from TestSetup or unlicensed AfterLoad, or the loop fails on its first call.
            outputs = new bool[8];
            for (byte i = 0; i < 8; i++)
            {
                outputs[i] = m_DemoAndTestDigitalIODriver.GetOutputChannelState( (byte)i);
            }
        }


        protected override List<Type> GetPersistationTypesInvolved()
        {
            // The persisted types are whatever the channel class reports.
            return IOchannel.GetTypesInvolved();
        }


        public static string RemotingName = "DigitalAndAnalogIOBroker.rem";

        /// <summary>
        /// Set by the constructor or lazily by Instance; it is shared by every caller in the
        /// process.
        /// </summary>
        private static DigitalAndAnalogIOBroker instance = null;
    }
}
