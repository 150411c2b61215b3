using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using BaseMonitorWpfLibrary;
using BelnoRen.Printing;
using Valreren.Framework.Business.Interfaces;
using Valreren.Translation;

namespace BelnoRen.Views
{
    /// <summary>
    /// A picture that shows one grid, filling it, with the WPF picture buttons (reset, print, help,
    /// close) along its top right edge, as the alarm summary has them. Close, print and help go to
    /// the parent; reset clears the grid's sorting and filtering.
    /// </summary>
    public class GridPictureUCbase : PictureUCbase
    {
        private readonly FlashingGridBase m_Grid;

        protected GridPictureUCbase(FlashingGridBase grid, string initialName, bool isPermanent)
        {
            m_Grid = grid;
            MyUniqueName = initialName;
            AmIpermanent = isPermanent;
            Dock = DockStyle.Fill;
            BackColor = Color.FromArgb(236, 233, 216);
            Size = new Size(804, 574);

            grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grid.Location = new Point(0, 0);
            grid.Size = Size;

            int x = Width - 20;
            AddButton(VariousPictureButtonTypes.CLOSE, "Close this picture (and remove the split).\nWorks in split screen mode only.", ref x);
            AddButton(VariousPictureButtonTypes.HELP, "Open online help regarding this picture.", ref x);
            AddButton(VariousPictureButtonTypes.PRINT, "Open Print/Export preview for this picture.", ref x);
            AddButton(VariousPictureButtonTypes.DATAGRIDRESET, "Reset sorting/filtering.", ref x).Visible = false;
            Controls.Add(grid);

            grid.ChangeVariousPictureButtonEvent += OnChangeVariousPictureButtonEvent;
        }

        private ElementHost AddButton(VariousPictureButtonTypes type, string tooltip, ref int x)
        {
            var button = new VariousPictureButton { ThisButtonsType = type, ThisButtonsTooltip = Translator.Translate(tooltip) };
            button.VariousPictureButtonClicked += aVariousPictureButtonClicked;
            var host = new ElementHost
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Right,
                BackColor = Color.FromArgb(5, 34, 92),
                Location = new Point(x, 0),
                Size = new Size(18, 18),
                Child = button
            };
            x -= 19;
            Controls.Add(host);
            return host;
        }

        void OnChangeVariousPictureButtonEvent(object sender, VariousPictureButtonChange e)
        {
            ShowHideVariousPictureButton(e.ThisButtonsType, e.HideButton);
            OnChangeStatusChange(!e.HideButton);
        }

        void aVariousPictureButtonClicked(object sender, VariousPictureButtonEventArgs e)
        {
            bool handled = e.ThisButtonsType == VariousPictureButtonTypes.DATAGRIDRESET;
            if (handled)
                Reset();
            OnVariousPictureButtonClick(e.ThisButtonsType, handled);
        }

        public override void PrintMe()
        {
            m_Grid.PrintViaPreview("", false);
        }

        public override HeaderAndFooterPrinter.PrintExportResult PrintExportMe(PrintExportTargets printExportTarget, String destination, bool landscape, String now)
        {
            return m_Grid.PrintExportDirect(printExportTarget, destination, "", landscape, now);
        }

        public override String GetViewCaption()
        {
            return m_Grid.GetViewCaption();
        }

        public override void Reset()
        {
            m_Grid.ResetSortingAndFiltering();
        }

        public override void Close()
        {
            m_Grid.ChangeVariousPictureButtonEvent -= OnChangeVariousPictureButtonEvent;
            m_Grid.Close();
        }
    }

    /// <summary>
    /// The event log picture. Each second (with the monitor's alarm flash) the grid reads the
    /// events newer than it shows, of the first fetch choice (the newest 1000), and then goes to
    /// the newest event unless the user holds a row.
    /// </summary>
    public class RcEventLogViewUC : GridPictureUCbase
    {
        private readonly RcEventLogGrid m_EventLog;

        public RcEventLogViewUC(string initialName, bool isPermanent)
            : this(new RcEventLogGrid(), initialName, isPermanent)
        {
        }

        private RcEventLogViewUC(RcEventLogGrid grid, string initialName, bool isPermanent)
            : base(grid, initialName, isPermanent)
        {
            m_EventLog = grid;
        }

        public override void ConstructionFinished()
        {
            m_EventLog.LastActivityOnLoad();
        }

        public override void AlarmFlashInternal(Color flashColor)
        {
            if (m_EventLog.RefreshMe(m_EventLog.GetFetchChoiceEnum()[0]))
                m_EventLog.ManipulateRowSelection(false);
        }
    }

    /// <summary>
    /// The system devices picture.
    /// </summary>
    public class SystemItemsViewUC : GridPictureUCbase
    {
        public SystemItemsViewUC(string initialName, bool isPermanent)
            : base(new SystemItemsGrid(), initialName, isPermanent)
        {
        }
    }

    /// <summary>
    /// A container list picture: the container summary grid in the layout (columns, filter) that
    /// CurrentLayout names. A hidden one is only used to print, export or count.
    /// </summary>
    public class ContainerSummaryViewUC : GridPictureUCbase
    {
        private readonly ContainerSummaryGrid m_Grid;

        public ContainerSummaryViewUC(bool isTerminal, string initialName, bool isPermanent, bool isHidden)
            : this(new ContainerSummaryGrid(), isTerminal, initialName, isPermanent, isHidden)
        {
        }

        private ContainerSummaryViewUC(ContainerSummaryGrid grid, bool isTerminal, string initialName, bool isPermanent, bool isHidden)
            : base(grid, initialName, isPermanent)
        {
            m_Grid = grid;
            grid.InitContainerSummaryGrid(isTerminal, isHidden);
        }

        public BelnoRen.Settings.LayoutSetting CurrentLayout
        {
            get { return m_Grid.CurrentLayout; }
            set { m_Grid.CurrentLayout = value; }
        }

        public event EventHandler FilterStringChanged
        {
            add { m_Grid.FilterStringChanged += value; }
            remove { m_Grid.FilterStringChanged -= value; }
        }

        public string GetFilterString()
        {
            return m_Grid.GetFilterString();
        }

        public int GetFilteredRowCount(string filterString)
        {
            return m_Grid.GetFilteredRowCount(filterString);
        }

        public System.Collections.Generic.List<IReeferContainer> GetIDsOfAllContainersInList()
        {
            return m_Grid.GetIDsOfAllContainersInList();
        }

        public void MarkAsNew()
        {
            m_Grid.MarkAsNew();
        }

        public string CreateNewLayout()
        {
            return m_Grid.CreateNewLayout();
        }

        public override void ConstructionFinished()
        {
            m_Grid.LastActivityOnLoad();
        }

        /// <summary>
        /// The list stops reacting to selections; unless dontSave, its layout is kept as it is now.
        /// </summary>
        public void AboutToClose(bool dontSave)
        {
            m_Grid.AboutToClose();
            if (!dontSave)
                m_Grid.SaveLayout(false);
        }
    }
}
