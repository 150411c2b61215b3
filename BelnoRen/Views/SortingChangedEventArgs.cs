using System;
using DevExpress.XtraGrid.Columns;

namespace BelnoRen.Views
{
    /// <summary>
    /// A view's sorting has changed; other views of the same type may take it over.
    /// </summary>
    public class SortingChangedEventArgs : EventArgs
    {
        public SortingChangedEventArgs(GridColumnSortInfoCollection sorting)
        {
            Sorting = sorting;
        }

        public GridColumnSortInfoCollection Sorting { get; private set; }
    }
}
