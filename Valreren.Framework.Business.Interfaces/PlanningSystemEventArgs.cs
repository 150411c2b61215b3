/*
 * Serializable event arguments that carry one planning-system message: its time, type, direction,
 * one or two container IDs and a location. Every property is a plain get/set over a private field.
 * ToString renders them as a column-aligned log line.
 */
using System;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// SUMMARY
	/// Parameters for planning system event.
	/// </summary>
	[Serializable]
	public class PlanningSystemEventArgs : EventArgs
	{
		#region Private Instance Variables
		/// <summary>
		/// DateTime.MinValue, the field's default, marks the time as unset, and ToString then
		/// prints blanks in its place.
		/// </summary>
		private DateTime timeOfAct; public DateTime TimeOfAct { get {return this.timeOfAct; } set { this.timeOfAct = value; } }
		// Type of message
		private PlanningSystemMessageType messageType; public PlanningSystemMessageType MessageType { get {return this.messageType; } set { this.messageType = value; } }
		// Tx/Rx
		private bool tx; public bool Tx { get {return this.tx; } set { this.tx = value; } }
		private string contID;  public string ContID  { get {return this.contID;   } set { this.contID   = value; } }
		private string contID2; public string ContID2 { get {return this.contID2;  } set { this.contID2  = value; } }
		private string location; public string Location { get {return this.location; } set { this.location = value;} }
		#endregion
		#region Public Methods
		/// <summary>
		/// Joins the direction prefix, time, message label, container IDs and optional location.
		/// Example: Rx, unset time, Alive, ContID "C1", ContID2 "C2" and a null Location give "Rx:
		/// ", the time blanks, " &lt;Alive&gt;" with padding, then " C1 -&gt; C2".
		/// </summary>
		public override string ToString()
		{
			string Polarity;
			if (this.Tx) Polarity = "Tx: "; else Polarity = "Rx: ";

			string time;
			// A run of blanks stands in for the missing time, so the columns after it stay
			// aligned.
			if (this.timeOfAct == DateTime.MinValue) time = "                   ";
			else time = TimeOfAct.ToString("yyyy-MM-dd HH:mm:ss",System.Globalization.CultureInfo.CurrentCulture);

			string MessageType;
			switch (this.MessageType)
			{
				// Each label is padded to the width of the longest one, REEFER-MONITOR-REQUEST, so
				// the container column starts at the same place.
				case PlanningSystemMessageType.Alive :
					MessageType = "<Alive>               ";
					break;
				case PlanningSystemMessageType.Initialize : 
					MessageType = "<Initialize>          ";
					break;
				case PlanningSystemMessageType.RecallAllReeferData :
					MessageType = "RECALL-ALL-REEFERDATA ";
					break;
				case PlanningSystemMessageType.ReeferData :
					MessageType = "REEFER-DATA           ";
					break;
				case PlanningSystemMessageType.ReeferDelete :
					MessageType = "REEFER-DELETE         ";
					break;
				case PlanningSystemMessageType.ReeferKeyChange : 
					MessageType = "REEFER-KEY-CHANGE     ";
					break;
				case PlanningSystemMessageType.ReeferMonitor : 
					MessageType = "REEFER-MONITOR        ";
					break;
				case PlanningSystemMessageType.ReeferMonitorRequest : 
					MessageType = "REEFER-MONITOR-REQUEST";
					break;
				default : 
					MessageType = "<Unkown message>      ";
					break;
			}

			// ContID and ContID2 must not be null. They are compared with "". A null Location
			// adds no suffix.
			string conts;
			// An empty ContID becomes blanks to keep alignment. A non-empty ContID2 is appended
			// after an arrow.
			if (this.ContID=="") conts = "           "; else conts = this.ContID;
			if (this.ContID2 != "") conts = conts + " -> " + this.ContID2;

			string suffix;
			// An empty Location adds no suffix either; otherwise one space separates it from the
			// IDs.
			if (this.Location != null && this.Location.Length>0) suffix=" "+Location; else suffix="";
			
			return Polarity + time + " " + MessageType + " " + conts + suffix;
		}
		#endregion
		#region Construction
		/// <summary>
		/// Every field is left at its default, so callers fill the properties afterwards.
		/// </summary>
		public PlanningSystemEventArgs()
		{
		}
		#endregion
	};

}
