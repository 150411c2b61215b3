using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.ModelViewController
{
    /// <summary>
    /// What a view asks of its controller: the brokers, the client's lists of their business
    /// objects, the connection state and help.
    /// </summary>
    public interface IMVCController
    {
        bool IsConnected { get; }

        BrokerType GetBroker<BrokerType, BusinessType>()
            where BrokerType : IBroker<BusinessType>
            where BusinessType : class, IBusinessObject;

        IBusinessObjectList<BusinessType> GetBrokerObjects<BrokerType, BusinessType>()
            where BrokerType : IBroker<BusinessType>
            where BusinessType : class, IBusinessObject;

        void ShowHelp();
    }
}
