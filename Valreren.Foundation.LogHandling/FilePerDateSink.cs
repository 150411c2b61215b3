/*
 * Writes log entries at or above a level threshold to one file per day, named by inserting a
 * Term-and-date prefix before the file-name part of FileName. Each write opens the day's file in
 * append mode, writes a timestamped entry and closes it. When the day's file does not exist yet,
 * old .log files are purged from its directory first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ValrerenTimeHandling;


namespace  Valreren.Foundation.LogHandling.Sinks
{
	public class FilePerDateSink: ISink
	{
		private string _fileName;
		private int _daysToKeep;
		private LogLevel _threshold;

		public FilePerDateSink( string fileName, int daysToKeep, LogLevel threshold )
		{
			this.FileName = fileName;
            this.DaysToKeep = daysToKeep;
            this.Threshold = threshold;
		}

		public string FileName
		{
			get { return _fileName; }
			set { _fileName = value; }
		}

		public int DaysToKeep
		{
			get { return _daysToKeep; }
			set { _daysToKeep = value; }
		}

		public LogLevel Threshold
		{
			get { return _threshold; }
			set { _threshold = value; }
		}

		public virtual void WriteLog( string message, string logName, LogLevel level )
		{
            if (level >= this.Threshold)
            {
                FileStream fs = GetFileStream();
                string logDetails = ValrerenTime.Now + Environment.NewLine;
                if (string.IsNullOrEmpty(logName) == false)
                    logDetails += logName + Environment.NewLine;
                // ASCII encoding turns any non-ASCII character into '?', in both the header and
                // the message.
                byte[] prefix = Encoding.ASCII.GetBytes(logDetails);
                byte[] bytes = Encoding.ASCII.GetBytes( message );
                byte[] newline = Encoding.ASCII.GetBytes( Environment.NewLine );
                byte[] lineBreaker = Encoding.ASCII.GetBytes("---------");
                fs.Write( prefix, 0, prefix.Length );
                fs.Write( bytes, 0, bytes.Length );
                fs.Write( newline, 0, newline.Length );
                fs.Write( lineBreaker, 0, lineBreaker.Length );
                fs.Write( newline, 0, newline.Length );
                // The stream is closed after each entry, so no file handle stays open between
                // writes.
                fs.Close();
            }
		}

		protected FileStream GetFileStream()
		{
			// For "logs\\app.log", pathSplit is 4 and the result is "logs\\TermyyyyMMdd.app.log"
			// with today's date; with no backslash pathSplit is -1, the prefix goes at the start
			// and purging uses the current directory.
			int pathSplit = FileName.LastIndexOf( "\\" );
			string fileName = FileName.Insert( pathSplit + 1, "Term" + ValrerenTime.Now.Date.ToString( "yyyyMMdd" ) + "." );
            // Purging runs only while today's file is absent, which is roughly once per day.
            if (!File.Exists(fileName))
                PurgeLogs(pathSplit < 0 ? "." : fileName.Substring(0, pathSplit));
            return new FileStream( fileName, FileMode.Append );
		}

		private void PurgeLogs( string logPath )
		{
			// Any file ending in ".log" in the directory, including files of other sinks, is
			// deleted if it was created before now minus DaysToKeep.
			DateTime firstDayToKeep = ValrerenTime.Now - TimeSpan.FromDays( DaysToKeep );
            // if the logPath doesn't exist, create the directory
            if (!Directory.Exists(logPath))
                Directory.CreateDirectory(logPath);
            
            IEnumerable<string> logFiles = Directory.GetFiles(logPath).Where(f => File.GetCreationTime(f) < firstDayToKeep).Where(f => f.EndsWith(".log"));
            logFiles.ForEach( File.Delete );
		}
	}
}
