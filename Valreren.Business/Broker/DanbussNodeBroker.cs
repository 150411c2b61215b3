/*
 * Keeps the in-memory set of network nodes, each found by network number and node number, and
 * reaches it through one shared instance. Event handlers for network telegrams create or update
 * nodes. Unknown nodes are created through GetNewOrExisting, which also logs a creation event and
 * attaches the online-change alarm handler. After loading, AfterLoad reads or first writes a
 * MasterGroups.txt file beside the persist file to assign master groups and descriptions. License
 * limits decide which offline masters and RS2LANs may be listed or removed. Without a valid
 * license file, seven demo nodes are created and a timer feeds them random traffic.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Valreren.Utilities;
using Valreren.Business.Danbuss;
using Valreren.Framework.Business.IBroker;
using JALBERIO.ValreRen.Options;
using Valreren.Framework.Business.Interfaces;
using Valreren.Remoting.Configuration;
using Valreren.Domain.TechnicalServices.ActionsServer;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Framework.TelraVik.Events;
using Valreren.Business.PLS;
using Valreren.Utilities.DataBinding;
using Valreren.Framework.Utilities;
using Valreren.Framework.TelraVik.Orders;
using System.Threading;

namespace Valreren.Business.Broker
{
  /// <summary>
  /// Broker for network nodes, exposed over remoting under RemotingName and used both as a business
  /// instance and as an IDanbussNodeBroker client instance.
  /// </summary>
  [Serializable()]
  public class DanbussNodeBroker : BrokerBase<IDanbussNode>, IDanbussNodeBroker
  {
    /// <summary>
    /// Name under which this broker is published for remoting.
    /// </summary>
    public static string RemotingName = "DanbussNodeBroker.rem";

    #region Singleton
    /// <summary>
    /// Shared instance, set by the constructor or fetched lazily by Instance.
    /// </summary>
    static DanbussNodeBroker instance = null;

    /// <summary>
    /// Used to create a singleton instance, needs to be called no more than once in compleate applecation
    /// </summary>
    public DanbussNodeBroker()
      : base()
    {
      // Each construction replaces the shared instance, so a later object wins over an earlier
      // one.
      instance = this;
    }

    /// <summary>
    /// Get access to singleton.
    /// </summary>
    /// <returns>The singleton instance of this class</returns>
    public static DanbussNodeBroker Instance
    {
      get
      {
        // When no object has been constructed yet, the broker is taken from the remoting
        // configuration and cast to this class; later calls reuse that result.
        instance = instance ?? (DanbussNodeBroker)RemotingConfigBase.Instance.GetBroker<IDanbussNodeBroker, IDanbussNode>();
        return instance;
      }
    }

    public static IDanbussNodeBroker ClientInstance
    {
      get
      {
        return Instance;
      }
    }

    #endregion

    #region Public methods

    #region GetExisting
    /// <summary>
    /// Returns the first node matching both network and node number, or null when there is none,
    /// which is why callers such as HandleEvent_DanbussNodeStatistics check for null.
    /// </summary>
    public DanbussNode GetExisting(byte network, byte nodeNumber)
    {
      IDanbussNode node = brokerObjects_.Find(delegate(IDanbussNode node1) { return node1.Network == network && node1.NodeNumber == nodeNumber; });

      return (DanbussNode)node;
    }
    #endregion

    #region GetNewOrExisting
    /// <summary>
    /// Get new or existing danbuss node in this system
    /// </summary>
    /// <param name="network">Network number of the node</param>
    /// <param name="nodeNumber">Node number on network</param>
    /// <returns>Return DanbussNode representation of node (either old or newly created)</returns>
    public DanbussNode GetNewOrExisting(byte network, byte nodeNumber, ref bool createdNew)
    {
      // Same lookup as GetExisting; createdNew is reset below, so its incoming value is ignored.
      IDanbussNode node = brokerObjects_.Find(delegate(IDanbussNode node1) { return node1.Network==network && node1.NodeNumber == nodeNumber; });

      createdNew = false;
      // For a new node, a data-bound proxy is built with network and node number as constructor
      // arguments. Interception is resumed on it, and only then is it added to the broker. A
      // unit-creation event is submitted to the event log, and the online-change handler is
      // attached so alarms follow later status changes.
      if (node == null)
      {
        node = DataBoundObject.CreateClassProxy<DanbussNode>(new object[] { network, nodeNumber });
        ((IDataBoundObject)node).ResumeInterception();
        brokerObjects_.Add(node);
        RcGeneralEvent newEvent = new RcGeneralEvent(RcGeneralEvent.RcEventTypes.UnitCreation, "Network unit creation", "", "", "",
          RcGeneralEvent.RcEventScopes.NetworkUnit, node.Id, node.Name, "", RcGeneralEvent.RcEventTriggers.System, "ReeferContainerBroker");
        RcEventLogBroker.GetInstance().RcSubmitEvent(newEvent);

        node.OnlineChanged += new EventHandler<OnlineChangeEventArgs>(node_OnlineChanged);
        createdNew = true;
      }
      return (DanbussNode)node;
    }
    #endregion

    /// <summary>
    /// Runs on every online status change of a node. The alarm under key 1 of the system group is
    /// updated with the inverse of the new status as its active flag. Only when the node comes
    /// online is the alarm under key 0 also updated with a false flag.
    /// </summary>
    void node_OnlineChanged(object sender, OnlineChangeEventArgs e)
    {
      // Alarm handling (Req# 5.3/1158-AAA103/4)
      AlarmKey gwAlarmKey = new AlarmKey(AlarmGroupEnum.System, 1);
      AlarmKey NetworkAlarmKey = new AlarmKey(AlarmGroupEnum.System, 0);

      AlarmBroker.BusinessInstance.UpdateDelayedAlarm(gwAlarmKey, sender as IAlarmable, 5, 0, !e.NewOnlineStatus, AlarmCreator.Network, AlarmCreator.Network.ToString());
      if (e.NewOnlineStatus) //cancel active gateway alarm
      {
        AlarmBroker.BusinessInstance.UpdateDelayedAlarm(NetworkAlarmKey, sender as IAlarmable, 0, 0, false, AlarmCreator.Network, AlarmCreator.Network.ToString());
      }
    }

    /// <summary>
    /// Returning null gives this remoting object an infinite lease, so the remoting runtime does
    /// not release it while clients hold references.
    /// </summary>
    public override object InitializeLifetimeService()
    {
      return null;
    }

    #endregion

    #region Public methods

    protected override void InternalInitialize()
    {      
    }

    /// <summary>
    /// Created only in AllBrokersCreated when the license file is not accepted; it drives
    /// UpdateData.
    /// </summary>
    System.Threading.Timer m_DemoTimer = null;

    /// <summary>
    /// Shared random source for the demo traffic simulation.
    /// </summary>
    private static Random rnd = new Random();

    /// <summary>
    /// Timer callback for demo mode that visits nodes 1 to 7 on network 1. Each node is picked with
    /// a chance of one in seven (rnd.Next(1, 8) returns 1..7). A picked online node reports
    /// incoming traffic. When alarm simulation is enabled, node 5 also flips its online state with
    /// a further one-in-thirty chance, which fires the online-change alarm handling. Nodes that do
    /// not exist are skipped.
    /// </summary>
    void UpdateData(object state)
    {
      for (byte node = 1; node <= 7; node++)
      {
        if (rnd.Next(1, 8) == 1)
        {
          bool createdNew = false;
          var danNode = GetExisting(1, node);
          if (danNode != null)
          {
            if (ReeferContainerBrokerDemoMode.m_AlarmSimulationEnabled)
            {
              if ((node == 5) && (rnd.Next(30) == 1))
                danNode.Online = !danNode.Online;
            }

            if (danNode.Online)
              danNode.OnDanbussNodeTraffic(DanbussNodeTrafficDirection.In);
          }
        }
      }
    }
    
    /// <summary>
    /// Looks up the master by its ID. Only when the group actually changes is it stored and a
    /// restart order sent to the PLS, so setting the same group twice sends nothing.
    /// </summary>
    public void SetMastergroup(Guid masterID, byte masterGroup)
    {
      DanbussNode theMaster = brokerObjects_.GetExisting<DanbussNode>(masterID);
      if (theMaster.MasterGroup != masterGroup)
      {
        theMaster.MasterGroup = masterGroup;
        PLSInterface.SendOrderToPLS(new ValrerenOrderTelegram_Restart());
      }
    }

    /// <summary>
    /// Produce list of device names (+descriptions, if exists) for offline masters, rs2lans, and others
    /// </summary>
    public List<string> GetOfflineDevices()
    {
      List<string> itemsList = new List<string>();
      // get list to remove
      List<IDanbussNode> removableBrokerObjects = GetRemovableMasters();
      // The list returned for masters is reused as the result list, and the RS2LAN and
      // other-device lists are appended to it.
      List<IDanbussNode> removableRS2LANs = GetRemovableRS2LANs();
      foreach (IDanbussNode i in removableRS2LANs)
        removableBrokerObjects.Add(i);
      removableRS2LANs = GetRemovableOthers();
      foreach (IDanbussNode i in removableRS2LANs)
        removableBrokerObjects.Add(i);

      // Each entry is the node name, followed by a space and the description when the description
      // is not blank.
      foreach (IDanbussNode i in removableBrokerObjects)
      {
        string s = i.Name;
        if (i.NodeDescription != null && !i.NodeDescription.Trim().Equals(string.Empty))
          s += " " + i.NodeDescription;
        itemsList.Add(s);
      }

      return itemsList;
    }

    /// <summary>
    /// Produce list of masters outside of the limit, currently online plus a few more depending on License restrictions
    /// </summary>
    private List<IDanbussNode> GetRemovableMasters()
    {
      List<IDanbussNode> removableBrokerObjects = new List<IDanbussNode>();
      // Get number of allowed online masters from database, if there. If not there, there are no limits.
      int allowedMaster = -1;
      // In demo mode the setting is not read and the limit stays at -1. The same happens when the
      // setting is missing, not a number, or not above zero.
      if (!StatisticsBroker.ClientInstance.DemoMode)
      {
        bool success;
        string numberString = SystemSettingsBroker.ClientInstance.GetString(ConfigStrings.MaxRMMmstr, out success);
        int n;
        if (success && int.TryParse(numberString, out n) && n > 0)
          allowedMaster = n;
      }
      // Counts online masters first, so the license limit is filled by online masters before any
      // offline one.
      int currentlyOnlineMasters = 0;
      foreach (IDanbussNode i in brokerObjects_)
      {
        if (i.IsMaster && i.Online)
          currentlyOnlineMasters++;
      }
      // Let's keep offline ones as long as there are spaces for online. Then remove the rest.
      foreach (IDanbussNode i in brokerObjects_)
      {
        if (i.IsMaster && !i.Online)
        {
          // Offline masters take the free places left under the limit in list order, and the rest
          // become removable. Example: limit 5, three online, four offline gives two kept (count
          // 3→4→5) and two removable. With a limit of -1 the test never passes, so every offline
          // master is removable.
          if (currentlyOnlineMasters < allowedMaster)
            currentlyOnlineMasters++;
          else
            removableBrokerObjects.Add(i);
        }
      }
      return removableBrokerObjects;
    }

    /// <summary>
    /// Produce list of RS2LANs outside of the limit, currently online plus a few more depending on License restrictions
    /// </summary>
    private List<IDanbussNode> GetRemovableRS2LANs()
    {
      List<IDanbussNode> removableBrokerObjects = new List<IDanbussNode>();
      // Get number of allowed online RS2LANs from database, if there. If not there, there are no limits.
      int allowedRS2Lan = -1;
      if (!StatisticsBroker.ClientInstance.DemoMode)
      {
        bool success;
        string numberString = SystemSettingsBroker.ClientInstance.GetString(ConfigStrings.MaxRS2LANs, out success);
        int n;
        if (success && int.TryParse(numberString, out n) && n > 0)
          allowedRS2Lan = n;
      }
      int currentlyOnlineRS2LAN = 0;
      foreach (IDanbussNode i in brokerObjects_)
      {
        if (i.IsRS2LAN && i.Online)
          currentlyOnlineRS2LAN++;
      }
      // Let's keep offline ones as long as there are spaces for online. Then remove the rest.
      foreach (IDanbussNode i in brokerObjects_)
      {
        if (i.IsRS2LAN && !i.Online)
        {
          // Same place counting as for masters, applied to RS2LANs. With a limit of -1 every
          // offline RS2LAN becomes removable.
          if (currentlyOnlineRS2LAN < allowedRS2Lan)
            currentlyOnlineRS2LAN++;
          else
            removableBrokerObjects.Add(i);
        }
      }
      return removableBrokerObjects;
    }

    /// <summary>
    /// Produce list of offline devices that are't masters nor RS2LANs
    /// </summary>
    private List<IDanbussNode> GetRemovableOthers()
    {
      List<IDanbussNode> removableBrokerObjects = new List<IDanbussNode>();
      foreach (IDanbussNode i in brokerObjects_)
      {
        // Offline nodes that are neither masters nor RS2LANs have no license limit and are all
        // listed.
        if (!i.IsMaster && !i.IsRS2LAN && !i.Online)
          removableBrokerObjects.Add(i);
      }
      return removableBrokerObjects;
    }

    /// <summary>
    /// Remove the offline masters, rs2lans and devices outsuide of the Licensed range
    /// </summary>
    /// <param name="itemsThatWereRemoved">List of descriptive texts for all that removed</param>
    /// <param name="offlineItemsThatWereNotRemoved">List of descriptive texts for offline that failed to remove because they are either rs2lans or masters</param>
    /// <returns>Number of network devices that were removed</returns>
    public int RemoveOfflineDevices(out List<string> itemsThatWereRemoved, out List<string> offlineItemsThatWereNotRemoved)
    {
      // The out lists are created before the try block, so callers always get non-null lists, even
      // if an exception stops the work partway.
      int retVal = 0;
      itemsThatWereRemoved = new List<string>();
      offlineItemsThatWereNotRemoved = new List<string>();
      // Any exception is swallowed. The count and the out lists then reflect only the nodes
      // handled before the failure.
      try
      {
        List<IDanbussNode> removableBrokerObjects = new List<IDanbussNode>();
        // We need to get all we try to remove first (in a list) to avoid mods to brokerObjects_ by remove

        // get list of all objects that are offline
        foreach (IDanbussNode i in brokerObjects_)
          if (!i.Online)
            removableBrokerObjects.Add(i);

        // get lists of ranged masters and rs2lans
        List<IDanbussNode> allowedMasters = GetRemovableMasters();
        // Although named as allowed, these two lists hold the offline masters and RS2LANs that
        // fall outside the license places and so may be removed.
        List<IDanbussNode> allowedRS2Lans = GetRemovableRS2LANs();

        // compare, move all that cannot be removed from the remove list to the "not removed" one 
        List<IDanbussNode> cannotRemove = new List<IDanbussNode>();
        // An offline master not in the removable list is holding a licensed place and is moved to
        // cannotRemove; the loop below does the same for RS2LANs.
        foreach (IDanbussNode i in removableBrokerObjects)
        {
          if (i.IsMaster && !allowedMasters.Contains(i))
            cannotRemove.Add(i);
        }
        foreach (IDanbussNode i in removableBrokerObjects)
        {
          if (i.IsRS2LAN && !allowedRS2Lans.Contains(i))
            cannotRemove.Add(i);
        }
        // Nodes that are held back are taken out of the removal list and reported with the same
        // name-plus-description text as removed ones.
        foreach (IDanbussNode i in cannotRemove)
        {
          removableBrokerObjects.Remove(i);
          string s = i.Name;
          if (i.NodeDescription != null && !i.NodeDescription.Trim().Equals(string.Empty))
            s += " " + i.NodeDescription;
          offlineItemsThatWereNotRemoved.Add(s);
        }

        // Finally, remove the stuff
        foreach (IDanbussNode i in removableBrokerObjects)
        {
          string s = i.Name;
          if (i.NodeDescription != null && !i.NodeDescription.Trim().Equals(string.Empty))
            s += " " + i.NodeDescription;
          itemsThatWereRemoved.Add(s);
          // Delete alarams created for this node
          AlarmBroker.BusinessInstance.DeleteAllAlarmsForOwner(i);
          // Alarms owned by the node are deleted before the node leaves the broker. Iteration runs
          // over the separate list, so brokerObjects_ can be changed here.
          brokerObjects_.Remove(i);
          retVal++;
        }
      }
      catch (Exception)
      {
      }
      // Number of nodes actually removed, matching the count of entries in itemsThatWereRemoved.
      return retVal;
    }

    /// <summary>
    /// Resets the GUI deltas of every node's statistics. It returns false if any broker object is
    /// not a DanbussNode, but still resets all the others.
    /// </summary>
    public bool ResetAllStatisticsDeltas()
    {
      bool retVal = true;
      foreach (IDanbussNode n in brokerObjects_)
      {
        DanbussNode dn = n as DanbussNode;
        if (dn == null)
          retVal = false;
        else
          dn.NodeStats.ResetGUIdeltas();
      }
      return retVal;
    }

    /// <summary>
    /// Updates only the first node matching net and node. It returns false when there is no match
    /// or when the match is not a DanbussNode.
    /// </summary>
    public bool SetNodeDescription(byte net, byte node, string newText)
    {
      bool retVal = false;
      foreach (IDanbussNode n in brokerObjects_)
      {
        if ((n.Network == net) && (n.NodeNumber == node))
        {
          DanbussNode dn = n as DanbussNode;
          if (dn != null)
          {
            dn.NodeDescription = newText;
            retVal = true;
          }
          break;
        }
      }
      return retVal;
    }

    #endregion

    /// <summary>
    /// True when some master group has only offline masters. Example: group 1 with one online
    /// master and group 2 with all masters offline gives true. With no masters at all, the
    /// dictionary is empty and the result is false.
    /// </summary>
    public bool AnyGroupWithNoOnlineMaster
    {
      get
      {
        // Place all groups that exist in a dicionary, and count masters that are online in that master goup
        Dictionary<byte, int> groupCounter = new Dictionary<byte, int>();
        foreach (IDanbussNode n in brokerObjects_)
        {
          if (n.IsMaster)
          {
            // A group is entered with zero on its first master, so groups whose masters are all
            // offline still appear with a count of zero.
            if (!groupCounter.ContainsKey(n.MasterGroup))
              groupCounter.Add(n.MasterGroup, 0);
            if (n.Online)
              groupCounter[n.MasterGroup]++;
          }
        }
        // Any with zero?
        foreach (var x in groupCounter)
          if (x.Value == 0)
            return true;
        return false;
      }
    }

    #region BrokerBase implementation

    /// <summary>
    /// Filters objects during loading. Outside demo mode, nodes whose software version starts with
    /// "E:DEMO", as set by AllBrokersCreated for demo nodes, are refused. In demo mode every object
    /// is accepted.
    /// </summary>
    protected override bool AcceptBusinessObject(IBusinessObject bObj)
    {
      bool retVal = true;
      if (!this.DemoMode)
      {
        // Demo netnodes have some special "fingerprint" written in sw version
        DanbussNode node = bObj as DanbussNode;
        if (node.SoftwareVersion != null)
          retVal = !node.SoftwareVersion.StartsWith("E:DEMO");
      }
      return retVal;
    }

    /// <summary>
    /// Node data is always persisted.
    /// </summary>
    protected override bool CanPersist() { return true; }

    protected override void BeforeLoad()
    {
    }

    /// <summary>
    /// The base load runs first, so the file below is written from and applied to the nodes already
    /// loaded.
    /// </summary>
    protected override void AfterLoad()
    {
      base.AfterLoad();

      // The master group file lives in the same directory as the broker's persist file.
      string iniFile = CalcPersistFileName();
      string path = System.IO.Path.GetDirectoryName(iniFile);
      path =System.IO.Path.Combine(path, "MasterGroups.txt");
      // When the file is missing, it is written from the current masters. It is then read back at
      // once, so it applies on this same load.
      if (!System.IO.File.Exists(path))
        CreateMasterGroupsFile(path);
      List<DanbussNode> nodesWithGroup = new List<DanbussNode>();
      byte minGroup = 255;
      // Parsed lines are held in temporary DanbussNode objects that are never added to the broker;
      // only their network, node, group and description are used.
      if (System.IO.File.Exists(path))
      {
        try
        {
          using (System.IO.StreamReader sr = new System.IO.StreamReader(path))
          {
            char[] separators = new char[] { ',' };
            char[] separators2 = new char[] { ';' };
            string expectedLicense = string.Empty;
            while (true)
            {
              string line = sr.ReadLine();
              // The first line read is taken as the header. The text after its last space is
              // compared with the FileCapacity option, and a mismatch logs a message and stops
              // reading. If the option cannot be read, no comparison is made.
              if (expectedLicense.Equals(string.Empty))
              {
                // This is first line, contains license
                int d = line.LastIndexOf(" ");
                expectedLicense = line.Substring(d + 1);
                bool success;
                var expLicense = OptionControl.GetString(ConfigStrings.FileCapacity, out success);
                if (success)
                {
                  if (!expectedLicense.Equals(expLicense))
                  {
                    TextLog.WriteUnpleasantLog("MasterGroups.txt refused due to bad ProjectNumber");
                    break;
                  }
                }
              }
              // A null line is the end of the file. Blank lines and lines starting with // are
              // skipped.
              if (line == null)
                break;
              if (string.IsNullOrWhiteSpace(line) || line.StartsWith("//"))
                continue;
              // A limit of four parts keeps commas inside a description. Example: "3,12,2,Hall A,
              // east" gives net 3, node 12, group 2, description "Hall A, east".
              string[] lineParts = line.Split(separators, 4);
              // With fewer than three comma parts the line is split on semicolons. If that also
              // gives fewer than three, reading stops for the rest of the file.
              if (lineParts == null || lineParts.Length < 3)
              {
                lineParts = line.Split(separators2, 4);
                if (lineParts == null || lineParts.Length < 3)
                  break;
              }
              byte net;
              // A line is skipped when any of net, node or group is not a number from 0 to 255.
              if (!byte.TryParse(lineParts[0], out net))
                continue;
              byte node;
              if (!byte.TryParse(lineParts[1], out node))
                continue;
              byte group;
              if (!byte.TryParse(lineParts[2], out group))
                continue;
              DanbussNode newNode = new DanbussNode(net, node);
              newNode.MasterGroup = group;
              if (lineParts.Length > 3)
                newNode.NodeDescription = lineParts[3];
              nodesWithGroup.Add(newNode);
            }
          }
          // The lowest group among parsed lines is kept for masters that the file does not name.
          // It stays 255 when no line was parsed.
          if (nodesWithGroup.Count > 0)
          {
            // Find lowest number group
            foreach (DanbussNode dn in nodesWithGroup)
              if (dn.MasterGroup < minGroup)
                minGroup = dn.MasterGroup;
          }
        }
        catch (Exception)
        {
        }
      }
      // Create nodes that exist in file but not yet on this system
      if (nodesWithGroup.Count > 0)
      {
        // Nodes named in the file but not yet known are created. Their group and description are
        // copied here only when newly created; existing nodes get them in the next loop.
        foreach (DanbussNode dn in nodesWithGroup)
        {
          bool createdNew = false;
          DanbussNode n = null;
          n = GetNewOrExisting(dn.Network, dn.NodeNumber, ref createdNew);
          // GetNewOrExisting has already attached the online-change handler to a node it creates.
          if (createdNew)
          {
            if (n != null)
            {
              n.MasterGroup = dn.MasterGroup;
              if (!string.IsNullOrWhiteSpace(dn.NodeDescription))
                n.NodeDescription = dn.NodeDescription;
            }
          }
        }
      }

      // Set discovered masters to belong to correct master group
      foreach (IDanbussNode n in brokerObjects_)
      {
        // Matches each broker node against the parsed lines. The first matching line sets its
        // group and, when not blank, its description.
        bool definedInFile = false;
        foreach (DanbussNode dn in nodesWithGroup)
        {
          if (n.Network == dn.Network && n.NodeNumber == dn.NodeNumber)
          {
            DanbussNode n2 = (DanbussNode)n;
            n2.MasterGroup = dn.MasterGroup;
            if (!string.IsNullOrWhiteSpace(dn.NodeDescription))
              n2.NodeDescription = dn.NodeDescription;
            definedInFile = true;
            break;
          }
        }
        // Masters not defined in the file are placed in the lowest defined master group.
        if (!definedInFile && n.IsMaster && nodesWithGroup.Count > 0)
          ((DanbussNode)n).MasterGroup = minGroup;
        // Every node gets the online-change handler, and the alarm under system key 0 is updated
        // for it with a true active flag.
        n.OnlineChanged += new EventHandler<OnlineChangeEventArgs>(node_OnlineChanged);
        AlarmBroker.BusinessInstance.UpdateDelayedAlarm(
          new AlarmKey(AlarmGroupEnum.System, 0), n, -1, 0, true, AlarmCreator.Network, AlarmCreator.Network.ToString());
      }
    }

    /// <summary>
    /// Writes a commented template of the master group file. The first comment line ends with the
    /// project number, as AfterLoad expects.
    /// </summary>
    private void CreateMasterGroupsFile(string fileName)
    {
      int mastercount = 0;
      foreach (IDanbussNode n in brokerObjects_)
      {
        if (n.IsMaster)
          mastercount++;
      }
      using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fileName))
      {
        // Written as the project number when there are no masters or the FileCapacity option is
        // missing or blank.
        string licenseToWrite = "xxxxxx";
        if (mastercount > 0)
        {
          bool success;
          var expLicense = OptionControl.GetString(ConfigStrings.FileCapacity, out success);
          if (success && !string.IsNullOrWhiteSpace(expLicense))
            licenseToWrite = expLicense;
        }
        // AfterLoad takes the text after the last space of this line as the project number, so it
        // must stay the line's last word.
        sw.WriteLine("// This file defines the master groups for this VALREREN system, ProjectNumber " + licenseToWrite);
        sw.WriteLine("// The ProjectNumber MUST be the last \"word\" in the first line of this file, preceeded by a space.");
        sw.WriteLine("// If the ProjectNumber does not match the license file, this file is not accepted.");
        sw.WriteLine("//");
        sw.WriteLine("// Any line like this, starting with //, is a comment, being ignored by the import software.");
        sw.WriteLine("//");
        sw.WriteLine("// Any line not starting with // and not empty is supposed to define one RMM master");
        sw.WriteLine("// and the master group to which it must belong. The master is defined by Net and Node");
        sw.WriteLine("// number. The master group is defined by a non-negative number, max. 254. The three");
        sw.WriteLine("// numbers must be separated by commas or semicolons:");
        sw.WriteLine("//   Net,Node,MasterGroup");
        sw.WriteLine("//");
        sw.WriteLine("// You can optionally add a description, which will then appear in the System Devices List.");
        sw.WriteLine("// In such cases, it will be 3 commas or semicolons:");
        sw.WriteLine("//   Net,Node,MasterGroup,Description");
        sw.WriteLine("//");
        sw.WriteLine("// If this file is not found, all masters will belong to one master group.");
        sw.WriteLine("//");
        sw.WriteLine("// If a data line contains \"illegal\" data, such as an unused net number or a master group number");
        sw.WriteLine("// not in the range 0.254, the line is ignored.");
        sw.WriteLine("// If some masters are defined in the file, and some are not, the undefined masters will all be");
        sw.WriteLine("// placed in the defined master group with the lowest number. For example, if the defined masters");
        sw.WriteLine("// make it three master groups numbered 4, 7 and 222, all undefined masters are placed in group 4.");
        sw.WriteLine("//");
        // With no masters, only a commented example line is written, so the file defines no
        // groups. Otherwise every current master gets an uncommented line.
        if (mastercount == 0)
        {
          sw.WriteLine("// This is the default version of the file. You should remove this and the next line when making changes.");
          sw.WriteLine("// To make your master group definitions, remove the beginning // from following line, and copy/edit it.");
          sw.WriteLine("//22,10,1,RMM Master (22,10)");
        }
        else
        {
          // Create a line for each master group
          foreach (IDanbussNode n in brokerObjects_)
          {
            if (n.IsMaster)
            {
              string desc = string.Empty;
              if (!string.IsNullOrWhiteSpace(n.NodeDescription))
                desc = "," + n.NodeDescription;
              // Written in the Net,Node,Group[,Description] form that AfterLoad reads back, with
              // the description after a fourth comma.
              sw.WriteLine(n.Network.ToString() + "," + n.NodeNumber.ToString() + "," + n.MasterGroup.ToString() + desc);
            }
          }
        }
      }
    }

    /// <summary>
    /// The node class supplies the types needed to persist its data.
    /// </summary>
    protected override List<Type> GetPersistationTypesInvolved()
    {
      return DanbussNode.GetTypesInvolved();
    }
    #endregion

    /// <summary>
    /// Runs once all brokers exist. When the license file is not accepted, demo nodes 1 to 7 on
    /// network 1 are ensured and the demo timer is started.
    /// </summary>
    public override void AllBrokersCreated()
    {
      if (!OptionControl.LicenseFileOK())
      {
        // Allow creation of 7 nodes in demomode, to avoid seriously screwed demo files, etc.
        for (byte node = 1; node <= 7; node++)
        {
          bool createdNew = false;
          var danNode = GetNewOrExisting(1, node, ref createdNew);
          if (createdNew)
          {
            // Only newly created demo nodes are set up; existing ones keep their state. The
            // "E:DEMO" prefix of this version is what AcceptBusinessObject looks for outside demo
            // mode.
            danNode.SoftwareVersion = "E:DEMO1100, F:DEMO2300, flash";
            danNode.MasterGroup = 1;
            danNode.HardwareType = DanBussHardwareType.DANBUSS_MASTER_AUGST;
            // Nodes 1 to 4 start online and 5 to 7 offline.
            if (node < 5)
              danNode.Online = true;
            else
              danNode.Online = false;
          }
        }
        // First UpdateData call after 2000 ms, then every 100 ms.
        m_DemoTimer = new System.Threading.Timer(UpdateData, null, 2000, 100);
      }
    }

    #region Event handling

    /// <summary>
    /// Node text telegrams are accepted and ignored.
    /// </summary>
    internal static void HandleEvent_DanbussNodeText(ValrerenEventTelegram_DanbussNodeText telegram)
    {
    }


    /// <summary>
    /// The container ID is passed to the statistics broker as the last slave.
    /// </summary>
    internal static void HandleEvent_DanbussNodeContID(ValrerenEventTelegram_DanbussNodeContID telegram)
    {
      StatisticsBroker.BusinessInstance.SetLastSlave(telegram.ContainerID);
    }

    /// <summary>
    /// Traffic from an unknown node creates it, so traffic alone is enough to add a node.
    /// </summary>
    internal static void HandleEvent_DanbussNodeTraffic(ValrerenEventTelegram_DanbussNodeTraffic telegram)
    {
      bool createdNew = false;
      DanbussNode node = Instance.GetNewOrExisting(telegram.Network, telegram.IDOnNetwork, ref createdNew);
      node.OnDanbussNodeTraffic(telegram.Direction);
    }

    /// <summary>
    /// An online state telegram may create the node; an offline one only updates a known node, so
    /// offline reports for unknown nodes add nothing.
    /// </summary>
    internal static void HandleEvent_DanbussNodeType(ValrerenEventTelegram_DanbussNodeState telegram)
    {
      bool createdNew = false;
      DanbussNode node=null;
      // Version, hardware type and group are stored before Online is set.
      if (telegram.Online)
        node = Instance.GetNewOrExisting(telegram.Network, telegram.IDOnNetwork, ref createdNew);
      else
        node = Instance.GetExisting(telegram.Network, telegram.IDOnNetwork);
      if (node != null)
      {
        node.SoftwareVersion = telegram.SoftwareDescription;
        node.HardwareType = telegram.HardwareType;
        node.MasterGroup = telegram.MasterGroup;
        node.Online = telegram.Online;
      }
    }

    public static void CreateRMMMasterForUnitTesting(byte networkNo, byte nodeNo)
    {
      DanbussNode rmmMaster = null;

      bool createdNew = false;
      rmmMaster = Instance.GetNewOrExisting(networkNo, nodeNo, ref createdNew);

      if (rmmMaster != null)
      {
        rmmMaster.SoftwareVersion = "UnitTest";
        rmmMaster.HardwareType = DanBussHardwareType.DANBUSS_MASTER_AUGST;
        rmmMaster.MasterGroup = 1;
        rmmMaster.Online = false;
      }
    }

    /// <summary>
    /// Statistics for unknown nodes are dropped rather than creating a node.
    /// </summary>
    internal static void HandleEvent_DanbussNodeStatistics(ValrerenEventTelegram_DanbussNodeStatistics telegram)
    {
      DanbussNode node = Instance.GetExisting(telegram.NetworkNo, telegram.NodeNo);
      if (node != null)
      {
        node.NodeStats.Update(telegram.IsMaster, telegram.IsComPort, telegram.TotalTransmissions, telegram.TotalRetrans, telegram.NoOfRejects, telegram.NoOfDataErrors, telegram.NoOfDeadNode, telegram.NoOfLateAnswer, telegram.NoOfNoAnswer);
      }
    }

    /// <summary>
    /// Marks every known node on the given network offline.
    /// </summary>
    internal static void HandleEvent_DanbussNetOffline(byte netNo)
    {
      foreach (DanbussNode node in Instance.GetAll())
      {
        if (node.Network == netNo)
          node.Online = false;
      }
    }
    
    /// <summary>
    /// Each network is represented by node 125 on it, created if needed.
    /// </summary>
    internal static void HandleEvent_DanbussNetOnline(byte netNo, string softwareVersion)
    {
      bool createdNew = false;
      DanbussNode RS2LAN_or_SerialPort = Instance.GetNewOrExisting(netNo, 125, ref createdNew);

      // Networks 1 and 2 are labeled as serial ports and all other networks as RS2LAN devices.
      if (netNo == 1 || netNo == 2)
      {
        RS2LAN_or_SerialPort.HardwareType = DanBussHardwareType.DANBUSS_SERIAL_PORT;
        RS2LAN_or_SerialPort.Description = "Serial Port";
      }
      else
      {
        RS2LAN_or_SerialPort.HardwareType = DanBussHardwareType.DANBUSS_RS2LAN;
        RS2LAN_or_SerialPort.Description = "RS2LAN Device";
      }

      // A missing or empty software version is shown as " - ".
      if (!string.IsNullOrEmpty(softwareVersion))
        RS2LAN_or_SerialPort.SoftwareVersion = softwareVersion;
      else
        RS2LAN_or_SerialPort.SoftwareVersion = " - ";

      // The device is placed in group 0, marked online and its activity text cleared.
      RS2LAN_or_SerialPort.MasterGroup = 0;
      RS2LAN_or_SerialPort.Online = true;
      RS2LAN_or_SerialPort.Activity = "";
    }

    /// <summary>
    /// Marks every known node offline on all networks.
    /// </summary>
    internal static void HandleEvent_AllDanbussNetsOffline()
    {
      foreach (DanbussNode node in Instance.GetAll())
      {
        node.Online = false;
      }
    }
  
    #endregion
  }
}
