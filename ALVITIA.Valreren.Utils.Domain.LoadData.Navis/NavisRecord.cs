/*
 * Holds one parsed line as a read-only record. Its constructor sets the status to Good, even when
 * the record is dry.
 */
#region

using System;

#endregion

namespace ALVITIA.Valreren.Utils.Domain.LoadData.Navis
{
	public class NavisRecord : Result
	{
		string _containerID;
		string _position;
		string _type;
		double _temp;
		TemperatureUnit _unit;
		string _depart;
		string _arrive;
		bool _isDry;

		public string ContainerID { get { return _containerID; } }
		public string Location { get { return _position; } }
		public string Type { get { return _type; } }
		public double Temp { get { return _temp; } }
		public TemperatureUnit Unit { get { return _unit; } }
		public string DepartureCarrier { get { return _depart; } }
		public string ArrivalCarrier { get { return _arrive; } }
		/// <summary>
		/// NavisReader sets this to true when the setpoint was unreadable or out of range. In that
		/// case Unit is Invalid and Temp holds 0 or the out-of-range value.
		/// </summary>
		public bool IsDry { get { return _isDry; } }

		public NavisRecord(string containerID, string position, string type, double temp, TemperatureUnit unit, string departure, string arrival, bool isDry)
		{
			_containerID = containerID;
			_position = position;
			_type = type;
			_temp = temp;
			_unit = unit;
			_depart = departure;
			_arrive = arrival;
			_status = Status.Good;
			_isDry = isDry;
		}
	}
}
