using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Valreren.Foundation.LogHandling;
using Valreren.Foundation.LogHandling.Sinks;
using Valreren.Foundation.Persistation.CustomSerializing;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Utilities;
using Valreren.Utilities.Remoting.Messaging;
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
        public void SyncTellsThePartners()
        {
            int told = 0;
            EventHandler partner = (s, e) => told++;
            ValrerenTime.SyncPartners += partner;
            try
            {
                ValrerenTime.SyncValrerenTime(DateTime.UtcNow);
                ValrerenTime.SetLMTOffset(TimeSpan.FromHours(1), "CET");
            }
            finally
            {
                ValrerenTime.SyncPartners -= partner;
            }
            Assert.Equal(2, told);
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
}
