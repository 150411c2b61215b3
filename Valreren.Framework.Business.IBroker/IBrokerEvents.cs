using System;
using System.Collections.Generic;
using Valreren.Framework.Business.Interfaces;
using System.ComponentModel;
using Valreren.Utilities.EventsAndDelegates;

namespace Valreren.Framework.Business.IBroker
{
  /// <summary>
  /// Server-side event plumbing for a broker. Client notifications should go through
  /// SynchronizeInvoke or InvokeSyncedDelegate rather than invoking handlers directly, so the
  /// sender argument is dropped and the call runs on the invoke target. Changes kept in
  /// CachedPropagateChangesEventArgs are replayed to clients that connect later.
  /// </summary>
  public interface IBrokerEvents
  {
    /// <summary>
    /// This event handler will be hooked by
    /// Brokers to respond to events where a broker
    /// has declared itself dirty.
    /// </summary>
    void OnDataIsDirty(BusinessObjectEventArgs e);

    /// <summary>
    /// Handler called by proxy business objects when a
    /// property has been changed, where the business object
    /// source itself is up on the server (so it will go through the broker
    /// and be transmitted to clients)
    /// </summary>
    void PropagateChangesHandler(object sender, PropagateChangesEventArgs e);
    /// <summary>
    /// Counterpart of PropagateChangesHandler that takes PropagateCachedChangesEventArgs instead.
    /// </summary>
    void PropagateCachedChangesHandler(object sender, PropagateCachedChangesEventArgs e);

    /// <summary>
    /// EventHandler hooked to proxy collections, and called when an object is added (only used if the collection is up on the server)
    /// </summary>
    void BusinessObjectAddedHandler(object sender, Valreren.Utilities.Collections.ItemAddedEventArgs e);
    
    /// <summary>
    /// EventHandler hooked to proxy collections, and called when an object is removed (only used if the collection is up on the server)
    /// </summary>
    void BusinessObjectRemovedHandler(object sender, Valreren.Utilities.Collections.ItemRemovedEventArgs e);

    /// <summary>
    /// Returns something to invoke on when invoking events on the clients
    /// </summary>
    ISynchronizeInvoke SynchronizeInvoke { get; }

    /// <summary>
    /// Helper method that invokes the syncronized handler of a delegate. The method exists because you need a way
    /// to resize the argument list to the proper length, that doesn't pass along the sender object (which should not pass)
    /// </summary>
    /// <param name="handler">the event handler(eg. UpdatePrinterOnlyJobEventHandler)</param>
    /// <param name="args">any arguments required by the handler</param>
    void InvokeSyncedDelegate(Delegate handler, params object[] args); // params means optional, but may be used
    /// <summary>
    /// This must return a list of the names of the Business Object classes that the broker supports
    /// (eg. "File", "SelfServiceAccount" .... NOT the type name can be gotten via the BusinessObjectTypeName property)  of the object that this Broker supports
    /// </summary>
    IEnumerable<string> BusinessObjectTypes { get; }

    /// <summary>
    /// Read-only, so clients cannot change it.
    /// </summary>
    bool IsInScope { get; }

    /// <summary>
    /// When a client connects to a server, the server pushes
    /// this data to the client, telling the client to catchup on recent changes.
    /// </summary>
    IList<PropagateChangesEventArgs> CachedPropagateChangesEventArgs { get; }
  }
 }
