namespace Valreren.Foundation.LogHandling
{
	/// <summary>
	/// Severity of a log entry, lowest first: a sink writes the entries at or above its threshold.
	/// </summary>
	public enum LogLevel
	{
		Debug,
		Info,
		Warning,
		Error
	}
}
