namespace Valreren.Framework.TelraVik.DebugEvents
{
	/// <summary>
	/// This event is logged by the ValrerenManager telegram backend object when the MC is about to start a new poll round,
	/// ending the current quick round. I.e the very first new poll round started after a quick round
	/// </summary>
	public class QuickPollRoundEnding : SchedulerEvent
	{
		#region	Constructors ******************************************
		/// <summary>
		/// Initializes a new instance of the QuickPollRoundEnding class
		/// </summary>
		public QuickPollRoundEnding() : base(true){}
		#endregion	***** Constructors *****************************************
		#region Virtual Methods ******************************************
		/// <summary>
		/// Top level, like the poll round it ends.
		/// </summary>
		public override int IndentLevel
		{
			get {return 0;}
		}

		public override string ToString()
		{
			return "Quick Round Ended.";
		}

		/// <summary>
		/// Every object compares equal, so any two of these events, or one against any other
		/// object, are equal through Equals and ==.
		/// </summary>
		public override int CompareTo(object obj)
		{
			return 0;
		}
		#endregion	***** Virtual Methods *****************************************
    }
}
