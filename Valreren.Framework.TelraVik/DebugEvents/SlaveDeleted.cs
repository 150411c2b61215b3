namespace Valreren.Framework.TelraVik.DebugEvents
{
	/// <summary>
	/// This event is logged by the mastercontroller when a slave has been deleted using the API DeleteSlave telegram
	/// </summary>
	public class SlaveDeleted : SchedulerSlaveEvent
	{
		#region	Constructors ******************************************
		/// <summary>
		/// Initializes a new instance of the SlaveDeleted class
		/// </summary>
		public SlaveDeleted(){}

		/// <summary>
		/// Initializes a new instance of the SlaveDeleted class
		/// </summary>
		/// <param name="slave">the slave that was deleted</param>
		public SlaveDeleted(string slave) : base(slave){}
        #endregion	***** Constructors *****************************************
    }
}
