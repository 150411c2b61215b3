/*
 * Holds a list of numeric alarm keys, each a group and an alarm number, and stores it in binary
 * form. The form is an Int32 count followed by one Int32 group and one Int32 alarm number per key.
 * Load reads back exactly what Save writes, so both must keep this field order.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Alarm key
	/// </summary>
	[Serializable]
	public class AlarmKeyNumeric
	{
		private int group; public int Group { get { return this.group; } set { this.group = value; } }
		private int alarmNo; public int AlarmNo { get { return this.alarmNo; } set { this.alarmNo = value; } }

		/// <summary>
		/// Both fields start at -1 rather than 0.
		/// </summary>
		public AlarmKeyNumeric()
		{
			this.Group=-1;
			this.AlarmNo=-1;
		}
		public AlarmKeyNumeric(int group, int alarmNo)
		{
			this.Group=group;
			this.AlarmNo=alarmNo;
		}
	}

	/// <summary>
	/// A list of "RDC alarms"; supports xml serialization
	/// </summary>
	[Serializable]
	public class RDCalarmData
	{

		private List<AlarmKeyNumeric> rdcAlarms; public List<AlarmKeyNumeric> RDCalarms { get { return rdcAlarms; } set { this.rdcAlarms  = value; } }

		public RDCalarmData()
		{
			this.RDCalarms = new List<AlarmKeyNumeric>();
		}

		/// <summary>
		/// The caller's list is kept by reference, not copied, so later changes to it show here.
		/// </summary>
		public RDCalarmData(List<AlarmKeyNumeric> alarms)
		{
			this.RDCalarms = alarms;
		}

		public void Load(BinaryReader reader)
		{
			// A fresh list is started, so keys already held are discarded, not merged.
			this.RDCalarms = new	List<AlarmKeyNumeric>();
			int count = reader.ReadInt32();

			for (int i=0; i<count; i++)
			{
				// Arguments are evaluated left to right, so the first Int32 read is the group and
				// the second the alarm number, as Save writes them.
				AlarmKeyNumeric key = new AlarmKeyNumeric(reader.ReadInt32(),reader.ReadInt32());
				this.RDCalarms.Add(key);	
			}
		}

		public void Save(BinaryWriter writer)
		{
			writer.Write(this.RDCalarms.Count);

			foreach(AlarmKeyNumeric key in this.RDCalarms)
			{
				writer.Write(key.Group);
				writer.Write(key.AlarmNo);
			}
		}

		public void Remove(int group, int alarmNo)
		{
			// A null or empty list is left untouched.
			if ((rdcAlarms == null) || (rdcAlarms.Count == 0)) return;
			AlarmKeyNumeric key=null;
			// Only the first key matching both group and alarm number is removed; any duplicates
			// stay.
			foreach (AlarmKeyNumeric current in rdcAlarms)
			{
				if (current.Group==group && current.AlarmNo==alarmNo)
				{
					key = current;
					break;
				}
			}
			if (key != null) rdcAlarms.Remove(key);
		}

		public void Clear()
		{
			// The list is replaced rather than emptied, so a list passed to the constructor keeps
			// its items.
			this.RDCalarms = new List<AlarmKeyNumeric>();
		}
	}

}
