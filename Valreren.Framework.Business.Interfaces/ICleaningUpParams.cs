/*
 * Read-only auto-delete settings: an enabled flag, a delay, and whether unacknowledged alarms are
 * disregarded.
 */
using System;

namespace Valreren.Framework.Business.Interfaces
{
	public interface ICleaningUpParams
	{
		TimeSpan AutoDeleteDelay {get; }
		bool  AutoDeleteEnabled {get; }
		bool  DisregardUnackedAlarms {get; }
	}
}
