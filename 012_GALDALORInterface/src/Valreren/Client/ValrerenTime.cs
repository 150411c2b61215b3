using System;

namespace GALDALOR.Interface.Valreren.Client
{
	public static class ValrerenTime
	{
		private static long m_TickCountWhenSync = 0;
		private static DateTime m_SyncTimeUTC = DateTime.MinValue;
		private static object LockObj = new object();

		public static void SyncValrerenTime(DateTime currentValrerenTimeUTC)
		{
			lock (LockObj)
			{
                // Tick count and server time are stored together under the lock so a reader never
                // pairs one sync's tick with another's time.
                m_TickCountWhenSync = Environment.TickCount;
				m_SyncTimeUTC = currentValrerenTimeUTC;
			}
		}

		public static DateTime UtcNow
		{
			get
			{
				// MinValue marks "never synchronized", so a server time of exactly MinValue also
				// counts as unsynchronized.
				if (m_SyncTimeUTC == DateTime.MinValue)
					throw new Exception("ValrerenTime has not been sync'ed yet!");

				DateTime currentValrerenTimeUTC;

				lock (LockObj)
				{
					currentValrerenTimeUTC = m_SyncTimeUTC.AddMilliseconds(GetMillisecondsPassedSinceSync());
				}

				return currentValrerenTimeUTC;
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
