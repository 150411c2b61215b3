using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelnoRen;
using BelnoRen.Views;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using BelnoRen.Settings;
using Valreren.Business.Interfaces;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Foundation.UserAuthenticationMonitor;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Remoting.Configuration;
using Xunit;

namespace Valreren.Tests
{
	/// <summary>
	/// The BelnoRen client's grids on the DevExpress stand-in, against the DataEngine of the server tests. The client
	/// runs in its own application domain, configured by BelnoRen's app.config, as the program is.
	/// </summary>
	public class ClientGridTests : IClassFixture<ServerFixture>
	{
		private readonly ServerFixture server_;

		public ClientGridTests(ServerFixture server)
		{
			server_ = server;
		}

		[Fact]
		public void EventLogScreenShowsTheServersLog()
		{
			string[] shown = ClientDomain.Run<ClientScreens, string[]>(client => client.EventLog(null));

			// The log only grows meanwhile: what the grid shows stands in the server's log.
			var log = server_.Broker<IRcEventLogBroker>("RcEventLogBroker").GetFullRcEventLog(true, 1000, int.MinValue).Select(e => e.RcEventDescription).ToList();
			Assert.NotEmpty(shown);
			Assert.All(shown, description => Assert.Contains(description, log));
		}

		[Fact]
		public void EventLogScreenShowsANewEventOnRefresh()
		{
			string[] shown = ClientDomain.Run<ClientScreens, string[]>(client => client.EventLog("Gate 4 closed"));

			Assert.Contains("Gate 4 closed", shown);
		}

		[Fact]
		public void SystemDevicesScreenListsTheServersNodes()
		{
			string[] shown = ClientDomain.Run<ClientScreens, string[]>(client => client.SystemDevices());

			var nodes = server_.Broker<IDanbussNodeBroker>("DanbussNodeBroker").GetAll().Cast<IDanbussNode>().ToList();
			Assert.NotEmpty(nodes);
			Assert.All(nodes, node => Assert.Contains(node.Name, shown));
		}

		[Fact]
		public void ContainerListShowsTheServersContainers()
		{
			IReeferContainerBroker broker = server_.Broker<IReeferContainerBroker>("ReeferContainerBroker");
			ServerFixture.WaitFor(() => broker.GetAll().Cast<IReeferContainer>().Count(c => c.ContainerID.StartsWith("SIMU") && c.GetDataPointValue(ContainerDataPoint.Generic_Measurement_SupplyTemp) != null) == 3, 90);
			string[][] shown = ClientDomain.Run<ClientScreens, string[][]>(client => client.ContainerList());

			// Each row: the container, its set point and the supply temperature polled from the PLS stand-in's reefers (which drifts).
			var containers = broker.GetAll().Cast<IReeferContainer>()
				.Select(c => c.ContainerID + " " + Convert.ToString(c.GetDataPointValue(ContainerDataPoint.Generic_Setpoint_Temperature), CultureInfo.InvariantCulture)).ToList();
			Assert.Contains(containers, row => row.StartsWith("DEMO") && !row.EndsWith(" "));
			Assert.Equal(containers.OrderBy(row => row), shown.Select(row => row[0] + " " + row[1]).OrderBy(row => row));
			Assert.Equal(3, shown.Count(row => row[0].StartsWith("SIMU") && double.TryParse(row[2], NumberStyles.Float, CultureInfo.InvariantCulture, out _)));
		}

		[Fact]
		public void ContainerListPaintsCurrentValuesOkAndShowsObsoleteValuesAsObsolete()
		{
			IReeferContainerBroker broker = server_.Broker<IReeferContainerBroker>("ReeferContainerBroker");
			IReeferContainer polled = null;
			Assert.True(ServerFixture.WaitFor(() => (polled = broker.GetAll().Cast<IReeferContainer>().FirstOrDefault(c => c.ContainerID == "SIMU0000023"
				&& c.GetDataPointValue(ContainerDataPoint.Generic_Measurement_SupplyTemp) != null)) != null, 90));
			// A supply temperature an RDC reported a day ago: the server's obsoletion check (once a minute) marks it obsolete.
			IReeferContainer stale = broker.GetAll().Cast<IReeferContainer>().Where(c => c.ContainerID.StartsWith("DEMO")).OrderBy(c => c.ContainerID).Last();
			DateTime dayAgo = DateTime.UtcNow.AddDays(-1);
			bool refusedForRdc = false;
			Assert.True(broker.SetContainerDataPoint(stale.Id, ContainerDataPoint.Generic_Measurement_SupplyTemp, "-18.5", UpdateSource.RDC_GOOD, new DoubleTime(dayAgo, dayAgo.ToLocalTime()), ref refusedForRdc));
			Assert.True(ServerFixture.WaitFor(() => broker.GetAll().Cast<IReeferContainer>().Single(c => c.Id == stale.Id)
				.GetDataPoint(ContainerDataPoint.Generic_Measurement_SupplyTemp).State == ErrorState.ValueObsolete, 90));

			string[][] shown = ClientDomain.Run<ClientScreens, string[][]>(client => client.ContainerListCells(ContainerDataPoint.Generic_Measurement_SupplyTemp.ToString(), polled.ContainerID, stale.ContainerID));

			// The polled reefer's current value in the OK colour, the obsolete one still shown, in the obsolete colour.
			Assert.True(double.TryParse(shown[0][0], NumberStyles.Float, CultureInfo.InvariantCulture, out _), shown[0][0]);
			Assert.Equal("OK", shown[0][1]);
			Assert.Equal(new[] { "-18.5", "Obsolete" }, shown[1]);
		}

		/// <summary>Raises each user alarm on a demo container of its own (past the skipped ones), as the container's user alarm dialog does.</summary>
		private IReeferContainer[] WithUserAlarms(int skip, params string[] texts)
		{
			IReeferContainerBroker broker = server_.Broker<IReeferContainerBroker>("ReeferContainerBroker");
			IReeferContainer[] reefers = null;
			Assert.True(ServerFixture.WaitFor(() => (reefers = broker.GetAll().Cast<IReeferContainer>().Where(c => c.ContainerID.StartsWith("DEMO"))
				.OrderBy(c => c.ContainerID).Skip(skip).Take(texts.Length).ToArray()).Length == texts.Length, 90));
			for (int i = 0; i < texts.Length; i++)
				broker.UpdateUserAlarm(true, texts[i], reefers[i].Id, 0, false, false, "Tests");
			return reefers;
		}

		private IAlarm Alarm(string text)
		{
			return server_.Broker<IAlarmBroker>("AlarmBroker").GetAll().Single(a => a.AlarmText == text);
		}

		[Fact]
		public void AlarmSummaryAcknowledgesTheSelectedOwnersAlarmsAsTheLoggedOnUser()
		{
			IReeferContainer[] reefers = WithUserAlarms(0, "Door open at bay 12", "Door open at bay 14");

			string shown = ClientDomain.Run<ClientScreens, string>(client => client.AlarmSummaryAcknowledgeSelected(reefers[0].Id, "John", "999"));

			// The other owner's alarm stays unacknowledged.
			Assert.True(Alarm("Door open at bay 12").IsAcked);
			Assert.Equal("John", Alarm("Door open at bay 12").AckName);
			Assert.False(Alarm("Door open at bay 14").IsAcked);
			Assert.Equal("John", shown);
		}

		[Fact]
		public void OneOwnerAlarmListAcknowledgesAllItsAlarmsAsTheLoggedOnUser()
		{
			IReeferContainer reefer = WithUserAlarms(2, "Power cable cut at bay 16")[0];

			string[] shown = ClientDomain.Run<ClientScreens, string[]>(client => client.OneOwnerAcknowledgeAll(reefer.Id, "John", "999"));

			Assert.True(Alarm("Power cable cut at bay 16").IsAcked);
			Assert.Equal("John", Alarm("Power cable cut at bay 16").AckName);
			Assert.Equal(new[] { "John" }, shown);
		}
	}

	/// <summary>
	/// Opens the client's screens in the client's domain, each on a form of its own on a UI thread, and answers with what they show.
	/// </summary>
	public class ClientScreens : MarshalByRefObject
	{
		private static Form Show(Control view)
		{
			var form = new Form { Width = 1000, Height = 500 };
			view.Dock = DockStyle.Fill;
			form.Controls.Add(view);
			form.Show();
			return form;
		}

		private static GridView GridOf(Control view)
		{
			var controls = new List<Control> { view };
			for (int i = 0; i < controls.Count; i++)
				controls.AddRange(controls[i].Controls.Cast<Control>());
			return (GridView)controls.OfType<GridControl>().Single().MainView;
		}

		/// <summary>Watches the user authentication as the monitor window starts it (a log-on asked for fails the job) and logs the user on.</summary>
		private static void LogOn(string user, string password)
		{
			var broker = RemotingConfigBase.Instance.GetBroker<ISystemSettingsBroker, ISystemSettings>();
			UserAuthenticationMonitor.InitUserAuthenticationMonitor(broker, broker.GetAll().First(),
				(id, action, parent, force) => { throw new InvalidOperationException("Log-on asked for " + action); });
			if (!UserAuthenticationMonitor.SetCurrentUser(user, password))
				throw new InvalidOperationException(user + " could not log on");
		}

		/// <summary>Answers each message box that opens with its OK.</summary>
		private static Timer AnswerOk()
		{
			var timer = new Timer { Interval = 200 };
			timer.Tick += (sender, e) =>
			{
				foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					box.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == "OK").PerformClick();
			};
			timer.Start();
			return timer;
		}

		private static int RowOf(GridView view, Guid owner)
		{
			return Enumerable.Range(0, view.RowCount).Where(row => owner.Equals(view.GetRowCellValue(row, "OwnerID"))).DefaultIfEmpty(-1).First();
		}

		/// <summary>
		/// The alarm summary, the user logged on: the owner's row selected, "Acknowledge selected alarm(s)" (the picture's button, a WPF one,
		/// calls the grid's AckSelectedAlarms), OK. Answers the user the row then shows, once the server's change came back.
		/// </summary>
		public string AlarmSummaryAcknowledgeSelected(Guid owner, string user, string password)
		{
			return ClientDomain.OnUiThread(() =>
			{
				LogOn(user, password);
				var grid = new AlarmSummaryGrid();
				using (Show(grid))
				{
					GridView view = GridOf(grid);
					if (!ClientDomain.PumpUntil(() => RowOf(view, owner) >= 0, 30))
						throw new TimeoutException("The alarm summary shows no row of the owner");
					view.ClearSelection();
					view.FocusedRowHandle = RowOf(view, owner);
					using (AnswerOk())
						typeof(AlarmSummaryGrid).GetMethod("AckSelectedAlarms", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, null);
					ClientDomain.PumpUntil(() => view.GetRowCellValue(RowOf(view, owner), "Initials") as string == user, 30);
					return view.GetRowCellValue(RowOf(view, owner), "Initials") as string;
				}
			});
		}

		/// <summary>The alarm list of one container, the user logged on: "Acknowledge all", OK. Answers the users its rows then show, once the server's change came back.</summary>
		public string[] OneOwnerAcknowledgeAll(Guid owner, string user, string password)
		{
			return ClientDomain.OnUiThread(() =>
			{
				LogOn(user, password);
				IReeferContainer reefer = RemotingConfigBase.Instance.GetBroker<IReeferContainerBroker, IReeferContainer>().GetAll().Single(c => c.Id == owner);
				using (var form = new AlarmSummaryOneOwner(reefer))
				{
					form.Show();
					GridView view = GridOf(form);
					Func<string[]> shown = () => Enumerable.Range(0, view.RowCount).Select(row => view.GetRowCellValue(row, "Initials") as string).ToArray();
					if (!ClientDomain.PumpUntil(() => view.RowCount > 0, 30))
						throw new TimeoutException("The alarm list shows no alarm");
					using (AnswerOk())
						((Button)form.Controls.Find("btAckAll", true).Single()).PerformClick();
					ClientDomain.PumpUntil(() => shown().All(initials => initials == user), 30);
					return shown();
				}
			});
		}

		/// <summary>
		/// The event descriptions the event log grid shows, top down; with a new event, once the server logged it and a refresh showed it.
		/// </summary>
		public string[] EventLog(string newEvent)
		{
			return ClientDomain.OnUiThread(() =>
			{
				var grid = new RcEventLogGrid();
				// Not disposed: on Mono a selection change of the closing grid reaches the monitor window, whose WPF fields do not load.
				Show(grid);
				GridView view = GridOf(grid);
				if (!ClientDomain.PumpUntil(() => grid.NoOfRows > 0, 30))
					throw new TimeoutException("The event log grid shows no events");
				if (newEvent != null)
				{
					RemotingConfigBase.Instance.GetBroker<IRcEventLogBroker, IRcEventLog>().RcSubmitEvent(new RcGeneralEvent(RcGeneralEvent.RcEventTypes.Operation, newEvent, "", "", "",
						RcGeneralEvent.RcEventScopes.System, Guid.Empty, "Gate 4", "", RcGeneralEvent.RcEventTriggers.System, "ClientGridTests"));
					// The server's own events may come after it meanwhile.
					ClientDomain.PumpUntil(() => grid.RefreshMe("1000") && Enumerable.Range(0, view.RowCount).Any(row => (string)view.GetRowCellValue(row, "EventDescription") == newEvent), 30);
				}
				return Enumerable.Range(0, view.RowCount).Select(row => (string)view.GetRowCellValue(row, "EventDescription")).ToArray();
			});
		}

		/// <summary>
		/// The names the system devices grid lists.
		/// </summary>
		public string[] SystemDevices()
		{
			return ClientDomain.OnUiThread(() =>
			{
				var grid = new SystemItemsGrid();
				using (Show(grid))
				{
					GridView view = GridOf(grid);
					ClientDomain.PumpUntil(() => view.RowCount > 0, 30);
					return Enumerable.Range(0, view.RowCount).Select(row => (string)view.GetRowCellValue(row, "Name")).ToArray();
				}
			});
		}

		/// <summary>
		/// The "All containers" list's grid, opened as the monitor's container list picture holds it (the picture's own buttons are WPF), and
		/// shown; not disposed, as the event log grid.
		/// </summary>
		private static ContainerSummaryGrid ShowAllContainersList()
		{
			var files = RemotingConfigBase.Instance.GetBroker<IFileServerBroker, IFileServerStatus>();
			MonitorConfiguration.Init(files, files.GetAll().First());
			var grid = new ContainerSummaryGrid { CurrentLayout = LayoutSetting.GetOrCreateLayoutsForType(FlashingGridBase.LayoutOwners[LayoutOwner.FlashingGrid])
				.Single(layout => layout.Name == FlashingGridBase.c_AllContainersListName) };
			Show(grid);
			return grid;
		}

		/// <summary>
		/// The container IDs, set points and supply temperatures the "All containers" list shows once it shows every container of the server.
		/// </summary>
		public string[][] ContainerList()
		{
			return ClientDomain.OnUiThread(() =>
			{
				var grid = ShowAllContainersList();
				GridView view = GridOf(grid);
				IReeferContainerBroker containers = RemotingConfigBase.Instance.GetBroker<IReeferContainerBroker, IReeferContainer>();
				Func<string[][]> shown = () => Enumerable.Range(0, view.RowCount).Select(row => new[] { (string)view.GetRowCellValue(row, "ContainerID"),
					Convert.ToString(view.GetRowCellValue(row, ContainerDataPoint.Generic_Setpoint_Temperature.ToString()), CultureInfo.InvariantCulture),
					Convert.ToString(view.GetRowCellValue(row, ContainerDataPoint.Generic_Measurement_SupplyTemp.ToString()), CultureInfo.InvariantCulture) }).ToArray();
				ClientDomain.PumpUntil(() => shown().Length > 0 && shown().Length == containers.GetAll().Count(), 30);
				return shown();
			});
		}

		/// <summary>
		/// Each container's cell of the column in the "All containers" list: the value it shows, and the colour its cell style gives it
		/// ("OK" or "Obsolete" for the grid's colours of those states, else the colour's name) when the grid formats the cell to draw it.
		/// </summary>
		public string[][] ContainerListCells(string column, params string[] containerIDs)
		{
			return ClientDomain.OnUiThread(() =>
			{
				var grid = ShowAllContainersList();
				GridView view = GridOf(grid);
				Func<string, int> rowOf = id => Enumerable.Range(0, view.RowCount).Where(row => (string)view.GetRowCellValue(row, "ContainerID") == id).DefaultIfEmpty(-1).First();
				if (!ClientDomain.PumpUntil(() => containerIDs.All(id => rowOf(id) >= 0), 30))
					throw new TimeoutException("The container list shows not every container");
				// The grid's own cell style comes first; this one takes the colour it gave the cell.
				int styled = -1;
				Color colour = Color.Empty;
				view.RowCellStyle += (sender, e) => { if (e.RowHandle == styled && e.Column.FieldName == column) colour = e.Appearance.BackColor2; };
				var cells = new List<Control> { grid };
				for (int i = 0; i < cells.Count; i++)
					cells.AddRange(cells[i].Controls.Cast<Control>());
				// The stand-in's table loses its rows when the layout rebuilds its columns (Mono drops them with the columns): the view's
				// RefreshData shows them again.
				DataGridView table = cells.OfType<DataGridView>().Single();
				view.RefreshData();
				int index = table.Columns.Cast<DataGridViewColumn>().Single(c => c.Tag is GridColumn gc && gc.FieldName == column).Index;
				return containerIDs.Select(id =>
				{
					styled = rowOf(id);
					colour = Color.Empty;
					_ = table.Rows[styled].Cells[index].FormattedValue;
					return new[] { Convert.ToString(view.GetRowCellValue(styled, column), CultureInfo.InvariantCulture),
						colour == FlashingGridBase.cellColor_valueOK ? "OK" : colour == FlashingGridBase.cellColor_valueObsolete ? "Obsolete" : colour.Name };
				}).ToArray();
			});
		}
	}
}
