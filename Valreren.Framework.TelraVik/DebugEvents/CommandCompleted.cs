namespace Valreren.Framework.TelraVik.DebugEvents
{
	/// <summary>
	/// This event is logged by the mastercontroller when a command has been successfully completed for all registered
	/// destination addreses (succeed on all destinations)
	/// </summary>
	public class CommandCompleted : Command
	{
		#region	Constructors ******************************************
		
        /// <summary>
        /// Initializes a new instance of the CommandCompleted class
        /// </summary>
        public CommandCompleted(){}

		/// <summary>
		/// Initializes a new instance of the CommandCompleted class
		/// </summary>
		/// <param name="slave">The slave address</param>
		public CommandCompleted(string slave) : base(slave){}
		#endregion	***** Constructors *****************************************
    }
}
