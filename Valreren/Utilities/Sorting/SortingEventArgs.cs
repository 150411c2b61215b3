using System;

namespace Valreren.Utilities.Sorting
{
    /// <summary>
    /// Raised when a sortable list begins to sort.
    /// </summary>
    public class SortingEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Raised when a sortable list has sorted.
    /// </summary>
    public class SortingCompleteEventArgs : EventArgs
    {
    }
}
