using Valreren.Framework.Business.IBroker;

namespace Valreren.Business.Broker
{
    /// <summary>
    /// The server-side face of the file server broker.
    /// </summary>
    public interface IFileServerBrokerBusiness : IFileServerBroker
    {
    }
}
