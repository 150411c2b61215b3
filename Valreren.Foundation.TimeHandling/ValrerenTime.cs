using System;

namespace ValrerenTimeHandling
{
	/// <summary>
	/// The system's clock. Until it is synchronized it runs on this PC's clock; after a sync it runs
	/// on from the synchronized time by the tick count, so a later change of this PC's clock does not
	/// move it. Now (LMT) is UtcNow plus the LMT offset, which is this PC's offset from UTC until one
	/// is set.
	/// </summary>
	public static class ValrerenTime
	{
		public const string c_TimeZoneNotDefined = "Time zone not defined";

		private static long m_TickCountWhenSync = 0;
		private static DateTime m_SyncTimeUTC = DateTime.MinValue;
		private static object LockObj = new object();
		private static TimeSpan? m_LMTOffset = null;
		private static string m_CurrentTimeZoneName = c_TimeZoneNotDefined;
		private static TimeSpan m_LargeUtcChange = TimeSpan.Zero;
		private static int m_LargeUtcChangeUniqueID = 0;
		private static DateTime m_CheckedPcUtc = DateTime.UtcNow;
		private static long m_TickCountWhenChecked = Environment.TickCount;

		/// <summary>
		/// Raised after every sync, so partners (the PLS, clock views) take over the new time.
		/// </summary>
		public static event EventHandler SyncPartners;

		public static void SyncValrerenTime(DateTime currentValrerenTimeUTC)
		{
			lock (LockObj)
			{
                // Tick count and server time are stored together under the lock so a reader never
                // pairs one sync's tick with another's time.
                m_TickCountWhenSync = Environment.TickCount;
				m_SyncTimeUTC = currentValrerenTimeUTC;
			}
			OnSyncPartners();
		}

		/// <summary>
		/// Takes over the whole clock of the partner that owns it (the server): its UTC, LMT offset,
		/// time zone and the latest large UTC change with its ID.
		/// </summary>
		public static void SyncValrerenTime(DateTime currentValrerenTimeUTC, TimeSpan lmtOffset, string timeZoneName, TimeSpan largeUtcChange, int largeUtcChangeUniqueID)
		{
			lock (LockObj)
			{
				m_TickCountWhenSync = Environment.TickCount;
				m_SyncTimeUTC = currentValrerenTimeUTC;
				m_LMTOffset = lmtOffset;
				m_CurrentTimeZoneName = timeZoneName ?? c_TimeZoneNotDefined;
				m_LargeUtcChange = largeUtcChange;
				m_LargeUtcChangeUniqueID = largeUtcChangeUniqueID;
			}
			OnSyncPartners();
		}

		/// <summary>
		/// For when this PC's clock may have been set (its time-changed event): compares the clock
		/// with where the tick count since the last check puts it, and tells the partners. A step
		/// larger than the limit is recorded as a large UTC change with a new ID. Returns the step.
		/// </summary>
		public static TimeSpan CheckForUtcChange(TimeSpan largeUtcChangeLimit)
		{
			TimeSpan step;
			lock (LockObj)
			{
				DateTime pcUtc = DateTime.UtcNow;
				long tickCount = Environment.TickCount;
				long passed = tickCount >= m_TickCountWhenChecked ? tickCount - m_TickCountWhenChecked : tickCount - m_TickCountWhenChecked + 4294967296L;
				step = pcUtc - m_CheckedPcUtc.AddMilliseconds(passed);
				m_CheckedPcUtc = pcUtc;
				m_TickCountWhenChecked = tickCount;
				if (step.Duration() > largeUtcChangeLimit)
				{
					m_LargeUtcChange = step;
					m_LargeUtcChangeUniqueID++;
				}
			}
			OnSyncPartners();
			return step;
		}

		private static void OnSyncPartners()
		{
			EventHandler handler = SyncPartners;
			if (handler != null)
				handler(null, EventArgs.Empty);
		}

		public static DateTime UtcNow
		{
			get
			{
				// MinValue marks "never synchronized", so a server time of exactly MinValue also
				// counts as unsynchronized: this PC's clock is used.
				DateTime currentValrerenTimeUTC;

				lock (LockObj)
				{
					if (m_SyncTimeUTC == DateTime.MinValue)
						return DateTime.UtcNow;
					currentValrerenTimeUTC = m_SyncTimeUTC.AddMilliseconds(GetMillisecondsPassedSinceSync());
				}

				return currentValrerenTimeUTC;
			}
		}

		/// <summary>
		/// Local mean time: UtcNow plus the LMT offset.
		/// </summary>
		public static DateTime Now
		{
			get { return CalculateLmt(UtcNow); }
		}

		/// <summary>
		/// LMT minus UTC. Setting it moves LMT only (UTC stays) and tells the partners.
		/// </summary>
		public static TimeSpan LMTOffset
		{
			get
			{
				lock (LockObj)
					return m_LMTOffset ?? TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow);
			}
			set
			{
				lock (LockObj)
					m_LMTOffset = value;
				OnSyncPartners();
			}
		}

		/// <summary>
		/// The standard name of the time zone LMT follows, or c_TimeZoneNotDefined.
		/// </summary>
		public static string CurrentTimeZoneName
		{
			get { lock (LockObj) return m_CurrentTimeZoneName; }
			set
			{
				lock (LockObj)
					m_CurrentTimeZoneName = value ?? c_TimeZoneNotDefined;
				OnSyncPartners();
			}
		}

		/// <summary>
		/// The latest large change of the UTC clock, the one LargeUtcChangeUniqueID numbers.
		/// </summary>
		public static TimeSpan LargeUtcChange
		{
			get { lock (LockObj) return m_LargeUtcChange; }
		}

		public static int LargeUtcChangeUniqueID
		{
			get { lock (LockObj) return m_LargeUtcChangeUniqueID; }
		}

		public static DateTime CalculateLmt(DateTime utc)
		{
			return DateTime.SpecifyKind(utc + LMTOffset, DateTimeKind.Unspecified);
		}

		public static DateTime CalculateUtc(DateTime lmt)
		{
			return DateTime.SpecifyKind(lmt - LMTOffset, DateTimeKind.Utc);
		}

		/// <summary>
		/// The LMT offset in minutes after advancing (positive step) or retarding (negative step).
		/// </summary>
		public static int CalculateAdvanceRetardLMToffset(int lmtOffsetMinutes, int stepMinutes)
		{
			return lmtOffsetMinutes + stepMinutes;
		}

		/// <summary>
		/// True when a large UTC change has been recorded since the caller last saw one: then the
		/// caller's ID is moved on to it and the change is handed out.
		/// </summary>
		public static bool IsLatestLargeUtcChangeNew(ref int latestUniqueID, ref TimeSpan largeUtcChange)
		{
			lock (LockObj)
			{
				if (m_LargeUtcChangeUniqueID == latestUniqueID)
					return false;
				latestUniqueID = m_LargeUtcChangeUniqueID;
				largeUtcChange = m_LargeUtcChange;
				return true;
			}
		}

		public static double GetMillisecondsPassedSinceSync()
		{
			double millisecondsPassedSinceSync;

			long tickCount = Environment.TickCount;
            if (tickCount >= m_TickCountWhenSync)
                millisecondsPassedSinceSync = tickCount - m_TickCountWhenSync;
            else
                millisecondsPassedSinceSync = tickCount - m_TickCountWhenSync + 4294967296L;

			return millisecondsPassedSinceSync;
		}

	}
}
