using System;
using System.Collections.Generic;
using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities.Logging;

namespace Valreren.Framework.Business.IBroker
{
  /// <summary>
  /// This class provides a factory for creating objects that
  /// implement the IBroker interface. The factory returns objects of
  /// type BrokerType based on the url that is passed in.
  /// </summary>
  public class BrokerFactory 
  {
    /// <summary>
    /// Cached per broker type, not per url: once a type is cached, later calls return that proxy
    /// whatever url they pass.
    /// </summary>
    private static Dictionary<System.Type, object> brokerCache_ = new Dictionary<System.Type, object>();
    /// <summary>
    /// Typed wrapper over CreateBroker(Type, string). The cast holds because the proxy is created
    /// for this same type.
    /// </summary>
    public static BrokerType CreateBroker<BrokerType, BusinessType>
      (string url) where BrokerType : class, IBroker<BusinessType>
                   where BusinessType : class, IBusinessObject
    {
      // The typeof(BrokerType) is provided by the C# template mechanism.
      // It returns a "System.Type" object, which is handed in as a parameter
      System.Type type = typeof(BrokerType);
      return (BrokerType)CreateBroker(type, url);
    }

    public static object CreateBroker(System.Type brokerType, string url)
    {
      // Only the first request for a type logs and creates a remoting proxy. Nothing is removed
      // from the cache, so a stale proxy stays in use.
      if (!brokerCache_.ContainsKey(brokerType))
      {
        Log.Information("Broker of type " + brokerType.Name, "CreateBroker", ValreRenCategory.Domain, new KeyValuePair<string, object>("url", url));
        object broker = System.Activator.GetObject(brokerType, url);
        brokerCache_[brokerType] = broker;
      }
      return brokerCache_[brokerType];
    }
  }
}
