namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// The alarm categories (IAlarm.AlarmCategory) as the alarm sets them: an alarm of an owner
	/// that is not a reefer container is a system alarm; reefer alarms are 2, or 3 when special.
	/// </summary>
	public static class ValrerenAlarmType
	{
		public const int System = 1;
	}
}
