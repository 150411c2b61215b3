/*
 * Writes timestamped hex dumps of sent or received byte arrays to a per-network debug log,
 * starting each session with a banner framed by blank lines.
 */
using System;
using System.Text;
using ValrerenTimeHandling;

namespace Valreren.Framework.Utilities
{
	public class DBTeleLog : DebugLog
	{
		public DBTeleLog( int networkNumber ) : base( "dbtele" + networkNumber )
		{
			WriteToFile( "" );
			WriteToFile( "    ----- NEW SESSION -----" );
			WriteToFile( "" );
		}

		/// <summary>
		/// Each line holds the direction tag, the millisecond timestamp padded to twelve digits,
		/// local then UTC time, and each byte as two uppercase hex digits with no separators.
		/// </summary>
		public void WriteToLog( byte[] bytes, Direction direction )
		{
			StringBuilder text = new StringBuilder();
			text.Append( direction == Direction.transmit ? "TX:  " : "RX:  " );
			text.Append( "Time: " );
			text.Append( TimeStamp.Now.TotalMilliseconds.ToString( "000000000000" ) + "  " );
			text.Append( GetTimeString( false ) + "  " );
			text.Append( GetTimeString( true ) + "  " );
			foreach( byte b in bytes )
				text.Append( b.ToString( "X2" ) );
			WriteToFile( text.ToString() );
		}

		private string GetTimeString( bool utc )
		{

			DateTime now;
			if (utc)
				now = ValrerenTime.UtcNow;
			else
				now = ValrerenTime.Now;

			// Produces a two-digit year since 2000, month and day, then hours:minutes.seconds.
			string timeText =
				(now.Year - 2000).ToString( "00" ) +
				now.Month.ToString( "00" ) +
				now.Day.ToString( "00" ) + " " +
				now.Hour.ToString( "00" ) + ":" +
				now.Minute.ToString( "00" ) + "." +
				now.Second.ToString( "00" );
			return timeText;
		}

	}

}
