/*
 * Provides dictionaries whose values can be deep-copied and pruned, nested as Guid, then int, then
 * int keys down to AlarmPriorityTemp entries. Clone copies each value through its own Clone.
 * CleanUp removes the entries whose value reports itself empty, then tells the parent level
 * whether this dictionary is empty. The derived classes hide Clone with new so their copies keep
 * the derived type.
 */
using System;
using System.Collections.Generic;

namespace Valreren.Framework.Business.Interfaces
{
	[Serializable]
	public class DictionaryC<TKey, TValue> : Dictionary<TKey, TValue>, ICloneable, ICleanable
		where TValue : ICloneable, ICleanable
	{
		public object Clone()
		{
			DictionaryC<TKey, TValue> newThing = new DictionaryC<TKey, TValue>();
			foreach (KeyValuePair<TKey, TValue> kvp in this)
			{
				TValue clone = (TValue)kvp.Value.Clone();
				newThing[kvp.Key] = clone;
			}

			return newThing;
		}

		public bool CleanUp()
		{
			// Keys are gathered first because removing entries while enumerating a Dictionary
			// throws InvalidOperationException.
			List<TKey> itemsToRemove = new List<TKey>();

			foreach (KeyValuePair<TKey, TValue> kvp in this)
			{
				TValue theData = kvp.Value;
				if (theData.CleanUp())
					itemsToRemove.Add(kvp.Key);
			}

			foreach (TKey removeMe in itemsToRemove)
				Remove(removeMe);

			// True means this dictionary is empty, so a parent's CleanUp removes it.
			// AlarmPriorityTemp.CleanUp always returns false, so only emptied inner dictionaries
			// are pruned.
			return Count == 0;
		}

		public override bool Equals(object obj)
		{
			DictionaryC<TKey, TValue> that = obj as DictionaryC<TKey, TValue>;

			if (that == null)
				return false;

			// check counts
			if (Count != that.Count)
				return false;

			bool result = true;
			// check each key and value
			foreach (KeyValuePair<TKey, TValue> kvp in this)
			{
				// Once a key is missing, result stays false for the rest of the loop.
				result = result && that.ContainsKey(kvp.Key);

				if (result)
				{
					result = result && kvp.Value.Equals(that[kvp.Key]);
				}
			}

			return result;
		}
	}

	[Serializable]
	public class AlarmNumberDictionary<T> : DictionaryC<int, T>
		where T : ICloneable, ICleanable
	{
		/// <summary>
		/// This hides the base Clone rather than overriding it. Calls through a DictionaryC or
		/// ICloneable reference still return a plain DictionaryC.
		/// </summary>
		public new object Clone()
		{
			AlarmNumberDictionary<T> newThing = new AlarmNumberDictionary<T>();
			foreach (KeyValuePair<int, T> kvp in this)
			{
				T clone = (T)kvp.Value.Clone();
				newThing[kvp.Key] = clone;
			}

			return newThing;
		}
	}
	[Serializable]
	public class AlarmGroupDictionary<T> : DictionaryC<int, AlarmNumberDictionary<T>>
		where T : ICloneable, ICleanable
	{
		public new object Clone()
		{
			AlarmGroupDictionary<T> newThing = new AlarmGroupDictionary<T>();
			foreach (KeyValuePair<int, AlarmNumberDictionary<T>> kvp in this)
			{
				// The value's static type selects the hiding Clone, so this cast succeeds. A base
				// DictionaryC copy would fail it.
				AlarmNumberDictionary<T> clone = (AlarmNumberDictionary<T>)kvp.Value.Clone();
				newThing[kvp.Key] = clone;
			}

			return newThing;
		}
	}

    [Serializable]
    public class AlarmOwnerDictionary : DictionaryC<Guid, AlarmGroupDictionary<AlarmPriorityTemp>>
    {
        public new object Clone()
        {
            AlarmOwnerDictionary newThing = new AlarmOwnerDictionary();
            foreach (KeyValuePair<Guid, AlarmGroupDictionary<AlarmPriorityTemp>> kvp in this)
            {
                AlarmGroupDictionary<AlarmPriorityTemp> clone = (AlarmGroupDictionary<AlarmPriorityTemp>)kvp.Value.Clone();
                newThing[kvp.Key] = clone;
            }

            return newThing;
        }
    }

}
