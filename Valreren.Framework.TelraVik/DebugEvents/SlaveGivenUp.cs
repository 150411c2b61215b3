namespace Valreren.Framework.TelraVik.DebugEvents
{
	/// <summary>
	/// [Currently not in use in the firmware] 
	/// This event will be logged by the mastercontroller when a slave has failed to respond five (5) times in a row and the
	/// MC gives up.
	/// </summary>
	public class SlaveGivenUp : SchedulerSlaveEvent
	{

		#region	Constructors ******************************************
		
        /// <summary>
        /// Initializes a new instance of the SlaveGivenUp class
        /// </summary>
        public SlaveGivenUp(){}

		/// <summary>
		/// Initializes a new instance of the SlaveGivenUp class
		/// </summary>
		/// <param name="slave">The slave address</param>
		public SlaveGivenUp(string slave) : base(slave){}
		#endregion	***** Constructors *****************************************

		#region Virtual Methods ******************************************
		public override bool WriteToErrorLog
		{
			// Returns false explicitly, unlike LostAni, though both sit at indent level three.
			get{return false;}
		}

        public override int IndentLevel
		{
			get {return 3;}
		}
        #endregion	***** Virtual Methods *****************************************
    }
}
