/*
 * Shows one reefer container's details in either a large or a compact layout, both driven by one
 * shared logical view built from broker objects that the controller supplies. The constructor
 * builds that logical view first, then both layouts, and starts with only the large one visible. A
 * minimize/restore button swaps the two layouts and raises ContainerDetailsResized with the height
 * the host should give this control. The help button picks its topic by the layout on show, and
 * alarm flashes go to both layouts whether visible or not.
 */
namespace BelnoRen.Views.ContainerDetails2
{
    using System;
    using System.Collections;
    using System.Windows.Forms;
    using BaseMonitorWpfLibrary;
    using Valreren.Framework.Business.Interfaces;
    using Valreren.Framework.Business.IBroker;
    using Valreren.ModelViewController;
    using Valreren.Translation;

    /// <summary>
    /// Defines regular the device's details
    /// </summary>
    public class ContainerDetailsUC : UserControl
    {
        /// <summary>
        /// Member which defines the details container
        /// </summary>
        private readonly ContainerDetailsLargeUC m_ContainerDetailsLargeUC;
        /// <summary>
        /// Compact layout, created hidden and shown only while minimized.
        /// </summary>
        private readonly ContainerDetailsSmallUC m_ContainerDetailsSmallUC;
        private readonly IMVCController m_Controller;

        private IStatistics m_statistics;

        // The reefer Container to be displayed
        private IReeferContainer m_Container;

        /// <summary>
        /// Built once in the constructor and handed to both layouts, so they share the same
        /// container, statistics and event log objects.
        /// </summary>
        private ContainerDetailsLogicalView m_LogicalView;

        private readonly BaseMonitor m_BaseMonitor;

        /// <summary>Stores the Reefer Container demomode flag</summary>
        private readonly bool m_DemoMode;

        private System.Windows.Forms.Integration.ElementHost elementHostMinRestButton;
        private MinimizeRestoreButton minimizeRestoreButton1;
        private System.Windows.Forms.Integration.ElementHost elementHostPrintButton;
        private VariousPictureButton butPrint;
        private System.Windows.Forms.Integration.ElementHost elementHostHelpButton;
        private VariousPictureButton butHelp;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public ContainerDetailsUC(IReeferContainer container, BaseMonitor baseMon, bool demoMode, bool remoteOperationsEnabled, IMVCController iMVCController)
        {
            // Must run first, because the constructor then uses minimizeRestoreButton1 and
            // elementHostMinRestButton, which are created there.
            this.InitializeComponent();
            this.m_Container = container;
            this.m_BaseMonitor = baseMon;
            this.m_DemoMode = demoMode;
            this.m_Controller = iMVCController;

            // Takes the first statistics object from the broker's list; the cast and index 0
            // assume the returned collection implements IList and holds at least one item.
            this.m_statistics = (IStatistics)((IList)m_Controller.GetBrokerObjects<IStatisticsBroker, IStatistics>())[0];
            // Get broker and get store's objects
            var systemSettings = (ISystemSettings)((IList)m_Controller.GetBrokerObjects<ISystemSettingsBroker, ISystemSettings>())[0];
            var rcEventLogBroker = m_Controller.GetBroker<IRcEventLogBroker, IRcEventLog>();
            var containerBroker = m_Controller.GetBroker<IReeferContainerBroker, IReeferContainer>();
            // Same first-item rule as for statistics, here for the event log object passed to the
            // logical view.
            var rcEventLog = (IRcEventLog)((IList)m_Controller.GetBrokerObjects<IRcEventLogBroker, IRcEventLog>())[0];

            this.m_LogicalView = new ContainerDetailsLogicalView(this.m_Container, m_statistics, systemSettings,
                rcEventLogBroker, containerBroker, this.m_BaseMonitor, this.m_DemoMode, remoteOperationsEnabled, rcEventLog);

            // ********  BIG PART  **********
            //
            m_ContainerDetailsLargeUC =
                new ContainerDetailsLargeUC(container, baseMon, iMVCController, this.m_LogicalView) { Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right), Top = 6, Left = 0 }; 
            // The Top offsets of 6 and 3 are added back to each layout's height whenever a resize
            // is requested.
            m_ContainerDetailsSmallUC =
                new ContainerDetailsSmallUC(container, baseMon, iMVCController, this.m_LogicalView) { Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right), Top = 3, Left = 0, Visible = false }; 

            Controls.Add(m_ContainerDetailsLargeUC);
            Controls.Add(m_ContainerDetailsSmallUC);

            // Up marks the large layout as showing; the click handler reads this direction to
            // decide which way to switch.
            minimizeRestoreButton1.ActualPointingDirection = PointingDirections.Up;
            minimizeRestoreButton1.MinimizeRestoreButtonClicked += minimizeRestoreButton1_MinimizeRestoreButtonClicked;
            // Keeps the minimize/restore host above the two layouts it overlaps at the top right.
            elementHostMinRestButton.BringToFront();
        }
        private void ContainerDetailsUC_Load(object sender, EventArgs e)
        {
            // Gives subscribers the initial height on load, e.g. a large layout 250 high yields
            // 256; with no subscribers nothing is raised.
            if (ContainerDetailsResized != null) ContainerDetailsResized(this, new ContainerDetailsResizeEventArgs(m_ContainerDetailsLargeUC.Height + 6));

            butHelp.ThisButtonsType = VariousPictureButtonTypes.help;
            butHelp.ThisButtonsTooltip = Translator.Translate("Open online help regarding this picture.");
            butHelp.VariousPictureButtonClicked += aVariousPictureButtonClicked;

            butPrint.ThisButtonsType = VariousPictureButtonTypes.printPreview;
            butPrint.ThisButtonsTooltip = Translator.Translate("Open Print/Export preview for this picture.");
            butPrint.VariousPictureButtonClicked += aVariousPictureButtonClicked;
        }
        private void aVariousPictureButtonClicked(object sender, VariousPictureButtonEventArgs e)
        {
            // Every picture-button click is first reported to the base monitor with this control's
            // full type name.
            m_BaseMonitor.SomeElementClicked(GetType().ToString());
            switch (e.ThisButtonsType)
            {
                case VariousPictureButtonTypes.printPreview:
                    MessageBox.Show(Translator.Translate("Not implemented yet"));
                    break;
                case VariousPictureButtonTypes.help:
                    // The compact layout always uses the fixed topic, while the large layout
                    // chooses its own topic.
                    if (m_ContainerDetailsSmallUC.Visible) BaseMonitor.Instance.HelpButtonAction("ContainerDetails");
                    else BaseMonitor.Instance.HelpButtonAction(m_ContainerDetailsLargeUC.DecideOnlineHelp());
                    break;
                case VariousPictureButtonTypes.restore:
                    break;
                default:
                    // Button types other than the three listed throw.
                    throw new ArgumentOutOfRangeException();
            }
        }
        /// <summary>
        /// open and close the Container Details LCD
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void minimizeRestoreButton1_MinimizeRestoreButtonClicked(object sender, MinimizeRestoreButtonEventArgs e)
        {
            m_BaseMonitor.SomeElementClicked(GetType().ToString());
            // Up means the large layout is showing; the handler flips the direction by writing it
            // back into the event args.
            if (e.PointingDirection == PointingDirections.Up)
            {
                // ************ SET TO SMALL **************
                //
                e.PointingDirection = PointingDirections.Down;
                m_ContainerDetailsLargeUC.Visible = false;
                m_ContainerDetailsSmallUC.Visible = true;
                // Help and print hosts are hidden in compact mode.
                elementHostHelpButton.Visible = false;
                elementHostPrintButton.Visible = false;
                if (ContainerDetailsResized != null) ContainerDetailsResized(this, new ContainerDetailsResizeEventArgs(m_ContainerDetailsSmallUC.Height + 3));
            }
            else
            {
                // ************ SET TO BIG **************
                //
                e.PointingDirection = PointingDirections.Up;
                m_ContainerDetailsLargeUC.Visible = true;
                m_ContainerDetailsSmallUC.Visible = false;
                // Restoring shows the help host again; the print host is left as it is.
                elementHostHelpButton.Visible = true;
                if (ContainerDetailsResized != null) ContainerDetailsResized(this, new ContainerDetailsResizeEventArgs(m_ContainerDetailsLargeUC.Height + 6));
            }
        }
        /// <summary>
        /// Subscribers receive the height in pixels this control needs for the layout now showing.
        /// </summary>
        public event EventHandler<ContainerDetailsResizeEventArgs> ContainerDetailsResized;
        /// <summary>
        /// Forwards the flash color to both layouts, so the hidden one is updated too.
        /// </summary>
        public void AlarmFlashInternal(System.Drawing.Color flashColor)
        {
            m_ContainerDetailsLargeUC.AlarmFlashInternal(flashColor);
            m_ContainerDetailsSmallUC.AlarmFlashInternal(flashColor);
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on explicit disposal and when it exists; the
            // base call then disposes the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places three 18 by 18 hosts anchored top-right at x 833, 852 and 871 for print, help and
        /// minimize/restore in an 892 wide control, with print hidden from the start.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHostMinRestButton = new System.Windows.Forms.Integration.ElementHost();
            this.minimizeRestoreButton1 = new BaseMonitorWpfLibrary.MinimizeRestoreButton();
            this.elementHostPrintButton = new System.Windows.Forms.Integration.ElementHost();
            this.butPrint = new BaseMonitorWpfLibrary.VariousPictureButton();
            this.elementHostHelpButton = new System.Windows.Forms.Integration.ElementHost();
            this.butHelp = new BaseMonitorWpfLibrary.VariousPictureButton();
            this.SuspendLayout();
            // 
            // elementHostMinRestButton
            // 
            this.elementHostMinRestButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.elementHostMinRestButton.Location = new System.Drawing.Point(871, 7);
            this.elementHostMinRestButton.Name = "elementHostMinRestButton";
            this.elementHostMinRestButton.Size = new System.Drawing.Size(18, 18);
            this.elementHostMinRestButton.TabIndex = 0;
            this.elementHostMinRestButton.Text = "elementHost1";
            this.elementHostMinRestButton.Child = this.minimizeRestoreButton1;
            // 
            // elementHostPrintButton
            // 
            this.elementHostPrintButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.elementHostPrintButton.BackColor = System.Drawing.Color.FromArgb(5, 34, 92);
            this.elementHostPrintButton.Location = new System.Drawing.Point(833, 7);
            this.elementHostPrintButton.Name = "elementHostPrintButton";
            this.elementHostPrintButton.Size = new System.Drawing.Size(18, 18);
            this.elementHostPrintButton.TabIndex = 25;
            this.elementHostPrintButton.Text = "elementHost1";
            this.elementHostPrintButton.Visible = false;
            this.elementHostPrintButton.Child = this.butPrint;
            // 
            // elementHostHelpButton
            // 
            this.elementHostHelpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.elementHostHelpButton.BackColor = System.Drawing.Color.FromArgb(5, 34, 92);
            this.elementHostHelpButton.Location = new System.Drawing.Point(852, 7);
            this.elementHostHelpButton.Name = "elementHostHelpButton";
            this.elementHostHelpButton.Size = new System.Drawing.Size(18, 18);
            this.elementHostHelpButton.TabIndex = 24;
            this.elementHostHelpButton.Text = "elementHost1";
            this.elementHostHelpButton.Child = this.butHelp;
            // 
            // ContainerDetailsUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.elementHostPrintButton);
            this.Controls.Add(this.elementHostHelpButton);
            this.Controls.Add(this.elementHostMinRestButton);
            this.Name = "ContainerDetailsUC";
            this.Size = new System.Drawing.Size(892, 269);
            this.Load += new System.EventHandler(this.ContainerDetailsUC_Load);
            this.ResumeLayout(false);
        }
    }
    /// <summary>
    /// Carries the desired height from this control to its ContainerDetailsResized subscribers; the
    /// height can be changed after construction.
    /// </summary>
    public class ContainerDetailsResizeEventArgs : EventArgs
    {
        private int height;
        public int DesiredHeight { get { return height; } set { height = value; } }
        public ContainerDetailsResizeEventArgs(int initHeight)
        {
            DesiredHeight = initHeight;
        }
    }
}
