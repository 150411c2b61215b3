using System.Collections.Generic;

namespace Valreren.Foundation.LogHandling
{
	/// <summary>
	/// The common log: an entry goes to every sink in Sinks and to SpecialSink, each of which
	/// writes it if the level reaches its threshold.
	/// </summary>
	public static class UniLog
	{
		private static readonly List<ISink> _sinks = new List<ISink>();
		private static readonly object _lock = new object();

		public static List<ISink> Sinks
		{
			get { return _sinks; }
		}

		public static ISink SpecialSink { get; set; }

		/// <summary>
		/// The source names the log: its text, or null for none.
		/// </summary>
		public static void Write( object source, string message, LogLevel level )
		{
			string logName = source == null ? null : source.ToString();
			lock( _lock )
			{
				foreach( ISink sink in _sinks )
					sink.WriteLog( message, logName, level );
				if( SpecialSink != null )
					SpecialSink.WriteLog( message, logName, level );
			}
		}
	}
}
