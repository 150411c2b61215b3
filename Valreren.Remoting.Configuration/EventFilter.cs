using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Valreren.Utilities.Reflection;

namespace Valreren.Remoting.Configuration
{
	public class EventFilter
	{
		public readonly List<Type> AcceptedEventPublishers;
		public readonly Delegate EventHandler;

		public EventFilter(Delegate eventHandler, IEnumerable<Type> acceptEventPublishers)
		{
			AcceptedEventPublishers = acceptEventPublishers != null
				? new List<Type>(acceptEventPublishers)
				: new List<Type>();
			EventHandler = eventHandler;
		}

		/// <summary>
		/// This method indicates whether this filter is accept an EventHandler of type T. 
		/// We need this as EventHandler is also a delegate, so cannot use constraints
		/// to select EventHandlers.
		/// </summary>
		public bool Accepts<T>(Type[] publisherTypes) where T : EventArgs
		{
			// A null or empty array checks only the handler type; otherwise every publisher type
			// must be accepted.
			if (publisherTypes == null || (publisherTypes != null && publisherTypes.Length == 0))
			{
				return Accepts<T>();
			}
			
			foreach (Type publisherType in publisherTypes)
			{
				if (!Accepts<T>(publisherType)) return false;
			}

			return true;
		}

		public bool Accepts<T>(Type publisherType) where T : EventArgs
		{
			// An empty AcceptedEventPublishers accepts any publisher; otherwise the type must be
			// listed or related to a listed type in either direction.
			var result = Accepts<T>()
				&& (!(!AcceptedEventPublishers.Contains(publisherType) && AcceptedEventPublishers.Count != 0)
				|| AcceptedEventPublishers.Find(storedPublisherType =>
					{
						bool equal = false;
						// Either way
						equal = ReflectionHelper.ClassImplementsInterface(publisherType, storedPublisherType) || ReflectionHelper.ClassImplementsInterface(storedPublisherType, publisherType);
						return equal;
					}) != null);
			
			return result;
		}

		public bool Accepts<T>() where T : EventArgs
		{
			return EventHandler is EventHandler<T>;
		}

		/// <summary>
		/// Disposed control handlers are removed from the caller's lists as a side effect of
		/// enumeration, before matching.
		/// </summary>
		private static IEnumerable AllFilters(IEnumerable<List<EventFilter>> eventFilters, 
			Predicate<EventFilter> match)
		{
			foreach (List<EventFilter> eventFilter in eventFilters)
			{
				// Remove all filters that are windows form controls since they will
				// still exist in the list even after they have been disposed.
				eventFilter.RemoveAll(filter => filter.EventHandler.Target is Control &&
					(filter.EventHandler.Target as Control).IsDisposed);

				foreach (EventFilter filter in eventFilter)
				{
					if (match(filter))
					{
						yield return filter;
					}
				}
			}
		}

		public static IEnumerable GetFilterByPublisher<T>(object sender, IEnumerable<List<EventFilter>> eventFilters) where T : EventArgs
		{
			foreach (EventFilter filter in AllFilters(eventFilters, match => match.Accepts<T>(sender.GetType())))
			{
				yield return filter;
			}
		}

		public static IEnumerable GetFilterByListener<T>(object listener, 
			IEnumerable<List<EventFilter>> eventFilters, params Type[] publisherTypes) where T : EventArgs
		{
			foreach (EventFilter filter in AllFilters(eventFilters, 
				match => match.Accepts<T>(publisherTypes) && match.EventHandler.Target == listener))
			{
				yield return filter;
			}
		}
	}
}
