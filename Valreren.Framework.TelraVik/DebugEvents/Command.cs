namespace Valreren.Framework.TelraVik.DebugEvents
{
	/// <summary>
	/// Base class that are used for all command events, ie CommandStarted, CommandRegistered, CommandCompleted and CommandCanceled
	/// </summary>
	public abstract class Command : SchedulerSlaveEvent
	{
		#region	Constructors ******************************************

		/// <summary>
		/// Initializes a new instance of the Command class
		/// </summary>
		protected Command()
		{}
		
		/// <summary>
		/// Initializes a new instance of the Command class
		/// </summary>
		/// <param name="slave">The slave address</param>
		protected Command(string slave) : base(slave){}
		#endregion	***** Constructors *****************************************
        
		#region Virtual Methods ******************************************

		/// <summary>
		/// Commands are indented one level deeper than other slave events, at four.
		/// </summary>
		public override int IndentLevel
		{
			get {return 4;}
		}

		#endregion	***** Virtual Methods *****************************************
    }
}
