using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Valreren.Business.Alarms;
using Valreren.Domain.TechnicalServices.ActionsServer;
using Valreren.Framework.Business.Interfaces;
using Valreren.Business.Stats;
using Valreren.Business.Settings;
using Valreren.Domain.DataInterChange.RDCcommon;
using Valreren.Utilities;
using Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary;
using Valreren.Framework.TelraVik;
using Valreren.Business.PLS;
using Valreren.Framework.TelraVik.Events;
using Valreren.Framework.TelraVik.Orders;

namespace Valreren.Business.Broker
{
    /// <summary>
    /// Class which represents a business broker class
    /// </summary>
    public partial class ReeferContainerBroker : BrokerBase<IReeferContainer>, IReeferContainerBrokerBusiness
    {
        #region members
        /// <summary>
        /// Enum specifying how to cleanup RecentlyDeleted states in method RecentlyDeleted
        /// </summary>
        public enum RecentlyDeletedListCleanup
        {
            /// <summary>
            /// RecentlyDeleted states of more than 2 hours old are removed
            /// because they could not have been simultaneous in plug history
            /// </summary>
            After,
            /// <summary>
            /// RecentlyDeleted states of more than 2 hours old are removed
            /// because they could not have been simultaneous in plug history
            /// </summary>
            Before,
            /// <summary>
            /// No RecentlyDeleted cleaning up
            /// </summary>
            NoCleanUp
        }
        private static ReeferContainerBroker instance = null;
        private static SystemSettings m_Settings = null;
        private static IStatistics m_Statistics = null;

        /// <summary>
        /// Tracks a per-container counter and an alarm flag, keyed by the container id given at
        /// construction.
        /// </summary>
        private class PlugTimer
        {
            public readonly string ContainerID;
            public int TimerCount = 0;
            public bool InAlarm = false;
            public PlugTimer(string containerID)
            {
                ContainerID = containerID;
            }
        }

        /// <summary>
        /// Omit or Include demo containers here		
        /// </summary>
        public static bool OmitDemoContainers = false;
        /// <summary>
        /// Indicator for delete containers
        /// </summary>
        public static string DeletedIndicator = "(*)";
        /// <summary>
        /// Indicates the delete state of the container in the list => No delete
        /// </summary>
        public static bool DeleteIndicatorPrefixed = false;

        /// <summary>
        /// Indicates if the current broker is still processing 'work'
        /// </summary>
        private static bool StillBusy = false;

        /// <summary>
        /// The alarm key for a not running generic message server
        /// </summary>
        private static readonly AlarmKey TerminalServer_AlarmKey = new AlarmKey(AlarmGroupEnum.ConnectionGeneric, 3);
        #endregion

        /// <summary>
        /// Allocagtes the walk route file on the valreren virtual drive.
        /// </summary>
        /// <param name="bayPlan">The ship's bayplan.</param>
        /// <param name="walkRouteType">Type of the walk route.</param>
        /// <param name="openLocations">The open locations.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="overWrite">overwrite existing file</param>
        /// <returns></returns>
        public bool CreateAndStoreWalkRoute(ContainerPlanModel.ContainerPlan bayPlan, Valreren.Domain.DataInterChange.RDCcommon.RDCwalkRoute.DefaultWalkRouteTypes walkRouteType, Dictionary<string, string> openLocations, string fileName, bool overWrite)
        {
            /* This call checks if loadsheets demo'ing is enabled
             * If not and the user a non-debug, non-demo user, loadsheets
             * are not allowed to be generated.
             */
            bool CreateWalkRoute = false;
            // Walk routes may be created only in demo mode or when the walk route creation option
            // is enabled.
            if (StatisticsBroker.ClientInstance.DemoMode || (SystemSettingsBroker.ClientInstance.OptionEnabled(ConfigOptions.EnableWalkRouteCreation)))
                CreateWalkRoute = true;
            if (!CreateWalkRoute)
                return false;

            /* Check if file already exists */
            if (!overWrite && CheckWalkRouteExists(fileName))
                return false;

            RDCwalkRoute walkRoute = null;
            bool CreatedWalkRouteSuccessfully = true;

            // The predefined route is used only when both the walk route file and the areas file
            // exist on the file server. Otherwise the default route is built from openLocations.
            if (FileServerBroker.ClientInstance.FileExists("PredefinedWalkroute.txt") &&
                FileServerBroker.ClientInstance.FileExists("PredefinedAreas.txt"))
            {
                #region example path from Break Bulk Vessel
                /*
//
// PredefinedWalkroute.txt
//
001-001-001	070201
001-001-002	070202
...
001-004-001	070401
001-004-002	070402
...
002-001-01	070701
002-001-02	070702
...

//
// PredefinedAreas.txt
//

1	001	
2	002	
3	003	
4	004	
5	002A	
6	002B	
7	002C	
8	002D	
9	002E	
10	002F	
11	002G	
12	002H	
13	002I	
...

//
// PredefinedAreaDesignations.txt
//
PluralName	Rijen
SingularName	Rij
ShortName	Part
LongName	Stukje
					

                */
                #endregion
                try
                {
                    // Each server file is copied into this one temp file before reading, so it is
                    // deleted before every reuse. File.WriteAllBytes overwrites anyway, but the
                    // delete keeps the order explicit.
                    string tempPath = Path.GetTempFileName();
                    // Load predefined Areas:
                    // 1. get path to local copy
                    if (File.Exists(tempPath))
                        File.Delete(tempPath);
                    byte[] xmlFileBytes = FileServerBroker.ClientInstance.ReadFile("PredefinedAreas.txt");
                    File.WriteAllBytes(tempPath, xmlFileBytes);

                    SortedList<int, RdcPlusValrerenXmlFileAreaData> areasData = new SortedList<int, RdcPlusValrerenXmlFileAreaData>();
                    // 2. load the text lines for "areas"
                    StreamReader streamReader = new StreamReader(tempPath);
                    string line;
                    int nextKey = 0;
                    while ((line = streamReader.ReadLine()) != null)
                    {
                        if (string.IsNullOrEmpty(line))
                            continue;

                        //
                        // examples:
                        //
                        // 1
                        // 1	001	
                        //

                        int idx = line.IndexOf("\t");
                        int key;
                        // A numeric first column sets the area key. A non-numeric one takes the
                        // previous key plus one, so keys keep increasing through unnumbered lines.
                        if (int.TryParse(idx < 0 ? line : line.Substring(0, idx), out key))
                            nextKey = key;
                        else
                            nextKey++;

                        line = line.Substring(idx + 1);
                        string shortName;
                        string longName;

                        idx = line.IndexOf("\t");
                        // A second tab separates the short and long names. Without it, the short
                        // name is also used as the long name. With the sample line "1\t001\t", the
                        // short name is "001" and the long name is empty.
                        if (idx > 0)
                        {
                            shortName = line.Substring(0, idx);
                            longName = line.Substring(idx + 1);
                        }
                        else
                        {
                            shortName = line;
                            longName = shortName;
                        }

                        RdcPlusValrerenXmlFileAreaData areaData = new RdcPlusValrerenXmlFileAreaData(shortName, longName);
                        areaData.ID = nextKey;
                        // SortedList.Add throws on a duplicate key. A repeated area number
                        // therefore makes the whole predefined load fail, and the catch returns
                        // false.
                        areasData.Add(nextKey, areaData);
                    }
                    streamReader.Close();

                    if (File.Exists(tempPath))
                        File.Delete(tempPath);
                    xmlFileBytes = FileServerBroker.ClientInstance.ReadFile("PredefinedWalkroute.txt");
                    File.WriteAllBytes(tempPath, xmlFileBytes);

                    MyLocationDataList sortedLocations = new MyLocationDataList();
                    // 3. load the text lines for locations
                    int count = 1;
                    streamReader = new StreamReader(tempPath);
                    while ((line = streamReader.ReadLine()) != null)
                    {
                        if (string.IsNullOrEmpty(line))
                            continue;

                        //
                        // examples:
                        //
                        // 001-001-001	070201
                        //

                        int idx = line.IndexOf("\t");
                        string area = line.Substring(idx + 1);
                        int areaId;
                        // A location line is taken only when the text after the tab is a whole
                        // number area id. Other lines are skipped without consuming a sequence
                        // number.
                        if (int.TryParse(area, out areaId))
                        {
                            // The walk order is the running count of accepted lines, starting at
                            // 1, so the file order is the walk order.
                            LocationData locationData = new LocationData(count++, areaId);
                            sortedLocations.Add(line.Substring(0, idx), locationData);
                        }
                    }
                    streamReader.Close();

                    RdcPlusValrerenXmlFileAreasData areasDesignation = null;
                    // 4. load the text lines for area designations
                    if (FileServerBroker.ClientInstance.FileExists("PredefinedAreaDesignations.txt"))
                    {
                        if (File.Exists(tempPath))
                            File.Delete(tempPath);
                        xmlFileBytes = FileServerBroker.ClientInstance.ReadFile("PredefinedAreaDesignations.txt");
                        File.WriteAllBytes(tempPath, xmlFileBytes);

                        areasDesignation = new RdcPlusValrerenXmlFileAreasData();
                        streamReader = new StreamReader(tempPath);
                        while ((line = streamReader.ReadLine()) != null)
                        {
                            if (string.IsNullOrEmpty(line))
                                continue;

                            //
                            // examples:
                            //
                            //  PluralName	Rijen
                            //  SingularName Rij
                            //  ShortName Part
                            //  LongName Stukje
                            //

                            int idx = line.IndexOf("\t");
                            // Any designation line without a tab, or with the tab first, discards
                            // all designations, and RDCwalkRoute receives null.
                            if (idx <= 0)
                            {
                                areasDesignation = null;
                                break;
                            }
                            string designation = line.Substring(idx + 1);

                            // Keys are matched case-insensitively by substring, tested in the
                            // order plural, singular, short, long. Unmatched keys are ignored.
                            line = line.Substring(0, idx).ToLower();
                            if (line.Contains("plural"))
                                areasDesignation.AreaIsCalledPlural = designation;
                            else if (line.Contains("singular"))
                                areasDesignation.AreaIsCalledSingular = designation;
                            else if (line.Contains("short"))
                                areasDesignation.SubAreaIsCalledShort = designation;
                            else if (line.Contains("long"))
                                areasDesignation.SubAreaIsCalledLong = designation;
                        }
                        streamReader.Close();
                    }

                    // Only ship plans are flagged as such. The success flag is set by the
                    // constructor and checked after this block.
                    walkRoute = new RDCwalkRoute(bayPlan, areasDesignation, areasData, sortedLocations, bayPlan.PlanType == ContainerPlanModel.ContainerPlanType.Ship, ref CreatedWalkRouteSuccessfully);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            
            // A failed or skipped predefined build falls back to the default walk route for the
            // given type. The success flag is reset first because it is passed by ref and would
            // otherwise carry the earlier failure.
            if (walkRoute == null || !CreatedWalkRouteSuccessfully)
            {
                CreatedWalkRouteSuccessfully = true;
                walkRoute = new RDCwalkRoute(bayPlan, openLocations, walkRouteType, null, ref CreatedWalkRouteSuccessfully);
            }
                
            if (!CreatedWalkRouteSuccessfully) 
                return false;

            //now check what has been opened
            if (openLocations != null && openLocations.Count > 0)
            {
                List<string> newListOfLocations = new List<string>();
                int keyLength = -1;
                foreach (KeyValuePair<string, LocationData> _loc in walkRoute.SortedLocations)
                {
                    /*
                     * determine if we need to delete the location, based on a combination of:
                     * a) the length of the location key, so we can handle batches of 10's and batches of 20's
                     * b) plug locations, so we can handle both single and dual reefer skids
                     */
                    if (keyLength == -1)
                    {
                        // The first location key fixes the row-prefix length for the whole walk
                        // route: 6 characters means a 2-digit row, 7 means a 3-digit row, and any
                        // other length turns off the neighbour check (keyLength 0).
                        if (_loc.Key.Length == 6) keyLength = 2;
                        else if (_loc.Key.Length == 7) keyLength = 3;
                        else keyLength = 0;
                    }

                    // Only locations that are not open are candidates for removal. Open locations,
                    // and closed ones protected by an open neighbour row, stay in the walk route.
                    if (!openLocations.ContainsValue(_loc.Key))
                    {
                        //check if the row after this location is 
                        //available, but regard both 10 items per batch and 
                        //20 items per batch, use found keyLength to apply to this
                        //logic, meaning length 6 is 2, but 7 is 3
                        if (keyLength != 0)
                        {
                            // The row number is the leading part of the location key. For example,
                            // key "080201" with keyLength 2 gives row "08", value 8, and the
                            // remainder "0201" is reused to build the neighbour keys.
                            string rowNr = _loc.Key.Substring(0, keyLength);
                            int rowNrVal = -1;
                            if (int.TryParse(rowNr, out rowNrVal))
                            {
                                /* when rownr is even
                                 * we know the row before this one is odd, we also know this is an open location, as we
                                 * tested if it was an open location earlier - in that case it is only at risk if the row before is also open, 
                                 * for there can never be an open space 
                                 * between an open location and a plugged reeferskid anywhere in this walkroute
                                 */
                                bool shouldSkip = false;
                                if (rowNrVal % 2 == 0)
                                {
                                    //even row
                                    string lookupLoc = ((rowNrVal - 1).ToString("D" + keyLength.ToString())) + _loc.Key.Substring(keyLength);
                                    // If the paired odd row is open, this location is kept, so the
                                    // walk route still passes next to an open location.
                                    if (openLocations.ContainsValue(lookupLoc))
                                    {
                                        //we have high risk situation
                                        shouldSkip = true;
                                    }
                                    else
                                    {
                                        //now check if the lookuploc exists in general, as we are missing plug locations here
                                        //if it doesnt exist in general, then look at rowNrVal+1
                                        if (!walkRoute.SortedLocations.ContainsKey(lookupLoc))
                                        {
                                            lookupLoc = ((rowNrVal + 1).ToString("D" + keyLength.ToString())) + _loc.Key.Substring(keyLength);
                                            if (openLocations.ContainsValue(lookupLoc))
                                            {
                                                //we have high risk situation
                                                shouldSkip = true;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    //odd row
                                    //first look at the row further below
                                    string lookupLoc = ((rowNrVal - 1).ToString("D" + keyLength.ToString())) + _loc.Key.Substring(keyLength);
                                    // If the row below exists in the walk route, the pair lies
                                    // upward, so the odd row is paired with row + 1 in the else
                                    // branch.
                                    if (!walkRoute.SortedLocations.ContainsKey(lookupLoc))
                                    {
                                        if (openLocations.ContainsValue(lookupLoc))
                                        {
                                            //we have high risk situation
                                            shouldSkip = true;
                                        }
                                        else
                                        {
                                            //look one further
                                            lookupLoc = ((rowNrVal - 2).ToString("D" + keyLength.ToString())) + _loc.Key.Substring(keyLength);
                                            if (openLocations.ContainsValue(lookupLoc))
                                            {
                                                //we have high risk situation
                                                shouldSkip = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        //we must look one row further
                                        lookupLoc = ((rowNrVal + 1).ToString("D" + keyLength.ToString())) + _loc.Key.Substring(keyLength);
                                        if (!walkRoute.SortedLocations.ContainsKey(lookupLoc))
                                        {
                                            if (openLocations.ContainsValue(lookupLoc))
                                            {
                                                //we have high risk situation
                                                shouldSkip = true;
                                            }
                                            else
                                            {
                                                //look one further
                                                lookupLoc = ((rowNrVal + 2).ToString("D" + keyLength.ToString())) + _loc.Key.Substring(keyLength);
                                                if (openLocations.ContainsValue(lookupLoc))
                                                {
                                                    //we have high risk situation
                                                    shouldSkip = true;
                                                }
                                            }

                                        }
                                    }
                                }
                                // A protected location is never added to the removal list, so it
                                // remains in SortedLocations.
                                if (shouldSkip)
                                    continue;
                            }
                        }
                        // Removals are collected first and applied after the loop, because
                        // removing from SortedLocations while enumerating it would invalidate the
                        // enumerator.
                        newListOfLocations.Add(_loc.Key);
                    }
                }
                if (newListOfLocations.Count > 0)
                {
                    foreach (string newLoc in newListOfLocations)
                        walkRoute.SortedLocations.Remove(newLoc);
                }
            }

            //generate new walkroute
            RDCwalkRoute rdcWalkRoute = new RDCwalkRoute(walkRoute);

            //store it as an xml file
            StoreWalkRoute(rdcWalkRoute, fileName, overWrite);
            return false;
        }

        /// <summary>
        /// Gets the walk route.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public RDCwalkRoute GetWalkRoute(string fileName)
        {            
            // Null, blank, and path-containing names are rejected, so only plain file names on the
            // file server are read.
            if (fileName == null) return null;
            if (fileName.Trim().Equals(string.Empty)) return null;
            if (fileName.Contains(Path.DirectorySeparatorChar) || fileName.Contains(Path.AltDirectorySeparatorChar)) return null;

            string real = fileName;
            // The name is trimmed and ".xml" is appended when the extension check does not match.
            if (!Path.GetExtension(real).Equals(".xml", StringComparison.OrdinalIgnoreCase))
                real = real.Trim() + ".xml";

            if (FileServerBroker.ClientInstance.FileExists(real))
            {
                RDCwalkRoute walkRoute = RDCwalkRoute.Load(FileServerBroker.ClientInstance.ReadFile(real));
                // A file that loads as null, or without areas or locations, is deleted from the
                // file server so it is not offered again, and null is returned.
                if (walkRoute == null ||
                    walkRoute.AreasData == null ||
                    walkRoute.SortedLocations == null ||
                    walkRoute.SortedLocations.Count == 0)
                {
                    FileServerBroker.ClientInstance.DeleteFile(real);
                    return null;
                }
                return walkRoute;
            }

            return null;
        }

        /// <summary>
        /// Checks whether a walkroute file exists.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>true if existing, else false</returns>
        public bool CheckWalkRouteExists(string fileName)
        {
            // Applies the same name validation as GetWalkRoute, so both resolve a given name to
            // the same file.
            if (fileName == null) return false;
            if (fileName.Trim().Equals(string.Empty)) return false;
            if (fileName.Contains(Path.DirectorySeparatorChar) || fileName.Contains(Path.AltDirectorySeparatorChar)) return false;

            string real = fileName;
            if (!Path.GetExtension(real).Equals(".xml", StringComparison.OrdinalIgnoreCase))
                real = real.Trim() + ".xml";

            return FileServerBroker.ClientInstance.FileExists(real);
            
        }

        /// <summary>
        /// Gets the GUID of a walkroute file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>the GUID, or Guid.Empty if unsuccessfull</returns>
        public Guid GetWalkRouteGuid(string fileName)
        {
            // The file is fully loaded to read its id. An invalid file is deleted by GetWalkRoute
            // as a side effect and yields Guid.Empty.
            RDCwalkRoute walkRoute = GetWalkRoute(fileName); 
            if (walkRoute != null) 
                return walkRoute.UniqueID; 
            return Guid.Empty;
        }

        /// <summary>
        /// Checks if the stress mode has been activated (persistant object) and does
        /// the initialisation when it should be enabled.
        /// </summary>
        internal void CheckStressMode()
        {
            // Temperature logging is initialised in both modes. Only the remoting stress flag
            // differs between them.
            if (m_Settings.StressMode)
            {
                this.InitializeTemperatureLogging();
                Remoting.Configuration.RemotingConfigBase.Instance.IsInStressMode = true;
            }
            else
            {
                this.InitializeTemperatureLogging();
                Remoting.Configuration.RemotingConfigBase.Instance.IsInStressMode = false;
            }
        }

        #region Debug
        // Debug

        /// <summary>
        /// Request Debug mode (through PLS)
        /// </summary>
        public void EnterDebugMode()
        {
            try
            {
                // A failed send is reported through the debug event as "PLS is not running!"
                // rather than thrown to the caller.
                PLSInterface.SendOrderToPLS(new ValrerenOrderTelegram_DebugRequest(DebugCommand.EnterDebug));
            }
            catch (Exception)
            {
                ((Statistics)m_Statistics).OnDebugEventReceived(new OnlineWithSlaveEventArgs("PLS is not running!"));
            }
        }

        /// <summary>
        /// Reuquest to exit Debug Mode (through PLS)
        /// </summary>
        public void ExitDebugMode()
        {
            try
            {
                PLSInterface.SendOrderToPLS(new ValrerenOrderTelegram_DebugRequest(DebugCommand.ExitDebug));
            }
            catch (Exception)
            {
                ((Statistics)m_Statistics).OnDebugEventReceived(new OnlineWithSlaveEventArgs("PLS is not running!"));
            }
        }

        /// <summary>
        /// Tells PLS to Poll a specified slave node
        /// </summary>
        /// <param name="containerID">The container unit's id</param>
        /// <param name="networkNo">The Network number in the range of 1->7</param>
        /// <param name="nodeNo">The Node number in the range of 1->32</param>
        public void PollSlave(string containerID, byte networkNo, byte nodeNo)
        {
            // The poll order carries the container id and the network and node numbers, which
            // identify the slave node to poll.
            var telegram = new ValrerenOrderTelegram_DebugRequest(DebugCommand.PollSlaveNode);
            telegram.ContainerID = containerID;
            telegram.NetworkNo = networkNo;
            telegram.NodeNo = nodeNo;
            try
            {
                PLSInterface.SendOrderToPLS(telegram);
            }
            catch (Exception)
            {
                ((Statistics)m_Statistics).OnDebugEventReceived(new OnlineWithSlaveEventArgs("PLS is not running!"));
            }
        }

        /// <summary>
        /// Deletes a certain slave node from the master, which is identified by
        /// a specified plug
        /// </summary>
        /// <param name="ContainerID">The container unit's id</param>
        /// <param name="networkNo">The Network number in the range of 1->7</param>
        /// <param name="nodeNo">The Node number in the range of 1->32</param>
        public void DeleteSlaveFromMaster(string ContainerID, byte networkNo, byte nodeNo)
        {
            // The delete order identifies the slave by container id and by network and node
            // numbers, the same way as the poll order.
            var telegram = new ValrerenOrderTelegram_DebugRequest(DebugCommand.DeleteSlaveNodeFromMaster);
            telegram.ContainerID = ContainerID;
            telegram.NetworkNo = networkNo;
            telegram.NodeNo = nodeNo;
            try
            {
                PLSInterface.SendOrderToPLS(telegram);
            }
            catch (Exception)
            {
                ((Statistics)m_Statistics).OnDebugEventReceived(new OnlineWithSlaveEventArgs("PLS is not running!"));
            }
        }

        /// <summary>
        /// Asks PLS to kill and restart itself (by the agent)
        /// </summary>
        public void KillAndRestartPLS()
        {
            try
            {
                // A failure to send the restart order is reported through the same debug event as
                // the other debug orders.
                PLSInterface.SendOrderToPLS(new ValrerenOrderTelegram_DebugRequest(DebugCommand.KillAndRestart));
            }
            catch (Exception)
            {
                ((Statistics)m_Statistics).OnDebugEventReceived(new OnlineWithSlaveEventArgs("PLS is not running!"));
            }
        }

        /// <summary>
        /// Handles debug telegram respons events
        /// </summary>
        /// <param name="telegram">the event telegram</param>
        public void HandleEvent_DebugResponse(ValrerenEventTelegram_DebugResponse telegram)
        {
            OnlineWithSlaveEventArgs eventArgs = null;
            // Every result, including an unknown one, produces event args, so OnDebugEventReceived
            // is always raised exactly once per telegram.
            switch (telegram.Result)
            {
                // A status reply without an error reports debug mode as active (true). A
                // DebugModeChanged reply reports false. In both cases an error reply carries only
                // the error text.
                case DebugResult.DebugModeStatus:
                    if (!telegram.Error)
                        eventArgs = new OnlineWithSlaveEventArgs(true);
                    else
                        eventArgs = new OnlineWithSlaveEventArgs(telegram.ErrorText);
                    break;
                case DebugResult.DebugModeChanged:
                    if (!telegram.Error)
                        eventArgs = new OnlineWithSlaveEventArgs(false);
                    else
                        eventArgs = new OnlineWithSlaveEventArgs(telegram.ErrorText);
                    break;
                // A retrying poll reports only the node identity and the error text, without
                // communication statistics.
                case DebugResult.PollResponse_Retrying:
                    eventArgs = new OnlineWithSlaveEventArgs(telegram.ContainerID, telegram.NetworkNo, telegram.NodeNo, telegram.ErrorText);
                    break;
                case DebugResult.PollResponse_Online:
                    eventArgs = new OnlineWithSlaveEventArgs(telegram.ContainerID, telegram.NetworkNo, telegram.NodeNo, CommResultEnum.Online, telegram.HighPower, telegram.Tuning,
                        telegram.NoRespoonseNotGivenUp, telegram.FragmentsTotal, telegram.FragmentsRepeated, telegram.ErrorText);
                    break;
                case DebugResult.PollResponse_Offline:
                    eventArgs = new OnlineWithSlaveEventArgs(telegram.ContainerID, telegram.NetworkNo, telegram.NodeNo,CommResultEnum.Offline, telegram.HighPower, telegram.Tuning,
                        telegram.NoRespoonseNotGivenUp, telegram.FragmentsTotal, telegram.FragmentsRepeated, telegram.ErrorText);
                    break;
                case DebugResult.PollResponse_NotInUse:
                    eventArgs = new OnlineWithSlaveEventArgs(telegram.ContainerID, telegram.NetworkNo, telegram.NodeNo, CommResultEnum.NotInUse, telegram.HighPower, telegram.Tuning,
                        telegram.NoRespoonseNotGivenUp, telegram.FragmentsTotal, telegram.FragmentsRepeated, telegram.ErrorText);
                    break;
                case DebugResult.PollResponse_GeneralError:
                    eventArgs = new OnlineWithSlaveEventArgs(telegram.ContainerID, telegram.NetworkNo, telegram.NodeNo, CommResultEnum.GeneralError, telegram.HighPower, telegram.Tuning,
                        telegram.NoRespoonseNotGivenUp, telegram.FragmentsTotal, telegram.FragmentsRepeated, telegram.ErrorText);
                    break;
                default:
                    eventArgs = new OnlineWithSlaveEventArgs("Unknwon debug response response received");
                    break;
            }
            ((Statistics)m_Statistics).OnDebugEventReceived(eventArgs);
        }

        #endregion

        /// <summary>
        /// Supplies the alarm definition XML and XSD contents, plus a version file whose content is
        /// the XML's last UTC write time, for example "2000-01-31 13:45.07".
        /// </summary>
        public bool RequestAlarmDefinitionFiles(out RDCdataFileGeneric xmlFile, out RDCdataFileGeneric xsdFile, out RDCdataFileGeneric verFile)
        {
            bool ret = false;
            try
            {
                string xmlStr = File.ReadAllText(AlarmParamsFactory.AlarmDefinitionsXmlPath);
                xmlFile = new RDCdataFileGeneric(xmlStr, Path.GetFileName(AlarmParamsFactory.AlarmDefinitionsXmlPath));
                xmlStr = File.ReadAllText(AlarmParamsFactory.AlarmDefinitionsXsdPath);
                xsdFile = new RDCdataFileGeneric(xmlStr, Path.GetFileName(AlarmParamsFactory.AlarmDefinitionsXsdPath));
                xmlStr = File.GetLastWriteTimeUtc(AlarmParamsFactory.AlarmDefinitionsXmlPath).ToString("yyyy-MM-dd HH:mm.ss");
                // The version file name comes from the XSD path's base name with ".ver" appended.
                verFile = new RDCdataFileGeneric(xmlStr, Path.GetFileNameWithoutExtension(AlarmParamsFactory.AlarmDefinitionsXsdPath) + ".ver");
                ret = true;
            }
            catch
            {
                xmlFile = null;
                xsdFile = null;
                verFile = null;
                return false;
            }

            return ret;
        }
    }
}
