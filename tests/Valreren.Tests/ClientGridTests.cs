using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BelnoRen;
using BelnoRen.Views;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Remoting.Configuration;
using Xunit;

namespace Valreren.Tests
{
	/// <summary>
	/// The BelnoRen client's grids on the DevExpress stand-in (issue 8), against the DataEngine of the server tests. The client
	/// runs in its own application domain, configured by BelnoRen's app.config, as the program is.
	/// </summary>
	public class ClientGridTests : IClassFixture<ServerFixture>
	{
		private readonly ServerFixture server_;

		public ClientGridTests(ServerFixture server)
		{
			server_ = server;
		}

		/// <summary>
		/// The client's program folder with this assembly beside it, so that the client's domain loads each assembly once, from there.
		/// </summary>
		private static readonly Lazy<string> s_ClientFolder = new Lazy<string>(() =>
		{
			string folder = ProgramRunner.NewTempFolder();
			foreach (string file in Directory.GetFiles(ProgramRunner.BinFolder("BelnoRen")))
				File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
			File.Copy(typeof(ClientScreens).Assembly.Location, Path.Combine(folder, Path.GetFileName(typeof(ClientScreens).Assembly.Location)));
			return folder;
		});

		private static T InClient<T>(Func<ClientScreens, T> job)
		{
			string folder = s_ClientFolder.Value;
			AppDomain client = AppDomain.CreateDomain("BelnoRen", null, new AppDomainSetup { ApplicationBase = folder, ConfigurationFile = Path.Combine(folder, "BelnoRen.exe.config") });
			try
			{
				return job((ClientScreens)client.CreateInstanceAndUnwrap(typeof(ClientScreens).Assembly.FullName, typeof(ClientScreens).FullName));
			}
			finally
			{
				// The client's remoting and notification threads may keep the domain; it goes with the process then.
				var unload = new Thread(() => { try { AppDomain.Unload(client); } catch (CannotUnloadAppDomainException) { } });
				unload.Start();
				unload.Join(20000);
			}
		}

		[Fact]
		public void EventLogScreenShowsTheServersLog()
		{
			string[] shown = InClient(client => client.EventLog(null));

			// The log only grows meanwhile: what the grid shows stands in the server's log.
			var log = server_.Broker<IRcEventLogBroker>("RcEventLogBroker").GetFullRcEventLog(true, 1000, int.MinValue).Select(e => e.RcEventDescription).ToList();
			Assert.NotEmpty(shown);
			Assert.All(shown, description => Assert.Contains(description, log));
		}

		[Fact(Skip = "The DataEngine keeps no event log under Mono yet: its storage folders are made with backslashes in their names, and the log file is saved under the slash form (037 RcEventLogStorage)")]
		public void EventLogScreenShowsANewEventOnRefresh()
		{
			string[] shown = InClient(client => client.EventLog("Gate 4 closed"));

			Assert.Equal("Gate 4 closed", shown[0]);
		}

		[Fact]
		public void SystemDevicesScreenListsTheServersNodes()
		{
			string[] shown = InClient(client => client.SystemDevices());

			var nodes = server_.Broker<IDanbussNodeBroker>("DanbussNodeBroker").GetAll().Cast<IDanbussNode>().ToList();
			Assert.NotEmpty(nodes);
			Assert.All(nodes, node => Assert.Contains(node.Name, shown));
		}

		[Fact]
		public void AlarmSummaryMenuBestFitsTheColumns()
		{
			int[][] widths = InClient(client => client.AlarmSummaryBestFit());

			Assert.Equal(new[] { 100, 100, 200, 50 }, widths[0].Take(4));
			Assert.NotEqual(widths[0], widths[1]);
		}
	}

	/// <summary>
	/// Opens the client's screens in the client's domain, each on a form of its own on a UI thread, and answers with what they show.
	/// </summary>
	public class ClientScreens : MarshalByRefObject
	{
		private static T OnUiThread<T>(Func<T> screen)
		{
			T result = default(T);
			string error = null;
			var thread = new Thread(() =>
			{
				try { result = screen(); }
				catch (Exception e) { error = e.ToString(); }
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			if (error != null)
				throw new InvalidOperationException(error);
			return result;
		}

		private static bool PumpUntil(Func<bool> condition, int seconds)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				if (condition())
					return true;
				Thread.Sleep(100);
			}
			return false;
		}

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

		/// <summary>
		/// The event descriptions the event log grid shows, top down; with a new event, once the server logged it and a refresh showed it.
		/// </summary>
		public string[] EventLog(string newEvent)
		{
			return OnUiThread(() =>
			{
				var grid = new RcEventLogGrid();
				// Not disposed: on Mono a selection change of the closing grid reaches the monitor window, whose WPF fields do not load.
				Show(grid);
				GridView view = GridOf(grid);
				if (!PumpUntil(() => grid.NoOfRows > 0, 30))
					throw new TimeoutException("The event log grid shows no events");
				if (newEvent != null)
				{
					RemotingConfigBase.Instance.GetBroker<IRcEventLogBroker, IRcEventLog>().RcSubmitEvent(new RcGeneralEvent(RcGeneralEvent.RcEventTypes.Operation, newEvent, "", "", "",
						RcGeneralEvent.RcEventScopes.System, Guid.Empty, "Gate 4", "", RcGeneralEvent.RcEventTriggers.System, "ClientGridTests"));
					PumpUntil(() => grid.RefreshMe("1000") && (string)view.GetRowCellValue(0, "EventDescription") == newEvent, 30);
				}
				return Enumerable.Range(0, view.RowCount).Select(row => (string)view.GetRowCellValue(row, "EventDescription")).ToArray();
			});
		}

		/// <summary>
		/// The names the system devices grid lists.
		/// </summary>
		public string[] SystemDevices()
		{
			return OnUiThread(() =>
			{
				var grid = new SystemItemsGrid();
				using (Show(grid))
				{
					GridView view = GridOf(grid);
					PumpUntil(() => view.RowCount > 0, 30);
					return Enumerable.Range(0, view.RowCount).Select(row => (string)view.GetRowCellValue(row, "Name")).ToArray();
				}
			});
		}

		/// <summary>
		/// The widths of the alarm summary's columns as set up, and after "Best fit (all columns)" was clicked in the menu that a
		/// right click on the grid opens.
		/// </summary>
		public int[][] AlarmSummaryBestFit()
		{
			return OnUiThread(() =>
			{
				var grid = new AlarmSummaryGrid();
				using (Show(grid))
				{
					GridView view = GridOf(grid);
					PumpUntil(() => view.Columns["Text"] != null && view.Columns["Text"].Visible, 30);
					int[] before = view.VisibleColumns.Select(c => c.Width).ToArray();

					DataGridView table = view.GridControl.Controls.OfType<DataGridView>().Single();
					typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
						.Invoke(table, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 20, 40, 0) });
					var menu = (PopupMenu)typeof(FlashingGridBase).GetField("ContextMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(grid);
					var strip = (ContextMenuStrip)typeof(PopupMenu).GetField("strip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(menu);
					strip.Items.Cast<ToolStripItem>().Single(item => item.Text == "Best fit (all columns)").PerformClick();
					Application.DoEvents();

					return new[] { before, view.VisibleColumns.Select(c => c.Width).ToArray() };
				}
			});
		}
	}
}
