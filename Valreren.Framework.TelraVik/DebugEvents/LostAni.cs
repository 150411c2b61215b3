namespace Valreren.Framework.TelraVik.DebugEvents
{
	/// <summary>
	/// This event is logged by the mastercontroller if a slave has previously been identified but is not responding any more.
	/// </summary>
	public class LostAni : SchedulerSlaveEvent
	{
		
		#region	Constructors ******************************************
		/// <summary>
		/// Initializes a new instance of the LostAni class
		/// </summary>
		public LostAni(){}

		/// <summary>
		/// Initializes a new instance of the LostAni class
		/// </summary>
		/// <param name="slave">The slave address</param>
		public LostAni(string slave) : base(slave){}
		#endregion	***** Constructors *****************************************
		
        #region Virtual Methods ******************************************
        /// <summary>
        /// LostAni is the one slave event shown that always goes to the error log.
        /// </summary>
        public override bool WriteToErrorLog
		{
			get{return true;}
		}

        public override int IndentLevel
		{
			// One level deeper than plain slave events so lost slaves stand out in the tree.
			get {return 3;}
		}
        #endregion	***** Virtual Methods *****************************************
    }
}
