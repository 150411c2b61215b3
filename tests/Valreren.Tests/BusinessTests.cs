using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using ALVITIA.VALREREN6.Install;
using JALBERIO.ValreRen.Options;
using Valreren.Business;
using Valreren.Business.Alarms;
using Valreren.Business.Broker;
using Valreren.Business.Interfaces;
using Valreren.Business.Slaves;
using Valreren.Business.Slaves.ControllerSpecific;
using Valreren.Business.Telegrams;
using Valreren.Domain.DataInterChange.RDCcommon;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.TelraVik;
using Valreren.Remoting.Configuration;
using Valreren.Utilities;
using Xunit;

namespace Valreren.Tests
{
    /// <summary>
    /// The container broker's list of recently deleted containers (Data\RecentlyDeletedContainers.dat):
    /// a container that comes back gets its last known location again, also after a restart.
    /// </summary>
    public class RecentlyDeletedContainersTests
    {
        private static readonly TimeSpan Hour = TimeSpan.FromHours(1);

        [Fact]
        public void DeletedContainerKeepsItsLocationOverARestartUntilItComesBack()
        {
            string file = Path.Combine(ProgramRunner.NewTempFolder(), "RecentlyDeletedContainers.dat");
            var list = new DeletedContainersList(TimeSpan.FromDays(7), Hour, file);
            list.AddContainer("MSKU1234565", "010203");
            list.TimeToKeep = TimeSpan.FromDays(7); // runs the maintenance pass that writes the file

            var afterRestart = new DeletedContainersList(TimeSpan.FromDays(7), Hour, file);

            Assert.Equal("010203", afterRestart.GetLastKnownLocationForContainer("MSKU1234565", true));
            Assert.Equal("", afterRestart.GetLastKnownLocationForContainer("MSKU1234565", false));
            Assert.Equal("", afterRestart.GetLastKnownLocationForContainer("UNKN0000000", false));
        }

        [Fact]
        public void EntriesOlderThanTheKeepTimeAreDroppedFromListAndFile()
        {
            string file = Path.Combine(ProgramRunner.NewTempFolder(), "RecentlyDeletedContainers.dat");
            var list = new DeletedContainersList(TimeSpan.FromDays(7), Hour, file);
            list.AddContainer("MSKU1234565", "010203");
            list.TimeToKeep = TimeSpan.FromDays(7);
            Assert.Single(File.ReadAllLines(file));

            System.Threading.Thread.Sleep(20);
            list.TimeToKeep = TimeSpan.FromMilliseconds(1);

            Assert.Empty(list.CurrentInList());
            Assert.Empty(File.ReadAllLines(file));
        }

        [Fact]
        public void AddingAContainerAgainKeepsOnlyItsNewestLocation()
        {
            string file = Path.Combine(ProgramRunner.NewTempFolder(), "RecentlyDeletedContainers.dat");
            var list = new DeletedContainersList(TimeSpan.FromDays(7), Hour, file);
            list.AddContainer("MSKU1234565", "010203");
            list.AddContainer("MSKU1234565", "040506");

            Assert.Equal("040506", list.CurrentInList().Single().LastKnownLocation);
        }

        [Fact]
        public void ALocationWithACommaComesBackWholeAfterARestartAndSoDoTheEntriesAfterIt()
        {
            string file = Path.Combine(ProgramRunner.NewTempFolder(), "RecentlyDeletedContainers.dat");
            var list = new DeletedContainersList(TimeSpan.FromDays(7), Hour, file);
            list.AddContainer("MSKU1234565", "Bay 01, Row 02");
            list.AddContainer("TGHU7654321", "040506");
            list.TimeToKeep = TimeSpan.FromDays(7);

            var afterRestart = new DeletedContainersList(TimeSpan.FromDays(7), Hour, file);

            Assert.Equal("Bay 01, Row 02", afterRestart.GetLastKnownLocationForContainer("MSKU1234565", false));
            Assert.Equal("040506", afterRestart.GetLastKnownLocationForContainer("TGHU7654321", false));
        }
    }

    /// <summary>
    /// Alarm priorities (Alarms\AlarmDefinitions.xml defaults, Data\TempPriorities.xml overrides):
    /// an operator's temporary priority for one owner's alarm is stored and comes back after a
    /// reload; setting it to the default again removes the override.
    /// </summary>
    public class AlarmPriorityTests
    {
        /// <summary>Gives the factory its folder before anything else loads it.</summary>
        private class FactoryFolder : AlarmParamsFactory
        {
            public static void Use(string folder) { SetFileNames(folder); }
        }

        [Fact]
        public void TemporaryPriorityOutlivesAReloadAndTheDefaultPriorityRemovesIt()
        {
            string folder = ProgramRunner.NewTempFolder();
            foreach (string file in Directory.GetFiles(Path.Combine(ProgramRunner.BinFolder(".."), "DataEngine", "files", "Alarms")))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            Directory.CreateDirectory(Path.Combine(folder, "Data"));
            FactoryFolder.Use(folder);
            Assert.True(AlarmParamsFactory.LoadFromDisk());

            var container = new AlarmOwner("MSKU1234565");
            var alarm = new AlarmKey(AlarmGroupEnum.System, 1);   // DefPrio 0, Important
            AlarmParamsFactory.SetTemporaryPriority(container, alarm, AlarmPriorityEnum.Normal);
            AlarmParamsFactory.StoreOnDisk();
            AlarmParamsFactory.ClearAllTemporaryPriorities();
            Assert.True(AlarmParamsFactory.LoadFromDisk());

            Assert.Equal(AlarmPriorityEnum.Normal, AlarmParamsFactory.GetTemporaryPriority(container.Id, alarm).EnumValue);
            Assert.Equal(AlarmPriorityEnum.Normal, AlarmParamsFactory.CreateAlarmParams(container, alarm).Priority.EnumValue);

            AlarmParamsFactory.SetTemporaryPriority(container, alarm, AlarmPriorityEnum.Important);
            Assert.Null(AlarmParamsFactory.GetTemporaryPriority(container.Id, alarm));
        }
    }

    /// <summary>
    /// One alarm and its owner's counters (Alarm with an AlarmOwner, as the brokers pair them for
    /// system alarms): it appears after its delay, is acknowledged and de-acknowledged, and once
    /// its condition is gone it stays until someone acknowledges it.
    /// </summary>
    public class AlarmAcknowledgeTests
    {
        private static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
                System.Threading.Thread.Sleep(20);
            Assert.True(condition());
        }

        [Fact]
        public void AcknowledgedAndDeAcknowledgedAlarmMovesBetweenTheOwnersCountsAndLeavesOnlyWhenAckedAndGone()
        {
            var owner = new AlarmOwner("System");
            var parameters = new AlarmParams(new AlarmKey(AlarmGroupEnum.System, 1), new AlarmPriority(AlarmPriorityEnum.Important),
                null, "Device Went Offline", new AlarmActionCategory(1), 0, "");
            var alarm = new Alarm(parameters, owner, TimeSpan.FromMilliseconds(10), TimeSpan.FromMilliseconds(10), AlarmCreator.VALREREN, "test");

            alarm.SetAlarmCondition();
            WaitFor(() => alarm.InAlarm);
            Assert.Equal(1, owner.UnackedAlarms);

            Assert.True(alarm.Acknowledge(new Person("operator")));
            Assert.Equal("operator", alarm.AckName);
            Assert.Equal((1, 0), (owner.AckedAlarms, owner.UnackedAlarms));
            Assert.False(alarm.Acknowledge(new Person("operator")));

            Assert.True(alarm.DeAcknowledge());
            Assert.Equal((0, 1), (owner.AckedAlarms, owner.UnackedAlarms));

            alarm.ClearAlarmCondition();
            WaitFor(() => !alarm.InAlarm_Filtered);
            Assert.True(alarm.InAlarm);   // gone, but not yet acknowledged

            Assert.True(alarm.Acknowledge(null));
            Assert.False(alarm.InAlarm);
            Assert.Equal((0, 0), (owner.AckedAlarms, owner.UnackedAlarms));
            Assert.Empty(owner.Alarms);
        }

        /// <summary>An alarm that comes again after it was acknowledged and withdrawn is a new, unacknowledged one.</summary>
        [Fact]
        public void AnAlarmThatComesAgainAfterItWasWithdrawnIsUnacknowledged()
        {
            var owner = new AlarmOwner("System");
            var parameters = new AlarmParams(new AlarmKey(AlarmGroupEnum.System, 1), new AlarmPriority(AlarmPriorityEnum.Important),
                null, "Device Went Offline", new AlarmActionCategory(1), 0, "");
            var alarm = new Alarm(parameters, owner, TimeSpan.FromMilliseconds(10), TimeSpan.FromMilliseconds(10), AlarmCreator.VALREREN, "test");
            alarm.SetAlarmCondition();
            WaitFor(() => alarm.InAlarm);
            Assert.True(alarm.Acknowledge(new Person("operator")));
            alarm.ClearAlarmCondition();
            WaitFor(() => !alarm.InAlarm);

            alarm.SetAlarmCondition();
            WaitFor(() => alarm.InAlarm);

            Assert.Equal((false, "", 0, 1), (alarm.IsAcked, alarm.AckName, owner.AckedAlarms, owner.UnackedAlarms));
            Assert.True(alarm.Acknowledge(new Person("supervisor")));
            Assert.Equal(("supervisor", 1, 0), (alarm.AckName, owner.AckedAlarms, owner.UnackedAlarms));
        }
    }

    /// <summary>
    /// The DataEngine's brokers in an application domain of their own, started and shut down as
    /// its Program does (without the PLS): its configuration (ports moved into 9600-9649), its
    /// files beside it, no licence (demo mode), a registry of its own whose container-log folder
    /// (where the event log lives too) is in the server folder. The tests ask it through the
    /// brokers as the server serves them.
    /// </summary>
    public class BrokerHost : MarshalByRefObject
    {
        private static int nextPort_ = 9600;
        private List<IBrokerBase> brokers_;

        /// <summary>A server folder: the built DataEngine with its own files, and these tests beside it.</summary>
        public static string NewServerFolder()
        {
            string folder = ProgramRunner.NewTempFolder();
            string engine = ProgramRunner.BinFolder("DataEngine");
            foreach (string file in Directory.GetFiles(engine).Where(f => !f.EndsWith(".txt"))
                .Concat(new[] { "Alarms", "Slaves" }.SelectMany(d => Directory.GetFiles(Path.Combine(engine, d), "*", SearchOption.AllDirectories))))
            {
                string target = Path.Combine(folder, file.Substring(engine.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            File.Copy(typeof(BrokerHost).Assembly.Location, Path.Combine(folder, Path.GetFileName(typeof(BrokerHost).Assembly.Location)));
            return folder;
        }

        /// <summary>Starts the brokers of the server folder in a new application domain, with more remoting settings if given.</summary>
        public static (AppDomain Domain, BrokerHost Host) Start(string folder, string remoting = "")
        {
            string configFile = Path.Combine(folder, "BrokerHost.config");
            File.WriteAllText(configFile, File.ReadAllText(Path.Combine(folder, "VALREREN6.DataEngine.exe.config"))
                .Replace("\"9500\"", "\"" + nextPort_++ + "\"").Replace("\"19501\"", "\"" + nextPort_++ + "\"").Replace("<channels>", remoting + "<channels>"));
            AppDomain domain = AppDomain.CreateDomain("Brokers" + nextPort_, null,
                new AppDomainSetup { ApplicationBase = folder + Path.DirectorySeparatorChar, ConfigurationFile = configFile });
            var host = (BrokerHost)domain.CreateInstanceAndUnwrap(typeof(BrokerHost).Assembly.FullName, typeof(BrokerHost).FullName);
            host.StartBrokers(folder);
            return (domain, host);
        }

        /// <summary>Program.Main's start: the licence (there is none), then every broker it names, in its order.</summary>
        public void StartBrokers(string folder)
        {
            // Mono reads where its registry is once a domain, at the first use: this domain gets
            // one of its own, and the rest of the process keeps its own.
            string registry = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(folder, "registry"));
            InstallationFolders.SetPath(Valreren6Apps.ContainerLogs, Path.Combine(folder, "Container log files"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
            OptionControl.Initialize(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Data\License.xml"));
            var names = (string[])Type.GetType("Valreren.DataEngine.Program, VALREREN6.DataEngine")
                .GetField("BrokerNames", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            brokers_ = new List<IBrokerBase>();
            foreach (string name in names)
            {
                var broker = (IBrokerBase)RemotingConfigBase.Instance.GetBroker(name);
                broker.Initialize();
                brokers_.Add(broker);
            }
            foreach (IBrokerBase broker in brokers_)
                broker.AllBrokersCreated();
            foreach (IBrokerBase broker in brokers_)
                broker.ReadyForClientConnect = true;
        }

        /// <summary>Program.Main's end.</summary>
        public void ShutDown()
        {
            foreach (IBrokerBase broker in brokers_)
            {
                broker.OnShutDown();
                broker.PersistToFile();
            }
        }

        private static T Broker<T>(string name)
        {
            return (T)RemotingConfigBase.Instance.GetBroker(name);
        }

        private static IReeferContainerBroker Containers { get { return Broker<IReeferContainerBroker>("ReeferContainerBroker"); } }

        private static IAlarmBroker Alarms { get { return Broker<IAlarmBroker>("AlarmBroker"); } }

        private static IReeferContainer Container(string containerID)
        {
            return Containers.GetAll().Single(c => c.ContainerID == containerID);
        }

        public string[] ContainerIDs()
        {
            return Containers.GetAll().Select(c => c.ContainerID).ToArray();
        }

        /// <summary>Sets the value as from the source given; whether it was taken, and whether it was refused for the RDC's sake.</summary>
        public (bool Accepted, bool RefusedForRdc) SetDataPoint(Guid container, ContainerDataPoint point, string value, UpdateSource origin)
        {
            bool refusedForRdc = false;
            bool accepted = Containers.SetContainerDataPoint(container, point, value, origin, DoubleTime.Now, ref refusedForRdc);
            return (accepted, refusedForRdc);
        }

        public Guid ContainerGuid(string containerID)
        {
            return Container(containerID).Id;
        }

        public object DataPointValue(Guid container, ContainerDataPoint point)
        {
            return Containers.GetByID(container).GetDataPointValue(point);
        }

        /// <summary>Raises an operator's alarm on the container; returns the alarm's id.</summary>
        public Guid RaiseUserAlarm(string containerID, string text)
        {
            Guid owner = Container(containerID).Id;
            Containers.UpdateUserAlarm(true, text, owner, 0, false, false, "operator");
            return Alarms.GetAll().Single(a => a.OwnerID == owner).Id;
        }

        /// <summary>The operators' alarms, as container and text.</summary>
        public string[] UserAlarms()
        {
            return Alarms.GetAll().Where(a => a.AlarmCreator == AlarmCreator.USER).Select(a => Containers.GetByID(a.OwnerID).ContainerID + ": " + a.AlarmText).ToArray();
        }

        /// <summary>Gives the alarm a temporary priority, then makes that its default; the alarm's priority after.</summary>
        public AlarmPriorityEnum SetTemporaryThenDefaultPriority(Guid id, AlarmPriorityEnum priority)
        {
            IAlarm alarm = Alarms.GetByID(id);
            Alarms.SetTemporaryPriority(alarm.OwnerID, alarm.Key, priority);
            Alarms.ChangeDefaultPriority(alarm.Key, priority);
            return Alarms.GetByID(id).Priority.EnumValue;
        }

        public void Acknowledge(Guid alarm, string user) { Alarms.AcknowledgeAlarm(alarm, new Person(user)); }

        public void Deacknowledge(Guid alarm, string user) { Alarms.DeacknowledgeAlarm(alarm, new Person(user)); }

        /// <summary>The alarm's acknowledgement, and its container's acknowledged and unacknowledged counts.</summary>
        public (bool IsAcked, string AckName, int Acked, int Unacked) AlarmState(Guid id)
        {
            IAlarm alarm = Alarms.GetByID(id);
            IReeferContainer owner = Containers.GetByID(alarm.OwnerID);
            return (alarm.IsAcked, alarm.IsAcked ? alarm.AckName : null, owner.AckedAlarms, owner.UnackedAlarms);
        }

        public void SubmitEvent(string description, string containerID)
        {
            Broker<IRcEventLogBroker>("RcEventLogBroker").RcSubmitEvent(new RcGeneralEvent(RcGeneralEvent.RcEventTypes.Other, description,
                "", "", "", RcGeneralEvent.RcEventScopes.Container, Guid.Empty, containerID, "", RcGeneralEvent.RcEventTriggers.ExternalEvent, "tests"));
        }

        /// <summary>The newest events of the site's log (or of the container's), as type, trigger and description.</summary>
        public string[] EventLog(string containerID = null)
        {
            var log = Broker<IRcEventLogBroker>("RcEventLogBroker");
            return (containerID == null ? log.GetFullRcEventLog(true, 100, 0) : log.GetContainerEventLog(containerID, true, "", 0))
                .Select(e => e.RcEventType + " " + e.TriggerID + ": " + e.RcEventDescription).ToArray();
        }

        public void ConfigureAutoDelete(bool enabled, TimeSpan delay, bool disregardUnackedAlarms)
        {
            Broker<ISystemSettingsBroker>("SystemSettingsBroker").ConfigureReeferAutoDelete(enabled, delay, disregardUnackedAlarms);
        }

        /// <summary>Sets a digital output of the I/O card through the I/O broker, as a client names it; whether it was taken, and the channel's state after.</summary>
        public (bool Accepted, bool State) SetDigitalOutput(byte channel, bool state)
        {
            var io = Broker<IDigitalAndAnalogIOBroker>("DigitalAndAnalogIOBroker");
            string module = Valreren.Domain.TechnicalServices.ActionsGeneral.IOtypeTags.Output.ToString();
            bool accepted = io.SetDigitalChannelIfAllowed(module, channel, state);
            return (accepted, io.GetAll().Single(c => c.ModuleID == module && c.ChannelNumber == channel).ChannelState);
        }

        /// <summary>
        /// The handler ControllerSequenceFactory gives for the command on the first container as a
        /// controller of the type given, and the first telegram it sends.
        /// </summary>
        public (string Handler, TelegramCommandType XmitType, int ReplyLength, byte[] Payload) CommandTelegram(ContainerAction action, ReeferControllerType controller)
        {
            var container = (ReeferContainer)Containers.GetAll().First();
            var command = new ContainerCommand(container, action, action.ToString(), "tests", false, Guid.NewGuid(), CommandRouting.VIA_RDC);
            ControllerSequenceHandlerBase handler = ControllerSequenceFactory.CreateSequenceHandler(SequenceType.Command, controller, container, command);
            handler.PrepareSequence();
            bool send;
            ContainerTelegramRequest telegram = handler.GetTelegramToSend(1, out send);
            return (handler.GetType().Name, telegram.XmitType, telegram.ReplyLength, telegram.Payload);
        }

        /// <summary>
        /// Runs the command on the first container as a controller of the type given, as the PLS runs
        /// a command sequence: every telegram answered with the reply type given. The command's state after.
        /// </summary>
        public CommandStatus RunCommand(ContainerAction action, ReeferControllerType controller, ReplyType answer)
        {
            var container = (ReeferContainer)Containers.GetAll().First();
            container.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerType, controller);
            var command = new ContainerCommand(container, action, action.ToString(), "tests", false, Guid.NewGuid(), CommandRouting.VIA_RDC);
            container.CurrentCommand = command;
            int count = container.PrepareNewSequence(SequenceType.Command);
            SequenceStatus status = SequenceStatus.Executing;
            for (int i = 1; i <= count && status != SequenceStatus.Completed; i++)
            {
                bool send;
                container.GetTelegramToSend(SequenceType.Command, i, out send);
                status = container.ResponseForTelegram(SequenceType.Command, new ContainerTelegramReply(container.ContainerID, answer, new byte[0], 0, 0));
            }
            return command.State;
        }

        /// <summary>Asks the statistics broker for the server time, as the monitor does, then for its statistics: their id.</summary>
        public Guid Statistics()
        {
            var statistics = Broker<IStatisticsBroker>("StatisticsBroker");
            statistics.GetServerTime();
            return statistics.GetAll().Single().Id;
        }

        /// <summary>A file of the server's Data folder.</summary>
        public string DataFile(string name)
        {
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name));
        }

        /// <summary>
        /// Gives the container a value its LGPRS modem sent, obsolete since, and a terminal connection lost an hour ago,
        /// then runs the auto-deletion once with a delay of a minute: the containers left.
        /// </summary>
        public string[] AutoDeleteAfterLgprsDataWentObsolete(string containerID)
        {
            var container = (ReeferContainer)ReeferContainerBroker.Instance.GetContainerFromContainerId(containerID);
            var hourAgo = new DoubleTime(DateTime.UtcNow.AddHours(-1), DateTime.Now.AddHours(-1));
            container.UpdateDatapointValue(ContainerDataPoint.Generic_General_IMEI, "356938035643809", UpdateSource.CMN, true, ErrorState.ValueObsolete, hourAgo);
            container.UpdateDatapointValue(ContainerDataPoint.TerminalConnectionLost, true, UpdateSource.System, false, ErrorState.OK, hourAgo);
            ConfigureAutoDelete(true, TimeSpan.FromMinutes(1), true);
            ReeferContainerBroker.Instance.AutodeleteContainers();
            return ContainerIDs();
        }

        /// <summary>
        /// Puts a predefined walk route over the plan's first three sockets, all in area 1, and the areas file given on the
        /// file server, then has the broker build and store its walk route: the stored route's areas and locations (null
        /// without a stored route).
        /// </summary>
        public (int[] Areas, string[] Locations, string[] Sockets) PredefinedWalkRoute(params string[] areasLines)
        {
            ContainerPlanModel.ContainerPlan plan = ContainerPlanBroker.Instance.GetContainerPlan();
            string[] sockets = plan.AllLocations.SelectMany(l => l.GetAllSockets()).Select(socket => socket.FullName)
                .Where(name => !string.IsNullOrEmpty(name)).Take(3).ToArray();
            FileServerBroker.ClientInstance.StoreFile("PredefinedWalkroute.txt", Encoding.ASCII.GetBytes(string.Join("\r\n", sockets.Select(socket => socket + "\t1"))));
            FileServerBroker.ClientInstance.StoreFile("PredefinedAreas.txt", Encoding.ASCII.GetBytes(string.Join("\r\n", areasLines)));
            ReeferContainerBroker.Instance.CreateAndStoreWalkRoute(plan, RDCwalkRoute.DefaultWalkRouteTypes.Default, null, RDCwalkRoute.DefaultWalkRouteFileName, true);
            RDCwalkRoute route = ReeferContainerBroker.Instance.GetWalkRoute(RDCwalkRoute.DefaultWalkRouteFileName);
            return (route?.AreasData.Areas.Select(area => area.ID).ToArray(), route?.SortedLocations.Keys.ToArray(), sockets);
        }

        /// <summary>Has the broker build the plan's walk route and store it under the name given: whether a route of that name is on the file server.</summary>
        public bool WalkRouteStoredAs(string fileName)
        {
            ReeferContainerBroker.Instance.CreateAndStoreWalkRoute(ContainerPlanBroker.Instance.GetContainerPlan(), RDCwalkRoute.DefaultWalkRouteTypes.Relative, null, fileName, true);
            return ReeferContainerBroker.Instance.GetWalkRoute(fileName) != null;
        }

        /// <summary>
        /// Begins the container's log snapshot and ends it under another name: the exception that End threw, and whether a
        /// whole snapshot from another thread got through within five seconds after.
        /// </summary>
        public (string Thrown, bool OtherThreadLogged) EndContainerLogUnderAnotherName(string containerID)
        {
            string thrown = null;
            ContainerLogFiles.BeginNewContainer(containerID, "");
            try { ContainerLogFiles.EndNewContainer(containerID + "X", false); }
            catch (Exception e) { thrown = e.GetType().Name; }
            var other = System.Threading.Tasks.Task.Run(() =>
            {
                ContainerLogFiles.BeginNewContainer(containerID, "");
                ContainerLogFiles.EndNewContainer(containerID, false);
            });
            return (thrown, other.Wait(5000));
        }

        public (bool Enabled, TimeSpan Delay, bool DisregardUnackedAlarms) AutoDelete()
        {
            ICleaningUpParams cleaning = Broker<ISystemSettingsBroker>("SystemSettingsBroker").GetAll().Single().CleaningUpParams;
            return (cleaning.AutoDeleteEnabled, cleaning.AutoDeleteDelay, cleaning.DisregardUnackedAlarms);
        }
    }

    /// <summary>
    /// The brokers' jobs, through the brokers as the DataEngine starts them in demo mode.
    /// </summary>
    public class BrokerTests
    {
        private static void WithServer(string folder, Action<BrokerHost> job, string remoting = "")
        {
            var (domain, host) = BrokerHost.Start(folder, remoting);
            try
            {
                job(host);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void WithNewServer(Action<BrokerHost> job, string remoting = "")
        {
            string folder = BrokerHost.NewServerFolder();
            WithServer(folder, job, remoting);
            Directory.Delete(folder, true);
        }

        /// <summary>Runs the job on a started server, shuts it down as the DataEngine does, and runs the check on it started again.</summary>
        private static void OverARestart(Action<BrokerHost> job, Action<BrokerHost> check)
        {
            string folder = BrokerHost.NewServerFolder();
            WithServer(folder, host => { job(host); host.ShutDown(); });
            WithServer(folder, check);
            Directory.Delete(folder, true);
        }

        /// <summary>The value once it meets the condition (events are written a moment after they are submitted).</summary>
        private static T Eventually<T>(Func<T> value, Func<T, bool> condition)
        {
            T result = value();
            for (int i = 0; i < 100 && !condition(result); i++)
            {
                Thread.Sleep(100);
                result = value();
            }
            return result;
        }

        [Fact]
        public void DemoContainersAppearInTheContainerList()
        {
            WithNewServer(host =>
            {
                string[] containers = host.ContainerIDs();
                Assert.NotEmpty(containers);
                Assert.All(containers, id => Assert.StartsWith("DEMO", id));
            });
        }

        [Fact]
        public void ADataPointSetByTheOperatorChangesTheContainerAndOutlivesARestart()
        {
            Guid container = Guid.Empty;
            const ContainerDataPoint setpoint = ContainerDataPoint.Generic_LoadData_Temperature;
            OverARestart(host =>
            {
                container = host.ContainerGuid(host.ContainerIDs().First());
                Assert.Equal((true, false), host.SetDataPoint(container, setpoint, "-18.5", UpdateSource.Operator));
                Assert.Equal(-18.5, host.DataPointValue(container, setpoint));
            }, host => Assert.Equal(-18.5, host.DataPointValue(container, setpoint)));
        }

        /// <summary>
        /// What the container broker does not take: a value for a container it does not know, a
        /// number that does not parse, and any change to a value an RDC has reported good.
        /// </summary>
        [Fact]
        public void DataPointsAreRefusedForUnknownContainersUnreadableNumbersAndValuesTheRdcHolds()
        {
            const ContainerDataPoint setpoint = ContainerDataPoint.Generic_LoadData_Temperature;
            WithNewServer(host =>
            {
                Guid container = host.ContainerGuid(host.ContainerIDs().First());
                Assert.Equal((false, false), host.SetDataPoint(Guid.NewGuid(), setpoint, "-18.5", UpdateSource.Operator));
                Assert.Equal((false, false), host.SetDataPoint(container, setpoint, "cold", UpdateSource.Operator));

                Assert.Equal((true, false), host.SetDataPoint(container, setpoint, "-20", UpdateSource.RDC_GOOD));
                Assert.Equal((false, true), host.SetDataPoint(container, setpoint, "-18.5", UpdateSource.Operator));
                Assert.Equal(-20.0, host.DataPointValue(container, setpoint));
            });
        }

        /// <summary>The server raises the operator's alarm on a container again when it starts with its stored containers.</summary>
        [Fact]
        public void AUserAlarmOutlivesARestart()
        {
            string container = null;
            OverARestart(host => host.RaiseUserAlarm(container = host.ContainerIDs().First(), "Door open"),
                host => Assert.Equal(new[] { container + ": Door open" }, host.UserAlarms()));
        }

        /// <summary>A temporary priority equal to the alarm's new default priority gives way to it.</summary>
        [Fact]
        public void AnAlarmsDefaultPriorityChangesToItsTemporaryPriority()
        {
            WithNewServer(host =>
            {
                Guid alarm = host.RaiseUserAlarm(host.ContainerIDs().First(), "Door open");
                Assert.Equal(AlarmPriorityEnum.Normal, host.SetTemporaryThenDefaultPriority(alarm, AlarmPriorityEnum.Normal));
            });
        }

        /// <summary>
        /// The container's event log tells of the alarm and of each change of its acknowledgement,
        /// with who made it; an acknowledgement that changes nothing is not told.
        /// </summary>
        [Fact]
        public void AnAlarmOnAContainerIsAcknowledgedAndDeacknowledged()
        {
            WithNewServer(host =>
            {
                string container = host.ContainerIDs().First();
                Guid alarm = host.RaiseUserAlarm(container, "Door open");
                Assert.Equal((false, null, 0, 1), host.AlarmState(alarm));

                host.Acknowledge(alarm, "operator");
                Assert.Equal((true, "operator", 1, 0), host.AlarmState(alarm));
                host.Acknowledge(alarm, "supervisor");

                host.Deacknowledge(alarm, "supervisor");
                Assert.Equal((false, null, 0, 1), host.AlarmState(alarm));
                Assert.Equal(new[] { "DeAcknowledge supervisor: Door open", "Acknowledge operator: Door open", "Alarm operator: Door open" },
                    Eventually(() => host.EventLog(container), log => log.Length >= 3));   // newest first
            });
        }

        /// <summary>
        /// A container log ended under another name than it was begun with is refused, and the next container is logged
        /// all the same.
        /// </summary>
        [Fact]
        public void AContainerLogEndedUnderAnotherNameIsRefusedAndTheNextIsLogged()
        {
            WithNewServer(host => Assert.Equal(("ArgumentException", true), host.EndContainerLogUnderAnotherName(host.ContainerIDs().First())));
        }

        [Fact]
        public void ASubmittedEventIsReadBackFromTheSiteAndContainerLogs()
        {
            WithNewServer(host =>
            {
                string container = host.ContainerIDs().First();
                host.SubmitEvent("Reefer inspected", container);
                Assert.Equal(new[] { "Other tests: Reefer inspected" }, Eventually(() => host.EventLog(container), log => log.Length > 0));
                Assert.Contains("Other tests: Reefer inspected", host.EventLog());
                Assert.Contains("Other External: VALREREN Data Engine started", host.EventLog());
            });
        }

        /// <summary>Without a licence the installer's test may switch the I/O card's outputs, but not the alarm panel's (3 to 6).</summary>
        [Fact]
        public void DigitalOutputsSwitchThroughTheIOBrokerButNotThoseOfTheAlarmPanel()
        {
            WithNewServer(host =>
            {
                Assert.Equal((true, true), host.SetDigitalOutput(7, true));
                Assert.Equal((true, false), host.SetDigitalOutput(7, false));
                Assert.Equal((false, false), host.SetDigitalOutput(4, true));
            });
        }

        /// <summary>
        /// Gree's defrost, as ControllerSupport.xml names its handler: the header and the RCD
        /// message type, then the controller's own frame, which the Gree handler's unpacking reads
        /// back as the defrost command with its data.
        /// </summary>
        [Fact]
        public void GreeStartDefrostResolvesToItsHandlerAndBuildsItsTelegram()
        {
            WithNewServer(host =>
            {
                var telegram = host.CommandTelegram(ContainerAction.StartDefrost, ReeferControllerType.Gree);
                Assert.Equal("ControllerSequenceHandler_Gree_StartDefrost", telegram.Handler);
                Assert.Equal((TelegramCommandType.Command, 22), (telegram.XmitType, telegram.ReplyLength));
                Assert.Equal(new[] { (byte)ValrerenTelegramHeader.RCD_DST_OR, (byte)RCDCommand.ModbusOverTCP }, telegram.Payload.Take(2));
                byte[] data = ControllerSequenceHandler_Gree.GetUnstuffedAndCRCCheckedDataPart(telegram.Payload.Skip(2).ToArray(), (byte)ControllerRequestType.StartDefrost);
                Assert.Equal(40 + 2, data.Length);   // the data and the CRC
                Assert.Equal((2, 2), (data[2], data[35]));
            });
        }

        /// <summary>
        /// A controller initialisation runs the controller's data poll; a controller type that
        /// ControllerSupport.xml gives no data-poll handler is polled as ISO, and the command ends with that poll.
        /// </summary>
        [Fact]
        public void InitialisingAControllerWithoutItsOwnDataPollEndsWithTheIsoPoll()
        {
            WithNewServer(host =>
                Assert.Equal(CommandStatus.FinishedOk, host.RunCommand(ContainerAction.InitialiseController, ReeferControllerType.Mitsubishi, ReplyType.Container)));
        }

        /// <summary>
        /// A Gree or Denso reply whose frame does not start at its first byte is read from where
        /// the frame starts: its data come back as a reply of the frame alone gives them.
        /// </summary>
        [Fact]
        public void GreeAndDensoRepliesAreReadFromWhereTheirFrameStarts()
        {
            byte[] data = { 0x00, 0x05, 0x2A };
            byte[] gree = new byte[] { 0x00 }.Concat(ControllerSequenceHandler_Gree.PackGreeTelegram(data, 150, 0)).ToArray();
            byte[] denso = new byte[] { 0x00 }.Concat(ControllerSequenceHandler_Denso.PackDensoTelegram(data, 150, 0)).ToArray();
            Assert.Equal(data, ControllerSequenceHandler_Gree.GetUnstuffedAndCRCCheckedDataPart(gree, 150)?.Take(data.Length));
            Assert.Equal(data, ControllerSequenceHandler_Denso.GetUnstuffedAndCRCCheckedDataPart(denso, 150)?.Take(data.Length));
        }

        /// <summary>
        /// The brokers outlive the remoting lease of an idle object (five minutes unless configured, here a second): the
        /// statistics served after a longer pause are the server's own.
        /// </summary>
        [Fact]
        public void TheStatisticsBrokerOutlivesTheRemotingLease()
        {
            WithNewServer(host =>
            {
                Guid statistics = host.Statistics();
                Thread.Sleep(3000);
                Assert.Equal(statistics, host.Statistics());
            }, "<lifetime leaseTime=\"1S\" renewOnCallTime=\"1S\" leaseManagerPollTime=\"1S\" />");
        }

        /// <summary>
        /// A container at a location is not one the auto-deletion takes for a tracked LGPRS unit, however long ago its
        /// terminal connection was lost.
        /// </summary>
        [Fact]
        public void AutoDeletionKeepsAContainerAtALocationWhoseLgprsDataWentObsolete()
        {
            WithNewServer(host =>
            {
                string container = host.ContainerIDs().First();
                Assert.Contains(container, host.AutoDeleteAfterLgprsDataWentObsolete(container));
            });
        }

        /// <summary>
        /// A predefined walk route is built from the file server's files, also where a line of the areas file holds only the
        /// area's number.
        /// </summary>
        [Fact]
        public void AWalkRouteIsBuiltFromThePredefinedFilesWithAnAreaGivenByItsNumberOnly()
        {
            WithNewServer(host =>
            {
                var route = host.PredefinedWalkRoute("1", "2\t002\t");
                Assert.Equal(new[] { 1, 2 }, route.Areas);
                Assert.Equal(route.Sockets.OrderBy(s => s), route.Locations.OrderBy(s => s));
            });
        }

        /// <summary>A walk route is stored under the name it is created with, not as the default walk route.</summary>
        [Fact]
        public void AWalkRouteIsStoredUnderTheNameGiven()
        {
            WithNewServer(host => Assert.True(host.WalkRouteStoredAs("QuayWalkRoute")));
        }

        [Fact]
        public void SettingsPersistToTheirFileAndLoadAgain()
        {
            OverARestart(host =>
            {
                host.ConfigureAutoDelete(true, TimeSpan.FromHours(5), true);
                Assert.Equal((true, TimeSpan.FromHours(5), true), host.AutoDelete());
            }, host =>
            {
                Assert.Contains("AutoDeleteDelay>PT5H</", host.DataFile("ISystemSettings.xml"));
                Assert.Equal((true, TimeSpan.FromHours(5), true), host.AutoDelete());
            });
        }
    }
}
