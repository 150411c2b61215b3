/*
 * Builds an alarm summary picture: an AlarmSummaryGrid filling the control, with six WPF picture
 * buttons hosted in ElementHost controls along its top-right edge. Construction sets the grid's
 * container-only and system-only filters, picks a translated caption, wires every button's click
 * to one handler and subscribes to the grid's requests to show or hide buttons. Acknowledge and
 * reset clicks act on the grid here, while print, help and close clicks are passed on through the
 * base class. Close detaches every handler before closing the grid.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Valreren.Framework.Business.Interfaces;
using BaseMonitorWpfLibrary;
using BelnoRen.Printing;
using Valreren.Translation;

namespace BelnoRen.Views
{
    public class AlarmSummaryViewUC : PictureUCbase
    {
        #region membervariables
        /// <summary>
        /// The grid does the alarm work; this control mainly routes button clicks and base-class
        /// calls to it.
        /// </summary>
        private AlarmSummaryGrid m_alarmSummaryGrid;
        private System.Windows.Forms.Integration.ElementHost elementHostAckAllButton;
        private BaseMonitorWpfLibrary.VariousPictureButton butAckAll;
        private System.Windows.Forms.Integration.ElementHost elementHostPrintButton;
        private BaseMonitorWpfLibrary.VariousPictureButton butPrint;
        private System.Windows.Forms.Integration.ElementHost elementHostHelpButton;
        private BaseMonitorWpfLibrary.VariousPictureButton butHelp;
        private System.Windows.Forms.Integration.ElementHost elementHostCloseButton;
        private BaseMonitorWpfLibrary.VariousPictureButton butClose;
        private System.Windows.Forms.Integration.ElementHost elementHostAckSomeButton;
        private BaseMonitorWpfLibrary.VariousPictureButton butAckSome;
        private System.Windows.Forms.Integration.ElementHost elementHostResetButton;
        private BaseMonitorWpfLibrary.VariousPictureButton butReset;
        private IContainer components = null;
        #endregion

        /// <summary>
        /// Default view: the unfiltered summary, not permanent, named AlarmSummaryViewUC.
        /// </summary>
        public AlarmSummaryViewUC()
        {
            InitAlarmSummaryViewUC("AlarmSummaryViewUC", false, false, false);
        }

        public AlarmSummaryViewUC(String initialName, bool isPermanent, bool containerAlarmsOnly, bool systemAlarmsOnly)
        {
            InitAlarmSummaryViewUC(initialName, isPermanent, containerAlarmsOnly, systemAlarmsOnly);
        }

        private void InitAlarmSummaryViewUC(String initialName, bool isPermanent, bool containerAlarmsOnly, bool systemAlarmsOnly)
        {
            // InitializeComponent must run first because it creates the grid and buttons that
            // every later line dereferences.
            InitializeComponent();
            MyUniqueName = initialName;
            AmIpermanent = isPermanent;
            Dock = DockStyle.Fill;
            BackColor = System.Drawing.Color.FromArgb(236, 233, 216);

            m_alarmSummaryGrid.ContainerAlarmsOnly = containerAlarmsOnly;
            m_alarmSummaryGrid.SystemAlarmsOnly = systemAlarmsOnly;
            // The container flag wins when both are set: containerAlarmsOnly = true and
            // systemAlarmsOnly = true gives the Container Alarm Summary caption, though both
            // filters are still passed to the grid.
            if (containerAlarmsOnly)
                m_alarmSummaryGrid.SetViewCaption(Translator.Translate("Container Alarm Summary"));
            else if (systemAlarmsOnly)
                m_alarmSummaryGrid.SetViewCaption(Translator.Translate("System Alarm Summary"));
            else
                m_alarmSummaryGrid.SetViewCaption(Translator.Translate("Alarm Summary"));

            // Init buttons
            butClose.ThisButtonsType = VariousPictureButtonTypes.CLOSE;
            butClose.ThisButtonsTooltip = Translator.Translate("Close this picture (and remove the split).\nWorks in split screen mode only.");
            // All six buttons share aVariousPictureButtonClicked, which tells them apart by the
            // ThisButtonsType set just above, so a button needs both its type and this handler to
            // work.
            butClose.VariousPictureButtonClicked += aVariousPictureButtonClicked;
            butHelp.ThisButtonsType = VariousPictureButtonTypes.HELP;
            butHelp.ThisButtonsTooltip = Translator.Translate("Open online help regarding this picture.");
            butHelp.VariousPictureButtonClicked += aVariousPictureButtonClicked;
            butPrint.ThisButtonsType = VariousPictureButtonTypes.PRINT;
            butPrint.ThisButtonsTooltip = Translator.Translate("Open Print/Export preview for this picture.");
            butPrint.VariousPictureButtonClicked += aVariousPictureButtonClicked;
            butAckSome.ThisButtonsType = VariousPictureButtonTypes.SOMEALARMACK;
            butAckSome.ThisButtonsTooltip = Translator.Translate("Acknowledge selected alarm(s) (if any).");
            butAckSome.VariousPictureButtonClicked += aVariousPictureButtonClicked;
            butAckAll.ThisButtonsType = VariousPictureButtonTypes.ALLALARMACK;
            butAckAll.ThisButtonsTooltip = Translator.Translate("Acknowledge all alarm(s) (if any).");
            butAckAll.VariousPictureButtonClicked += aVariousPictureButtonClicked;
            butReset.ThisButtonsType = VariousPictureButtonTypes.DATAGRIDRESET;
            butReset.ThisButtonsTooltip = Translator.Translate("Reset sorting/filtering.");
            butReset.VariousPictureButtonClicked += aVariousPictureButtonClicked;

            // Lets the grid show or hide buttons through OnChangeVariousPictureButtonEvent; the
            // reset button's host starts hidden, and this handler is the only path in this control
            // that changes button visibility.
            m_alarmSummaryGrid.ChangeVariousPictureButtonEvent += OnChangeVariousPictureButtonEvent;
        }

        public override void Close()
        {
            // Handlers are removed before the grid is closed, so neither the grid nor the buttons
            // call into this view while it is being torn down.
            m_alarmSummaryGrid.ChangeVariousPictureButtonEvent -= OnChangeVariousPictureButtonEvent;
            butReset.VariousPictureButtonClicked -= aVariousPictureButtonClicked;
            butAckAll.VariousPictureButtonClicked -= aVariousPictureButtonClicked;
            butAckSome.VariousPictureButtonClicked -= aVariousPictureButtonClicked;
            butPrint.VariousPictureButtonClicked -= aVariousPictureButtonClicked;
            butHelp.VariousPictureButtonClicked -= aVariousPictureButtonClicked;
            butClose.VariousPictureButtonClicked -= aVariousPictureButtonClicked;
            m_alarmSummaryGrid.Close();
        }

        void OnChangeVariousPictureButtonEvent(object sender, VariousPictureButtonChange e)
        {
            // The same flag drives both calls: a hidden button reports false to
            // OnChangeStatusChange, and a shown one reports true.
            ShowHideVariousPictureButton(e.ThisButtonsType, e.HideButton);
            OnChangeStatusChange(!e.HideButton);
        }

        public override void PrintMe()
        {
            m_alarmSummaryGrid.PrintViaPreview("", false);
        }

        public override HeaderAndFooterPrinter.PrintExportResult PrintExportMe(PrintExportTargets printExportTarget,
                                                                               String destination, bool landscape,
                                                                               String now)
        {
            return m_alarmSummaryGrid.PrintExportDirect(printExportTarget, destination, "", landscape, now);
        }

        public override String GetViewCaption()
        {
            return m_alarmSummaryGrid.GetViewCaption();
        }

        public override void ConstructionFinished()
        {
            // The grid's load-time work runs once the view reports that construction has finished,
            // not in the constructor.
            m_alarmSummaryGrid.LastActivityOnLoad();
        }

        void aVariousPictureButtonClicked(object sender, VariousPictureButtonEventArgs e)
        {
            // forwardClick is true only for CLOSE, PRINT and HELP, which are left to the base
            // class; the acknowledge and reset types act on the grid here.
            bool forwardClick = false;
            switch (e.ThisButtonsType)
            {
                case VariousPictureButtonTypes.CLOSE:
                    forwardClick = true;
                    break;
                case VariousPictureButtonTypes.PRINT:
                    forwardClick = true;
                    break;
                case VariousPictureButtonTypes.HELP:
                    forwardClick = true;
                    break;
                // MINIMIZE is accepted but does nothing here and is not marked for forwarding.
                case VariousPictureButtonTypes.MINIMIZE:
                    break;
                case VariousPictureButtonTypes.SOMEALARMACK:
                    m_alarmSummaryGrid.AckSelectedAlarms();
                    break;
                case VariousPictureButtonTypes.ALLALARMACK:
                    m_alarmSummaryGrid.AckAllAlarms();
                    break;
                case VariousPictureButtonTypes.DATAGRIDRESET:
                    Reset();
                    break;
                default:
                    // Any button type not listed throws, so a new button type added to this view
                    // also needs a case here.
                    throw new ArgumentOutOfRangeException();
            }
            // Every click that gets past the switch is reported, with the flag set to the inverse
            // of forwardClick: true after SOMEALARMACK, false after PRINT.
            OnVariousPictureButtonClick(e.ThisButtonsType, !forwardClick);
        }

        /// <summary>
        /// Reset only clears the grid's sorting and filtering, and the reset button and base-class
        /// callers both reach this same code.
        /// </summary>
        public override void Reset() { m_alarmSummaryGrid.ResetSortingAndFiltering(); }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never creates components, so it stays null here and base.Dispose
            // is what releases the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_alarmSummaryGrid = new BelnoRen.Views.AlarmSummaryGrid();
            this.elementHostAckAllButton = new System.Windows.Forms.Integration.ElementHost();
            this.butAckAll = new BaseMonitorWpfLibrary.VariousPictureButton();
            this.elementHostPrintButton = new System.Windows.Forms.Integration.ElementHost();
            this.butPrint = new BaseMonitorWpfLibrary.VariousPictureButton();
            this.elementHostHelpButton = new System.Windows.Forms.Integration.ElementHost();
            this.butHelp = new BaseMonitorWpfLibrary.VariousPictureButton();
            this.elementHostCloseButton = new System.Windows.Forms.Integration.ElementHost();
            this.butClose = new BaseMonitorWpfLibrary.VariousPictureButton();
            this.elementHostAckSomeButton = new System.Windows.Forms.Integration.ElementHost();
            this.butAckSome = new BaseMonitorWpfLibrary.VariousPictureButton();
            this.elementHostResetButton = new System.Windows.Forms.Integration.ElementHost();
            this.butReset = new BaseMonitorWpfLibrary.VariousPictureButton();
            this.SuspendLayout();
            // 
            // m_alarmSummaryGrid
            // 
            this.m_alarmSummaryGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_alarmSummaryGrid.CurrentLayout = null;
            this.m_alarmSummaryGrid.DataSource = null;
            this.m_alarmSummaryGrid.Location = new System.Drawing.Point(0, 0);
            this.m_alarmSummaryGrid.Name = "m_alarmSummaryGrid";
            this.m_alarmSummaryGrid.Size = new System.Drawing.Size(804, 574);
            this.m_alarmSummaryGrid.TabIndex = 6;
            // 
            // elementHostAckAllButton
            // 
            this.elementHostAckAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.elementHostAckAllButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(34)))), ((int)(((byte)(92)))));
            this.elementHostAckAllButton.Location = new System.Drawing.Point(727, 0);
            this.elementHostAckAllButton.Name = "elementHostAckAllButton";
            this.elementHostAckAllButton.Size = new System.Drawing.Size(18, 18);
            this.elementHostAckAllButton.TabIndex = 24;
            this.elementHostAckAllButton.Text = "elementHost1";
            this.elementHostAckAllButton.Child = this.butAckAll;
            // 
            // elementHostPrintButton
            // 
            this.elementHostPrintButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.elementHostPrintButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(34)))), ((int)(((byte)(92)))));
            this.elementHostPrintButton.Location = new System.Drawing.Point(746, 0);
            this.elementHostPrintButton.Name = "elementHostPrintButton";
            this.elementHostPrintButton.Size = new System.Drawing.Size(18, 18);
            this.elementHostPrintButton.TabIndex = 23;
            this.elementHostPrintButton.Text = "elementHost1";
            this.elementHostPrintButton.Child = this.butPrint;
            // 
            // elementHostHelpButton
            // 
            this.elementHostHelpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.elementHostHelpButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(34)))), ((int)(((byte)(92)))));
            this.elementHostHelpButton.Location = new System.Drawing.Point(765, 0);
            this.elementHostHelpButton.Name = "elementHostHelpButton";
            this.elementHostHelpButton.Size = new System.Drawing.Size(18, 18);
            this.elementHostHelpButton.TabIndex = 22;
            this.elementHostHelpButton.Text = "elementHost1";
            this.elementHostHelpButton.Child = this.butHelp;
            // 
            // elementHostCloseButton
            // 
            this.elementHostCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.elementHostCloseButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(34)))), ((int)(((byte)(92)))));
            this.elementHostCloseButton.Location = new System.Drawing.Point(784, 0);
            this.elementHostCloseButton.Name = "elementHostCloseButton";
            this.elementHostCloseButton.Size = new System.Drawing.Size(18, 18);
            this.elementHostCloseButton.TabIndex = 21;
            this.elementHostCloseButton.Text = "elementHost1";
            this.elementHostCloseButton.Child = this.butClose;
            // 
            // elementHostAckSomeButton
            // 
            this.elementHostAckSomeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.elementHostAckSomeButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(34)))), ((int)(((byte)(92)))));
            this.elementHostAckSomeButton.Location = new System.Drawing.Point(708, 0);
            this.elementHostAckSomeButton.Name = "elementHostAckSomeButton";
            this.elementHostAckSomeButton.Size = new System.Drawing.Size(18, 18);
            this.elementHostAckSomeButton.TabIndex = 25;
            this.elementHostAckSomeButton.Text = "elementHost1";
            this.elementHostAckSomeButton.Child = this.butAckSome;
            // 
            // elementHostResetButton
            // 
            this.elementHostResetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.elementHostResetButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(34)))), ((int)(((byte)(92)))));
            this.elementHostResetButton.Location = new System.Drawing.Point(689, 0);
            this.elementHostResetButton.Name = "elementHostResetButton";
            this.elementHostResetButton.Size = new System.Drawing.Size(18, 18);
            this.elementHostResetButton.TabIndex = 26;
            this.elementHostResetButton.Text = "elementHost1";
            this.elementHostResetButton.Child = this.butReset;
            this.elementHostResetButton.Visible = false;
            // 
            // AlarmSummaryViewUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.elementHostResetButton);
            this.Controls.Add(this.elementHostAckSomeButton);
            this.Controls.Add(this.elementHostAckAllButton);
            this.Controls.Add(this.elementHostPrintButton);
            this.Controls.Add(this.elementHostHelpButton);
            this.Controls.Add(this.elementHostCloseButton);
            this.Controls.Add(this.m_alarmSummaryGrid);
            this.Name = "AlarmSummaryViewUC";
            this.Size = new System.Drawing.Size(804, 574);
            this.ResumeLayout(false);

        }

        #endregion


    }
}
