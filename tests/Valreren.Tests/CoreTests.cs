using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Valreren.Foundation.LogHandling;
using Valreren.Foundation.LogHandling.Sinks;
using Valreren.Foundation.Persistation.CustomSerializing;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Utilities;
using Valreren.Utilities.Remoting.Messaging;
using Valreren.Framework.Business.IBroker;
using Valreren.Remoting.Configuration;
using Valreren.Utilities.Collections;
using Valreren.Utilities.EventsAndDelegates;
using System.ComponentModel;
using System.Runtime.Remoting;
using ValrerenTimeHandling;
using Xunit;
using LogLevel = Valreren.Foundation.LogHandling.LogLevel;

namespace Valreren.Tests
{
    public class ValrerenTimeTests : IDisposable
    {
        // Every test leaves the clock unsynchronized, on this PC's clock and offset.
        public void Dispose()
        {
            ValrerenTime.SyncValrerenTime(DateTime.MinValue, TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow), ValrerenTime.c_TimeZoneNotDefined, TimeSpan.Zero, 0);
        }

        [Fact]
        public void UnsynchronizedClockRunsOnThisPcsClock()
        {
            ValrerenTime.SyncValrerenTime(DateTime.MinValue);

            Assert.InRange((ValrerenTime.UtcNow - DateTime.UtcNow).Duration(), TimeSpan.Zero, TimeSpan.FromSeconds(1));
        }

        [Fact]
        public void SyncedClockRunsOnFromTheSyncedTime()
        {
            DateTime synced = new DateTime(2020, 5, 1, 12, 0, 0, DateTimeKind.Utc);
            ValrerenTime.SyncValrerenTime(synced);
            Thread.Sleep(100);

            Assert.InRange(ValrerenTime.UtcNow - synced, TimeSpan.FromMilliseconds(80), TimeSpan.FromSeconds(5));
        }

        [Fact]
        public void LmtIsUtcPlusTheOffsetAndConvertsBack()
        {
            ValrerenTime.SyncValrerenTime(DateTime.UtcNow, TimeSpan.FromMinutes(-330), "India", TimeSpan.Zero, 0);

            DateTime utc = new DateTime(2021, 3, 4, 5, 6, 7, DateTimeKind.Utc);
            Assert.Equal(new DateTime(2021, 3, 3, 23, 36, 7), ValrerenTime.CalculateLmt(utc));
            Assert.Equal(utc, ValrerenTime.CalculateUtc(ValrerenTime.CalculateLmt(utc)));
            Assert.InRange(ValrerenTime.UtcNow - ValrerenTime.Now, TimeSpan.FromMinutes(330), TimeSpan.FromMinutes(330.1));
            Assert.Equal("India", ValrerenTime.CurrentTimeZoneName);
        }

        [Fact]
        public void LargeUtcChangeIsNewOnlyOncePerID()
        {
            int seenID = 0;
            TimeSpan delta = TimeSpan.Zero;
            ValrerenTime.SyncValrerenTime(DateTime.UtcNow, TimeSpan.Zero, null, TimeSpan.FromMinutes(-90), 7);

            Assert.True(ValrerenTime.IsLatestLargeUtcChangeNew(ref seenID, ref delta));
            Assert.Equal(7, seenID);
            Assert.Equal(TimeSpan.FromMinutes(-90), delta);
            Assert.False(ValrerenTime.IsLatestLargeUtcChangeNew(ref seenID, ref delta));
        }

        [Fact]
        public void AnUnsetPcClockIsNoLargeUtcChange()
        {
            int seenID = ValrerenTime.LargeUtcChangeUniqueID;
            TimeSpan delta = TimeSpan.Zero;

            ValrerenTime.CheckForUtcChange(TimeSpan.FromSeconds(60));
            Thread.Sleep(300);
            TimeSpan step = ValrerenTime.CheckForUtcChange(TimeSpan.FromSeconds(60));

            Assert.InRange(step.Duration(), TimeSpan.Zero, TimeSpan.FromMilliseconds(100));
            Assert.False(ValrerenTime.IsLatestLargeUtcChangeNew(ref seenID, ref delta));
        }

        [Fact]
        public void SyncTellsThePartners()
        {
            int told = 0;
            EventHandler partner = (s, e) => told++;
            ValrerenTime.SyncPartners += partner;
            try
            {
                ValrerenTime.SyncValrerenTime(DateTime.UtcNow);
                ValrerenTime.LMTOffset = TimeSpan.FromHours(1);
                ValrerenTime.CurrentTimeZoneName = "CET";
            }
            finally
            {
                ValrerenTime.SyncPartners -= partner;
            }
            Assert.Equal(3, told);
        }

        [Fact]
        public void TimeStampReportsTheFirstReadingOnANewUtcDate()
        {
            int changes = 0;
            DummyEventHandler handler = (s, e) => changes++;
            ValrerenTime.SyncValrerenTime(new DateTime(2022, 1, 1, 23, 59, 59, 800, DateTimeKind.Utc));
            TimeStamp.Now.ToString();
            TimeStamp.UTCDateChanged += handler;
            try
            {
                TimeStamp.Now.ToString();
                Assert.Equal(0, changes);
                Thread.Sleep(300);
                Assert.Equal(new DateTime(2022, 1, 2), TimeStamp.Now.UTC.Date);
                TimeStamp.Now.ToString();
            }
            finally
            {
                TimeStamp.UTCDateChanged -= handler;
            }
            Assert.Equal(1, changes);
        }
    }

    public class LogSinkTests
    {
        // The sinks split paths at '\', as on Windows; MONO_IOMAP maps them here.
        private static string WindowsPath(string path)
        {
            return path.Replace('/', '\\');
        }

        private static string TodaysFile(string folder, string name)
        {
            return Path.Combine(folder, "Term" + ValrerenTime.Now.ToString("yyyyMMdd") + "." + name);
        }

        [Fact]
        public void FilePerDateSinkWritesTodaysFileFromItsThresholdUp()
        {
            string folder = ProgramRunner.NewTempFolder();
            var sink = new FilePerDateSink(WindowsPath(Path.Combine(folder, "app.log")), 7, LogLevel.Warning);

            sink.WriteLog("below", "Comspec", LogLevel.Info);
            sink.WriteLog("reached", "Comspec", LogLevel.Warning);
            sink.WriteLog("above", null, LogLevel.Error);

            string text = File.ReadAllText(TodaysFile(folder, "app.log"));
            Assert.DoesNotContain("below", text);
            Assert.Contains("Comspec" + Environment.NewLine + "reached" + Environment.NewLine + "---------", text);
            Assert.Contains("above", text);
        }

        [Fact]
        public void FilePerDateSinkPurgesOldLogFilesWhenADaysFileIsBegun()
        {
            string folder = ProgramRunner.NewTempFolder();
            File.WriteAllText(Path.Combine(folder, "old.log"), "");
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "");
            Thread.Sleep(50);
            var sink = new FilePerDateSink(WindowsPath(Path.Combine(folder, "app.log")), 0, LogLevel.Debug);

            sink.WriteLog("first", "", LogLevel.Debug);
            Assert.False(File.Exists(Path.Combine(folder, "old.log")));
            Assert.True(File.Exists(Path.Combine(folder, "notes.txt")));

            File.WriteAllText(Path.Combine(folder, "later.log"), "");
            Thread.Sleep(50);
            sink.WriteLog("second", "", LogLevel.Debug);
            Assert.True(File.Exists(Path.Combine(folder, "later.log")));
        }

        [Fact]
        public void RollingFileSinkKeepsTheSecondHalfOnceFull()
        {
            string file = Path.Combine(ProgramRunner.NewTempFolder(), "roll.log");
            File.WriteAllText(file, new string('a', 500) + new string('b', 500));
            var sink = new RollingFileSink(file, 1000, LogLevel.Debug);

            sink.WriteLog("entry", "PLS", LogLevel.Error);

            string text = File.ReadAllText(file);
            Assert.StartsWith(new string('b', 500) + Environment.NewLine + "-----", text);
            Assert.EndsWith("PLS" + Environment.NewLine + "-----------------------------------------" + Environment.NewLine + "entry", text);
        }

        [Fact]
        public void UniLogWritesToEverySinkUnderTheSourcesName()
        {
            string folder = ProgramRunner.NewTempFolder();
            string rolling = Path.Combine(folder, "all.log");
            UniLog.Sinks.Clear();
            UniLog.Sinks.Add(new RollingFileSink(rolling, 100000, LogLevel.Debug));
            UniLog.SpecialSink = new SimpleFilePerDateSink(WindowsPath(Path.Combine(folder, "log")), 7, LogLevel.Error);
            try
            {
                UniLog.Write("Terminal settings", "changed", LogLevel.Warning);
                UniLog.Write(null, "failed", LogLevel.Error);
            }
            finally
            {
                UniLog.Sinks.Clear();
                UniLog.SpecialSink = null;
            }

            string all = File.ReadAllText(rolling);
            Assert.Contains("Terminal settings" + Environment.NewLine + "-----------------------------------------" + Environment.NewLine + "changed", all);
            Assert.Contains("failed", all);
            string special = File.ReadAllText(TodaysFile(folder, "log"));
            Assert.DoesNotContain("changed", special);
            Assert.Contains("failed", special);
        }

        [Fact]
        public void SimpleLogAppendsUnderItsOwnersNameOrStartsAfresh()
        {
            var owned = new SimpleLog(new LogSinkTests());
            owned.Log("one");
            owned.Log("two");
            Assert.Equal("LogSinkTests.log", Path.GetFileName(owned.FileName));
            string[] lines = File.ReadAllLines(owned.FileName);
            Assert.EndsWith(" one", lines[lines.Length - 2]);
            Assert.EndsWith(" two", lines[lines.Length - 1]);

            new SimpleLog("LogSinkTests", false).Log("three");
            Assert.Single(File.ReadAllLines(owned.FileName));
        }
    }

    public class TcpMessagingTests
    {
        private static T WaitFor<T>(List<T> received) where T : class
        {
            for (int i = 0; i < 100 && received.Count == 0; i++)
                Thread.Sleep(50);
            lock (received)
                return received.FirstOrDefault();
        }

        [Fact]
        public void ServerSendsAChangeToTheClientsHandler()
        {
            using (var server = new TcpMessagingServer(19101))
            using (var client = new TcpMessagingClient("127.0.0.1", 19101, true))
            {
                var received = new List<PropagateChangesEventArgs>();
                client.AddHandler<PropagateChangesEventArgs>((s, e) => { lock (received) received.Add(e); });
                client.Connect();
                for (int i = 0; i < 100 && server.ConnectionCount == 0; i++)
                    Thread.Sleep(20);

                Guid id = Guid.NewGuid();
                server.Send(new PropagateChangesEventArgs("IReeferContainer", id, typeof(string).GetMethod("Trim", Type.EmptyTypes), 4.5, "x"));

                PropagateChangesEventArgs e = WaitFor(received);
                Assert.NotNull(e);
                Assert.Equal("IReeferContainer", e.PrimaryClientInterfaceName);
                Assert.Equal("Trim", e.Method.Name);
                Assert.Equal(new object[] { 4.5, "x" }, e.Args);
            }
        }

        [Fact]
        public void ChangesMadeInAScopeReachTheClientAsOneBatch()
        {
            using (var server = new TcpMessagingServer(19104))
            using (var client = new TcpMessagingClient("127.0.0.1", 19104, true))
            {
                var received = new List<PropagateCachedChangesEventArgs>();
                client.AddHandler<PropagateCachedChangesEventArgs>((s, e) => { lock (received) received.Add(e); });
                client.Connect();
                for (int i = 0; i < 100 && server.ConnectionCount == 0; i++)
                    Thread.Sleep(20);
                var method = typeof(string).GetMethod("Trim", Type.EmptyTypes);
                Guid id = Guid.NewGuid();
                Action<PropagateCachedChangesEventArgs> send = batch => { if (batch.HasEvents) server.Send(batch); };

                Valreren.Utilities.Transactions.ScopeHelper.EnterScope(() =>
                {
                    Valreren.Utilities.Transactions.Scope<PropagateCachedChangesEventArgs>.Current.Add(new PropagateChangesEventArgs("IReeferContainer", id, method, -18.0));
                    Valreren.Utilities.Transactions.ScopeHelper.EnterScope(() =>
                        Valreren.Utilities.Transactions.Scope<PropagateCachedChangesEventArgs>.Current.Add(new PropagateChangesEventArgs("IReeferContainer", id, method, 5.5)),
                        send, true);
                }, send, true);
                Assert.Null(Valreren.Utilities.Transactions.Scope<PropagateCachedChangesEventArgs>.Current);

                PropagateCachedChangesEventArgs batchReceived = WaitFor(received);
                Thread.Sleep(100);
                Assert.Single(received);
                Assert.Equal(new object[] { -18.0, 5.5 }, batchReceived.EventArgs.Select(e => e.Args[0]).ToArray());
                Assert.All(batchReceived.EventArgs, e => Assert.Equal(id, e.Id));
            }
        }

        [Fact]
        public void AClientThatTakesNoMessagesIsDroppedAndDoesNotHoldUpTheOthers()
        {
            using (var server = new TcpMessagingServer(19105))
            using (var silent = new TcpClient { ReceiveBufferSize = 4096 })
            using (var client = new TcpMessagingClient("127.0.0.1", 19105, true))
            {
                var serverSaw = new List<ConnectionStatusChangedEventArgs>();
                server.ConnectionStatusChanged += (s, e) => { lock (serverSaw) serverSaw.Add(e); };
                var received = new List<PropagateChangesEventArgs>();
                client.AddHandler<PropagateChangesEventArgs>((s, e) => { lock (received) received.Add(e); });
                silent.Connect("127.0.0.1", 19105);
                client.Connect();
                for (int i = 0; i < 100 && server.ConnectionCount < 2; i++)
                    Thread.Sleep(20);

                // Changes go out until the silent client's buffers are full and it is dropped, then one more.
                var method = typeof(string).GetMethod("Trim", Type.EmptyTypes);
                Guid last = Guid.NewGuid();
                Task sending = Task.Run(() =>
                {
                    while (server.ConnectionCount == 2)
                        server.Send(new PropagateChangesEventArgs("IReeferContainer", Guid.NewGuid(), method, new string('x', 100000)));
                    server.Send(new PropagateChangesEventArgs("IReeferContainer", last, method, "last"));
                });

                Assert.True(sending.Wait(60000), "The sends wait on the client that takes no messages");
                Assert.Equal(ConnectionStatus.Lost, serverSaw.Last().Status);
                Func<bool> gotLast = () => { lock (received) return received.Any(e => e.Id == last); };
                for (int i = 0; i < 200 && !gotLast(); i++)
                    Thread.Sleep(50);
                Assert.True(gotLast());
            }
        }

        [Fact]
        public void EachSideReportsTheOthersComingAndGoing()
        {
            using (var server = new TcpMessagingServer(19102))
            {
                var serverSaw = new List<ConnectionStatusChangedEventArgs>();
                server.ConnectionStatusChanged += (s, e) => { lock (serverSaw) serverSaw.Add(e); };

                var client = new TcpMessagingClient("localhost", 19102, true);
                client.Connect();
                Assert.Equal(ConnectionStatus.Connected, WaitFor(serverSaw).Status);
                Assert.Equal("127.0.0.1", serverSaw[0].ClientIP);

                client.Disconnect();
                for (int i = 0; i < 100 && serverSaw.Count < 2; i++)
                    Thread.Sleep(50);
                Assert.Equal(ConnectionStatus.Disconnected, serverSaw[1].Status);
                Assert.Equal(0, serverSaw[1].ConnectionCount);

                var clientSaw = new List<ConnectionStatusChangedEventArgs>();
                client.ConnectionStatusChanged += (s, e) => { lock (clientSaw) clientSaw.Add(e); };
                client.Connect();
                for (int i = 0; i < 100 && server.ConnectionCount == 0; i++)
                    Thread.Sleep(20);
                server.Dispose();
                for (int i = 0; i < 100 && clientSaw.Count < 2; i++)
                    Thread.Sleep(50);
                Assert.Equal(ConnectionStatus.Lost, clientSaw[1].Status);
                Assert.False(client.IsConnected);
            }
        }
    }

    public class CustomXmlTests
    {
        [Serializable]
        public class Node
        {
            public string Name;
            public double Value;
            public DateTime When;
            public DayOfWeek Day;
            public Node Next;
            public Dictionary<string, int> Counts = new Dictionary<string, int>();
            [NonSerialized] public string Cache;
        }

        private class KeepTypes : CustomXmlDeserializer.ITypeConverter
        {
            public readonly List<string> Asked = new List<string>();

            public void ProcessType(ref string assemblyFullName, ref string typeFullName)
            {
                Asked.Add(typeFullName);
            }
        }

        [Fact]
        public void GraphComesBackWithItsValuesReferencesAndDictionaries()
        {
            var a = new Node { Name = "a", Value = 0.1, When = new DateTime(2020, 2, 29, 13, 0, 0, DateTimeKind.Utc), Day = DayOfWeek.Friday, Cache = "x" };
            var b = new Node { Name = "b", Next = a };
            a.Next = b;
            a.Counts["reefers"] = 12;
            var list = new System.Collections.ArrayList { a, b, a };

            var converter = new KeepTypes();
            var back = (System.Collections.ArrayList)CustomXmlDeserializer.Deserialize(
                CustomXmlSerializer.Serialize(list, 1, "ValrerenData").OuterXml, 1, converter);

            var a2 = (Node)back[0];
            Assert.Equal(3, back.Count);
            Assert.Same(a2, back[2]);
            Assert.Same(a2, ((Node)back[1]).Next);
            Assert.Same(back[1], a2.Next);
            Assert.Equal(0.1, a2.Value);
            Assert.Equal(a.When, a2.When);
            Assert.Equal(DateTimeKind.Utc, a2.When.Kind);
            Assert.Equal(DayOfWeek.Friday, a2.Day);
            Assert.Equal(12, a2.Counts["reefers"]);
            Assert.Null(a2.Cache);
            Assert.Contains(typeof(Node).FullName, converter.Asked);
        }
    }
    public class EventManagerTests
    {
        // The client notification port comes from the config file of its application domain.
        private const string Config = "<?xml version=\"1.0\"?><configuration><appSettings><add key=\"ClientNotificationPort\" value=\"19103\" /></appSettings></configuration>";

        // Runs the client in its own application domain, whose config file the test writes.
        public class Client : MarshalByRefObject
        {
            // The client's remoting configuration for the test: the server is this machine.
            private class LoopbackConfig : RemotingConfigBase
            {
                public override string Type { get { return "Loopback"; } }
                protected override void InternalConfigure() { }
                protected override string GetBrokerUrl(TypeEntry entry) { return null; }
                protected override Type GetBrokerType(TypeEntry entry) { return null; }
            }

            // A client-side broker sink for reefer containers.
            private class ContainerSink : IBrokerEvents
            {
                public readonly List<PropagateChangesEventArgs> Changes = new List<PropagateChangesEventArgs>();
                public void OnDataIsDirty(BusinessObjectEventArgs e) { }
                public void PropagateChangesHandler(object sender, PropagateChangesEventArgs e) { lock (Changes) Changes.Add(e); }
                public void PropagateCachedChangesHandler(object sender, PropagateCachedChangesEventArgs e) { }
                public void BusinessObjectAddedHandler(object sender, ItemAddedEventArgs e) { }
                public void BusinessObjectRemovedHandler(object sender, ItemRemovedEventArgs e) { }
                public ISynchronizeInvoke SynchronizeInvoke { get { return null; } }
                public void InvokeSyncedDelegate(Delegate handler, params object[] args) { }
                public IEnumerable<string> BusinessObjectTypes { get { return new[] { "IReeferContainer" }; } }
                public bool IsInScope { get { return false; } }
                public IList<PropagateChangesEventArgs> CachedPropagateChangesEventArgs { get { return new List<PropagateChangesEventArgs>(); } }
            }

            private readonly List<string> seen_ = new List<string>();

            private void Lost(object sender, LostConnectionToServerEventArgs e)
            {
                lock (seen_) seen_.Add("lost " + e.ServerName);
            }

            private void Connected(object sender, ConnectedToServerEventArgs e)
            {
                lock (seen_) seen_.Add("connected " + e.ServerName);
            }

            private static void WaitUntil(Func<bool> condition)
            {
                for (int i = 0; i < 100 && !condition(); i++)
                    Thread.Sleep(50);
            }

            /// <summary>
            /// What the client saw: changes handed to the sink, then the link's ups and downs.
            /// </summary>
            public string[] SeeChangesAndServerRestart()
            {
                new LoopbackConfig();
                var server = new TcpMessagingServer(19103);
                var sink = new ContainerSink();
                EventManager.Instance.AddBrokerSink(sink);
                EventManager.Instance.AddInternalEventHandler<LostConnectionToServerEventArgs>(Lost);
                EventManager.Instance.AddInternalEventHandler<ConnectedToServerEventArgs>(Connected);
                try
                {
                    EventManager.Instance.Connect();
                    WaitUntil(() => server.ConnectionCount > 0);
                    var method = typeof(string).GetMethod("Trim", Type.EmptyTypes);
                    server.Send(new PropagateChangesEventArgs("IAlarm", Guid.NewGuid(), method));
                    server.Send(new PropagateChangesEventArgs("IReeferContainer", Guid.NewGuid(), method, -18.5));
                    WaitUntil(() => sink.Changes.Count > 0);
                    Thread.Sleep(100);
                    lock (sink.Changes)
                        foreach (var change in sink.Changes)
                            seen_.Add(change.PrimaryClientInterfaceName + " " + change.Args[0]);

                    server.Dispose();
                    WaitUntil(() => seen_.Count == 3);
                    server = new TcpMessagingServer(19103);
                    WaitUntil(() => EventManager.Instance.IsConnected && seen_.Count == 4);
                    return seen_.ToArray();
                }
                finally
                {
                    EventManager.Instance.Disconnect();
                    server.Dispose();
                }
            }
        }

        [Fact]
        public void ServerChangesReachTheSinksOfTheirBusinessTypeAndTheLinkIsRestored()
        {
            string config = Path.Combine(ProgramRunner.NewTempFolder(), "client.config");
            File.WriteAllText(config, Config);
            AppDomain domain = AppDomain.CreateDomain("EventManager", null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                var client = (Client)domain.CreateInstanceAndUnwrap(typeof(Client).Assembly.FullName, typeof(Client).FullName);

                Assert.Equal(new[] { "connected localhost", "IReeferContainer -18.5", "lost localhost", "connected localhost" },
                    client.SeeChangesAndServerRestart());
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }

    public class BusinessObjectListTests
    {
        [Fact]
        public void AddNewTakesTheObjectAHandlerSupplies()
        {
            var list = new BusinessObjectList<IReeferContainer>();
            var container = new Valreren.Business.Slaves.ReeferContainer("UNKN0000002");
            list.AddingNew += (s, e) => e.NewObject = container;

            Assert.Same(container, list.AddNew());
            Assert.True(list.Contains(container.Id));
        }

        [Fact]
        public void TrackedPositionsFollowTheListOrder()
        {
            var list = new BusinessObjectList<IReeferContainer>();
            list.TrackListPositions(true);
            var first = new Valreren.Business.Slaves.ReeferContainer("UNKN0000003");
            var second = new Valreren.Business.Slaves.ReeferContainer("UNKN0000004");
            list.Add(first);
            list.Insert(0, second);

            Assert.Equal(new[] { 0, 1 }, new[] { second.IndexInList, first.IndexInList });
        }

        [Fact]
        public void ADeserializedListTakesNewItems()
        {
            var list = new BusinessObjectList<IReeferContainer>();
            list.Add(new Valreren.Business.Slaves.ReeferContainer("UNKN0000005"));
            var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            var stream = new MemoryStream();
            formatter.Serialize(stream, list);
            stream.Position = 0;
            var copy = (BusinessObjectList<IReeferContainer>)formatter.Deserialize(stream);

            copy.Add(new Valreren.Business.Slaves.ReeferContainer("UNKN0000006"));
            Assert.Equal(2, copy.Count);
        }
    }

    public class OptionControlTests
    {
        [Fact]
        public void WithoutALicenceFileTheProgramRunsInDemoMode()
        {
            string missing = Path.Combine(ProgramRunner.NewTempFolder(), "Data", "License.xml");

            Assert.False(JALBERIO.ValreRen.Options.OptionControl.Initialize(missing));
            Assert.False(JALBERIO.ValreRen.Options.OptionControl.LicenseFileOK());
            Assert.False(JALBERIO.ValreRen.Options.OptionControl.OptionEnabled(Valreren.Utilities.ConfigOptions.RDC));
            Assert.False(JALBERIO.ValreRen.Options.OptionControl.IsSYSALIX);
        }
    }
    public class TextLogTests : IDisposable
    {
        private readonly string folder_ = ProgramRunner.NewTempFolder();

        public TextLogTests()
        {
            DebugLog.BaseDir = folder_.Replace('/', '\\') + "\\";
        }

        public void Dispose()
        {
            DebugLog.BaseDir = "";
            ValrerenTime.SyncValrerenTime(DateTime.MinValue);
        }

        [Fact]
        public void ProgramErrorsAreMarkedAndCopiedToTheErrorLog()
        {
            var log = new TextLog("PLSComTest");

            log.WriteToLog("no answer from PLS", true, Valreren.Framework.Utilities.LogLevel.ProgramError);
            log.WriteToLog("polling", false, Valreren.Framework.Utilities.LogLevel.Normal);

            Assert.Contains(" >>!<< no answer from PLS", log.GetLogText());
            Assert.DoesNotContain("polling", log.GetLogText());
            Assert.Contains("PLSComTest: no answer from PLS", TextLog.ErrorLog);
            string file = File.ReadAllText(Path.Combine(folder_, "PLSComTest.txt"));
            Assert.Contains("no answer from PLS", file);
            Assert.Contains("polling", file);
        }

        [Fact]
        public void ANewUtcDateMovesTheDaysFileAside()
        {
            ValrerenTime.SyncValrerenTime(new DateTime(2023, 6, 30, 23, 59, 59, 700, DateTimeKind.Utc));
            TimeStamp.Now.ToString();
            var log = new TextLog("RollTest");
            log.WriteToLog("yesterday", false, Valreren.Framework.Utilities.LogLevel.Normal);

            Thread.Sleep(400);
            log.WriteToLog("today", false, Valreren.Framework.Utilities.LogLevel.Normal);

            string moved = File.ReadAllText(Path.Combine(folder_, "DebugLogs", "1_Days_RollTest.txt"));
            string current = File.ReadAllText(Path.Combine(folder_, "RollTest.txt"));
            Assert.Contains("yesterday", moved);
            Assert.DoesNotContain("today", moved);
            Assert.Contains("Continuing Log", current);
            Assert.Contains("today", current);
        }
    }
}
