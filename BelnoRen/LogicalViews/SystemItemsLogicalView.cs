/*
 * Keeps a DataSet with one table, tbSystemItems, that mirrors the system's Danbuss nodes, monitor
 * nodes, web service clients, LGPRS nodes and FMM nodes, with one row per object keyed by its
 * Guid. The constructor subscribes to the ListChanged events of six of the lists, then builds the
 * table, computes the connected counts and fills every row. After that, each handler rewrites only
 * the affected row for adds and changes, and clears and rebuilds the whole table for deletions.
 * UpdateSystemItemsRow chooses its branch by the object's interface and reads the shared counts in
 * m_ConnectedCounts and m_ConnectedLGPRScount, so those counts must be computed before rows are
 * written. Alarm state for each row comes from scanning the whole alarm list for alarms owned by
 * that object.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Utilities;
using Valreren.Translation;

namespace BelnoRen.LogicalViews
{
    /// <summary>
    /// Turns several business object lists into one flat table of system items and keeps that table
    /// in step with list change events. Every handler and counter runs under SmartMonitor.Lock on
    /// this instance.
    /// </summary>
    class SystemItemsLogicalView
    {
        /// <summary>
        /// Connected counts, first by network number and then by node number on that network. It is
        /// null until the first CountConnected run. A full count replaces it with a new dictionary,
        /// while a single-node count only edits that node's entry.
        /// </summary>
        private Dictionary<int, Dictionary<int, int>> m_ConnectedCounts = null;
        /// <summary>
        /// Number of containers flagged as LGPRS monitored. -1 means not counted yet, and while it
        /// stays negative the Connected cell of LGPRS rows is not written.
        /// </summary>
        private int m_ConnectedLGPRScount = -1;

        /// <summary>
        /// Holds the single table tbSystemItems, which SetupLogicalView adds and the LogicalView
        /// property exposes.
        /// </summary>
        private DataSet m_LogicalView = new DataSet("SystemItemsView");
        private IBusinessObjectList<IAlarm> m_AlarmList;
        private IBusinessObjectList<IDanbussNode> m_DanbussNodeList;
        private IBusinessObjectList<IMonitorNode> m_MonitorNodeList;
        private IBusinessObjectList<IWebServiceClient> m_WebServiceClientList;
        private IBusinessObjectList<IReeferContainer> m_ContainerList;
        private IBusinessObjectList<ILGPRSnode> m_LGPRSList;
        private IBusinessObjectList<IFMM_RMLNode> m_FMMlist;

        /// <summary>
        /// Stores the lists, then rejects an alarm, Danbuss or container list that cannot raise
        /// change notifications. The other four lists are not checked here.
        /// </summary>
        public SystemItemsLogicalView(
			IBusinessObjectList<IAlarm> alarmList,
			IBusinessObjectList<IDanbussNode> danbussNodesList, 
			IBusinessObjectList<IReeferContainer> containerList, 
			IBusinessObjectList<IMonitorNode> monitorNodesList,
			IBusinessObjectList<IWebServiceClient> webServiceClientList, 
			IBusinessObjectList<ILGPRSnode> lGPRSList,
			IBusinessObjectList<IFMM_RMLNode> fmmList )
        {
                m_AlarmList = alarmList;
                m_DanbussNodeList = danbussNodesList;
                m_ContainerList = containerList;
                m_MonitorNodeList = monitorNodesList;
                m_WebServiceClientList = webServiceClientList;
                m_LGPRSList = lGPRSList;
                m_FMMlist = fmmList;

            if (!alarmList.SupportsChangeNotification || !danbussNodesList.SupportsChangeNotification || !containerList.SupportsChangeNotification)
                throw new ArgumentException("List must be able to notify when changed for this to work");

            // Subscription, table setup, both counts and the first fill run in this order under
            // one lock. The table must exist before InitLogicalView writes rows, and the counts
            // must be ready so the first rows show Connected values. The container list itself is
            // not subscribed, so container changes reach the counts only through Danbuss node
            // events or the public CountConnected().
            using (SmartMonitor.Lock(this))
            {
                m_DanbussNodeList.ListChanged += new ListChangedEventHandler(m_DanbussNodeList_ListChanged);
                m_AlarmList.ListChanged += new ListChangedEventHandler(m_AlarmList_ListChanged);
                m_MonitorNodeList.ListChanged += new ListChangedEventHandler(m_MonitorNodeList_ListChanged);
                m_WebServiceClientList.ListChanged += new ListChangedEventHandler(m_WebServiceClientList_ListChanged);
                m_LGPRSList.ListChanged += new ListChangedEventHandler(m_LGPRSList_ListChanged);
                m_FMMlist.ListChanged += new ListChangedEventHandler(m_FMMlist_ListChanged);
                SetupLogicalView();
                CountConnected(null);
                CountLGPRSconnected();
                InitLogicalView();
            }
        }

        /// <summary>
        /// An add or a change rewrites only the row of the FMM node at e.NewIndex. A deletion
        /// rebuilds the whole table, because the removed item is no longer in the list and clearing
        /// is how its row is dropped. Moves are ignored because rows are keyed by Guid, not by
        /// position. A reset throws.
        /// </summary>
        void m_FMMlist_ListChanged(object sender, ListChangedEventArgs e)
        {
            using (SmartMonitor.Lock(this))
            {
                switch (e.ListChangedType)
                {
                    case ListChangedType.ItemAdded:
                        UpdateSystemItemsRow(m_FMMlist[e.NewIndex]);
                        break;
                    case ListChangedType.ItemChanged:
                        UpdateSystemItemsRow(m_FMMlist[e.NewIndex]);
                        break;
                    case ListChangedType.ItemDeleted:
                        this.InitLogicalView();
                        break;
                    case ListChangedType.ItemMoved:
                        break;
                    case ListChangedType.Reset:
                        throw new NotImplementedException();
                }
            }
        }

        /// <summary>
        /// Handled the same way as the FMM list. The Connected cell uses the last
        /// m_ConnectedLGPRScount, which is not recomputed here.
        /// </summary>
        void m_LGPRSList_ListChanged(object sender, ListChangedEventArgs e)
        {
            using (SmartMonitor.Lock(this))
            {
                switch (e.ListChangedType)
                {
                    case ListChangedType.ItemAdded:
                        UpdateSystemItemsRow(m_LGPRSList[e.NewIndex]);
                        break;
                    case ListChangedType.ItemChanged:
                        UpdateSystemItemsRow(m_LGPRSList[e.NewIndex]);
                        break;
                    case ListChangedType.ItemDeleted:
                        this.InitLogicalView();
                        break;
                    case ListChangedType.ItemMoved:
                        break;
                    case ListChangedType.Reset:
                        throw new NotImplementedException();
                }
            }
        }

        /// <summary>
        /// Handled the same way as the FMM list, for web service clients.
        /// </summary>
        void m_WebServiceClientList_ListChanged(object sender, ListChangedEventArgs e)
        {
            using (SmartMonitor.Lock(this))
            {
                switch (e.ListChangedType)
                {
                    case ListChangedType.ItemAdded:
                        UpdateSystemItemsRow(m_WebServiceClientList[e.NewIndex]);
                        break;
                    case ListChangedType.ItemChanged:
                        UpdateSystemItemsRow(m_WebServiceClientList[e.NewIndex]);
                        break;
                    case ListChangedType.ItemDeleted:
                        this.InitLogicalView();
                        break;
                    case ListChangedType.ItemMoved:
                        break;
                    case ListChangedType.Reset:
                        throw new NotImplementedException();
                }
            }
        }


		/// <summary>
		/// An added or changed alarm rewrites only its owner's row, so the owner's AlarmStatus
		/// follows the alarm. Any other change type is handled as in the node handlers.
		/// </summary>
		void m_AlarmList_ListChanged(object sender, ListChangedEventArgs e)
		{
            using (SmartMonitor.Lock(this))
			{
				switch (e.ListChangedType)
				{
					case ListChangedType.ItemAdded:
					case ListChangedType.ItemChanged:
						//Find the alarm
						IAlarm a = (IAlarm)m_AlarmList[e.NewIndex];
						// Owners are searched only among Danbuss nodes, web service clients and
						// FMM nodes, so alarms owned by LGPRS or monitor nodes do not refresh a
						// row here. An unknown owner gives null and nothing is updated.
						IAlarmable ownerOfAlarm = FindOwner(a);
						if (ownerOfAlarm is IDanbussNode || ownerOfAlarm is IWebServiceClient || ownerOfAlarm is IFMM_RMLNode)
							UpdateSystemItemsRow(ownerOfAlarm);
						break;
					// A removed alarm can no longer be read from the list, so every row is rebuilt
					// to recompute its AlarmStatus.
					case ListChangedType.ItemDeleted:
						InitLogicalView();
						break;
					case ListChangedType.ItemMoved:
						break;
					case ListChangedType.Reset:
						throw new NotImplementedException();
				}
			}
		}

		/// <summary>
		/// Looks OwnerID up in the Danbuss, web service client and FMM lists, in that order. It
		/// returns the first hit cast to IAlarmable, or null when nothing matches or the hit is not
		/// IAlarmable.
		/// </summary>
		private IAlarmable FindOwner(IAlarm theAlarm)
		{
			object o = m_DanbussNodeList.Find(theAlarm.OwnerID);
			if (o == null)
				o = m_WebServiceClientList.Find(theAlarm.OwnerID);
			if (o == null)
				o = m_FMMlist.Find(theAlarm.OwnerID);
			return o as IAlarmable;
		}

        /// <summary>
        /// Returns the DataSet object itself, so a reader holding it sees rows change as the
        /// handlers update them.
        /// </summary>
        public DataSet LogicalView { get { return m_LogicalView; } } 

        #region Logical view, set up and update

        /// <summary>
        /// Clears tbSystemItems and writes one row per object from the five node lists in a fixed
        /// order. It relies on SetupLogicalView having added the table and on counts computed
        /// earlier, since it does not recount.
        /// </summary>
        void InitLogicalView()
        {
            m_LogicalView.Tables["tbSystemItems"].Clear();
            foreach (IDanbussNode dn in m_DanbussNodeList)
                UpdateSystemItemsRow(dn);
            foreach (IMonitorNode mn in m_MonitorNodeList)
                UpdateSystemItemsRow(mn);
            foreach(IWebServiceClient scn in m_WebServiceClientList)
                UpdateSystemItemsRow(scn);
            foreach (ILGPRSnode g in m_LGPRSList)
                UpdateSystemItemsRow(g);
			foreach (IFMM_RMLNode f in m_FMMlist)
				UpdateSystemItemsRow(f);
        }

        /// <summary>
        /// Builds the table schema. The statistics columns are strings so that one cell can hold a
        /// number with a percentage, a translated "No data" text or an empty string.
        /// </summary>
        void SetupLogicalView()
        {
            DataTable theTable = new DataTable("tbSystemItems");
            theTable.Columns.AddRange(new DataColumn[] { new DataColumn("Guid", typeof(Guid)),
                                                        new DataColumn("Name", typeof(string)),
														new DataColumn("NetworkNo", typeof(byte)),
														new DataColumn("NodeNo", typeof(byte)),
														new DataColumn("NodeDescription",typeof(string)),
                                           	            new DataColumn("Online", typeof(bool)),
														new DataColumn("Software", typeof(string)),
														new DataColumn("Group", typeof(string)),
														new DataColumn("Hardware", typeof(string)),
														new DataColumn("Activity", typeof(string)),
                                                        new DataColumn("Connected", typeof(int)),
														new DataColumn("TotalTransmissions",typeof(string)),
														new DataColumn("TotalRetrans",typeof(string)),
														new DataColumn("NoOfRejects",typeof(string)),
														new DataColumn("NoOfDataErrors",typeof(string)),
														new DataColumn("NoOfDeadNode",typeof(string)),
														new DataColumn("NoOfLateAnswer",typeof(string)),
														new DataColumn("NoOfNoAnswer",typeof(string)),
														
														new DataColumn("AlarmStatus",typeof(FlashStyle))});
            // Guid is the primary key, which lets Rows.Find locate an object's row in
            // GetOrCreateSystemItemsRow and DeleteSystemItemsRow.
            theTable.PrimaryKey =  new DataColumn[] {theTable.Columns["Guid"]};

            m_LogicalView.Tables.Add(theTable);
        }

        /// <summary>
        /// Writes the row of one object, creating the row if needed. The object is tested against
        /// each node interface in turn, and every matching branch writes to the same row, so for an
        /// object implementing several interfaces the later branch overwrites the columns it sets.
        /// An object of none of these types is ignored.
        /// </summary>
        void UpdateSystemItemsRow(Object node)
        {
			DataRow row;
            IDanbussNode dn = node as IDanbussNode;
            if (dn != null)
            {
                // Get a handle to the row to update
                row = GetOrCreateSystemItemsRow(dn);
                row["Online"] = dn.Online;
                row["Software"] = dn.SoftwareVersion;
				// A MasterGroup of 255 is shown as "Undefined", and any other value as its number.
				if (dn.MasterGroup == 255)
					row["Group"] = "Undefined";
				else
					row["Group"] = dn.MasterGroup.ToString();
				row["Hardware"] = dn.HardwareType.ToString();
				row["Activity"] = dn.Activity;
                row["Name"] = dn.Name;
				row["NodeNo"] = dn.NodeNumber;
				row["NetworkNo"] = dn.Network;
				row["NodeDescription"] = dn.NodeDescription;
                // Connected is read from m_ConnectedCounts[Network][NodeNumber]. A missing network
                // or node entry, or no count yet, gives 0.
                int noOfConnectedContainers = 0;
                if (m_ConnectedCounts != null)
                {
                    Dictionary<int, int> nodeList;
                    if (m_ConnectedCounts.TryGetValue(dn.Network, out nodeList) && nodeList.ContainsKey(dn.NodeNumber))
                        noOfConnectedContainers = nodeList[dn.NodeNumber];
                }
                row["Connected"] = noOfConnectedContainers; 
                

                // Any unacknowledged in-alarm alarm makes the row Flash. Otherwise, an
                // acknowledged in-alarm alarm makes it Steady, and alarms not in alarm are
                // ignored. For example, one acked and one unacked alarm on the node give Flash.
                bool hasAck = false;
                bool notAck = false;

				foreach (object ao in m_AlarmList)
				{
					IAlarm alarm = (IAlarm) ao;
                    if (alarm.OwnerID == dn.Id)
                    {
                        if (alarm.InAlarm)
                        {
                            if (alarm.IsAcked)
                                hasAck = true;
                            else
                                notAck = true;
                        }
                    }
                }
                if (notAck)
                    row["AlarmStatus"] = FlashStyle.Flash;
                else if (hasAck)
                    row["AlarmStatus"] = FlashStyle.Steady;
                else
                    row["AlarmStatus"] = FlashStyle.None;
				DanbussNodeStatistics.Stats stats = dn.StatDeltas;
				// Only masters show statistics. For any other node, all seven statistics columns
				// are blanked.
				if (!stats.IsMaster)
				{
					row["TotalTransmissions"] = string.Empty;
					row["TotalRetrans"] = string.Empty;
					row["NoOfRejects"] = string.Empty;
					row["NoOfDataErrors"] = string.Empty;
					row["NoOfDeadNode"] = string.Empty;
					row["NoOfLateAnswer"] = string.Empty;
					row["NoOfNoAnswer"] = string.Empty;
				}
				else
				{
					// A negative counter means no data, and the cell shows the translated "No
					// data" text instead.
					string defaultTxt = Translator.Translate("No data");
					string val = defaultTxt;
					if (stats.TotalTransmissions >= 0)
						val = stats.TotalTransmissions.ToString();
					row["TotalTransmissions"] = val;

					// Percentages appear only when TotalTransmissions is positive, which also
					// keeps the divisions below from dividing by zero.
					bool showPercent = stats.TotalTransmissions > 0;
					val = defaultTxt;
					if (stats.TotalRetrans >= 0)
					{
						val = stats.TotalRetrans.ToString();
						// Integer percentage, truncated: 7 retransmissions out of 200
						// transmissions gives 700/200 = 3, shown as "7 (3%)".
						if (showPercent)
							val +=" (" + (stats.TotalRetrans*100/stats.TotalTransmissions) + "%)";
					}
					row["TotalRetrans"] = val;

					val = defaultTxt;
					if (stats.NoOfRejects >= 0)
					{
						val = stats.NoOfRejects.ToString();
						if (showPercent)
							val +=" (" + (stats.NoOfRejects*100/stats.TotalTransmissions) + "%)";

					}
					row["NoOfRejects"] = val;

					val = defaultTxt;
					if (stats.NoOfDataErrors >= 0)
					{
						val = stats.NoOfDataErrors.ToString();
						if (showPercent)
							val +=" (" + (stats.NoOfDataErrors*100/stats.TotalTransmissions) + "%)";
					}
					row["NoOfDataErrors"] = val;

					val = defaultTxt;
					if (stats.NoOfDeadNode >= 0)
					{
						val = stats.NoOfDeadNode.ToString();
						if (showPercent)
							val +=" (" + (stats.NoOfDeadNode*100/stats.TotalTransmissions) + "%)";
					}
					row["NoOfDeadNode"] = val;

					val = defaultTxt;
					if (stats.NoOfLateAnswer >= 0)
					{
						val = stats.NoOfLateAnswer.ToString();
						if (showPercent)
							val +=" (" + (stats.NoOfLateAnswer*100/stats.TotalTransmissions) + "%)";
					}
					row["NoOfLateAnswer"] = val;

					val = defaultTxt;
					if (stats.NoOfNoAnswer >= 0)
					{
						val = stats.NoOfNoAnswer.ToString();
						if (showPercent)
							val +=" (" + (stats.NoOfNoAnswer*100 /stats.TotalTransmissions) + "%)";
					}
					row["NoOfNoAnswer"] = val;
				}	
            }
            IMonitorNode mn = node as IMonitorNode;
            if (mn != null)
            {
                // Monitor nodes get fixed Software, Group and Hardware texts and always
                // AlarmStatus None. NodeNo, NetworkNo, Connected and the statistics columns are
                // not written, so a new row keeps them DBNull.
                row = GetOrCreateSystemItemsRow(mn);
                // Online, and announced online by a change, count as online.
                row["Online"] = (mn.OnlineState == MonitorNodeStates.Online || mn.OnlineState == MonitorNodeStates.OnlineByChange);
                row["Software"] = "BelnoRen";
                row["Group"] = "-";
                row["Hardware"] = "PC";
                row["Activity"] = "";
                // Name is the machine name followed by all current IP addresses joined with ", "
                // in parentheses. With no addresses, it is just the machine name.
                string mon = string.Empty;
                if (mn.CurrentIPaddresses.Count > 0)
                {
                    mon = mn.CurrentIPaddresses[0];
                    if (mn.CurrentIPaddresses.Count > 1)
                    {
                        for (int i = 1; i < mn.CurrentIPaddresses.Count; i++)
                            mon = mon + ", " + mn.CurrentIPaddresses[i];
                    }
                }
                if (mon == string.Empty)
                    mon = mn.MonitorMachineName;
                else
                    mon = mn.MonitorMachineName + " (" + mon + ")";
                row["Name"] = mon;
                row["NodeDescription"] = mn.UserDecidedNamePart + " (" + mn.UsersWindowsLoginName + ")";
                row["AlarmStatus"] = FlashStyle.None;
            }
            IWebServiceClient wsc = node as IWebServiceClient;
            if (wsc != null)
            {
                // Get a handle to the row to update
                row = GetOrCreateSystemItemsRow(wsc);
                // External systems get fixed texts, node and network numbers of 0, a Connected
                // count of 0 and blank statistics.
                row["Online"] = wsc.Online;
                row["Software"] = "";
                row["Group"] = "";
                row["Hardware"] = "External system";
                row["Activity"] = "";
                row["Name"] = wsc.Name;
                row["NodeNo"] = 0;
                row["NetworkNo"] = 0;
                row["NodeDescription"] = "External System";
                row["Connected"] = 0;


                // Same alarm rule as for Danbuss nodes: an unacknowledged in-alarm alarm gives
                // Flash, an acknowledged one gives Steady, and otherwise None.
                bool hasAck = false;
                bool notAck = false;

                foreach (object ao in m_AlarmList)
                {
                    IAlarm alarm = (IAlarm)ao;
                    if (alarm.OwnerID == wsc.Id)
                    {
                        if (alarm.InAlarm)
                        {
                            if (alarm.IsAcked)
                                hasAck = true;
                            else
                                notAck = true;
                        }
                    }
                }
                if (notAck)
                    row["AlarmStatus"] = FlashStyle.Flash;
                else if (hasAck)
                    row["AlarmStatus"] = FlashStyle.Steady;
                else
                    row["AlarmStatus"] = FlashStyle.None;

                //IWebServiceClient does not have statisticals
                row["TotalTransmissions"] = string.Empty;
                row["TotalRetrans"] = string.Empty;
                row["NoOfRejects"] = string.Empty;
                row["NoOfDataErrors"] = string.Empty;
                row["NoOfDeadNode"] = string.Empty;
                row["NoOfLateAnswer"] = string.Empty;
                row["NoOfNoAnswer"] = string.Empty;
            }

            ILGPRSnode g = node as ILGPRSnode;
            if (g != null)
            {
                // Get a handle to the row to update
                row = GetOrCreateSystemItemsRow(g);
                // Both active and inactive (idle) count as online, and the raw state is shown as the
                // activity.
                row["Online"] = (g.LGPRSstatus == LGPRSstates.Active || g.LGPRSstatus == LGPRSstates.Inactive);
                row["Software"] = "";
                row["Group"] = "";
                row["Hardware"] = "Container Mobile Network System";
                row["Activity"] = g.LGPRSstatus.ToString();
                row["Name"] = g.Name;
                row["NodeNo"] = 0;
                row["NetworkNo"] = 0;
                row["NodeDescription"] = "Container Mobile Network";
				// Connected is written only after CountLGPRSconnected has run, and every LGPRS row
				// shows the same total.
				if (m_ConnectedLGPRScount >= 0)
					row["Connected"] = m_ConnectedLGPRScount; 


                bool hasAck = false;
                bool notAck = false;

                foreach (object ao in m_AlarmList)
                {
                    IAlarm alarm = (IAlarm)ao;
                    if (alarm.OwnerID == g.Id)
                    {
                        if (alarm.InAlarm)
                        {
                            if (alarm.IsAcked)
                                hasAck = true;
                            else
                                notAck = true;
                        }
                    }
                }
                if (notAck)
                    row["AlarmStatus"] = FlashStyle.Flash;
                else if (hasAck)
                    row["AlarmStatus"] = FlashStyle.Steady;
                else
                    row["AlarmStatus"] = FlashStyle.None;


                row["TotalTransmissions"] = string.Empty;
                row["TotalRetrans"] = string.Empty;
                row["NoOfRejects"] = string.Empty;
                row["NoOfDataErrors"] = string.Empty;
                row["NoOfDeadNode"] = string.Empty;
                row["NoOfLateAnswer"] = string.Empty;
                row["NoOfNoAnswer"] = string.Empty;


            }

			IFMM_RMLNode f = node as IFMM_RMLNode;
			if (f != null)
			{
				// Get a handle to the row to update
				row = GetOrCreateSystemItemsRow(f);
				// FMM nodes take Online, software version, master node and net numbers and
				// ConnectedCount directly from the node. Activity shows the last poll answer time.
				row["Online"] = f.IsOnline;
				row["Software"] = f.SoftwareVersion;
				row["Group"] = "";

				string pseudos = string.Empty;
				// A pseudo container ID that is not blank is inserted after "FMM" in the Hardware
				// text. Otherwise, "FMM" is followed directly by the description in parentheses.
				if (!string.IsNullOrWhiteSpace(f.MyPseudoContainersID))
					pseudos = " " + f.MyPseudoContainersID;
				row["Hardware"] = "FMM" + pseudos + " (Fourpole Monitoring Module)";

				row["Activity"] = f.LastPollAnswerUTC;
				row["Name"] = f.Name;
				row["NodeNo"] = f.MasterNode;
				row["NetworkNo"] = f.MasterNet;
				row["NodeDescription"] = f.NodeDescription;
				row["Connected"] = f.ConnectedCount;


				bool hasAck = false;
				bool notAck = false;

				foreach (object ao in m_AlarmList)
				{
					IAlarm alarm = (IAlarm)ao;
					if (alarm.OwnerID == f.Id)
					{
						if (alarm.InAlarm)
						{
							if (alarm.IsAcked)
								hasAck = true;
							else
								notAck = true;
						}
					}
				}
				if (notAck)
					row["AlarmStatus"] = FlashStyle.Flash;
				else if (hasAck)
					row["AlarmStatus"] = FlashStyle.Steady;
				else
					row["AlarmStatus"] = FlashStyle.None;

				// Only three FMM counters are shown, in the transmission, data error and no-answer
				// columns, and the other statistics columns are blanked.
				row["TotalTransmissions"] = f.MsgCount;
				row["TotalRetrans"] = string.Empty;
				row["NoOfRejects"] = string.Empty;
				row["NoOfDataErrors"] = f.Invalids;
				row["NoOfDeadNode"] = string.Empty;
				row["NoOfLateAnswer"] = string.Empty;
				row["NoOfNoAnswer"] = f.NoRespons;
			}

		}

        /// <summary>
        /// Finds the row by the object's Id through the Guid primary key. If there is none, it adds
        /// a new row holding only the Guid, so callers fill the other columns after the row is
        /// already in the table.
        /// </summary>
        DataRow GetOrCreateSystemItemsRow(IBusinessObject dn)
        {
            DataRow row = m_LogicalView.Tables["tbSystemItems"].Rows.Find(dn.Id);
            if (row == null)
            {
                row = m_LogicalView.Tables["tbSystemItems"].NewRow();
                row["Guid"] = dn.Id;
                m_LogicalView.Tables["tbSystemItems"].Rows.Add(row);
            }
            return row;
        }
        /// <summary>
        /// Removes the row with this Guid if one exists, and does nothing when there is no match.
        /// </summary>
        void DeleteSystemItemsRow(Guid id)
        {
            DataRow row = m_LogicalView.Tables["tbSystemItems"].Rows.Find(id);
            if (row != null)
            {
                m_LogicalView.Tables["tbSystemItems"].Rows.Remove(row);
            }
        }
        #endregion

        #region List change and other data change event handler methods

        /// <summary>
        /// Unlike the other handlers, this one catches every exception, including the one thrown
        /// for a reset, and writes it to the error log instead of letting it propagate to the list.
        /// </summary>
        void m_DanbussNodeList_ListChanged(object sender, ListChangedEventArgs e)
        {
            string errDetails;
            using (SmartMonitor.Lock(this))
            {
                try
                {
                    switch (e.ListChangedType)
                    {
                        case ListChangedType.ItemAdded:
                            // The count is updated before the row is written, so a new row already
                            // shows the node's Connected value.
                            CountConnected((IDanbussNode)m_DanbussNodeList[e.NewIndex]);
                            UpdateSystemItemsRow((IDanbussNode)m_DanbussNodeList[e.NewIndex]);
                            break;
                        case ListChangedType.ItemChanged:
                            // Only a change to Online, Network or NodeNumber triggers a recount
                            // for the node, and any other property change just rewrites the row. A
                            // null PropertyDescriptor throws here and ends in the catch below, so
                            // the row is not rewritten.
                            if (e.PropertyDescriptor.DisplayName.Equals("Online") || e.PropertyDescriptor.DisplayName.Equals("Network")
                                || e.PropertyDescriptor.DisplayName.Equals("NodeNumber"))
                                CountConnected((IDanbussNode)m_DanbussNodeList[e.NewIndex]);
                            UpdateSystemItemsRow((IDanbussNode)m_DanbussNodeList[e.NewIndex]);
                            break;
                        case ListChangedType.ItemDeleted:
                            this.InitLogicalView();
                            break;
                        case ListChangedType.ItemMoved:
                            break;
                        case ListChangedType.Reset:
                            throw new NotImplementedException();
                    }
                }
                catch (Exception ex)
                {
                    // Adds a hint about the index: a null list, a negative NewIndex, or a NewIndex
                    // past the end of the list. In any other case, the details stay empty.
                    errDetails = string.Empty;
                    if (m_DanbussNodeList == null)
                        errDetails = "m_DanbussNodeList was null";
                    else if (e.NewIndex < 0)
                        errDetails = "e.NewIndex is negative";
                    else if (m_DanbussNodeList.Count < e.NewIndex + 1)
                        errDetails = "e.NewIndex is " + e.NewIndex.ToString() + " while m_DanbussNodeList.Count is " + m_DanbussNodeList.Count.ToString();
                    TextLog.WriteErrorLog("SystemItemsLogicalView.m_DanbussNodeList_ListChanged caused exception: " + ex.Message
                        + ", e.ListChangedType is " + e.ListChangedType.ToString() + ", " + errDetails);
                }
            }
        }

        /// <summary>
        /// Handled the same way as the FMM list, for monitor nodes.
        /// </summary>
        void m_MonitorNodeList_ListChanged(object sender, ListChangedEventArgs e)
        {
            using (SmartMonitor.Lock(this))
            {
                switch (e.ListChangedType)
                {
                    case ListChangedType.ItemAdded:
                        UpdateSystemItemsRow(m_MonitorNodeList[e.NewIndex]);
                        break;
                    case ListChangedType.ItemChanged:
                        UpdateSystemItemsRow(m_MonitorNodeList[e.NewIndex]);
                        break;
                    case ListChangedType.ItemDeleted:
                        this.InitLogicalView();
                        break;
                    case ListChangedType.ItemMoved:
                        break;
                    case ListChangedType.Reset:
                        throw new NotImplementedException();
                }
            }
        }

        /// <summary>
        /// Full recount: rebuilds the container and virtual counts from scratch and the LGPRS
        /// total, then rewrites every Danbuss and LGPRS row so their Connected cells show the new
        /// values. Rows of other types are not touched.
        /// </summary>
        public void CountConnected()
        {
            CountConnected(null);
            foreach (IDanbussNode dn in m_DanbussNodeList) UpdateSystemItemsRow(dn);
            CountLGPRSconnected();
            foreach (ILGPRSnode g in m_LGPRSList) UpdateSystemItemsRow(g);
        }

        /// <summary>
        /// With null, rebuilds m_ConnectedCounts for all nodes. With a node, it drops that node's
        /// entry and counts it again, but only masters, RS2LAN nodes and COM port nodes get a new
        /// entry. A null or empty Danbuss list leaves an empty dictionary and returns.
        /// </summary>
        private void CountConnected(IDanbussNode idbn)
        {
            using (SmartMonitor.Lock(this))
            {
                if (m_DanbussNodeList == null || m_DanbussNodeList.Count == 0)
                {
                    m_ConnectedCounts = new Dictionary<int, Dictionary<int, int>>();
                    return;
                }

                // A null node starts a new dictionary. For a given node, only its own entry is
                // removed, and only if its network is already present.
                if (idbn == null)
                    m_ConnectedCounts = new Dictionary<int, Dictionary<int, int>>();
                else if (m_ConnectedCounts.ContainsKey(idbn.Network))
                {
                    Dictionary<int, int> nodeList;
                    if (m_ConnectedCounts.TryGetValue(idbn.Network, out nodeList))
                    {
                        if (nodeList.ContainsKey(idbn.NodeNumber))
                            nodeList.Remove(idbn.NodeNumber);
                    }
                }
                // In this if the container count is updated.
                // It updates one node if idbn is the node in question.
                // It updates all nodes if idbn is null or the updated node is a master
                if (idbn == null || idbn.IsMaster)
                {
                    // Counts only containers that report online and have non-negative integer
                    // master net and node numbers. For a single node, containers on other net or
                    // node numbers are skipped.
                    foreach (Object co in m_ContainerList)
                    {
                        IReeferContainer c = (IReeferContainer)co;
                        Object connectedCheck = c.GetDataPointValue(ContainerDataPoint.Generic_General_Online);
                        if (connectedCheck == null || !(bool)connectedCheck) // Not connected or no info on it
                            continue;

                        // A data point that is null or not an int leaves the value at -1, which
                        // causes the container to be skipped.
                        int containerNetNo = -1;
                        connectedCheck = c.GetDataPointValue(ContainerDataPoint.Generic_Diagnostic_CurrentMasterNetNo);
                        if (connectedCheck != null && connectedCheck is int)
                            containerNetNo = (int)(connectedCheck);
                        if (containerNetNo < 0) // Net info is erroneous
                            continue;

                        if (idbn != null && idbn.Network != containerNetNo) // The node we are updating has not the same net no as the container in question - skip this container in the list
                            continue;

                        int containerNodeNo = -1;
                        connectedCheck = c.GetDataPointValue(ContainerDataPoint.Generic_Diagnostic_CurrentMasterNodeNo);
                        if (connectedCheck != null && connectedCheck is int)
                            containerNodeNo = (int)connectedCheck;
                        if (containerNodeNo < 0) // Node info is erroneous
                            continue;

                        if (idbn != null && idbn.NodeNumber != containerNodeNo) // The node we are updating has not the node no as the container in question - skip this container in the list
                            continue;

                        // Counts add up per master: three online containers under network 2, node
                        // 5 give m_ConnectedCounts[2][5] = 3.
                        if (!m_ConnectedCounts.ContainsKey(containerNetNo))
                        {
                            Dictionary<int, int> netList = new Dictionary<int, int>();
                            netList.Add(containerNodeNo, 1);
                            m_ConnectedCounts.Add(containerNetNo, netList);
                        }
                        else
                        {
                            Dictionary<int, int> netList;
                            if (m_ConnectedCounts.TryGetValue(containerNetNo, out netList))
                            {
                                if (!netList.ContainsKey(containerNodeNo))
                                    netList.Add(containerNodeNo, 1);
                                else
                                    netList[containerNodeNo] += 1;
                            }
                        }
                    } // End of foreach container
                } // End of idbn IsMaster test

                // In this if the "virtual" node count is updated.
                // It updates one node if idbn is the node in question.
                // It updates all nodes if idbn is null or the updated node is a master
                // A subtle but important difference between this and above is that this updates all nodes for a master.
                if (idbn == null || idbn.IsRS2LAN || idbn.IsComPort)
                {
                    // plows keeps the loop going. For a single node it is false, so the body runs
                    // once with xdn = idbn. For a full count it stays true until index reaches the
                    // list end: with three nodes, the body runs for indexes 0, 1 and 2 and stops
                    // when index becomes 3. The early return above ensures index 0 exists.
                    bool plows = true;
                    int index = 0;
                    IDanbussNode xdn = idbn;
                    if (idbn != null) plows = false;
                    do
                    {
                        if (idbn == null)
                        {
                            xdn = (IDanbussNode)m_DanbussNodeList[index++];
                            if (index >= m_DanbussNodeList.Count) plows = false;
                        }
                        // An RS2LAN or COM port node gets 1 for each online master on its own
                        // network. With two online masters on network 4, such a node on network 4
                        // gets 2 at its node number. With no online master there, it gets no entry
                        // and shows 0.
                        if (xdn.IsRS2LAN || xdn.IsComPort)
                        {
                            foreach(IDanbussNode xm in m_DanbussNodeList) if (xm.IsMaster && xm.Online && xdn.Network == xm.Network)
                            {
                                    if (!m_ConnectedCounts.ContainsKey(xdn.Network))
                                    {
                                        Dictionary<int, int> netList = new Dictionary<int, int>();
                                        netList.Add(xdn.NodeNumber, 1);
                                        m_ConnectedCounts.Add(xdn.Network, netList);
                                    }
                                    else
                                    {
                                        Dictionary<int, int> netList;
                                        if (m_ConnectedCounts.TryGetValue(xdn.Network, out netList))
                                        {
                                            if (!netList.ContainsKey(xdn.NodeNumber))
                                                netList.Add(xdn.NodeNumber, 1);
                                            else
                                                netList[xdn.NodeNumber] += 1;
                                        }
                                    }
                            }
                        }
                    }
                    while (plows);
                }
            }
        }
                
                

        /// <summary>
        /// Counts containers whose LGPRS monitored data point is true, and a null value counts as
        /// not monitored. The new total replaces the previous one and is shown on every LGPRS row.
        /// </summary>
        private void CountLGPRSconnected()
        {
            using (SmartMonitor.Lock(this))
            {
                m_ConnectedLGPRScount = 0;
                foreach (Object co in m_ContainerList)
                {
                    IReeferContainer c = (IReeferContainer)co;
                    Object connectedCheck = c.GetDataPointValue(ContainerDataPoint.Generic_Internal_LGPRSmonitored);
                    if (connectedCheck == null || !(bool)connectedCheck) // Not connected or no info on it
                        continue;

                    m_ConnectedLGPRScount++;
                } // End of foreach container

            }
        }

        #endregion
    }
}
