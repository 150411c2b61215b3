/*
 * Builds a dialog for editing fourpole stations and their plugs from the node list returned by the
 * fourpole broker. z_RefreshAll turns each node into station and plug view items, then fills the
 * station and plug list views on the two tabs. Add and delete events on the broker list, and
 * changes to shown node properties, call z_RefreshAll again. The rename, replace and swap menu
 * actions each check the user's permission, ask for confirmation where needed, call the broker,
 * and write an event log entry on success. None of these actions rebuilds the lists itself. Column
 * clicks reorder the stored view lists, and Dispose detaches every handler this form added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.Collections;
using Valreren.ModelViewController;
using Valreren.Foundation.TimeHandling;
using Valreren.Foundation.UserAuthenticationMonitor;

using Valreren.Framework.Business.IBroker;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Framework.Utilities;

using Valreren.Framework.Business;
using Valreren.Framework.Business.Interfaces;

namespace BelnoRen.Views
{
	public class Form_FourPoleConfigurationEditor : MVCViewBase
	{
		/// <summary>
		/// Becomes true at the end of the first z_BuildLists run. From then on, the ListChanged
		/// subscription and the stored list reference are skipped.
		/// </summary>
		private bool m_ListInitialized = false;
		/// <summary>
		/// Holds the list from the first build only. Dispose uses it to detach allFMMs_ListChanged.
		/// </summary>
		private IBusinessObjectList m_AllFMMsList = null;
				
		/// <summary>
		/// Rebuilt on every refresh and reordered by station column clicks. It also records which
		/// nodes carry a PropertyChanged subscription, so it must be read before it is cleared.
		/// </summary>
		private List<StationViewItem> m_StationViewList = new List<StationViewItem>();
		/// <summary>
		/// Holds plug rows for configured stations only. Plug column clicks reorder it, and the
		/// next refresh rebuilds it in broker order.
		/// </summary>
		private List<PlugViewItem> m_PlugViewList = new List<PlugViewItem>();

		private string m_LocalHelpFile = "";

		private IRcEventLogBroker m_RcEvLogBroker = null;
		private int m_EventCount = 0;

		/// <summary>
		/// Passed as the same fixed text to every event log entry written by the three menu
		/// actions.
		/// </summary>
		private const string c_FOURPOLE_CONFIGURATION = "Fourpole configuration";

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button butCancel;
		private System.Windows.Forms.TabControl tabControl_FourpoleConfigurationEditor;
		private System.Windows.Forms.TabPage tab_FourpoleStations;
		private System.Windows.Forms.TabPage tab_FourPlugs;
		private System.Windows.Forms.ListView listView_StationList;
		private System.Windows.Forms.ColumnHeader columnHeader_SLUsersDescription;
		private System.Windows.Forms.ColumnHeader columnHeader_SLDeviceID;
		private System.Windows.Forms.ColumnHeader columnHeader_SLOnline;
		private System.Windows.Forms.ColumnHeader columnHeader_SLConfigured;
		private System.Windows.Forms.ListView listView_PlugList;
		private System.Windows.Forms.ColumnHeader columnHeader_PLStationNumber;
		private System.Windows.Forms.ColumnHeader columnHeader_PLDeviceID;
		private System.Windows.Forms.ColumnHeader columnHeader_PLPlugNumber;
		private System.Windows.Forms.ColumnHeader columnHeader_PLLocation;
		private System.Windows.Forms.ColumnHeader columnHeader_StStationNumber;
		private System.Windows.Forms.ListView listView_StationPlugs;
		private System.Windows.Forms.ColumnHeader columnHeader_StPLLocation;
		private System.Windows.Forms.ColumnHeader columnHeader_StPLPlugNumber;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip_ListViewStationList;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_ChangeUsersDescription;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_ReplaceDevice;
		private System.Windows.Forms.ColumnHeader columnHeader_UsersDescription;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip_ListViewPlugsList;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_SwapLocations;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_FindLocation;
		private System.Windows.Forms.Label label_StationPlugs;
		private System.Windows.Forms.Panel panel_StationPlugs;
		private System.Windows.Forms.Panel panel_UnconfiguredDevicesInList;
		private System.Windows.Forms.Label label_UnconfiguredDevicesInList;
		private System.Windows.Forms.PictureBox pictureBox_UnconfiguredDevicesInList;
		private System.Windows.Forms.ColumnHeader columnHeader_StIndex;
		private System.Windows.Forms.ColumnHeader columnHeader_PLIndex;
		private System.Windows.Forms.Label label_NoAssociatedPlugs;



		// CONSTRUCTORS

		public Form_FourPoleConfigurationEditor(IFMM_RMLNode selectedFMM)
		{
			InitializeComponent();
			
			// Fetched once here and shared by the rename, replace and swap handlers for their
			// event log entries.
			m_RcEvLogBroker = controller_.GetBroker<IRcEventLogBroker, IRcEventLog>();
			
			// The lists must be built before the selected station can be highlighted.
			z_RefreshAll();
			z_HighLightSelectedStation(selectedFMM);
		}

		
		
		// EVENT HANDLERS

		public override void Initialized(object sender, EventArgs e)
		{
		}
		public override void DataIsDirty(object sender, Valreren.Framework.Business.Interfaces.BusinessObjectEventArgs e)
		{
		}

		

		// INTERNAL METHODS

		private void z_RefreshAll()
		{
			// The display step only reads the view lists, so it must run after the build step.
			z_BuildLists();
			z_DisplayLists();
		}

		private void z_BuildLists()
		{
			int unconfiguredDevicesInList = 0;

			// The node list is fetched again on every refresh. Only the first result gets the
			// ListChanged handler.
			IBusinessObjectList allFMMsList = controller_.GetBrokerObjects<IFourpoleBroker, IFMM_RMLNode> ();
			// The flag is per instance, so each editor attaches the ListChanged handler once.
			if (!m_ListInitialized)
			{
				((System.ComponentModel.IBindingList)allFMMsList).ListChanged += new System.ComponentModel.ListChangedEventHandler(allFMMs_ListChanged);
				m_AllFMMsList = allFMMsList;
			}

			// Unsubscribes every node from the previous build before the lists are cleared.
			// Without this, each refresh would stack another PropertyChanged handler on the same
			// nodes and trigger repeated refreshes.
			foreach (var v in m_StationViewList)
				((System.ComponentModel.INotifyPropertyChanged)v.FmmNode).PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(Fmm_PropertyChanged);

			m_StationViewList.Clear();
			m_PlugViewList.Clear();

			// Every node gets a station row, whether or not it is configured.
			foreach (IFMM_RMLNode fmmNode in (IEnumerable)allFMMsList)
			{
				((System.ComponentModel.INotifyPropertyChanged)fmmNode).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Fmm_PropertyChanged);

				// A station counts as configured only when StationNo is above zero. The rename,
				// replace and plug-list logic all use this same test.
				bool stationConfigured = (fmmNode.StationNo > 0);
				
				if (!stationConfigured)
					unconfiguredDevicesInList++;
				
				StationViewItem stationView = new StationViewItem();
				// Zero-padded to three digits so that text sorting keeps numeric order. For
				// example, station 7 shows as "007" and sorts before "012". Unconfigured stations
				// show an empty string, which sorts first when ascending.
				stationView.StationNumber = (stationConfigured) ? fmmNode.StationNo.ToString("000") : "";
				stationView.UsersDescription = fmmNode.NodeDescription;
				stationView.DeviceID = fmmNode.MyPseudoContainersID;
				stationView.Online = (fmmNode.IsOnline) ? "Yes" : "No";
				stationView.Configured = (stationConfigured) ? "Yes" : "No";

				// Keeps the node on the row so that handlers can get it back from a selected
				// item's Tag.
				stationView.FmmNode = fmmNode;

				m_StationViewList.Add (stationView);
			
				// Plugs are listed only for configured stations. An unconfigured node adds a
				// station row but no plug rows, even if it has plugs.
				if (fmmNode.Plugs != null &&  stationConfigured)
				{
					foreach (FourpolePlugSettings v in fmmNode.Plugs)
					{
						PlugViewItem plugView = new PlugViewItem();
						plugView.Location = v.Location;
						// Uses the same "000" format as the station row, so station 12 shows as
						// "012" in both tabs.
						plugView.StationNumber = (fmmNode.StationNo.ToString("000"));
						plugView.UsersDescription = fmmNode.NodeDescription;
						plugView.DeviceID = fmmNode.MyPseudoContainersID;
						// Two-digit plug text, for example plug 3 becomes "03". The swap handler
						// parses this text back with Convert.ToInt16.
						plugView.PlugNumber = (v.PlugNo.ToString("00"));
						plugView.PlugSettings = v;

						plugView.FmmNode = fmmNode;

						m_PlugViewList.Add(plugView);
					}
				}
			}

			// With zero unconfigured nodes the panel is hidden and the label text stays as it was.
			// One node gives the singular text, and two or more give the plural.
			panel_UnconfiguredDevicesInList.Visible = (unconfiguredDevicesInList > 0);
			if (unconfiguredDevicesInList == 1)
				label_UnconfiguredDevicesInList.Text = "There is an unconfigured device in list!";
			else if (unconfiguredDevicesInList > 1)
				label_UnconfiguredDevicesInList.Text = "There are unconfigured devices in list!";

			m_ListInitialized = true;
		}

		private void z_DisplayLists()
		{
			// Both views are cleared and refilled in full, so any selection and the plug tab's
			// scroll position are lost on each call.
			listView_StationList.Items.Clear();
			listView_PlugList.Items.Clear();

			int index = 0;

			foreach (StationViewItem stationView in m_StationViewList)
			{
				// The "#" column is a one-based row counter in the current list order, for example
				// "0001". It is not a stable key, and sorting never uses it.
				index++;

				ListViewItem item = new ListViewItem();
				item.Text = index.ToString("0000");
				item.SubItems.Add(stationView.StationNumber);
				item.SubItems.Add(stationView.UsersDescription);
				item.SubItems.Add(stationView.DeviceID);
				item.SubItems.Add(stationView.Online);
				item.SubItems.Add(stationView.Configured);
				// The Tag links each row back to its view item, and through it to the node used by
				// the menu handlers.
				item.Tag = stationView;
				listView_StationList.Items.Add(item);
			}
			
			// Called directly so the plug pane matches the selection, which is empty after the
			// list is rebuilt.
			listView_StationList_SelectedIndexChanged(null, null);

			// Plug rows are numbered from 0001 again, independent of the station rows.
			index = 0;

			foreach (PlugViewItem plugView in m_PlugViewList)
			{
				index++;

				ListViewItem item = new ListViewItem();
				item.Text = index.ToString("0000");
				item.SubItems.Add(plugView.Location);
				item.SubItems.Add(plugView.StationNumber);
				item.SubItems.Add(plugView.UsersDescription);
				item.SubItems.Add(plugView.DeviceID);
				item.SubItems.Add(plugView.PlugNumber);
				item.Tag = plugView;
				listView_PlugList.Items.Add(item);
			}
		}

		private void z_HighLightSelectedStation(IFMM_RMLNode selectedFMM)
		{
			// The column is found by its header text, so renaming the "Station Number" header
			// breaks the lookup. If the text is not found, columnIndex equals the column count and
			// SubItems throws, which the catch below swallows.
			int columnIndex = 0;
			string columnToSearch = "Station Number"; 

			foreach (ColumnHeader item in listView_StationList.Columns)
			{
				if (item.Text == columnToSearch)
				{
					break;
				}
				columnIndex++;
			}

			int stationNoNumber;

			foreach (ListViewItem item in listView_StationList.Items)
			{
				try
				{
					// Unconfigured rows hold an empty station number, so Convert.ToInt32 throws
					// and the catch skips them. Only the first row that matches is selected.
					stationNoNumber = Convert.ToInt32(item.SubItems[columnIndex].Text);
					// Only configured rows parse, so an unconfigured selectedFMM is never
					// highlighted. For example, selectedFMM.StationNo of 7 matches the row showing
					// "007".
					if (stationNoNumber == selectedFMM.StationNo)
					{
						item.Selected = true;
						item.Focused = true;
						break;
					}
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Each click on the same header flips the bool kept in the header's Tag. The first click
		/// finds Tag null, sets it to true and sorts ascending. The second click sorts descending.
		/// Sorting works on the display strings, so numbers sort as text, which is why station and
		/// plug numbers are zero-padded.
		/// </summary>
		private List<T> z_SortList<T>(ColumnHeader columnHeader, List<T> list)
		{
			// Leaves the header's Tag unchanged, so the direction state of the other columns is
			// not affected.
			if (columnHeader.Text == "#")
				return list;		// Sorting not supported

			List<T> l = new List<T>();
			if (columnHeader.Tag == null)
				columnHeader.Tag = false;
			columnHeader.Tag = !(bool)columnHeader.Tag;
			if ((bool)columnHeader.Tag)
				l = list.OrderBy(n => z_GetDynamicSortProperty(n, z_ColumnName2PropertyName(columnHeader.Text))).ToList();
			else
				l = list.OrderByDescending(n => z_GetDynamicSortProperty(n, z_ColumnName2PropertyName(columnHeader.Text))).ToList();
			return l;
		}

		/// <summary>
		/// Resolves the property by name through reflection on every comparison. A property name
		/// with no matching property makes GetProperty return null, and the call then throws.
		/// </summary>
		public object z_GetDynamicSortProperty(object item, string propName)
		{
			//Use reflection to get order type
			return item.GetType().GetProperty(propName).GetValue(item, null);
		}

		/// <summary>
		/// Maps a visible column header text to the property of the view item. The header text must
		/// match exactly. Any header text not listed here, including the "#" column, throws, which
		/// is why z_SortList returns early for "#".
		/// </summary>
		private string z_ColumnName2PropertyName(string columnName)
		{
			switch (columnName)
			{
				case "Station Number":
					return "StationNumber";
				case "User's Description":
					return "UsersDescription";
				case "Device ID":
					return "DeviceID";
				case "Online":
					return "Online";
				case "Configured":
					return "Configured";
				case "Location":
					return "Location";
				case "Plug Number":
					return "PlugNumber";
				default:
					throw new Exception("SW error: 150325.094901");
			}
		}


		private void Form_FourPoleConfigurationEditor_Load(object sender, EventArgs e)
		{
		}

		private void listView_StationList_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The plug pane shows only when exactly one station is selected. Zero or several
			// selected rows fall to the else branch.
			if (listView_StationList.SelectedItems.Count == 1)
			{
				panel_StationPlugs.Visible = false;
				listView_StationPlugs.Visible = true;
				listView_StationPlugs.Items.Clear();

				IFMM_RMLNode selectedFmmNode = ((StationViewItem)(listView_StationList.SelectedItems[0].Tag)).FmmNode;

				// Unlike the plug tab, this pane lists plugs for unconfigured stations too, as
				// long as the node has any.
				bool foundPlugs = (selectedFmmNode.Plugs != null && selectedFmmNode.Plugs.Count > 0);
				label_NoAssociatedPlugs.Visible = !foundPlugs;

				if (foundPlugs)
				{
					foreach (FourpolePlugSettings v in selectedFmmNode.Plugs)
					{
						ListViewItem item = new ListViewItem();
						// The first column shows the plug number in the same "00" format as the
						// plug tab, and the location is added as a subitem.
						item.Text = (v.PlugNo.ToString("00"));
						
						ListViewItem.ListViewSubItem lvsi = new ListViewItem.ListViewSubItem();
						lvsi.Text = v.Location;
						item.SubItems.Add(lvsi);

						listView_StationPlugs.Items.Add(item);
					}
				}
			}
			else
			{
				// Hides the no-plugs label so it does not show through when the placeholder panel
				// covers the list.
				label_NoAssociatedPlugs.Visible = false;
				panel_StationPlugs.Visible = true;
				// The placeholder panel is moved and resized over the plug list, replacing it
				// whenever zero or several stations are selected.
				panel_StationPlugs.Size = listView_StationPlugs.Size;
				panel_StationPlugs.Location = listView_StationPlugs.Location;
			}
		}

		private void toolStripMenuItem_SwapLocations_Click(object sender, EventArgs e)
		{
			// When permission is refused, this handler returns before it reads any selection.
			if (!UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.SwapFourpolePlugLocation, this))
				return;

			string msg = "";

			// Exactly two plug rows are required. The rows may belong to the same station or to
			// different ones.
			if (listView_PlugList.SelectedItems.Count != 2)
			{
				msg = "Please select two plug locations to swap.\n\n\n";
				msg += "TIP: Press CTRL to select the second station.";
				MessageBox.Show(msg, "Swap Location", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			// Selection order determines which plug is reported first in the event log.
			PlugViewItem pi1 = (PlugViewItem)listView_PlugList.SelectedItems[0].Tag;
			PlugViewItem pi2 = (PlugViewItem)listView_PlugList.SelectedItems[1].Tag;

			msg = "Swap plug at location %1 with plug at location %2?\n\n\n";
			msg = msg.Replace("%1", pi1.Location + " (" + pi1.UsersDescription + ", " + pi1.DeviceID + ", plug " + pi1.PlugNumber + ")");
			msg = msg.Replace("%2", pi2.Location + " (" + pi2.UsersDescription + ", " + pi2.DeviceID + ", plug " + pi2.PlugNumber + ")");
			if (MessageBox.Show(msg, "Swap plugs", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;

			// The broker is fetched again for each action rather than cached.
			IFourpoleBroker myBroker = controller_.GetBroker<IFourpoleBroker, IFMM_RMLNode>();
			string errorMsg = "";
			// Plug numbers are parsed back from their "00" display strings, so that format must
			// stay parseable as Int16. The event log entry is written only when the broker reports
			// success.
			if (!myBroker.ExchangePlugLocations(pi1.FmmNode.StationNo, Convert.ToInt16(pi1.PlugNumber),
				pi2.FmmNode.StationNo, Convert.ToInt16(pi2.PlugNumber), ref errorMsg))
				MessageBox.Show("Failed to swap plugs:\n \n" + errorMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
			else
				m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(RcUserActionIDs.SwapFourpolePlugLocation,
					pi1.Location, pi2.Location, "", Guid.Empty, c_FOURPOLE_CONFIGURATION, "", ValrerenForm.CurrentUser.Name));
		}
		
		
		private void ToolStripMenuItem_ChangeUsersDescription_Click(object sender, EventArgs e)
		{
			if (!UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.ChangeFourpoleStationUsersDescription, this))
				return;
			
			string newDescription = "";
			string oldDescription = "";

			// With zero or several rows selected, the handler returns without a message.
			if (listView_StationList.SelectedItems.Count != 1)
			{
				return;
			}

			IFMM_RMLNode selectedFmmNode = ((StationViewItem)(listView_StationList.SelectedItems[0].Tag)).FmmNode;
			// Unconfigured stations have no station number to address, so renaming them is
			// silently refused.
			if (selectedFmmNode.StationNo <= 0)		// Only configured stations allowed
			{
				return;
			}

			// NodeDescription is dereferenced directly, so a null description would throw here.
			oldDescription = selectedFmmNode.NodeDescription.ToString();
			// InputBox returns an empty string on Cancel. After Trim, that is the same as an empty
			// entry, so both end up refused by the check below.
			newDescription = Microsoft.VisualBasic.Interaction.InputBox ("Enter text:", "Change User's Description", oldDescription).Trim();
			
			// Cancelled or hasn't changed or unacceptable zero-length description
			if (newDescription.Length == 0 || newDescription == oldDescription)
				return;
			
			IFourpoleBroker myBroker = controller_.GetBroker<IFourpoleBroker, IFMM_RMLNode>();
			string errorMsg = "";
			// The station is addressed by its number. On success the event log gets the new
			// description first and the old one second.
			if (!myBroker.ChangeStationDescription(selectedFmmNode.StationNo, newDescription.ToString(), ref errorMsg))
				MessageBox.Show("Failed to change user's description:\n \n" + errorMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
			else
				m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(RcUserActionIDs.ChangeFourpoleStationUsersDescription,
						newDescription, oldDescription, "", Guid.Empty, c_FOURPOLE_CONFIGURATION, "", ValrerenForm.CurrentUser.Name));
		}

		private void ToolStripMenuItem_ReplaceDevice_Click(object sender, EventArgs e)
		{
			if (!UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.ReplaceFourpoleStation, this))
				return;

			// Make sure that target fmm stations are fully configured

			string msg = "";

			// Exactly two station rows must be selected before any role check runs.
			if (listView_StationList.SelectedItems.Count != 2)
			{
				msg = "Please select two stations. One that is configured and offline AND one that is unconfigured and online.\n\n\n";
				msg += "TIP: Press CTRL to select the second station.";
				MessageBox.Show(msg, "Replace Station", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			// Decides which of the two selected stations is the configured one. If the first has
			// StationNo > 0, index 0 is used, otherwise index 1. XOR with 1 picks the other item.
			// The check below still verifies both roles, because the two could both be configured
			// or both unconfigured.
			int configuredIndex = (((StationViewItem)(listView_StationList.SelectedItems[0].Tag)).FmmNode.StationNo > 0) ? 0 : 1;
			// Example: if the selection is [unconfigured, configured], the first StationNo is 0,
			// so configuredIndex becomes 1 and 1 ^ 1 = 0 picks the unconfigured node. If both are
			// unconfigured, index 1 is taken as the configured one and the role check rejects the
			// pair.
			IFMM_RMLNode fmmStationConfigured = ((StationViewItem)(listView_StationList.SelectedItems[configuredIndex].Tag)).FmmNode;
			IFMM_RMLNode fmmStationUnconfigured = ((StationViewItem)(listView_StationList.SelectedItems[1 ^ configuredIndex].Tag)).FmmNode;

			// The replacement must be online and unconfigured, and the target must be configured.
			// The configured station's own online state is not checked here.
			if (fmmStationConfigured.StationNo > 0 && fmmStationUnconfigured.IsOnline && fmmStationUnconfigured.StationNo <= 0)
			{
				msg = "Replace FMM station no. %1 %2 with FMM station %3?\n\n\n";
				msg = msg.Replace("%1", fmmStationConfigured.StationNo.ToString()).Replace("%2", fmmStationConfigured.MyPseudoContainersID).Replace("%3", fmmStationUnconfigured.MyPseudoContainersID);
				if (MessageBox.Show(msg, "Replace FMM Station", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					IFourpoleBroker myBroker = controller_.GetBroker<IFourpoleBroker, IFMM_RMLNode>();
					string errorMsg = "";
					// Passes the unconfigured node's device ID together with the configured node's
					// station number. The event log records the configured ID first and the new ID
					// second.
					if (!myBroker.ReplaceStation(fmmStationUnconfigured.MyPseudoContainersID,
						fmmStationConfigured.StationNo, ref errorMsg))
						MessageBox.Show("Failed to replace station:\n \n" + errorMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
					else
						m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(RcUserActionIDs.ReplaceFourpoleStation,
							fmmStationConfigured.MyPseudoContainersID, fmmStationUnconfigured.MyPseudoContainersID, "", Guid.Empty, c_FOURPOLE_CONFIGURATION, "", ValrerenForm.CurrentUser.Name));
				}
			}
			else
			{
				msg = "Please select two stations. One that is configured AND one that is unconfigured and online.";
				MessageBox.Show(msg, "Replace FMM Station", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
		}
		
		private void allFMMs_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
		{
			// Only additions and deletions trigger a rebuild. Per-item changes are handled through
			// Fmm_PropertyChanged.
			if (e.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded ||
				e.ListChangedType == System.ComponentModel.ListChangedType.ItemDeleted)
				z_RefreshAll();
		}

		private void Fmm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// A sender that is not a node is ignored.
			IFMM_RMLNode fmmNode = sender as IFMM_RMLNode;
			if (fmmNode == null)
				return;

			// Only these properties change what is shown. Any other property change is ignored to
			// avoid needless rebuilds.
			switch (e.PropertyName)
			{
				case "IsOnline":
				case "StationNo":
				case "NodeDescription":
				case "Plugs":
					// Each relevant change rebuilds both lists from broker order, so any column
					// sort the user applied is lost.
					z_RefreshAll();
					break;
			}
		}

		/// <summary>
		/// The button's DialogResult is Cancel and the form uses it as its CancelButton, so Escape
		/// also raises this click.
		/// </summary>
		private void butCancel_Click(object sender, EventArgs e)
		{
		}

		private void listView_StationList_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// The sorted list replaces the stored list, so later redisplays keep the order. A call
			// to z_RefreshAll rebuilds from broker order and loses the sort, while the Tag
			// direction flags stay on the headers.
			m_StationViewList = z_SortList<StationViewItem>(listView_StationList.Columns[e.Column], m_StationViewList);
			z_DisplayLists();
		}

		private void listView_PlugList_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// z_DisplayLists refills both views, so sorting plugs also clears the station
			// selection and resets the plug pane.
			m_PlugViewList = z_SortList<PlugViewItem>(listView_PlugList.Columns[e.Column], m_PlugViewList);
			z_DisplayLists();
		}



		// DESIGNER

		protected override void Dispose(bool disposing)
		{
			// Both handlers are removed, so the nodes and the broker list no longer hold delegates
			// that point at this form.
			if (disposing)
			{
				// Uses the station list from the last build, which covers exactly the nodes
				// subscribed in that build.
				foreach (var v in m_StationViewList)
					((System.ComponentModel.INotifyPropertyChanged)v.FmmNode).PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(Fmm_PropertyChanged);
				if (m_AllFMMsList != null)
					((System.ComponentModel.IBindingList)m_AllFMMsList).ListChanged -= new System.ComponentModel.ListChangedEventHandler(allFMMs_ListChanged);
			}
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// z_HighLightSelectedStation and z_ColumnName2PropertyName match columns by exact header
		/// text, so the header texts set here must stay in step with them. The station pane's
		/// placeholder panel and no-plugs label start hidden. The Find Location item is hidden and
		/// has no click handler wired.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_FourPoleConfigurationEditor));
			this.butCancel = new System.Windows.Forms.Button();
			this.tabControl_FourpoleConfigurationEditor = new System.Windows.Forms.TabControl();
			this.tab_FourpoleStations = new System.Windows.Forms.TabPage();
			this.label_NoAssociatedPlugs = new System.Windows.Forms.Label();
			this.panel_UnconfiguredDevicesInList = new System.Windows.Forms.Panel();
			this.label_UnconfiguredDevicesInList = new System.Windows.Forms.Label();
			this.pictureBox_UnconfiguredDevicesInList = new System.Windows.Forms.PictureBox();
			this.panel_StationPlugs = new System.Windows.Forms.Panel();
			this.label_StationPlugs = new System.Windows.Forms.Label();
			this.listView_StationPlugs = new System.Windows.Forms.ListView();
			this.columnHeader_StPLPlugNumber = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_StPLLocation = new System.Windows.Forms.ColumnHeader();
			this.listView_StationList = new System.Windows.Forms.ListView();
			this.columnHeader_StIndex = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_StStationNumber = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_SLUsersDescription = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_SLDeviceID = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_SLOnline = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_SLConfigured = new System.Windows.Forms.ColumnHeader();
			this.contextMenuStrip_ListViewStationList = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ToolStripMenuItem_ChangeUsersDescription = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_ReplaceDevice = new System.Windows.Forms.ToolStripMenuItem();
			this.tab_FourPlugs = new System.Windows.Forms.TabPage();
			this.listView_PlugList = new System.Windows.Forms.ListView();
			this.columnHeader_PLIndex = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_PLLocation = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_PLStationNumber = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_UsersDescription = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_PLDeviceID = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_PLPlugNumber = new System.Windows.Forms.ColumnHeader();
			this.contextMenuStrip_ListViewPlugsList = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem_SwapLocations = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_FindLocation = new System.Windows.Forms.ToolStripMenuItem();
			this.tabControl_FourpoleConfigurationEditor.SuspendLayout();
			this.tab_FourpoleStations.SuspendLayout();
			this.panel_UnconfiguredDevicesInList.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_UnconfiguredDevicesInList)).BeginInit();
			this.panel_StationPlugs.SuspendLayout();
			this.contextMenuStrip_ListViewStationList.SuspendLayout();
			this.tab_FourPlugs.SuspendLayout();
			this.contextMenuStrip_ListViewPlugsList.SuspendLayout();
			this.SuspendLayout();
			// 
			// butCancel
			// 
			this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.butCancel.Location = new System.Drawing.Point(902, 585);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(116, 28);
			this.butCancel.TabIndex = 6;
			this.butCancel.Text = "&Close";
			this.butCancel.UseVisualStyleBackColor = true;
			this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
			// 
			// tabControl_FourpoleConfigurationEditor
			// 
			this.tabControl_FourpoleConfigurationEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl_FourpoleConfigurationEditor.Controls.Add(this.tab_FourpoleStations);
			this.tabControl_FourpoleConfigurationEditor.Controls.Add(this.tab_FourPlugs);
			this.tabControl_FourpoleConfigurationEditor.Location = new System.Drawing.Point(0, 18);
			this.tabControl_FourpoleConfigurationEditor.Name = "tabControl_FourpoleConfigurationEditor";
			this.tabControl_FourpoleConfigurationEditor.SelectedIndex = 0;
			this.tabControl_FourpoleConfigurationEditor.Size = new System.Drawing.Size(1036, 554);
			this.tabControl_FourpoleConfigurationEditor.TabIndex = 7;
			// 
			// tab_FourpoleStations
			// 
			this.tab_FourpoleStations.Controls.Add(this.label_NoAssociatedPlugs);
			this.tab_FourpoleStations.Controls.Add(this.panel_UnconfiguredDevicesInList);
			this.tab_FourpoleStations.Controls.Add(this.panel_StationPlugs);
			this.tab_FourpoleStations.Controls.Add(this.listView_StationPlugs);
			this.tab_FourpoleStations.Controls.Add(this.listView_StationList);
			this.tab_FourpoleStations.Location = new System.Drawing.Point(4, 22);
			this.tab_FourpoleStations.Name = "tab_FourpoleStations";
			this.tab_FourpoleStations.Padding = new System.Windows.Forms.Padding(3);
			this.tab_FourpoleStations.Size = new System.Drawing.Size(1028, 528);
			this.tab_FourpoleStations.TabIndex = 0;
			this.tab_FourpoleStations.Text = "Stations View    ";
			this.tab_FourpoleStations.UseVisualStyleBackColor = true;
			// 
			// label_NoAssociatedPlugs
			// 
			this.label_NoAssociatedPlugs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_NoAssociatedPlugs.ForeColor = System.Drawing.Color.Gray;
			this.label_NoAssociatedPlugs.Location = new System.Drawing.Point(776, 225);
			this.label_NoAssociatedPlugs.Name = "label_NoAssociatedPlugs";
			this.label_NoAssociatedPlugs.Size = new System.Drawing.Size(130, 27);
			this.label_NoAssociatedPlugs.TabIndex = 7;
			this.label_NoAssociatedPlugs.Text = "STATION HAS NO ASSOCIATED PLUGS";
			this.label_NoAssociatedPlugs.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label_NoAssociatedPlugs.Visible = false;
			// 
			// panel_UnconfiguredDevicesInList
			// 
			this.panel_UnconfiguredDevicesInList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)));
			this.panel_UnconfiguredDevicesInList.Controls.Add(this.label_UnconfiguredDevicesInList);
			this.panel_UnconfiguredDevicesInList.Controls.Add(this.pictureBox_UnconfiguredDevicesInList);
			this.panel_UnconfiguredDevicesInList.Location = new System.Drawing.Point(697, 474);
			this.panel_UnconfiguredDevicesInList.Name = "panel_UnconfiguredDevicesInList";
			this.panel_UnconfiguredDevicesInList.Size = new System.Drawing.Size(251, 42);
			this.panel_UnconfiguredDevicesInList.TabIndex = 6;
			this.panel_UnconfiguredDevicesInList.Visible = false;
			// 
			// label_UnconfiguredDevicesInList
			// 
			this.label_UnconfiguredDevicesInList.AutoSize = true;
			this.label_UnconfiguredDevicesInList.Location = new System.Drawing.Point(19, 15);
			this.label_UnconfiguredDevicesInList.Name = "label_UnconfiguredDevicesInList";
			this.label_UnconfiguredDevicesInList.Size = new System.Drawing.Size(187, 13);
			this.label_UnconfiguredDevicesInList.TabIndex = 6;
			this.label_UnconfiguredDevicesInList.Text = "There are unconfigured devices in list!";
			// 
			// pictureBox_UnconfiguredDevicesInList
			// 
			this.pictureBox_UnconfiguredDevicesInList.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_UnconfiguredDevicesInList.Image")));
			this.pictureBox_UnconfiguredDevicesInList.Location = new System.Drawing.Point(0, 13);
			this.pictureBox_UnconfiguredDevicesInList.Name = "pictureBox_UnconfiguredDevicesInList";
			this.pictureBox_UnconfiguredDevicesInList.Size = new System.Drawing.Size(17, 17);
			this.pictureBox_UnconfiguredDevicesInList.TabIndex = 5;
			this.pictureBox_UnconfiguredDevicesInList.TabStop = false;
			// 
			// panel_StationPlugs
			// 
			this.panel_StationPlugs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel_StationPlugs.Controls.Add(this.label_StationPlugs);
			this.panel_StationPlugs.Location = new System.Drawing.Point(697, 255);
			this.panel_StationPlugs.Name = "panel_StationPlugs";
			this.panel_StationPlugs.Size = new System.Drawing.Size(197, 198);
			this.panel_StationPlugs.TabIndex = 5;
			this.panel_StationPlugs.Visible = false;
			// 
			// label_StationPlugs
			// 
			this.label_StationPlugs.Location = new System.Drawing.Point(37, 57);
			this.label_StationPlugs.Name = "label_StationPlugs";
			this.label_StationPlugs.Size = new System.Drawing.Size(122, 79);
			this.label_StationPlugs.TabIndex = 4;
			this.label_StationPlugs.Text = "Select a station to view plug information";
			this.label_StationPlugs.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// listView_StationPlugs
			// 
			this.listView_StationPlugs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader_StPLPlugNumber,
				this.columnHeader_StPLLocation});
			this.listView_StationPlugs.GridLines = true;
			this.listView_StationPlugs.Location = new System.Drawing.Point(751, 135);
			this.listView_StationPlugs.Name = "listView_StationPlugs";
			this.listView_StationPlugs.Size = new System.Drawing.Size(196, 198);
			this.listView_StationPlugs.TabIndex = 3;
			this.listView_StationPlugs.UseCompatibleStateImageBehavior = false;
			this.listView_StationPlugs.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader_StPLPlugNumber
			// 
			this.columnHeader_StPLPlugNumber.Text = "Plug Number";
			this.columnHeader_StPLPlugNumber.Width = 80;
			// 
			// columnHeader_StPLLocation
			// 
			this.columnHeader_StPLLocation.Text = "Location";
			this.columnHeader_StPLLocation.Width = 90;
			// 
			// listView_StationList
			// 
			this.listView_StationList.AllowColumnReorder = true;
			this.listView_StationList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)));
			this.listView_StationList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader_StIndex,
				this.columnHeader_StStationNumber,
				this.columnHeader_SLUsersDescription,
				this.columnHeader_SLDeviceID,
				this.columnHeader_SLOnline,
				this.columnHeader_SLConfigured});
			this.listView_StationList.ContextMenuStrip = this.contextMenuStrip_ListViewStationList;
			this.listView_StationList.FullRowSelect = true;
			this.listView_StationList.GridLines = true;
			this.listView_StationList.HideSelection = false;
			this.listView_StationList.Location = new System.Drawing.Point(18, 18);
			this.listView_StationList.Name = "listView_StationList";
			this.listView_StationList.Size = new System.Drawing.Size(655, 488);
			this.listView_StationList.TabIndex = 0;
			this.listView_StationList.UseCompatibleStateImageBehavior = false;
			this.listView_StationList.View = System.Windows.Forms.View.Details;
			this.listView_StationList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_StationList_ColumnClick);
			this.listView_StationList.SelectedIndexChanged += new System.EventHandler(this.listView_StationList_SelectedIndexChanged);
			// 
			// columnHeader_StIndex
			// 
			this.columnHeader_StIndex.Text = "#";
			// 
			// columnHeader_StStationNumber
			// 
			this.columnHeader_StStationNumber.Text = "Station Number";
			this.columnHeader_StStationNumber.Width = 130;
			// 
			// columnHeader_SLUsersDescription
			// 
			this.columnHeader_SLUsersDescription.Text = "User's Description";
			this.columnHeader_SLUsersDescription.Width = 180;
			// 
			// columnHeader_SLDeviceID
			// 
			this.columnHeader_SLDeviceID.Text = "Device ID";
			this.columnHeader_SLDeviceID.Width = 120;
			// 
			// columnHeader_SLOnline
			// 
			this.columnHeader_SLOnline.Text = "Online";
			this.columnHeader_SLOnline.Width = 70;
			// 
			// columnHeader_SLConfigured
			// 
			this.columnHeader_SLConfigured.Text = "Configured";
			this.columnHeader_SLConfigured.Width = 70;
			// 
			// contextMenuStrip_ListViewStationList
			// 
			this.contextMenuStrip_ListViewStationList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ToolStripMenuItem_ChangeUsersDescription,
				this.ToolStripMenuItem_ReplaceDevice});
			this.contextMenuStrip_ListViewStationList.Name = "contextMenuStrip_ListViewStationList";
			this.contextMenuStrip_ListViewStationList.Size = new System.Drawing.Size(213, 48);
			// 
			// ToolStripMenuItem_ChangeUsersDescription
			// 
			this.ToolStripMenuItem_ChangeUsersDescription.Name = "ToolStripMenuItem_ChangeUsersDescription";
			this.ToolStripMenuItem_ChangeUsersDescription.Size = new System.Drawing.Size(212, 22);
			this.ToolStripMenuItem_ChangeUsersDescription.Text = "&Change User's Description";
			this.ToolStripMenuItem_ChangeUsersDescription.Click += new System.EventHandler(this.ToolStripMenuItem_ChangeUsersDescription_Click);
			// 
			// ToolStripMenuItem_ReplaceDevice
			// 
			this.ToolStripMenuItem_ReplaceDevice.Name = "ToolStripMenuItem_ReplaceDevice";
			this.ToolStripMenuItem_ReplaceDevice.Size = new System.Drawing.Size(212, 22);
			this.ToolStripMenuItem_ReplaceDevice.Text = "&Replace Device";
			this.ToolStripMenuItem_ReplaceDevice.Click += new System.EventHandler(this.ToolStripMenuItem_ReplaceDevice_Click);
			// 
			// tab_FourPlugs
			// 
			this.tab_FourPlugs.Controls.Add(this.listView_PlugList);
			this.tab_FourPlugs.Location = new System.Drawing.Point(4, 22);
			this.tab_FourPlugs.Name = "tab_FourPlugs";
			this.tab_FourPlugs.Padding = new System.Windows.Forms.Padding(3);
			this.tab_FourPlugs.Size = new System.Drawing.Size(1028, 528);
			this.tab_FourPlugs.TabIndex = 1;
			this.tab_FourPlugs.Text = "Plugs View    ";
			this.tab_FourPlugs.UseVisualStyleBackColor = true;
			// 
			// listView_PlugList
			// 
			this.listView_PlugList.AllowColumnReorder = true;
			this.listView_PlugList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)));
			this.listView_PlugList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader_PLIndex,
				this.columnHeader_PLLocation,
				this.columnHeader_PLStationNumber,
				this.columnHeader_UsersDescription,
				this.columnHeader_PLDeviceID,
				this.columnHeader_PLPlugNumber});
			this.listView_PlugList.ContextMenuStrip = this.contextMenuStrip_ListViewPlugsList;
			this.listView_PlugList.FullRowSelect = true;
			this.listView_PlugList.GridLines = true;
			this.listView_PlugList.HideSelection = false;
			this.listView_PlugList.Location = new System.Drawing.Point(18, 18);
			this.listView_PlugList.Name = "listView_PlugList";
			this.listView_PlugList.Size = new System.Drawing.Size(685, 487);
			this.listView_PlugList.TabIndex = 1;
			this.listView_PlugList.UseCompatibleStateImageBehavior = false;
			this.listView_PlugList.View = System.Windows.Forms.View.Details;
			this.listView_PlugList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_PlugList_ColumnClick);
			// 
			// columnHeader_PLIndex
			// 
			this.columnHeader_PLIndex.Text = "#";
			// 
			// columnHeader_PLLocation
			// 
			this.columnHeader_PLLocation.Text = "Location";
			this.columnHeader_PLLocation.Width = 90;
			// 
			// columnHeader_PLStationNumber
			// 
			this.columnHeader_PLStationNumber.Text = "Station Number";
			this.columnHeader_PLStationNumber.Width = 130;
			// 
			// columnHeader_UsersDescription
			// 
			this.columnHeader_UsersDescription.Text = "User's Description";
			this.columnHeader_UsersDescription.Width = 180;
			// 
			// columnHeader_PLDeviceID
			// 
			this.columnHeader_PLDeviceID.Text = "Device ID";
			this.columnHeader_PLDeviceID.Width = 120;
			// 
			// columnHeader_PLPlugNumber
			// 
			this.columnHeader_PLPlugNumber.Text = "Plug Number";
			this.columnHeader_PLPlugNumber.Width = 80;
			// 
			// contextMenuStrip_ListViewPlugsList
			// 
			this.contextMenuStrip_ListViewPlugsList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripMenuItem_SwapLocations,
				this.toolStripMenuItem_FindLocation});
			this.contextMenuStrip_ListViewPlugsList.Name = "contextMenuStrip_ListViewStationList";
			this.contextMenuStrip_ListViewPlugsList.Size = new System.Drawing.Size(157, 48);
			// 
			// toolStripMenuItem_SwapLocations
			// 
			this.toolStripMenuItem_SwapLocations.Name = "toolStripMenuItem_SwapLocations";
			this.toolStripMenuItem_SwapLocations.Size = new System.Drawing.Size(156, 22);
			this.toolStripMenuItem_SwapLocations.Text = "&Swap Locations";
			this.toolStripMenuItem_SwapLocations.Click += new System.EventHandler(this.toolStripMenuItem_SwapLocations_Click);
			// 
			// toolStripMenuItem_FindLocation
			// 
			this.toolStripMenuItem_FindLocation.Name = "toolStripMenuItem_FindLocation";
			this.toolStripMenuItem_FindLocation.Size = new System.Drawing.Size(156, 22);
			this.toolStripMenuItem_FindLocation.Text = "&Find Location";
			this.toolStripMenuItem_FindLocation.Visible = false;
			// 
			// Form_FourPoleConfigurationEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(1032, 627);
			this.Controls.Add(this.tabControl_FourpoleConfigurationEditor);
			this.Controls.Add(this.butCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Form_FourPoleConfigurationEditor";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Fourpole Configuration Editor";
			this.Load += new System.EventHandler(this.Form_FourPoleConfigurationEditor_Load);
			this.tabControl_FourpoleConfigurationEditor.ResumeLayout(false);
			this.tab_FourpoleStations.ResumeLayout(false);
			this.panel_UnconfiguredDevicesInList.ResumeLayout(false);
			this.panel_UnconfiguredDevicesInList.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_UnconfiguredDevicesInList)).EndInit();
			this.panel_StationPlugs.ResumeLayout(false);
			this.contextMenuStrip_ListViewStationList.ResumeLayout(false);
			this.tab_FourPlugs.ResumeLayout(false);
			this.contextMenuStrip_ListViewPlugsList.ResumeLayout(false);
			this.ResumeLayout(false);
		}


		/// <summary>
		/// Holds a station row as display strings. Its property names must equal the strings
		/// returned by z_ColumnName2PropertyName, because sorting reads them by reflection.
		/// </summary>
		private class StationViewItem
		{
			public string StationNumber { get; set; }
			public string UsersDescription { get; set; }
			public string DeviceID { get; set; }
			public string Online { get; set; }
			public string Configured { get; set; }
			/// <summary>
			/// The row's underlying node. The menu actions, PropertyChanged unsubscription and the
			/// plug pane all read it.
			/// </summary>
			public IFMM_RMLNode FmmNode { get; set; }
		}

		/// <summary>
		/// Holds a plug row as display strings plus its node. Its property names must also match
		/// z_ColumnName2PropertyName for sorting to work.
		/// </summary>
		private class PlugViewItem
		{
			public string Location { get; set; }
			public string StationNumber { get; set; }
			public string UsersDescription { get; set; }
			public string DeviceID { get; set; }
			public string PlugNumber { get; set; }
			public FourpolePlugSettings PlugSettings { get; set; }
			public IFMM_RMLNode FmmNode { get; set; }
		}
	}
}
