/*
 * Holds what is known about one running monitor instance: its names, machine, Windows login,
 * online state, remote connection flags, IP addresses and a list of automatic print and export
 * jobs. Each stored value sits behind a virtual property whose setter carries the Propagate
 * attribute, and the job methods never edit the stored list in place: they copy it, change the
 * copy and assign it back through the AutoPrintExportJobs setter. The has-been-connected flag is
 * latched true by the connection setter and by property change notifications, and only the
 * constructors set it otherwise.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using Valreren.Framework;
using Valreren.Framework.Business;
using Valreren.Framework.Business.Interfaces;
using Valreren.Remoting.Configuration;
using System.Collections.Generic;

using Valreren.Domain.TechnicalServices.DataInterchange.Configuration;

namespace Valreren.Business
{
    [Serializable]
    [Valreren.Framework.Business.Interfaces.PrimaryClientInterfaceAttribute(typeof(Valreren.Framework.Business.Interfaces.IMonitorNode))]
    [System.Runtime.Serialization.DataContractAttribute()]
    public class MonitorNode : BusinessObjectBase<MonitorNode>, IMonitorNode
    {
        #region Private busines Logic interface Attributes
        // unique name of monitor node
        private string m_UniqueName;
        // the user decided name part is a string that is decided by the 
        // operator calling the monitor.
        private string m_UserDecidedNamePart;
        // machine name of the computer on which this monitor instance has opened
        private string m_MonitorMachineName;
        // client login name
        private string m_UsersWindowsLoginName;
        // information regarding online state
        private MonitorNodeStates m_OnlineState;
        /// <summary>
        /// flag indicating wether the monitor has been connected to a RDC
        /// </summary>
        private bool m_RDChasBeenConnected;
        /// <summary>
        /// flag indicating wether the monitor is connected to a RDC
        /// </summary>
        private bool m_RDCisConnected;
        private List<string> m_CurrentIPaddresses;

        // Automatically Print and Export Job(s)
        private List<AutoPrintExportJob> m_AutoPrintExportJobs = null;
        #endregion

        public int AliveCounter = 0;

        /// <summary>
        /// Clone constructor
        /// </summary>
        /// <param name="mn"></param>
        public MonitorNode(object mn)
            : base(mn)
        {
            // When mn is not a MonitorNode, every field below keeps its default, so both lists
            // stay null. Otherwise the lists are copied by reference, so the clone shares the IP
            // address and job list objects with its source until one side assigns a new list.
            MonitorNode mnTmp = mn as MonitorNode;
            if (mnTmp != null)
            {
                m_UniqueName = mnTmp.m_UniqueName;
                m_UserDecidedNamePart = mnTmp.m_UserDecidedNamePart;
                m_MonitorMachineName = mnTmp.m_MonitorMachineName;
                m_UsersWindowsLoginName = mnTmp.m_UsersWindowsLoginName;
                m_OnlineState = mnTmp.m_OnlineState;
                m_RDChasBeenConnected = mnTmp.m_RDChasBeenConnected;
                m_RDCisConnected = mnTmp.m_RDCisConnected;
                m_CurrentIPaddresses = mnTmp.m_CurrentIPaddresses;

                m_AutoPrintExportJobs = mnTmp.m_AutoPrintExportJobs;
            }
        }

        /// <summary>
        /// Produces a node with an empty name and empty IP and job lists; the string fields stay
        /// null and both connection flags false.
        /// </summary>
        public MonitorNode()
            : base("")
        {
            m_CurrentIPaddresses = new List<string>();

            m_AutoPrintExportJobs = new List<AutoPrintExportJob>();
        }

        /// <summary>
        /// Starts the online state at unknown and sets both connection flags from hasRDCnow; the
        /// given ipAddresses list is stored as is rather than copied.
        /// </summary>
        public MonitorNode(
            string uniqueName,
            string userDecidedNamePart,
            string monitorMachineName,
            string usersWindowsLoginName,
            List<string> ipAddresses,
            bool hasRDCnow
            )
            : base("")
        {
            m_UniqueName = uniqueName;
            m_UserDecidedNamePart = userDecidedNamePart;
            m_MonitorMachineName = monitorMachineName;
            m_UsersWindowsLoginName = usersWindowsLoginName;
            m_OnlineState = MonitorNodeStates.unknown;
            m_RDChasBeenConnected = hasRDCnow;
            m_RDCisConnected = hasRDCnow;
            m_CurrentIPaddresses = ipAddresses;

            m_AutoPrintExportJobs = new List<AutoPrintExportJob>();
        }

        public override void OnPropertyChanged(string propertyName)
        {
            // A change notification sets the has-been-connected flag only while connected,
            // before the base handles it.
            if (m_RDCisConnected)
                m_RDChasBeenConnected = true;

            base.OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Hides the base static method and reports only MonitorNode itself.
        /// </summary>
        public static new List<Type> GetTypesInvolved()
        {
            List<System.Type> returnList = new List<System.Type>();
            returnList.Add(typeof(MonitorNode));

            return returnList;
        }

        #region trivial get set methods decorated with PropagateAttribute
        [DataMember]
        public virtual string UniqueName
        {
            get { return m_UniqueName; }
            [Propagate(InterfaceType = typeof(MonitorNode))]
            set { m_UniqueName = value; }
        }
        [DataMember]
        public virtual string UserDecidedNamePart
        {
            get { return m_UserDecidedNamePart; }
            [Propagate(InterfaceType = typeof(MonitorNode))]
            set { m_UserDecidedNamePart = value; }
        }
        [DataMember]
        public virtual string MonitorMachineName
        {
            get { return m_MonitorMachineName; }
            [Propagate(InterfaceType = typeof(MonitorNode))]
            set { m_MonitorMachineName = value; }
        }
        [DataMember]
        public virtual string UsersWindowsLoginName
        {
            get { return m_UsersWindowsLoginName; }
            [Propagate(InterfaceType = typeof(MonitorNode))]
            set { m_UsersWindowsLoginName = value; }
        }
        /// <summary>
        /// OnlineState and the two connection properties carry no DataMember, so DataContract
        /// serialization leaves them out.
        /// </summary>
        public virtual MonitorNodeStates OnlineState
        {
            get { return m_OnlineState; }
            [Propagate(InterfaceType = typeof(MonitorNode))]
            set { m_OnlineState = value; }
        }
        /// <summary>
        /// Read-only to callers: it changes only through the RDCisConnected setter,
        /// OnPropertyChanged and the constructors.
        /// </summary>
        public virtual bool RDChasBeenConnected
        {
            get
            {
                return m_RDChasBeenConnected;
            }
        }
        public virtual bool RDCisConnected
        {
            get
            {
                return m_RDCisConnected;
            }
            [Propagate(InterfaceType = typeof(MonitorNode))]
            set
            {
                // Setting true latches the has-been flag; setting false clears only the current
                // flag, so a sequence false, true, false ends with RDCisConnected false and
                // RDChasBeenConnected true.
                if (value)
                    m_RDChasBeenConnected = true;

                m_RDCisConnected = value;
            }
        }
        [DataMember]
        public virtual List<string> CurrentIPaddresses
        {
            get
            {
                return m_CurrentIPaddresses;
            }
            [Propagate(InterfaceType = typeof(MonitorNode))]
            set
            {
                m_CurrentIPaddresses = value;
            }
        }
        [DataMember]
        public virtual List<AutoPrintExportJob> AutoPrintExportJobs
        {
            get
            {
                return m_AutoPrintExportJobs;
            }
            [Propagate(InterfaceType = typeof(MonitorNode))]
            set
            {
                m_AutoPrintExportJobs = value;
            }
        }
        #endregion

        /// <summary>
        /// Upserts a job by Id on a copy of the list: the first job with an equal Id is replaced at
        /// its own index, so order is kept, and otherwise the job is appended. For example, with
        /// jobs A, B, C and a new job carrying B's Id the result is A, new B, C; with an unseen Id
        /// D it is A, B, C, D.
        /// </summary>
        public void SetAutoPrintExportJob(AutoPrintExportJob apej)
        {
            List<AutoPrintExportJob> apej_list = 
                new List<AutoPrintExportJob>(m_AutoPrintExportJobs);

            AutoPrintExportJob apej_orig = null;
            foreach (AutoPrintExportJob apej_tmp in apej_list)
            {
                if (apej_tmp.Id.Equals(apej.Id))
                {
                    apej_orig = apej_tmp;
                    break;
                }
            }

            int idx;
            if (apej_orig != null)
            {
                idx = apej_list.IndexOf(apej_orig);
                apej_list.Remove(apej_orig);
                apej_list.Insert(idx, apej);
            }
            else
            {
                apej_list.Add(apej);
            }

            // Assigning through the property rather than the field runs the Propagate-decorated
            // setter and leaves the previous list object unchanged for anyone still holding it.
            AutoPrintExportJobs = apej_list;
        }

        /// <summary>
        /// Returns true and assigns a copy without the first job whose Id equals apej's Id; returns
        /// false, leaving the stored list untouched, when no Id matches.
        /// </summary>
        public bool RemoveAutoPrintExportJob(AutoPrintExportJob apej)
        {
            List<AutoPrintExportJob> apej_list =
                new List<AutoPrintExportJob>(m_AutoPrintExportJobs);

            AutoPrintExportJob apej_orig = null;
            foreach (AutoPrintExportJob apej_tmp in apej_list)
            {
                if (apej_tmp.Id.Equals(apej.Id))
                {
                    apej_orig = apej_tmp;
                    break;
                }
            }

            if (apej_orig != null)
            {
                apej_list.Remove(apej_orig);

                AutoPrintExportJobs = apej_list;

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Advances the schedule of the job whose Id equals id, doing nothing when none matches.
        /// </summary>
        public void CalcNextPrintExportTime(string id)
        {
            List<AutoPrintExportJob> apej_list =
                new List<AutoPrintExportJob>(m_AutoPrintExportJobs);

            AutoPrintExportJob apej_orig = null;
            foreach (AutoPrintExportJob apej_tmp in apej_list)
            {
                if (apej_tmp.Id.Equals(id))
                {
                    apej_orig = apej_tmp;
                    break;
                }
            }

            if (apej_orig != null)
            {
                // CalcTimeOfNext runs on a job built from the original, not on the original
                // itself; when it returns true the new job takes the original's index, and when it
                // returns false the job is dropped from the list by Id through
                // RemoveAutoPrintExportJob.
                AutoPrintExportJob apej_clone = new AutoPrintExportJob(apej_orig);
                if (apej_clone.CalcTimeOfNext())
                {
                    int idx = apej_list.IndexOf(apej_orig);
                    apej_list.Remove(apej_orig);
                    apej_list.Insert(idx, apej_clone);

                    AutoPrintExportJobs = apej_list;
                }
                else
                {
                    RemoveAutoPrintExportJob(apej_orig);
                }
            }
        }
    }
}
