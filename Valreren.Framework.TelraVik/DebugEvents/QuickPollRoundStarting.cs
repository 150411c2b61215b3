namespace Valreren.Framework.TelraVik.DebugEvents
{
	/// <summary>
	/// This event is logged by the ValrerenManager telegram backend object when the MC is about to start a quick round
	/// immediately.
	/// </summary>
	public class QuickPollRoundStarting : SchedulerEvent
	{
		/// <summary>
		/// A global counter that is used to generate unique strings for the damper slaves
		/// </summary>
		private static int	 counter = 0;
		

		#region Member Variables ******************************************
		
        /// <summary>
		/// The slave that the MC will contact first when the new quick round starts
		/// </summary>
		private string	 m_MostUrgentSlave;

		/// <summary>
		/// The number of minutes left before the MC will start to contact devices in the fast lane
		/// </summary>
		private int		 m_MinutesLeft;
		#endregion	***** Member Variables *****************************************

		#region	Constructors ******************************************
		
        /// <summary>
        /// Initializes a new instance of the QuickPollRoundStarting class
        /// </summary>
        public QuickPollRoundStarting() : base(true)
		{
			// This counter is separate from the one in SchedulerSlaveEvent, so the two sequences
			// of fake addresses can repeat each other.
			m_MostUrgentSlave = string.Format("LOSU{0}",(++counter).ToString("d7"));	// Fake a slave address for scheduler (used by the damper demo)
		}

		/// <summary>
		/// Initializes a new instance of the QuickPollRoundStarting class
		/// </summary>
		/// <param name="mostUrgentSlave">The slave that the MC will contact first when the new quick round starts</param>
		/// <param name="minutesLeft">The number of minutes left before the MC will start to contact devices in the fast lane</param>
		public QuickPollRoundStarting(string mostUrgentSlave, int minutesLeft)
		{
			m_MostUrgentSlave = mostUrgentSlave;
			m_MinutesLeft = minutesLeft;
		}
		#endregion	***** Constructors *****************************************

		#region Property Properties ******************************************
		
        /// <summary>
		/// The slave that the MC will contact first when the new quick round starts
		/// </summary>
		[SchedulerEvent(true)]
		public string MostUrgentSlave
		{
			get{return m_MostUrgentSlave;}
			set{m_MostUrgentSlave=value;}
		}

		/// <summary>
		/// The number of minutes left before the MC will start to contact devices in the fast lane
		/// </summary>
		[SchedulerEvent(true)]
		public int MinutesLeft
		{
			get{return m_MinutesLeft;}
			set{m_MinutesLeft=value;}
		}
		#endregion	***** Property Properties *****************************************
		#region Virtual Methods ******************************************
		public override int IndentLevel
		{
			get {return 0;}
		}
		public override string ToString()
		{
			return string.Format("{0} ({1} minutes left for {2})",base.ToString(),MinutesLeft,MostUrgentSlave);
		}

		public override int CompareTo(object obj)
		{
			QuickPollRoundStarting p = obj as QuickPollRoundStarting;
			if (p!=null)
			{
				int ret = base.CompareTo(obj);
				if (ret==0)
				{
					// A null MostUrgentSlave throws here once the base keys are equal.
					ret = MostUrgentSlave.CompareTo(p.MostUrgentSlave);
					if (ret==0)
						ret = MinutesLeft.CompareTo(p.MinutesLeft);
				}
				return ret;
			}
			else
				throw new System.ArgumentException("object is not a QuickPollRoundStarting");
		}
		#endregion	***** Virtual Methods *****************************************
    }
}
