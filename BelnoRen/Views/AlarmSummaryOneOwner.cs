/*
 * Shows the alarms of one owner in a grid and lets the user acknowledge the selected alarms or all
 * of them. The constructor builds the controls, hands the owner to the grid's controller, then
 * sets the captions. The grid asks the form for the current user through its UserRequired event.
 * Closing is cancelled during a parent or owner shutdown when AllowClose is false; otherwise the
 * grid is closed. The file also defines event arguments that carry one reefer container.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Valreren.Translation;

using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;
using ALVITIA.VALREREN6.LogicalView.Alarm;
using Valreren.Graphics;

namespace BelnoRen.Views
{
    public partial class AlarmSummaryOneOwner : ValrerenForm
    {
        public AlarmSummaryOneOwner(IAlarmable owner)
        {
            InitializeComponent();
            // This must follow InitializeComponent, because the grid is created there.
            m_alarmGrid.Controller<AlarmSummaryOneOwnerController>().Setup(owner);
            // The owner must not be null here, because its Name is read for the window title.
            this.Text = Translator.Translate("Alarm Summary for ") + owner.Name;
            m_alarmGrid.SetViewCaption(Translator.Translate("Alarm Summary"));
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }

        #region INITIALIZATION CODE
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a disposing call releases the designer container; base disposal runs in both
            // cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlarmSummaryOneOwner));
            this.m_alarmGrid = new BelnoRen.Views.AlarmSummaryGridOneOwner();
            this.btAckAll = new DevExpress.XtraEditors.SimpleButton();
            this.btAckSelected = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // m_alarmGrid
            // 
            resources.ApplyResources(this.m_alarmGrid, "m_alarmGrid");
            this.m_alarmGrid.CurrentLayout = null;
            this.m_alarmGrid.DataSource = null;
            this.m_alarmGrid.Name = "m_alarmGrid";
            this.m_alarmGrid.UserRequired += new System.EventHandler<BelnoRen.Views.RequiredUserEventArgs>(this.alarmSummaryGrid1_UserRequired);
            // 
            // btAckAll
            // 
            resources.ApplyResources(this.btAckAll, "btAckAll");
            this.btAckAll.Name = "btAckAll";
            this.btAckAll.Click += new System.EventHandler(this.btAckAll_Click);
            // 
            // btAckSelected
            // 
            resources.ApplyResources(this.btAckSelected, "btAckSelected");
            this.btAckSelected.Name = "btAckSelected";
            this.btAckSelected.Click += new System.EventHandler(this.btAckSelected_Click);
            // 
            // AlarmSummaryOneOwner
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btAckAll);
            this.Controls.Add(this.btAckSelected);
            this.Controls.Add(this.m_alarmGrid);
            this.HelpButton = true;
            this.Name = "AlarmSummaryOneOwner";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AlarmSummaryOneOwner_FormClosing);
            this.ResumeLayout(false);

        }
        #endregion




        protected override Icon WindowIcon
        {
            get
            {
                return GraphicResources.ContCaptionYellow(false);
            }
        }


        private void alarmSummaryGrid1_UserRequired(object sender, RequiredUserEventArgs e)
        {
            // Answers the grid's request with the user held statically on ValrerenForm.
            e.CurrentUser = ValrerenForm.CurrentUser;
        }

        private void AlarmSummaryOneOwner_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Only closes driven by the MDI parent or the owner form can be blocked; every other
            // close reason goes on to close the grid.
            if ((e.CloseReason == CloseReason.MdiFormClosing || e.CloseReason == CloseReason.FormOwnerClosing) && !AllowClose)
            {
                // if this is a real shut down and we are not allowed to close, cancel closing
                e.Cancel = true;
            }
            else
            {
                this.m_alarmGrid.Close();
            }
        }

        private void btAckSelected_Click(object sender, EventArgs e)
        {
            this.m_alarmGrid.AckSelectedAlarms();
        }

        private void btAckAll_Click(object sender, EventArgs e)
        {
            this.m_alarmGrid.AckAllAlarms();
        }
    }


    /// <summary>
    /// Event arguments used in the event that raises when the 
    /// user wants to see all alarms for one reefer!
    /// </summary>
    public class ShowContainerAlarmsEventArgs : EventArgs
    {
        private IReeferContainer m_reefer;

        public ShowContainerAlarmsEventArgs(IReeferContainer container)
        {
            this.m_reefer = container;
        }

        public IReeferContainer Reefer
        {
            get { return m_reefer; }
            // The setter lets a handler swap the container after construction.
            set { m_reefer = value; }
        }
    }
}
