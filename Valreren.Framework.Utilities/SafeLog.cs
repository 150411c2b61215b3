/*
 * Overwrites the named file with the current UTC and local times, then the given text, flushing
 * and closing the file even if a write throws.
 */
using System.IO;
using ValrerenTimeHandling;

namespace Valreren.Framework.Utilities
{
	public class SafeLog
	{
		private SafeLog()
		{
		}

		public static void WriteSafeLog( string fileName, string text )
		{
			StreamWriter file = null;
			try
			{
				file = new StreamWriter( fileName, false );
				string utcText = ValrerenTime.UtcNow.ToString() + " UTC";
				string lmtText = ValrerenTime.Now.ToString() + " LMT";
				file.WriteLine( utcText );
				file.WriteLine( lmtText );
				file.Write( text );
			}

			finally
			{
				if (file != null)
				{
					file.Flush();
					file.Close();
				}
			}
		}

	}
}
