namespace Valreren.Foundation.LogHandling
{
	/// <summary>
	/// A place that UniLog writes its entries to.
	/// </summary>
	public interface ISink
	{
		void WriteLog( string message, string logName, LogLevel level );
	}
}
