using System.Collections.Generic;
using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities.EventsAndDelegates;
using Valreren.Utilities;

namespace Valreren.Framework.Business.IBroker
{
  /// <summary>
  /// None of these members depend on the business type, so generic code can drive brokers of any
  /// type through this one reference.
  /// </summary>
  public interface IBrokerBase
  {
    /// <summary>
    /// Returns a collection of business objects as
    /// untyped objects.
    /// This is a slightly nasty way of doing this, but
    /// it's useful when the clients are generic, ie do
    /// not know the type of the objects in the collection (ie.
    /// they use the business layer without having a type
    /// specific reference to it).
    /// ContainerBatchReadCmd uses this to generically refresh all
    /// containers on a list, irrespective of what derivative of IReeferBroker
    /// the interface it implements is. It refreshes the containers by
    /// calling an update on them, and therein lies the reason this method
    /// returns an untyped reference.
    /// </summary>
    System.Collections.IEnumerable GetAllAsUnknown();
    
    /// <summary>
    /// Persistence and lifecycle hooks. Initialize must finish before ReadyForClientConnect is set
    /// true.
    /// </summary>
    void PersistToFile();
    void AllBrokersCreated();
    void OnShutDown();
    void TestSetup();
    
    /// <summary>
    /// This property, so typically this.ReadyForClientConnect=true; is the last thing done after initialize is complete in a broker
    /// </summary>
    bool ReadyForClientConnect { get; set; }

    /// <summary>
    /// This method is called before a client connects to any broker. Broker method initialize is ment to create default nodes,
    /// (objects that must always exist), and read persistent data 
    /// </summary>
    void Initialize();

}
}
