using System;
using Valreren.Framework.Business.Interfaces;
using Valreren.Business.Alarms;

namespace Valreren.Business.Broker
{
    /// <summary>
    /// Resolves an alarm owner id among the objects of the brokers that own alarms: containers,
    /// Danbuss nodes and 4-pole stations.
    /// </summary>
    class OwnerResolver : IOwnerResolver
    {
        public IAlarmable ResolveOwner(Guid ownerId)
        {
            IAlarmable owner = ReeferContainerBroker.Instance.GetByID(ownerId) as IAlarmable;
            if (owner == null)
                owner = DanbussNodeBroker.Instance.GetByID(ownerId) as IAlarmable;
            if (owner == null)
                owner = FourpoleBroker.Instance.GetByID(ownerId) as IAlarmable;
            return owner;
        }
    }
}
