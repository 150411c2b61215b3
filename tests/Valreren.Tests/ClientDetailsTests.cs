using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using ALVITIA.Valreren6.Business.LoadData;
using BaseMonitorWpfLibrary;
using ContainerPlanModel;
using ContainerPlanModel.Generator;
using BelnoRen.Settings;
using BelnoRen.Views;
using BelnoRen.Views.ContainerDetails2;
using BelnoRen.Views.PlanningDataView;
using BelnoRen.Views.Settings.Controls;
using BelnoRen.Views.TempLog;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Valreren.Business.Interfaces;
using Valreren.Domain.DataInterChange.RDCcommon;
using Valreren.Domain.LoadData.GenericCsvReader;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Remoting.Configuration;
using Xunit;

namespace Valreren.Tests
{
	/// <summary>
	/// The BelnoRen client's detail dialogs, each opened in the client's own domain against the started server and used
	/// as a user would; the server's brokers then hold what the dialog sent.
	/// </summary>
	public class ClientDetailsTests : IClassFixture<ServerFixture>
	{
		internal const string Baplie = "UNB+UNOA:2+SENDER+RECEIVER+261201:0900+1'UNH+1+BAPLIE:D:95B:UN:SMDG20'\r\n" +
			"LOC+147+0020182:88'LOC+9+DEHAM:139:6'LOC+11+NLRTM:139:6'MEA+WT++KGM:21000'TMP+2+-18.0:CEL'EQD+CN+ABCU1234567+45R1:102:5'\r\n" +
			"LOC+147+0020282:88'LOC+9+DEHAM:139:6'LOC+11+NLRTM:139:6'MEA+WT++KGM:20000'TMP+2+5.0:CEL'EQD+CN+DEFU7654320+45R1:102:5'UNT+12+1'UNZ+1+1'";

		private readonly ServerFixture server_;

		public ClientDetailsTests(ServerFixture server)
		{
			server_ = server;
		}

		private IReeferContainerBroker Containers
		{
			get { return server_.Broker<IReeferContainerBroker>("ReeferContainerBroker"); }
		}

		private static string BaplieFile()
		{
			string file = Path.Combine(ProgramRunner.NewTempFolder(), "bay.edi");
			File.WriteAllText(file, Baplie);
			return file;
		}

		[Fact]
		public void UserAlarmFormRaisesTheUserAlarmOnTheContainer()
		{
			IReeferContainer reefer = null;
			Assert.True(ServerFixture.WaitFor(() => (reefer = Containers.GetAll().FirstOrDefault(c => c.ContainerID == "SIMU0000023")) != null, 90));

			Assert.True(ClientDomain.Run<DetailScreens, bool>(client => client.UserAlarm(reefer.Id, "Door open at gate 4")), "The dialog did not close");

			Assert.Contains(server_.Broker<IAlarmBroker>("AlarmBroker").GetAll(), a => a.AlarmCreator == AlarmCreator.USER && a.AlarmText == "Door open at gate 4");
		}

		[Fact]
		public void UserAlarmFormSendsTheAutoRemoveDelayItsTimeEditorHolds()
		{
			IReeferContainer reefer = null;
			Assert.True(ServerFixture.WaitFor(() => (reefer = Containers.GetAll().FirstOrDefault(c => c.ContainerID.StartsWith("DEMO"))) != null, 90));

			// "Auto-remove after delay" with 0 h 5 min in the hours:min:sec editor.
			Assert.True(ClientDomain.Run<DetailScreens, bool>(client => client.UserAlarm(reefer.Id, "Door open at gate 6", "00:05:00")), "The dialog did not close");

			Assert.Equal(300, Containers.GetAll().Single(c => c.Id == reefer.Id).UserAlarm.AutoDisappearDelay);
		}

		/// <summary>
		/// The container details decide "Start defrost" and "Change ID" by the reefer's controller type (the details
		/// themselves hold WPF pictures, which Mono cannot load): the type the server polled from the PLS reefer (its
		/// modem answers as a DPU), which ControllerSupport.xml lets change its ID but not defrost.
		/// </summary>
		[Fact]
		public void ContainerDetailsTakeTheControllerTypeThePlsReefersControllerReported()
		{
			IReeferContainer reefer = null;
			Assert.True(ServerFixture.WaitFor(() => (reefer = Containers.GetAll().FirstOrDefault(c => c.ContainerID == "SIMU0000039"
				&& c.GetDataPointValue(ContainerDataPoint.Generic_General_ControllerType) != null)) != null, 90));
			string polled = reefer.GetDataPointValue(ContainerDataPoint.Generic_General_ControllerType).ToString();

			string[] shown = ClientDomain.Run<DetailScreens, string[]>(client => client.ControllerButtons(reefer.Id));

			Assert.Equal(new[] { polled, "False", "True" }, shown);
		}

		[Fact]
		public void ReadPlanningFileImportsItsReefersAndInformationShowsTheImport()
		{
			string file = BaplieFile();

			// "Read planning file" on the file, then, once the server has counted the import, "Information".
			var statistics = server_.Broker<IStatisticsBroker>("StatisticsBroker");
			string[] shown = ClientDomain.Run<DetailScreens, string[]>(client => client.ReadPlanningFile(file)
				&& ServerFixture.WaitFor(() => statistics.GetAll().First().LoadDataStatus.Imported + statistics.GetAll().First().LoadDataStatus.Updated > 0, 30)
				? client.PlanningInformation(file) : null);

			Assert.Contains(Containers.GetAll(), c => c.ContainerID == "DEFU7654320");
			LoadDataStatus status = statistics.GetAll().First().LoadDataStatus;
			Assert.Equal(file, status.FileName);
			Assert.Equal(new[] { file, status.Imported.ToString(), status.Updated.ToString() }, shown);
			Assert.Equal(2, status.Imported + status.Updated);
		}

		[Fact]
		public void CsvFormatEditorStoresTheGuessedFormatOnTheServer()
		{
			string file = Path.Combine(ProgramRunner.NewTempFolder(), "planned.csv");
			File.WriteAllLines(file, new[] { "Planned reefers" }.Concat(Enumerable.Range(10, 22).Select(i => "ABCU12345" + i + ";-18.0;DEHAM")));

			ClientDomain.Run<DetailScreens, bool>(client => client.GuessAndSaveCsvFormat(file));

			var format = CsvReaderFormat.Load(server_.Broker<IFileServerBroker>("FileServerBroker").ReadFile("CsvReaderFormat.xml"));
			Assert.Equal(";", format.Delimiter);
			Assert.Equal(1, format.NumberOfHeaderLines);
			Assert.Equal(file, format.TestFile);
		}

		[Fact]
		public void ConfigurationExportFetchesTheServersBackupIntoTheChosenFolder()
		{
			string folder = ProgramRunner.NewTempFolder();

			string[] files = ClientDomain.Run<DetailScreens, string[]>(client => client.ConfigurationExport(folder));

			// The server made the backup, and handed it over whole: it keeps no copy once the last piece was fetched.
			Assert.Contains(server_.Broker<IRcEventLogBroker>("RcEventLogBroker").GetFullRcEventLog(true, 100, int.MinValue), e => e.RcItemDescription == "Backup operation completed successfully.");
			string name;
			Assert.Equal(0, server_.Broker<ISystemSettingsBroker>("SystemSettingsBroker").GetSizeOfLatestBackup(out name));
			Assert.EndsWith(".zip", Assert.Single(files));
			Assert.Equal(new byte[] { (byte)'P', (byte)'K' }, File.ReadAllBytes(files[0]).Take(2));
		}

		[Fact]
		public void BayPlanGeneratorStoresThePlanOfTheBaplieFile()
		{
			string file = BaplieFile();

			ClientDomain.Run<DetailScreens, bool>(client => client.GeneratePlan(typeof(BayPlanGeneratorForm), file));

			var plan = server_.Broker<IContainerPlanBroker>("ContainerPlanBroker").GetContainerPlan();
			Assert.Contains(plan.Areas.SelectMany(a => a.Slices).SelectMany(s => s.Locations), l => l.MiddelSocket.FullName == "020182");
			RDCwalkRoute route = server_.Broker<IRDCServer>("ReeferContainerBroker").GetWalkRoute(RDCwalkRoute.DefaultWalkRouteFileName);
			Assert.Equal(new[] { "020182", "020282" }, route.SortedLocations.Keys.OrderBy(l => l));
		}

		[Fact]
		public void StackPlanGeneratorStoresThePlanOfTheReferenceConfiguration()
		{
			string file = Path.Combine(ProgramRunner.NewTempFolder(), "ReferenceConfiguration.xml");
			File.WriteAllText(file, ContainerPlanTests.ReferenceConfiguration);

			ClientDomain.Run<DetailScreens, bool>(client => client.GeneratePlan(typeof(StackPlanGeneratorForm), file));

			ContainerPlan plan = server_.Broker<IContainerPlanBroker>("ContainerPlanBroker").GetContainerPlan();
			Assert.Equal("T-001", plan.ProjectInfoNumber);
			Assert.Equal(ContainerPlanType.Terminal, plan.PlanType);
			RDCwalkRoute route = server_.Broker<IRDCServer>("ReeferContainerBroker").GetWalkRoute(RDCwalkRoute.DefaultWalkRouteFileName);
			Assert.Equal(new[] { "A01-011", "A01-012", "A01-021", "A01-022", "A02-L1", "A02-R1" }, route.SortedLocations.Keys.OrderBy(l => l));
		}

		[Fact]
		public void RdcSelectorShowsTheServersDefaultWalkRoute()
		{
			var positions = new[] { "0020182", "0020282", "0060182" }.Select(p => new PositionAndSize { Position = p, Size = SizeInFeet.Feet40 }).ToList();
			ContainerPlan plan = Generator.GenerateContainerPlan(positions, PositionFormat.BBBRRTT, true);
			var rdc = server_.Broker<IRDCServer>("ReeferContainerBroker");
			// The broker answers false whether or not it stored the route; the route read back tells.
			rdc.CreateAndStoreWalkRoute(plan, RDCwalkRoute.DefaultWalkRouteTypes.HappyFlow, null, RDCwalkRoute.DefaultWalkRouteFileName, true);
			RDCwalkRoute route = rdc.GetWalkRoute(RDCwalkRoute.DefaultWalkRouteFileName);

			string[] shown = ClientDomain.Run<DetailScreens, string[]>(client => client.RdcDefaultWalkRoute());

			Assert.NotEmpty(shown);
			Assert.Equal(route.SortedLocations.OrderBy(l => l.Value.WalkRouteIndex).Select(l => l.Key), shown.Select(line => line.Split(' ')[1]));

			// A walk route file with a location the default route lacks, imported and not used ("No"): the default route stays.
			string file = Path.Combine(ProgramRunner.NewTempFolder(), "route.txt");
			File.WriteAllLines(file, new[] { "0060182", "0020182", "0990182" });
			Assert.Equal(shown, ClientDomain.Run<DetailScreens, string[]>(client => client.RdcDefaultWalkRoute(file)));
		}

		[Fact]
		public void HourlyLogTableShowsTheServersLogOfAPolledReefer()
		{
			// The hourly log takes the containers whose RDC control status an RDC reported good; the monitor's "Test hourly
			// logging" writes it now, here twice.
			IReeferContainer reefer = null;
			Assert.True(ServerFixture.WaitFor(() => (reefer = Containers.GetAll().FirstOrDefault(c => c.ContainerID == "SIMU0000018"
				&& c.GetDataPointValue(ContainerDataPoint.Generic_Measurement_SupplyTemp) != null && c.GetDataPointValue(ContainerDataPoint.Generic_Measurement_ReturnTemp) != null)) != null, 90));
			bool refusedForRdc = false;
			Containers.SetContainerDataPoint(reefer.Id, ContainerDataPoint.RDC_control_object_status, "1", UpdateSource.RDC_GOOD, DoubleTime.Now, ref refusedForRdc);
			Assert.True(Containers.TestHourlyLogging() && Containers.TestHourlyLogging());
			Assert.True(ServerFixture.WaitFor(() => XDocument.Parse(Containers.GetActiveXMLLog(reefer.ContainerID)).Descendants("Snapshot").Count() >= 2, 10));

			string[][] shown = ClientDomain.Run<DetailScreens, string[][]>(client => client.HourlyLogTable(reefer.ContainerID));

			// Each row a snapshot of the log (which only grows meanwhile): its supply and return temperatures and online flag
			// under their log names.
			Func<XElement, string, string> value = (snapshot, name) => snapshot.Elements("LogPoint").Single(p => (string)p.Attribute("Name") == name).Value;
			Func<XElement, string, string> temperature = (snapshot, name) => double.Parse(value(snapshot, name), CultureInfo.InvariantCulture).ToString("F01") + " ";
			var log = XDocument.Parse(Containers.GetActiveXMLLog(reefer.ContainerID)).Descendants("Snapshot")
				.Select(s => new[] { temperature(s, "Supply"), temperature(s, "Return"), bool.Parse(value(s, "Online")) ? "Yes" : "No" });
			Assert.InRange(shown.Length, 2, int.MaxValue);
			Assert.Equal(log.Take(shown.Length), shown);
		}
	}

	/// <summary>Opens the client's dialogs in the client's domain and does the user's job on them.</summary>
	public class DetailScreens : MarshalByRefObject
	{
		private static T Find<T>(Control form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true).Single();
		}

		private static void Click(Control button)
		{
			typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
		}

		/// <summary>Answers each message box or dialog that opens over the form with the button of that text.</summary>
		private static Timer Answer(Form form, string button)
		{
			var timer = new Timer { Interval = 200 };
			timer.Tick += (sender, e) =>
			{
				foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
				{
					var all = new System.Collections.Generic.List<Control> { dialog };
					for (int i = 0; i < all.Count; i++)
						all.AddRange(all[i].Controls.Cast<Control>());
					Button answer = all.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == button);
					if (answer != null)
						answer.PerformClick();
				}
			};
			timer.Start();
			return timer;
		}

		/// <summary>
		/// Types an alarm text into the container's user alarm dialog, with a delay its auto-removal after that delay, and
		/// presses "Generate alarm".
		/// </summary>
		public bool UserAlarm(Guid container, string text, string delay = null)
		{
			return ClientDomain.OnUiThread(() =>
			{
				IReeferContainer reefer = RemotingConfigBase.Instance.GetBroker<IReeferContainerBroker, IReeferContainer>().GetAll().Single(c => c.Id == container);
				var form = new UserAlarmForm(reefer);
				form.Show();
				Find<Control>(form, "txtAlarmText").Text = text;
				if (delay != null)
				{
					Find<DevExpress.XtraEditors.RadioGroup>(form, "optGroupRemoval").SelectedIndex = 1;
					Find<Control>(form, "txtDelay").Text = delay;
				}
				Find<Button>(form, "butOK").PerformClick();
				return ClientDomain.PumpUntil(() => form.IsDisposed, 10);
			});
		}

		/// <summary>
		/// The controller type the container details read, and whether the controller support they get from the server
		/// lets them offer "Start defrost" and "Change ID" for it.
		/// </summary>
		public string[] ControllerButtons(Guid container)
		{
			var broker = RemotingConfigBase.Instance.GetBroker<IReeferContainerBroker, IReeferContainer>();
			IContainerSupport support = broker.GetControllerSupportInfo();
			string type = ((ReeferControllerType)broker.GetAll().Single(c => c.Id == container).GetDataPointValue(ContainerDataPoint.Generic_General_ControllerType)).ToString();
			return new[] { type, support.Supports(type, ContainerAction.StartDefrost).ToString(), support.Supports(type, ContainerAction.ChangeContainerID).ToString() };
		}

		/// <summary>The planning drop-down's "Read planning file" on a file read before: "Read now".</summary>
		public bool ReadPlanningFile(string file)
		{
			return ClientDomain.OnUiThread(() =>
			{
				var form = new PlanningSystemActionForm(PlanningSysDropDownOptions.ReadFile, file);
				form.Show();
				Application.DoEvents();
				Click(Find<Control>(form, "simpleButton_OK"));
				return ClientDomain.PumpUntil(() => form.IsDisposed, 10);
			});
		}

		/// <summary>The planning drop-down's "Information": the file, imported and updated counts it shows once they are the server's.</summary>
		public string[] PlanningInformation(string file)
		{
			return ClientDomain.OnUiThread(() =>
			{
				using (var form = new PlanningDataView(false, false))
				{
					form.Show();
					Func<string[]> shown = () => new[] { "_lastFileTBox", "_importedTBox", "_updatedTBox" }.Select(box => Find<Control>(form, box).Text).ToArray();
					var statistics = RemotingConfigBase.Instance.GetBroker<IStatisticsBroker, IStatistics>();
					ClientDomain.PumpUntil(() =>
					{
						LoadDataStatus status = statistics.GetAll().First().LoadDataStatus;
						return shown().SequenceEqual(new[] { file, status.Imported.ToString(), status.Updated.ToString() });
					}, 30);
					return shown();
				}
			});
		}

		/// <summary>Settings → the CSV reader's "Edit": the test file entered, "Guess" (answered OK), then "Save".</summary>
		public bool GuessAndSaveCsvFormat(string file)
		{
			return ClientDomain.OnUiThread(() =>
			{
				using (var form = new CsvReaderFormatForm())
				{
					form.Show();
					Application.DoEvents();
					Find<Control>(form, "fileTextEdit").Text = file;
					using (Answer(form, "OK"))
						Click(Find<Control>(form, "guessButton"));
					Click(Find<Control>(form, "nameDropDownButton"));
					return !form.Text.EndsWith(" *");
				}
			});
		}

		/// <summary>File → "Configuration export...": Start, the folder chosen; the files the folder then holds.</summary>
		public string[] ConfigurationExport(string folder)
		{
			return ClientDomain.OnUiThread(() =>
			{
				var form = new BelnoRen.Views.BackupForm.BackupForm(RemotingConfigBase.Instance.GetBroker<ISystemSettingsBroker, ISystemSettings>(), true);
				form.Show();
				Application.DoEvents();
				var browser = (FolderBrowserDialog)typeof(BelnoRen.Views.BackupForm.BackupForm).GetField("folderBrowserDialog1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
				browser.SelectedPath = folder;
				using (Answer(form, "OK"))
				{
					Click(Find<Control>(form, "but_Start"));
					ClientDomain.PumpUntil(() => Directory.GetFiles(folder).Length > 0 && Find<Control>(form, "but_Start").Enabled, 60);
				}
				string[] files = Directory.GetFiles(folder);
				if (files.Length == 0)
					throw new InvalidOperationException(Find<Control>(form, "lbl_Status").Text + ": " + Find<Control>(form, "lbl_Message").Text);
				form.Close();
				return files;
			});
		}

		/// <summary>
		/// "Prepare inspection (select)" as RDCmainClass opens it, with the server's default walk route; the lines that
		/// "Show walk route" lists; with a walk route file, after that file's import was answered "No".
		/// </summary>
		public string[] RdcDefaultWalkRoute(string rejectedRoute = null)
		{
			return ClientDomain.OnUiThread(() =>
			{
				var record = new RDCselectorRecord(RDCenums.RDCcontainerSelectionTypes.FilterDefinition, false, true, RDCenums.RDCcontainerSelectionFilters.NoFreshDataContainersOnly,
					string.Empty, RDCenums.RDCwalkRouteTypes.DefaultWalkRoute, "");
				// The layouts the selector lists come through the file server that the monitor's start hands to the settings.
				var files = RemotingConfigBase.Instance.GetBroker<IFileServerBroker, IFileServerStatus>();
				MonitorConfiguration.Init(files, files.GetAll().First());
				record.DefaultWalkRouteLastRetrieved = ((IRDCServer)RemotingConfigBase.Instance.GetBroker("ReeferContainerBroker")).GetWalkRoute(RDCwalkRoute.DefaultWalkRouteFileName);
				using (var form = new RDCselector(record, null))
				{
					form.Show();
					Application.DoEvents();
					if (rejectedRoute != null)
						using (Answer(form, "No"))
							typeof(RDCselector).GetMethod("ImportWalkRoute", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { rejectedRoute });
					string[] shown = null;
					var timer = new Timer { Interval = 200 };
					timer.Tick += (sender, e) =>
					{
						Form view = Application.OpenForms.OfType<RDCwalkRouteViewOrEdit>().FirstOrDefault();
						if (view == null)
							return;
						shown = view.Controls.OfType<ListBox>().Single().Items.Cast<string>().ToArray();
						view.Close();
					};
					using (timer)
					{
						timer.Start();
						Click(Find<Control>(form, "butShowWalkroute"));
					}
					return shown;
				}
			});
		}

		/// <summary>
		/// The container's "Historic data (table)" as the monitor's container menu opens it, on the container's active log:
		/// the supply and return temperatures and online flag of each row.
		/// </summary>
		public string[][] HourlyLogTable(string containerID)
		{
			return ClientDomain.OnUiThread(() =>
			{
				string log = RemotingConfigBase.Instance.GetBroker<IReeferContainerBroker, IReeferContainer>().GetActiveXMLLog(containerID);
				using (var form = new TempLogView(log))
				{
					// Not shown: the Load handler first centres the form on the monitor window (BaseMonitor, which Mono cannot
					// load), and Mono disposes the form whose Load failed. The table is filled as the handler fills it next.
					var grid = Find<GridControl>(form, "gridControl1");
					grid.DataSource = typeof(TempLogView).GetMethod("CreateDataTable", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { log });
					var view = (GridView)grid.MainView;
					return Enumerable.Range(0, view.RowCount).Select(row => new[] { "Supply", "Return", "Online" }.Select(column => (string)view.GetRowCellValue(row, column)).ToArray()).ToArray();
				}
			});
		}

		/// <summary>
		/// Settings → "Create Container Plan..." (the bay plan generator on a vessel, the stack plan generator on a terminal):
		/// the file entered, "Save and Restart", "Yes".
		/// </summary>
		public bool GeneratePlan(Type generator, string file)
		{
			return ClientDomain.OnUiThread(() =>
			{
				if (Assembly.GetEntryAssembly() != null)
					throw new InvalidOperationException("The monitor's restart would restart the test runner");
				using (var form = (Form)Activator.CreateInstance(generator))
				{
					form.Show();
					Find<Control>(form, "fileTextEdit").Text = file;
					Control save = Find<Control>(form, "saveAndRestartButton");
					if (!save.Enabled)
						throw new InvalidOperationException(Find<Control>(form, "labelResultingGridControl").Text);
					using (Answer(form, "Yes"))
						Click(save);
					return true;
				}
			});
		}
	}
}
