namespace Valreren.Framework.TelraVik.DebugEvents
{
	/// <summary>
	/// This event is logged by the mastercontroller right before it is about to send a poll telegram
	/// </summary>
	public class NextSlaveToPoll : SchedulerSlaveEvent
	{

		#region	Constructors ******************************************

		/// <summary>
		/// Initializes a new instance of the NextSlaveToPoll class
		/// </summary>
		public NextSlaveToPoll(){}

		/// <summary>
		/// Initializes a new instance of the NextSlaveToPoll class
		/// </summary>
		/// <param name="slave">The slave address</param>
		public NextSlaveToPoll(string slave) : base(slave){}
		#endregion	***** Constructors *****************************************
    }
}
