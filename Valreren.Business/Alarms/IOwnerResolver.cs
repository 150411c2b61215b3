using System;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.Alarms
{
    /// <summary>
    /// Finds the alarm owner stored under an id, so stored temporary priorities get their owner
    /// back (AlarmParamsFactory.ResolveOwners). Returns null for an unknown id.
    /// </summary>
    public interface IOwnerResolver
    {
        IAlarmable ResolveOwner(Guid ownerId);
    }
}
