namespace Valreren.Framework.Business.Interfaces
{
	public interface IAlarmParamsTemplate
	{
    AlarmActionCategory ActionCategory { get; set; }
		/// <summary>
		/// Group and AlarmNo together form the key, as in AlarmKeyNumeric.
		/// </summary>
		int         Group  { get; } // determines master and displayed number
		int         AlarmNo{ get; } // determines master and displayed number
		int  			DefaultPriority { get; set; }
		/// <summary>
		/// When false, DefaultPriority should not be offered for editing.
		/// </summary>
		bool				PriorityEditable { get; }
		string			AlarmText { get; }
	}
}
