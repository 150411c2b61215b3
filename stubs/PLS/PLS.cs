// Stand-in for the ProcessLogicServer (PLS), the separate program that commands the Danbuss/RS2LAN
// masters and the reefers' power-line modems; it is not part of this product. It listens on port
// 11000 with the Valreren.Framework.AsyncSockets chunk framing (AsyncSocket), answers the DataEngine's reset and setup orders,
// reports a few simulated reefers online on network 21 and runs the polling sequences
// (QuerySequenceCount, QuerySlaveTelegram, FromSlave, SequenceResult) for them. Each reefer answers
// as an ISO controller behind an RCD modem: its supply and return temperatures drift toward its set
// point, and a set-point command within the controller's range (-30 to +30 C) changes that set point.
// A change of container ID is taken: the reefer answers with its new ID, is reported online under it
// and answers the server's debug poll of it. The Exit order ends the program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Valreren.Framework.AsyncSockets;
using Valreren.Framework.TelraVik;
using Valreren.Framework.TelraVik.Events;
using Valreren.Framework.TelraVik.Orders;

namespace Valreren.Stubs.PLS
{
	public static class Program
	{
		/// <summary>Arguments: the container IDs of the simulated reefers (three by default).</summary>
		public static void Main(string[] args)
		{
			string[] ids = args.Length > 0 ? args : new[] { "SIMU0000018", "SIMU0000023", "SIMU0000039" };
			var pls = new ProcessLogicServer(ids);
			Console.WriteLine("PLS stand-in listening on port " + ProcessLogicServer.Port + " for " + string.Join(", ", ids));
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; pls.Exited.Set(); };
			pls.Exited.WaitOne();
			pls.Stop();
		}
	}

	/// <summary>One simulated reefer: its controller's values and the state of its polling sequence.</summary>
	public class SimulatedReefer
	{
		public const double LowestSetpoint = -30.0, HighestSetpoint = 30.0;
		public string ContainerID;
		public byte Node;
		public double Setpoint = 5.0;
		public double Supply = 20.0;
		public string NewContainerID;
		public bool LoggedIn;
		public bool Busy;
		public DateTime SequenceStarted;
		public SequenceType Sequence;
		public int Index;
		public int Count;
		public bool Requested;
		public int TelegramsSent;
		public Queue<SequenceType> PollRequests = new Queue<SequenceType>();

		public double Return { get { return Supply + 1.5; } }

		/// <summary>One poll round: the supply temperature closes a fifth of its gap to the set point.</summary>
		public void Drift()
		{
			Supply += (Setpoint - Supply) / 5;
		}
	}

	/// <summary>
	/// The PLS side of the connection: orders in, events out. Every packet is handled on the
	/// socket's receiving thread (no pool threads), so orders are handled in the order sent.
	/// </summary>
	public class ProcessLogicServer
	{
		public const int Port = 11000;
		private const byte Network = 21;
		private static readonly TimeSpan PollInterval = TimeSpan.FromSeconds(2);
		private static readonly TimeSpan SequenceTimeout = TimeSpan.FromSeconds(30);

		private readonly AsyncSocket socket_;
		private readonly Dictionary<string, SimulatedReefer> reefers_ = new Dictionary<string, SimulatedReefer>();
		private readonly Timer pollTimer_;
		private bool started_;
		/// <summary>Set by the server's Exit order.</summary>
		public readonly ManualResetEvent Exited = new ManualResetEvent(false);

		public ProcessLogicServer(IEnumerable<string> containerIDs)
		{
			byte node = 1;
			foreach (string id in containerIDs)
				reefers_[id] = new SimulatedReefer { ContainerID = id, Node = node++ };
			socket_ = new AsyncSocket("127.0.0.1", Port, AsyncSocket.SocketType.Server, AsyncSocket.SocketMode.SendAndReceive, "PLS stand-in");
			socket_.MaxThreads = 0;
			socket_.OnDataReceived += (sender, e) => Handle(ValrerenOrderTelegram.FromBytes(e.GetData()));
			socket_.OnDisconnect += (sender, e) => { lock (reefers_) started_ = false; };
			socket_.Start();
			pollTimer_ = new Timer(state => PollRound(), null, PollInterval, PollInterval);
		}

		public void Stop()
		{
			pollTimer_.Dispose();
			socket_.Shutdown();
			socket_.Dispose();
		}

		private void Send(ValrerenEventTelegram telegram)
		{
			long handle;
			socket_.SendData(telegram.Bytes(), out handle);
		}

		private void Handle(ValrerenOrderTelegram order)
		{
			lock (reefers_)
			{
				SimulatedReefer reefer;
				switch (order.TelegramType)
				{
					case ValrerenOrderTelegramType.Reset:
						started_ = false;
						foreach (SimulatedReefer r in reefers_.Values)
						{
							r.Busy = false;
							r.LoggedIn = false;
						}
						Send(new ValrerenEventTelegram_Ready(true));
						break;
					case ValrerenOrderTelegramType.Start:
						started_ = true;
						Send(new ValrerenEventTelegram_NetworkIsOnline(Network, "PLS stand-in"));
						foreach (SimulatedReefer r in reefers_.Values)
							Send(new ValrerenEventTelegram_SlaveOnline(Network, r.Node, TelegramRoutingType.ROUTING_HDR, r.ContainerID));
						break;
					case ValrerenOrderTelegramType.Exit:
						started_ = false;
						Exited.Set();
						break;
					case ValrerenOrderTelegramType.DebugRequest:
						var debug = (ValrerenOrderTelegram_DebugRequest)order;
						if (debug.Command == DebugCommand.EnterDebugMode || debug.Command == DebugCommand.ExitDebugMode)
							Send(new ValrerenEventTelegram_DebugResponse(debug.Command == DebugCommand.EnterDebugMode, ""));
						else if (debug.Command == DebugCommand.PollSlave)
						{
							// The slave answers when it holds the polled ID at that node.
							bool online = reefers_.TryGetValue(debug.ContainerID, out reefer) && reefer.Node == debug.NodeNo;
							Send(new ValrerenEventTelegram_DebugResponse(online ? DebugResult.PollResponse_Online : DebugResult.PollResponse_Offline,
								debug.ContainerID, debug.NetworkNo, debug.NodeNo, false, false, false, false, 1, 0, ""));
						}
						break;
					case ValrerenOrderTelegramType.PollRequest:
						var request = (ValrerenOrderTelegram_PollRequest)order;
						if (reefers_.TryGetValue(request.ContainerID, out reefer))
						{
							reefer.PollRequests.Enqueue(request.Sequence);
							StartSequence(reefer);
						}
						else
							Send(new ValrerenEventTelegram_PollRequestCompleted(request.ContainerID, false));
						break;
					case ValrerenOrderTelegramType.SequenceCount:
						var count = (ValrerenOrderTelegram_SequenceCount)order;
						if (reefers_.TryGetValue(count.ContID, out reefer) && reefer.Busy)
						{
							reefer.Count = count.Count;
							reefer.Index = 1;
							Send(new ValrerenEventTelegram_QuerySlaveTelegram(reefer.ContainerID, reefer.Sequence, reefer.Index));
						}
						break;
					case ValrerenOrderTelegramType.SlaveTelegram:
						var slaveTelegram = (ValrerenOrderTelegram_SlaveTelegram)order;
						if (reefers_.TryGetValue(slaveTelegram.ContID, out reefer) && reefer.Busy)
						{
							if (slaveTelegram.SendTelegram)
								Transmit(reefer, slaveTelegram);
							else
								NextTelegram(reefer);
						}
						break;
					case ValrerenOrderTelegramType.SequenceResult:
						var result = (ValrerenOrderTelegram_SequenceResult)order;
						if (reefers_.TryGetValue(result.ContainerID, out reefer) && reefer.Busy)
						{
							if (result.Status == SequenceStatus.Completed)
								EndSequence(reefer);
							else
								NextTelegram(reefer);
						}
						break;
					// Settings, networks, masters, slave updates and the rest need no answer here:
					// the simulated reefers are the only slaves on the simulated network.
				}
			}
		}

		/// <summary>
		/// Each poll round starts a sequence for every idle reefer: a login until one has
		/// succeeded, then a data poll.
		/// </summary>
		private void PollRound()
		{
			lock (reefers_)
			{
				if (!started_ || !socket_.Connected)
					return;
				foreach (SimulatedReefer reefer in reefers_.Values)
				{
					reefer.Drift();
					// A sequence the server stopped answering is given up, as a timed-out poll.
					if (reefer.Busy && DateTime.UtcNow - reefer.SequenceStarted > SequenceTimeout)
						reefer.Busy = false;
					StartSequence(reefer);
				}
			}
		}

		private void StartSequence(SimulatedReefer reefer)
		{
			if (reefer.Busy || !started_)
				return;
			reefer.Busy = true;
			reefer.SequenceStarted = DateTime.UtcNow;
			reefer.Requested = reefer.PollRequests.Count > 0;
			reefer.Sequence = reefer.Requested ? reefer.PollRequests.Dequeue() : reefer.LoggedIn ? SequenceType.Standard : SequenceType.Login;
			Send(new ValrerenEventTelegram_QuerySequenceCount(reefer.ContainerID, reefer.Sequence));
		}

		/// <summary>Asks for the next telegram of the sequence; the sequence ends after the count the server gave.</summary>
		private void NextTelegram(SimulatedReefer reefer)
		{
			if (++reefer.Index > reefer.Count)
				EndSequence(reefer);
			else
				Send(new ValrerenEventTelegram_QuerySlaveTelegram(reefer.ContainerID, reefer.Sequence, reefer.Index));
		}

		private void EndSequence(SimulatedReefer reefer)
		{
			reefer.Busy = false;
			if (reefer.Sequence == SequenceType.Login)
				reefer.LoggedIn = true;
			if (reefer.Requested)
				Send(new ValrerenEventTelegram_PollRequestCompleted(reefer.ContainerID, true));
			if (reefer.NewContainerID != null)
			{
				// From now on the reefer is known and reported under the ID it took.
				reefers_.Remove(reefer.ContainerID);
				reefer.ContainerID = reefer.NewContainerID;
				reefer.NewContainerID = null;
				reefers_[reefer.ContainerID] = reefer;
				Send(new ValrerenEventTelegram_SlaveOnline(Network, reefer.Node, TelegramRoutingType.ROUTING_HDR, reefer.ContainerID));
			}
			if (reefer.PollRequests.Count > 0)
				StartSequence(reefer);
		}

		/// <summary>Sends the telegram to the reefer's modem and returns what the reefer answers.</summary>
		private void Transmit(SimulatedReefer reefer, ValrerenOrderTelegram_SlaveTelegram telegram)
		{
			reefer.TelegramsSent++;
			ReplyType replyType;
			byte[] data = Answer(reefer, telegram, out replyType);
			Send(new ValrerenEventTelegram_FromSlave(reefer.ContainerID, replyType, reefer.Sequence, (short)reefer.Index, Network, reefer.Node,
				(short)reefer.TelegramsSent, (short)(replyType == ReplyType.NoResponse ? 1 : 0), 0, 0, 0, data));
		}

		/// <summary>
		/// The reefer's answer: the modem poll, the controller's status poll, and on the
		/// interactive telegram the modem info block ("?C0"), the set-point change and the change
		/// of container ID. Anything else gets no response.
		/// </summary>
		private static byte[] Answer(SimulatedReefer reefer, ValrerenOrderTelegram_SlaveTelegram telegram, out ReplyType replyType)
		{
			byte[] payload = telegram.Payload() ?? new byte[0];
			replyType = ReplyType.Valid;
			switch (telegram.XmitType)
			{
				case TelegramCommandType.RCD_Poll:
					// Modem version 0, sub-version 0: an RCD modem of the oldest kind.
					return new byte[8];
				case TelegramCommandType.Device_Poll:
					return Status(reefer);
				case TelegramCommandType.RCD_Interactive1:
					if (payload.Length == 4 && payload[0] == (byte)RCDCommand.RCD_NONSTD_REMOTE && Encoding.ASCII.GetString(payload, 1, 3) == "?C0")
					{
						var info = new List<byte>(Encoding.ASCII.GetBytes("?C0"));
						info.AddRange(new byte[18]);
						info.AddRange(new byte[] { 0, 0, 0, reefer.Node });  // modem serial number
						return info.ToArray();
					}
					if (payload.Length == 5 && payload[0] == (byte)RCDCommand.NEW_CONTROL_SETPT)
					{
						// The controller takes a set point within its range and answers with the set point it now holds.
						double setpoint = short.Parse(Encoding.ASCII.GetString(payload, 1, 4), NumberStyles.HexNumber) / 10.0;
						if (setpoint >= SimulatedReefer.LowestSetpoint && setpoint <= SimulatedReefer.HighestSetpoint)
							reefer.Setpoint = setpoint;
						var answer = new List<byte> { payload[0] };
						answer.AddRange(Encoding.ASCII.GetBytes(((short)Math.Round(reefer.Setpoint * 10)).ToString("X4")));
						return answer.ToArray();
					}
					if (payload.Length > 1 && payload[0] == (byte)RCDCommand.NEW_CONTAINER_ID)
					{
						// The controller takes the new ID and answers with the ID it now holds.
						reefer.NewContainerID = Encoding.ASCII.GetString(payload, 1, payload.Length - 1);
						var answer = new List<byte> { payload[0] };
						answer.AddRange(Encoding.ASCII.GetBytes(reefer.NewContainerID));
						return answer.ToArray();
					}
					break;
			}
			replyType = ReplyType.NoResponse;
			return new byte[0];
		}

		/// <summary>
		/// The ISO status block: set point, return and supply temperature as 12-bit values
		/// ((t / 5 + 25) * 100) in bytes 0-4, the operating state "modulation" in the high nibble of
		/// byte 4, no alarm bits and no defrost in bytes 5-7.
		/// </summary>
		private static byte[] Status(SimulatedReefer reefer)
		{
			int setpoint = Raw(reefer.Setpoint), returnAir = Raw(reefer.Return), supply = Raw(reefer.Supply);
			return new[]
			{
				(byte)setpoint, (byte)(((setpoint >> 8) & 0x0F) | ((returnAir & 0x0F) << 4)), (byte)(returnAir >> 4),
				(byte)supply, (byte)(((supply >> 8) & 0x0F) | (13 << 4)), (byte)0, (byte)0, (byte)0
			};
		}

		private static int Raw(double temperature)
		{
			return (int)Math.Round((temperature / 5 + 25) * 100);
		}
	}
}
