/*
 * Dictionary that raises an event after each Add, Remove or Clear, giving handlers the key and the
 * count afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Valreren.Domain.Protocol.Comspec.Queues
{
    public class EventDictionary<T, V> : Dictionary<T, V>
    {
        /// <summary>
        /// These methods hide the base ones with new, so calls through a Dictionary or IDictionary
        /// reference raise no event.
        /// </summary>
        public delegate void OnAddHandler(T key, V value, int count);
        public delegate void OnRemoveHandler(T key, int count);
        public delegate void OnClearHandler();

        public event OnAddHandler OnAdd;
        public event OnRemoveHandler OnRemove;
        public event OnClearHandler OnClear;

        public new void Add(T key, V value)
        {
            // A duplicate key throws here, so OnAdd is not raised.
            base.Add(key, value);
            if (this.OnAdd != null)
                OnAdd(key, value, this.Count);
        }

        public new void Remove(T key)
        {
            // The event is raised even when the key was absent, with the count unchanged.
            base.Remove(key);
            if (this.OnRemove != null)
                OnRemove(key, this.Count);
        }

        public new void Clear()
        {
            base.Clear();
            if (OnClear != null)
                OnClear();
        }
    }
}
