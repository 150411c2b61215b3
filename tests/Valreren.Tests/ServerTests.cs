using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Text;
using System.Threading;
using Valreren.Business.Interfaces;
using Valreren.Domain.TechnicalServices.DataInterchange.Configuration;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities;
using Castle.DynamicProxy;
using Valreren.Interceptors;
using ALVITIA.VALREREN6.Install;
using ALVITIA.Valreren6.Business.LoadData;
using Valreren.Domain.LoadData.GenericCsvReader;
using Ionic.Zip;
using Valreren.Domain.DataInterChange.RDCcommon;
using FileFormatVersions = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.FileFormatVersions;
using Valreren.Domain.TechnicalServices.BackupRestore;
using Xunit;

namespace Valreren.Tests
{
	/// <summary>The PLS stand-in and the DataEngine, started once for the server tests, and a remoting client to the brokers.</summary>
	public class ServerFixture : IDisposable
	{
		public const string Url = "tcp://127.0.0.1:9500/";
		/// <summary>The PLS stand-in's reefers: its three by default, and one whose ID a test changes.</summary>
		public static readonly string[] PlsReefers = { "SIMU0000018", "SIMU0000023", "SIMU0000039", "RENM0000010" };
		private readonly List<Process> processes_ = new List<Process>();

		public ServerFixture()
		{
			if (ChannelServices.GetChannel("tcp") == null)
				ChannelServices.RegisterChannel(new TcpClientChannel(), false);
			// The client's interceptor, as RemotingConfigBase.Configure sets it from BelnoRen's CastleInterceptor setting:
			// the containers arrive as Castle proxies that call through it.
			CastleInterceptorBase.Instance = (IInterceptor)Activator.CreateInstance(typeof(NotifyPropertyChangedInterceptor), true);
			string data = Path.Combine(ProgramRunner.BinFolder("DataEngine"), "Data");
			if (Directory.Exists(data))
				Directory.Delete(data, true);
			// The container and event logs go to the folder the installer names in the registry: here a registry of the DataEngine's own.
			registry_ = Path.Combine(data, "registry");
			AppDomain domain = AppDomain.CreateDomain("Registry");
			domain.SetData("logs", Path.Combine(data, "Container log files"));
			domain.SetData("server", ProgramRunner.BinFolder("DataEngine"));
			domain.SetData("registry", registry_);
			domain.DoCallBack(SetContainerLogFolder);
			AppDomain.Unload(domain);
			Start("PLS", string.Join(" ", PlsReefers));
			Start("DataEngine");
			Assert.True(WaitFor(() => Broker<IStatisticsBroker>("StatisticsBroker").ReadyForClientConnect, 120), "DataEngine did not get ready");
			// Demo mode simulates every container's data too (the monitor's simulation menu toggles it): off, so that the PLS
			// stand-in's reefers keep the values polled from them.
			IReeferContainerBroker containers = Broker<IReeferContainerBroker>("ReeferContainerBroker");
			if (containers.ToggleDataSimulation())
				containers.ToggleDataSimulation();
		}

		private readonly string registry_;

		/// <summary>
		/// The container-log folder and the server's folder (which a backup reads), as the installer sets them. In a domain
		/// of its own: the runtime takes its registry's place once a domain, at its first use.
		/// </summary>
		private static void SetContainerLogFolder()
		{
			string registry = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", (string)AppDomain.CurrentDomain.GetData("registry"));
			InstallationFolders.SetPath(Valreren6Apps.ContainerLogs, (string)AppDomain.CurrentDomain.GetData("logs"));
			InstallationFolders.SetPath(Valreren6Apps.VALREREN6DataEngine, (string)AppDomain.CurrentDomain.GetData("server"));
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
		}

		private void Start(string project, string arguments = "")
		{
			Process process = ProgramRunner.Start(project, arguments, new Dictionary<string, string> { { "MONO_IOMAP", "all" }, { "MONO_REGISTRY_PATH", registry_ } });
			process.OutputDataReceived += (sender, e) => { };
			process.ErrorDataReceived += (sender, e) => { };
			process.BeginOutputReadLine();
			process.BeginErrorReadLine();
			processes_.Add(process);
		}

		public T Broker<T>(string name)
		{
			return (T)Activator.GetObject(typeof(T), Url + name + ".rem");
		}

		/// <summary>Polls the condition twice a second until it holds or the seconds have passed; exceptions count as not yet.</summary>
		public static bool WaitFor(Func<bool> condition, int seconds)
		{
			var watch = Stopwatch.StartNew();
			while (watch.Elapsed.TotalSeconds < seconds)
			{
				try
				{
					if (condition())
						return true;
				}
				catch (Exception)
				{
				}
				Thread.Sleep(500);
			}
			return false;
		}

		public void Dispose()
		{
			foreach (Process process in processes_)
			{
				try { process.Kill(); } catch (InvalidOperationException) { }
				process.WaitForExit(10000);
			}
		}
	}

	public class ServerTests : IClassFixture<ServerFixture>
	{
		private static readonly string[] SimulatedReefers = { "SIMU0000018", "SIMU0000023", "SIMU0000039" };
		private readonly ServerFixture server_;

		public ServerTests(ServerFixture server)
		{
			server_ = server;
		}

		private IReeferContainerBroker Containers
		{
			get { return server_.Broker<IReeferContainerBroker>("ReeferContainerBroker"); }
		}

		private IReeferContainer OnlineWithValues(string containerID)
		{
			IReeferContainer reefer = null;
			ServerFixture.WaitFor(() =>
			{
				reefer = Containers.GetAll().FirstOrDefault(c => c.ContainerID == containerID);
				return reefer != null && Equals(reefer.GetDataPointValue(ContainerDataPoint.Generic_General_Online), true) && reefer.GetDataPointValue(ContainerDataPoint.Generic_Measurement_SupplyTemp) != null;
			}, 90);
			return reefer;
		}

		[Fact]
		public void ContainerListShowsThePlsReefersOnlineWithTheirValues()
		{
			foreach (string id in SimulatedReefers)
			{
				IReeferContainer reefer = OnlineWithValues(id);
				Assert.NotNull(reefer);
				double supply = Convert.ToDouble(reefer.GetDataPointValue(ContainerDataPoint.Generic_Measurement_SupplyTemp));
				Assert.InRange(supply, -30.0, 30.0);
			}
		}

		private CommandResult ChangeSetpoint(IReeferContainer reefer, double setpoint)
		{
			return Perform(ContainerAction.ChangeSetpoint, "Change Setpoint", new ChangeSetpointParams(reefer.Id, reefer.ContainerID, setpoint));
		}

		/// <summary>Sends the command as the client does and polls it until it is no longer running; returns its end state.</summary>
		private CommandResult Perform(ContainerAction action, string description, ContainerCommandParams parameters)
		{
			return Perform(Containers, new CommandRequest((int)action, description, parameters, "ServerTests", false));
		}

		/// <summary>Sends the command to the broker and polls it until it is no longer running; returns its end state.</summary>
		private static CommandResult Perform(ICommandable broker, CommandRequest request)
		{
			CommandResult started = broker.PerformCommand(request);
			// A finished command is handed out once, so polling stops at the first state that is no longer running.
			var running = new[] { CommandStatus.NotStarted, CommandStatus.InProgress, CommandStatus.Running, CommandStatus.Executing };
			CommandResult state = started;
			Assert.True(ServerFixture.WaitFor(() => !running.Contains((state = broker.PollActionState(started.CommandID)).Status), 60), request.Description + " command still running");
			return state;
		}

		private double Setpoint(string containerID)
		{
			return Convert.ToDouble(Containers.GetAll().First(c => c.ContainerID == containerID).GetDataPointValue(ContainerDataPoint.Generic_Setpoint_Temperature));
		}

		[Fact]
		public void SetpointCommandCompletesAndTheReeferReportsTheNewSetpoint()
		{
			IReeferContainer reefer = OnlineWithValues(SimulatedReefers[1]);
			Assert.NotNull(reefer);
			CommandResult state = ChangeSetpoint(reefer, -18.0);
			Assert.True(state.Status == CommandStatus.FinishedOk, "Set-point command ended as " + state.Status + ": " + state.FailureReason);
			Assert.True(ServerFixture.WaitFor(() => Math.Abs(Setpoint(reefer.ContainerID) + 18.0) < 0.05, 30));
			// The command's start and end stand in the container's event log.
			var log = server_.Broker<IRcEventLogBroker>("RcEventLogBroker");
			Assert.True(ServerFixture.WaitFor(() => log.GetContainerEventLog(reefer.ContainerID, true, "", 0)
				.Count(e => e.NewValue == (-18.0).ToString("F01") && (e.RcEventDescription.EndsWith("(Started)") || e.RcEventDescription.EndsWith("(" + CommandStatus.FinishedOk + ")"))) == 2, 10));
			// The polls go on after the command and show the reefer cooling below its old set point.
			Assert.True(ServerFixture.WaitFor(() => Convert.ToDouble(Containers.GetAll().First(c => c.ContainerID == reefer.ContainerID)
				.GetDataPointValue(ContainerDataPoint.Generic_Measurement_SupplyTemp)) < 0.0, 30));
		}

		/// <summary>The reefers' ISO controllers have no defrost sequence: the command is refused, not left running.</summary>
		[Fact]
		public void DefrostOnAControllerWithoutADefrostSequenceEndsAsUnsupported()
		{
			IReeferContainer reefer = OnlineWithValues(SimulatedReefers[0]);
			Assert.NotNull(reefer);
			CommandResult state = Perform(ContainerAction.StartDefrost, "Start Defrost", new ContainerCommandParams(reefer.Id, reefer.ContainerID));
			Assert.Equal(CommandStatus.FinishedWithErrors, state.Status);
			Assert.Contains("Unsupported command", state.FailureReason);
		}

		/// <summary>The monitor's "Refresh": the reefer is polled at once, and the command ends with that poll.</summary>
		[Fact]
		public void QuickPollEndsFinishedOkWithFreshlyPolledValues()
		{
			IReeferContainer reefer = OnlineWithValues(SimulatedReefers[2]);
			Assert.NotNull(reefer);
			Func<DateTime> polled = () => Containers.GetAll().First(c => c.ContainerID == reefer.ContainerID).GetDataPoint(ContainerDataPoint.Generic_Measurement_SupplyTemp).LastUpdate.UTC;
			DateTime before = polled();
			CommandResult state = Perform(ContainerAction.QuickPoll, "Refresh", new QuickPollParams(reefer.Id, reefer.ContainerID));
			Assert.True(state.Status == CommandStatus.FinishedOk, "Quick poll ended as " + state.Status + ": " + state.FailureReason);
			Assert.True(polled() > before);
		}

		/// <summary>The controller keeps its set point when asked for one outside its range; the confirming poll shows it.</summary>
		[Fact]
		public void SetpointTheControllerRefusesEndsWithErrorsAndTheOldSetpointStays()
		{
			IReeferContainer reefer = OnlineWithValues(SimulatedReefers[2]);
			Assert.NotNull(reefer);
			Assert.Equal(CommandStatus.FinishedOk, ChangeSetpoint(reefer, 2.5).Status);
			CommandResult state = ChangeSetpoint(reefer, -40.0);
			Assert.Equal(CommandStatus.FinishedWithErrors, state.Status);
			Assert.Contains("NOT changed", state.FailureReason);
			Assert.Equal(2.5, Setpoint(reefer.ContainerID), 1);
		}

		/// <summary>The monitor's commands: one sent while another runs is refused as busy, with the reason shown; the other ends well.</summary>
		[Fact]
		public void ACommandSentWhileAnotherRunsIsRefusedAsBusyAndTheOtherSucceeds()
		{
			IReeferContainer reefer = OnlineWithValues(SimulatedReefers[0]);
			Assert.NotNull(reefer);
			var first = new ChangeSetpointBrokerCommand(Containers, reefer, -5.0, "ServerTests", null);
			var finished = new ManualResetEvent(false);
			first.Finished += (sender, e) => finished.Set();
			first.Execute();
			var second = new ChangeSetpointBrokerCommand(Containers, reefer, -6.0, "ServerTests", null);
			second.Execute();
			Assert.Contains("System is busy", second.ToString());
			Assert.True(finished.WaitOne(60000));
			Assert.Equal("Succeeded", first.StateString);
		}

		/// <summary>The reefer takes the new ID and the server's confirming poll finds it so: the list shows it under that ID.</summary>
		[Fact]
		public void ChangeOfContainerIDEndsFinishedOkAndTheListShowsTheNewID()
		{
			const string newID = "RENM0000028";
			IReeferContainer reefer = OnlineWithValues(ServerFixture.PlsReefers[3]);
			Assert.NotNull(reefer);
			CommandResult state = Perform(ContainerAction.ChangeContainerID, "Change Container ID", new ChangeContainerIDParams(reefer.Id, reefer.ContainerID, newID));
			Assert.Equal(CommandStatus.FinishedOk, state.Status);
			Assert.True(ServerFixture.WaitFor(() =>
			{
				List<string> ids = Containers.GetAll().Select(c => c.ContainerID).ToList();
				return ids.Contains(newID) && !ids.Contains(reefer.ContainerID);
			}, 60));
			// The follow-up ends with a refresh of the renamed reefer; the next command waits for it.
			var statistics = server_.Broker<IStatisticsBroker>("StatisticsBroker");
			ServerFixture.WaitFor(() => statistics.GetAll().First().CurrentCommandStatus != CommandStatus.Executing.ToString(), 30);
		}

		/// <summary>
		/// The RDC data file prepared for a container with a location lists it at that location, and a PLS reefer without one
		/// with an empty location.
		/// </summary>
		[Fact]
		public void RdcFileListsAContainerAtItsLocationAndOneWithoutItWithAnEmptyOne()
		{
			IReeferContainer container = Containers.GetAll().First(c => c.GetDataPointValue(ContainerDataPoint.Generic_LoadData_Location) != null);
			IReeferContainer reefer = OnlineWithValues(SimulatedReefers[0]);
			Assert.Null(reefer.GetDataPointValue(ContainerDataPoint.Generic_LoadData_Location));
			string file = RdcFile(RDCenums.RDCfileTypes.RDCmkI_II, FileFormatVersions.Undefined, null, container.ContainerID, reefer.ContainerID);
			Assert.Contains(container.ContainerID + ";" + container.GetDataPointValue(ContainerDataPoint.Generic_LoadData_Location) + ";", file);
			Assert.Contains(reefer.ContainerID + ";;", file);
		}

		/// <summary>
		/// The RDC+ file of the PLS reefers, which have no location, on the server's default walk route, as the monitor asks
		/// for it, names their polled controller type.
		/// </summary>
		[Fact]
		public void RdcPlusFileOfThePlsReefersNamesTheirControllerType()
		{
			Assert.All(SimulatedReefers, id => Assert.NotNull(OnlineWithValues(id)));
			// The monitor stores the plan's walk route when the server has none.
			var rdc = server_.Broker<IRDCServer>("ReeferContainerBroker");
			rdc.CreateAndStoreWalkRoute(server_.Broker<IContainerPlanBroker>("ContainerPlanBroker").GetContainerPlan(), RDCwalkRoute.DefaultWalkRouteTypes.Relative, null, RDCwalkRoute.DefaultWalkRouteFileName, false);
			RDCwalkRoute route = rdc.GetWalkRoute(RDCwalkRoute.DefaultWalkRouteFileName);
			string file = RdcFile(RDCenums.RDCfileTypes.RDCplus, FileFormatVersions.v1_1, route, SimulatedReefers);
			Assert.Contains(">" + ReeferControllerType.DPU + "<", file);
		}

		private string RdcFile(RDCenums.RDCfileTypes type, FileFormatVersions version, RDCwalkRoute route, params string[] containerIDs)
		{
			RDCdataFileGeneric file;
			Assert.Equal(RDCenums.RDCdataFilePreparationResult.FileOK, Containers.RequestPreparedRDCdataFile(type, version,
				new RDCcontainerSelection(containerIDs.ToList()), "ServerTests", route, RDCenums.RDCwalkRouteTypes.AlphabeticalByID, out file));
			return file.GetRawFileContent();
		}

		/// <summary>A PLS reefer goes to the planning system as an automatic unit: its attributes read its polled controller type.</summary>
		[Fact]
		public void PlanningAttributesOfAPlsReeferReadItAsAutomatic()
		{
			var attributes = new Valreren.Domain.TechnicalServices.DataInterchange.Messages.Fragments.Attributes(OnlineWithValues(SimulatedReefers[1]));
			Assert.Equal("A", attributes.FacType);
			Assert.Equal("N", attributes.ComMode);
		}

		/// <summary>A backup takes the settings files from the server's folder, which the registry names.</summary>
		[Fact]
		public void ABackupOfTheSettingsHoldsTheSettingsFiles()
		{
			var settings = server_.Broker<ISystemSettingsBroker>("SystemSettingsBroker");
			CommandResult state = Perform(settings, new CommandRequest(0, "Backup", new BackupCommandParams(new List<int> { (int)AllDefinedChunks.ValrerenSettings }), "ServerTests", false));
			Assert.Equal(CommandStatus.Completed, state.Status);
			using (ZipFile zip = ZipFile.Read(new MemoryStream(settings.GetLatestBackup(out _))))
				Assert.Contains(zip.EntryFileNames, entry => entry.EndsWith("/Data/MasterGroups.txt"));
		}

		[Fact]
		public void AlarmsEventLogAndServerTimeAreServed()
		{
			Assert.NotNull(server_.Broker<IAlarmBroker>("AlarmBroker").GetAll());
			Assert.Contains(server_.Broker<IRcEventLogBroker>("RcEventLogBroker").GetFullRcEventLog(true, 100, 0), e => e.RcEventDescription == "VALREREN Data Engine started");
			DateTime serverUtc = server_.Broker<IStatisticsBroker>("StatisticsBroker").GetServerTime().UTC;
			Assert.InRange(serverUtc, DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
		}

		/// <summary>
		/// Each import opens a log for each reader. With a CSV format stored the CSV reader writes to its log while a BAPLIE
		/// file is read; that log, left open, is stored when collected, and the server goes on with the file's planning data.
		/// </summary>
		[Fact]
		public void ImportLogsLeftOpenAreStoredAndTheServerGoesOn()
		{
			var files = server_.Broker<IFileServerBroker>("FileServerBroker");
			files.StoreFile("CsvReaderFormat.xml", new CsvReaderFormat { Delimiter = ";" }.Save());
			Containers.HandleLoadData(Encoding.ASCII.GetBytes(ClientDetailsTests.Baplie), "bay.edi", LoadDataImportStrictnesses.RejectRecordsWithError,
				LoadDataImportLocationRequirements.AcceptAny, LoadDataImportBadSetpointResults.BadRecord, LoadDataImportErrorAlarmSettings.NoAlarm, "ServerTests");
			Assert.True(ServerFixture.WaitFor(() => files.FilesInFolder("LoadDataImportLogs", "*.txt").Any(f => f.Contains("-ImportLog-CsvHandler")), 60), "The CSV reader's log was not stored");
			Assert.True(ServerFixture.WaitFor(() => Equals(Containers.GetAll().First(c => c.ContainerID == "DEFU7654320").GetDataPointValue(ContainerDataPoint.Generic_LoadData_Temperature), 5.0), 10));
		}

		/// <summary>
		/// The planning interface needs its two licence options; in demo mode the server forces it
		/// off whatever the settings say, so its port takes no peer.
		/// </summary>
		[Fact]
		public void PlanningInterfaceStaysClosedWithoutItsLicenceOptions()
		{
			var settings = new TerminalServerSettings { Portnumber = 19520, ServerEnabled = true };
			settings.SetIPAddress(System.Net.IPAddress.Parse("127.0.0.1"));
			var systemSettings = server_.Broker<ISystemSettingsBroker>("SystemSettingsBroker");
			systemSettings.ConfigureTerminalServerSettings(settings);
			ITerminalServerSettings stored = systemSettings.GetAll().First().TerminalServerSettings;
			Assert.Equal(19520, stored.Portnumber);
			Assert.False(stored.ServerEnabled);
			using (var peer = new TcpClient())
				Assert.Throws<SocketException>(() => peer.Connect("127.0.0.1", 19520));
		}
	}
}
