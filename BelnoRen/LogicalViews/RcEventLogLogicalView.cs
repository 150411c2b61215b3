/*
 * Keeps a DataSet table of event-log rows, newest at the top, in step with the event log manager
 * and its broker. The constructor builds the table schema and loads the first batch under a
 * SmartMonitor lock. RefreshMe/UpdateMe compares the manager's oldest event ID and added-event
 * counter with the values seen last time. It trims rows that fell out of the log, and reloads
 * through InitLogicalView when events were added or the fetch size changed. Fetch sizes come from
 * enum names: the numeric part after the prefix is the row count, and a non-numeric part means
 * all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Valreren.Framework.Business;
using Valreren.Foundation.UserAuthenticationMonitor;
using Valreren.Domain.TechnicalServices.ActionsGeneral;
using Valreren.Framework.Business.Interfaces;
using Valreren.Foundation.TimeHandling;
using Valreren.Framework.Business.IBroker;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Framework.Utilities;

namespace BelnoRen.LogicalViews
{
    internal class RcEventLogLogicalView
    {
        #region private data -------------------------------------------------------

        /// <summary>
        /// Stripped from enum names to show and parse fetch choices, so FCO_2000 appears as 2000.
        /// </summary>
        private const string FetchChoicePrefix = "FCO_";
        /// <summary>
        /// Each name must be the prefix plus a number or plus All. InitLogicalView parses the text
        /// after the prefix as the row count, and a name that fails to parse causes a clear without
        /// a full fetch.
        /// </summary>
        private enum FetchChoiceOptions
        {
            FCO_1000,
            FCO_2000,
            FCO_5000,
            FCO_All,
        }

        private IRcEventLogBroker m_RcEventLogBroker = null;
        private Valreren.Framework.Business.Interfaces.IRcEventLog m_RcEventLog = null;

        /// <summary>
        /// Snapshot of RcEventAddedTrigCounter from the last load; a different value on the next
        /// update means events were added and a reload is due.
        /// </summary>
        int m_LastUpdateCounter = -1;
        /// <summary>
        /// Highest OldestEventID taken from the manager. Starting at Int32.MinValue, the first
        /// update trims rows as soon as the manager reports any larger oldest ID.
        /// </summary>
        int m_LastOldestEventID = Int32.MinValue;
        /// <summary>
        /// Set once, from the first event processed while it is MinValue; clearing the table does
        /// not reset it.
        /// </summary>
        int m_LastOldestFetchedEventID = Int32.MinValue;
        /// <summary>
        /// Largest EventID held in the table. Int32.MinValue means nothing is held or a rebuild is
        /// due, and the value is passed to the broker on every fetch.
        /// </summary>
        int m_LastNewestEventID = Int32.MinValue;

        FetchChoiceOptions m_FetchChoice = FetchChoiceOptions.FCO_1000;

        private DataSet m_LogicalView = new DataSet("RcEventLogList");

        #endregion

        #region Constructors -------------------------------------------------------

        public RcEventLogLogicalView(IRcEventLogBroker TheRcEventLogBroker, Valreren.Framework.Business.Interfaces.IRcEventLog TheRcEventLog)
        {
            m_RcEventLogBroker = TheRcEventLogBroker;
            m_RcEventLog = TheRcEventLog;

            // Schema setup, counter snapshot and first load share one lock. The counter is read
            // before loading, so events added during the load cause a reload on the next update.
            using (SmartMonitor.Lock(this))
            {
                SetupLogicalView();
                m_LastUpdateCounter = m_RcEventLog.RcEventAddedTrigCounter;
                InitLogicalView(m_FetchChoice);
            }
        }

        #endregion ------------------------------------------------------------------

        #region Properties ---------------------------------------------------------

        public DataSet LogicalView
        {
            get
            {
                return m_LogicalView;
            }
        }

        #endregion -----------------------------------------------------------------


        /// <summary>
        /// Example: the first call with FCO_1000 parses 1000, and since no newest ID is held it
        /// clears and asks for a full fetch of 1000. Switching to 2000 while 1000 rows are held
        /// clears and full-fetches, because 2000 exceeds the row count. Switching back to 1000
        /// keeps the rows and passes 1000 with no full fetch. With the same choice and a newest ID
        /// held, nothing is cleared and the broker gets count 0 plus that newest ID.
        /// </summary>
        private void InitLogicalView(FetchChoiceOptions TheFetchChoice)
        {
            bool fullFetch = false;
            bool deleteAll = false;
            int NoOfEvents = 0;

            // Check if refresh from old - but only if new fetch is different
            if (m_LastNewestEventID == Int32.MinValue || m_FetchChoice != TheFetchChoice)
            {
                m_FetchChoice = TheFetchChoice;
                // For FCO_All the text "All" fails to parse, so NoOfEvents stays 0 and only
                // deleteAll is set.
                bool res = Int32.TryParse(Enum.GetName(typeof(FetchChoiceOptions), m_FetchChoice).Replace(FetchChoicePrefix,""), out NoOfEvents);
                
                if (!res)
                    deleteAll = true;
                else
                {
                    if (m_LastNewestEventID == Int32.MinValue)
                    {
                        deleteAll = true;
                        fullFetch = true;                        
                    }
                    else
                        if (NoOfEvents > m_LogicalView.Tables["tbRcEventLog"].Rows.Count)
                        {
                            deleteAll = true;
                            fullFetch = true;
                        }
                }
            }


            // Load mode suspends notifications, index upkeep and constraint checks during bulk
            // inserts. EndLoadData in finally restores them even if the broker throws, and rejects
            // rows that break the EventID primary key.
            m_LogicalView.Tables["tbRcEventLog"].BeginLoadData();

            try
            {

                if (deleteAll)
                {
                    m_LogicalView.Tables["tbRcEventLog"].Clear();
                    // Reset so the newest ID is recomputed only from the rows fetched below.
                    m_LastNewestEventID = Int32.MinValue;
                }


                List<RcGeneralEvent> eventList = m_RcEventLogBroker.GetFullRcEventLog(fullFetch, NoOfEvents, m_LastNewestEventID);

                // this relies on Lists being ordered by time - with the most recent first
                // I.e. the Syncmgr produces these Lists of events in that way
                for (int idx = eventList.Count - 1; idx >= 0; idx--)
                {
                    if (eventList[idx].EventID > m_LastNewestEventID)
                        m_LastNewestEventID = eventList[idx].EventID;

                    if (m_LastOldestFetchedEventID == Int32.MinValue)
                        m_LastOldestFetchedEventID = eventList[idx].EventID;

                   BuildRcEventLogRow(eventList[idx], true); 
                }
            }
            finally
            {
                m_LogicalView.Tables["tbRcEventLog"].EndLoadData(); 
            }

        }

        #region LogicalView handling -----------------------------------------------

        private void SetupLogicalView()
        {
            // EventID is the primary key, so an event can appear only once. ItemID holds the Guid
            // the grid matches against containers, and both times are stored as formatted strings.
            DataTable tbRcEventLog = new DataTable("tbRcEventLog");
            
            tbRcEventLog.Columns.AddRange(new DataColumn[] {new DataColumn("EventID", Type.GetType("System.Int32")),
                                                            new DataColumn("EventType", Type.GetType("System.String")),
                                                            new DataColumn("EventDescription", Type.GetType("System.String")),
                                                            new DataColumn("NewValue", Type.GetType("System.String")),
                                                            new DataColumn("OldValue", Type.GetType("System.String")),
                                                            new DataColumn("ValueUnit", Type.GetType("System.String")),
                                                            new DataColumn("EventScope", Type.GetType("System.String")),
                                                            new DataColumn("ItemID", Type.GetType("System.Guid")),
                                                            new DataColumn("ItemDescription", Type.GetType("System.String")),
                                                            new DataColumn("EventTrigger", Type.GetType("System.String")),
                                                            new DataColumn("Trigger", Type.GetType("System.String")),
                                                            new DataColumn("UTCtime", Type.GetType("System.String")),
                                                            new DataColumn("LMTtime", Type.GetType("System.String"))});
            tbRcEventLog.PrimaryKey = new DataColumn[] { tbRcEventLog.Columns["EventID"] };
            m_LogicalView.Tables.Add(tbRcEventLog);
        }

        private void BuildRcEventLogRow(RcGeneralEvent RcGE, bool insertAtTop)
        {
            DataRow RcEvLogRow = CreateRcEventLogRow(RcGE);

            // Enum values are shown with underscores turned into spaces, so a name like A_B shows
            // as "A B".
            RcEvLogRow["EventType"] = RcGE.RcEventType.ToString().Replace("_", " ");
            RcEvLogRow["EventDescription"] = RcGE.RcEventDescription;
            RcEvLogRow["NewValue"] = RcGE.NewValue;
            RcEvLogRow["OldValue"] = RcGE.OldValue;
            RcEvLogRow["ValueUnit"] = RcGE.ValueUnit;
            RcEvLogRow["EventScope"] = RcGE.RcEventScope.ToString().Replace("_", " ");
            RcEvLogRow["ItemID"] = RcGE.RcItemGuid;
            string tmp = RcGE.RcItemDescription;
            string addItemDesc = RcGE.RcAdditionalItemDescription;
            // The trimmed additional description is appended after a space unless it is empty or
            // equals "E0". For example, item "Unit" with " 7 " gives "Unit 7".
            if (addItemDesc != null)
            {
                addItemDesc = addItemDesc.Trim();
                if (!addItemDesc.Equals(String.Empty) && !addItemDesc.Equals("E0")) 
                    tmp = tmp + " " + addItemDesc;
            }
            RcEvLogRow["ItemDescription"] = tmp;
            RcEvLogRow["EventTrigger"] = RcGE.RcEventTrigger.ToString().Replace("_", " ");
            RcEvLogRow["Trigger"] = RcGE.TriggerID;
            RcEvLogRow["UTCtime"] = RcGE.UTC.ToStandardDateAndTime();
            RcEvLogRow["LMTtime"] = RcGE.LMT.ToStandardDateAndTime();

            AddRcEventLogRow(RcEvLogRow, insertAtTop);
        }

        private DataRow CreateRcEventLogRow(RcGeneralEvent RcGE)
        {
            DataRow myNewBaseMonitorViaRow = m_LogicalView.Tables["tbRcEventLog"].NewRow();

            myNewBaseMonitorViaRow["EventID"] = RcGE.EventID;

            return myNewBaseMonitorViaRow;
        }

        private void AddRcEventLogRow(DataRow theRow, bool insertAtTop)
        {
            if (insertAtTop)
                m_LogicalView.Tables["tbRcEventLog"].Rows.InsertAt(theRow, 0);
            else
                m_LogicalView.Tables["tbRcEventLog"].Rows.Add(theRow);
        }

        #endregion -----------------------------------------------------------------



        /// <summary>
        /// Removes rows from the bottom up while their EventID is below newOldestID, stopping at
        /// the first row that is not. This relies on the oldest rows sitting at the bottom.
        /// Example: rows 105 down to 100 with newOldestID 103 remove 100, 101 and 102.
        /// </summary>
        private void DeleteOldEvents(int newOldestID)
        {
            using (SmartMonitor.Lock(this))
            {
                for (int j = m_LogicalView.Tables["tbRcEventLog"].Rows.Count - 1; j >= 0; j--)
                {
                    if (m_LogicalView.Tables["tbRcEventLog"].Rows[j].Field<int>("EventID") >= newOldestID)
                        break;

                    m_LogicalView.Tables["tbRcEventLog"].Rows.RemoveAt(j);
                }
            }
        }

   
        #region public Methods -----------------------------------------------------

        bool UpdateMe(string FetchChoice)
        {
            FetchChoiceOptions tmp;
            try
            {
                // The prefix is prepended, so "2000" maps to FCO_2000; text matching no name, or
                // null, falls back to FCO_All.
                tmp = (FetchChoiceOptions)Enum.Parse(typeof(FetchChoiceOptions), FetchChoicePrefix + FetchChoice);
            }
            catch
            {
                tmp = FetchChoiceOptions.FCO_All;
            }

            bool rebuild = false;

            // Check if to delete old events
            if (m_LastOldestEventID < m_RcEventLog.OldestEventID)
            {
                m_LastOldestEventID = m_RcEventLog.OldestEventID;
                DeleteOldEvents(m_LastOldestEventID);
                rebuild = true;
            }

            // Check if reload is necessary
            if (m_LastUpdateCounter != m_RcEventLog.RcEventAddedTrigCounter || tmp != m_FetchChoice)
            {
                m_LastUpdateCounter = m_RcEventLog.RcEventAddedTrigCounter;

                using (SmartMonitor.Lock(this))
                {
                    InitLogicalView(tmp);
                }

                rebuild = true;
            }

            return rebuild;
        }

        #endregion -----------------------------------------------------------------


        public bool RefreshMe(string FetchChoice)
        {
            return UpdateMe(FetchChoice);                    
        }

        /// <summary>
        /// Returns the names in declaration order without the prefix: 1000, 2000, 5000, All.
        /// </summary>
        public string[] GetFetchChoiceEnum()
        {
            string[] FetchChoices = Enum.GetNames(typeof(FetchChoiceOptions));
            for (int ii = 0; ii < FetchChoices.Length; ++ii)
                FetchChoices[ii] = FetchChoices[ii].Replace(FetchChoicePrefix, "");

            return FetchChoices;
        }
    }
}
