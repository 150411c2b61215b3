namespace Valreren.Framework.TelraVik.DebugEvents
{
	/// <summary>
	/// This event is logged by the mastercontroller when a command has been registered in the slave
	/// </summary>
	public class CommandRegistered : Command
	{
		
		#region	Constructors ******************************************
		
        /// <summary>
        /// Initializes a new instance of the CommandRegistered class
        /// </summary>
        public CommandRegistered(){}

		/// <summary>
		/// Initializes a new instance of the CommandRegistered class
		/// </summary>
		/// <param name="slave">The slave address</param>
		public CommandRegistered(string slave) : base(slave){}
		#endregion	***** Constructors *****************************************
    }
}
