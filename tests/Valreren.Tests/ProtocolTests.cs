using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Valreren.Business.Interfaces;
using Valreren.Business.Telegrams;
using Valreren.Domain.Protocol.Comspec;
using Valreren.Domain.Protocol.Comspec.Messages;
using Valreren.Domain.Protocol.Comspec.Messages.Fragments;
using Valreren.Domain.Protocol.IMessages;
using Valreren.Domain.TechnicalServices.DataInterchange;
using Valreren.Domain.TechnicalServices.DataInterchange.Configuration;
using Valreren.Domain.TechnicalServices.DataInterchange.Messages;
using Valreren.Framework.AsyncSockets;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.TelraVik;
using Valreren.Framework.TelraVik.Events;
using Valreren.Framework.TelraVik.Orders;
using Xunit;

namespace Valreren.Tests
{
    /// <summary>PLS telegrams (Valreren.Framework.TelraVik) as the business layer builds and reads them.</summary>
    public class TelegramTests
    {
        [Fact]
        public void OrdersBuiltUnderTheBusinessNamesDecodeToTheSameFields()
        {
            // As ReeferContainerBroker.PlugStatusAndPlsEvents answers QuerySlaveTelegram with the sequence handlers' C0 request.
            var request = new ContainerTelegramRequest(TelegramCommandType.Get_Data, new TimeSpan(0, 0, 2), 59, RCDCommand.RCD_NONSTD_REMOTE, "?C0");
            var slaveTelegram = new ValrerenOrderTelegram_SlaveTelegram("ABCU1234567", true, SequenceType.Polling,
                request.XmitType, request.InteractDelay, request.ReplyLength, request.Payload);
            byte[] payload = new byte[] { (byte)RCDCommand.RCD_NONSTD_REMOTE, (byte)'?', (byte)'C', (byte)'0' };

            var decoded = (ValrerenOrderTelegram_SlaveTelegram)ValrerenOrderTelegram.FromBytes(slaveTelegram.Bytes());

            Assert.Equal("ABCU1234567", decoded.ContID);
            Assert.True(decoded.SendTelegram);
            Assert.Equal(SequenceType.Polling, decoded.SequenceType);
            Assert.Equal(TelegramCommandType.Get_Data, decoded.XmitType);
            Assert.Equal(20, decoded.InteractiveDelay);
            Assert.Equal(59, decoded.ReplyLength);
            Assert.Equal(payload, decoded.Payload());

            var result = (ValrerenOrderTelegram_SequenceResult)ValrerenOrderTelegram.FromBytes(
                new ValrerenOrderTelegram_SequenceResult("ABCU1234567", SequenceType.UnRenameContainer, SequenceStatus.Completed).Bytes());
            Assert.Equal(SequenceType.UnRenameContainer, result.Sequence);
            Assert.Equal(SequenceStatus.Completed, result.Status);

            // The setup orders PLSInterface sends after the PLS's hello.
            var settings = (ValrerenOrderTelegram_Settings)ValrerenOrderTelegram.FromBytes(
                new ValrerenOrderTelegram_Settings(true, UseOfQLToDiscoverSlavesSettings.QLGroupIfReceived, false, false, TimeSpan.FromSeconds(10)).Bytes());
            Assert.Equal(UseOfQLToDiscoverSlavesSettings.QLGroupIfReceived, settings.UseQLToDiscoverSlaves);
            Assert.Equal(TimeSpan.FromSeconds(10), settings.MasterMinOnlineTime);

            var network = (ValrerenOrderTelegram_AddNetwork)ValrerenOrderTelegram.FromBytes(
                new ValrerenOrderTelegram_AddNetwork(NetworkTransmissionType.TCP_IP, 21, new byte[] { 127, 0, 0, 1 }, 12001, 125, 1016, 4, 19200, new byte[128]).Bytes());
            Assert.Equal(NetworkTransmissionType.RS2Lan, network.TransmissionType);
            Assert.Equal(21, network.Network);
            Assert.Equal(new byte[] { 127, 0, 0, 1 }, network.IP);
            Assert.Equal(12001, network.Port);

            var debug = (ValrerenOrderTelegram_DebugRequest)ValrerenOrderTelegram.FromBytes(
                new ValrerenOrderTelegram_DebugRequest(DebugCommand.PollSlaveNode) { ContainerID = "ABCU1234567", NetworkNo = 2, NodeNo = 7 }.Bytes());
            Assert.Equal(DebugCommand.PollSlave, debug.Command);
            Assert.Equal("ABCU1234567", debug.ContainerID);
        }

        [Fact]
        public void SlaveDeleteOfAShortContainerIDKeepsItsDeleteFromMasterFlag()
        {
            // As ReeferContainerBroker.RemoveItem sends it for a container whose ID is shorter than eleven characters.
            var delete = (ValrerenOrderTelegram_SlaveDelete)ValrerenOrderTelegram.FromBytes(
                new ValrerenOrderTelegram_SlaveDelete("ABCU123", true).Bytes());
            Assert.True(delete.DeleteFromMasterToo);
            Assert.Equal("ABCU1230000", delete.ContID);
        }

        [Fact]
        public void AddNetworkOrderCarriesAPortAbove32767()
        {
            // The order keeps its port in an Int16, so port 40000 is held as -25536.
            var network = (ValrerenOrderTelegram_AddNetwork)ValrerenOrderTelegram.FromBytes(
                new ValrerenOrderTelegram_AddNetwork(NetworkTransmissionType.TCP_IP, 21, new byte[] { 127, 0, 0, 1 }, unchecked((short)40000), 125, 1016, 4, 19200, new byte[128]).Bytes());
            Assert.Equal(40000, (ushort)network.Port);
        }

        [Fact]
        public void EventsDecodeUnderTheTypesPlsInterfaceSwitchesOn()
        {
            var hello = ValrerenEventTelegram.FromBytes(new ValrerenEventTelegram_Ready(true).Bytes());
            Assert.Equal(ValrerenEventTelegramType.IncomingMessageFromPLS, hello.TelegramType);

            var fromSlave = new ValrerenEventTelegram_FromSlave("ABCU1234567", ReplyType.Valid, SequenceType.Standard, 3, 21, 5, 10, 1, 2, 0, 0,
                new byte[] { 0x3F, 0x43, 0x30 });
            var decoded = (ValrerenEventTelegram_FromSlave)ValrerenEventTelegram.FromBytes(fromSlave.Bytes());
            Assert.Equal(ValrerenEventTelegramType.TelegramFromSlave, decoded.TelegramType);
            Assert.Equal("ABCU1234567", decoded.ContainerID);
            Assert.Equal(ReplyType.Container, decoded.ReplyType);
            Assert.Equal(SequenceType.Polling, decoded.SequenceType);
            Assert.Equal(21, decoded.Network);
            Assert.Equal(5, decoded.Node);
            Assert.Equal(10, decoded.TelegramsTotal);
            Assert.Equal(new byte[] { 0x3F, 0x43, 0x30 }, decoded.Payload());

            // A reply type no name stands for, and a type code no telegram has, are refused.
            byte[] badReply = fromSlave.Bytes();
            badReply[13] = 99;
            Assert.Throws<ArgumentException>(() => ValrerenEventTelegram.FromBytes(badReply));
            Assert.Throws<ArgumentException>(() => ValrerenEventTelegram.FromBytes(new byte[] { 0x00, 0x7A }));
        }
    }

    /// <summary>The chunk-framed socket (Valreren.Framework.AsyncSockets) the PLS interface connects with.</summary>
    public class AsyncSocketTests
    {
        [Fact]
        public void ClientCarriesFramedDataBothWaysAndSkipsKeepOns()
        {
            var listener = Listener(19201);
            listener.Start();
            var socket = new AsyncSocket("127.0.0.1", 19201, AsyncSocket.SocketType.Client, AsyncSocket.SocketMode.SendAndReceive, "test PLS client");
            var received = new BlockingCollection<byte[]>();
            var connected = new ManualResetEventSlim();
            socket.OnDataReceived += (s, e) => received.Add(e.GetData());
            socket.OnConnect += (s, e) => connected.Set();
            try
            {
                socket.Start();
                using (var peer = AcceptWithin(listener, 10000))
                {
                    Assert.True(connected.Wait(5000));
                    var stream = peer.GetStream();

                    long handle;
                    socket.SendData(new byte[] { 0x00, 0x64, 0x41 }, out handle);
                    Assert.NotEqual(0L, handle);
                    byte[] frame = ReadFrame(stream, 1);
                    Assert.Equal(new byte[] { 6, 0, 1, 0x00, 0x64, 0x41 }, frame);

                    // Two data frames with a KeepOn between them, in one write.
                    stream.Write(new byte[] { 5, 0, 1, 0xAA, 0xBB, 3, 0, 0, 4, 0, 1, 0xCC }, 0, 12);
                    var payloads = new List<byte[]>();
                    byte[] data;
                    while (payloads.Count < 2 && received.TryTake(out data, 5000))
                        payloads.Add(data);
                    Assert.Equal(2, payloads.Count);
                    Assert.Contains(payloads, p => p.SequenceEqual(new byte[] { 0xAA, 0xBB }));
                    Assert.Contains(payloads, p => p.SequenceEqual(new byte[] { 0xCC }));
                    Assert.False(received.TryTake(out data, 1500));
                }
            }
            finally
            {
                socket.Dispose();
                listener.Stop();
            }
        }

        [Fact]
        public void ClientConnectsOnceThePeerListensAndAgainAfterItDrops()
        {
            var socket = new AsyncSocket("127.0.0.1", 19206, AsyncSocket.SocketType.Client, AsyncSocket.SocketMode.SendAndReceive, "test PLS client");
            var listener = Listener(19206);
            try
            {
                socket.Start();
                // The first attempts are refused: nothing listens yet.
                Thread.Sleep(1500);
                listener.Start();
                using (AcceptWithin(listener, 10000))
                    Assert.True(SpinWait.SpinUntil(() => socket.Connected, 5000));
                using (AcceptWithin(listener, 10000))
                    Assert.True(SpinWait.SpinUntil(() => socket.Connected, 5000));
            }
            finally
            {
                socket.Dispose();
                listener.Stop();
            }
        }

        [Fact]
        public void ClientDisposedWhileItsConnectIsUnderWayLeavesTheProcessRunning()
        {
            // Backlog 0 and one connection waiting in it: the accept queue is full, so the client's connect stays under way.
            var listener = Listener(19207);
            listener.Start(0);
            var socket = new AsyncSocket("127.0.0.1", 19207, AsyncSocket.SocketType.Client, AsyncSocket.SocketMode.SendAndReceive, "test PLS client");
            var connecting = new ManualResetEventSlim();
            socket.OnConnectOngoingChanged += (s, e) => { if (e.IsOngoing) connecting.Set(); };
            using (var queued = new TcpClient())
            {
                try
                {
                    queued.Connect(IPAddress.Loopback, 19207);
                    socket.Start();
                    Assert.True(connecting.Wait(5000));
                    Thread.Sleep(500);
                    // The connect callback then fails on the closed socket; an exception out of it ends the run.
                    socket.Dispose();
                    Thread.Sleep(2000);
                }
                finally
                {
                    socket.Dispose();
                    listener.Stop();
                }
            }
        }

        [Fact]
        public void ServerListensOnceItsBusyPortIsFreed()
        {
            var blocker = Listener(19208);
            blocker.Start();
            var socket = new AsyncSocket("127.0.0.1", 19208, AsyncSocket.SocketType.Server, AsyncSocket.SocketMode.SendAndReceive, "test PLS server");
            try
            {
                socket.Start();
                // The first rounds fail to bind.
                Thread.Sleep(2500);
                blocker.Stop();
                // A refused client can't connect again under Mono: each try takes a new one.
                TcpClient device = null;
                Assert.True(SpinWait.SpinUntil(() =>
                {
                    try { device = new TcpClient(); device.Connect(IPAddress.Loopback, 19208); return true; }
                    catch (SocketException) { device.Close(); return false; }
                }, 10000));
                using (device)
                    Assert.True(SpinWait.SpinUntil(() => socket.Connected, 5000));
            }
            finally
            {
                socket.Dispose();
                blocker.Stop();
            }
        }

        [Fact]
        public void RawClientSendsMoreThan32767BytesWhole()
        {
            var listener = Listener(19209);
            listener.Start();
            var socket = new AsyncSocket("127.0.0.1", 19209, AsyncSocket.SocketType.Client, AsyncSocket.SocketMode.Raw, "test raw client");
            try
            {
                socket.Start();
                using (var peer = AcceptWithin(listener, 10000))
                {
                    Assert.True(SpinWait.SpinUntil(() => socket.Connected, 5000));
                    byte[] data = Enumerable.Range(0, 40000).Select(i => (byte)i).ToArray();
                    long handle;
                    socket.SendData(data, out handle);
                    Assert.NotEqual(0L, handle);
                    var stream = peer.GetStream();
                    stream.ReadTimeout = 5000;
                    Assert.Equal(data, ReadExactly(stream, data.Length));
                }
            }
            finally
            {
                socket.Dispose();
                listener.Stop();
            }
        }

        /// <summary>A loopback listener that may bind while an earlier run's connections wait out TIME_WAIT.</summary>
        private static TcpListener Listener(int port)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            return listener;
        }

        private static TcpClient AcceptWithin(TcpListener listener, int milliseconds)
        {
            var accept = listener.AcceptTcpClientAsync();
            Assert.True(accept.Wait(milliseconds));
            return accept.Result;
        }

        /// <summary>The next frame of the given type; KeepOns (type 0) are passed over.</summary>
        private static byte[] ReadFrame(NetworkStream stream, byte type)
        {
            stream.ReadTimeout = 5000;
            while (true)
            {
                byte[] header = ReadExactly(stream, 3);
                byte[] body = ReadExactly(stream, header[0] + header[1] * 256 - 3);
                if (header[2] == type)
                    return header.Concat(body).ToArray();
            }
        }

        internal static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                    throw new EndOfStreamException();
                read += n;
            }
            return buffer;
        }
    }

    /// <summary>The planning system interface: Comspec packages (Valreren.Domain.Protocol.Comspec) over the server (Valreren.Domain.TechnicalServices.DataInterchange).</summary>
    public class ComspecServerTests
    {
        private static ServerController StartController(int port, int maxConnections)
        {
            var settings = new TerminalServerSettings
            {
                ServerEnabled = true,
                Portnumber = port,
                MaxTcpConnections = maxConnections,
                ProtocolVersion = ProtocolVersion.V1_6,
                LogPath = ProgramRunner.NewTempFolder(),
                LogName = "planning",
                DaysToKeepLogFiles = 1,
            };
            settings.SetIPAddress(IPAddress.Loopback);
            var controller = new ServerController();
            controller.Update(settings);
            return controller;
        }

        /// <summary>A ReeferData package as the planning system sends it, built with Valreren.Domain.Protocol.Comspec's fragments.</summary>
        private static byte[] ReeferDataPackage(string prefix, string number, double setpoint)
        {
            var attributes = new Attributes(null);
            attributes.ExpectedSetpoint = new Temperature { RawData = new byte[9], Value = setpoint, Unit = "C" };
            var message = new ReeferDataMessage
            {
                TimeOfActivity = new DateTime(2026, 12, 14, 1, 2, 3),
                Location = new Location(Encoding.ASCII.GetBytes("T1 YARD    A01-02-03      ")),
                Attributes = attributes,
                CarrierInfo = new CarrierInfo(Encoding.ASCII.GetBytes(new string(' ', 59))),
            };
            ((IReeferMessage)message).Ident = new Ident(Encoding.ASCII.GetBytes(prefix.PadRight(5) + number.PadRight(9)));
            return PackageBuilder.BuildPackage(message, ProtocolVersion.V1_6, new IPEndPoint(IPAddress.Loopback, 0)).RawData;
        }

        private static Package ReadPackage(NetworkStream stream)
        {
            stream.ReadTimeout = 10000;
            byte[] length = AsyncSocketTests.ReadExactly(stream, 2);
            byte[] rest = AsyncSocketTests.ReadExactly(stream, length[0] * 256 + length[1] - 2);
            return new Package(length.Concat(rest).ToArray(), new IPEndPoint(IPAddress.Loopback, 0), ProtocolVersion.V1_6);
        }

        [Fact]
        public void PeerSendsReeferDataAndGetsReeferMonitorBack()
        {
            var controller = StartController(19202, 2);
            var received = new List<IReeferDataMessage>();
            var exchanged = new List<PlanningSystemEventArgs>();
            controller.PlanningMessageExchanged += (s, e) => { lock (exchanged) exchanged.Add(e); };
            // As the broker does on the timer or an alarm: a monitor message for the container.
            controller.MessageHandler.OnDataMessageRecieved += (handler, message) =>
            {
                received.Add(message);
                controller.SendMessage(new ReeferMonitorMessage
                {
                    ClientId = message.ClientId,
                    TimeOfActivity = message.TimeOfActivity,
                    Ident = message.Ident,
                    Attributes = message.Attributes,
                    FirstCommunication = new DateTime(2026, 12, 1, 8, 0, 0),
                    LastCommunication = new DateTime(2026, 12, 14, 1, 0, 0),
                });
            };
            try
            {
                using (var peer = new TcpClient())
                {
                    peer.Connect(IPAddress.Loopback, 19202);
                    byte[] package = ReeferDataPackage("ABCU", "1234567", -18.5);
                    peer.GetStream().Write(package, 0, package.Length);

                    Package reply = ReadPackage(peer.GetStream());

                    Assert.Equal(MessageType.ReeferMonitor, reply.MessageType);
                    var monitor = (IReeferMonitorMessage)reply.ReeferMessage;
                    Assert.Equal("ABCU1234567", monitor.Ident.ToString());
                    Assert.Equal(-18.5, monitor.Attributes.ExpectedSetpoint.TemperatureInCelsius);
                    Assert.Equal(new DateTime(2026, 12, 1, 8, 0, 0), monitor.FirstCommunication);
                    Assert.Equal(new DateTime(2026, 12, 14, 1, 2, 3), monitor.TimeOfActivity);

                    var data = Assert.Single(received);
                    Assert.Equal("A01-02-03", data.Location.YardLocation.Trim());
                    // The sent message is reported once it has gone out, which may be after the peer has it.
                    Assert.True(SpinWait.SpinUntil(() => { lock (exchanged) return exchanged.Any(e => e.Tx && e.MessageType == PlanningSystemMessageType.ReeferMonitor); }, 5000));
                    lock (exchanged)
                        Assert.Contains(exchanged, e => !e.Tx && e.MessageType == PlanningSystemMessageType.ReeferData && e.ContID == "ABCU1234567");
                }
            }
            finally
            {
                controller.Update(new TerminalServerSettings(controller.CurrentSettings) { ServerEnabled = false });
            }
        }

        [Fact]
        public void RepliesGoToTheAskingClientAndBroadcastsToAll()
        {
            var controller = StartController(19203, 2);
            int connections = 0;
            controller.OnTcpConnectionEstablished += () => Interlocked.Increment(ref connections);
            controller.MessageHandler.OnMonitorRequestMessageRecieved += (handler, message) =>
                controller.SendMessage(new ReeferMonitorMessage { ClientId = message.ClientId, TimeOfActivity = message.TimeOfActivity, Ident = message.Ident });
            try
            {
                using (var asking = new TcpClient())
                using (var other = new TcpClient())
                {
                    asking.Connect(IPAddress.Loopback, 19203);
                    other.Connect(IPAddress.Loopback, 19203);
                    Assert.True(SpinWait.SpinUntil(() => connections == 2, 5000));

                    var request = new ReeferMonitorRequestMessage { TimeOfActivity = new DateTime(2026, 12, 14), Ident = new Ident(Encoding.ASCII.GetBytes("ABCU 1234567  ")) };
                    byte[] package = PackageBuilder.BuildPackage(request, ProtocolVersion.V1_6, new IPEndPoint(IPAddress.Loopback, 0)).RawData;
                    asking.GetStream().Write(package, 0, package.Length);
                    Assert.Equal(MessageType.ReeferMonitor, ReadPackage(asking.GetStream()).MessageType);

                    controller.SendMessage(new ReloadAllReeferDataMessage { ClientId = Guid.Empty, TimeOfActivity = new DateTime(2026, 12, 14) });
                    // The other client's first package is the broadcast: the reply went to the asking client only.
                    Assert.Equal(MessageType.ReloadAllReeferData, ReadPackage(other.GetStream()).MessageType);
                    Assert.Equal(MessageType.ReloadAllReeferData, ReadPackage(asking.GetStream()).MessageType);
                }
            }
            finally
            {
                controller.Update(new TerminalServerSettings(controller.CurrentSettings) { ServerEnabled = false });
            }
        }

        [Fact]
        public void ConnectionsBeyondTheLimitAndOutOfStepStreamsAreClosed()
        {
            var controller = StartController(19204, 1);
            int lost = 0, connections = 0;
            controller.OnTcpConnectionEstablished += () => Interlocked.Increment(ref connections);
            controller.OnNoTcpConnections += () => Interlocked.Increment(ref lost);
            try
            {
                using (var first = new TcpClient())
                using (var second = new TcpClient())
                {
                    first.Connect(IPAddress.Loopback, 19204);
                    Assert.True(SpinWait.SpinUntil(() => connections == 1, 5000));
                    second.Connect(IPAddress.Loopback, 19204);
                    second.GetStream().ReadTimeout = 5000;
                    Assert.Equal(0, second.GetStream().Read(new byte[1], 0, 1));

                    // A length field shorter than the 10-byte header.
                    first.GetStream().Write(new byte[] { 0, 4, 0, 3 }, 0, 4);
                    first.GetStream().ReadTimeout = 5000;
                    Assert.Equal(0, first.GetStream().Read(new byte[1], 0, 1));
                    Assert.True(SpinWait.SpinUntil(() => lost == 1, 5000));
                }
            }
            finally
            {
                controller.Update(new TerminalServerSettings(controller.CurrentSettings) { ServerEnabled = false });
            }
        }

        [Fact]
        public void MonitorLayoutFollowsTheProtocolVersion()
        {
            var message = new ReeferMonitorMessage
            {
                TimeOfActivity = new DateTime(2026, 12, 14, 1, 2, 3),
                Ident = new Ident(Encoding.ASCII.GetBytes("ABCU 1234567  ")),
                FirstCommunication = new DateTime(2026, 12, 1),
                LastCommunication = new DateTime(2026, 12, 13),
            };
            foreach (var version in new[] { ProtocolVersion.V1_4, ProtocolVersion.V1_5, ProtocolVersion.V1_6 })
            {
                Package package = PackageBuilder.BuildPackage(message, version, new IPEndPoint(IPAddress.Loopback, 0));
                Assert.Equal(10 + ReeferMonitorCommand.GetArrayLength(version), package.Length);
                var parsed = (ReeferMonitorCommand)new Package(package.RawData, new IPEndPoint(IPAddress.Loopback, 0), version).ReeferMessage;
                Assert.Equal("ABCU1234567", parsed.Ident.ToString());
                Assert.Equal(version >= ProtocolVersion.V1_5, parsed.ExtAttributes != null);
                Assert.Equal(version >= ProtocolVersion.V1_6 ? new DateTime(2026, 12, 13) : default(DateTime), parsed.LastCommunication);
            }
        }

    }
}
