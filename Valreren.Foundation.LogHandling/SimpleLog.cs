using System;
using System.IO;
using Valreren.Foundation.LogHandling.SimpleLogger;
using ValrerenTimeHandling;

namespace Valreren.Foundation.LogHandling
{
	/// <summary>
	/// A plain text log of one component: Log/&lt;name&gt;.log under the application folder, one
	/// time-stamped line per entry.
	/// </summary>
	public class SimpleLog
	{
		private readonly string _fileName;

		/// <summary>
		/// The log is named after the owner's type and continues the existing file.
		/// </summary>
		public SimpleLog( object owner ) : this( owner.GetType().Name, true )
		{
		}

		/// <param name="append">false starts the file afresh</param>
		public SimpleLog( string logName, bool append )
		{
			_fileName = Path.Combine( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "Log" ), logName + ".log" );
			if( !append )
				LogFile.Clear( _fileName );
		}

		public string FileName
		{
			get { return _fileName; }
		}

		public void Log( string message )
		{
			LogFile.AppendLine( _fileName, ValrerenTime.Now.ToString( "yyyy-MM-dd HH:mm:ss.fff" ) + " " + message );
		}
	}
}
