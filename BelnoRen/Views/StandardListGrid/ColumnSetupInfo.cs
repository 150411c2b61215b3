using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;

namespace BelnoRen.Views.StandardListGrid
{
    /// <summary>
    /// How one grid column is shown: width, caption, default sort, whether it stays hidden, and the
    /// alignment of its cells.
    /// </summary>
    public class ColumnSetupInfo
    {
        public ColumnSetupInfo(GridColumn column, int width, string caption)
            : this(column, width, caption, ColumnSortOrder.None, false)
        {
        }

        public ColumnSetupInfo(GridColumn column, int width, string caption, HorzAlignment alignment)
            : this(column, width, caption)
        {
            Alignment = alignment;
        }

        public ColumnSetupInfo(GridColumn column, int width, string caption, ColumnSortOrder sortByDefault, bool keepInvisible)
        {
            Column = column;
            Width = width;
            Caption = caption;
            SortByDefault = sortByDefault;
            KeepInvisible = keepInvisible;
        }

        public GridColumn Column { get; private set; }
        public int Width { get; private set; }
        public string Caption { get; private set; }
        public ColumnSortOrder SortByDefault { get; private set; }
        public bool KeepInvisible { get; private set; }
        public HorzAlignment Alignment { get; private set; }
    }

    /// <summary>
    /// How one column of a banded grid is shown: width, caption, visible.
    /// </summary>
    public class ColumnSetupInfoBanded
    {
        public ColumnSetupInfoBanded(GridColumn column, int width, string caption, bool visible)
        {
            Column = column as BandedGridColumn;
            Width = width;
            Caption = caption;
            Visible = visible;
        }

        public BandedGridColumn Column { get; private set; }
        public int Width { get; private set; }
        public string Caption { get; private set; }
        public bool Visible { get; private set; }
    }
}
