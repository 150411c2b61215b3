using System;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Framework.Business.IBroker
{
  /// <summary>
  /// EventHandler that may be specified in Apps that
  /// need to be notified with changed (used by ObjectCache)
  /// </summary>
  public class BrokerEvents<T> where T : class, IBusinessObject
  {
    /// <summary>
    /// Delegate type for subscribing to property changes on brokered objects of type T.
    /// </summary>
    public delegate void BrokerPropertyChangedEventHandler(object sender,
                                                           BrokerPropertyChangedEventArgs<T> e);
  }
}
