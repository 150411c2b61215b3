namespace Valreren.Framework.TelraVik.DebugEvents
{
	/// <summary>
	/// The event shows when a master has started to execute a new poll round
	/// </summary>
	public class NewPollRound : SchedulerEvent
	{
        #region Member Variables ******************************************
        /// <summary>
		/// The current roundnumber
		/// </summary>
		private int	m_RoundNo;
		#endregion	***** Member Variables *****************************************
		
        #region	Constructors ******************************************
		
        /// <summary>
        /// Initializes a new instance of the NewPollRound class
        /// </summary>
        public NewPollRound() : base(true)
        {}

		/// <summary>
		/// Initializes a new instance of the NewPollRound class
		/// </summary>
		/// <param name="roundNo">The current roundnumber</param>
		/// <param name="hasChildren">Flag indicating if the event has child events</param>
		public NewPollRound(int roundNo, bool hasChildren) :
			base(hasChildren)
		{
			// hasChildren defaults to true through the single-argument overload, so its element
			// stays open in Serialize.
			m_RoundNo = roundNo;
		}

        /// <summary>
        /// Initializes a new instance of the NewPollRound class
        /// </summary>
        /// <param name="roundNo">The current roundnumber</param>
        public NewPollRound(int roundNo) : this(roundNo, true)
		{}
		#endregion	***** Constructors *****************************************

		#region Property Properties ******************************************
		/// <summary>
		/// The current roundnumber
		/// </summary>
		[SchedulerEvent(true,2)]
		public int RoundNo
		{
			get { return m_RoundNo;}
			set {m_RoundNo=value;}
		}
		#endregion	***** Property Properties *****************************************

		#region Virtual Methods ******************************************
		public override int IndentLevel
		{
			// A poll round is the root of its tree.
			get {return 0;}
		}
		
		public override string ToString()
		{
			return string.Format("Round number={0}",RoundNo);
		}
			
		/// <summary>
		/// Only another NewPollRound may be compared; round number breaks ties after the base keys.
		/// </summary>
		public override int CompareTo(object obj)
		{
			NewPollRound p = obj as NewPollRound;
			if (p!=null)
			{
				int ret = base.CompareTo(obj);
				if (ret==0)
				{
					ret = RoundNo.CompareTo(p.RoundNo);
				}
				return ret;
			}
			else
				throw new System.ArgumentException("object is not a NewPollRound");
		}
		#endregion	***** Virtual Methods *****************************************
    }
}
