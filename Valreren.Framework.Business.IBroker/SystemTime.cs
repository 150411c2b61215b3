/*
 * A date and time as eight ushort fields of 2 bytes each, 16 bytes in all.
 */
using System;

namespace Valreren.Framework.Business.IBroker
{
    [Serializable]
	public struct SystemTime
	{
	public ushort Year;
	public ushort Month;
	public ushort DayOfWeek;
	public ushort Day;
	public ushort Hour;
	public ushort Minute;
	public ushort Second;
	public ushort Millisecond;
	}
}
