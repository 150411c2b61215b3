namespace Valreren.Framework.TelraVik.DebugEvents
{
    /// <summary>
    /// Today this class isn't in use, but has been kept for backward compatibility
    /// </summary>
    public class MasterRoundDetails : SchedulerEvent
	{
        #region	Constructors ******************************************
		
        /// <summary>
        /// Initializes a new instance of the MasterRoundDetails class
        /// </summary>
        public MasterRoundDetails() : base(true)
        {}
		#endregion	***** Constructors *****************************************
		#region Virtual Methods ******************************************

		public override int IndentLevel
		{
			// Kept at the same level as slave events.
			get {return 2;}
		}
		#endregion	***** Virtual Methods *****************************************
    }
}
