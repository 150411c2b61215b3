using System.Collections.Generic;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.TelraVik.Events;

namespace Valreren.Business.Broker
{
    /// <summary>
    /// The server-side face of the container broker: the PLS interface hands it the polling
    /// events, and the global monitoring export reads the containers through it.
    /// </summary>
    public interface IReeferContainerBrokerBusiness : Valreren.Framework.Business.IBroker.IBroker<IReeferContainer>
    {
        List<IReeferContainer> GetContainers();
        void HandleEvent_AllSlavesOffline();
        void HandleEvent_DebugResponse(ValrerenEventTelegram_DebugResponse telegram);
        void HandleEvent_FromSlave(ValrerenEventTelegram_FromSlave telegram);
        void HandleEvent_PollRequestCompleted(ValrerenEventTelegram_PollRequestCompleted telegram);
        void HandleEvent_QuerySequenceCount(ValrerenEventTelegram_QuerySequenceCount telegram);
        void HandleEvent_QuerySlaveTelegram(ValrerenEventTelegram_QuerySlaveTelegram telegram);
        void HandleEvent_SlaveOffline(ValrerenEventTelegram_SlaveOffline telegram);
        void HandleEvent_SlaveOnline(ValrerenEventTelegram_SlaveOnline telegram);
    }
}
