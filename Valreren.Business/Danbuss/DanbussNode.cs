/*
 * A concrete bus node built on DanbussNodeData that adds a statistics object and a display name
 * chosen by node kind. Every constructor creates a DanbussNodeStatistics and subscribes to its
 * GUIstatDeltasUpdated event. When that event fires, the latest deltas are copied into the
 * propagating StatDeltas property. The Online override raises OnlineChanged, but only on an actual
 * transition.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.Danbuss
{
    [Serializable]
    [PrimaryClientInterfaceAttribute(typeof(IDanbussNode))]
    [DataContract]
    public class DanbussNode : DanbussNodeData
    {
        public DanbussNode()
            : base("")
        {
            m_DanbusNodeStatistics = new DanbussNodeStatistics();
            m_DanbusNodeStatistics.GUIstatDeltasUpdated += new EventHandler(m_DanbusNodeStatistics_GUIstatDeltasUpdated);
            return;
        }
        public DanbussNode(string name)
            : base(name)
        {
            m_DanbusNodeStatistics = new DanbussNodeStatistics();
            m_DanbusNodeStatistics.GUIstatDeltasUpdated += new EventHandler(m_DanbusNodeStatistics_GUIstatDeltasUpdated);
            return;
        }
        public DanbussNode(object dn)
            : base(dn)
        {
            m_DanbusNodeStatistics = new DanbussNodeStatistics();
            m_DanbusNodeStatistics.GUIstatDeltasUpdated += new EventHandler(m_DanbusNodeStatistics_GUIstatDeltasUpdated);
        }
        /// <summary>
        /// Chains to the parameterless base constructor, which passes an empty name; the address
        /// comes from the arguments and the activity frame starts at 0.
        /// </summary>
        public DanbussNode(byte network, byte node)
        {
            Network = network;
            NodeNumber = node;
            m_ActivityCount = 0;

            m_DanbusNodeStatistics = new DanbussNodeStatistics();
            m_DanbusNodeStatistics.GUIstatDeltasUpdated += new EventHandler(m_DanbusNodeStatistics_GUIstatDeltasUpdated);
        }

        /// <summary>
        /// Pulls the current GUI deltas into StatDeltas through its Propagate-marked setter; when
        /// GetGUIdeltas returns false, the stat is preset to undefined rather than published as
        /// received.
        /// </summary>
        void m_DanbusNodeStatistics_GUIstatDeltasUpdated(object sender, EventArgs e)
        {
            DanbussNodeStatistics.Stats stat = new DanbussNodeStatistics.Stats();
            if (!m_DanbusNodeStatistics.GetGUIdeltas(ref stat))
                stat.PresetToUndefined();

            StatDeltas = stat;
        }

        private DanbussNodeStatistics m_DanbusNodeStatistics;
        public DanbussNodeStatistics NodeStats
        {
            get { return m_DanbusNodeStatistics; }
        }

        public override bool Online
        {
            get
            {
                return base.Online;
            }
            set
            {
                // The base value is stored before the event is raised, so handlers reading Online
                // see the new value; setting the same value raises nothing.
                if (Online != value)
                {
                    base.Online = value;
                    if (OnlineChanged_ != null)
                        OnlineChanged_(this, new OnlineChangeEventArgs(Network, NodeNumber, value));
                }
            }
        }

        public override string Name
        {
            get
            {
                // Checked in order master, RS2LAN, COM port, then RS-485. Example: network 2, node
                // 5 with type RMM gives "RMM Master (2,5)"; type 254 on network 3 with master
                // group 0 gives "COM3".
                if (IsMaster)
                    return String.Format("RMM Master ({0},{1})", Network, NodeNumber);
                else if (IsRS2LAN)
                    return String.Format("RS2LAN (Net {0})", Network);
                else if (IsComPort)
                    return String.Format("COM{0}", Network);
                else
                    return String.Format("RS-485({0},{1})", Network, NodeNumber);
            }
        }

        /// <summary>
        /// Returns a new list holding this node type and its statistics type.
        /// </summary>
        public static List<Type> GetTypesInvolved()
        {
            return new List<Type>()
            {
                typeof(DanbussNode),
                typeof(DanbussNodeStatistics)
            };
        }
    }
}
