/*
 * Holds the data of one bus node: its address, hardware type, master group, software version and
 * description as data-contract members, plus online flag, activity text and statistics deltas.
 * Each setter carries the Propagate attribute. OnDanbussNodeTraffic advances an ASCII activity
 * animation and then raises DanbussNodeTraffic. The helper methods derive a master flag, a model
 * name, dates and a mode letter from HardwareType, MasterGroup, SoftwareVersion and Online.
 */
using System;
using System.Runtime.Serialization;

using Valreren.Framework.TelraVik.Events;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.Danbuss
{
    [Serializable]
    [DataContract]
    [PrimaryClientInterfaceAttribute(typeof(IDanbussNode))]
    public abstract class DanbussNodeData : BusinessObjectBase<DanbussNodeData>, IDanbussNode
    {
        public DanbussNodeData()
            : base("")
        {
            return;
        }
        /// <summary>
        /// Copies address, software version, master group, type and description only; online state,
        /// activity, deltas and subscribers start fresh. The cast uses as, so an argument that is
        /// not a DanbussNodeData leaves targetDND null and the first field read throws
        /// NullReferenceException.
        /// </summary>
        protected DanbussNodeData(object dnd)
            : base(dnd)
        {
            DanbussNodeData targetDND = dnd as DanbussNodeData;
            this.m_network = targetDND.m_network;
            this.m_nodeNumber = targetDND.m_nodeNumber;
            this.m_softwareVersion = targetDND.m_softwareVersion;
            this.m_masterGroup = targetDND.m_masterGroup;
            this.m_type = targetDND.m_type;
            this.m_NodeDescription = targetDND.m_NodeDescription;
        }

        protected DanbussNodeData(string name)
            : base(name)
        {
            return;
        }
        #region PUBLIC

        /// <summary>
        /// This text changes every time traffic on the bus is detected.
        /// It can be used in GUI, to let the operator see activity
        /// </summary>
        public virtual string Activity
        {
            get { return this.m_Activity; }
            [Propagate(InterfaceType = typeof(DanbussNodeData))]
            set { this.m_Activity = value; }
        }
        [DataMember]
        public virtual byte Network
        {
            get { return this.m_network; }
            [Propagate(InterfaceType = typeof(DanbussNodeData))]
            set { this.m_network = value; }
        }

        [DataMember]
        public virtual byte NodeNumber
        {
            get { return this.m_nodeNumber; }
            [Propagate(InterfaceType = typeof(DanbussNodeData))]
            set { this.m_nodeNumber = value; }
        }
        /// <summary>
        /// Online, Activity and StatDeltas have no DataMember attribute, so DataContract
        /// serialization leaves them out; DanbussNode overrides Online to raise OnlineChanged.
        /// </summary>
        public virtual bool Online
        {
            get { return this.m_online; }
            [Propagate(InterfaceType = typeof(DanbussNodeData))]
            set { this.m_online = value; }
        }
        [DataMember]
        public virtual byte MasterGroup
        {
            get { return m_masterGroup; }
            [Propagate(InterfaceType = typeof(DanbussNodeData))]
            set { m_masterGroup = value; }
        }
        [DataMember]
        public virtual DanBussHardwareType HardwareType
        {
            get { return this.m_type; }
            [Propagate(InterfaceType = typeof(DanbussNodeData))]
            set { this.m_type = value; }
        }
        [DataMember]
        public virtual string SoftwareVersion
        {
            get { return this.m_softwareVersion; }
            [Propagate(InterfaceType = typeof(DanbussNodeData))]
            set { this.m_softwareVersion = value; }
        }
        public virtual DanbussNodeStatistics.Stats StatDeltas
        {
            get { return this.m_StatDeltas; }
            [Propagate(InterfaceType = typeof(DanbussNodeData))]
            set { this.m_StatDeltas = value; }
        }
        [DataMember]
        public virtual string NodeDescription
        {
            get { return m_NodeDescription; }
            [Propagate(InterfaceType = typeof(DanbussNodeData))]
            set { m_NodeDescription = value; }
        }
        #endregion PUBLIC

        #region EVENTS

        /// <summary>
        /// NonSerialized applies to fields, so the event is declared with an explicit backing field
        /// and add/remove accessors to keep subscribers out of binary serialization.
        /// </summary>
        [NonSerialized]
        private EventHandler<DanbussNodeTrafficEventArgs> DanbussNodeTrafficEvent;
        public event EventHandler<DanbussNodeTrafficEventArgs> DanbussNodeTraffic
        {
            add { DanbussNodeTrafficEvent += value; }
            remove { DanbussNodeTrafficEvent -= value; }
        }
        #endregion EVENTS

        #region INTERNALS

        /// <summary>
        /// Animation frames for Activity: 24 entries, indexes 0 to 23, which matches the wrap limit
        /// in IndicateActivity.
        /// </summary>
        static string[] m_ActivityStrings = 
        {
        "><(((*>          ", 
        " ><(((*>         ",
        "  ><(((*>        ",
        "   ><(((*>       ",
        "    ><(((*>      ",
        "     ><(((*>     ",
        "      ><(((*>    ",
        "       ><(((*>   ",
        "        ><(((*>  ",
        "         ><(((*> ",
        "          ><(((*>",
        "           >('o')",
        "          <*)))><",
        "         <*)))>< ", 
        "        <*)))><  ",
        "       <*)))><   ",
        "      <*)))><    ",
        "     <*)))><     ",
        "    <*)))><      ",
        "   <*)))><       ",
        "  <*)))><        ",
        " <*)))><         ",
        "<*)))><          ",
        "('o')<           "
        };

        /// <summary>
        /// Current frame index; protected so DanbussNode can reset it, and compared in Equals.
        /// </summary>
        protected int m_ActivityCount;
        /// <summary>
        /// Increments before reading, so from 0 the first traffic shows frame 1, and after frame 23
        /// the index wraps to 0; the assignment goes through the propagating Activity setter.
        /// </summary>
        private void IndicateActivity()
        {
            m_ActivityCount++;
            if (m_ActivityCount > 23)
                m_ActivityCount = 0;
            Activity = m_ActivityStrings[m_ActivityCount];
        }

        private byte m_network;
        private byte m_nodeNumber;
        private bool m_online;
        private string m_softwareVersion;
        private byte m_masterGroup;
        private DanBussHardwareType m_type;
        private string m_Activity;
        protected DanbussNodeStatistics.Stats m_StatDeltas;
        private string m_NodeDescription;
        /// <summary>
        /// Called once per traffic event on this node: it moves the activity frame and then
        /// notifies DanbussNodeTraffic subscribers with the direction.
        /// </summary>
        [Propagate(InterfaceType = typeof(DanbussNodeData))]
        public void OnDanbussNodeTraffic(DanbussNodeTrafficDirection direction)
        {
            IndicateActivity();

            if (DanbussNodeTrafficEvent != null)
                DanbussNodeTrafficEvent(this, new DanbussNodeTrafficEventArgs(direction));
        }
        /// <summary>
        /// Protected so that DanbussNode's Online setter can raise it directly.
        /// </summary>
        [NonSerialized]
        protected EventHandler<OnlineChangeEventArgs> OnlineChanged_;
        public event EventHandler<OnlineChangeEventArgs> OnlineChanged
        {
            add { OnlineChanged_ += value; }
            remove { OnlineChanged_ -= value; }
        }
        #endregion // INTERNALS

        /// <summary>
        /// True for the three RMM hardware types or for a master group from 1 to 254; groups 0 and
        /// 255 never make a node master on their own. Example: master group 7 makes any type a
        /// master.
        /// </summary>
        public bool IsMaster
        {
            get
            {
                return (this.m_type == DanBussHardwareType.RMM) ||
                       (this.m_type == DanBussHardwareType.RMM_3) ||
                       (this.m_type == DanBussHardwareType.RMM_4) ||
                       (this.m_masterGroup > 0 && this.m_masterGroup < 255);
            }
        }
        /// <summary>
        /// Both flags compare the raw enum value, 255 and 254; DanbussNode.Name tests them only
        /// after IsMaster, so a master group from 1 to 254 takes precedence.
        /// </summary>
        public bool IsRS2LAN { get { return (int)(this.m_type) == 255; } }
        public bool IsComPort { get { return (int)(this.m_type) == 254; } }

        /// <summary>
        /// Also compares runtime fields such as Online, Activity, the frame counter and StatDeltas,
        /// so two copies of the same node stop being equal after traffic on one of them.
        /// </summary>
        public override bool Equals(object obj)
        {
            DanbussNodeData o = obj as DanbussNodeData;
            if (obj == null) { return false; }

            return base.Equals(obj) &&
                this.m_network == o.m_network &&
                this.m_nodeNumber == o.m_nodeNumber &&
                this.m_online == o.m_online &&
                this.m_softwareVersion == o.m_softwareVersion &&
                this.m_masterGroup == o.m_masterGroup &&
                this.m_type == o.m_type &&
                this.m_Activity == o.m_Activity &&
                this.m_ActivityCount == o.m_ActivityCount &&
                this.m_StatDeltas.Equals(o.m_StatDeltas) &&
                this.m_NodeDescription == o.m_NodeDescription;
        }

        /// <summary>
        /// The three RMM types map to Mk names; any other type uses the enum's ToString, which
        /// gives the number for a value with no name, e.g. "255".
        /// </summary>
        public string GetModel()
        {
            string model = "";
            switch (this.HardwareType)
            {
                case DanBussHardwareType.RMM:
                    model = "Mk.II";
                    break;
                case DanBussHardwareType.RMM_3:
                    model = "Mk.III";
                    break;
                case DanBussHardwareType.RMM_4:
                    model = "Mk.IV";
                    break;
                default:
                    model = this.HardwareType.ToString();
                    break;
            }
            return model;
        }


        /// <summary>
        /// Takes the text from the first "E:" and returns the 8 characters after it, but only when
        /// a comma sits at offset 10; otherwise it returns empty. Example: "E:12345678," gives
        /// "12345678". SoftwareVersion must be non-null.
        /// </summary>
        public string GetEpromDate()
        {
            string eromDate = "";

            int startIndex = this.SoftwareVersion.IndexOf("E:");
            if (startIndex >= 0)
            {
                string splitInfo = this.SoftwareVersion.Substring(startIndex);
                if (splitInfo.Length >= 11)
                {
                    if (splitInfo[10] == ',')
                    {
                        eromDate = splitInfo.Substring(2, 8);
                    }
                }
            }

            return eromDate;
        }
        /// <summary>
        /// Same parse as GetEpromDate, keyed on "F:" instead of "E:".
        /// </summary>
        public string getFlashDate()
        {
            string flashDate = "";

            int startIndex = this.SoftwareVersion.IndexOf("F:");
            if (startIndex >= 0)
            {
                string splitInfo = this.SoftwareVersion.Substring(startIndex);
                if (splitInfo.Length >= 11)
                {
                    if (splitInfo[10] == ',')
                    {
                        flashDate = splitInfo.Substring(2, 8);
                    }
                }
            }

            return flashDate;
        }
        /// <summary>
        /// "X" whenever the node is offline, whatever the version text says; otherwise "F" if
        /// SoftwareVersion contains "Flash" (case-sensitive), else "E".
        /// </summary>
        public string getMode()
        {
            //How to read the given Danbus node modes
            string mode = "";
            if (!this.Online) //Offline and skipping reading current text info
            {
                mode = "X";
            }
            else if (this.SoftwareVersion.Contains("Flash"))
            {
                mode = "F";
            }
            else
            {
                mode = "E";
            }
            return mode;
        }
    } // DanbussNodeData
}
