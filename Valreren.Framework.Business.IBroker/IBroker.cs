using System;
using System.Collections.Generic;
using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities.EventsAndDelegates;
using Valreren.Utilities;

namespace Valreren.Framework.Business.IBroker
{
  /// <summary>
  /// IBroker generic interface,
  /// T is an IBusinessObject or IPersistentBusinessObject
  /// </summary>
  public interface IBroker<T> : IBrokerBase, ICommandable where T : class, IBusinessObject
  {
    /// <summary>
    /// T is a reference type, so GetByID can return null.
    /// </summary>
    IEnumerable<T> GetAll();
    T GetByID(Guid id);
  }
}
