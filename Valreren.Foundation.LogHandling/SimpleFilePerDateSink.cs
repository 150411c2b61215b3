namespace Valreren.Foundation.LogHandling.Sinks
{
	/// <summary>
	/// The name the planning-system server (Valreren.Domain.TechnicalServices.DataInterchange) uses for FilePerDateSink: a file per day.
	/// </summary>
	public class SimpleFilePerDateSink : FilePerDateSink
	{
		public SimpleFilePerDateSink( string fileName, int daysToKeep, LogLevel threshold )
			: base( fileName, daysToKeep, threshold )
		{
		}
	}
}
