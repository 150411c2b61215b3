using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Valreren.Utilities.Sorting
{
    /// <summary>
    /// Defines a generic list which can be sorted based on a user specified comparer and which supports notifications.
    /// The class serves as the collection used to represent container and other Valreren DO properties in the UI.
    /// </summary>
    public interface ISortableBindingList<T> : IBindingList
    {
        /// <summary>
        /// Implies so that we can always distinguish if multiple sorts are been called asynchronously.
        /// </summary>
        event EventHandler<SortingCompleteEventArgs> SortingComplete;

        /// <summary>
        /// Implies so that we can always distinguish if multiple sorts are been called asynchronously.
        /// </summary>
        event EventHandler<SortingEventArgs>         SortingBegin;

        /// <summary>
        /// Returns all elements with the given criteria as a list
        /// </summary>
        /// <param name="match"></param>
        /// <returns></returns>
        List<T> FindAll(Predicate<T> match);

        /// <summary>
        /// Returns the first element with the given criteria as a list
        /// </summary>
        /// <param name="match"></param>
        /// <returns></returns>
        T Find(Predicate<T> match);
    }
}
