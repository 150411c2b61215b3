/*
 * Connects this client to the notification server and routes the events that arrive from it. The
 * first access to Instance builds a TcpMessagingClient from the RemotingConfigBase.Instance
 * settings and registers handlers for the business events. It also starts a one-second retry timer
 * when the server name is not resolved. On the timer's thread, Connect keeps retrying until it
 * succeeds, and OnConnectedToServer then stops the timer. When the connection is lost or gets no
 * response, the client is rebuilt and the timer restarts. Business events go to registered
 * IBrokerEvents sinks, whose matching interface method is called by reflection. Connection-state
 * events go to internal handlers registered with publisher filters.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;
using Valreren.Utilities.Collections;
using System.ComponentModel;
using Valreren.Utilities.Remoting.Messaging;
using Valreren.Utilities.EventsAndDelegates;
using Valreren.Utilities.Exceptions;
using Valreren.Utilities.Logging;
using Valreren.Framework.Utilities;
using Valreren.Utilities.Reflection;
using System.Reflection;
using Valreren.Utilities.Events;

namespace Valreren.Remoting.Configuration
{
	public class EventManager
	{
		/// <summary>
		/// Lazily created singleton; the messaging client beside it is static and is replaced as a
		/// whole by InitTcpMessaging, so every member reads whichever client is current.
		/// </summary>
		private static EventManager eventManager_ = null;
		protected static TcpMessagingClient tcpMessagingClient_;
		/// <summary>
		/// Created with a due time of -1, so it is disabled; Change(1000, 1000) makes it fire every
		/// second and Change(-1, 1000) stops it again.
		/// </summary>
		private Timer connectTimer_ = null;
		/// <summary>
		/// The retry timer holds the monitor lock on it while it connects, so its connect attempts
		/// never overlap. Internal event dispatch takes no lock: its handlers may marshal to the UI
		/// thread, which may itself be waiting to connect or raise an event.
		/// </summary>
		private ManualResetEvent blockTimerEvent_ = new ManualResetEvent(true);
		/// <summary>
		/// Keyed by each handler's Target object, so a handler must have a non-null Target.
		/// RemoveInternalEventHandler creates the empty list for a new target, and
		/// AddInternalEventHandler relies on that list existing.
		/// </summary>
		private Dictionary<object, List<EventFilter>> internalEventFilters_ = new Dictionary<object, List<EventFilter>>();
        /// <summary>
        /// Per sink, maps an exact EventArgs type to the IBrokerEvents method that handles it.
        /// HandleBusinessEvent looks up the incoming event's runtime type here.
        /// </summary>
        private Dictionary<IBrokerEvents, Dictionary<Type, EventState<MethodInfo>>> brokerEventSinks_ = new Dictionary<IBrokerEvents, Dictionary<Type, EventState<MethodInfo>>>();

		#region Constructors
		/// <summary>
		/// The client must exist before the timer is configured. If the server is resolved, no
		/// attempt is started here and the connection waits for a call to Connect.
		/// </summary>
		protected EventManager()
		{
			InitTcpMessaging();
			connectTimer_ = new Timer(
				(state) =>
				{
					lock (blockTimerEvent_)
					{
						this.Connect();
					}
				}, null, -1, 1000);
			if (!tcpMessagingClient_.ServerResolved)
				connectTimer_.Change(1000, 1000);
		}
		#endregion
		#region Overridden methods

		/// <summary>
		/// Runs from the constructor and again after a lost connection. It removes the old client's
		/// handlers registered for this owner, unsubscribes, disconnects, then builds a fresh
		/// client. Handlers live on the client object, so they must be re-added every time.
		/// </summary>
		private void InitTcpMessaging()
		{
			if (tcpMessagingClient_ != null)
			{
				this.RemoveHandler<BusinessObjectUpdatedEventArgs>(this);
				this.RemoveHandler<PropagateChangesEventArgs>(this);
				this.RemoveHandler<PropagateCachedChangesEventArgs>(this);
				this.RemoveHandler<ItemAddedEventArgs>(this);
				this.RemoveHandler<ItemRemovedEventArgs>(this);
				tcpMessagingClient_.ConnectionStatusChanged -= new EventHandler<ConnectionStatusChangedEventArgs>(tcpMessagingClient_ConnectionStatusChanged);
				if (tcpMessagingClient_.IsConnected)
					tcpMessagingClient_.Disconnect();
				tcpMessagingClient_ = null;
			}
			// Reading RemotingConfigBase.Instance configures the remoting settings on first use.
			tcpMessagingClient_ = new TcpMessagingClient(
				RemotingConfigBase.Instance.ServerName, RemotingConfigBase.Instance.ClientNotificationPort, RemotingConfigBase.Instance.EnableClientUpdates);
			this.AddHandler<PropagateChangesEventArgs>(this.PropagateChangesHandler);
			this.AddHandler<PropagateCachedChangesEventArgs>(this.PropagateCachedChangesHandler);
			this.AddHandler<ItemAddedEventArgs>(this.BusinessObjectAddedHandler);
			this.AddHandler<ItemRemovedEventArgs>(this.BusinessObjectRemovedHandler);
			tcpMessagingClient_.ConnectionStatusChanged += new EventHandler<ConnectionStatusChangedEventArgs>(tcpMessagingClient_ConnectionStatusChanged);
		}
		#endregion
		#region Properties
		/// <summary>
		/// The first read runs the constructor, which builds the messaging client and may start the
		/// retry timer.
		/// </summary>
		public static EventManager Instance
		{
			get
			{
				eventManager_ = eventManager_ ?? new EventManager();
				return eventManager_;
			}
		}
		#endregion
		#region Called on certain events

		/// <summary>
		/// Order matters: the event is raised while the old client still reports its ServerName.
		/// The client is then replaced, and only then is the timer restarted, so retries run
		/// against the new client.
		/// </summary>
		protected virtual void OnLostConnectionToServer()
		{
			RaiseInternalEvent<LostConnectionToServerEventArgs>(this, new LostConnectionToServerEventArgs(true, tcpMessagingClient_.ServerName));
			InitTcpMessaging();
			connectTimer_.Change(1000, 1000);
		}

		/// <summary>
		/// The timer is restarted before handlers run, so retries continue every second whatever
		/// the handlers do.
		/// </summary>
		protected void OnCannotConnectToServer()
		{
			connectTimer_.Change(1000, 1000);
			RaiseInternalEvent<CannotConnectToServerEventArgs>(this, new CannotConnectToServerEventArgs(true, tcpMessagingClient_.ServerName));
		}

		/// <summary>
		/// A due time of -1 stops retries once connected.
		/// </summary>
		protected void OnConnectedToServer()
		{
			connectTimer_.Change(-1, 1000);
			RaiseInternalEvent<ConnectedToServerEventArgs>(this, new ConnectedToServerEventArgs(false, tcpMessagingClient_.ServerName));
		}
		#endregion
		#region Internal event handling

		/// <summary>
		/// Selects filters from every target's list through EventFilter.GetFilterByPublisher. A
		/// handler whose Target is an ISynchronizeInvoke needing invoke is called synchronously on
		/// that object's thread; any other handler runs on the caller's thread. Exceptions from
		/// handlers are not caught here.
		/// </summary>
		public void RaiseInternalEvent<T>(object sender, T eventArgs)
			where T : EventArgs
		{
			// Take all the internal event sinks that have an EventFilter that is applicable for this event
			// and invoke them

			List<EventHandler<T>> deletedSinks = new List<EventHandler<T>>();

			foreach (EventFilter filter in EventFilter.GetFilterByPublisher<T>(sender, internalEventFilters_.Values))
			{
				if (filter.EventHandler.Target is ISynchronizeInvoke && (filter.EventHandler.Target as ISynchronizeInvoke).InvokeRequired)
					(filter.EventHandler.Target as ISynchronizeInvoke).Invoke(filter.EventHandler, new object[] { sender, eventArgs });
				else
					filter.EventHandler.DynamicInvoke(sender, eventArgs);
			}

			foreach (EventHandler<T> deletedSink in deletedSinks)
			{
				this.RemoveInternalEventHandler<T>(deletedSink);
			}
		}

		/// <summary>
		/// Registers on the current client only; InitTcpMessaging calls these again for each new
		/// client.
		/// </summary>
		private void AddHandler<T>(EventHandler<T> Handler)
			where T : EventArgs
		{
			tcpMessagingClient_.AddHandler<T>(Handler);
		}

		private void RemoveHandler<T>(object owner)
			where T : EventArgs
		{
			tcpMessagingClient_.RemoveHandler<T>(owner);
		}

		public bool IsConnected
		{
			get { return tcpMessagingClient_.IsConnected; }
		}

		private void SuspendBrokerEvents<T>(object owner)
			where T : EventArgs
		{
			tcpMessagingClient_.SuspendEvents<T>(owner);
		}

		private void ResumeBrokerEvents<T>(object owner)
			where T : EventArgs
		{
			tcpMessagingClient_.ResumeEvents<T>(owner);
		}

		/// <summary>
		/// An unresolved server restarts the timer and returns false. An existing connection is
		/// left alone and true is returned. A failed connect is logged and the timer restarted. For
		/// example, if tcpMessagingClient_.Connect throws, the result is the client's IsConnected,
		/// normally false.
		/// </summary>
		public bool Connect()
		{
			if (!tcpMessagingClient_.ServerResolved)
			{
				OnCannotConnectToServer();
				return false;
			}
			if (!tcpMessagingClient_.IsConnected)
			{
				try
				{
					tcpMessagingClient_.Connect();
					OnConnectedToServer();
				}
				catch (Exception e)
				{
					ExceptionHelper.HandleException(e, ValreRenCategory.BusinessLogicRemoting);
					OnCannotConnectToServer();
				}
			}
			return tcpMessagingClient_.IsConnected;
		}

		/// <summary>
		/// Leaves the retry timer as it is.
		/// </summary>
		public void Disconnect()
		{
			if (tcpMessagingClient_.IsConnected)
				tcpMessagingClient_.Disconnect();
		}

		/// <summary>
		/// The predicate is evaluated per sink by HandleBusinessEvent; returning false skips that
		/// sink for this event.
		/// </summary>
		private void PropagateChangesHandler(object sender, PropagateChangesEventArgs e)
		{
			HandleBusinessEvent(sender, e, (sink) =>
			{
				// The sink MUST be able to handle the business type
				if (!this.SinkCanHandleBusinessType(sink, e.PrimaryClientInterfaceName))
					return false;
				// Don't handle events if the sink is in scope, otherwise the event can be raised an
				// indefinite number of times
				if (sink.IsInScope)
					return false;
				return true;
			});
		}

		private void PropagateCachedChangesHandler(object sender, PropagateCachedChangesEventArgs e)
		{
			HandleBusinessEvent(sender, e, (sink) =>
			{
				// When a sink is in scope, every change of the batch is stored on the sink for
				// later and the event is not delivered now. If any change names a type the sink
				// does not handle, the whole batch is rejected.
				foreach (PropagateChangesEventArgs prop in e.EventArgs)
				{
					if (!this.SinkCanHandleBusinessType(sink, prop.PrimaryClientInterfaceName))
						return false;
				}
				if (sink.IsInScope)
				{
					foreach (PropagateChangesEventArgs prop in e.EventArgs)
						sink.CachedPropagateChangesEventArgs.Add(prop);
					return false;
				}
				return true;
			});
		}

		/// <summary>
		/// A null predicate lets every sink registered for ItemAddedEventArgs receive it, subject
		/// only to the IsInScope check in HandleBusinessEvent.
		/// </summary>
		private void BusinessObjectAddedHandler(object sender, ItemAddedEventArgs e)
		{
			HandleBusinessEvent(sender, e, null);
		}

		private void BusinessObjectRemovedHandler(object sender, ItemRemovedEventArgs e)
		{
			HandleBusinessEvent(sender, e, (sink) =>
			{
				// The sink MUST be able to handle the business type
				if (!this.SinkCanHandleBusinessType(sink, e.InterfaceName))
					return false;
				return true;
			});
		}

		/// <summary>
		/// Only Lost and NoResponse trigger the rebuild; other statuses are ignored.
		/// </summary>
		private void tcpMessagingClient_ConnectionStatusChanged(object sender, ConnectionStatusChangedEventArgs e)
		{
			if (e.Status == ConnectionStatus.Lost || e.Status == ConnectionStatus.NoResponse)
			{
				OnLostConnectionToServer();
			}
		}
		#endregion
		#region Internal event sink and event handling

		/// <summary>
		/// Removing first means adding the same handler again replaces its filter and accepted
		/// publishers instead of adding a duplicate entry.
		/// </summary>
		public void AddInternalEventHandler<T>(EventHandler<T> Handler, params Type[] acceptPublishers)
			where T : EventArgs
		{
			RemoveInternalEventHandler<T>(Handler);
			internalEventFilters_[Handler.Target].Add(new EventFilter(Handler, acceptPublishers));
		}

		public void RemoveInternalEventHandler<T>(EventHandler<T> Handler)
			where T : EventArgs
		{
			if (!internalEventFilters_.ContainsKey(Handler.Target))
				internalEventFilters_[Handler.Target] = new List<EventFilter>();
			int result = internalEventFilters_[Handler.Target].RemoveAll(old => old.EventHandler == (Delegate)Handler);
		}
		#endregion
		#region Broker event sink and event handling

		/// <summary>
		/// Reflects over the IBrokerEvents interface, not the sink's own type, so every sink gets
		/// the same method map. The first qualifying method seen for an EventArgs type wins. A sink
		/// already present is ignored, and if no method qualifies the sink is never added.
		/// </summary>
		public void AddBrokerSink(IBrokerEvents sink)
		{
			if (brokerEventSinks_.ContainsKey(sink)) return;
			Type sinkType = typeof(IBrokerEvents);
			foreach (MethodInfo method in sinkType.GetMethods(BindingFlags.FlattenHierarchy | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public))
			{
                if (!method.MethodIsEventHandler()) continue;
				if (!brokerEventSinks_.ContainsKey(sink))
					brokerEventSinks_.Add(sink, new Dictionary<Type, EventState<MethodInfo>>());
				// The second parameter's type becomes the key. The match is exact, so an event
				// whose runtime type is a subclass of that parameter type finds no entry.
				Type eventArgsType = method.GetParameters()[ 1 ].ParameterType;
				if (!brokerEventSinks_[sink].ContainsKey(eventArgsType))
					brokerEventSinks_[sink][eventArgsType] = new EventState<MethodInfo>(method, false);
			}
		}

		public void RemoveBrokerSink(IBrokerEvents sink)
		{
			if (brokerEventSinks_.ContainsKey(sink))
				brokerEventSinks_.Remove(sink);
		}

		/// <summary>
		/// Matches by equality or prefix: a sink listing "IOrder" accepts both "IOrder" and
		/// "IOrderLine". A null or empty name is rejected.
		/// </summary>
		private bool SinkCanHandleBusinessType(IBrokerEvents sink, string businessObjectInterfaceName)
		{
			if (string.IsNullOrEmpty(businessObjectInterfaceName)) return false;
			foreach (string businessObjectType in sink.BusinessObjectTypes)
			{
				bool handled = businessObjectType == businessObjectInterfaceName || businessObjectInterfaceName.StartsWith(businessObjectType);
				if (handled) return handled;
			}
			return false;
		}

		private delegate void InvokeSinkHandler<T>(Action<IBrokerEvents> invokeHandler);

		/// <summary>
		/// Sinks without a method for the event's exact type are skipped, then the predicate, when
		/// given, filters the rest. A handler exception is logged per sink, so the remaining sinks
		/// still get the event.
		/// </summary>
		private void HandleBusinessEvent(object sender, EventArgs e, Predicate<IBrokerEvents> sinkCanHandleEvent)
		{
            lock (this)
            {
                Type eventType = e.GetType();
                Action<IBrokerEvents> invokeHandler = null;
                // Declared null first so the lambda can pass itself to InvokeSyncedDelegate. When
                // the sink's thread needs invoke, the same closure reruns there and the in-scope
                // check is repeated on that thread.
                invokeHandler = (sink) =>
                {
                    if (!sink.IsInScope)
                    {
                        if (sink.SynchronizeInvoke != null && sink.SynchronizeInvoke.InvokeRequired)
                        {
                            sink.InvokeSyncedDelegate(invokeHandler, sink);
                            return;
                        }
                        try
                        {
                            object result = null;
                            // The lookup happens inside the closure because a marshalled call may
                            // run after the sink was removed; in that case nothing is invoked.
                            if (brokerEventSinks_ != null && brokerEventSinks_.ContainsKey(sink) && brokerEventSinks_[sink].ContainsKey(eventType))
                            {
                                EventState<MethodInfo> eventState = brokerEventSinks_[sink][eventType];
                                // The sink is passed as both the target and the sender argument,
                                // followed by the original event args.
                                result = eventState.Handler.Invoke(sink, new object[] { sink, e });
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionHelper.HandleException(ex, ValreRenCategory.BusinessLogicRemoting);
                        }
                    }
                };

                using (SmartMonitor.Lock(this))
                {
                    try
                    {
                        foreach (IBrokerEvents sink in brokerEventSinks_.Keys)
                        {
                            if (!brokerEventSinks_[sink].ContainsKey(eventType))
                                continue;
                            try
                            {
                                if (sinkCanHandleEvent == null || (sink != null && sinkCanHandleEvent(sink)))
                                {
                                    invokeHandler(sink);
                                }
                            }
                            catch (Exception handleException)
                            {
                                ExceptionHelper.HandleException(handleException, ValreRenCategory.BusinessLogicRemoting);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
		}
		#endregion
		#region Properties for testing TCP Messaging queue saturation

		/// <summary>
		/// Reads the flood state of whichever client is current.
		/// </summary>
		public static bool IsFlooded
		{
			get { return tcpMessagingClient_.IsFlooded; }
		}
		#endregion
	}
}
