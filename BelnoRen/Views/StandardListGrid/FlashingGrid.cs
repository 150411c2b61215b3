/*
 * Sets up a DevExpress grid control whose main view is the inherited m_gridView, and lays out its
 * columns from a list of ColumnSetupInfo entries. SetupColumns hides every column of the view,
 * then shows, sizes, captions, aligns and sorts only the listed ones, ordering them by their list
 * position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace BelnoRen.Views.StandardListGrid
{
    public class FlashingGrid : FlashingGridBase
    {
        public FlashingGrid() 
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FlashingGrid));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.Name = "FlashingGrid";
            this.ResumeLayout(false);
        }

        protected override void SetMainView()
        {
            // Makes the inherited m_gridView the view that ActiveGridControl displays.
            ActiveGridControl.MainView = m_gridView;
        }

        /// <summary>
        /// Columns not in the list stay hidden after this call.
        /// </summary>
        protected void SetupColumns(GridView view, List<ColumnSetupInfo> columnInfoList)
        {
            //first hide all columns
            foreach (DevExpress.XtraGrid.Columns.GridColumn col in view.Columns)
                col.Visible = false;

            foreach (ColumnSetupInfo columnInfo in columnInfoList)
            {
                if (columnInfo.Column != null)
                {
                    if (columnInfo.SortByDefault != DevExpress.Data.ColumnSortOrder.None)
                        columnInfo.Column.SortOrder = columnInfo.SortByDefault;

                    if (!columnInfo.KeepInvisible)
                        columnInfo.Column.VisibleIndex = columnInfoList.IndexOf(columnInfo);

                    columnInfo.Column.Width = columnInfo.Width;
                    columnInfo.Column.Caption = Valreren.Translation.Translator.Translate(columnInfo.Caption);
                    columnInfo.Column.AppearanceCell.TextOptions.HAlignment = columnInfo.Alignment;

                    if (columnInfo.SortByDefault != DevExpress.Data.ColumnSortOrder.None)
                        columnInfo.Column.SortOrder = columnInfo.SortByDefault;
                }
                else
                {
                    // A null column is logged with its list position and the grid's concrete type,
                    // then skipped, so the later entries are still applied.
                    Valreren.Framework.Utilities.TextLog.WriteUnpleasantLog(
                        "SetupColumns got null column at index " + columnInfoList.IndexOf(columnInfo) + ", " + this.GetType());
                }
            }

        }

        protected void SetupColumns(List<ColumnSetupInfo> columnInfoList)
        {
            SetupColumns(ActiveGridView, columnInfoList);
        }

        
    }
}
