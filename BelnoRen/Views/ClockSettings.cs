/*
 * A dialog for viewing and changing the clock through m_StatBroker: the LMT offset in minutes, the
 * UTC date and time, and the time zone. Load lays out the form for the configured clock rule,
 * fills the controls from ValrerenTime, registers the editors with a ControlValidator, and starts
 * a one-second timer that keeps the reading labels and any untouched UTC editors current. The
 * validator tracks edits. DoApply, run by Apply or OK, sends each changed value in a fixed order
 * (LMT offset, then UTC, then zone) and logs every success as an event. Changes made elsewhere
 * arrive through ValrerenTime.SyncPartners and refresh only controls the user has neither changed
 * nor focused. The More button switches once from a reduced LMT-only layout to the full one by
 * running the layout again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Valreren.ModelViewController;
using Valreren.Framework.Utilities;
using Timer = System.Windows.Forms.Timer;
using ValrerenTimeHandling;
using Valreren.Translation;
using Valreren.Foundation.TimeHandling;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using JALBERIO.ControlValidator;


namespace BelnoRen.Views
{
    /// <summary>
    /// The event handlers below share state through these fields. m_TimeZoneData is filled in Load
    /// and read by SyncPartners and DoApply, so both of those rely on Load having run.
    /// </summary>
    public class ClockSettings : MVCViewBase
    {
        #region ClassScopeDataMembers
        /// <summary>
        /// Starts true, which gives the reduced layout. butMore_Click sets it false and nothing in
        /// this class sets it back, so the switch to the full layout happens once.
        /// </summary>
        bool m_EasyLMTchangeOnly = true;
        /// <summary>
        /// FormClosing reads these four flags to decide whether to ask before discarding. In this
        /// class only m_TimeZoneBeingEdited is ever set true, by a user selection in the combo;
        /// Cancel and the matching successful apply step clear them.
        /// </summary>
        bool m_LMToffsetBeingEdited = false;
        bool m_UTCdateBeingEdited = false;
        bool m_UTCtimeBeingEdited = false;
        bool m_TimeZoneBeingEdited = false;
        /// <summary>
        /// True while code writes to controls. cmbTimeZones_SelectedIndexChanged reads it, so a
        /// selection made by code is not counted as a user edit and does not enable Apply.
        /// </summary>
        bool m_BeingSWupdated = false;

        /// <summary>
        /// Display name of the zone that was in effect when last read from ValrerenTime, or empty
        /// when no zone is defined. DoApply logs it as the "before" value of a zone change.
        /// </summary>
        string m_OriginalTimeZone = "";

        readonly IStatisticsBroker m_StatBroker;
        readonly ISystemSettings m_SysSettings;
        /// <summary>
        /// Set in Initialized rather than in the constructor. DoApply and AdvanceOrRetard call it
        /// without a null check, so Initialized must have run before either of them.
        /// </summary>
        IRcEventLogBroker m_RcEvLogBroker = null;

        /// <summary>
        /// Zone list fetched once in Load. Where names repeat, the order of allZones decides which
        /// entry is matched first.
        /// </summary>
        TimeZoneData m_TimeZoneData;
        JALBERIO.ControlValidator.ControlValidator m_Validator = new JALBERIO.ControlValidator.ControlValidator();

        /// <summary>
        /// Layout values captured on the first layout pass, with zero meaning "not captured yet". A
        /// later AdaptToConfiguration pass uses them to move or resize controls back.
        /// </summary>
        int m_grpSetLMToriginalHeight = 0;
        int m_butCanceloriginalLeft = 0;
        int m_FormOriginalHeight = 0;
        #endregion

        #region Constructors
        /// <summary>
        /// Stores both brokers before InitializeComponent. Neither is used until the Load handler
        /// runs.
        /// </summary>
        public ClockSettings(IStatisticsBroker statBroker, ISystemSettings sysSettings)
        {
            m_StatBroker = statBroker;
            m_SysSettings = sysSettings;

            InitializeComponent();
        }
        #endregion

        public override void Initialized(object sender, EventArgs e)
        {
            // DoApply and AdvanceOrRetard submit their change events through the broker fetched
            // here.
            m_RcEvLogBroker = controller_.GetBroker<IRcEventLogBroker, Valreren.Framework.Business.Interfaces.IRcEventLog>();
        }

        #region Handle_GUI_events
        /// <summary>
        /// The order of steps matters: layout first, then current values, then validator
        /// registration, then subscriptions. This keeps the setup writes from being taken as user
        /// edits.
        /// </summary>
        private void ClockSettings_Load(object sender, EventArgs e)
        {
            AdaptToConfiguration();
            ShowCurrentTime();

            // Raised so that the combo selection made below does not mark the zone as edited or
            // enable Apply.
            m_BeingSWupdated = true;
            // The offset is read in minutes and cast to int, which truncates toward zero; for
            // example 90.5 minutes becomes 90.
            spinLMToffset.Value = (decimal)(int)(ValrerenTime.LMTOffset).TotalMinutes;

            TimeZoneInfo currTimeZone = null;

            m_TimeZoneData = m_StatBroker.GetTimeZoneInformation();
            // The current zone is matched by StandardName, because that is the name ValrerenTime
            // reports. If no entry matches, currTimeZone stays null and the combo is left empty.
            if (!ValrerenTime.CurrentTimeZoneName.Equals(ValrerenTime.c_TimeZoneNotDefined))
            { // Find the current time zone from a list obtained from Windows in the following 
                // The current time zone info collected here
                foreach (TimeZoneInfo tzi in m_TimeZoneData.allZones)
                {
                    if (tzi.StandardName.Equals(ValrerenTime.CurrentTimeZoneName))
                    {
                        currTimeZone = tzi;
                        break;
                    }
                }
            }
            // Items are display names. DoApply maps the selected display name back to a
            // StandardName through this same list.
            foreach (TimeZoneInfo tzi in m_TimeZoneData.allZones) cmbTimeZones.Properties.Items.Add(tzi.DisplayName);

            if (currTimeZone == null)
            {
                cmbTimeZones.SelectedItem = null;
                m_OriginalTimeZone = string.Empty;
                // With no known zone the selection stays null. DoApply skips a null selection, so
                // no zone can be sent until the user picks one.
                chkDaylightSaving.Checked = false;
            }
            else
            {
                cmbTimeZones.SelectedItem = currTimeZone.DisplayName;
                m_OriginalTimeZone = currTimeZone.DisplayName;
                chkDaylightSaving.Checked = currTimeZone.SupportsDaylightSavingTime; // Yes, even if user hasn't set this!
                // This may be slightly annoying if user asks only for a minor change
                // using the spin buttons, and does not notice an accidental change in DST-flag.
                // But it is necessary in order to make VALREREN pick up current time zone.
                // StandardName + SupportsDaylightSavingTime can represent current time zone.
            }
            // Each control is registered under a user action id. The zone combo and the DST
            // checkbox share ChangeTimeZone, and both UTC editors share ChangeUTCDateTime.
            m_Validator.AddControl(cmbTimeZones, (int)RcUserActionIDs.ChangeTimeZone);
            m_Validator.AddControl(chkDaylightSaving, (int)RcUserActionIDs.ChangeTimeZone);
            m_Validator.AddControl(spinLMToffset, (int)RcUserActionIDs.ChangeLMToffset);
            m_Validator.AddControl(dateEditUTC, (int)RcUserActionIDs.ChangeUTCDateTime);
            // Display, edit and mask all use one standard date format string, so the text shown
            // and the text accepted follow the same format.
            dateEditUTC.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            dateEditUTC.Properties.DisplayFormat.FormatString = DateTimeExtensions.GetStandardDateFormatString();
            dateEditUTC.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            dateEditUTC.Properties.EditFormat.FormatString = DateTimeExtensions.GetStandardDateFormatString();
            dateEditUTC.Properties.EditMask = DateTimeExtensions.GetStandardDateFormatString();
            m_Validator.AddControl(timeEditUTC, (int)RcUserActionIDs.ChangeUTCDateTime);
            // Same treatment for the time editor, using the standard time format string.
            timeEditUTC.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            timeEditUTC.Properties.DisplayFormat.FormatString = DateTimeExtensions.GetStandardTimeFormatString();
            timeEditUTC.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            timeEditUTC.Properties.EditFormat.FormatString = DateTimeExtensions.GetStandardTimeFormatString();
            timeEditUTC.Properties.EditMask = DateTimeExtensions.GetStandardTimeFormatString();

            // timer1's one-second interval is set in InitializeComponent. Each tick calls
            // ShowCurrentTime.
            timer1.Start();

            // Subscribed here and removed in FormClosing. ValrerenTime keeps a reference to this
            // handler until then.
            ValrerenTime.SyncPartners += new EventHandler(ValrerenTime_SyncPartners);

            m_BeingSWupdated = false;

            // Subscribed last, after every setup write above, so none of those writes can enable
            // Apply through this handler.
            m_Validator.AcontrolHasChanged += new EventHandler(m_Validator_AcontrolHasChanged);
            butOK.Focus();
        }

        /// <summary>
        /// This handler only turns Apply on. DoApply turns it off again after a successful run.
        /// </summary>
        private void m_Validator_AcontrolHasChanged(object sender, EventArgs e)
        {
            // Turn on Apply-button when the first change in an editing session is detected
            if (m_Validator.AnyControlChanged()) butApply.Enabled = true;
        }

        /// <summary>
        /// userHasChanges is sampled before any refresh write, so the Reset decision at the end
        /// rests on the state the user left.
        /// </summary>
        private void ValrerenTime_SyncPartners(object sender, EventArgs e)
        { // Change incoming from ValrerenTimeHandling.dll must be accepted and shown
          // Authentication may not have been concluded positively...
            bool userHasChanges = m_Validator.AnyControlChanged();
            ShowCurrentTime();

            // Raised so that the combo selection below is not counted as a user edit.
            m_BeingSWupdated = true;
            {
                // Update possibly edited controls

                int iLastEditType;
                IComparable aPreviousValue;

                // Refresh LMT controls unless user is focusing on something in this form
                if (!m_Validator.IsControlChanged(spinLMToffset, out iLastEditType, out aPreviousValue) && !spinLMToffset.ContainsFocus)
                {
                    // The programmatic write is wrapped in BeginSWupdate and EndSWupdate on the
                    // same control.
                    m_Validator.BeginSWupdate(spinLMToffset);
                    spinLMToffset.Value = (decimal)(int)(ValrerenTime.LMTOffset).TotalMinutes;
                    m_Validator.EndSWupdate(spinLMToffset);
                }

                // Refresh time zone controls unless user is focusing on something in this form
                if (!m_Validator.IsControlChanged(cmbTimeZones, out iLastEditType, out aPreviousValue) && !cmbTimeZones.ContainsFocus)
                {
                    if (ValrerenTime.CurrentTimeZoneName.Equals(ValrerenTime.c_TimeZoneNotDefined))
                    {
                        cmbTimeZones.SelectedItem = null;
                        m_OriginalTimeZone = string.Empty;
                    }
                    else
                    {
                        // Same StandardName match as in Load. If no entry matches, the combo and
                        // m_OriginalTimeZone keep their previous values.
                        TimeZoneInfo currTimeZone = null;
                        foreach (TimeZoneInfo tzi in m_TimeZoneData.allZones)
                        {
                            if (tzi.StandardName.Equals(ValrerenTime.CurrentTimeZoneName))
                            {
                                currTimeZone = tzi;
                                break;
                            }
                        }
                        if (currTimeZone != null)
                        {
                            m_Validator.BeginSWupdate(cmbTimeZones);
                            cmbTimeZones.SelectedItem = currTimeZone.DisplayName;
                            m_Validator.EndSWupdate(cmbTimeZones);
                            m_OriginalTimeZone = currTimeZone.DisplayName;
                        }
                    }
                }
            }
            m_BeingSWupdated = false;
            // Clears every changed flag after the refresh, but only when the user had no pending
            // changes, so that those changes are kept for Apply.
            if (!userHasChanges)
                m_Validator.Reset();
        }

        /// <summary>
        /// Chooses which groups, labels and buttons are visible and stacks them vertically, then
        /// sets the form height to the bottom of the last visible element plus a button height and
        /// a fixed margin. It runs from Load and again from butMore_Click once m_EasyLMTchangeOnly
        /// is false. Values saved in the "original" fields on the first pass are restored on the
        /// second.
        /// </summary>
        private void AdaptToConfiguration()
        {
            // Captured only once, so later passes keep the height the form had at first.
            if (m_FormOriginalHeight == 0)
                m_FormOriginalHeight = Height;

            string WhereControlledText;
            // Branches on the main clock rule: either all clocks are on the main PC, or the
            // Valreren clock is respected.
            if (m_SysSettings.ClockConfigParams.MainRule == ClockConfigMainRule.AllClocksOnMainPC)
            {
                WhereControlledText = Translator.Translate("On Main PC");
                // Fill in control name strings, option 1: VALREREN, option 2: Main PC:
                grpStandardTimeSetting.Text = grpStandardTimeSetting.Text.Replace("xxx", WhereControlledText);
                grpSetUTC.Text = grpSetUTC.Text.Replace("xxx", WhereControlledText);
                // Make low-visibility auxiliary label controls invisible for now (conf. 2:)
                lblLMTcontrolledExternally1.Visible = false;
                lblLMTcontrolledExternally2.Visible = false;
                lblUTCcontrolledExternally1.Visible = false;
                lblUTCcontrolledExternally2.Visible = false;

                // SetOnMainPCOnly: nothing can be changed here, so only the notice and a Close
                // button remain.
                if (m_SysSettings.ClockConfigParams.WhereToSet == ClockConfigControlOrigin.SetOnMainPCOnly)
                {
                    lblChangeNotPossible.Visible = true;
                    butMore.Visible = false;
                    butOK.Visible = false;
                    butApply.Visible = false;
                    butCancel.Text = Translator.Translate("Close");
                    butCancel.Visible = true;
                    // Cancel's starting position is remembered before the button moves into
                    // Apply's slot, so the full layout can move it back.
                    if (m_butCanceloriginalLeft == 0)
                        m_butCanceloriginalLeft = butCancel.Left;
                    butCancel.Left = butApply.Left;
                    grpStandardTimeSetting.Visible = false;
                    grpSetLMT.Visible = false;
                    grpSetUTC.Visible = false;

                    // Height fits the notice and the Close button below it.
                    this.Height = lblChangeNotPossible.Top + lblChangeNotPossible.Height + butCancel.Height + 53;
                }
                else if (m_SysSettings.ClockConfigParams.WhereToSet == ClockConfigControlOrigin.SetOnMainPC)
                {
                    lblChangeNotPossible.Visible = false;
                    butMore.Visible = false;
                    butOK.Visible = true;
                    butApply.Visible = true;
                    butCancel.Text = Translator.Translate("Cancel");
                    butCancel.Visible = true;
                    grpStandardTimeSetting.Visible = true;
                    grpStandardTimeSetting.Top = lblChangeNotPossible.Top;
                    grpSetLMT.Visible = false;
                    grpSetUTC.Visible = true;

                    this.Height = lblChangeNotPossible.Top + grpStandardTimeSetting.Height + grpSetUTC.Height + butOK.Height + 65;
                }
            }
            else if (m_SysSettings.ClockConfigParams.MainRule == ClockConfigMainRule.RespectValrerenClock)
            {
                WhereControlledText = Translator.Translate("VALREREN time affected only");

                // Fill in control name strings, option 1: VALREREN, option 2: just on VALREREN:
                grpStandardTimeSetting.Text = grpStandardTimeSetting.Text.Replace("xxx", WhereControlledText);
                grpSetLMT.Text = grpSetLMT.Text.Replace("xxx", WhereControlledText);
                grpSetUTC.Text = grpSetUTC.Text.Replace("xxx", WhereControlledText);

                // hopp is the vertical distance that lifts the externally-controlled labels to
                // lblChangeNotPossible's row. Once a label sits on that row, a later pass computes
                // hopp as 0 and the label does not move again.
                int hopp;
                // Reduced layout when LMT syncs from an external source: only the notice labels,
                // More and Close are shown.
                if (m_SysSettings.ClockConfigParams.AllowLMTSyncFromExternalSource && m_EasyLMTchangeOnly)
                {
                    hopp = lblLMTcontrolledExternally1.Top - lblChangeNotPossible.Top;
                    lblChangeNotPossible.Visible = false;
                    lblLMTcontrolledExternally1.Visible = true;
                    lblLMTcontrolledExternally1.Top -= hopp;
                    lblLMTcontrolledExternally2.Visible = true;
                    lblLMTcontrolledExternally2.Top -= hopp;
                    lblUTCcontrolledExternally1.Visible = false;
                    lblUTCcontrolledExternally2.Visible = false;
                    butMore.Visible = true;
                    butOK.Visible = false;
                    butApply.Visible = false;
                    butCancel.Text = Translator.Translate("Close");
                    butCancel.Visible = true;
                    if (m_butCanceloriginalLeft == 0)
                        m_butCanceloriginalLeft = butCancel.Left;
                    butCancel.Left = butApply.Left;
                    grpStandardTimeSetting.Visible = false;
                    grpSetLMT.Visible = false;
                    grpSetUTC.Visible = false;

                    this.Height = lblLMTcontrolledExternally2.Top + lblLMTcontrolledExternally2.Height + butCancel.Height + 53;
                }
                else if (m_SysSettings.ClockConfigParams.HowSetLMT == ClockConfigLMTsetMethod.NoLMTsetMethod)
                {
                    hopp = lblLMTcontrolledExternally1.Top - lblChangeNotPossible.Top;

                    lblChangeNotPossible.Visible = false;
                    if (m_SysSettings.ClockConfigParams.AllowLMTSyncFromExternalSource)
                    {
                        lblLMTcontrolledExternally1.Visible = true;
                        lblLMTcontrolledExternally1.Top -= hopp;
                        lblLMTcontrolledExternally2.Visible = false;
                    }
                    else
                    {
                        lblLMTcontrolledExternally1.Visible = false;
                        lblLMTcontrolledExternally2.Visible = false;
                    }
                    butMore.Visible = m_EasyLMTchangeOnly; // Hidden once user has pressed "More..." before
                    butOK.Visible = true;
                    butApply.Visible = true;
                    butCancel.Text = Translator.Translate("Cancel");
                    butCancel.Visible = true;
                    if (m_butCanceloriginalLeft > 0)
                        butCancel.Left = m_butCanceloriginalLeft;

                    grpStandardTimeSetting.Visible = true;
                    if (m_SysSettings.ClockConfigParams.AllowLMTSyncFromExternalSource)
                        grpStandardTimeSetting.Top = lblLMTcontrolledExternally1.Top + lblLMTcontrolledExternally1.Height + 10;
                    else
                        grpStandardTimeSetting.Top = lblChangeNotPossible.Top;
                    chkDaylightSaving.Visible = false;
                    // The group is shortened by the hidden checkbox's height plus 6, but only in
                    // the reduced layout.
                    if (m_EasyLMTchangeOnly)
                        grpStandardTimeSetting.Height -= (chkDaylightSaving.Height + 6);

                    grpSetLMT.Visible = false;
                    // When user has requested curtailed presentation, limit to LTM changes only:
                    grpSetUTC.Visible = !m_EasyLMTchangeOnly;

                    if (m_SysSettings.ClockConfigParams.AllowUTCSyncFromExternalSource && !m_EasyLMTchangeOnly)
                    { // this setting is not expected to be active when limited feed is presented, so not checked
                        // Here hopp moves the UTC labels to 10 px below the zone group.
                        hopp = lblUTCcontrolledExternally1.Top - ( grpStandardTimeSetting.Top + grpStandardTimeSetting.Height + 10);
                        lblUTCcontrolledExternally1.Visible = true;
                        lblUTCcontrolledExternally1.Top -= hopp;
                        lblUTCcontrolledExternally2.Visible = true;
                        lblUTCcontrolledExternally2.Top -= hopp;
                    }
                    else
                    {
                        lblUTCcontrolledExternally1.Visible = false;
                        lblUTCcontrolledExternally2.Visible = false;
                    }

                    // This will shorten form when much is included only in the "More" option:
                    if (m_EasyLMTchangeOnly)
                        this.Height = grpStandardTimeSetting.Top + grpStandardTimeSetting.Height + butOK.Height + 53;
                    else if (lblUTCcontrolledExternally2.Visible)
                        this.Height = lblUTCcontrolledExternally2.Top + lblUTCcontrolledExternally2.Height + grpSetUTC.Height + butOK.Height + 63;
                    else
                        this.Height = grpStandardTimeSetting.Top + grpStandardTimeSetting.Height + grpSetUTC.Height + butOK.Height + 63;
                }
                else if (m_SysSettings.ClockConfigParams.HowSetLMT == ClockConfigLMTsetMethod.AdvanceRetardOnly)
                {
                    // The configured step size replaces the "##" placeholder in both button
                    // captions. As with "xxx", this only takes effect on the first pass.
                    cmdAdvance.Text = cmdAdvance.Text.Replace("##", m_SysSettings.ClockConfigParams.AdvanceRetardStepSize.ToString());
                    cmdRetard.Text = cmdRetard.Text.Replace("##", m_SysSettings.ClockConfigParams.AdvanceRetardStepSize.ToString());

                    hopp = lblLMTcontrolledExternally1.Top - lblChangeNotPossible.Top;

                    lblChangeNotPossible.Visible = false;
                    if (m_SysSettings.ClockConfigParams.AllowLMTSyncFromExternalSource)
                    {
                        lblLMTcontrolledExternally1.Visible = true;
                        lblLMTcontrolledExternally1.Top -= hopp;
                        lblLMTcontrolledExternally2.Visible = false;
                    }
                    else
                    {
                        lblLMTcontrolledExternally1.Visible = false;
                        lblLMTcontrolledExternally2.Visible = false;
                    }
                    // Cancel is perhaps tricky to understand in this limited presentation
                    // perhaps better named Close...
                    butCancel.Visible = true;
                    // The reduced layout keeps only Advance, Retard and Close. Each press applies
                    // at once through AdvanceOrRetard.
                    if (m_EasyLMTchangeOnly)
                    {
                        butCancel.Text = Translator.Translate("Close");
                        if (m_butCanceloriginalLeft == 0)
                            m_butCanceloriginalLeft = butCancel.Left;

                        butCancel.Left = butApply.Left;

                        butOK.Visible = false;
                        butApply.Visible = false;
                        grpStandardTimeSetting.Visible = false;
                        grpSetLMT.Visible = true;
                        lblSetLMT.Visible = false;
                        spinLMToffset.Visible = false;
                        lblLMToffsetUnit.Visible = false;
                        grpSetLMT.Top = lblChangeNotPossible.Top;
                        // The group height is saved before the group is shrunk by the hidden spin
                        // editor's row, so the full layout can restore it.
                        if (m_grpSetLMToriginalHeight == 0)
                            m_grpSetLMToriginalHeight = grpSetLMT.Height;
                        grpSetLMT.Height -= (spinLMToffset.Height + 6);
                        grpSetUTC.Visible = false;

                        this.Height = grpSetLMT.Top + grpSetLMT.Height + butMore.Height + 54;
                    }
                    else
                    {
                        butCancel.Text = Translator.Translate("Cancel");
                        if (m_butCanceloriginalLeft != 0)
                            butCancel.Left = m_butCanceloriginalLeft;

                        butOK.Visible = true;
                        butApply.Visible = true;
                        grpStandardTimeSetting.Visible = true;
                        grpSetLMT.Visible = true;
                        lblSetLMT.Visible = true;
                        spinLMToffset.Visible = true;
                        lblLMToffsetUnit.Visible = true;
                        // Full layout: the zone group is shrunk by the checkbox row plus 6.
                        grpStandardTimeSetting.Height -= (chkDaylightSaving.Height + 6);
                        if (m_SysSettings.ClockConfigParams.AllowLMTSyncFromExternalSource)
                            grpStandardTimeSetting.Top = lblLMTcontrolledExternally1.Top + lblLMTcontrolledExternally1.Height + 10;
                        else
                            grpStandardTimeSetting.Top = lblChangeNotPossible.Top;
                        // The LMT group is stacked 9 px below the zone group and returned to its
                        // saved height.
                        grpSetLMT.Top = grpStandardTimeSetting.Top + grpStandardTimeSetting.Height + 9;
                        if (m_grpSetLMToriginalHeight != 0)
                            grpSetLMT.Height = m_grpSetLMToriginalHeight;
                        grpSetUTC.Visible = true;
                        if (m_SysSettings.ClockConfigParams.AllowUTCSyncFromExternalSource)
                        {
                            // Moves the UTC labels to 10 px below the LMT group.
                            hopp = lblUTCcontrolledExternally1.Top - (grpSetLMT.Top + grpSetLMT.Height + 10);
                            lblUTCcontrolledExternally1.Visible = true;
                            lblUTCcontrolledExternally1.Top -= hopp;
                            lblUTCcontrolledExternally2.Visible = true;
                            lblUTCcontrolledExternally2.Top -= hopp;
                        }
                        else
                        {
                            lblUTCcontrolledExternally1.Visible = false;
                            lblUTCcontrolledExternally2.Visible = false;
                        }

                        if (lblUTCcontrolledExternally2.Visible)
                            this.Height = lblUTCcontrolledExternally2.Top + lblUTCcontrolledExternally2.Height + grpSetUTC.Height + butOK.Height + 63;
                        else
                            this.Height = grpSetLMT.Top + grpSetLMT.Height + grpSetUTC.Height + butOK.Height + 65;
                    }
                }
            }
        }

        /// <summary>
        /// Takes no action on business-object events. The form refreshes from ValrerenTime through
        /// the timer and SyncPartners.
        /// </summary>
        public override void DataIsDirty(object sender, BusinessObjectEventArgs e)
        {
        }

        #region Implementing MVCViewBase

        /// <summary>
        /// "Always" forces start of waiting form, overriding Valreren.ModelViewController logic.
        /// </summary>
        /// <returns></returns>
        protected override WaitFormOptions ShowWaitWindow()
        {
            return WaitFormOptions.Always;
        }
        #endregion

        #endregion

        #region Open time changing handling
        /// <summary>
        /// The dialog closes only when DoApply returns true. A refused check, a declined warning or
        /// a failed set keeps it open.
        /// </summary>
        private void butOK_Click(object sender, EventArgs e)
        {
            if (DoApply()) Close();
        }

        /// <summary>
        /// The flags are cleared first so that FormClosing does not ask to discard. This button is
        /// also the form's CancelButton, so Escape runs this handler.
        /// </summary>
        private void butCancel_Click(object sender, EventArgs e)
        {
            // Since WindowsForm is a close option,
            // there is no need to do anything special here.
            m_LMToffsetBeingEdited = false;
            m_UTCdateBeingEdited = false;
            m_UTCtimeBeingEdited = false;
            m_TimeZoneBeingEdited = false;
            Close();
        }

        private void butApply_Click(object sender, EventArgs e)
        {
            // The result is ignored. On failure the dialog stays open and Apply keeps its current
            // state.
            DoApply();
        }

        /// <summary>
        /// Sends each change the validator marks, in the order LMT offset, UTC, zone, and logs an
        /// event after each successful set. It returns false at the first refusal or failure. Steps
        /// already applied in this call stay applied, and the final Reset and Apply-disable are
        /// skipped.
        /// </summary>
        private bool DoApply()
        {
            // When CanApply returns false, nothing is sent.
            if (!m_Validator.CanApply(this)) return false;

            bool DidChange = false;

            int iLastEditType;
            IComparable aPreviousValue;

            // Apply time changes
            if (m_Validator.IsControlChanged(spinLMToffset, out iLastEditType, out aPreviousValue))
            {
                int lmtOffsetBefore = (int)ValrerenTime.LMTOffset.TotalMinutes; // Only used for logging

                // The spin value is in whole minutes (IsFloatValue is false) and is cast to int
                // before sending.
                if (!m_StatBroker.SetServerTime_LMTOffset((int)spinLMToffset.Value))
                {
                    // Statistics know what is error, and has shown this already to end user
                    MessageBox.Show(Valreren.Translation.Translator.Translate("LMT offset could not be set"),
                        Valreren.Translation.Translator.Translate("Error"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                m_RcEvLogBroker.RcSubmitEvent(
                    new RcGeneralEvent(
                        RcUserActionIDs.ChangeLMToffset,
                        // VALREREN LMT Offset set after change:
                        ((int)spinLMToffset.Value).ToString(),
                        // VALREREN LMT Offset set before change:
                        lmtOffsetBefore.ToString(),
                        UnitConverter.GetUnitString(Unit.Minutes),
                        Guid.Empty, Translator.Translate("Clock setting"),
                        "",
                        ValrerenForm.CurrentUser.Name
                    )
                );
                m_LMToffsetBeingEdited = false;
                DidChange = true;
            }

            // A change in either editor sends the combined date and time.
            if (m_Validator.IsControlChanged(dateEditUTC, out iLastEditType, out aPreviousValue) || m_Validator.IsControlChanged(timeEditUTC, out iLastEditType, out aPreviousValue))
            {
                DateTime UTCtimeBefore = ValrerenTime.UtcNow; // Used only for logging

                // The date comes from one editor and the time from the other, to whole seconds.
                // Milliseconds are dropped and the Kind is Unspecified.
                DateTime UTCtimeGui = new DateTime(dateEditUTC.DateTime.Year, dateEditUTC.DateTime.Month, dateEditUTC.DateTime.Day,
                    timeEditUTC.Time.Hour, timeEditUTC.Time.Minute, timeEditUTC.Time.Second);

                // Large step warning limit: seconds
                int autoLimit = 60;
                // A configured limit of 0 or less keeps the 60-second default.
                if (m_SysSettings.ClockConfigParams.LargeUTCchangeLimit > 0)
                    autoLimit = m_SysSettings.ClockConfigParams.LargeUTCchangeLimit;
                TimeSpan ws = new TimeSpan(0, 0, autoLimit);
                TimeSpan wsNeg = new TimeSpan(0, 0, -autoLimit);
                // Example with the default of 60: the editors show 12:02:00 while the current UTC
                // is 12:00:30, giving 90 s. That is outside ±60 s, so the user is asked, and
                // answering No returns false without setting anything.
                TimeSpan diff = UTCtimeGui.Subtract(UTCtimeBefore);
                if (diff > ws || diff < wsNeg)
                {
                    if (MessageBox.Show(Valreren.Translation.Translator.Translate("Are you sure you want to change UTC\n") +
                        Valreren.Translation.Translator.Translate("more than ") + autoLimit +
                        Valreren.Translation.Translator.Translate(" seconds?\n") +
                        Valreren.Translation.Translator.Translate("Remember that it may cause logs\n") +
                        Valreren.Translation.Translator.Translate("appear confusing."),
                        Valreren.Translation.Translator.Translate("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation)
                        == DialogResult.No)
                        return false;
                }
                if (!m_StatBroker.SetServerTime_UTC(UTCtimeGui))
                {
                    // Statistics know what is error, and has shown this already to end user
                    MessageBox.Show(Valreren.Translation.Translator.Translate("UTC time could not be set"),
                        Valreren.Translation.Translator.Translate("Error"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                m_RcEvLogBroker.RcSubmitEvent(
                    new RcGeneralEvent(
                        RcUserActionIDs.ChangeUTCDateTime,
                        UTCtimeGui.ToString(),
                        UTCtimeBefore.ToString(),
                        "",
                        Guid.Empty, Translator.Translate("Clock setting"),
                        "",
                        ValrerenForm.CurrentUser.Name
                    )
                );
                m_UTCdateBeingEdited = false;
                m_UTCtimeBeingEdited = false;
                DidChange = true;
            }

            // A null selection skips the zone step even when the validator marks the combo as
            // changed.
            if (m_Validator.IsControlChanged(cmbTimeZones, out iLastEditType, out aPreviousValue) && cmbTimeZones.SelectedItem != null)
            {
                string standardNameToSet = "";
                // The display name is mapped back to a StandardName, using the first entry with
                // that display name. No match leaves the name empty, which is reported as an
                // error. Only the name is sent; chkDaylightSaving is not read here.
                foreach (TimeZoneInfo tzi in m_TimeZoneData.allZones)
                {
                    if (tzi.DisplayName.Equals(cmbTimeZones.SelectedItem.ToString()))
                    {
                        standardNameToSet = tzi.StandardName;
                        break;
                    }
                }
                if ((standardNameToSet == "") || (!m_StatBroker.SetServerTime_TimeZone(standardNameToSet)))
                {
                    // Statistics know what is error, and has shown this already to end user
                    MessageBox.Show(Valreren.Translation.Translator.Translate("The time zone could not be set"),
                        Valreren.Translation.Translator.Translate("Error"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                // m_OriginalTimeZone, set in Load or SyncPartners, is logged as the before value.
                m_RcEvLogBroker.RcSubmitEvent(
                    new RcGeneralEvent(
                        RcUserActionIDs.ChangeTimeZone,
                        cmbTimeZones.SelectedItem.ToString(),
                        m_OriginalTimeZone,
                        "",
                        Guid.Empty, Translator.Translate("Clock setting"),
                        "",
                        ValrerenForm.CurrentUser.Name
                    )
                );
                m_TimeZoneBeingEdited = false;
                DidChange = true;
            }

            // This runs before Reset, so UTC editors the validator still reports as changed keep
            // their entered values until a later timer tick refreshes them.
            if (DidChange)
                ShowCurrentTime();

            // Turn off apply button, and mark all controls as unchanged.
            // This will not run if code raised exception
            butApply.Enabled = false;
            m_Validator.Reset();

            return true;
        }

        /// <summary>
        /// Asks only while one of the editing flags is set; answering No cancels the close. The
        /// SyncPartners handler is removed only for a close that goes ahead. Removing it with a new
        /// EventHandler works because delegates compare equal on target and method.
        /// </summary>
        private void ClockSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_LMToffsetBeingEdited || m_UTCdateBeingEdited || m_UTCtimeBeingEdited || m_TimeZoneBeingEdited)
            {
                if (MessageBox.Show(Valreren.Translation.Translator.Translate("Are you sure you want to discard your changes?"),
                    Valreren.Translation.Translator.Translate("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation)
                    == DialogResult.No)
                    e.Cancel = true;
            }
            if (!e.Cancel)
                ValrerenTime.SyncPartners -= new EventHandler(ValrerenTime_SyncPartners);
        }

        /// <summary>
        /// Runs once a second, at the interval set in InitializeComponent.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            ShowCurrentTime();
        }

        /// <summary>
        /// Updates both reading labels, then rewrites each UTC editor from ValrerenTime.UtcNow
        /// unless the validator reports it changed or it has focus. This lets a user's partial edit
        /// survive the one-second refresh. It is called from Load, the timer, SyncPartners and
        /// DoApply.
        /// </summary>
        private void ShowCurrentTime()
        {
            lblLMTcurrentReading.Text = ValrerenTime.Now.ToStandardDateAndTime();
            lblUTCcurrentReading.Text = ValrerenTime.UtcNow.ToStandardDateAndTime();

            m_BeingSWupdated = true;
            {
                // Update UTC edit controls if user is not editing them:
                int iLastEditType = -1;
                IComparable aPreviousValue;

                // Refresh date edit control unless user has started editing it
                if  (!m_Validator.IsControlChanged(dateEditUTC, out iLastEditType, out aPreviousValue) && !dateEditUTC.ContainsFocus)
                {
                    m_BeingSWupdated = true;
                    m_Validator.BeginSWupdate(dateEditUTC);
                    // Both editors are fed from UtcNow. DoApply later takes only the date from
                    // dateEditUTC and only the time from timeEditUTC.
                    dateEditUTC.DateTime = ValrerenTime.UtcNow;
                    m_Validator.EndSWupdate(dateEditUTC);
                    m_BeingSWupdated = false;
                }
                // Refresh time edit control unless user has started editing it
                if (!m_Validator.IsControlChanged(timeEditUTC, out iLastEditType, out aPreviousValue) && !timeEditUTC.ContainsFocus)
                {
                    m_BeingSWupdated = true;
                    m_Validator.BeginSWupdate(timeEditUTC);
                    timeEditUTC.Time = ValrerenTime.UtcNow;
                    m_Validator.EndSWupdate(timeEditUTC);
                    m_BeingSWupdated = false;
                }
            }
            m_BeingSWupdated = false;
        }

        /// <summary>
        /// Wired in InitializeComponent but takes no action, as do the two handlers below.
        /// </summary>
        private void spinLMToffset_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
        }

        private void dateEditUTC_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
        }

        private void timeEditUTC_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
        }

        private void cmdAdvance_Click(object sender, EventArgs e)
        {
            AdvanceOrRetard(true);
        }

        private void cmdRetard_Click(object sender, EventArgs e)
        {
            AdvanceOrRetard(false);
        }

        /// <summary>
        /// In the reduced layout the step goes to the server at once and the dialog closes. In the
        /// full layout only the spin value moves, and the user must still Apply.
        /// </summary>
        private void AdvanceOrRetard(bool doAdvance)
        {
            // Authentication is checked for the ChangeLMToffset action before either mode acts. A
            // false result does nothing.
            if (!m_Validator.IsAuthenticated((int)RcUserActionIDs.ChangeLMToffset, cmdRetard)) return;

            bool GotChanged = false;

            if (m_EasyLMTchangeOnly)
            { // In this easy mode, LMT is changed, UTC and DST are unchanged:
                int lmtOffsetBefore = (int)ValrerenTime.LMTOffset.TotalMinutes;
                // lmtOffsetAfter is computed only for the event log, because the server applies
                // the step itself through SetServerTime_AdvanceLMT or SetServerTime_RetardLMT. For
                // a retard it is recomputed with the negated step.
                int lmtOffsetAfter = ValrerenTime.CalculateAdvanceRetardLMToffset(lmtOffsetBefore, m_SysSettings.ClockConfigParams.AdvanceRetardStepSize);

                if (doAdvance)
                    GotChanged = m_StatBroker.SetServerTime_AdvanceLMT(m_SysSettings.ClockConfigParams.AdvanceRetardStepSize);
                else
                {
                    lmtOffsetAfter = ValrerenTime.CalculateAdvanceRetardLMToffset(lmtOffsetBefore, -m_SysSettings.ClockConfigParams.AdvanceRetardStepSize);
                    GotChanged = m_StatBroker.SetServerTime_RetardLMT(m_SysSettings.ClockConfigParams.AdvanceRetardStepSize);
                }
                // Logs and closes only on success. On failure the dialog stays open.
                if (GotChanged)
                {
                    m_RcEvLogBroker.RcSubmitEvent(
                    new RcGeneralEvent(
                        RcUserActionIDs.ChangeLMToffset,
                        // VALREREN LMT Offset set after change:
                        lmtOffsetAfter.ToString(),
                        // VALREREN LMT Offset set before change:
                        lmtOffsetBefore.ToString(),
                        UnitConverter.GetUnitString(Unit.Minutes),
                        Guid.Empty, Translator.Translate("Clock setting"),
                        "",
                        ValrerenForm.CurrentUser.Name
                    )
                );
                Close();
                }
                // else Statistics has already handled and shown error to user through ValrerenTimeHandling.dll
            }
            else
            { // This is simple LMT-only slide control only:
                // Same calculation with the current spin value as the base. The result is written
                // only to the spin editor.
                if (doAdvance)
                    spinLMToffset.Value = ValrerenTime.CalculateAdvanceRetardLMToffset((int)spinLMToffset.Value, m_SysSettings.ClockConfigParams.AdvanceRetardStepSize);
                else
                    spinLMToffset.Value = ValrerenTime.CalculateAdvanceRetardLMToffset((int)spinLMToffset.Value, -m_SysSettings.ClockConfigParams.AdvanceRetardStepSize);

                butApply.Enabled = true; // User must confirm with apply
            }
        }

        #region DaylightSavingsTime
        /// <summary>
        /// Takes no action on change. The checkbox is registered with the validator in Load.
        /// </summary>
        private void chkDaylightSaving_CheckedChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #endregion

        #region Obsolete..???
        /// <summary>
        /// Reads zone data fresh from the broker rather than from the cached m_TimeZoneData, and
        /// matches currentZone's StandardName in the list. It then shows the match's display name,
        /// daylight-saving data, the zone count and the base UTC offset in minutes, or a notice
        /// when nothing matches.
        /// </summary>
        private void butTest_Click(object sender, EventArgs e)
        {
            // Normally, the new standard time zone should be set, but it is not always that easy:
            // https://support.microsoft.com/en-us/kb/973627

            // A time zone info object containing current time zone as a zone object:
            TimeZoneInfo currTimeZone = null;

            TimeZoneData tzd = m_StatBroker.GetTimeZoneInformation();

            // Find the current time zone from a list obtained from ValrerenTimeHandling.dll in the following 
            // whereafter the value is set into the new [modifiable] variable.
            foreach (TimeZoneInfo tzi in tzd.allZones)
            {
                if (tzi.StandardName.Equals(tzd.currentZone.StandardName))
                {
                    currTimeZone = tzi;
                    break;
                }
            }

            if (currTimeZone==null)
                MessageBox.Show("The returned time zone information did not produce current zone info");
            else
                MessageBox.Show("The current time zone StandardName is " + tzd.currentZone.StandardName + 
                    "\nIn the list of time zones, this is called\n" + currTimeZone.DisplayName + 
                    "\nand its daylight saving data are:\nDaylightName: " + currTimeZone.DaylightName + 
                    "\nSupportsDaylightSavingTime: " + currTimeZone.SupportsDaylightSavingTime + 
                    "\nThere is " + tzd.allZones.Count + " time zones on Main PC.\nThe UTC offset in current time zone is " + 
                    currTimeZone.BaseUtcOffset.TotalMinutes + ".\nMessage: " + tzd.msg);
        }
        #endregion

        /// <summary>
        /// m_EasyLMTchangeOnly must be cleared before AdaptToConfiguration runs, because the layout
        /// reads it.
        /// </summary>
        private void butMore_Click(object sender, EventArgs e)
        {
            m_EasyLMTchangeOnly = false;
            AdaptToConfiguration();
            // This time, there's no more to display here, so we don't check without turning off butMore
            butMore.Visible = false;
        }

        /// <summary>
        /// Wraps instead of clamping. With Increment 5 and MaxValue 720, spinning up from 718 gives
        /// 723, which is 3 past the maximum, so the value becomes MinValue + 3. Spinning down from
        /// MinValue + 2 becomes MaxValue - 3. Setting e.Handled stops the control's own step.
        /// </summary>
        private void spinLMToffset_Spin(object sender, DevExpress.XtraEditors.Controls.SpinEventArgs e)
        {
            // Rollover when setting LMT offset:
            if (e.IsSpinUp)
            {
                if (spinLMToffset.Value + spinLMToffset.Properties.Increment > spinLMToffset.Properties.MaxValue)
                {
                    spinLMToffset.Value = spinLMToffset.Properties.MinValue + (spinLMToffset.Value + spinLMToffset.Properties.Increment - spinLMToffset.Properties.MaxValue);
                    e.Handled = true; // Thereby we avoid an attempt to set a value out of prescribed range
                }
            }
            else
            {
                if (spinLMToffset.Value - spinLMToffset.Properties.Increment < spinLMToffset.Properties.MinValue)
                {
                    spinLMToffset.Value = spinLMToffset.Properties.MaxValue + (spinLMToffset.Value - spinLMToffset.Properties.Increment - spinLMToffset.Properties.MinValue);
                    e.Handled = true; // Thereby we avoid an attempt to set a value out of prescribed range
                }
            }
        }

        /// <summary>
        /// Ignored while code is writing. A user selection marks the zone as edited, which makes
        /// FormClosing ask before discarding, and it enables Apply.
        /// </summary>
        private void cmbTimeZones_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_BeingSWupdated)
            {
                m_TimeZoneBeingEdited = true;
                butApply.Enabled = true;
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Controls created by InitializeComponent, with positions and texts taken from the form's
        /// resources.
        /// </summary>
        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Button butApply;
        private DevExpress.XtraEditors.GroupControl grpCurrentTime;
        private DevExpress.XtraEditors.LabelControl lblUTCcurrentLabel;
        private DevExpress.XtraEditors.LabelControl lblLMTcurrentReading;
        private DevExpress.XtraEditors.LabelControl lblLMTcurrentLabel;
        private DevExpress.XtraEditors.LabelControl lblUTCcurrentReading;
        private System.Windows.Forms.Timer timer1;
        private DevExpress.XtraEditors.CheckEdit chkDaylightSaving;
        private DevExpress.XtraEditors.GroupControl grpSetLMT;
        private DevExpress.XtraEditors.LabelControl lblSetLMT;
        private DevExpress.XtraEditors.GroupControl grpSetUTC;
        private DevExpress.XtraEditors.LabelControl lblSetUTC2;
        private DevExpress.XtraEditors.TimeEdit timeEditUTC;
        private DevExpress.XtraEditors.LabelControl lblSetUTC;
        private DevExpress.XtraEditors.DateEdit dateEditUTC;
        private DevExpress.XtraEditors.SimpleButton cmdRetard;
        private DevExpress.XtraEditors.SimpleButton cmdAdvance;
        private DevExpress.XtraEditors.GroupControl grpStandardTimeSetting;
        private DevExpress.XtraEditors.LabelControl lblTimeZone;
        private DevExpress.XtraEditors.ComboBoxEdit cmbTimeZones;
        private DevExpress.XtraEditors.SpinEdit spinLMToffset;
        private DevExpress.XtraEditors.LabelControl lblLMToffsetUnit;
        private DevExpress.XtraEditors.LabelControl lblChangeNotPossible;
        private System.Windows.Forms.Button butMore;
        private DevExpress.XtraEditors.LabelControl lblLMTcontrolledExternally1;
        private DevExpress.XtraEditors.LabelControl lblLMTcontrolledExternally2;
        private DevExpress.XtraEditors.LabelControl lblUTCcontrolledExternally2;
        private DevExpress.XtraEditors.LabelControl lblUTCcontrolledExternally1;

        /// <summary>
        /// Container that owns timer1. Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// components is disposed only on an explicit dispose, then the base class cleans up the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The spin editor's range and step, the timer interval, and the event wiring set here are
        /// what the handlers above rely on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClockSettings));
            this.butOK = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.butApply = new System.Windows.Forms.Button();
            this.grpCurrentTime = new DevExpress.XtraEditors.GroupControl();
            this.lblUTCcurrentReading = new DevExpress.XtraEditors.LabelControl();
            this.lblUTCcurrentLabel = new DevExpress.XtraEditors.LabelControl();
            this.lblLMTcurrentReading = new DevExpress.XtraEditors.LabelControl();
            this.lblLMTcurrentLabel = new DevExpress.XtraEditors.LabelControl();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.chkDaylightSaving = new DevExpress.XtraEditors.CheckEdit();
            this.grpSetLMT = new DevExpress.XtraEditors.GroupControl();
            this.lblLMToffsetUnit = new DevExpress.XtraEditors.LabelControl();
            this.spinLMToffset = new DevExpress.XtraEditors.SpinEdit();
            this.cmdRetard = new DevExpress.XtraEditors.SimpleButton();
            this.cmdAdvance = new DevExpress.XtraEditors.SimpleButton();
            this.lblSetLMT = new DevExpress.XtraEditors.LabelControl();
            this.grpSetUTC = new DevExpress.XtraEditors.GroupControl();
            this.lblSetUTC2 = new DevExpress.XtraEditors.LabelControl();
            this.timeEditUTC = new DevExpress.XtraEditors.TimeEdit();
            this.lblSetUTC = new DevExpress.XtraEditors.LabelControl();
            this.dateEditUTC = new DevExpress.XtraEditors.DateEdit();
            this.grpStandardTimeSetting = new DevExpress.XtraEditors.GroupControl();
            this.cmbTimeZones = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblTimeZone = new DevExpress.XtraEditors.LabelControl();
            this.lblChangeNotPossible = new DevExpress.XtraEditors.LabelControl();
            this.butMore = new System.Windows.Forms.Button();
            this.lblLMTcontrolledExternally1 = new DevExpress.XtraEditors.LabelControl();
            this.lblLMTcontrolledExternally2 = new DevExpress.XtraEditors.LabelControl();
            this.lblUTCcontrolledExternally2 = new DevExpress.XtraEditors.LabelControl();
            this.lblUTCcontrolledExternally1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.grpCurrentTime)).BeginInit();
            this.grpCurrentTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDaylightSaving.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSetLMT)).BeginInit();
            this.grpSetLMT.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinLMToffset.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSetUTC)).BeginInit();
            this.grpSetUTC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeEditUTC.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditUTC.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditUTC.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpStandardTimeSetting)).BeginInit();
            this.grpStandardTimeSetting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTimeZones.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // butOK
            // 
            resources.ApplyResources(this.butOK, "butOK");
            this.butOK.Name = "butOK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // butApply
            // 
            resources.ApplyResources(this.butApply, "butApply");
            this.butApply.Name = "butApply";
            this.butApply.UseVisualStyleBackColor = true;
            this.butApply.Click += new System.EventHandler(this.butApply_Click);
            // 
            // grpCurrentTime
            // 
            resources.ApplyResources(this.grpCurrentTime, "grpCurrentTime");
            this.grpCurrentTime.Controls.Add(this.lblUTCcurrentReading);
            this.grpCurrentTime.Controls.Add(this.lblUTCcurrentLabel);
            this.grpCurrentTime.Controls.Add(this.lblLMTcurrentReading);
            this.grpCurrentTime.Controls.Add(this.lblLMTcurrentLabel);
            this.grpCurrentTime.Name = "grpCurrentTime";
            // 
            // lblUTCcurrentReading
            // 
            this.lblUTCcurrentReading.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblUTCcurrentReading.Appearance.Font")));
            resources.ApplyResources(this.lblUTCcurrentReading, "lblUTCcurrentReading");
            this.lblUTCcurrentReading.Name = "lblUTCcurrentReading";
            // 
            // lblUTCcurrentLabel
            // 
            resources.ApplyResources(this.lblUTCcurrentLabel, "lblUTCcurrentLabel");
            this.lblUTCcurrentLabel.Name = "lblUTCcurrentLabel";
            // 
            // lblLMTcurrentReading
            // 
            this.lblLMTcurrentReading.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblLMTcurrentReading.Appearance.Font")));
            resources.ApplyResources(this.lblLMTcurrentReading, "lblLMTcurrentReading");
            this.lblLMTcurrentReading.Name = "lblLMTcurrentReading";
            // 
            // lblLMTcurrentLabel
            // 
            resources.ApplyResources(this.lblLMTcurrentLabel, "lblLMTcurrentLabel");
            this.lblLMTcurrentLabel.Name = "lblLMTcurrentLabel";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // chkDaylightSaving
            // 
            resources.ApplyResources(this.chkDaylightSaving, "chkDaylightSaving");
            this.chkDaylightSaving.Name = "chkDaylightSaving";
            this.chkDaylightSaving.Properties.Caption = resources.GetString("chkDaylightSaving.Properties.Caption");
            this.chkDaylightSaving.CheckedChanged += new System.EventHandler(this.chkDaylightSaving_CheckedChanged);
            // 
            // grpSetLMT
            // 
            resources.ApplyResources(this.grpSetLMT, "grpSetLMT");
            this.grpSetLMT.Controls.Add(this.lblLMToffsetUnit);
            this.grpSetLMT.Controls.Add(this.spinLMToffset);
            this.grpSetLMT.Controls.Add(this.cmdRetard);
            this.grpSetLMT.Controls.Add(this.cmdAdvance);
            this.grpSetLMT.Controls.Add(this.lblSetLMT);
            this.grpSetLMT.Name = "grpSetLMT";
            // 
            // lblLMToffsetUnit
            // 
            resources.ApplyResources(this.lblLMToffsetUnit, "lblLMToffsetUnit");
            this.lblLMToffsetUnit.Name = "lblLMToffsetUnit";
            // 
            // spinLMToffset
            // 
            resources.ApplyResources(this.spinLMToffset, "spinLMToffset");
            this.spinLMToffset.Name = "spinLMToffset";
            this.spinLMToffset.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinLMToffset.Properties.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.spinLMToffset.Properties.IsFloatValue = false;
            this.spinLMToffset.Properties.Mask.EditMask = resources.GetString("spinLMToffset.Properties.Mask.EditMask");
            this.spinLMToffset.Properties.MaxValue = new decimal(new int[] {
            720,
            0,
            0,
            0});
            this.spinLMToffset.Properties.MinValue = new decimal(new int[] {
            719,
            0,
            0,
            -2147483648});
            this.spinLMToffset.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.spinLMToffset_Spin);
            this.spinLMToffset.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spinLMToffset_EditValueChanging);
            // 
            // cmdRetard
            // 
            resources.ApplyResources(this.cmdRetard, "cmdRetard");
            this.cmdRetard.Name = "cmdRetard";
            this.cmdRetard.Click += new System.EventHandler(this.cmdRetard_Click);
            // 
            // cmdAdvance
            // 
            resources.ApplyResources(this.cmdAdvance, "cmdAdvance");
            this.cmdAdvance.Name = "cmdAdvance";
            this.cmdAdvance.Click += new System.EventHandler(this.cmdAdvance_Click);
            // 
            // lblSetLMT
            // 
            resources.ApplyResources(this.lblSetLMT, "lblSetLMT");
            this.lblSetLMT.Name = "lblSetLMT";
            // 
            // grpSetUTC
            // 
            resources.ApplyResources(this.grpSetUTC, "grpSetUTC");
            this.grpSetUTC.Controls.Add(this.lblSetUTC2);
            this.grpSetUTC.Controls.Add(this.timeEditUTC);
            this.grpSetUTC.Controls.Add(this.lblSetUTC);
            this.grpSetUTC.Controls.Add(this.dateEditUTC);
            this.grpSetUTC.Name = "grpSetUTC";
            // 
            // lblSetUTC2
            // 
            resources.ApplyResources(this.lblSetUTC2, "lblSetUTC2");
            this.lblSetUTC2.Name = "lblSetUTC2";
            // 
            // timeEditUTC
            // 
            resources.ApplyResources(this.timeEditUTC, "timeEditUTC");
            this.timeEditUTC.Name = "timeEditUTC";
            this.timeEditUTC.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.timeEditUTC.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.timeEditUTC_EditValueChanging);
            // 
            // lblSetUTC
            // 
            resources.ApplyResources(this.lblSetUTC, "lblSetUTC");
            this.lblSetUTC.Name = "lblSetUTC";
            // 
            // dateEditUTC
            // 
            resources.ApplyResources(this.dateEditUTC, "dateEditUTC");
            this.dateEditUTC.Name = "dateEditUTC";
            this.dateEditUTC.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.dateEditUTC.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dateEditUTC.Properties.Buttons"))))});
            this.dateEditUTC.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEditUTC.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.dateEditUTC_EditValueChanging);
            // 
            // grpStandardTimeSetting
            // 
            resources.ApplyResources(this.grpStandardTimeSetting, "grpStandardTimeSetting");
            this.grpStandardTimeSetting.Controls.Add(this.cmbTimeZones);
            this.grpStandardTimeSetting.Controls.Add(this.lblTimeZone);
            this.grpStandardTimeSetting.Controls.Add(this.chkDaylightSaving);
            this.grpStandardTimeSetting.Name = "grpStandardTimeSetting";
            // 
            // cmbTimeZones
            // 
            resources.ApplyResources(this.cmbTimeZones, "cmbTimeZones");
            this.cmbTimeZones.Name = "cmbTimeZones";
            this.cmbTimeZones.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbTimeZones.Properties.Buttons"))))});
            this.cmbTimeZones.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbTimeZones.SelectedIndexChanged += new System.EventHandler(this.cmbTimeZones_SelectedIndexChanged);
            // 
            // lblTimeZone
            // 
            resources.ApplyResources(this.lblTimeZone, "lblTimeZone");
            this.lblTimeZone.Name = "lblTimeZone";
            // 
            // lblChangeNotPossible
            // 
            this.lblChangeNotPossible.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblChangeNotPossible.Appearance.Font")));
            this.lblChangeNotPossible.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.lblChangeNotPossible, "lblChangeNotPossible");
            this.lblChangeNotPossible.Name = "lblChangeNotPossible";
            // 
            // butMore
            // 
            resources.ApplyResources(this.butMore, "butMore");
            this.butMore.Name = "butMore";
            this.butMore.UseVisualStyleBackColor = true;
            this.butMore.Click += new System.EventHandler(this.butMore_Click);
            // 
            // lblLMTcontrolledExternally1
            // 
            this.lblLMTcontrolledExternally1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblLMTcontrolledExternally1.Appearance.Font")));
            this.lblLMTcontrolledExternally1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.lblLMTcontrolledExternally1, "lblLMTcontrolledExternally1");
            this.lblLMTcontrolledExternally1.Name = "lblLMTcontrolledExternally1";
            // 
            // lblLMTcontrolledExternally2
            // 
            this.lblLMTcontrolledExternally2.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblLMTcontrolledExternally2.Appearance.Font")));
            this.lblLMTcontrolledExternally2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.lblLMTcontrolledExternally2, "lblLMTcontrolledExternally2");
            this.lblLMTcontrolledExternally2.Name = "lblLMTcontrolledExternally2";
            // 
            // lblUTCcontrolledExternally2
            // 
            this.lblUTCcontrolledExternally2.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblUTCcontrolledExternally2.Appearance.Font")));
            this.lblUTCcontrolledExternally2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.lblUTCcontrolledExternally2, "lblUTCcontrolledExternally2");
            this.lblUTCcontrolledExternally2.Name = "lblUTCcontrolledExternally2";
            // 
            // lblUTCcontrolledExternally1
            // 
            this.lblUTCcontrolledExternally1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblUTCcontrolledExternally1.Appearance.Font")));
            this.lblUTCcontrolledExternally1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.lblUTCcontrolledExternally1, "lblUTCcontrolledExternally1");
            this.lblUTCcontrolledExternally1.Name = "lblUTCcontrolledExternally1";
            // 
            // ClockSettings
            // 
            this.AcceptButton = this.butOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.Controls.Add(this.lblUTCcontrolledExternally2);
            this.Controls.Add(this.lblUTCcontrolledExternally1);
            this.Controls.Add(this.lblLMTcontrolledExternally2);
            this.Controls.Add(this.lblLMTcontrolledExternally1);
            this.Controls.Add(this.butMore);
            this.Controls.Add(this.lblChangeNotPossible);
            this.Controls.Add(this.grpStandardTimeSetting);
            this.Controls.Add(this.grpSetUTC);
            this.Controls.Add(this.grpSetLMT);
            this.Controls.Add(this.grpCurrentTime);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butApply);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ClockSettings";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ClockSettings_FormClosing);
            this.Load += new System.EventHandler(this.ClockSettings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grpCurrentTime)).EndInit();
            this.grpCurrentTime.ResumeLayout(false);
            this.grpCurrentTime.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDaylightSaving.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSetLMT)).EndInit();
            this.grpSetLMT.ResumeLayout(false);
            this.grpSetLMT.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinLMToffset.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSetUTC)).EndInit();
            this.grpSetUTC.ResumeLayout(false);
            this.grpSetUTC.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeEditUTC.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditUTC.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditUTC.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpStandardTimeSetting)).EndInit();
            this.grpStandardTimeSetting.ResumeLayout(false);
            this.grpStandardTimeSetting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTimeZones.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
