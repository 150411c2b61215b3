/*
 * Shows a dialog for one reefer container's user alarm and for the alarms created from RDC. Load
 * matches the container's alarm ids against the alarm broker's list. It splits RDC alarms into one
 * typed-text alarm and a list of the rest, then switches to removal mode if a USER alarm is found.
 * PositionControls shrinks the form and the two group boxes from sizes captured in Load, using the
 * m_Show flags. Edits mark the dialog dirty only after m_Inited is set; OK passes the edits to
 * UpdateUserAlarm, closing asks before discarding, and the Remove buttons call UpdateRDCAlarm.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;

using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;

using Valreren.Translation;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business;
using Valreren.Framework.Business.IBroker;
using Valreren.ModelViewController;


namespace BelnoRen.Views.ContainerDetails2 {
    public partial class UserAlarmForm : MVCViewBase {

        /// <summary>
        /// True when the container's USER alarm is still active (NormalTime null). Apply then sends
        /// false as the first argument to UpdateUserAlarm, and FormClosing skips the discard
        /// prompt.
        /// </summary>
        private bool m_inAlarm = false;
        private bool m_Changed = false;
        /// <summary>
        /// Stays false while Load fills the editors, so the change events fired by that filling do
        /// not mark the dialog dirty through SetChanged.
        /// </summary>
        private bool m_Inited = false;
        private IReeferContainer m_Container;

        /// <summary>
        /// The RDC typed-text alarm, or null when the container has none; m_ShowRDCtextual is
        /// derived from it.
        /// </summary>
        private IAlarm m_RDCtextAlarm = null;
        /// <summary>
        /// Wraps a listed RDC alarm and keeps its own normal flag, starting from NormalTime.
        /// SetNormal can then grey the entry after a removal request without reloading the alarm.
        /// </summary>
        private class AlarmInfo {
            private readonly IAlarm m_IAlarm;
            public string AlarmText { get { return m_IAlarm.AlarmText; } }
            public bool IsNormal { get { return m_isNormal; } }
            public bool IsAcked { get { return m_IAlarm.IsAcked; } }
            public AlarmKey Key { get { return m_IAlarm.Key; } }

            private bool m_isNormal = false;

            private AlarmInfo() { }
            public AlarmInfo(IAlarm alarm) { m_IAlarm = alarm;  m_isNormal = (alarm.NormalTime != null); }
            public void SetNormal() { m_isNormal = true; }
        }

        /// <summary>
        /// Kept in the same order as the listbox items, since UpdateListbox adds texts in this
        /// order. Lookups elsewhere match by text, so when two alarms share a text the first one
        /// wins.
        /// </summary>
        private List<AlarmInfo> m_RDClistAlarms = new List<AlarmInfo>();

        /// <summary>
        /// Read by PositionControls. Load always sets m_ShowExtras false, so the auto-ack, removal
        /// options and delay editors stay hidden and the upper group is 105 pixels shorter.
        /// </summary>
        private bool m_ShowExtras = false;
        private bool m_ShowAlarmList = false;
        private bool m_ShowRDCtextual = false;

        /// <summary>
        /// Captured from the designer layout in Load, and -1 before that. PositionControls works
        /// from these start values, not from current sizes, so calling it repeatedly does not
        /// shrink the form again and again.
        /// </summary>
        private int m_grpUserAlarmStartHeight = -1;
        private int m_FormStartHeight = -1;
        private int m_grpRDCalarmStartHeight = -1;

        private int m_grpRDCalarmStartTop = -1;
        private int m_lblRDCAlarmTextStartTop = -1;
        private int m_lblRDCAlarmListStartTop = -1;

        /// <summary>
        /// Extra pixels taken off the form height, together with the RDC group height, when that
        /// group is hidden: 137 + 8 = 145 with the designer sizes.
        /// </summary>
        private const int c_GrpRDCalarmExtraMove = 8;

        /// <summary>
        /// True while code changes the list selection, so listRDCalarms_SelectedIndexChanged
        /// ignores those changes.
        /// </summary>
        private bool m_CodeSelected = true;

        public UserAlarmForm(IReeferContainer cont) {
            InitializeComponent();

            m_Container = cont;
        }

        public override void Initialized(object sender, EventArgs e) {
        }

        public override void DataIsDirty(object sender, BusinessObjectEventArgs e) {
        }

        /// <summary>
        /// Always returns true. The first broker argument is true when generating an alarm and
        /// false when removing the active one, and the removal flag is true for option index 2.
        /// Example: delay text "01:30:00" fails int parsing, parses as a DateTime, and gives 5400
        /// seconds.
        /// </summary>
        private bool Apply() {

            // The delay only counts with "Auto-remove after delay" (index 1). If the text does not
            // parse as an int, as with the hh:mm:ss mask, it is read as a time in seconds, else 0.
            int delayVal = 0;
            if (this.optGroupRemoval.SelectedIndex == 1) {
                if (!int.TryParse(this.txtDelay.Text, out delayVal)) {
                    DateTime delayTime;
                    delayVal = DateTime.TryParse(this.txtDelay.Text, out delayTime) ? (int)delayTime.TimeOfDay.TotalSeconds : 0;
                }
            }

            IReeferContainerBroker broker = controller_.GetBroker<IReeferContainerBroker, IReeferContainer>();
            broker.UpdateUserAlarm(!m_inAlarm,
                this.txtAlarmText.Text, m_Container.Id, delayVal, this.chkAutoAck.Checked,
                this.optGroupRemoval.SelectedIndex == 2, ValrerenForm.CurrentUser.Name);

            // Clearing the flag lets the Close that follows in butOK_Click pass FormClosing
            // without the discard prompt.
            SetChanged(false);
            return true;
        }

        /// <summary>
        /// Ignored before m_Inited, so a change made during Load never sets the flag.
        /// </summary>
        private void SetChanged(bool set) {
            if (m_Inited && set != m_Changed) {
                m_Changed = set;
            }
        }

        /// <summary>
        /// With no edits it just closes. In removal mode Load sets m_Changed true, so OK always
        /// goes through Apply.
        /// </summary>
        private void butOK_Click(object sender, EventArgs e) {
            if (m_Changed) {
                if (Apply()) Close();
            }
            else {
                Close();
            }
        }

        /// <summary>
        /// The start sizes must be captured before PositionControls changes them, since every later
        /// layout is computed from these values.
        /// </summary>
        private void UserAlarmForm_Load(object sender, EventArgs e) {


            m_grpUserAlarmStartHeight = this.grpUserAlarm.Height;
            m_FormStartHeight = this.Height;
            m_grpRDCalarmStartHeight = this.grpRDCalarm.Height;

            m_grpRDCalarmStartTop = this.grpRDCalarm.Top;
            m_lblRDCAlarmTextStartTop = this.lblRDCAlarmText.Top;
            m_lblRDCAlarmListStartTop = this.lblRDCAlarmList.Top;

            // OK stays disabled until a non-blank alarm text is typed or an active user alarm is
            // found further down.
            this.butOK.Enabled = false;

            // The alarm list is indexed by the Guids in the container's Alarms collection; ids
            // that give null are skipped.
            IBusinessObjectList<IAlarm> iAlarms = controller_.GetBrokerObjects<IAlarmBroker, IAlarm>() as IBusinessObjectList<IAlarm>;
            int rdcCount = 0;
            if (m_Container.Alarms.Count > 0) {
                foreach (Guid id in m_Container.Alarms) {
                    IAlarm al = iAlarms[id];
                    if (al != null && al.AlarmCreator == AlarmCreator.RDC) {
                        rdcCount++;
                        // Group Valreren, number 3 marks the RDC typed-text alarm, shown in its own
                        // text box rather than in the list. Every other alarm from this creator
                        // goes into the list.
                        if ((AlarmGroupEnum)al.Key.Group.Value == AlarmGroupEnum.Valreren && al.Key.AlarmNo == 3) {
                            m_RDCtextAlarm = al;
                            // Remove is enabled only while the typed-text alarm is active; a
                            // returned-to-normal alarm shows a magenta notice instead.
                            if (al.NormalTime == null) this.butRDCalarmRemove.Enabled = true;
                            else {
                                this.butRDCalarmRemove.Enabled = false;
                                this.lblRDCAlarmText.Text = Translator.Translate("The RDC user alarm awaits acknowledgement");
                                this.lblRDCAlarmText.ForeColor = Color.Magenta;
                            }

                            this.txtRDCAlarmText.Text = al.AlarmText;
                        }
                        else m_RDClistAlarms.Add(new AlarmInfo(al));
                    }
                }
            }
             //Change the text
            if (rdcCount > 1) { this.grpRDCalarm.Text = this.grpRDCalarm.Text.Replace("larm", "larms"); }
            
            m_ShowExtras = false;
            m_ShowAlarmList = m_RDClistAlarms.Count > 0;
            m_ShowRDCtextual = (m_RDCtextAlarm != null);

            // Runs before UpdateListbox, after the three show flags are set from the scan above.
            PositionControls();

            if (m_RDClistAlarms.Count > 0) UpdateListbox();

           
            // Only the first alarm from the USER creator (a user alarm set on the monitor) counts.
            // When it is active the dialog becomes a removal prompt with every editor disabled, and
            // the method returns before the generate-alarm defaults below are set.
            if (m_Container.Alarms.Count > 0) {
                foreach (Guid id in m_Container.Alarms) {
                    IAlarm al = iAlarms[id];
                    if (al != null && al.AlarmCreator == AlarmCreator.USER) {
                        if (al.NormalTime == null) {
                            this.butOK.Text = Translator.Translate("Remove alarm");
                            this.butOK.Enabled = true;
                            this.butOK.Select();
                            m_inAlarm = true;
                            m_Changed = true;    //set this since the OK button does not decide swhether or not to save....
                        }
                        else {
                            this.lblAlarmText.Text = Translator.Translate("The user alarm awaits acknowledgement");
                            this.lblAlarmText.ForeColor = Color.Magenta;
                            m_inAlarm = false;
                        }
                        this.txtAlarmText.Text = al.AlarmText;
                        this.txtAlarmText.Enabled = false;
                        this.txtDelay.Enabled = false;
                        this.lblDelayIntro.Enabled = false;
                        this.lblDelayExtro.Enabled = false;
                        this.chkAutoAck.Enabled = false;
                        this.optGroupRemoval.Enabled = false;
                        // Set before the early return so later edits and clicks are tracked in
                        // removal mode too.
                        m_Inited = true;
                        return;
                    }
                }
            }

            // Generate mode: selecting index 2 fires optGroupRemoval_SelectedIndexChanged, which
            // disables the delay editors. Because m_Inited is still false, that event does not
            // mark the dialog dirty.
            this.butOK.Text = Translator.Translate("Generate alarm");
            optGroupRemoval.SelectedIndex = 2;
            this.txtAlarmText.Select();
            m_inAlarm = false;
            m_Inited = true;
        }

        /// <summary>
        /// Example with the designer sizes: hiding the extras makes grpUserAlarm 94 instead of 199
        /// and moves grpRDCalarm up from 217 to 112. With only the list shown, extraMove is 137 -
        /// 91 = 46; with only the typed text shown, it is 91 - 20 = 71. The bottom-anchored text
        /// controls move up as the group shrinks.
        /// </summary>
        private void PositionControls() {
            chkAutoAck.Visible = m_ShowExtras;
            optGroupRemoval.Visible = m_ShowExtras;
            lblDelayIntro.Visible = m_ShowExtras;
            lblDelayExtro.Visible = m_ShowExtras;
            txtDelay.Visible = m_ShowExtras;
            grpRDCalarm.Visible = true;

            if (m_ShowExtras) {
                grpUserAlarm.Height = m_grpUserAlarmStartHeight;
                this.Height = m_FormStartHeight;
                grpRDCalarm.Top = m_grpRDCalarmStartTop;
            }
            else {
                grpUserAlarm.Height = m_grpUserAlarmStartHeight - 105;
                this.Height = m_FormStartHeight - 105;
                grpRDCalarm.Top = m_grpRDCalarmStartTop - 105;
            }

            if (!m_ShowAlarmList && !m_ShowRDCtextual) {
                // The group height plus the gap goes, and the group is hidden because there is
                // nothing to show in it.
                this.Height -= m_grpRDCalarmStartHeight + c_GrpRDCalarmExtraMove;
                grpRDCalarm.Visible = false;
            }
            else {
                // Lowering the form height moves the bottom-anchored group up with it, so its top
                // is saved here and put back after the resize.
                int top = grpRDCalarm.Top;

                int extraMove = 0;
                if (!m_ShowRDCtextual) {
                    extraMove = m_grpRDCalarmStartHeight - m_lblRDCAlarmTextStartTop;
                    lblRDCAlarmText.Visible = false;
                    txtRDCAlarmText.Visible = false;
                    butRDCalarmRemove.Visible = false;
                    this.Height -= extraMove;
                }
                else if (!m_ShowAlarmList) {
                    extraMove = m_lblRDCAlarmTextStartTop - m_lblRDCAlarmListStartTop;
                    lblRDCAlarmList.Visible = false;
                    listRDCalarms.Visible = false;
                    butRDClistAlarmRemove.Visible = false;
                    this.Height -= extraMove;
                }
                
                grpRDCalarm.Height = m_grpRDCalarmStartHeight - extraMove;

                grpRDCalarm.Top = top;
            }
        }

        /// <summary>
        /// Rebuilds the items from m_RDClistAlarms and leaves nothing selected, so the list Remove
        /// button can only be enabled by a user click. The m_CodeSelected guard keeps the selection
        /// handler out of these changes.
        /// </summary>
        private void UpdateListbox() {
            m_CodeSelected = true;
            listRDCalarms.BeginUpdate();
            listRDCalarms.Items.Clear();

            foreach (AlarmInfo info in m_RDClistAlarms) listRDCalarms.Items.Add(info.AlarmText);

            listRDCalarms.EndUpdate();
            listRDCalarms.SelectedIndex = -1;
            m_CodeSelected = false;
        }

        /// <summary>
        /// Alarms already back to normal are drawn grey on white and marked handled. Others, and
        /// texts with no match, keep the default drawing.
        /// </summary>
        private void listRDCalarms_DrawItem(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e) {
            Brush br = new SolidBrush(Color.FromArgb(0xff, 0xff, 0xff));

            bool isNormal = false;
            string alText = listRDCalarms.GetItemText(e.Index);
            foreach (AlarmInfo info in m_RDClistAlarms) if (info.AlarmText.Equals(alText)) { isNormal = info.IsNormal; break; }

            if (isNormal) {
                e.Cache.FillRectangle(br, e.Bounds);
                e.Cache.DrawString(alText, e.Appearance.Font, new SolidBrush(Color.Gray), e.Bounds, e.Appearance.GetStringFormat());
                e.Handled = true;
            }
        }

        /// <summary>
        /// The tip depends on the hovered item's state, found by text; an empty spot (index below
        /// 0) or another control gets no tip.
        /// </summary>
        private void toolTipController1_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e) {
            if (e.SelectedControl != listRDCalarms) return;
            int index = listRDCalarms.IndexFromPoint(e.ControlMousePosition);
            if (index < 0) return;

            string alText = listRDCalarms.GetItemText(index);
            foreach (AlarmInfo info in m_RDClistAlarms) if (info.AlarmText.Equals(alText)) {
                    object alarmObject = listRDCalarms.GetItem(index);
                    string tip = "Click to enable Remove button";
                    if (info.IsNormal) tip = "Awaiting acknowledge";
                    e.Info = new DevExpress.Utils.ToolTipControlInfo(alarmObject, tip);
                    break;
                }
        }

        /// <summary>
        /// Asks only when there are unsaved edits in generate mode; answering No cancels the close
        /// and keeps the dialog open.
        /// </summary>
        private void UserAlarmForm_FormClosing(object sender, FormClosingEventArgs e) {
            if (m_Changed && !m_inAlarm) {
                if (MessageBox.Show(Translator.Translate("Are you sure you want to discard your changes?"), Translator.Translate("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    e.Cancel = true;
            }
        }

        private void txtAlarmText_EditValueChanged(object sender, EventArgs e) {
            if (m_Inited) {
                SetChanged(true);
                // The dialog is marked dirty on any text change, but OK is enabled only for
                // non-blank text.
                this.butOK.Enabled = txtAlarmText.Text.Trim() != "";
            }
        }

        private void chkAutoAck_CheckedChanged(object sender, EventArgs e) {
            SetChanged(true);
        }

        private void txtDelay_EditValueChanged(object sender, EventArgs e) {
            SetChanged(true);
        }

        private void optGroupRemoval_SelectedIndexChanged(object sender, EventArgs e) {
            SetChanged(true);
            // The delay and its labels are usable only for option 1, the one Apply reads a delay
            // for.
            txtDelay.Enabled = optGroupRemoval.SelectedIndex == 1;
            lblDelayIntro.Enabled = txtDelay.Enabled;
            lblDelayExtro.Enabled = txtDelay.Enabled;

            if (txtDelay.Enabled) {
                //Initialize to 1 sec if time not set
                DateTime time = new DateTime();
                // A parsed time of day of zero is moved on by one second, so "00:00:00" becomes a
                // one-second delay. Text that does not parse is left unchanged.
                if (DateTime.TryParse(txtDelay.Text, out time)) {
                    if (time.Hour == 0 && time.Minute == 0 && time.Second == 0) {
                        time = time.AddSeconds(1);
                        this.txtDelay.Text = time.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// The button is disabled first so the request is sent once. An unacknowledged alarm keeps
        /// its section with a magenta notice, an acknowledged one hides the section, and in both
        /// cases UpdateRDCAlarm gets false and the typed text.
        /// </summary>
        private void butRDCalarmRemove_Click(object sender, EventArgs e) {
            butRDCalarmRemove.Enabled = false;

            if (m_RDCtextAlarm == null) return;

            if (m_RDCtextAlarm.AckTime == null) {
                lblRDCAlarmText.Text = Translator.Translate("The RDC user alarm awaits acknowledgement");
                lblRDCAlarmText.ForeColor = Color.Magenta;
            }
            else {
                m_ShowRDCtextual = false;
                PositionControls();
            }

            IReeferContainerBroker broker = controller_.GetBroker<IReeferContainerBroker, IReeferContainer>();
            broker.UpdateRDCAlarm(false, txtRDCAlarmText.Text, m_Container.ContainerID);
        }

        /// <summary>
        /// Finds the selected alarm by text and sends a removal only for an active one. An
        /// acknowledged alarm leaves the list; an unacknowledged one stays greyed until
        /// acknowledged. When the list empties, its section is hidden.
        /// </summary>
        private void butRDClistAlarmRemove_Click(object sender, EventArgs e) {
            butRDClistAlarmRemove.Enabled = false;

            if (listRDCalarms.SelectedIndex < 0) return;

            string removeAlarmText = listRDCalarms.SelectedItem.ToString();
            AlarmInfo removeInfo = null;

            foreach (AlarmInfo info in m_RDClistAlarms) if (removeAlarmText.Equals(info.AlarmText)) {
                    if (!info.IsNormal) {
                        IReeferContainerBroker broker = controller_.GetBroker<IReeferContainerBroker, IReeferContainer>();
                        broker.UpdateRDCAlarm(false, info.Key, m_Container.ContainerID);
                        if (info.IsAcked) removeInfo = info;  //remove from alarmsList and update db
                        else info.SetNormal();    //leave in the alarmList and update db until acked
                    }
                    break;
                }

            if (removeInfo != null) m_RDClistAlarms.Remove(removeInfo);

            UpdateListbox();

            if (m_RDClistAlarms.Count == 0) { m_ShowAlarmList = false; PositionControls(); }
        }

        /// <summary>
        /// Selecting a greyed (normal) alarm is undone under the guard, so Remove is enabled only
        /// for an active alarm.
        /// </summary>
        private void listRDCalarms_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_CodeSelected) return;

            bool select = false;
            if (listRDCalarms.SelectedIndex >= 0) {
                string alText = listRDCalarms.SelectedItem.ToString();
                foreach (AlarmInfo info in m_RDClistAlarms) if (alText.Equals(info.AlarmText)) {
                    if (!info.IsNormal) select = true;
                    else {m_CodeSelected = true;listRDCalarms.SelectedIndex = -1;m_CodeSelected = false;}
                    break;
                }
            }
            butRDClistAlarmRemove.Enabled = select;
        }

        /// <summary>
        /// Empty; the Cancel DialogResult set on this button in InitializeComponent is what ends a
        /// modal showing, and FormClosing can still cancel it.
        /// </summary>
        private void butCancel_Click(object sender, EventArgs e) {
        }
    }
}
