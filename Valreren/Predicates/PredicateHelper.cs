/*
 * Looks up business objects in any collection, using the collection's own Find where its type
 * offers one and a linear scan otherwise; a lookup with no match returns null.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities.Sorting;

namespace Valreren.Predicates
{
	public class PredicateHelper
	{
		public static T Find<T>(IEnumerable objects, Predicate<T> match) where T : class, IBusinessObject
		{
			T result = default(T);
			if (objects is List<T>)
			{
				result = (objects as List<T>).Find(match);
			}
			else if (objects is ISortableBindingList<T>)
			{
				result = (objects as ISortableBindingList<T>).Find(match);
			}
			else
			{
				// This loop casts each element to T, so an element of another type throws
				// InvalidCastException.
				foreach (T t in objects)
				{
					if (match(t))
					{
						result = t;
						break;	
					}
				}
			}
			return result;
		}

		public static T FindById<T>(IEnumerable objects, Guid id) where T : class, IBusinessObject
		{
			T result = default(T);
			if (objects is IBusinessObjectList)
			{	
				// The as T cast turns an object found under the id but of another type into null
				// as well.
				result = (objects as IBusinessObjectList).Find(id) as T;
			}
			else
			{
				result = Find<T>(objects, a => id == a.Id);
			}
			return result;
		}

		public static T FindById<T>(IDictionary<Guid, T> objects, Guid id) where T : class, IBusinessObject
		{
			T result = default(T);
			if (objects.ContainsKey(id))
			{
				result = objects[id];
			}
			return result;
		}


	}
}
