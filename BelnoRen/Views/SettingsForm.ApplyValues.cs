/*
 * Applies the edited values of the settings form to the configuration and submits audit events for
 * the controls that changed. ApplyValues first asks for confirmation if user authentication was
 * toggled, then shows a wait form and applies the e-mail notification settings. Only when the
 * validator reports a change does it walk the setting groups in a fixed order. In each group a
 * shared flag records whether any of its controls changed; if so, one broker Configure call
 * receives all of the group's current values, changed or not. Afterwards the validator is reset,
 * terminal server settings are saved if their control reports a change, and the broker persists
 * everything to file before the wait form closes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using Valreren.Translation;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.ModelViewController;
using Valreren.Business.Interfaces;
using Valreren.Framework.Business.Interfaces;
using BelnoRen.Views.Settings.Controls;
using DevExpress.XtraEditors;
using Valreren.Framework.Utilities;
using System.Configuration;
using Valreren.Foundation.LogHandling;
using Valreren.Foundation.UserAuthenticationMonitor;
using ALVITIA.Valreren6.Business.LoadData;


namespace BelnoRen.Views
{
    public partial class SettingsForm : MVCViewBase
    {
        


        #region private methods
         /// <summary>
        /// Changed setting to be refelcted in the configuration.
        /// </summary>
        private void ApplyValues()
        {
            // find security related changes:
            int enumAsInt = -1;
            // Receives the stored value of the control just checked. The single-control
            // IsControlChanged calls below all reuse it, so it only means something right after
            // the call that filled it.
            IComparable oldValue;
            // The authentication checkbox is checked here, before the wait form or any saving, so
            // the confirmation dialog can come first. The Security group checks the same control
            // again, which relies on the validator not being reset in between.
            bool isUaEnabledChanged = m_Validator.IsControlChanged(this.cbUserAuthenticationEnabled, out enumAsInt, out oldValue);

            // user Authenitication:
            bool isValChanged = false;
            // The verb comes from the new checkbox state. A box that is now checked gives the
            // translated "enable", so the question is the translated pieces joined around that
            // word.
            string enableDisable = Translator.Translate("disable");
            if (cbUserAuthenticationEnabled.Checked)
                enableDisable = Translator.Translate("enable");
            // The dialog appears only when the authentication checkbox changed. Yes sets
            // isValChanged. No leaves it false, and the Security group then puts the checkbox back
            // to its stored value instead of saving it.
            if (isUaEnabledChanged)
            {
                // The question is built from three separately translated fragments, so each
                // fragment must have its own translation entry.
                if (MessageBox.Show(Translator.Translate("Are you sure you want to ") 
                    + enableDisable + Translator.Translate(" User Authentication?"), 
                    Translator.Translate("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    isValChanged = true;
            }

            // The wait form opens only after the confirmation answer is in. It is closed at the
            // end of the method, and closed and reopened around the import file name warning.
            WaitForm.Show(Translator.Translate("Applying changes"), true);

            // email notification form has it's own apply rule
            ApplyEmailNotificationSettings();


            // E-mail notification settings are applied before this test, so they are handled even
            // when no validator-tracked control changed. When this is false, every group below is
            // skipped, but the validator reset, the terminal server save and the file persistence
            // after the block still run.
            if (m_Validator.AnyControlChanged())
            {
                // This flag is shared by all groups. Each group clears it, sets it for any changed
                // control, and calls its broker Configure method once if it is set.
                bool validateValueWasChanged = false;

                // Four pole structure alarming
                validateValueWasChanged = false;
                // primaryName labels every audit event of the current group and is reassigned at
                // the start of each group.
                string primaryName = "Fourpole";
                // The out enumAsInt is the user action ID the validator gives for this control.
                // Enum.ToObject turns it into RcUserActionIDs without checking that the number is
                // a defined member. For checkboxes the new state goes in as an enabled flag, and
                // the value description and unit stay empty.
                if (m_Validator.IsControlChanged(this.checkEdit_CutOffOutOfRangeAlarmWhileTimerIsRunning, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        RcEventRoutines.BoolAsEnabledFlag(checkEdit_CutOffOutOfRangeAlarmWhileTimerIsRunning.Checked),
                        ""/*value descr*/, ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // Time edits log the displayed text as the new value. The stored old value is
                // formatted through IniValAsHoursMinutes, with an hours-minutes unit.
                if (m_Validator.IsControlChanged(this.timeEdit_TimeFromAllSignalsOffToDisconnected, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.timeEdit_TimeFromAllSignalsOffToDisconnected.Text, RcEventRoutines.IniValAsHoursMinutes(oldValue),
                        UnitConverter.GetUnitString(Unit.HoursMinutes), Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // Same time-edit pattern as above, for the cut-off time after plug-in.
                if (m_Validator.IsControlChanged(this.timeEdit_CutOffTimeAfterPlugIn, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.timeEdit_CutOffTimeAfterPlugIn.Text, RcEventRoutines.IniValAsHoursMinutes(oldValue),
                        UnitConverter.GetUnitString(Unit.HoursMinutes), Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                if (m_Validator.IsControlChanged(this.timeEdit_CutOffTimeAfterDefrost, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.timeEdit_CutOffTimeAfterDefrost.Text, RcEventRoutines.IniValAsHoursMinutes(oldValue),
                        UnitConverter.GetUnitString(Unit.HoursMinutes), Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // The defrosting-too-long switch and its time limit below are audited separately,
                // but both feed the same ConfigureFourPoleSettings call.
                if (m_Validator.IsControlChanged(this.checkEdit_EnableDefrostingTooLongAlarm, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        RcEventRoutines.BoolAsEnabledFlag(checkEdit_EnableDefrostingTooLongAlarm.Checked),
                        ""/*value descr*/, ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                if (m_Validator.IsControlChanged(this.timeEdit_DefrostingTooLongTimeLimit, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.timeEdit_DefrostingTooLongTimeLimit.Text, RcEventRoutines.IniValAsHoursMinutes(oldValue),
                        UnitConverter.GetUnitString(Unit.HoursMinutes), Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // The FMM offline switch and its delay follow the same checkbox-then-time-edit
                // pairing.
                if (m_Validator.IsControlChanged(this.checkEdit_EnableFMMOfflineAlarm, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        RcEventRoutines.BoolAsEnabledFlag(checkEdit_EnableFMMOfflineAlarm.Checked),
                        ""/*value descr*/, ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                if (m_Validator.IsControlChanged(this.timeEdit_FMMOfflineAlarmDelay, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.timeEdit_FMMOfflineAlarmDelay.Text, RcEventRoutines.IniValAsHoursMinutes(oldValue),
                        UnitConverter.GetUnitString(Unit.HoursMinutes), Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // All eight values are sent together even if only one changed, so the broker gets
                // the complete four pole configuration. Time edits contribute only their
                // time-of-day part as a duration: a display of 01:30 becomes a TimeSpan of 1 hour
                // 30 minutes.
                if (validateValueWasChanged)
                    m_SettBroker.ConfigureFourPoleSettings(
                        checkEdit_CutOffOutOfRangeAlarmWhileTimerIsRunning.Checked,
                        timeEdit_TimeFromAllSignalsOffToDisconnected.Time.TimeOfDay,
                        timeEdit_CutOffTimeAfterPlugIn.Time.TimeOfDay,
                        timeEdit_CutOffTimeAfterDefrost.Time.TimeOfDay,
                        checkEdit_EnableDefrostingTooLongAlarm.Checked,
                        timeEdit_DefrostingTooLongTimeLimit.Time.TimeOfDay,
                        checkEdit_EnableFMMOfflineAlarm.Checked,
                        timeEdit_FMMOfflineAlarmDelay.Time.TimeOfDay);



                // Data obsoletion
                validateValueWasChanged = false;
                // Data obsoletion follows the same pattern: audit each changed control, then push
                // all five values in one call.
                primaryName = "Data Obsoletion";
                if (m_Validator.IsControlChanged(this.cbDataObsoletionEnabled, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        RcEventRoutines.BoolAsEnabledFlag(cbDataObsoletionEnabled.Checked),
                        ""/*value descr*/, ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // The PWR delay is a time edit, so its old value goes through the hours-minutes
                // formatter.
                if (m_Validator.IsControlChanged(this.teObsoletionDelay_PWR, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.teObsoletionDelay_PWR.Text, RcEventRoutines.IniValAsHoursMinutes(oldValue),
                        UnitConverter.GetUnitString(Unit.HoursMinutes), Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // The RDC delay is a spin edit. Its old value is logged with plain ToString, while
                // the time edits around it use the hours-minutes formatter.
                if (m_Validator.IsControlChanged(this.seObsoletionDelay_RDC, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.seObsoletionDelay_RDC.Text, oldValue.ToString(),
                        UnitConverter.GetUnitString(Unit.HoursMinutes), Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // The EXT and LGPRS delays below are time edits handled like the PWR delay.
                if (m_Validator.IsControlChanged(this.teObsoletionDelay_EXT, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.teObsoletionDelay_EXT.Text, RcEventRoutines.IniValAsHoursMinutes(oldValue),
                        UnitConverter.GetUnitString(Unit.HoursMinutes), Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                if (m_Validator.IsControlChanged(this.teObsoletionDelay_LGPRS, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.teObsoletionDelay_LGPRS.Text, RcEventRoutines.IniValAsHoursMinutes(oldValue),
                        UnitConverter.GetUnitString(Unit.HoursMinutes), Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // The RDC spin value is cast to int, which drops any fractional part (2.7 becomes
                // 2). The three time edits are passed as time-of-day durations.
                if (validateValueWasChanged)
                    m_SettBroker.ConfigureDataObsoletion(
                        cbDataObsoletionEnabled.Checked,
                        teObsoletionDelay_PWR.Time.TimeOfDay,
                        (int)seObsoletionDelay_RDC.Value,
                        teObsoletionDelay_EXT.Time.TimeOfDay,
                        teObsoletionDelay_LGPRS.Time.TimeOfDay);


                
                // Container Clean Up
                validateValueWasChanged = false;
                // Container clean-up covers the auto-delete switch, its delay and the
                // unacknowledged-alarms block checkbox.
                primaryName = "Container Clean Up";
                if (m_Validator.IsControlChanged(this.cbEnableAutoDelete, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        RcEventRoutines.BoolAsEnabledFlag(cbEnableAutoDelete.Checked),
                        ""/*value descr*/, ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // The delete delay is a time edit logged with the hours-minutes formatter.
                if (m_Validator.IsControlChanged(this.teDeleteDelay, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.teDeleteDelay.Text, RcEventRoutines.IniValAsHoursMinutes(oldValue),
                        UnitConverter.GetUnitString(Unit.HoursMinutes), Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // This checkbox's audit value comes from BoolAsBlockedFlag instead of
                // BoolAsEnabledFlag.
                if (m_Validator.IsControlChanged(this.cbBlockIfUnackedAlarms, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        RcEventRoutines.BoolAsBlockedFlag(cbBlockIfUnackedAlarms.Checked),
                        ""/*value descr*/, ""/*unit*/, Guid.Empty,
                         c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // The third argument is the negation of the block checkbox, so a checked box sends
                // false. The delay is rebuilt from the ticks of its time-of-day part: 02:00 on the
                // editor becomes a two-hour TimeSpan.
                if (validateValueWasChanged)
                    m_SettBroker.ConfigureReeferAutoDelete(
                        cbEnableAutoDelete.Checked,
                            new TimeSpan(teDeleteDelay.Time.TimeOfDay.Ticks),
                            !cbBlockIfUnackedAlarms.Checked);


                // disconnect alarms
                validateValueWasChanged = false;
                // Disconnect alarms pair an enable switch with a delay spin edit.
                primaryName = "Disconnect Alarms";
                if (m_Validator.IsControlChanged(this.cbEnableDisconnectAlarms, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        RcEventRoutines.BoolAsEnabledFlag(cbEnableDisconnectAlarms.Checked),
                        ""/*value descr*/, ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // seDisconnectDelay is a spin edit, but its old value goes through
                // IniValAsHoursMinutes for the audit entry.
                if (m_Validator.IsControlChanged(this.seDisconnectDelay, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.seDisconnectDelay.Text, RcEventRoutines.IniValAsHoursMinutes(oldValue),
                        UnitConverter.GetUnitString(Unit.HoursMinutes), Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // The spin value is taken as whole minutes after the int cast drops any fraction.
                // A value of 15 becomes new TimeSpan(0, 15, 0), fifteen minutes.
                if (validateValueWasChanged)
                    m_SettBroker.ConfigureLossOfPowerSurveillance(
                        cbEnableDisconnectAlarms.Checked,
                        new TimeSpan(0, (int)seDisconnectDelay.Value, 0));


                // periodic logging
                validateValueWasChanged = false;
                // Periodic logging has one switch and two spin edits, whose old values are logged
                // as plain text.
                primaryName = "Periodic logging";
                if (m_Validator.IsControlChanged(this.cbEnableTempLog, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        RcEventRoutines.BoolAsEnabledFlag(cbEnableTempLog.Checked),
                        ""/*value descr*/, ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // The auto-delete age is logged with a days unit.
                if (m_Validator.IsControlChanged(this.seTempLogAutodelteAge, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.seTempLogAutodelteAge.Text, oldValue.ToString(),
                        UnitConverter.GetUnitString(Unit.Days), Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // This spin edit's audit entry uses the percent unit.
                if (m_Validator.IsControlChanged(this.seAssumeRecycledDays, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.seAssumeRecycledDays.Text, oldValue.ToString(),
                        UnitConverter.GetUnitString(Unit.Percent), Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // Both spin values are cast to int before they reach ConfigureLogging, dropping
                // any fractional part.
                if (validateValueWasChanged)
                    m_SettBroker.ConfigureLogging(
                        cbEnableTempLog.Checked,
                              (int)seTempLogAutodelteAge.Value,
                              (int)seAssumeRecycledDays.Value);

                // Cleared again here, because the import file name check below may set it before
                // the load data group proper begins.
                validateValueWasChanged = false;
                // These hold the stored states of the radio-style options. Each multi-option group
                // below fills them through its own IsControlChanged calls.
                IComparable oldFirstOption, oldSecondOption, oldThirdOption, oldFourthOption;

                // data interchange load data
                // first we must make a validation to see if there will be any problems with that the file name is not constructed right
                // if this is the case we suppress settings to be saved for this field. Check the "damaged" checkbox and show a mesagebox.
                if (_loadDataCheckBox.Checked && !verifyLoadDataFileName())
                {
                    // The wait form is closed before the warning box is shown and reopened after
                    // the user dismisses it.
                    WaitForm.Close();
                    // The invalid automatic import is not saved as enabled.
                    // ConfigureLoadDataReadSettings further down receives this cleared state.
                    _loadDataCheckBox.Checked = false;

                    // The message and its caption are translated separately and shown as a warning
                    // with an OK button only.
                    string fileNameUnacceptableMsgStr = Translator.Translate("Import file name is not valid. Automatic import has been disabled.");
                    MessageBox.Show(fileNameUnacceptableMsgStr, Translator.Translate("Invalid import file name"), 
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // The same translated caption as at the start of the method is used when the
                    // wait form is reopened.
                    WaitForm.Show(Translator.Translate("Applying changes"), true);
                    // Switches to the tab that holds the checkbox. The cast requires the
                    // checkbox's direct parent to be a TabPage; any other parent throws
                    // InvalidCastException.
                    tabControl1.SelectTab((TabPage)_loadDataCheckBox.Parent);
                    // Within this method, _interceptClose is set only on this invalid-name path.
                    _interceptClose = true;
                    // The validator now compares the unchecked box with the stored value. If the
                    // stored value was also unchecked, as when the user just tried to turn import
                    // on, no change is reported and nothing is logged. If it was checked, the
                    // switch to disabled is logged under "Error in entered data".
                    if (m_Validator.IsControlChanged(this._loadDataCheckBox, out enumAsInt, out oldValue))
                    {
                        validateValueWasChanged = true;
                        m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                            (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                            RcEventRoutines.BoolAsEnabledFlag(_loadDataCheckBox.Checked),
                            ""/*value descr*/, ""/*unit*/, Guid.Empty,
                            c_ItemDesc/*item description*/, "Error in entered data", ValrerenForm.CurrentUser.Name));
                    }
                }
                // The same checkbox check runs again under the import group's own name, whether or
                // not the invalid-name path above ran.
                primaryName = "Automatic Planning data file import";
                if (m_Validator.IsControlChanged(this._loadDataCheckBox, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        RcEventRoutines.BoolAsEnabledFlag(_loadDataCheckBox.Checked),
                        ""/*value descr*/, ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // The four checks are joined with the non-short-circuit | so every call runs. That
                // keeps all four out holders definitely assigned for the code below, and leaves
                // enumAsInt holding the ID from the last call, optBadExpSPisDryReefer's. The
                // group's single event uses that ID.
                if (m_Validator.IsControlChanged(this.optBadExpSPisUnknownSP, out enumAsInt, out oldFirstOption)
                    | m_Validator.IsControlChanged(this.optBadExpSPisRecordToIgnore, out enumAsInt, out oldSecondOption)
                    | m_Validator.IsControlChanged(this.optBadExpSPisBadRecord, out enumAsInt, out oldThirdOption)
                    | m_Validator.IsControlChanged(this.optBadExpSPisDryReefer, out enumAsInt, out oldFourthOption))
                {
                    validateValueWasChanged = true;
                    // Both descriptions start as the first option's text. The new one is
                    // overwritten only when a later option is now checked, the old one only when a
                    // later option was stored as true.
                    string newValDesc = this.optBadExpSPisUnknownSP.Text;
                    string oldValDesc = this.optBadExpSPisUnknownSP.Text;
                    if (this.optBadExpSPisRecordToIgnore.Checked)
                        newValDesc = this.optBadExpSPisRecordToIgnore.Text;
                    else if (this.optBadExpSPisBadRecord.Checked)
                        newValDesc = this.optBadExpSPisBadRecord.Text;
                    else if (this.optBadExpSPisDryReefer.Checked)
                        newValDesc = this.optBadExpSPisDryReefer.Text;
                    bool flag;
                    // Old states come back as IComparable. ToString followed by bool.TryParse
                    // treats text such as "True" as selected. If the second option was stored as
                    // "True", the old description is the RecordToIgnore text; if none of the
                    // second to fourth parse as true, the first option's text stays.
                    if (bool.TryParse(oldSecondOption.ToString(), out flag) && flag)
                        oldValDesc = this.optBadExpSPisRecordToIgnore.Text;
                    else if (bool.TryParse(oldThirdOption.ToString(), out flag) && flag)
                        oldValDesc = this.optBadExpSPisBadRecord.Text;
                    else if (bool.TryParse(oldFourthOption.ToString(), out flag) && flag)
                        oldValDesc = this.optBadExpSPisDryReefer.Text;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        newValDesc, oldValDesc,
                        ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // This is the same three-way pattern for the location requirement. enumAsInt ends
                // with optLocationInContainerPlan's ID.
                if (m_Validator.IsControlChanged(this.optLocationAny, out enumAsInt, out oldFirstOption)
                    | m_Validator.IsControlChanged(this.optLocationNotEmpty, out enumAsInt, out oldSecondOption)
                    | m_Validator.IsControlChanged(this.optLocationInContainerPlan, out enumAsInt, out oldThirdOption))
                {
                    validateValueWasChanged = true;
                    // As above, both descriptions default to the first option's text until a later
                    // option is found checked or stored true.
                    string newValDesc = this.optLocationAny.Text;
                    string oldValDesc = this.optLocationAny.Text;
                    if (this.optLocationNotEmpty.Checked)
                        newValDesc = this.optLocationNotEmpty.Text;
                    else if (this.optLocationInContainerPlan.Checked)
                        newValDesc = this.optLocationInContainerPlan.Text;
                    bool flag;
                    if (bool.TryParse(oldSecondOption.ToString(), out flag) && flag)
                        oldValDesc = this.optLocationNotEmpty.Text;
                    else if (bool.TryParse(oldThirdOption.ToString(), out flag) && flag)
                        oldValDesc = this.optLocationInContainerPlan.Text;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        newValDesc, oldValDesc,
                        ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // This is the same pattern for import strictness. enumAsInt ends with
                // optRequireErrorFreeImportFile's ID.
                if (m_Validator.IsControlChanged(this.optRejectUnreadableRecords, out enumAsInt, out oldFirstOption)
                    | m_Validator.IsControlChanged(this.optRejectRecordsWithAnyError, out enumAsInt, out oldSecondOption)
                    | m_Validator.IsControlChanged(this.optRequireErrorFreeImportFile, out enumAsInt, out oldThirdOption))
                {
                    validateValueWasChanged = true;
                    string newValDesc = this.optRejectUnreadableRecords.Text;
                    string oldValDesc = this.optRejectUnreadableRecords.Text;
                    if (this.optRejectRecordsWithAnyError.Checked)
                        newValDesc = this.optRejectRecordsWithAnyError.Text;
                    else if (this.optRequireErrorFreeImportFile.Checked)
                        newValDesc = this.optRequireErrorFreeImportFile.Text;
                    bool flag;
                    if (bool.TryParse(oldSecondOption.ToString(), out flag) && flag)
                        oldValDesc = this.optRejectRecordsWithAnyError.Text;
                    else if (bool.TryParse(oldThirdOption.ToString(), out flag) && flag)
                        oldValDesc = this.optRequireErrorFreeImportFile.Text;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        newValDesc, oldValDesc,
                        ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // This is the same pattern for the import error alarm setting. enumAsInt ends with
                // optAlarmOnFileReject's ID.
                if (m_Validator.IsControlChanged(this.optNoAlarmOnImport, out enumAsInt, out oldFirstOption)
                    | m_Validator.IsControlChanged(this.optAlarmOnRecordReject, out enumAsInt, out oldSecondOption)
                    | m_Validator.IsControlChanged(this.optAlarmOnFileReject, out enumAsInt, out oldThirdOption))
                {
                    validateValueWasChanged = true;
                    string newValDesc = this.optNoAlarmOnImport.Text;
                    string oldValDesc = this.optNoAlarmOnImport.Text;
                    if (this.optAlarmOnRecordReject.Checked)
                        newValDesc = this.optAlarmOnRecordReject.Text;
                    else if (this.optAlarmOnFileReject.Checked)
                        newValDesc = this.optAlarmOnFileReject.Text;
                    bool flag;
                    if (bool.TryParse(oldSecondOption.ToString(), out flag) && flag)
                        oldValDesc = this.optAlarmOnRecordReject.Text;
                    else if (bool.TryParse(oldThirdOption.ToString(), out flag) && flag)
                        oldValDesc = this.optAlarmOnFileReject.Text;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        newValDesc, oldValDesc,
                        ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // The stops-alarm switch and its delay spin edit belong to the same load data
                // group and share its flag.
                if (m_Validator.IsControlChanged(this.chkLoaddataStopsAlarmEnable, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        RcEventRoutines.BoolAsEnabledFlag(chkLoaddataStopsAlarmEnable.Checked),
                        ""/*value descr*/, ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // The spin edit's old value is logged with ToString under an hours-minutes unit.
                if (m_Validator.IsControlChanged(this.seLoaddataStopsAlarm, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.seLoaddataStopsAlarm.Text, oldValue.ToString(),
                        UnitConverter.GetUnitString(Unit.HoursMinutes), Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // This runs if the import checkbox, any option group or the stops-alarm settings
                // changed. The broker then gets the full load data configuration, with each radio
                // group mapped to its enum below.
                if (validateValueWasChanged)
                {
                    // The spin value is cast to int, dropping any fraction. It is sent as the last
                    // argument of ConfigureLoadDataReadSettings.
                    int lastUpdatedMinutesAlarmDelay = (int)seLoaddataStopsAlarm.Value;
                    // RequireErrorFree is the fallback when neither of the other two strictness
                    // options is checked. RejectRecordsWithAnyError is tested first, so it wins if
                    // both were checked.
                    LoadDataImportStrictnesses loadDataImportStrictness = LoadDataImportStrictnesses.RequireErrorFree;
                    if (optRejectRecordsWithAnyError.Checked)
                        loadDataImportStrictness = LoadDataImportStrictnesses.RejectRecordsWithErrors;
                    else if (optRejectUnreadableRecords.Checked)
                        loadDataImportStrictness = LoadDataImportStrictnesses.RejectUnreadable;
                    // InContainerPlan is the fallback when neither LocationNotEmpty nor
                    // LocationAny is checked.
                    LoadDataImportLocationRequirements loadDataImportLocationRequirement = LoadDataImportLocationRequirements.InContainerPlan;
                    if (optLocationNotEmpty.Checked)
                        loadDataImportLocationRequirement = LoadDataImportLocationRequirements.LocationNotEmpty;
                    else if (optLocationAny.Checked)
                        loadDataImportLocationRequirement = LoadDataImportLocationRequirements.LocationAny;
                    // FlagMySelf is the fallback when none of the bad-record, ignore or unknown
                    // options is checked. optBadExpSPisDryReefer itself is not tested here.
                    LoadDataImportBadSetpointResults loadDataImportBadSetpointResult = LoadDataImportBadSetpointResults.FlagMySelf;
                    if (optBadExpSPisBadRecord.Checked)
                        loadDataImportBadSetpointResult = LoadDataImportBadSetpointResults.BadRecord;
                    else if (optBadExpSPisRecordToIgnore.Checked)
                        loadDataImportBadSetpointResult = LoadDataImportBadSetpointResults.Ignore;
                    else if (optBadExpSPisUnknownSP.Checked)
                        loadDataImportBadSetpointResult = LoadDataImportBadSetpointResults.UnKnown;
                    // AlarmOnFileReject is the fallback when neither the record-reject option nor
                    // the no-alarm option is checked.
                    LoadDataImportErrorAlarmSettings loadDataImportErrorAlarmSetting = LoadDataImportErrorAlarmSettings.AlarmOnFileReject;
                    if (optAlarmOnRecordReject.Checked)
                        loadDataImportErrorAlarmSetting = LoadDataImportErrorAlarmSettings.AlarmOnRecordReject;
                    else if (optNoAlarmOnImport.Checked)
                        loadDataImportErrorAlarmSetting = LoadDataImportErrorAlarmSettings.NoAlarm;
                    
                    // _loadDataCheckBox.Checked here reflects the unchecking done above when the
                    // file name was rejected.
                    this.m_SettBroker.ConfigureLoadDataReadSettings(_loadDataCheckBox.Checked, 
                        loadDataImportStrictness, 
                        loadDataImportLocationRequirement, 
                        loadDataImportBadSetpointResult, 
                        loadDataImportErrorAlarmSetting,
                        chkLoaddataStopsAlarmEnable.Checked,
                        lastUpdatedMinutesAlarmDelay);
                }

                // Setpoint difference
                validateValueWasChanged = false;
                // Setpoint difference alarming pairs an enable switch with a delta spin edit.
                primaryName = "Setpoint difference alarming";
                if (m_Validator.IsControlChanged(this.setpointAlarmsEnabledCheckBox, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        RcEventRoutines.BoolAsEnabledFlag(setpointAlarmsEnabledCheckBox.Checked),
                        ""/*value descr*/, ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // The delta's audit entry uses the Celsius unit and the old value's plain text.
                if (m_Validator.IsControlChanged(this.setpointDeltaSpinEdit, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.setpointDeltaSpinEdit.Text, oldValue.ToString(),
                        UnitConverter.GetUnitString(Unit.Celcius), Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // double.Parse reads the displayed text with the current culture and throws
                // FormatException if it is not a number. For example, "2.5" under a culture that
                // uses a point as decimal separator gives 2.5.
                if (validateValueWasChanged)
                    m_SettBroker.ConfigureSetpointAlarms(setpointAlarmsEnabledCheckBox.Checked, double.Parse(setpointDeltaSpinEdit.Text));


                // Operation alarms
                validateValueWasChanged = false;
                // Operation alarms pair a command alarm switch with a maximum command time.
                primaryName = "Operation alarms";
                if (m_Validator.IsControlChanged(this.cb_commandAlarmsEnableCheckBox, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        RcEventRoutines.BoolAsEnabledFlag(cb_commandAlarmsEnableCheckBox.Checked),
                        ""/*value descr*/, ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // The old command time is formatted as minutes-seconds, unlike the hours-minutes
                // time edits above.
                if (m_Validator.IsControlChanged(this.te_maxTimeCommandEdit, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.te_maxTimeCommandEdit.Text, RcEventRoutines.IniValAsMinutesSeconds(oldValue),
                        UnitConverter.GetUnitString(Unit.MinutesSeconds), Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // The time limit is the editor's time-of-day part rebuilt from ticks: a time of
                // 00:05:30 becomes 5 minutes 30 seconds.
                if (validateValueWasChanged)
                    m_SettBroker.ConfigureCommandAlarms(cb_commandAlarmsEnableCheckBox.Checked, new TimeSpan(te_maxTimeCommandEdit.Time.TimeOfDay.Ticks));


                // GALDALOR File sending stop alarm
                validateValueWasChanged = false;
                // The file sending stop alarm pairs a switch with a delay spin edit.
                primaryName = "GALDALOR file sending stop alarm";
                if (m_Validator.IsControlChanged(this.chkGMSstopsAlarmEnable, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        RcEventRoutines.BoolAsEnabledFlag(chkGMSstopsAlarmEnable.Checked),
                        ""/*value descr*/, ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                if (m_Validator.IsControlChanged(this.seGMSstopsAlarm, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.seGMSstopsAlarm.Text, oldValue.ToString(),
                        UnitConverter.GetUnitString(Unit.HoursMinutes), Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                if (validateValueWasChanged)
                {
                    // The delay spin value is cast to int, dropping any fraction, before it goes
                    // to the broker.
                    int cureentGMSfileSendingStopsAlarmDelay = (int)seGMSstopsAlarm.Value;
                    m_SettBroker.ConfigureGMSsendingStopsAlarm(chkGMSstopsAlarmEnable.Checked, cureentGMSfileSendingStopsAlarmDelay);
                }

                // GALDALOR FILE PARAMS >>>>>>>>>>>>>>>>>>>>>
                // GALDALOR export
                validateValueWasChanged = false;
                // GALDALOR export has a single enable switch and its own Configure call.
                primaryName = "GALDALOR File Export";
                if (m_Validator.IsControlChanged(this.ce_EnableGALDALOR, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        RcEventRoutines.BoolAsEnabledFlag(ce_EnableGALDALOR.Checked),
                        ""/*value descr*/, ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // Only the enabled state is sent. The delivery parameters are saved by the next
                // block.
                if (validateValueWasChanged)
                    m_SettBroker.ConfigureGALDALORExport(ce_EnableGALDALOR.Checked);

                // GALDALOR DATA PARAMS >>>>>>>>>>>>>>>>>>>>>
                validateValueWasChanged = false;
                // The test button is enabled on every apply that reaches this block, whether or
                // not a GALDALOR value changed.
                this.but_TestGALDALORFileCreation.Enabled = true;
                // The data export block covers the three delivery choices and the folder, receiver
                // and web service URL texts.
                primaryName = "GALDALOR Data Export";
                // GALDALOR PlugIn params
                if (m_Validator.IsControlChanged(this.rb_GALDALORPlugIn_StoreInLocalFolder, out enumAsInt, out oldValue))
                {
                    // Each delivery radio is logged as an enabled flag. Switching from one choice
                    // to another can produce two events, one for each radio whose state changed.
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        RcEventRoutines.BoolAsEnabledFlag(rb_GALDALORPlugIn_StoreInLocalFolder.Checked),
                        ""/*value descr*/, ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                if (m_Validator.IsControlChanged(this.rb_GALDALORPlugIn_DeliverByEmail, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        RcEventRoutines.BoolAsEnabledFlag(rb_GALDALORPlugIn_DeliverByEmail.Checked),
                        ""/*value descr*/, ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                if (m_Validator.IsControlChanged(this.rb_GALDALORPlugIn_DeliverByWebService, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        RcEventRoutines.BoolAsEnabledFlag(rb_GALDALORPlugIn_DeliverByWebService.Checked),
                        ""/*value descr*/, ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // A changed folder marks the group for saving but submits no audit event.
                if (m_Validator.IsControlChanged(this.te_GALDALORFolder_PlugIn, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                }
                if (m_Validator.IsControlChanged(this.te_GALDALORReceiver_PlugIn, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    // Text settings log the new text only; the old value and the unit are passed
                    // as empty strings.
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.te_GALDALORReceiver_PlugIn.Text, "",
                        "", Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                if (m_Validator.IsControlChanged(this.tb_GALDALORPlugIn_WebServiceURL, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.tb_GALDALORPlugIn_WebServiceURL.Text, "",
                        "", Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                if (validateValueWasChanged)
                {

                    // All three radio states are passed as booleans together with the three texts,
                    // whichever of them changed.
                    m_SettBroker.ConfigureGALDALORPlugInParams(
                        this.rb_GALDALORPlugIn_StoreInLocalFolder.Checked,
                        this.rb_GALDALORPlugIn_DeliverByEmail.Checked,
                        this.rb_GALDALORPlugIn_DeliverByWebService.Checked,
                        this.te_GALDALORFolder_PlugIn.Text,
                        this.te_GALDALORReceiver_PlugIn.Text,
                        this.tb_GALDALORPlugIn_WebServiceURL.Text);
                    // Cleared here because the mail section below does not reset the flag itself.
                    // Without this, a GALDALOR change would also push the mail server settings.
                    validateValueWasChanged = false;
                }

                // Mail server settings
                primaryName = "Email server params";
                // Mail server text settings log the new text with an empty old value and unit.
                if (m_Validator.IsControlChanged(this.txtMailServer, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.txtMailServer.Text, "",
                        "", Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // The port is logged from the control's displayed text.
                if (m_Validator.IsControlChanged(this.txtMailServerPort, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.txtMailServerPort.Text, "",
                        "", Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // The SSL entry's audit value is the checkbox control's ToString text, not its
                // Checked state.
                if (m_Validator.IsControlChanged(this.cbUseSSL, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.cbUseSSL.ToString(), "",
                        "", Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                if (m_Validator.IsControlChanged(this.txtMailServerUserName, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.txtMailServerUserName.Text, "",
                        "", Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // Only a change of the password control is detected here; its content never
                // appears in the event.
                if (m_Validator.IsControlChanged(this.txtMailServerPassword, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    // The password's audit value is a fixed mask. The real text reaches only
                    // ConfigureMailServerParams below.
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        "********", "",
                        "", Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                if (m_Validator.IsControlChanged(this.txt_Domain, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.txt_Domain.Text, "",
                        "", Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                if (m_Validator.IsControlChanged(txtSenderDomain, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.txtSenderDomain.Text, "",
                        "", Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                if (validateValueWasChanged)
                {
                    // The port control's Value is cast to int. The argument order puts the sender
                    // domain third, before user name, password and domain.
                    m_SettBroker.ConfigureMailServerParams(
                        this.txtMailServer.Text,
                        (int)this.txtMailServerPort.Value,
                        this.txtSenderDomain.Text,
                        this.txtMailServerUserName.Text,
                        this.txtMailServerPassword.Text,
                        this.txt_Domain.Text,
                        this.cbUseSSL.Checked);
                    // Cleared so the clock section starts with no pending change, since that
                    // section does not clear the flag itself.
                    validateValueWasChanged = false;
                }



                // Clock config's values:
                // see what control changed affect which setting subproperty:
                primaryName = "Clock Configuration";
                // Each clock value starts from the stored configuration and is replaced only when
                // its control changed, so ConfigureClock receives stored values for anything left
                // alone.
                ClockConfigMainRule rule = m_SystemSettings.ClockConfigParams.MainRule;
                // A radio switch makes both options of the pair report a change; the && Checked
                // test keeps only the newly selected one. Moving from Windows-decides to
                // independent logs one "Independent" event and sets rule to ValrerenGovernsZone.
                if (m_Validator.IsControlChanged(this.optWindowsDecides, out enumAsInt, out oldValue) && this.optWindowsDecides.Checked)
                {
                    validateValueWasChanged = true;
                    rule = ClockConfigMainRule.WindowsDateGovernsZone;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        "Windows controls", "",//values description
                        "", Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));     
                }
                if (m_Validator.IsControlChanged(this.optValrerenClockIndependent, out enumAsInt, out oldValue) && this.optValrerenClockIndependent.Checked)
                {
                    validateValueWasChanged = true;
                    rule = ClockConfigMainRule.ValrerenGovernsZone;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        "Independent", "",//values description
                        "", Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }

                // The control origin follows the same seed-then-override pattern with its own
                // radio pair.
                ClockConfigControlOrigin controlOrigin = m_SystemSettings.ClockConfigParams.WhereToSet;
                if (m_Validator.IsControlChanged(this.optExternalSettingOnly, out enumAsInt, out oldValue) && this.optExternalSettingOnly.Checked)
                {
                    validateValueWasChanged = true;
                    controlOrigin = ClockConfigControlOrigin.ExternalChangingOnly;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        "External setting", "",//values description
                        "", Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                if (m_Validator.IsControlChanged(this.optSettingBoth, out enumAsInt, out oldValue) && this.optSettingBoth.Checked)
                {
                    validateValueWasChanged = true;
                    controlOrigin = ClockConfigControlOrigin.BothExternalAndInternalChanging;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        "Ext or int setting", "",//values description
                        "", Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // These three checkboxes are not seeded from stored settings; ConfigureClock reads
                // their Checked state directly.
                if (m_Validator.IsControlChanged(this.chkWarnIfLargeUtcChange, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        RcEventRoutines.BoolAsEnabledFlag(this.chkWarnIfLargeUtcChange.Checked),
                        ""/*value descr*/, ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                if (m_Validator.IsControlChanged(this.cb_AllowUTCSyncFromExternalSouce, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        RcEventRoutines.BoolAsEnabledFlag(this.cb_AllowUTCSyncFromExternalSouce.Checked),
                        ""/*value descr*/, ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                if (m_Validator.IsControlChanged(this.cb_AllowLMTSyncFromExternalSouce, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        RcEventRoutines.BoolAsEnabledFlag(this.cb_AllowLMTSyncFromExternalSouce.Checked),
                        ""/*value descr*/, ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }

                // Seeded from the stored limit and replaced by the spin value, cast to int, only
                // if the spin edit changed. The audit entry uses the minutes unit.
                int utcWarningDelta = m_SystemSettings.ClockConfigParams.LargeUTCchangeLimit;
                if (m_Validator.IsControlChanged(this.spinUtcWarningDelta, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    utcWarningDelta = (int)this.spinUtcWarningDelta.Value;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        utcWarningDelta.ToString(), oldValue.ToString(), //value, old value
                        UnitConverter.GetUnitString(Unit.Minutes), Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }

                // The LMT set method uses the same seed-then-override pattern for its radio pair.
                ClockConfigLMTsetMethod lmtSetMethod = m_SystemSettings.ClockConfigParams.HowSetLMT;
                if (m_Validator.IsControlChanged(this.optLMTstandard, out enumAsInt, out oldValue) && this.optLMTstandard.Checked)
                {
                    validateValueWasChanged = true;
                    lmtSetMethod = ClockConfigLMTsetMethod.AccordingToExternalTimeZone;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        "By time zones", "",//values description
                        "", Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                if (m_Validator.IsControlChanged(this.optLMTcustom, out enumAsInt, out oldValue) && this.optLMTcustom.Checked)
                {
                    validateValueWasChanged = true;
                    lmtSetMethod = ClockConfigLMTsetMethod.AccordingToDeviation;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        "By advance/retard", "",//values description
                        "", Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }

                // The step size is seeded from the stored value and replaced, cast to int, only if
                // its spin edit changed.
                int advRetOffset = m_SystemSettings.ClockConfigParams.AdvanceRetardStepSize;
                if (m_Validator.IsControlChanged(this.spinCustomStepSize, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    advRetOffset = (int)this.spinCustomStepSize.Value;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        advRetOffset.ToString(), oldValue.ToString(), //value, old value
                        UnitConverter.GetUnitString(Unit.MinutesSeconds), Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }

                // One ConfigureClock call sends all eight values and runs if any clock control
                // changed.
                if (validateValueWasChanged)
                {
                    m_SettBroker.ConfigureClock(rule, controlOrigin, chkWarnIfLargeUtcChange.Checked, cb_AllowUTCSyncFromExternalSouce.Checked, cb_AllowLMTSyncFromExternalSouce.Checked,
                        utcWarningDelta, lmtSetMethod, advRetOffset);
                }

                // Cleared so the Security group tracks only its own changes.
                validateValueWasChanged = false;

                // Security
                primaryName = "Security";
                // Set by each security change that is saved. When true, the current user is
                // cleared further down.
                bool relogNecessary = false;
                // The dialog answer collected at the start of the method decides this branch.
                if (m_Validator.IsControlChanged(this.cbUserAuthenticationEnabled, out enumAsInt, out oldValue))
                {
                    if (isValChanged)
                    {
                        validateValueWasChanged = true;
                        m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                            (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                            RcEventRoutines.BoolAsEnabledFlag(cbUserAuthenticationEnabled.Checked),
                            ""/*value descr*/, ""/*unit*/, Guid.Empty,
                            c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                        // Toggling authentication with a Yes answer requires the user to identify
                        // again.
                        relogNecessary = true;
                    }
                    else
                    {
                        // Declining the dialog restores the checkbox from the stored value,
                        // converted with Convert.ToBoolean. This happens before ConfigureSecurity,
                        // so a save triggered by the other security checkboxes sends the restored
                        // state.
                        cbUserAuthenticationEnabled.Checked = Convert.ToBoolean(oldValue);
                    }
                }
                // Password, Windows-binding and timer log-off changes each set both the save flag
                // and relogNecessary.
                if (m_Validator.IsControlChanged(this.chkUsePasswords, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        RcEventRoutines.BoolAsEnabledFlag(this.chkUsePasswords.Checked),
                        ""/*value descr*/, ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                    relogNecessary = true;
                }
                if (m_Validator.IsControlChanged(this.chkBindToWindowsUser, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        RcEventRoutines.BoolAsEnabledFlag(this.chkBindToWindowsUser.Checked),
                        ""/*value descr*/, ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                    relogNecessary = true;
                }
                if (m_Validator.IsControlChanged(this.chkLogOffByTimer, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        RcEventRoutines.BoolAsEnabledFlag(this.chkLogOffByTimer.Checked),
                        ""/*value descr*/, ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                    relogNecessary = true;
                }
                if (validateValueWasChanged)
                {
                    // This overload takes the four security switches plus the stored
                    // MaxLogOutTime, not the spin edit's value. The security level indicators are
                    // refreshed after the save.
                    m_SettBroker.ConfigureSecurity(cbUserAuthenticationEnabled.Checked, this.chkUsePasswords.Checked, chkBindToWindowsUser.Checked, chkLogOffByTimer.Checked, this.m_SystemSettings.SecurityConfigParams.MaxLogOutTime);
                    ArrangeSecurityLevelIndicators();
                }

                // The log-off time is handled on its own. Changing only it saves through the
                // two-argument overload and does not set relogNecessary.
                validateValueWasChanged = false;

                if (m_Validator.IsControlChanged(this.spinActualLogOffTime, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    // The audit value is the spin value cast to int, with the stored value's text
                    // as the old value.
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        ((int)this.spinActualLogOffTime.Value).ToString(), oldValue.ToString(),
                        UnitConverter.GetUnitString(Unit.MinutesSeconds), Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }

                if (validateValueWasChanged)
                {
                    // The two-argument ConfigureSecurity call takes the timer switch together with
                    // the spin value cast to int.
                    m_SettBroker.ConfigureSecurity(this.chkLogOffByTimer.Checked, (int)this.spinActualLogOffTime.Value);
                }

                // the user must identify again after security changes
                if (relogNecessary) UserAuthenticationMonitor.ClearCurrentUser();

                // Clearing the current user above comes after both security saves and before the
                // wrong ID group.
                validateValueWasChanged = false;

                // Wrong "Normal" ID (Alarms)
                primaryName = "Wrong ID alarming";
                // Wrong ID alarming pairs an enable switch with a delay spin edit.
                if (m_Validator.IsControlChanged(this.cbEnableWrongIDalarms, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        RcEventRoutines.BoolAsEnabledFlag(cbEnableWrongIDalarms.Checked),
                        ""/*value descr*/, ""/*unit*/, Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                if (m_Validator.IsControlChanged(this.seWrongIDalarmDelay, out enumAsInt, out oldValue))
                {
                    validateValueWasChanged = true;
                    m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                        (RcUserActionIDs)Enum.ToObject(typeof(RcUserActionIDs), enumAsInt),
                        this.seWrongIDalarmDelay.Text, oldValue.ToString(),
                        UnitConverter.GetUnitString(Unit.HoursMinutes), Guid.Empty,
                        c_ItemDesc/*item description*/, primaryName, ValrerenForm.CurrentUser.Name));
                }
                // The spin value is taken as whole hours: 2 becomes new TimeSpan(2, 0, 0), two
                // hours.
                if (validateValueWasChanged)
                    m_SettBroker.ConfigureWrongIDsurveillance(
                        cbEnableWrongIDalarms.Checked,
                            new TimeSpan((int)seWrongIDalarmDelay.Value, 0, 0));
            }
            // Reset runs whether or not any control changed, after every IsControlChanged check in
            // this method.
            m_Validator.Reset();

            // Terminal Server settings saved here
            TerminalServerSettingsControl control = terminalServerTab.Controls.OfType<TerminalServerSettingsControl>().First();
            // The control is found with First(), which throws InvalidOperationException if the tab
            // holds no such control. It keeps its own HasChanged flag, separate from the
            // validator.
            if (control.HasChanged)
            {
                m_SettBroker.ConfigureTerminalServerSettings(control.CurrentSettings);
                // The flag is cleared right after saving, so an unchanged control is not saved
                // again on a later apply.
                control.HasChanged = false;

                // The event ID is the fixed TS_RicStringChanged member passed through
                // Enum.ToObject, which returns the same value. The settings' ToString text serves
                // as the value description.
                m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(
                    (RcUserActionIDs)Enum.ToObject(
                        typeof (RcUserActionIDs),
                        RcUserActionIDs.TS_RicStringChanged),
                    control.CurrentSettings.ToString()
                    /*value descr*/, string.Empty, string.Empty, Guid.Empty,
                    "Terminal server configuration", "Has been changed", ValrerenForm.CurrentUser.Name));
                // The change is also written to UniLog at Warning level, together with the
                // settings object.
                UniLog.Write(control.CurrentSettings, "Terminal server configuration has been changed", Valreren.Foundation.LogHandling.LogLevel.Warning);
            }

            // Persist changes made to xml file
            m_SettBroker.PersistToFile();
            // Closes the wait form after PersistToFile, which runs on every apply that reaches it,
            // whether or not anything changed.
            WaitForm.Close();

        }


        #endregion private methods

    }
}
