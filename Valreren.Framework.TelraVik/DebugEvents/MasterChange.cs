namespace Valreren.Framework.TelraVik.DebugEvents
{
	/// <summary>
	/// A mastercontroller will log this event when power has been restored to the strand and a new master is about to commence a poll round
	/// </summary>
	public class MasterChange : SchedulerEvent
	{

		#region Member Variables ******************************************
		
        /// <summary>
		/// The net address of the new master
		/// </summary>
		private int		 m_Net;
		
        /// <summary>
		/// The node address of the new master
		/// </summary>
		private int		 m_Node;
		
        /// <summary>
		/// The LDRHDR flag of the new master
		/// </summary>
		private bool	 m_HDR;

		/// <summary>
		/// The flag indicating if the master has started a quick round or not 
		/// </summary>
		private bool	 m_QuickRound;	
		#endregion	***** Member Variables *****************************************

		#region	Constructors ******************************************
		
        /// <summary>
        /// Initializes a new instance of the MasterChange class
        /// </summary>
        public MasterChange() : base(true)
        {}


		/// <summary>
		/// Initializes a new instance of the MasterChange class
		/// </summary>
		/// <param name="net">The net address to the new master</param>
		/// <param name="node">The node address to the new master</param>
		/// <param name="isHDR">Indicates if the node is HDR or LDR</param>
		/// <param name="quickRound">Flag indicating quick round or not</param>
		/// <param name="hasChildren">Flag indicating if the event has child events</param>
		public MasterChange(int net, int node, bool isHDR, bool quickRound, bool hasChildren) : base(hasChildren)
		{
			// The parameterless constructor leaves these at zero and false, which is also what
			// Deserialize starts from.
			m_Net = net;
			m_Node = node;
			m_HDR = isHDR;
			m_QuickRound	= quickRound;
		}
        
        /// <summary>
        /// Initializes a new instance of the MasterChange class
        /// </summary>
        /// <param name="net">The net address to the new master</param>
        /// <param name="node">The node address to the new master</param>
        /// <param name="isHDR">Indicates if the node is HDR or LDR</param>
        /// <param name="quickRound">Flag indicating quick round or not</param>
        public MasterChange(int net, int node, bool isHDR, bool quickRound) : this(net, node, isHDR, quickRound, true)
		{}
		#endregion	***** Constructors *****************************************

		#region Property Properties ******************************************
		
        /// <summary>
		/// The net address of the new master
		/// </summary>
		[SchedulerEvent(true,3)]
		public int Net
		{
			get{return m_Net;}
			set{m_Net=value;}
		}

		/// <summary>
		/// The node address of the new master
		/// </summary>
		[SchedulerEvent(true,4)]
		public int Node
		{
			get{return m_Node;}
			set{m_Node=value;}
		}

		/// <summary>
		/// The LDRHDR flag of the new master
		/// </summary>
		public bool HDR
		{
			get{return m_HDR;}
			set{m_HDR=value;}
		}

		/// <summary>
		/// The string representation of the LDRHDR flag of the new master
		/// </summary>
		[SchedulerEvent(true,5)]
		public string Routing
		{
			get
			{
				// Derived from HDR and read-only, so it is shown but never serialized.
				return HDR ? "HDR" : "LDR";
			}
		}

		/// <summary>
		/// The flag indicating if the master has started a quick round or not
		/// </summary>
		public bool QuickRound
		{
			get{return m_QuickRound;}
			set{m_QuickRound=value;}
		}
		
        /// <summary>
		/// The string representation of the type of poll round that the master is going to use
		/// </summary>
		[SchedulerEvent(true)]
		private string PollRoundType
		{
			get
			{
				// Private, so Properties never returns it and it is never serialized or shown
				// through reflection.
				return QuickRound ? "Quick" : "Normal";
			}
		}
		#endregion	***** Property Properties *****************************************
		
		#region Virtual Methods ******************************************

		public override int IndentLevel
		{
			get {return 1;}
		}

		public override string ToString()
		{
			// Example: node 5 on net 2 with HDR in a quick round gives "Master 5 on net 2
			// (HDR)-Q".
			return string.Format("Master {0} on net {1} ({2})-{3}",Node,Net,Routing,QuickRound ? "Q": "N");
		}

		/// <summary>
		/// QuickRound is not compared, so two changes differing only in round type compare equal.
		/// </summary>
		public override int CompareTo(object obj)
		{
			MasterChange p = obj as MasterChange;
			if (p!=null)
			{
				int ret = base.CompareTo(obj);
				if (ret==0)
				{
					ret = Net.CompareTo(p.Net);
					if (ret==0)
					{
						ret = Node.CompareTo(p.Node);
						if (ret==0)
							ret= HDR.CompareTo(p.HDR);
					}
				}
				return ret;
			}
			else
				throw new System.ArgumentException("object is not a MasterChange");
		}
		#endregion	***** Virtual Methods *****************************************
    }
}
