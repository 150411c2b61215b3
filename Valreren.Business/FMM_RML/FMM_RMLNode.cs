using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.FMM_RML
{
    /// <summary>
    /// Status mirror of one field monitoring module for the UI. The module is represented by a
    /// pseudo container, and the node copies selected data points from it into plain properties so
    /// they can be serialized and shown without the container.
    /// </summary>
    [Serializable]
    [PrimaryClientInterface(typeof(IFMM_RMLNode))]
    [DataContract]
    public class FMM_RMLNode : BusinessObjectBase<FMM_RMLNode>, IFMM_RMLNode
    {
        /// <summary>
        /// Called when the online status changes.
        /// </summary>
        public event EventHandler<EventArgs> OnlineChanged;


        /// <summary>
        /// Not a data member, so it is not carried by data contract serialization. A deserialized
        /// copy has no container and receives no data point updates until SetPseudoContainer is
        /// called.
        /// </summary>
        private IReeferContainer m_MyPseudoContainer = null;
        /// <summary>
        /// Kept as a separate string so the container can still be identified after the container
        /// reference itself is lost in serialization.
        /// </summary>
        private string m_MyPseudoContainersID = string.Empty;
        private bool m_IsOnline = false;
        /// <summary>
        /// -1 marks a node created without a station number, as through the parameterless
        /// constructor.
        /// </summary>
        private int m_StationNo = -1;
        private string m_NodeDescription = string.Empty;
        private string m_SoftwareVersion = string.Empty;
        private int m_ConnectedCount = 0;
        private int m_MasterNet = 0;
        private int m_MasterNode = 0;
        private int m_MsgCount = 0;
        private int m_Invalids = 0;
        private int m_NoRespons = 0;
        private int m_Logins = 0;
        private string m_LastPollAnswerUTC = string.Empty;
        private List<FourpolePlugSettings> m_Plugs = null;


        /// <summary>
        /// C-tor cloning via SOAP/Remoting
        /// </summary>
        public FMM_RMLNode() : base("")
        {
            // A node built for cloning starts detached and does not listen to any container.
            this.m_MyPseudoContainer = null;
        }

        /// <summary>
        /// Creates a FMM Node item with the given plugset, that can be used in the UI. Mostly a wrapper for the IReeferContainer that represents the FMM.
        /// </summary>
        /// <param name="name">Name that is shown in TreeView see PlugStatusInfo.NodesPlugname</param>
        /// <param name="stationNo">Data trafic number. The same as the basestation number in the physical unit.</param>
        /// <param name="fmm">The PseudoContainer</param>
        /// <param name="nodeDescription">Data trafic address. As required by the RMLserver library.</param>
        public FMM_RMLNode(string name, int stationNo, IReeferContainer fmm, string nodeDescription) : base(name)
        {
            // Description is set first and then the container is attached, so the first data point
            // event already finds a complete node.
            this.Description = name; // always the same as name for FMM node.
            m_StationNo = stationNo;

            m_NodeDescription = nodeDescription;
            // Attaching also subscribes to DataPointChanged and copies the container ID.
            SetPseudoContainer(fmm);
        }

        /// <summary>
        /// Saves the pseudercontainer
        /// </summary>
        /// <param name="fmm"></param>
        public void SetPseudoContainer(IReeferContainer fmm)
        {
            // Passing null detaches the node. The ID stays at its last value, so a detached node
            // still reports which container it belonged to.
            if (fmm == null)
            {
                if (m_MyPseudoContainer != null)
                    m_MyPseudoContainer.DataPointChanged -= m_MyPseudoContainer_DataPointChanged;
                m_MyPseudoContainer = null;
            }
            else
            {
                // The handler is always removed from the previous container first. Otherwise the
                // old container keeps calling this node, and passing the same container twice
                // would run the handler twice per change.
                if (m_MyPseudoContainer != null)
                    m_MyPseudoContainer.DataPointChanged -= m_MyPseudoContainer_DataPointChanged;

                m_MyPseudoContainer = fmm;

                m_MyPseudoContainer.DataPointChanged += m_MyPseudoContainer_DataPointChanged;
                // This goes through the property setter so the Propagate attribute on it applies.
                this.MyPseudoContainersID = m_MyPseudoContainer.ContainerID;
            }
        }

        /// <summary>
        /// Synchronizes the node status properties from the container
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_MyPseudoContainer_DataPointChanged(object sender, DataPointChangedEventArgs e)
        {
            // Only the listed data points are mirrored, and any other change is ignored. Each
            // branch reads the current value back from the container instead of using the event
            // arguments.
            if (e.ChangedDataPoint == ContainerDataPoint.rdcms_container_rmlserver_version)
            {
                IDataPoint d = m_MyPseudoContainer.GetDataPoint(ContainerDataPoint.rdcms_container_rmlserver_version);
                if (d == null)
                    this.SoftwareVersion = "";
                else
                    this.SoftwareVersion = d.ValueNoUnitString;
            }
            else if (e.ChangedDataPoint == ContainerDataPoint.Generic_General_Online)
            {
                // watch out, this data point could come empty.
                IDataPoint d = m_MyPseudoContainer.GetDataPoint(ContainerDataPoint.Generic_General_Online);
                // A missing online point means offline. This path raises no OnlineChanged, even
                // when the node was online before.
                if (d == null)
                    this.IsOnline = false;
                else
                {
                    // The previous state is captured before the setter runs, because the setter
                    // overwrites it.
                    bool oldState = this.IsOnline;  // for event
                    // The cast requires the point to hold a boxed bool. Any other type throws
                    // inside the event handler.
                    this.IsOnline = (bool)d.ObjectValue;

                    // Search for a change
                    if (oldState != this.IsOnline)
                    {
                        // The handler list is copied on this check only by convention.
                        // OnlineChanged is raised only on a real transition and only from this
                        // branch.
                        if (this.OnlineChanged != null)
                            OnlineChanged(this, EventArgs.Empty);
                    }
                }
            }
            else if (e.ChangedDataPoint == ContainerDataPoint.rdcms_container_fmm_config_net)
            {
                // watch out, this data point could come empty.
                IDataPoint d = m_MyPseudoContainer.GetDataPoint(ContainerDataPoint.rdcms_container_fmm_config_net);
                // A missing point resets the value to 0. The cast below requires a boxed int.
                if (d == null)
                    this.MasterNet = 0;
                else
                    this.MasterNet = (int)d.ObjectValue;
            }
            else if (e.ChangedDataPoint == ContainerDataPoint.rdcms_container_fmm_config_station)
            {
                // watch out, this data point could come empty.
                IDataPoint d = m_MyPseudoContainer.GetDataPoint(ContainerDataPoint.rdcms_container_fmm_config_station);
                // A missing point resets the value to 0, the same as MasterNet.
                if (d == null)
                    this.MasterNode = 0;
                else
                    this.MasterNode = (int)d.ObjectValue;
            }
            else if (e.ChangedDataPoint == ContainerDataPoint.Generic_Diagnostic_MessageCount)
            {
                // watch out, this data point could come empty.
                IDataPoint d = m_MyPseudoContainer.GetDataPoint(ContainerDataPoint.Generic_Diagnostic_MessageCount);
                // Counters fall back to 0 when the point is empty. The value is taken as given and
                // not accumulated here.
                if (d == null)
                    this.MsgCount = 0;
                else
                    this.MsgCount = (int)d.ObjectValue;
            }
            else if (e.ChangedDataPoint == ContainerDataPoint.Generic_Diagnostic_InvalidCount)
            {
                // watch out, this data point could come empty.
                IDataPoint d = m_MyPseudoContainer.GetDataPoint(ContainerDataPoint.Generic_Diagnostic_InvalidCount);
                // Same rule as MsgCount. An empty point reads as 0.
                if (d == null)
                    this.Invalids = 0;
                else
                    this.Invalids = (int)d.ObjectValue;
            }
            else if (e.ChangedDataPoint == ContainerDataPoint.Generic_Diagnostic_NoResponseCount)
            {
                // watch out, this data point could come empty.
                IDataPoint d = m_MyPseudoContainer.GetDataPoint(ContainerDataPoint.Generic_Diagnostic_NoResponseCount);
                // Same rule as MsgCount. An empty point reads as 0.
                if (d == null)
                    this.NoRespons = 0;
                else
                    this.NoRespons = (int)d.ObjectValue;
            }
            else if (e.ChangedDataPoint == ContainerDataPoint.Generic_Diagnostic_LoginCount)
            {
                // watch out, this data point could come empty.
                IDataPoint d = m_MyPseudoContainer.GetDataPoint(ContainerDataPoint.Generic_Diagnostic_LoginCount);
                // Same rule as MsgCount. An empty point reads as 0.
                if (d == null)
                    this.Logins = 0;
                else
                    this.Logins = (int)d.ObjectValue;
            }
            else if (e.ChangedDataPoint == ContainerDataPoint.Generic_Diagnostic_LastPollAnswerUTC)
            {
                // The poll time is kept as the container's display string, not parsed into a
                // DateTime.
                IDataPoint d = m_MyPseudoContainer.GetDataPoint(ContainerDataPoint.Generic_Diagnostic_LastPollAnswerUTC);
                if (d == null)
                    this.LastPollAnswerUTC = string.Empty;
                else
                    this.LastPollAnswerUTC = d.ValueNoUnitString;
            }
        }

        /// <summary>
        /// C-tor cloning via BinarySerialization
        /// </summary>
        /// <param name="fn"></param>
        public FMM_RMLNode(object fn) : base(fn)
        {
            // The status counters, the online state and the version are copied too. The plugs are
            // not: they stay null, so FourpoleBroker.AfterLoad fills them from the loaded
            // configuration.
            FMM_RMLNode obj = fn as FMM_RMLNode;
            if (obj == null)
            {
                m_MyPseudoContainer = null;
                m_NodeDescription = string.Empty;
            }
            else
            {
                // do read all fields
                m_MyPseudoContainer = obj.m_MyPseudoContainer;
                m_NodeDescription = obj.m_NodeDescription;
                m_StationNo = obj.m_StationNo;
                m_MyPseudoContainersID = obj.m_MyPseudoContainersID;
                m_IsOnline = obj.m_IsOnline;
                m_SoftwareVersion = obj.m_SoftwareVersion;
                m_ConnectedCount = obj.m_ConnectedCount;
                m_MasterNet = obj.m_MasterNet;
                m_MasterNode = obj.m_MasterNode;
                m_MsgCount = obj.m_MsgCount;
                m_Invalids = obj.m_Invalids;
                m_NoRespons = obj.m_NoRespons;
                m_Logins = obj.m_Logins;
                m_LastPollAnswerUTC = obj.m_LastPollAnswerUTC;
            }

        }

        /// <summary>
        /// internal name set
        /// </summary>
        /// <param name="name"></param>
        internal void SetName(string name)
        {
            // This changes the base name without touching Description, which the main constructor
            // sets equal to the name.
            base.name_ = name;
        }

        /// <summary>
        /// Helper function for initializing the Mapping Table for the FMM_RMLNode class
        /// </summary>
        /// <returns>List of Types that are stored in the Mapping Table</returns>
        public static List<Type> GetTypesInvolved()
        {
            return new List<Type> { typeof(FMM_RMLNode) }; // all my properties are standard framework types.
        }

        #region properties

        [DataMember]
        public virtual bool IsOnline
        {
            get { return m_IsOnline; }
            // The setter only assigns on change, but it raises no event itself. OnlineChanged
            // comes from the data point handler.
            [Propagate(InterfaceType = typeof(FMM_RMLNode))]
            set { if (m_IsOnline != value) { m_IsOnline = value; } }
        }

        [DataMember]
        public virtual string MyPseudoContainersID
        {
            get { return m_MyPseudoContainersID; }
            [Propagate(InterfaceType = typeof(FMM_RMLNode))]
            set { m_MyPseudoContainersID = value; }
        }

        /// <summary>
        /// This is false on every deserialized or cloned copy, even when MyPseudoContainersID is
        /// set.
        /// </summary>
        public bool MyPseudoContainerExists => (m_MyPseudoContainer != null);

        [DataMember]
        public virtual string SoftwareVersion
        {
            get { return m_SoftwareVersion; }
            [Propagate(InterfaceType = typeof(FMM_RMLNode))]
            set { m_SoftwareVersion = value; }
        }

        [DataMember]
        public virtual int StationNo
        {
            get { return m_StationNo; }
            [Propagate(InterfaceType = typeof(FMM_RMLNode))]
            set { m_StationNo = value; }
        }

        [DataMember]
        public virtual string NodeDescription
        {
            get { return m_NodeDescription; }
            [Propagate(InterfaceType = typeof(FMM_RMLNode))]
            set { m_NodeDescription = value; }
        }

        [DataMember]
        public virtual int ConnectedCount
        {
            get { return m_ConnectedCount; }
            [Propagate(InterfaceType = typeof(FMM_RMLNode))]
            set { m_ConnectedCount = value; }
        }

        [DataMember]
        public virtual int MasterNet
        {
            get { return m_MasterNet; }
            [Propagate(InterfaceType = typeof(FMM_RMLNode))]
            set { m_MasterNet = value; }
        }

        [DataMember]
        public virtual int MasterNode
        {
            get { return m_MasterNode; }
            [Propagate(InterfaceType = typeof(FMM_RMLNode))]
            set { m_MasterNode = value; }
        }

        [DataMember]
        public virtual int MsgCount
        {
            get { return m_MsgCount; }
            [Propagate(InterfaceType = typeof(FMM_RMLNode))]
            set { m_MsgCount = value; }
        }

        [DataMember]
        public virtual int Invalids
        {
            get { return m_Invalids; }
            [Propagate(InterfaceType = typeof(FMM_RMLNode))]
            set { m_Invalids = value; }
        }

        [DataMember]
        public virtual int NoRespons
        {
            get { return m_NoRespons; }
            [Propagate(InterfaceType = typeof(FMM_RMLNode))]
            set { m_NoRespons = value; }
        }

        [DataMember]
        public virtual int Logins
        {
            get { return m_Logins; }
            [Propagate(InterfaceType = typeof(FMM_RMLNode))]
            set { m_Logins = value; }
        }

        [DataMember]
        public virtual string LastPollAnswerUTC
        {
            get { return m_LastPollAnswerUTC; }
            [Propagate(InterfaceType = typeof(FMM_RMLNode))]
            set { m_LastPollAnswerUTC = value; }
        }

        /// <summary>
        /// This is null until assigned, and no constructor fills it.
        /// </summary>
        [DataMember]
        public virtual List<FourpolePlugSettings> Plugs
        {
            get { return m_Plugs; }
            [Propagate(InterfaceType = typeof(FMM_RMLNode))]
            set { m_Plugs = value; }
        }

        #endregion properties
    }
}
