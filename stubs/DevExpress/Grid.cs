// Stand-in for the DevExpress WinForms grid (DevExpress.XtraGrid and its Views, Columns, Export namespaces,
// and DevExpress.XtraExport): only the members the client calls. The grid is a Windows Forms DataGridView
// in virtual mode that shows its DataSource's rows through the view's columns, with filtering, sorting,
// selection, cell styles and the row and cell events. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Export;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    public enum FormatConditionEnum { None, Less, GreaterOrEqual }
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }
    public enum ColumnFilterMode { Value, DisplayText }

    /// <summary>Paints a cell (or its whole row) with Appearance when the cell's value meets Condition.</summary>
    public class StyleFormatCondition
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public GridColumn Column { get; set; }
        public FormatConditionEnum Condition { get; set; }
        public object Value1 { get; set; }
        public bool Enabled { get; set; } = true;

        internal bool Matches(object value)
        {
            if (!Enabled || value == null || value == DBNull.Value) return false;
            int c = Compare(value, Value1);
            return Condition == FormatConditionEnum.Less ? c < 0 : Condition == FormatConditionEnum.GreaterOrEqual && c >= 0;
        }

        static int Compare(object value, object limit)
        {
            if (limit == null) return 1;
            try { return Comparer.Default.Compare(value, Convert.ChangeType(limit, value.GetType())); }
            catch { return string.Compare(value.ToString(), limit.ToString(), StringComparison.CurrentCulture); }
        }
    }

    public class StyleFormatConditionCollection : Collection<StyleFormatCondition>
    {
        public void AddRange(StyleFormatCondition[] items) { foreach (var i in items) Add(i); }
    }

    public class GridLevelNode
    {
        public string RelationName { get; set; }
        public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection();
    }
    public class GridLevelNodeCollection : Collection<GridLevelNode>
    {
        public void AddRange(GridLevelNode[] items) { foreach (var i in items) Add(i); }
    }

    public class GridViewCollection : Collection<BaseView>
    {
        public void AddRange(BaseView[] views) { foreach (var v in views) Add(v); }
    }

    /// <summary>The grid control: shows the rows of DataSource through its MainView on a DataGridView.</summary>
    public class GridControl : UserControl, ISupportInitialize
    {
        object dataSource; BaseView mainView;
        internal readonly DataGridView Grid = new GridDataView { Dock = DockStyle.Fill };

        class GridDataView : DataGridView
        {
            public GridDataView()
            {
                VirtualMode = true; ReadOnly = true; AllowUserToAddRows = false; AllowUserToDeleteRows = false;
                AllowUserToResizeRows = false; SelectionMode = DataGridViewSelectionMode.FullRowSelect; AutoGenerateColumns = false;
                RowHeadersWidth = 24; BackgroundColor = SystemColors.Window;
            }
        }

        public const int InvalidRowHandle = int.MinValue;
        public GridControl()
        {
            EmbeddedNavigator = new ControlNavigator(this) { Dock = DockStyle.Bottom, Visible = false };
            Controls.Add(Grid); Controls.Add(FilterPanel); Controls.Add(EmbeddedNavigator);
        }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public GridViewCollection ViewCollection { get; } = new GridViewCollection();
        public GridLevelNode LevelTree { get; } = new GridLevelNode();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public ControlNavigator EmbeddedNavigator { get; }
        internal readonly Drawing.FilterPanel FilterPanel = new Drawing.FilterPanel();
        public bool UseEmbeddedNavigator { get => EmbeddedNavigator.Visible; set => EmbeddedNavigator.Visible = value; }
        string dataMember;
        /// <summary>The table or list of DataSource to show; setting it binds the view to it.</summary>
        public string DataMember
        {
            get => dataMember;
            set { if (dataMember == value) return; dataMember = value; if (dataSource != null) mainView?.Bind(); }
        }
        public event EventHandler DataSourceChanged;

        public BaseView MainView
        {
            get => mainView;
            set { mainView = value; if (value != null) { value.GridControl = this; value.Bind(); } }
        }

        public object DataSource
        {
            get => dataSource;
            set { dataSource = value; mainView?.Bind(); DataSourceChanged?.Invoke(this, EventArgs.Empty); }
        }

        public DevExpress.Utils.ToolTipController ToolTipController { set => value?.Attach(this, Grid); }
        public BaseView GetViewAt(Point p) => mainView;
        public void RefreshDataSource() => mainView?.RefreshData();
        public void ForceInitialize() => mainView?.Bind();
        public void BeginInit() { }
        public void EndInit() => mainView?.Bind();
        public void BeginUpdate() => Grid.SuspendLayout();
        public void EndUpdate() { Grid.ResumeLayout(); Grid.Invalidate(); }
    }

    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items) { foreach (var i in items) Add(i); }
    }

    public class NavigatorButton
    {
        internal readonly ToolStripButton Button;
        internal NavigatorButton(string text, Action click) { Button = new ToolStripButton(text); Button.Click += (s, e) => click(); }
        public bool Enabled { get => Button.Enabled; set => Button.Enabled = value; }
        public bool Visible { get => Button.Visible; set => Button.Visible = value; }
    }

    public class NavigatorButtons
    {
        internal NavigatorButtons(GridControl grid)
        {
            Views.Base.ColumnView View() => grid.MainView as Views.Base.ColumnView;
            void Move(int rows) { if (View() != null) View().FocusedRowHandle += rows; }
            int Page() => Math.Max(1, grid.Grid.DisplayedRowCount(false));
            PrevPage = new NavigatorButton("<<", () => Move(-Page()));
            Prev = new NavigatorButton("<", () => Move(-1));
            Next = new NavigatorButton(">", () => Move(1));
            NextPage = new NavigatorButton(">>", () => Move(Page()));
            Append = new NavigatorButton("+", () => View()?.AddNewRow());
            Remove = new NavigatorButton("-", () => View()?.DeleteRow(View().FocusedRowHandle));
            Edit = new NavigatorButton("Edit", () => grid.Grid.BeginEdit(true));
            EndEdit = new NavigatorButton("OK", () => grid.Grid.EndEdit());
            CancelEdit = new NavigatorButton("Cancel", () => grid.Grid.CancelEdit());
        }
        public NavigatorButton PrevPage { get; }
        public NavigatorButton Prev { get; }
        public NavigatorButton Next { get; }
        public NavigatorButton NextPage { get; }
        public NavigatorButton Append { get; }
        public NavigatorButton Remove { get; }
        public NavigatorButton Edit { get; }
        public NavigatorButton EndEdit { get; }
        public NavigatorButton CancelEdit { get; }
        internal IEnumerable<NavigatorButton> All => new[] { PrevPage, Prev, Next, NextPage, Append, Remove, Edit, EndEdit, CancelEdit };
    }

    /// <summary>The grid's record navigator: move through the rows, add a row, delete the focused row.</summary>
    public class ControlNavigator : ToolStrip
    {
        internal ControlNavigator(GridControl grid)
        {
            GripStyle = ToolStripGripStyle.Hidden;
            Buttons = new NavigatorButtons(grid);
            foreach (var b in Buttons.All) Items.Add(b.Button);
        }
        public NavigatorButtons Buttons { get; }
        public XtraEditors.NavigatorButtonsTextLocation TextLocation { get; set; }
        public string ToolTip { get => ToolTipTitle; set { foreach (var b in Buttons.All) b.Button.ToolTipText = value; } }
        public string ToolTipTitle { get; set; }
        public ToolTipIconType ToolTipIconType { get; set; }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    using DevExpress.XtraGrid.Views.Base;

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool FixedWidth { get; set; }
    }

    public enum FixedStyle { None, Left, Right }

    /// <summary>A column's filter condition, in the filter language of the view's ActiveFilterString.</summary>
    public class ColumnFilterInfo
    {
        public ColumnFilterInfo() : this("", "") { }
        public ColumnFilterInfo(string filterString) : this(filterString, filterString) { }
        public ColumnFilterInfo(string filterString, string displayText) { FilterString = filterString ?? ""; DisplayText = displayText ?? ""; }
        public string FilterString { get; }
        public string DisplayText { get; }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
    }

    public class GridColumnSortInfoCollection : ReadOnlyCollection<GridColumnSortInfo>
    {
        readonly ColumnView view;
        internal GridColumnSortInfoCollection(ColumnView view, IEnumerable<GridColumnSortInfo> infos) : base(infos.ToList()) { this.view = view; }
        /// <summary>Takes the sorting off the view.</summary>
        public void Clear() => view.ClearSorting();
        /// <summary>Sorts the view next by its column of the same field (the info may come from another view).</summary>
        public void Add(GridColumnSortInfo info)
        {
            var column = view.Columns.FirstOrDefault(c => c.FieldName == info.Column.FieldName);
            if (column == null) return;
            column.SortIndex = view.Columns.Count(c => c.SortOrder != ColumnSortOrder.None);
            column.SortOrder = info.SortOrder;
        }
    }

    /// <summary>A column of a view: the field it shows, its place, format, sort order and appearance.</summary>
    public class GridColumn : Component
    {
        bool visible; int visibleIndex = -1; string caption; int width = 75;
        ColumnSortOrder sortOrder;
        public GridColumn() { }
        public string Name { get; set; }
        public string FieldName { get; set; } = "";
        public string Caption { get => caption ?? FieldName; set { caption = value; View?.Relayout(); } }
        public string ToolTip { get; set; }
        public ColumnView View { get; internal set; }
        public int AbsoluteIndex => View?.Columns.IndexOf(this) ?? -1;
        public UnboundColumnType UnboundType { get; set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public RepositoryItem ColumnEdit { get; set; }
        public ColumnSortMode SortMode { get; set; }
        public ColumnFilterMode FilterMode { get; set; }
        public int SortIndex { get; set; } = -1;
        public int GroupIndex { get; set; } = -1;
        public ColumnSortOrder SortOrder { get => sortOrder; set { sortOrder = value; View?.RefreshData(); } }
        public int Width { get => width; set { width = value; View?.Relayout(); } }

        public bool Visible
        {
            get => visible;
            set
            {
                if (visible == value) return;
                visible = value;
                // A column shown again goes after the visible ones.
                if (value && visibleIndex < 0) visibleIndex = View == null ? 0 : View.Columns.Where(c => c != this && c.visible).Select(c => c.visibleIndex).DefaultIfEmpty(-1).Max() + 1;
                if (!value) visibleIndex = -1;
                View?.Relayout();
            }
        }

        public int VisibleIndex
        {
            get => visibleIndex;
            set { visibleIndex = value; visible = value >= 0; View?.Relayout(); }
        }

        ColumnFilterInfo filterInfo = new ColumnFilterInfo();
        FixedStyle fixedStyle;
        internal void FilterInfoSilently() => filterInfo = new ColumnFilterInfo();
        public ColumnFilterInfo FilterInfo { get => filterInfo; set { filterInfo = value ?? new ColumnFilterInfo(); View?.ColumnFiltersChanged(); } }
        public void ClearFilter() => FilterInfo = null;
        public FixedStyle Fixed { get => fixedStyle; set { fixedStyle = value; View?.Relayout(); } }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public void BestFit() => View?.BestFit(this);
        internal void WidthSilently(int w) => width = w;
        internal void VisibleIndexSilently(int i) { visibleIndex = i; visible = i >= 0; }
        public override string ToString() => Caption;
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        readonly ColumnView view;
        internal GridColumnCollection(ColumnView view) { this.view = view; }
        public GridColumn this[string fieldName] => ColumnByFieldName(fieldName);
        public GridColumn ColumnByFieldName(string fieldName) => this.FirstOrDefault(c => c.FieldName == fieldName);
        internal GridColumn ColumnByName(string name) => this.FirstOrDefault(c => c.Name == name);
        // A column made for a field is named "col" and the field's name.
        public GridColumn AddField(string fieldName) { var c = view.CreateColumn(); c.FieldName = fieldName; c.Name = "col" + fieldName; Add(c); return c; }
        public void AddRange(GridColumn[] columns) { foreach (var c in columns) Add(c); }
        protected override void InsertItem(int index, GridColumn item) { item.View = view; base.InsertItem(index, item); view.Relayout(); }
        protected override void RemoveItem(int index) { this[index].View = null; base.RemoveItem(index); view.Relayout(); }
        protected override void ClearItems() { foreach (var c in this) c.View = null; base.ClearItems(); view.Relayout(); }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowOnlyInEditor }

    public class CustomColumnDataEventArgs : EventArgs
    {
        internal CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object row, object value, bool isGetData)
        { Column = column; ListSourceRowIndex = listSourceRowIndex; Row = row; Value = value; IsGetData = isGetData; }
        public GridColumn Column { get; }
        public int ListSourceRowIndex { get; }
        public object Row { get; }
        public bool IsGetData { get; }
        public object Value { get; set; }
    }
    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);

    public class CustomColumnSortEventArgs : EventArgs
    {
        internal CustomColumnSortEventArgs(GridColumn column, object value1, object value2, int listSourceRowIndex1, int listSourceRowIndex2, ColumnSortOrder order)
        { Column = column; Value1 = value1; Value2 = value2; ListSourceRowIndex1 = listSourceRowIndex1; ListSourceRowIndex2 = listSourceRowIndex2; SortOrder = order; }
        public GridColumn Column { get; }
        public object Value1 { get; }
        public object Value2 { get; }
        public int ListSourceRowIndex1 { get; }
        public int ListSourceRowIndex2 { get; }
        public ColumnSortOrder SortOrder { get; }
        public int Result { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int focusedRowHandle) { FocusedRowHandle = focusedRowHandle; }
        public int FocusedRowHandle { get; }
    }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class ValidateRowEventArgs : EventArgs
    {
        public ValidateRowEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; }
        public object Row { get; }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; }
    }
    public delegate void ValidateRowEventHandler(object sender, ValidateRowEventArgs e);

    public class DragObjectStartEventArgs : EventArgs
    {
        public DragObjectStartEventArgs(object dragObject) { DragObject = dragObject; }
        public object DragObject { get; }
        public bool Allow { get; set; } = true;
    }
    public delegate void DragObjectStartEventHandler(object sender, DragObjectStartEventArgs e);

    public class DragObjectDropEventArgs : EventArgs
    {
        public DragObjectDropEventArgs(object dragObject) { DragObject = dragObject; }
        public object DragObject { get; }
    }
    public delegate void DragObjectDropEventHandler(object sender, DragObjectDropEventArgs e);

    /// <summary>The filter of a view; Changed is raised when the filter string is set.</summary>
    public class ViewFilter
    {
        public event EventHandler Changed;
        internal void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }

    public abstract class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }
        internal abstract void Bind();
        public abstract void RefreshData();
        public void BeginInit() { }
        public virtual void EndInit() { }
        public virtual void BeginDataUpdate() { }
        public virtual void EndDataUpdate() => RefreshData();
        public virtual void BeginUpdate() { }
        public virtual void EndUpdate() => RefreshData();
    }

    /// <summary>
    /// The rows of the data source as columns show them. Row handles are the positions of the rows after
    /// filtering and sorting; list-source indexes are their positions in the data source.
    /// </summary>
    public abstract class ColumnView : BaseView
    {
        IList list; PropertyDescriptorCollection properties;
        List<int> rows = new List<int>();
        readonly HashSet<GridColumn> layoutPending = new HashSet<GridColumn>();
        string activeFilterString = ""; bool activeFilterEnabled = true;
        int focusedRowHandle = GridControl.InvalidRowHandle;
        bool relayouting, refreshing;

        protected ColumnView() { Columns = new GridColumnCollection(this); }
        public GridColumnCollection Columns { get; }
        public StyleFormatConditionCollection FormatConditions { get; } = new StyleFormatConditionCollection();
        public ViewFilter ActiveFilter { get; } = new ViewFilter();
        public IEnumerable<GridColumn> VisibleColumns => Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
        public int RowCount => rows.Count;
        public GridColumn FocusedColumn { get; set; }

        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event SelectionChangedEventHandler SelectionChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event ValidateRowEventHandler ValidateRow;
        public event EventHandler ColumnFilterChanged;
        public event EventHandler RowCountChanged;
        public event EventHandler EndSorting;
        public event EventHandler Layout;
        public event EventHandler DoubleClick;
        public event MouseEventHandler MouseDown;
        public event EventHandler ColumnPositionChanged;

        internal virtual GridColumn CreateColumn() => new GridColumn();
        protected DataGridView Grid => GridControl?.Grid;

        public string ActiveFilterString
        {
            get => activeFilterString;
            set { activeFilterString = value ?? ""; RefreshData(); ActiveFilter.OnChanged(); ColumnFilterChanged?.Invoke(this, EventArgs.Empty); }
        }

        public bool ActiveFilterEnabled
        {
            get => activeFilterEnabled;
            set { activeFilterEnabled = value; RefreshData(); }
        }

        public int FocusedRowHandle
        {
            get => focusedRowHandle;
            set
            {
                if (value < 0 || value >= rows.Count) value = rows.Count > 0 ? Math.Max(0, Math.Min(value, rows.Count - 1)) : GridControl.InvalidRowHandle;
                if (value == focusedRowHandle) return;
                int prev = focusedRowHandle;
                focusedRowHandle = value;
                if (Grid != null && value >= 0 && value < Grid.RowCount && Grid.ColumnCount > 0)
                {
                    var cell = Grid.CurrentCell;
                    int col = cell != null ? cell.ColumnIndex : Grid.Columns.Cast<DataGridViewColumn>().First(c => c.Visible).Index;
                    Grid.CurrentCell = Grid.Rows[value].Cells[col];
                }
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(value));
            }
        }

        // ---- data ----

        internal override void Bind()
        {
            var ds = GridControl?.DataSource;
            if (list is IBindingList old) old.ListChanged -= OnListChanged;
            list = ds == null ? null : ListBindingHelper.GetList(ds, GridControl.DataMember) as IList;
            properties = ItemProperties();
            if (list is IBindingList bl) bl.ListChanged += OnListChanged;
            if (Columns.Count == 0 && properties != null) PopulateColumns();
            Attach();
            RefreshData();
        }

        /// <summary>A reset or a change of the item properties (a binding source given a new list) reads the properties and columns again.</summary>
        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            bool reread = e.ListChangedType == ListChangedType.Reset || e.ListChangedType == ListChangedType.PropertyDescriptorAdded
                || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted || e.ListChangedType == ListChangedType.PropertyDescriptorChanged;
            bool inPlace = e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex >= 0 && Columns.All(c => c.SortOrder == ColumnSortOrder.None)
                && (!activeFilterEnabled || string.IsNullOrWhiteSpace(activeFilterString));
            // A changed item that moves no row (nothing sorted or filtered) only has its row repainted.
            Action refresh = () => { if (inPlace) RefreshRow(GetRowHandle(e.NewIndex)); else { if (reread) { properties = ItemProperties(); Relayout(); } RefreshData(); } };
            if (GridControl != null && GridControl.InvokeRequired) GridControl.BeginInvoke(refresh);
            else refresh();
        }

        /// <summary>The properties of the list's items: an interface's with its base interfaces', else from a typed list, the item type or the first item.</summary>
        PropertyDescriptorCollection ItemProperties()
        {
            if (list == null) return null;
            var itemType = ((list as BindingSource)?.List ?? list).GetType().GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>)).Select(i => i.GetGenericArguments()[0]).FirstOrDefault();
            if (itemType != null && itemType.IsInterface)
                return new PropertyDescriptorCollection(new[] { itemType }.Concat(itemType.GetInterfaces()).SelectMany(t => TypeDescriptor.GetProperties(t).Cast<PropertyDescriptor>()).ToArray());
            if (list is ITypedList typed) return typed.GetItemProperties(null);
            if (itemType != null && itemType != typeof(object)) return TypeDescriptor.GetProperties(itemType);
            return list.Count > 0 ? TypeDescriptor.GetProperties(list[0]) : new PropertyDescriptorCollection(null);
        }

        void PopulateColumns()
        {
            int i = 0;
            foreach (PropertyDescriptor p in properties)
            {
                if (typeof(IList).IsAssignableFrom(p.PropertyType) && p.PropertyType != typeof(byte[])) continue;
                var c = Columns.AddField(p.Name); c.Caption = p.DisplayName; c.VisibleIndex = i++;
            }
        }

        /// <summary>Filters and sorts the data source's rows again and shows them.</summary>
        /// <summary>Filters and sorts the data source's rows again and shows them; the focused and selected rows stay on their items.</summary>
        public override void RefreshData()
        {
            int count = rows.Count, prevFocused = focusedRowHandle;
            int focusedSource = GetDataSourceRowIndex(focusedRowHandle);
            var selected = Grid == null ? new List<int>() : Grid.SelectedRows.Cast<DataGridViewRow>().Select(r => GetDataSourceRowIndex(r.Index)).ToList();
            var result = new List<int>();
            if (list != null)
            {
                bool[] pass = Filter();
                for (int i = 0; i < list.Count; i++) if (pass == null || pass[i]) result.Add(i);
                Sort(result);
            }
            rows = result;
            int h = rows.IndexOf(focusedSource);
            focusedRowHandle = h >= 0 ? h : rows.Count > 0 ? 0 : GridControl.InvalidRowHandle;
            if (Grid != null)
            {
                refreshing = true;
                try
                {
                    // A list without columns (a data set before its DataMember is set) shows no rows.
                    if (Grid.ColumnCount == 0)
                        Grid.RowCount = 0;
                    else
                    {
                        Grid.RowCount = rows.Count;
                        if (focusedRowHandle >= 0 && Grid.Columns.GetFirstColumn(DataGridViewElementStates.Visible) is DataGridViewColumn first)
                            Grid.CurrentCell = Grid.Rows[focusedRowHandle].Cells[Grid.CurrentCell?.ColumnIndex ?? first.Index];
                        Grid.ClearSelection();
                        foreach (int i in selected.Select(s => rows.IndexOf(s)).Where(i => i >= 0)) Grid.Rows[i].Selected = true;
                        if (selected.Count == 0 && focusedRowHandle >= 0) Grid.Rows[focusedRowHandle].Selected = true;
                    }
                }
                finally { refreshing = false; }
                Grid.Invalidate();
            }
            UpdateFilterPanel();
            if (prevFocused != focusedRowHandle) FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(focusedRowHandle));
            if (count != rows.Count) RowCountChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Adds a new item to a data source that can make one, and focuses it.</summary>
        internal void AddNewRow()
        {
            if (!(list is IBindingList bl) || !bl.AllowNew) return;
            var item = bl.AddNew();
            (item as IEditableObject)?.EndEdit();
            RefreshData();
            FocusedRowHandle = GetRowHandle(list.IndexOf(item));
        }

        internal void DeleteRow(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle) || list.IsReadOnly || list.IsFixedSize) return;
            list.RemoveAt(rows[rowHandle]);
            RefreshData();
        }

        public GridColumnSortInfoCollection SortInfo => new GridColumnSortInfoCollection(this, Columns.Where(c => c.SortOrder != ColumnSortOrder.None)
            .OrderBy(c => c.SortIndex < 0 ? int.MaxValue : c.SortIndex).Select(c => new GridColumnSortInfo(c, c.SortOrder)));

        /// <summary>The view's filter becomes the columns' filters joined by And.</summary>
        internal void ColumnFiltersChanged()
        {
            var parts = Columns.Select(c => c.FilterInfo.FilterString).Where(f => !string.IsNullOrEmpty(f)).ToList();
            ActiveFilterString = parts.Count == 1 ? parts[0] : string.Join(" And ", parts.Select(f => "(" + f + ")"));
        }

        internal virtual void UpdateFilterPanel() { }

        public void RefreshRow(int rowHandle) { if (Grid != null && rowHandle >= 0 && rowHandle < Grid.RowCount) Grid.InvalidateRow(rowHandle); }

        /// <summary>
        /// Which rows pass the filter string. It is evaluated by an ADO.NET DataTable holding the values of the
        /// columns and bracketed fields it names; a filter that table cannot read lets every row pass.
        /// </summary>
        bool[] Filter()
        {
            if (!activeFilterEnabled || string.IsNullOrWhiteSpace(activeFilterString)) return null;
            var names = System.Text.RegularExpressions.Regex.Matches(activeFilterString, @"\[([^\]]+)\]").Cast<System.Text.RegularExpressions.Match>()
                .Select(m => m.Groups[1].Value).Distinct().ToList();
            // Each field the filter names: a column's value, or a property of the items that no column shows.
            var fields = Columns.Where(c => !string.IsNullOrEmpty(c.FieldName) && activeFilterString.Contains(c.FieldName))
                .Select(c => (name: c.FieldName, type: ValueType(c), value: (Func<int, object>)(i => GetListValue(i, c))))
                .Concat(names.Where(n => Columns[n] == null).Select(n => properties?.Find(n, true)).Where(p => p != null)
                    .Select(p => (name: p.Name, type: Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType, value: (Func<int, object>)(i => p.GetValue(list[i])))))
                .GroupBy(f => f.name).Select(g => g.First()).ToList();
            var table = new DataTable();
            var index = table.Columns.Add("\u0001row", typeof(int));
            foreach (var f in fields)
                table.Columns.Add(f.name, f.type != null && (f.type.IsPrimitive || f.type == typeof(string) || f.type == typeof(decimal) || f.type == typeof(DateTime)) ? f.type : typeof(string));
            for (int i = 0; i < list.Count; i++)
            {
                var r = table.NewRow();
                r[index] = i;
                foreach (var f in fields)
                {
                    object v = f.value(i);
                    r[f.name] = v == null ? DBNull.Value : table.Columns[f.name].DataType == typeof(string) ? v.ToString() : v;
                }
                table.Rows.Add(r);
            }
            var pass = new bool[list.Count];
            try { foreach (var r in table.Select(activeFilterString)) pass[(int)r[index]] = true; }
            catch (Exception) { return null; }
            return pass;
        }

        Type ValueType(GridColumn c)
        {
            switch (c.UnboundType)
            {
                case UnboundColumnType.Integer: return typeof(int);
                case UnboundColumnType.Decimal: return typeof(decimal);
                case UnboundColumnType.DateTime: return typeof(DateTime);
                case UnboundColumnType.String: return typeof(string);
                case UnboundColumnType.Boolean: return typeof(bool);
                case UnboundColumnType.Object: return typeof(object);
            }
            var p = properties?.Find(c.FieldName, true);
            return p == null ? null : Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
        }

        void Sort(List<int> result)
        {
            var sorted = Columns.Where(c => c.SortOrder != ColumnSortOrder.None).OrderBy(c => c.SortIndex < 0 ? int.MaxValue : c.SortIndex).ToList();
            if (sorted.Count == 0) return;
            var keys = sorted.Select(c => result.ToDictionary(i => i, i => GetListValue(i, c))).ToList();
            result.Sort((a, b) =>
            {
                for (int k = 0; k < sorted.Count; k++)
                {
                    var c = sorted[k];
                    int r;
                    if (c.SortMode == ColumnSortMode.Custom && CustomColumnSort != null)
                    {
                        var e = new CustomColumnSortEventArgs(c, keys[k][a], keys[k][b], a, b, c.SortOrder);
                        CustomColumnSort(this, e);
                        r = e.Handled ? e.Result : CompareValues(keys[k][a], keys[k][b]);
                    }
                    else r = c.SortMode == ColumnSortMode.DisplayText ? string.Compare(c.DisplayFormat.Format(keys[k][a]), c.DisplayFormat.Format(keys[k][b]), StringComparison.CurrentCulture) : CompareValues(keys[k][a], keys[k][b]);
                    if (c.SortOrder == ColumnSortOrder.Descending) r = -r;
                    if (r != 0) return r;
                }
                return a.CompareTo(b);
            });
            EndSorting?.Invoke(this, EventArgs.Empty);
        }

        static int CompareValues(object a, object b)
        {
            if (a == DBNull.Value) a = null;
            if (b == DBNull.Value) b = null;
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            try { return Comparer.Default.Compare(a, b); } catch (ArgumentException) { return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture); }
        }

        object GetListValue(int listIndex, GridColumn column)
        {
            object row = list[listIndex];
            if (column.UnboundType != UnboundColumnType.Bound)
            {
                var e = new CustomColumnDataEventArgs(column, listIndex, row, null, true);
                CustomUnboundColumnData?.Invoke(this, e);
                return e.Value;
            }
            var p = properties?.Find(column.FieldName, true);
            return p?.GetValue(row);
        }

        // ---- rows ----

        public int GetDataSourceRowIndex(int rowHandle) => rowHandle >= 0 && rowHandle < rows.Count ? rows[rowHandle] : GridControl.InvalidRowHandle;
        public int GetRowHandle(int dataSourceIndex) { int h = rows.IndexOf(dataSourceIndex); return h >= 0 ? h : GridControl.InvalidRowHandle; }
        public int GetVisibleRowHandle(int visibleIndex) => visibleIndex >= 0 && visibleIndex < rows.Count ? visibleIndex : GridControl.InvalidRowHandle;
        public bool IsGroupRow(int rowHandle) => false;
        internal bool IsValidRowHandle(int rowHandle) => rowHandle >= 0 && rowHandle < rows.Count;
        internal object GetRow(int rowHandle) => IsValidRowHandle(rowHandle) ? list[rows[rowHandle]] : null;
        public DataRow GetDataRow(int rowHandle) => (GetRow(rowHandle) as DataRowView)?.Row ?? GetRow(rowHandle) as DataRow;
        public object GetFocusedRow() => GetRow(focusedRowHandle);
        public object GetRowCellValue(int rowHandle, GridColumn column) => IsValidRowHandle(rowHandle) && column != null ? GetListValue(rows[rowHandle], column) : null;
        public object GetRowCellValue(int rowHandle, string fieldName) => Columns[fieldName] is GridColumn c ? GetRowCellValue(rowHandle, c)
            : IsValidRowHandle(rowHandle) ? properties?.Find(fieldName, true)?.GetValue(list[rows[rowHandle]]) : null;
        public string GetRowCellDisplayText(int rowHandle, GridColumn column) => column == null ? "" : column.DisplayFormat.Format(GetRowCellValue(rowHandle, column));

        internal void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            if (!IsValidRowHandle(rowHandle) || column == null) return;
            int i = rows[rowHandle];
            if (column.UnboundType != UnboundColumnType.Bound) CustomUnboundColumnData?.Invoke(this, new CustomColumnDataEventArgs(column, i, list[i], value, false));
            else
            {
                var p = properties?.Find(column.FieldName, true);
                if (p == null || p.IsReadOnly) return;
                p.SetValue(list[i], value == null || p.PropertyType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType));
            }
            RefreshRow(rowHandle);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
        }

        /// <summary>Asks ValidateRow about an edited row; an invalid row shows its error text and keeps the edit.</summary>
        internal bool Validate(int rowHandle)
        {
            if (ValidateRow == null || !IsValidRowHandle(rowHandle)) return true;
            var e = new ValidateRowEventArgs(rowHandle, GetRow(rowHandle));
            ValidateRow(this, e);
            if (!e.Valid) MessageBox.Show(GridControl, e.ErrorText ?? "", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return e.Valid;
        }

        public int[] GetSelectedRows()
        {
            if (Grid == null) return new int[0];
            var sel = Grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).ToList();
            if (sel.Count == 0 && IsValidRowHandle(focusedRowHandle)) sel.Add(focusedRowHandle);
            sel.Sort();
            return sel.ToArray();
        }
        public void SelectRow(int rowHandle) { if (Grid != null && rowHandle >= 0 && rowHandle < Grid.RowCount) Grid.Rows[rowHandle].Selected = true; }
        public void ClearSelection() => Grid?.ClearSelection();
        internal void SortBy(GridColumn column, ColumnSortOrder order)
        {
            foreach (var o in Columns) if (o != column) o.SortOrder = ColumnSortOrder.None;
            column.SortIndex = 0;
            column.SortOrder = order;
            Relayout();
        }
        internal void ClearSorting() { foreach (var c in Columns) c.SortOrder = ColumnSortOrder.None; }
        public void ClearGrouping() { foreach (var c in Columns) c.GroupIndex = -1; }

        // ---- showing ----

        internal virtual IEnumerable<GridColumn> ShownColumns => VisibleColumns;

        /// <summary>Builds the DataGridView's columns from the visible columns, in their order.</summary>
        internal void Relayout()
        {
            if (Grid == null || relayouting || GridControl.MainView != this) return;
            relayouting = true;
            try
            {
                Grid.Columns.Clear();
                foreach (var c in ShownColumns)
                {
                    var t = ValueType(c);
                    DataGridViewColumn dc;
                    if (c.ColumnEdit is RepositoryItemComboBox combo)
                    {
                        var cc = new DataGridViewComboBoxColumn { DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing, FlatStyle = FlatStyle.Flat };
                        foreach (var i in combo.Items) cc.Items.Add(i);
                        dc = cc;
                    }
                    else dc = t == typeof(bool) || c.ColumnEdit is RepositoryItemCheckEdit ? new DataGridViewCheckBoxColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                    dc.HeaderText = c.Caption; dc.Width = Math.Max(c.Width, 5); dc.Tag = c; dc.Name = c.Name ?? c.FieldName;
                    dc.ToolTipText = c.ToolTip ?? "";
                    var align = c.AppearanceCell.TextOptions.HAlignment;
                    if (align != HorzAlignment.Default) dc.DefaultCellStyle.Alignment = align == HorzAlignment.Far ? DataGridViewContentAlignment.MiddleRight : align == HorzAlignment.Center ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleLeft;
                    dc.SortMode = c.OptionsColumn.AllowSort ? DataGridViewColumnSortMode.Programmatic : DataGridViewColumnSortMode.NotSortable;
                    dc.ReadOnly = !(Editable && c.OptionsColumn.AllowEdit && !c.OptionsColumn.ReadOnly);
                    dc.Frozen = c.Fixed == FixedStyle.Left;
                    if (c.SortOrder != ColumnSortOrder.None) dc.HeaderCell.SortGlyphDirection = c.SortOrder == ColumnSortOrder.Ascending ? SortOrder.Ascending : SortOrder.Descending;
                    Grid.Columns.Add(dc);
                }
                ApplyOptions(Grid);
            }
            finally { relayouting = false; }
            Layout?.Invoke(this, EventArgs.Empty);
        }

        internal virtual bool Editable => false;
        internal virtual void ApplyOptions(DataGridView grid) { }

        bool attached;
        void Attach()
        {
            var g = Grid;
            if (g == null || attached) { Relayout(); return; }
            attached = true;
            g.CellValueNeeded += (s, e) =>
            {
                if (GridControl.MainView == this && e.RowIndex < rows.Count && g.Columns[e.ColumnIndex].Tag is GridColumn c) e.Value = GetRowCellValue(e.RowIndex, c);
            };
            g.CellValuePushed += (s, e) => { if (GridControl.MainView == this && g.Columns[e.ColumnIndex].Tag is GridColumn c) SetRowCellValue(e.RowIndex, c, e.Value); };
            g.RowValidating += (s, e) => { if (GridControl.MainView == this && g.IsCurrentRowDirty) e.Cancel = !Validate(e.RowIndex); };
            g.CellFormatting += (s, e) =>
            {
                if (GridControl.MainView != this || e.RowIndex < 0 || !(g.Columns[e.ColumnIndex].Tag is GridColumn c)) return;
                if (e.Value != null && !(e.Value is bool) && c.DisplayFormat.FormatType != FormatType.None) { e.Value = c.DisplayFormat.Format(e.Value); e.FormattingApplied = true; }
                var a = CellAppearance(e.RowIndex, c);
                if (a.Options.UseBackColor && !a.BackColor.IsEmpty) e.CellStyle.BackColor = a.BackColor;
                if (a.Options.UseForeColor && !a.ForeColor.IsEmpty) e.CellStyle.ForeColor = a.ForeColor;
                if (a.Options.UseFont && a.Font != null) e.CellStyle.Font = a.Font;
            };
            g.CurrentCellChanged += (s, e) =>
            {
                if (GridControl.MainView != this || g.CurrentCell == null || refreshing) return;
                FocusedColumn = g.Columns[g.CurrentCell.ColumnIndex].Tag as GridColumn;
                FocusedRowHandle = g.CurrentCell.RowIndex;
            };
            g.SelectionChanged += (s, e) => { if (GridControl.MainView == this && !refreshing) SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Refresh)); };
            g.ColumnHeaderMouseClick += (s, e) =>
            {
                if (GridControl.MainView != this || e.Button != MouseButtons.Left || !(g.Columns[e.ColumnIndex].Tag is GridColumn c) || !c.OptionsColumn.AllowSort) return;
                SortBy(c, c.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending);
            };
            g.ColumnWidthChanged += (s, e) => { if (!relayouting && e.Column.Tag is GridColumn c) { c.WidthSilently(e.Column.Width); Layout?.Invoke(this, EventArgs.Empty); } };
            g.ColumnDisplayIndexChanged += (s, e) => { if (!relayouting && e.Column.Tag is GridColumn c) { c.VisibleIndexSilently(e.Column.DisplayIndex); ColumnPositionChanged?.Invoke(this, EventArgs.Empty); Layout?.Invoke(this, EventArgs.Empty); } };
            g.DataError += (s, e) => e.ThrowException = false;
            g.DoubleClick += (s, e) => { if (GridControl.MainView == this) DoubleClick?.Invoke(this, e); };
            g.MouseDown += (s, e) => { if (GridControl.MainView == this) MouseDown?.Invoke(this, e); };
            g.MouseUp += (s, e) => { if (GridControl.MainView == this && e.Button == MouseButtons.Right) OnRightClick(e.Location); };
            AttachMore(g);
            Relayout();
        }

        internal virtual void AttachMore(DataGridView g) { }
        internal virtual void OnRightClick(Point p) { }
        internal virtual AppearanceObject CellAppearance(int rowHandle, GridColumn column)
        {
            var a = new AppearanceObject();
            foreach (var f in FormatConditions)
                if (f.Column == column && f.Matches(GetRowCellValue(rowHandle, f.Column))) a.Assign(f.Appearance);
            return a;
        }

        internal void BestFit(GridColumn column)
        {
            var dc = Grid?.Columns.Cast<DataGridViewColumn>().FirstOrDefault(d => d.Tag == column);
            if (dc == null) return;
            Grid.AutoResizeColumn(dc.Index, DataGridViewAutoSizeColumnMode.AllCells);
            column.WidthSilently(dc.Width);
        }

        public void BestFitColumns() { foreach (var c in VisibleColumns) BestFit(c); }

        // ---- layout files ----

        /// <summary>Writes each column's place, width, visibility and sort order, and the filter, to an XML file.</summary>
        public void SaveLayoutToXml(string fileName) => SaveLayout().Save(fileName);

        XElement SaveLayout() => new XElement("Layout", new XAttribute("Filter", activeFilterString),
            Columns.Select(c => new XElement("Column", new XAttribute("Name", c.Name ?? ""), new XAttribute("FieldName", c.FieldName ?? ""),
                new XAttribute("VisibleIndex", c.VisibleIndex), new XAttribute("Width", c.Width), new XAttribute("SortOrder", c.SortOrder), new XAttribute("SortIndex", c.SortIndex))));

        /// <summary>Reads back what SaveLayoutToXml wrote; columns are matched by name, then field name.</summary>
        public void RestoreLayoutFromXml(string fileName) => RestoreLayout(XElement.Load(fileName));

        void RestoreLayout(XElement layout)
        {
            foreach (var e in layout.Elements("Column"))
            {
                string name = (string)e.Attribute("Name"), field = (string)e.Attribute("FieldName");
                var c = (name != "" ? Columns.ColumnByName(name) : null) ?? Columns.ColumnByFieldName(field);
                if (c == null) continue;
                c.WidthSilently((int)e.Attribute("Width"));
                c.SortIndex = (int)e.Attribute("SortIndex");
                c.SortOrder = (ColumnSortOrder)Enum.Parse(typeof(ColumnSortOrder), (string)e.Attribute("SortOrder"));
                c.VisibleIndexSilently((int)e.Attribute("VisibleIndex"));
            }
            activeFilterString = (string)layout.Attribute("Filter") ?? "";
            Relayout();
            RefreshData();
        }

        // ---- export ----

        public BaseExportLink CreateExportLink(XtraExport.IExportProvider provider) => new GridViewExportLink(this, provider);

        internal IEnumerable<string[]> ExportRows(IList<GridColumn> columns)
        {
            for (int h = 0; h < rows.Count; h++) yield return columns.Select(c => GetRowCellDisplayText(h, c)).ToArray();
        }
    }

}


namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

    public class GridViewAppearances
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject BandPanel { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject HorzLine { get; } = new AppearanceObject();
        public AppearanceObject VertLine { get; } = new AppearanceObject();
        public AppearanceObject ColumnFilterButtonActive { get; } = new AppearanceObject();
    }

    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ColumnAutoWidth { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool ShowIndicator { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowDetailButtons { get; set; } = true;
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
    }

    public class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
    }

    public class GridOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
        public bool UseIndicatorForSelection { get; set; } = true;
    }

    public class GridOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowRowSizing { get; set; }
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
    }

    public class GridOptionsPrint
    {
        public bool UsePrintStyles { get; set; }
        public bool PrintFilterInfo { get; set; }
        public bool ExpandAllGroups { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool PrintDetails { get; set; }
        public bool ExpandAllDetails { get; set; }
    }

    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, object cellValue, AppearanceObject appearance) { RowHandle = rowHandle; Column = column; CellValue = cellValue; Appearance = appearance; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public AppearanceObject Appearance { get; }
    }
    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    public class GridMenuEventArgs : EventArgs
    {
        public GridMenuEventArgs(Point point, GridHitInfo hitInfo) { Point = point; HitInfo = hitInfo; }
        public Point Point { get; }
        public GridHitInfo HitInfo { get; }
        public Menu.GridViewMenu Menu { get; set; }
        public bool Allow { get; set; } = true;
    }
    public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);

    /// <summary>What a row indicator cell is painted with; Painter draws it as the grid would.</summary>
    public class IndicatorObjectInfoArgs
    {
        internal IndicatorObjectInfoArgs(System.Drawing.Graphics graphics, Rectangle bounds, bool isRowIndicator) { Graphics = graphics; Bounds = bounds; IsRowIndicator = isRowIndicator; }
        public System.Drawing.Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public bool IsRowIndicator { get; }
    }

    public class IndicatorObjectPainter
    {
        internal DataGridViewRowPostPaintEventArgs Paint;
        public void DrawObject(IndicatorObjectInfoArgs info) => Paint?.PaintHeader(true);
    }

    public class RowIndicatorCustomDrawEventArgs : EventArgs
    {
        internal RowIndicatorCustomDrawEventArgs(int rowHandle, IndicatorObjectInfoArgs info, IndicatorObjectPainter painter) { RowHandle = rowHandle; Info = info; Painter = painter; }
        public int RowHandle { get; }
        public IndicatorObjectInfoArgs Info { get; }
        public IndicatorObjectPainter Painter { get; }
        public System.Drawing.Graphics Graphics => Info.Graphics;
        public Rectangle Bounds => Info.Bounds;
        public bool Handled { get; set; }
    }
    public delegate void RowIndicatorCustomDrawEventHandler(object sender, RowIndicatorCustomDrawEventArgs e);

    public class CustomDrawObjectEventArgs : EventArgs
    {
        public CustomDrawObjectEventArgs(object info) { Info = info; }
        public object Info { get; }
        public bool Handled { get; set; }
    }
    public delegate void CustomDrawObjectEventHandler(object sender, CustomDrawObjectEventArgs e);

    /// <summary>A grid view: rows and columns with appearances, options, row styles and the indicator column.</summary>
    public class GridView : ColumnView
    {
        public GridView() { }
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridViewAppearances AppearancePrint { get; } = new GridViewAppearances();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public int BestFitMaxRowCount { get; set; } = -1;
        public Form CustomizationForm { get; private set; }

        public XtraEditors.Controls.BorderStyles BorderStyle
        {
            get => Grid?.BorderStyle == System.Windows.Forms.BorderStyle.None ? XtraEditors.Controls.BorderStyles.NoBorder : XtraEditors.Controls.BorderStyles.Default;
            set { borderStyle = value; if (Grid != null) Grid.BorderStyle = value == XtraEditors.Controls.BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        XtraEditors.Controls.BorderStyles? borderStyle;
        public event EventHandler Click;
        public event EventHandler LostFocus;
        public event RowCellStyleEventHandler RowCellStyle;
        public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;
        public event CustomDrawObjectEventHandler CustomDrawFilterPanel;
        public event GridMenuEventHandler ShowGridMenu;
        public event EventHandler ShowCustomizationForm;
        public event DragObjectStartEventHandler DragObjectStart;
        public event DragObjectDropEventHandler DragObjectDrop;
        public event DevExpress.XtraEditors.Filtering.FilterControlEventHandler FilterEditorCreated;

        internal override bool Editable => OptionsBehavior.Editable && !OptionsBehavior.ReadOnly;

        internal override void ApplyOptions(DataGridView g)
        {
            g.ReadOnly = !Editable;
            g.MultiSelect = OptionsSelection.MultiSelect;
            g.RowHeadersVisible = OptionsView.ShowIndicator;
            g.AllowUserToOrderColumns = OptionsCustomization.AllowColumnMoving;
            g.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            g.CellBorderStyle = OptionsView.ShowHorzLines && OptionsView.ShowVertLines ? DataGridViewCellBorderStyle.Single
                : OptionsView.ShowHorzLines ? DataGridViewCellBorderStyle.SingleHorizontal : OptionsView.ShowVertLines ? DataGridViewCellBorderStyle.SingleVertical : DataGridViewCellBorderStyle.None;
            if (Appearance.Empty.Options.UseBackColor && !Appearance.Empty.BackColor.IsEmpty) g.BackgroundColor = Appearance.Empty.BackColor;
            if (Appearance.HorzLine.Options.UseBackColor && !Appearance.HorzLine.BackColor.IsEmpty) g.GridColor = Appearance.HorzLine.BackColor;
            if (Appearance.FocusedRow.Options.UseBackColor && !Appearance.FocusedRow.BackColor.IsEmpty) g.DefaultCellStyle.SelectionBackColor = Appearance.FocusedRow.BackColor;
            if (Appearance.FocusedRow.Options.UseForeColor && !Appearance.FocusedRow.ForeColor.IsEmpty) g.DefaultCellStyle.SelectionForeColor = Appearance.FocusedRow.ForeColor;
            if (Appearance.HeaderPanel.Options.UseBackColor && !Appearance.HeaderPanel.BackColor.IsEmpty) { g.EnableHeadersVisualStyles = false; g.ColumnHeadersDefaultCellStyle.BackColor = Appearance.HeaderPanel.BackColor; }
            if (Appearance.HeaderPanel.Options.UseForeColor && !Appearance.HeaderPanel.ForeColor.IsEmpty) g.ColumnHeadersDefaultCellStyle.ForeColor = Appearance.HeaderPanel.ForeColor;
        }

        internal override AppearanceObject CellAppearance(int rowHandle, GridColumn column)
        {
            var a = new AppearanceObject();
            a.Assign(Appearance.Row);
            if (OptionsView.EnableAppearanceEvenRow && rowHandle % 2 == 0) a.Assign(Appearance.EvenRow);
            if (OptionsView.EnableAppearanceOddRow && rowHandle % 2 == 1) a.Assign(Appearance.OddRow);
            a.Assign(base.CellAppearance(rowHandle, column));
            RowCellStyle?.Invoke(this, new RowCellStyleEventArgs(rowHandle, column, GetRowCellValue(rowHandle, column), a));
            return a;
        }

        /// <summary>Shows the filter under the rows, with a box that switches it on and off and a button that clears it.</summary>
        internal override void UpdateFilterPanel()
        {
            var panel = GridControl?.FilterPanel;
            if (panel == null || GridControl.MainView != this) return;
            panel.Show(this, OptionsView.ShowFilterPanelMode != ShowFilterPanelMode.Never && ActiveFilterString != "");
            var info = new Drawing.GridFilterPanelInfoArgs(panel);
            CustomDrawFilterPanel?.Invoke(this, new CustomDrawObjectEventArgs(info));
            panel.Apply(info);
        }

        internal override void AttachMore(DataGridView g)
        {
            if (borderStyle != null) BorderStyle = borderStyle.Value;
            g.Click += (s, e) => { if (GridControl.MainView == this) Click?.Invoke(this, e); };
            g.LostFocus += (s, e) => { if (GridControl.MainView == this) LostFocus?.Invoke(this, e); };
            g.RowPostPaint += (s, e) =>
            {
                if (GridControl.MainView != this || CustomDrawRowIndicator == null || !g.RowHeadersVisible) return;
                var bounds = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, g.RowHeadersWidth, e.RowBounds.Height);
                var args = new RowIndicatorCustomDrawEventArgs(e.RowIndex, new IndicatorObjectInfoArgs(e.Graphics, bounds, true), new IndicatorObjectPainter { Paint = e });
                CustomDrawRowIndicator(this, args);
            };
            g.ColumnHeaderMouseClick += (s, e) => { if (GridControl.MainView == this && e.Button == MouseButtons.Left && g.Columns[e.ColumnIndex].Tag is GridColumn c) DragObjectStart?.Invoke(this, new DragObjectStartEventArgs(c)); };
            g.ColumnDisplayIndexChanged += (s, e) => { if (GridControl.MainView == this && e.Column.Tag is GridColumn c) DragObjectDrop?.Invoke(this, new DragObjectDropEventArgs(c)); };
        }

        internal override void OnRightClick(Point p)
        {
            var hit = CalcHitInfo(p);
            if (hit.InRow && !GetSelectedRows().Contains(hit.RowHandle)) { ClearSelection(); SelectRow(hit.RowHandle); FocusedRowHandle = hit.RowHandle; }
            var e = new GridMenuEventArgs(p, hit) { Menu = new Menu.GridViewMenu(this) };
            ShowGridMenu?.Invoke(this, e);
            if (e.Allow && e.Menu != null) e.Menu.Show(p);
        }

        /// <summary>Tells what lies under a point of the grid: a cell, a column header, a row indicator, or nothing.</summary>
        public GridHitInfo CalcHitInfo(Point p)
        {
            var hit = new GridHitInfo();
            if (Grid == null) return hit;
            var t = Grid.HitTest(p.X, p.Y);
            hit.RowHandle = t.RowIndex >= 0 ? t.RowIndex : GridControl.InvalidRowHandle;
            hit.Column = t.ColumnIndex >= 0 ? Grid.Columns[t.ColumnIndex].Tag as GridColumn : null;
            switch (t.Type)
            {
                case DataGridViewHitTestType.Cell: hit.HitTest = GridHitTest.RowCell; break;
                case DataGridViewHitTestType.ColumnHeader: hit.HitTest = GridHitTest.Column; break;
                case DataGridViewHitTestType.RowHeader: hit.HitTest = GridHitTest.RowIndicator; break;
                default: hit.HitTest = GridHitTest.EmptyRow; break;
            }
            return hit;
        }

        public void InvalidateRowIndicator(int rowHandle) { if (Grid != null && rowHandle >= 0 && rowHandle < Grid.RowCount) Grid.InvalidateCell(-1, rowHandle); }

        internal void ShowFilterEditor()
        {
            using (var form = new DevExpress.XtraEditors.Filtering.FilterEditorForm(this))
            {
                FilterEditorCreated?.Invoke(this, new DevExpress.XtraEditors.Filtering.FilterControlEventArgs(form.FilterControl));
                form.ShowDialog(GridControl);
            }
        }

        /// <summary>A window listing the hidden columns; a double click shows a column again.</summary>
        public void ColumnsCustomization()
        {
            if (CustomizationForm != null) { CustomizationForm.Activate(); return; }
            var box = new ListBox { Dock = DockStyle.Fill };
            foreach (var c in Columns.Where(c => !c.Visible)) box.Items.Add(c);
            box.DoubleClick += (s, e) => { if (box.SelectedItem is GridColumn c) { c.Visible = true; box.Items.Remove(c); } };
            CustomizationForm = new Form { Text = "Customization", Size = new Size(200, 300), FormBorderStyle = FormBorderStyle.SizableToolWindow, ShowInTaskbar = false };
            CustomizationForm.Controls.Add(box);
            CustomizationForm.FormClosed += (s, e) => CustomizationForm = null;
            ShowCustomizationForm?.Invoke(this, EventArgs.Empty);
            CustomizationForm.Show(GridControl?.FindForm());
        }

        public BaseView GetDetailView(int rowHandle, int relationIndex) => null;
        public int GetChildRowCount(int rowHandle) => 0;
        public int GetChildRowHandle(int rowHandle, int childIndex) => GridControl.InvalidRowHandle;
        public void ExpandAllGroups() { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, RowCell, Column, RowIndicator, EmptyRow }

    public class GridHitInfo
    {
        public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; internal set; }
        public GridHitTest HitTest { get; internal set; }
        internal bool InRow => RowHandle >= 0;
        public bool IsValid => HitTest != GridHitTest.None;
    }
}

namespace DevExpress.XtraGrid.Menu
{
    /// <summary>The grid's own column menu: sort ascending, sort descending, clear sorting.</summary>
    public class GridViewMenu
    {
        readonly GridView view;
        public GridViewMenu(GridView view) { this.view = view; }
        internal void Show(Point p)
        {
            var hit = view.CalcHitInfo(p);
            if (hit.Column == null || !view.OptionsMenu.EnableColumnMenu) return;
            var menu = new ContextMenuStrip();
            menu.Items.Add("Sort Ascending", null, (s, e) => view.SortBy(hit.Column, Data.ColumnSortOrder.Ascending));
            menu.Items.Add("Sort Descending", null, (s, e) => view.SortBy(hit.Column, Data.ColumnSortOrder.Descending));
            menu.Items.Add("Clear Sorting", null, (s, e) => view.ClearSorting());
            if (view.OptionsCustomization.AllowFilter) menu.Items.Add("Filter Editor...", null, (s, e) => view.ShowFilterEditor());
            menu.Show(view.GridControl, p);
        }
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridColumn : GridColumn
    {
        public GridBand OwnerBand { get; set; }
    }

    public class BandedGridColumnCollection : Collection<BandedGridColumn>
    {
        readonly GridBand band;
        internal BandedGridColumnCollection(GridBand band) { this.band = band; }
        public void AddRange(BandedGridColumn[] columns) { foreach (var c in columns) Add(c); }
        /// <summary>Moves a column to a position among the band's columns; a column of another band joins this one.</summary>
        public void MoveTo(int newIndex, BandedGridColumn column)
        {
            if (column.OwnerBand != null && column.OwnerBand != band) column.OwnerBand.Columns.Remove(column);
            if (Contains(column)) base.RemoveItem(IndexOf(column));
            column.OwnerBand = band;
            base.InsertItem(Math.Max(0, Math.Min(newIndex, Count)), column);
            for (int i = 0; i < Count; i++) if (this[i].Visible) this[i].VisibleIndexSilently(i);
            band.View?.Relayout();
        }
        protected override void InsertItem(int index, BandedGridColumn item) { item.OwnerBand = band; base.InsertItem(index, item); band.View?.Relayout(); }
        protected override void RemoveItem(int index) { this[index].OwnerBand = null; base.RemoveItem(index); band.View?.Relayout(); }
    }

    /// <summary>A header over a group of columns; the bands' order sets the order of their columns.</summary>
    public class GridBand
    {
        bool visible = true;
        public GridBand() { Columns = new BandedGridColumnCollection(this); }
        public string Name { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; } = 75;
        public object Tag { get; set; }
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public BandedGridColumnCollection Columns { get; }
        public GridBandCollection Children { get; } = new GridBandCollection(null);
        public int VisibleIndex => View == null ? -1 : View.Bands.IndexOf(this);
        public int Index => VisibleIndex;
        public bool Visible { get => visible; set { visible = value; View?.Relayout(); } }
        public bool ReallyVisible => visible && View != null;
        internal BandedGridView View { get; set; }
        public override string ToString() => Caption;
    }

    public class GridBandCollection : Collection<GridBand>
    {
        readonly BandedGridView view;
        internal GridBandCollection(BandedGridView view) { this.view = view; }
        public void AddRange(GridBand[] bands) { foreach (var b in bands) Add(b); }
        public GridBand AddBand(string caption) { var b = new GridBand { Caption = caption }; Add(b); return b; }
        public void MoveTo(int newIndex, GridBand band)
        {
            if (!Contains(band)) return;
            base.RemoveItem(IndexOf(band));
            base.InsertItem(Math.Max(0, Math.Min(newIndex, Count)), band);
            view?.Relayout();
        }
        public GridBand this[string name] => this.FirstOrDefault(b => b.Name == name);
        protected override void InsertItem(int index, GridBand item) { item.View = view; base.InsertItem(index, item); view?.Relayout(); }
        protected override void RemoveItem(int index) { this[index].View = null; base.RemoveItem(index); view?.Relayout(); }
    }

    public class BandedGridView : GridView
    {
        public BandedGridView() { Bands = new GridBandCollection(this); }
        public GridBandCollection Bands { get; }
        internal override GridColumn CreateColumn() => new BandedGridColumn();

        /// <summary>Columns are shown band by band; a band's caption heads its columns' tool tips.</summary>
        internal override IEnumerable<GridColumn> ShownColumns
        {
            get
            {
                if (Bands.Count == 0) return VisibleColumns;
                var shown = new List<GridColumn>();
                foreach (var band in Bands.Where(b => b.Visible))
                    shown.AddRange(Columns.OfType<BandedGridColumn>().Where(c => c.OwnerBand == band && c.Visible).OrderBy(c => c.VisibleIndex));
                shown.AddRange(VisibleColumns.Where(c => !(c is BandedGridColumn b) || b.OwnerBand == null));
                return shown;
            }
        }
    }
}

namespace DevExpress.XtraGrid.Export
{
    public enum ExportPhase { Begin, Link, Export, End }

    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(ExportPhase phase, int position) { Phase = phase; Position = position; }
        public ExportPhase Phase { get; }
        public int Position { get; }
    }
    public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

    public abstract class BaseExportLink
    {
        public event ProgressEventHandler Progress;
        protected void OnProgress(ExportPhase phase, int position) => Progress?.Invoke(this, new ProgressEventArgs(phase, position));
        public abstract bool ExportTo(bool closeProvider);
    }

    /// <summary>Hands the view's visible columns and filtered rows, as shown, to an export provider.</summary>
    public class GridViewExportLink : BaseExportLink
    {
        readonly ColumnView view; readonly XtraExport.IExportProvider provider;
        internal GridViewExportLink(ColumnView view, XtraExport.IExportProvider provider) { this.view = view; this.provider = provider; }
        public bool ExpandAll { get; set; } = true;
        public override bool ExportTo(bool closeProvider)
        {
            OnProgress(ExportPhase.Begin, 0);
            var columns = view.ShownColumns.ToList();
            provider.Write(columns.Select(c => c.Caption).ToArray(), view.ExportRows(columns));
            OnProgress(ExportPhase.End, 100);
            return true;
        }
    }
}

namespace DevExpress.XtraExport
{
    /// <summary>Writes a table of texts (a header line, then rows) to a file.</summary>
    public interface IExportProvider
    {
        void Write(string[] header, IEnumerable<string[]> rows);
    }

    public abstract class ExportFileProvider : IExportProvider
    {
        protected ExportFileProvider(string fileName) { FileName = fileName; }
        public string FileName { get; }
        public void Write(string[] header, IEnumerable<string[]> rows)
        {
            using (var w = new StreamWriter(FileName, false, Encoding.UTF8)) Write(w, header, rows);
        }
        protected abstract void Write(TextWriter w, string[] header, IEnumerable<string[]> rows);
    }

    /// <summary>Tab-separated text.</summary>
    public class ExportTxtProvider : ExportFileProvider
    {
        public ExportTxtProvider(string fileName) : base(fileName) { }
        protected override void Write(TextWriter w, string[] header, IEnumerable<string[]> rows)
        {
            w.WriteLine(string.Join("\t", header));
            foreach (var r in rows) w.WriteLine(string.Join("\t", r.Select(v => v.Replace('\t', ' ').Replace("\r", " ").Replace("\n", " "))));
        }
    }

    /// <summary>An HTML table.</summary>
    public class ExportHtmlProvider : ExportFileProvider
    {
        public ExportHtmlProvider(string fileName) : base(fileName) { }
        protected override void Write(TextWriter w, string[] header, IEnumerable<string[]> rows)
        {
            string Cells(string tag, string[] r) => string.Concat(r.Select(v => "<" + tag + ">" + System.Net.WebUtility.HtmlEncode(v) + "</" + tag + ">"));
            w.WriteLine("<html><head><meta charset=\"utf-8\"></head><body><table border=\"1\">");
            w.WriteLine("<tr>" + Cells("th", header) + "</tr>");
            foreach (var r in rows) w.WriteLine("<tr>" + Cells("td", r) + "</tr>");
            w.WriteLine("</table></body></html>");
        }
    }

    /// <summary>A spreadsheet in the XML Spreadsheet 2003 format, which spreadsheet programs open as .xls.</summary>
    public class ExportXlsProvider : ExportFileProvider
    {
        public ExportXlsProvider(string fileName) : base(fileName) { }
        protected override void Write(TextWriter w, string[] header, IEnumerable<string[]> rows)
        {
            XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
            XElement Row(string[] r) => new XElement(ss + "Row", r.Select(v => new XElement(ss + "Cell", new XElement(ss + "Data", new XAttribute(ss + "Type", "String"), v))));
            new XDocument(new XProcessingInstruction("mso-application", "progid=\"Excel.Sheet\""),
                new XElement(ss + "Workbook", new XAttribute(XNamespace.Xmlns + "ss", ss),
                    new XElement(ss + "Worksheet", new XAttribute(ss + "Name", "Sheet1"),
                        new XElement(ss + "Table", Row(header), rows.Select(Row))))).Save(w);
        }
    }

    /// <summary>Each row as an element whose children are named after the columns.</summary>
    public class ExportXmlProvider : ExportFileProvider
    {
        public ExportXmlProvider(string fileName) : base(fileName) { }
        protected override void Write(TextWriter w, string[] header, IEnumerable<string[]> rows)
        {
            var names = header.Select((h, i) => XmlConvertName(h, i)).ToArray();
            new XElement("Rows", rows.Select(r => new XElement("Row", r.Select((v, i) => new XElement(names[i], v))))).Save(w);
        }
        static string XmlConvertName(string h, int i) => string.IsNullOrEmpty(h) ? "Column" + i : System.Xml.XmlConvert.EncodeLocalName(h);
    }
}

namespace DevExpress.XtraEditors.Filtering
{
    public enum ElementType { None, Property, Operation, Value, Group, AddCondition, NodeRemove }

    public class NodeEditableElement
    {
        internal NodeEditableElement(ElementType type, int start, string text) { ElementType = type; Start = start; Text = text; }
        public ElementType ElementType { get; }
        public string Text { get; }
        internal int Start { get; }
    }

    /// <summary>One condition of a filter text, "[Property] operation value", between And and Or.</summary>
    public class ClauseNode
    {
        static readonly System.Text.RegularExpressions.Regex Clause = new System.Text.RegularExpressions.Regex(
            @"(\[[^\]]+\])\s*(Is Not Null|Is Null|Not Like|Like|<>|<=|>=|=|<|>|Not In|In)\s*('[^']*'|\([^)]*\)|[^\s)]*)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        readonly FilterControl owner;
        internal ClauseNode(FilterControl owner, System.Text.RegularExpressions.Match m)
        {
            this.owner = owner;
            Elements = new List<NodeEditableElement>
            {
                new NodeEditableElement(ElementType.Property, m.Groups[1].Index, m.Groups[1].Value),
                new NodeEditableElement(ElementType.Operation, m.Groups[2].Index, m.Groups[2].Value),
                new NodeEditableElement(ElementType.Value, m.Groups[3].Index, m.Groups[3].Value),
            };
        }
        public List<NodeEditableElement> Elements { get; }

        /// <summary>Replaces an element of the condition in the filter text; a property name is put in brackets.</summary>
        public void ChangeElement(ElementType type, object value)
        {
            var e = Elements.FirstOrDefault(x => x.ElementType == type);
            if (e == null) return;
            string text = type == ElementType.Property ? "[" + value + "]" : Convert.ToString(value);
            owner.Text = owner.Text.Substring(0, e.Start) + text + owner.Text.Substring(e.Start + e.Text.Length);
        }

        internal static ClauseNode At(FilterControl owner, int position, out ElementType focused)
        {
            focused = ElementType.None;
            foreach (System.Text.RegularExpressions.Match m in Clause.Matches(owner.Text))
            {
                if (position < m.Index || position > m.Index + m.Length) continue;
                var node = new ClauseNode(owner, m);
                var hit = node.Elements.LastOrDefault(x => position >= x.Start);
                focused = hit?.ElementType ?? ElementType.Property;
                return node;
            }
            return null;
        }
    }

    public class PopupMenuShowingEventArgs : CancelEventArgs
    {
        public PopupMenuShowingEventArgs(ContextMenuStrip menu, ClauseNode node, ElementType focused) { Menu = menu; CurrentNode = node; FocusedElementType = focused; }
        public ContextMenuStrip Menu { get; }
        public ClauseNode CurrentNode { get; }
        public ElementType FocusedElementType { get; }
    }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    /// <summary>Edits a view's filter string in a text box.</summary>
    public class FilterControl : TextBox
    {
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public string FilterString { get => Text; set => Text = value; }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Right) return;
            var menu = new ContextMenuStrip();
            menu.Items.Add("Clear", null, (s, a) => Text = "");
            int position = GetCharIndexFromPosition(e.Location);
            var node = ClauseNode.At(this, position, out var focused);
            var args = new PopupMenuShowingEventArgs(menu, node, focused);
            PopupMenuShowing?.Invoke(this, args);
            if (!args.Cancel) menu.Show(this, e.Location);
        }
    }

    public class FilterControlEventArgs : EventArgs
    {
        public FilterControlEventArgs(FilterControl filterControl) { FilterControl = filterControl; }
        public FilterControl FilterControl { get; }
    }
    public delegate void FilterControlEventHandler(object sender, FilterControlEventArgs e);

    internal class FilterEditorForm : Form
    {
        public FilterControl FilterControl { get; } = new FilterControl { Dock = DockStyle.Top };
        public FilterEditorForm(ColumnView view)
        {
            Text = "Filter"; Size = new Size(400, 110);
            FilterControl.FilterString = view.ActiveFilterString;
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(FilterControl); Controls.Add(ok); AcceptButton = ok;
            FormClosed += (s, e) => { if (DialogResult == DialogResult.OK) view.ActiveFilterString = FilterControl.FilterString; FilterControl.Dispose(); };
        }
    }
}

namespace DevExpress.XtraGrid.Drawing
{
    public class ObjectInfoArgs
    {
        public Rectangle Bounds { get; set; }
    }

    public class GridFilterPanelInfoArgs
    {
        internal GridFilterPanelInfoArgs(FilterPanel panel)
        {
            CloseButtonInfo = new ObjectInfoArgs { Bounds = panel.Close.Bounds };
            ActiveButtonInfo = new ObjectInfoArgs { Bounds = panel.Active.Bounds };
        }
        public ObjectInfoArgs CloseButtonInfo { get; }
        public ObjectInfoArgs ActiveButtonInfo { get; }
    }

    internal class FilterPanel : Panel
    {
        internal readonly CheckBox Active = new CheckBox { Dock = DockStyle.Left, Width = 20, Checked = true };
        internal readonly Button Close = new Button { Dock = DockStyle.Right, Width = 22, Text = "x", FlatStyle = FlatStyle.Flat };
        readonly Label text = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true };
        Views.Base.ColumnView view;
        public FilterPanel()
        {
            Dock = DockStyle.Bottom; Height = 22; Visible = false;
            Controls.Add(text); Controls.Add(Active); Controls.Add(Close);
            Active.CheckedChanged += (s, e) => { if (view != null && view.ActiveFilterEnabled != Active.Checked) view.ActiveFilterEnabled = Active.Checked; };
            Close.Click += (s, e) => { if (view == null) return; foreach (var c in view.Columns) c.FilterInfoSilently(); view.ActiveFilterString = ""; };
        }
        internal void Show(Views.Base.ColumnView view, bool visible)
        {
            this.view = view; Visible = visible; text.Text = view.ActiveFilterString; Active.Checked = view.ActiveFilterEnabled;
            Active.Visible = Close.Visible = true;
        }
        internal void Apply(GridFilterPanelInfoArgs info)
        {
            Close.Visible = !info.CloseButtonInfo.Bounds.IsEmpty;
            Active.Visible = !info.ActiveButtonInfo.Bounds.IsEmpty;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Layout { internal class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Views.Layout.Events { internal class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Views.Layout.ViewInfo { internal class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Blending { internal class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Printing { internal class NamespaceMarker { } }
namespace DevExpress.XtraEditors.ViewInfo { internal class NamespaceMarker { } }
