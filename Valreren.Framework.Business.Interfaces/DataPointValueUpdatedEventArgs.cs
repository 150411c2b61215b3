/*
 * Event data describing one value update of a ContainerDataPoint as before-and-after pairs: value,
 * last-update time and update source each appear once for the previous state and once for the new
 * one. All seven items are set in the constructor and exposed through read-only properties, so a
 * handler can compare old and new without querying the data point.
 */
using System;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Summary description for DataPointValueUpdatedEventArgs.
	/// </summary>
	public class DataPointValueUpdatedEventArgs : EventArgs
	{
		private object previousValue_;
		private object value_;
		private DoubleTime previousLastUpdate_;
		private DoubleTime lastUpdate_;
		private UpdateSource previousUpdateSource_;
		private UpdateSource updateSource_;
		private ContainerDataPoint key_;
		
		/// <summary>
		/// After the key, the arguments come in previous/new pairs of the same type, so swapping a
		/// pair compiles without error and silently reverses what handlers see as old and new.
		/// </summary>
		public DataPointValueUpdatedEventArgs(ContainerDataPoint key, object previousValue, object value, DoubleTime previousLastUpdate, DoubleTime lastUpdate, UpdateSource previousUpdateSource, UpdateSource updateSource)
		{
			key_ = key;
			previousValue_ = previousValue;
			value_ = value;
			previousLastUpdate_ = previousLastUpdate;
			lastUpdate_ = lastUpdate;
			previousUpdateSource_ = previousUpdateSource;
			updateSource_ = updateSource;
		}
		
		public ContainerDataPoint Key
		{
			get
			{
				return key_;
			}
		}
		
		public object PreviousValue
		{
			get
			{
				return previousValue_;
			}
		}

		public object Value
		{
			get
			{
				return value_;
			}
		}
		
		public DoubleTime PreviousLastUpdate
		{
			get
			{
				return previousLastUpdate_;
			}
		}
		
		public DoubleTime LastUpdate
		{
			get
			{
				return lastUpdate_;
			}
		}
		
		public UpdateSource PreviousUpdateSource
		{
			get
			{
				return previousUpdateSource_;
			}
		}
		
		public UpdateSource UpdateSource
		{
			get
			{
				return updateSource_;
			}
		}
	}
}
