using System;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Units that are measurable or countable.
	/// </summary>
	public enum Unit
	{
		/// <summary>
		/// None is zero so that a default-initialised value means no unit.
		/// </summary>
		None = 0,
		/// <summary>
		/// Values after Celcius are numbered implicitly, so inserting a member shifts every later
		/// value; add new units only at the end.
		/// </summary>
		Celcius = 1,
		Percent,
		Volts,
		Amps,
		Bar,
		Hertz,
		M3PrHour,
		Days,
		Hours,
		Minutes,
		Seconds,
		Months,
		// Time spans logged as "HH:mm" and "mm.ss" (RcEventRoutines.IniValAsHoursMinutes/IniValAsMinutesSeconds).
		HoursMinutes,
		MinutesSeconds,
	}

	/// <summary>
	/// Fundamental types used with containers
	/// </summary>
	public enum Kind
	{
		/// <summary>
		/// Members up to Frequency have explicit values; AirExchange takes 10 implicitly.
		/// </summary>
		None = 0,
		Temperature = 1,
		Pressure = 2,
		Voltage = 3,
		Concentration = 4,
		Current = 5,
		Flag = 6,
		Time = 7,
		TimeSpan = 8,
		Frequency = 9,
		/// <summary>
		/// New kinds belong after this member to keep existing numbers stable.
		/// </summary>
		AirExchange,
		// Named so by the business layer (Valreren.Business).
		Flow = 11,
		Timespan = TimeSpan,
		// Named so by the RDC and interface parts (ContainerPlanModel, Valreren.Domain.DataInterChange.RDCcommon, Valreren.Domain.DataInterChange.RDCserver, Valreren.Domain.TechnicalServices.DataInterchange.Messages).
		Double = 13,
	}

	/// <summary>
	/// Defines the interface of a specific "data point" in a container
	/// </summary>
	public interface IDataPoint
	{
		/// <summary>
		/// The last time this signal or parameter was communicated. In UTC
		/// </summary>
		DoubleTime LastUpdate
		{ get; }

		/// <summary>
		/// Which channel or actor last wrote the value; read it together with LastUpdate.
		/// </summary>
		UpdateSource LastUpdateSource
		{ get; }

		/// <summary>
		/// The state of the signal or parameter at this time (last communication time)
		/// </summary>
		ErrorState State
		{ get; }

		/// <summary>
		/// The key in the container that is used to access this signal or parameter
		/// </summary>
		ContainerDataPoint Key
		{ get; }

		/// <summary>
		/// The type of the sensor or signal
		/// </summary>
		Kind Kind
		{ get; }

		/// <summary>
		/// The type of the value. (Int32, Double, Boolean, TimeSpan, DoubleTime etc)
		/// </summary>
		Type DataPointType
		{ get; }

		/// <summary>
		/// The value of the signal or parameter cast to it's type
		/// </summary>
		object ObjectValue
		{ get; }

		/// <summary>
		/// The value of the signal or parameter cast as a string presentable for the user
		/// </summary>
		string ValueString
		{ get; }

		/// <summary>
		/// The unit of the signal or parameter as a string
		/// </summary>
		string UnitString
		{ get; }

		/// <summary>
		/// The value of the signal or parameter cast as a string presentable without the
		/// unit attached.
		/// </summary>
		string ValueNoUnitString
		{ get; }

		/// <summary>
		/// true if this signal should have been updated already at the latest time of obsoletion after a container
		/// comes online.
		/// </summary>
		bool Obsoletable
		{ get; }

		/// <summary>
		/// Event fired when the value of the data point has been updated
		/// </summary>
		event EventHandler<DataPointValueUpdatedEventArgs> DataPointValueUpdated;

		/// <summary>
		/// Event fired when the data point has been obsoleted
		/// </summary>
		event EventHandler DataPointObsoleted;
	}
}
