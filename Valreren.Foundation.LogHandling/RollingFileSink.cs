/*
 * Appends log entries at or above a level threshold to a single file and keeps that file bounded
 * by size. Before each write, if the file has reached MaxSize, RollFile discards the older half of
 * its bytes, and the entry is then appended to what remains.
 */
using System;
using System.IO;
using System.Text;
using ValrerenTimeHandling;


namespace Valreren.Foundation.LogHandling.Sinks
{
	public class RollingFileSink : ISink
	{
		private LogLevel _threshold;
		private string _fileName;
		private int _maxSize;

		public LogLevel Threshold
		{
			get { return _threshold; }
			set { _threshold = value; }
		}

		public string FileName
		{
			get { return _fileName; }
			private set { _fileName = value; }
		}

		public int MaxSize
		{
			get { return _maxSize; }
			set { _maxSize = value; }
		}

		public RollingFileSink( string fileName, int maxSize, LogLevel threshold )
		{
			Threshold = threshold;
			FileName = fileName;
			MaxSize = maxSize;
		}

		/// <summary>
		/// This leaves FileName null and MaxSize zero, and FileName's setter is private.
		/// </summary>
		public RollingFileSink()
		{
		}

		public void WriteLog( string message, string logName, LogLevel level )
		{
			if( level >= Threshold )
			{
				FileStream stream = new FileStream( FileName, FileMode.Append );
				// The size check runs before writing, so the file can exceed MaxSize by up to one
				// entry.
				if( stream.Length >= MaxSize )
				{
					stream.Close();
					stream = RollFile();
				}
				byte[] divider = Encoding.ASCII.GetBytes( "-----------------------------------------" );
				byte[] newline = Encoding.ASCII.GetBytes( Environment.NewLine );
				// When logName is null, the concatenation writes nothing for it, but the line
				// break before it is still written.
				byte[] title = Encoding.ASCII.GetBytes( ValrerenTime.Now + Environment.NewLine + logName );
				byte[] messageBytes = Encoding.ASCII.GetBytes( message );
				stream.Write( newline, 0, newline.Length );
				stream.Write( divider, 0, divider.Length );
				stream.Write( divider, 0, divider.Length );
				stream.Write( newline, 0, newline.Length );
				stream.Write( title, 0, title.Length );
				stream.Write( newline, 0, newline.Length );
				stream.Write( divider, 0, divider.Length );
				stream.Write( newline, 0, newline.Length );
				stream.Write( messageBytes, 0, messageBytes.Length );
				stream.Close();
			}
		}

		private FileStream RollFile()
		{
			string backupName = FileName + ".roll";
			FileStream sourceStream = new FileStream( FileName, FileMode.Open, FileAccess.Read );
			FileStream backupStream = new FileStream( backupName, FileMode.OpenOrCreate );
			// For a 1200-byte file, bytes 600 to 1199 are copied; the cut can fall in the middle
			// of an entry.
			sourceStream.Position = sourceStream.Length / 2;
			int current;
			do
			{
				current = sourceStream.ReadByte();
				if( current != -1 )
					backupStream.WriteByte( (byte)current );
			} while( current != -1 );
			sourceStream.Close();
			backupStream.Close();
			// The original is deleted before the trimmed copy takes its name, and the stream is
			// reopened in append mode for the caller.
			File.Delete( FileName );
			File.Move( backupName, FileName );
			return new FileStream( FileName, FileMode.Append );
		}
	}
}
