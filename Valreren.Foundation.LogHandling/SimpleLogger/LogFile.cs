using System.IO;

namespace Valreren.Foundation.LogHandling.SimpleLogger
{
	/// <summary>
	/// Writes SimpleLog's files; one lock for all of them, so lines from several threads stay whole.
	/// </summary>
	public static class LogFile
	{
		private static readonly object _lock = new object();

		public static void AppendLine( string fileName, string line )
		{
			lock( _lock )
			{
				Directory.CreateDirectory( Path.GetDirectoryName( fileName ) );
				File.AppendAllText( fileName, line + System.Environment.NewLine );
			}
		}

		public static void Clear( string fileName )
		{
			lock( _lock )
			{
				if( File.Exists( fileName ) )
					File.Delete( fileName );
			}
		}
	}
}
