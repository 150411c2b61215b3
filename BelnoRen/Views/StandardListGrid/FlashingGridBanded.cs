/*
 * Extends the flashing grid with a banded view whose column-customization form shows which band
 * each hidden column belongs to. While the form is open, each hidden column's caption gets its
 * band name in square brackets. Dragging a hidden column that belongs to a band gives the band
 * header a salmon drop hint. Dropping restores the header and refreshes the captions, and closing
 * the form strips every bracket suffix. The '[' character marks both decorations, so a caption
 * that already contains one is treated as decorated. Subclasses build bands and column layouts
 * with AddBand and SetupColumnsBanded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using ContainerPlanModel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
using BelnoRen.Views.ContainerPlanView;
using Valreren.Framework.Business;
using Valreren.Framework.Business.Interfaces;
using Valreren.Remoting.Configuration;
using Valreren.Translation;

namespace BelnoRen.Views.StandardListGrid
{
    public class FlashingGridBanded : FlashingGridBase
    {
        /// <summary>
        /// Set when a hidden column that belongs to a band starts dragging. It tells the drop
        /// handler to undo the header hint.
        /// </summary>
        private bool DragDropActive = false;
        private Form CustForm = null;

        /// <summary>
        /// Header appearance saved at drag start and put back at drop. These fields hold one band's
        /// values at a time.
        /// </summary>
        Color OldForeColor;
        Color OldBackColor;
        Color OldBackColor2;
        Color OldBorderColor;
        LinearGradientMode OldGradientMode;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FlashingGridBanded
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "FlashingGridBanded";
            this.ResumeLayout(false);
        }

        public FlashingGridBanded()
        {
        }

        /// <summary>
        /// Subscribes the three handlers that Close removes after the base close.
        /// </summary>
        protected override void SetMainView()
        {
            ActiveGridControl.MainView = m_bandedGridView;

            m_bandedGridView.ShowCustomizationForm += m_bandedGridView_ShowCustomizationForm;
            m_bandedGridView.DragObjectDrop += m_bandedGridView_DragObjectDrop;
            m_bandedGridView.DragObjectStart += m_bandedGridView_DragObjectStart;
        }

        public override void Close()
        {
            base.Close();
            m_bandedGridView.ShowCustomizationForm -= m_bandedGridView_ShowCustomizationForm;
            m_bandedGridView.DragObjectDrop -= m_bandedGridView_DragObjectDrop;
            m_bandedGridView.DragObjectStart -= m_bandedGridView_DragObjectStart;
        }

        void m_bandedGridView_DragObjectStart(object sender, DevExpress.XtraGrid.Views.Base.DragObjectStartEventArgs e)
        {
            if (e.DragObject is BandedGridColumn)
            {
                BandedGridColumn bc = (BandedGridColumn)e.DragObject;
                // Only columns that have an owner band and are not among the view's visible
                // columns get the drop hint.
                if ((bc.OwnerBand != null) && (!bc.View.VisibleColumns.Contains(bc)))
                {
                    DragDropActive = true;
                    // The '[' check stops the hint from being appended twice and stops the saved
                    // colors from being overwritten with the salmon ones.
                    if (bc.OwnerBand.Caption.IndexOf('[') < 0)
                    {
                        bc.OwnerBand.Caption += " [DROP HERE!]";
                        OldForeColor = bc.OwnerBand.AppearanceHeader.ForeColor;
                        OldBackColor = bc.OwnerBand.AppearanceHeader.BackColor;
                        OldBackColor2 = bc.OwnerBand.AppearanceHeader.BackColor2;
                        OldBorderColor = bc.OwnerBand.AppearanceHeader.BorderColor;
                        OldGradientMode = bc.OwnerBand.AppearanceHeader.GradientMode;
                        bc.OwnerBand.AppearanceHeader.ForeColor = Color.Black;
                        bc.OwnerBand.AppearanceHeader.BackColor = Color.LightSalmon;
                        bc.OwnerBand.AppearanceHeader.BackColor2 = Color.Salmon;
                        bc.OwnerBand.AppearanceHeader.BorderColor = Color.LightSalmon;
                        bc.OwnerBand.AppearanceHeader.GradientMode = LinearGradientMode.Vertical;
                    }
                }
            }
        }

        void m_bandedGridView_DragObjectDrop(object sender, DevExpress.XtraGrid.Views.Base.DragObjectDropEventArgs e)
        {
            if (e.DragObject is DevExpress.XtraGrid.Views.BandedGrid.GridBand)
            {
                var band = e.DragObject as GridBand;
                // Dropping a band that is not really visible makes every column in it visible.
                if (!band.ReallyVisible)
                    foreach (BandedGridColumn item in band.Columns)
                        item.Visible = true;
            }
                
            if (e.DragObject is BandedGridColumn)
            {
                BandedGridColumn bc = (BandedGridColumn)e.DragObject;
                if (DragDropActive)
                {
                    if ((bc != null) && (bc.OwnerBand != null))
                    {
                        // Cuts the caption from the space before '['. Example: "Temperatures [DROP
                        // HERE!]" has '[' at index 13, so Remove(12) leaves "Temperatures". A
                        // caption whose '[' is at index 0 is left unchanged.
                        int index = bc.OwnerBand.Caption.IndexOf('[');
                        if (index > 0)
                        {
                            bc.OwnerBand.Caption = bc.OwnerBand.Caption.Remove(index - 1);
                            bc.OwnerBand.AppearanceHeader.ForeColor = OldForeColor;
                            bc.OwnerBand.AppearanceHeader.BackColor = OldBackColor;
                            bc.OwnerBand.AppearanceHeader.BackColor2 = OldBackColor2;
                            bc.OwnerBand.AppearanceHeader.BorderColor = OldBorderColor;
                            bc.OwnerBand.AppearanceHeader.GradientMode = OldGradientMode;
                        }
                    }
                }
                // Runs on every column drop, with or without a hint, so the captions match the new
                // visibility.
                UpdateColumnNames();
            }
        }

        void m_bandedGridView_ShowCustomizationForm(object sender, EventArgs e)
        {
            // Switches the grid to skin style while the form is open; FormClosed resets it.
            m_bandedGridView.GridControl.LookAndFeel.SetStyle(DevExpress.LookAndFeel.LookAndFeelStyle.Skin, false, false);
            CustForm = m_bandedGridView.CustomizationForm;
            CustForm.FormClosed += new FormClosedEventHandler(CustForm_FormClosed);
            UpdateColumnNames();
        }

        void CustForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removing with a new delegate works because delegate equality compares the target and
            // the method.
            CustForm.FormClosed -= new FormClosedEventHandler(CustForm_FormClosed);
            // Strips any bracket suffix from every column, because the captions go back to plain
            // form once the form closes.
            foreach (BandedGridColumn c in m_bandedGridView.Columns) 
            {
                int index = c.Caption.IndexOf('[');
                if (index > 0)
                    c.Caption = c.Caption.Remove(index - 1);
            }
            m_bandedGridView.GridControl.LookAndFeel.Reset();
            CustForm = null;
        }

        private void UpdateColumnNames()
        {
            // Does nothing unless the customization form is open.
            if (CustForm != null)
            {
                foreach (BandedGridColumn c in m_bandedGridView.Columns)
                {
                    // A hidden column with a band gets " [Band]" once. For example, "Setpoint" in
                    // band "Reefer" becomes "Setpoint [Reefer]". Visible columns lose any suffix,
                    // and each change repaints the form.
                    if ((c.VisibleIndex < 0) && (c.OwnerBand != null))
                    {
                        if (c.Caption.IndexOf('[') < 0)
                        {
                            c.Caption += " [" + c.OwnerBand.Caption + "]";
                            CustForm.Invalidate(true);
                        }
                    }
                    else
                    {
                        int index = c.Caption.IndexOf('[');
                        if (index > 0)
                        {
                            c.Caption = c.Caption.Remove(index - 1);
                            CustForm.Invalidate(true);
                        }
                    }
                }
            }
        }

        protected void AddBand(string name, string caption, Color backColor)
        {
            // ActiveGridView must be a BandedGridView. Otherwise view is null and the next line
            // throws.
            var view = ActiveGridView as DevExpress.XtraGrid.Views.BandedGrid.BandedGridView;

            var gb = view.Bands.AddBand(name);
            gb.Name = name;
            gb.Caption = caption;
        }

        protected void SetupColumnsBanded(GridBand band, List<ColumnSetupInfoBanded> columnInfoList, bool bandVisible)
        {
            // Every column in the band starts out visible; each listed column then gets its own
            // visibility from the list.
            foreach (GridColumn c in band.Columns)
                c.Visible = true;

            foreach (ColumnSetupInfoBanded colInfo in columnInfoList)
            {
                if (colInfo.Column != null)
                {
                    // Each column moves to its position in the list, so the list order becomes the
                    // column order within the band.
                    band.Columns.MoveTo(columnInfoList.IndexOf(colInfo), colInfo.Column);
                    colInfo.Column.Width = colInfo.Width;
                    colInfo.Column.Caption = Translator.Translate(colInfo.Caption);
                    colInfo.Column.Visible = colInfo.Visible;
                }
                else
                    throw new ArgumentException("colInfo.Column was 'null' for band: " + band.Name);
            }
            band.Visible = bandVisible;
        }

    }
}
