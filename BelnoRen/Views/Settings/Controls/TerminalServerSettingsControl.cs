/*
 * Lets the user edit terminal server settings and hands them back as an ITerminalServerSettings.
 * The host calls SetServerObjects, then Initialize (or the CurrentSettings setter), which copies a
 * settings object into the editors and keeps a copy in m_OriginalSettings. AddControlsToValidator
 * must come after Initialize, because it seeds the advanced options form from that copy. Until
 * that form exists, CurrentSettings returns a default settings object. Once it exists,
 * CurrentSettings rebuilds a fresh object from the editors and the advanced form, and HasChanged
 * compares that object with the stored copy.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Valreren.Business.IBroker;
using Valreren.ModelViewController;
using Valreren.Business.Interfaces;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;
using Valreren.Remoting.Configuration;
using System.Net;
using JALBERIO.ControlValidator;
using Valreren.Utilities;
using Valreren.Utilities.Logging;
using Valreren.Foundation.UserAuthenticationMonitor;
using DevExpress.XtraEditors.DXErrorProvider;
using Valreren.Domain.TechnicalServices.RcEventLog;
using BelnoRen.Configuration;
using DevExpress.XtraPrinting.Native;
using Valreren.Domain.TechnicalServices.DataInterchange.Configuration;
using BaseMonitor = BelnoRen.Views.BaseMonitor;

namespace BelnoRen.Views.Settings.Controls
{
    public partial class TerminalServerSettingsControl : UserControl
    {
        /// <summary>
        /// Collects the editors, and the advanced form's controls, under one user-action id in
        /// AddControlsToValidator.
        /// </summary>
        private ControlValidator m_Validator = new ControlValidator();

        /// <summary>
        /// These four references are forwarded to FolderBrowserParameters when the log path browse
        /// button is clicked, so SetServerObjects must run before that.
        /// </summary>
        private IBrowsable m_Browsable;
        private ISystemSettingsBroker m_SettBroker;
        private ISystemSettings m_SystemSettings;
        private IRcEventLogBroker m_RcEvLogBroker;
        private IStatistics m_Stats;

        /// <summary>
        /// Null until AddControlsToValidator creates it; CurrentSettings returns a default
        /// TerminalServerSettings while it is null.
        /// </summary>
        TerminalServerSettingsAdvancedOptionsForm m_AdvancedOptionsForm = null;

        public void SetServerObjects(IBrowsable browsable, ISystemSettingsBroker settBroker, ISystemSettings systemSettings, IRcEventLogBroker rcEvLogBroker)
        {
            m_Browsable = browsable;
            m_SettBroker = settBroker;
            m_SystemSettings = systemSettings;
            m_RcEvLogBroker = rcEvLogBroker;
        }
        public void SetIStats (IStatistics stats)
        {
            m_Stats = stats;
        }

        private const string AllAvailable = "All available";
        public TerminalServerSettingsControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Fills the delete mode list and hides it and the max connection editors. The hidden max
        /// connection text is still parsed by CurrentSettings, so Initialize must fill it even
        /// though it is not shown.
        /// </summary>
        private void TerminalServerSettingsControl_Load(object sender, EventArgs e)
        {
            // Deactivate Delete Mode combo box and Max conn label and max conn
            // text box until needs known more precisely
            deleteModeCombo.Properties.Items.AddRange(new string[] { "Old type", "Delayed force", "Force" });
            deleteModeCombo.SelectedIndex = 0;
            deleteModeCombo.Visible = false;
            delModeLabel.Visible = false;
            maxConnLabel.Visible = false;
            maxConnTextbox.Visible = false;
        }

        /// <summary>
        /// Baseline for HasChanged, built with the copy constructor so later edits to the source
        /// object do not affect it.
        /// </summary>
        private TerminalServerSettings m_OriginalSettings;

        private string[] m_AvilableSerIPs = null;
        /// <summary>
        /// Setting this rebuilds adapterCombo's items at once. Initialize rebuilds them again
        /// through FillAdapterCombo, so setting the addresses before Initialize lets a stored
        /// address be found and selected.
        /// </summary>
        public string[] AvailableServerIPs
        {
            get
            {
                return m_AvilableSerIPs;
            }
            set
            {
                m_AvilableSerIPs = value;

                FillAdapters();
            }
        }

        /// <summary>
        /// Reading builds a new CurrentSettings and compares it with the baseline through Equals,
        /// so Initialize must have run first outside design mode. Setting false makes the current
        /// editor values the new baseline; setting true does nothing.
        /// </summary>
        public bool HasChanged
        {
            get
            {
                if (DesignMode)
                    return false;
                bool equal = m_OriginalSettings.Equals(CurrentSettings);
                return (!equal);
            }
            set
            {
                if (!value)
                    m_OriginalSettings = new TerminalServerSettings(CurrentSettings);
            }
        }

        /// <summary>
        /// Created on the first log path check in verify_logPathText and reused afterwards.
        /// </summary>
        Valreren.Framework.Business.IBroker.IReeferContainerBroker containerBroker = null;
        /// <summary>
        /// Shows the log path error next to logPathText; updated on every text change.
        /// </summary>
        DXErrorProvider epLoadFilePath = new DXErrorProvider();

        /// <summary>
        /// Takes the baseline first, then fills the lists before the values that select within
        /// them. The direct handler call at the end keeps the timer group's enabled state in step
        /// even when Checked did not change, because in that case no CheckedChanged event fires.
        /// </summary>
        public void Initialize(ITerminalServerSettings settings)
        {
            m_OriginalSettings = new TerminalServerSettings(settings);

            FillLogLevelCombo(settings);
            FillComspecCombo(settings);
            FillFrequencyCombo(settings);

            logPathText.Text = settings.LogPath;

            enabledCheckbox.Checked = settings.ServerEnabled;

            ce_UseTimerBasedTransmission.Checked = settings.UseTimerBasedTransmission;
            maxConnTextbox.Text = settings.MaxTcpConnections.ToString();
            portnumberTextbox.Text = settings.Portnumber.ToString();
            nud_DaysToKeepLogFiles.Value = settings.DaysToKeepLogFiles;
            // The stored TimeSpan's ticks become a DateTime on the first day of year 1 (06:30
            // becomes 0001-01-01 06:30); CurrentSettings reads back only TimeOfDay.
            timeEdit1.Time = new DateTime(settings.FixedTimeOfTransmission.Ticks);
            spinEdit1.Value = settings.DelayBetweenMessages;

            FillAdapterCombo(settings);

            ce_UseTimerBasedTransmission_CheckedChanged(null, null);

        }
        /// <summary>
        /// Creates a hidden advanced options form seeded with the baseline's alarm, filter, UTC and
        /// position flags, registers its controls, then registers each local editor under the same
        /// action id. Each call creates a new form and replaces the previous one.
        /// </summary>
        public void AddControlsToValidator()
        {
            m_AdvancedOptionsForm = new TerminalServerSettingsAdvancedOptionsForm();
            m_AdvancedOptionsForm.Visible = false;
            TerminalServerSettings _oldTerminalServerSetting = m_OriginalSettings;
            m_AdvancedOptionsForm.SetData(_oldTerminalServerSetting.SendAlarms, _oldTerminalServerSetting.IgnoreNonCommPCT, _oldTerminalServerSetting.IgnoreNonRMM, _oldTerminalServerSetting.StampByUTC, _oldTerminalServerSetting.DiscardEmptyPos, true);
            m_AdvancedOptionsForm.RegisterValidator(m_Validator);
            m_Validator.AddControl(enabledCheckbox, (int)RcUserActionIDs.UpdatePlanSysInterfaceSettings);
            m_Validator.AddControl(comspecCombo, (int)RcUserActionIDs.UpdatePlanSysInterfaceSettings);
            m_Validator.AddControl(adapterCombo, (int)RcUserActionIDs.UpdatePlanSysInterfaceSettings);
            m_Validator.AddControl(portnumberTextbox, (int)RcUserActionIDs.UpdatePlanSysInterfaceSettings);
            m_Validator.AddControl(maxConnTextbox, (int)RcUserActionIDs.UpdatePlanSysInterfaceSettings);
            m_Validator.AddControl(ce_UseTimerBasedTransmission, (int)RcUserActionIDs.UpdatePlanSysInterfaceSettings);
            m_Validator.AddControl(timeEdit1, (int)RcUserActionIDs.UpdatePlanSysInterfaceSettings);
            m_Validator.AddControl(comboBoxEdit1, (int)RcUserActionIDs.UpdatePlanSysInterfaceSettings);
            m_Validator.AddControl(spinEdit1, (int)RcUserActionIDs.UpdatePlanSysInterfaceSettings);
            m_Validator.AddControl(nud_DaysToKeepLogFiles, (int)RcUserActionIDs.UpdatePlanSysInterfaceSettings);
        }

        private void FillAdapterCombo(ITerminalServerSettings settings)
        {
            FillAdapters();

            adapterCombo.SelectedItem = settings.GetIPAddress() == null ||
                settings.GetIPAddress().Equals(IPAddress.Any) ||
                !adapterCombo.Properties.Items.Contains(settings.IPAddressString)
                ? AllAvailable
                : settings.GetIPAddress().ToString();
        }

        /// <summary>
        /// An empty level string picks the middle entry by integer division (5 levels gives index
        /// 2); otherwise the stored string's index is used. The SelectedItem assignment that
        /// follows sets the stored string again.
        /// </summary>
        private void FillLogLevelCombo(ITerminalServerSettings settings)
        {
            loglevelCombo.Properties.Items.Clear();

            foreach (string item in settings.LogLevels)
                loglevelCombo.Properties.Items.Add(item);

            loglevelCombo.SelectedIndex = settings.LogLevelString.Equals(string.Empty)
                ? loglevelCombo.Properties.Items.Count / 2
                : loglevelCombo.Properties.Items.IndexOf(settings.LogLevelString);

            loglevelCombo.SelectedItem = settings.LogLevelString;
        }
        /// <summary>
        /// Decides on the log level string, not the protocol string. When the log level string is
        /// empty it picks the last protocol version, otherwise the stored protocol version's index.
        /// </summary>
        private void FillComspecCombo(ITerminalServerSettings settings)
        {
            comspecCombo.Properties.Items.Clear();

            foreach (string item in settings.ProtocolVersions)
                comspecCombo.Properties.Items.Add(item);

            comspecCombo.SelectedIndex = settings.LogLevelString.Equals(string.Empty)
                ? comspecCombo.Properties.Items.Count - 1
                : comspecCombo.Properties.Items.IndexOf(settings.ProtocolVersionString);

            comspecCombo.SelectedItem = settings.ProtocolVersionString;
        }
        /// <summary>
        /// Index order 0 to 7 stands for 1, 24, 12, 8, 6, 4, 3 and 2 transmissions a day, which is
        /// 24 divided by the hour interval. Any other count (for example 5) falls back to index 5,
        /// every 6 hours. CurrentSettings maps the indexes back in the same order, so both switches
        /// must change together.
        /// </summary>
        private void FillFrequencyCombo(ITerminalServerSettings settings)
        {
            comboBoxEdit1.Properties.Items.Clear();
            comboBoxEdit1.Properties.Items.Add(Valreren.Translation.Translator.Translate("Once per day"));
            comboBoxEdit1.Properties.Items.Add(Valreren.Translation.Translator.Translate("Every hour"));
            comboBoxEdit1.Properties.Items.Add(Valreren.Translation.Translator.Translate("Every 2 hours"));
            comboBoxEdit1.Properties.Items.Add(Valreren.Translation.Translator.Translate("Every 3 hours"));
            comboBoxEdit1.Properties.Items.Add(Valreren.Translation.Translator.Translate("Every 4 hours"));
            comboBoxEdit1.Properties.Items.Add(Valreren.Translation.Translator.Translate("Every 6 hours"));
            comboBoxEdit1.Properties.Items.Add(Valreren.Translation.Translator.Translate("Every 8 hours"));
            comboBoxEdit1.Properties.Items.Add(Valreren.Translation.Translator.Translate("Every 12 hours"));
            switch (settings.TransmissionsPerDay)
            {
                case 1:
                    comboBoxEdit1.SelectedIndex = 0;
                    break;
                case 24:
                    comboBoxEdit1.SelectedIndex = 1;
                    break;
                case 12:
                    comboBoxEdit1.SelectedIndex = 2;
                    break;
                case 8:
                    comboBoxEdit1.SelectedIndex = 3;
                    break;
                case 6:
                    comboBoxEdit1.SelectedIndex = 4;
                    break;
                case 4:
                    comboBoxEdit1.SelectedIndex = 5;
                    break;
                case 3:
                    comboBoxEdit1.SelectedIndex = 6;
                    break;
                case 2:
                    comboBoxEdit1.SelectedIndex = 7;
                    break;
                default:
                    comboBoxEdit1.SelectedIndex = 5;
                    break;
            }

        }
        /// <summary>
        /// "All available" is always the first entry, followed by the addresses in the order given.
        /// </summary>
        private void FillAdapters()
        {
            adapterCombo.Properties.Items.Clear();
            adapterCombo.Properties.Items.Add(AllAvailable);

            if (AvailableServerIPs != null)
                adapterCombo.Properties.Items.AddRange(AvailableServerIPs);
        }


        /// <summary>
        /// The getter builds a new object on every read. int.Parse throws on empty or non-numeric
        /// text, and a null SelectedItem in any of the three combos throws on ToString, so the
        /// editors must hold values before this is read.
        /// </summary>
        public ITerminalServerSettings CurrentSettings
        {
            get
            {
                if (DesignMode || null == m_AdvancedOptionsForm)
                    return new TerminalServerSettings();

                // Stays 4 when no case matches, for example SelectedIndex -1 with nothing
                // selected.
                int TransmissionsPerDay = 4;
                switch (comboBoxEdit1.SelectedIndex)
                {
                    case 0:
                        TransmissionsPerDay = 1;
                        break;
                    case 1:
                        TransmissionsPerDay = 24;
                        break;
                    case 2:
                        TransmissionsPerDay = 12;
                        break;
                    case 3:
                        TransmissionsPerDay = 8;
                        break;
                    case 4:
                        TransmissionsPerDay = 6;
                        break;
                    case 5:
                        TransmissionsPerDay = 4;
                        break;
                    case 6:
                        TransmissionsPerDay = 3;
                        break;
                    case 7:
                        TransmissionsPerDay = 2;
                        break;
                }

                TerminalServerSettings retSettings = new TerminalServerSettings();
                retSettings.IgnoreNonCommPCT = m_AdvancedOptionsForm.IgnoreNonComm;
                retSettings.IgnoreNonRMM = m_AdvancedOptionsForm.IgnoreNonRMM;
                retSettings.StampByUTC = m_AdvancedOptionsForm.StampByUTC;
                retSettings.DiscardEmptyPos = m_AdvancedOptionsForm.IgnoreIllegalPositions;
                retSettings.ServerEnabled = enabledCheckbox.Checked;
                retSettings.MaxTcpConnections = int.Parse(maxConnTextbox.Text);
                retSettings.Portnumber = int.Parse(portnumberTextbox.Text);
                retSettings.LogLevelString = loglevelCombo.SelectedItem.ToString();
                retSettings.LogPath = logPathText.Text;
                retSettings.ProtocolVersionString = comspecCombo.SelectedItem.ToString();
                retSettings.IPAddressString = adapterCombo.SelectedItem.ToString().Equals(AllAvailable)
                    ? "0.0.0.0"
                    : adapterCombo.SelectedItem.ToString();
                retSettings.SendAlarms = m_AdvancedOptionsForm.sendOnAlarms;
                retSettings.UseTimerBasedTransmission = ce_UseTimerBasedTransmission.Checked;
                retSettings.FixedTimeOfTransmission = timeEdit1.Time.TimeOfDay;
                retSettings.TransmissionsPerDay = TransmissionsPerDay;
                // The designer makes both spin editors integer-only (10 to 1000 and 3 to 31), so
                // ToInt32 receives whole numbers.
                retSettings.DelayBetweenMessages = decimal.ToInt32(spinEdit1.Value);
                retSettings.DaysToKeepLogFiles = decimal.ToInt32(nud_DaysToKeepLogFiles.Value);

                return retSettings;
            }
            // Runs Initialize again, which also resets the baseline, so HasChanged reads false
            // right after assignment.
            set
            {
                Initialize(value);
            }
        }

        /// <summary>
        /// Empty result when the folder is verified, a fixed message otherwise; the text change
        /// handler passes it straight to the error provider.
        /// </summary>
        private string _logPathText_ErrorString()
        {
            if (verify_logPathText())
                return "";
            else
                return "The specified folder is not available.";
        }

        /// <summary>
        /// On first use, builds a controller for the parent SettingsForm through the remoting
        /// client configuration and caches its container broker. Every later call reuses that
        /// broker for a remote path check.
        /// </summary>
        private bool verify_logPathText()
        {
            if (null == containerBroker)
            {
                IRemotingClientConfig  remotingConfig = RemotingConfigBase.Instance as IRemotingClientConfig;
                IMVCController controller = remotingConfig.CreateController(this.ParentForm as BelnoRen.Views.SettingsForm );
                containerBroker = controller.GetBroker<Valreren.Framework.Business.IBroker.IReeferContainerBroker, Valreren.Framework.Business.Interfaces.IReeferContainer>();
            }

            // Checked "LoadFile" folder needs an extra backslash at the end.
            return containerBroker.VerifyLoadDataPath(logPathText.Text + "\\");
        }
        /// <summary>
        /// Runs for every change, including those made by Initialize and the browse dialog, and
        /// each run calls the remote check. The tooltip shows the full path, since the read-only
        /// field may cut it off.
        /// </summary>
        private void logPathText_TextChanged(object sender, EventArgs e)
        {
            epLoadFilePath.SetError(logPathText, _logPathText_ErrorString());
            logPathText.ToolTip = logPathText.Text;
        }

        /// <summary>
        /// Disabling the group box also disables every editor nested in it, including the inner
        /// groups.
        /// </summary>
        private void enabledCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            gb_TerminalConfiguration.Enabled = enabledCheckbox.Checked;
        }

        /// <summary>
        /// Passed to the folder browser as the acceptance callback. The comparison ignores case
        /// through ToUpper and rejects the folder itself or any subfolder. For example
        /// "c:\windows\temp" is rejected, while "C:\WINDOWSX" is accepted because the prefix test
        /// needs the trailing backslash.
        /// </summary>
        private bool VerifyLogFolderLocation(string chosenFolderName, out string errorMessage)
        {
            errorMessage = "";
            string folderWindows = "C:\\WINDOWS";
            string folderWinNT = "C:\\WINNT";
            string folderDocumentsAndSettings = "C:\\DOCUMENTS AND SETTINGS";
            string chosenFolderName_Uppercase = chosenFolderName.ToUpper();
            bool folderAccepted = false;

            if (chosenFolderName_Uppercase == folderWindows
                || chosenFolderName_Uppercase.StartsWith(folderWindows + "\\")
                || chosenFolderName_Uppercase == folderWinNT
                || chosenFolderName_Uppercase.StartsWith(folderWinNT + "\\")
                                            )
            {
                errorMessage = Valreren.Translation.Translator.Translate("The log file folder must not lie within the Windows system folder.");
            }
            else if (chosenFolderName_Uppercase == folderDocumentsAndSettings
                    || chosenFolderName_Uppercase.StartsWith(folderDocumentsAndSettings + "\\")
                                                )
            {
                errorMessage = Valreren.Translation.Translator.Translate("The log file folder must not lie within a personal folder.");
            }
            else
            {
                folderAccepted = true;
            }

            return folderAccepted;
        }

        /// <summary>
        /// Returns without opening anything when the current user lacks the action's permission. An
        /// empty result from the dialog restores the previous path; reassigning the same text does
        /// not raise TextChanged, so no new check runs.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            if (!UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.UpdatePlanSysInterfaceSettings, simpleButton1))
                return;
            string OldLogPath = logPathText.Text;
            FolderBrowserParameters parameters = new FolderBrowserParameters(logPathText.Text,
                                                                            m_Browsable,
                                                                            true,
                                                                            true,
                                                                            false,
                                                                            true,
                                                                            true,
                                                                            RcUserActionIDs.UpdatePlanSysInterfaceSettings,
                                                                            m_SettBroker,
                                                                            m_SystemSettings,
                                                                            m_RcEvLogBroker,
                                                                            null,
                                                                            VerifyLogFolderLocation);
            FolderBrowserForm logPathForm = new FolderBrowserForm(parameters);
            logPathForm.ShowDialog();
            string chosenLogPath = logPathForm.GetSelectedFolder();
            if (chosenLogPath != "")
            {
                logPathText.Text = chosenLogPath;
            }
            else
                logPathText.Text = OldLogPath;
        }

        private void ce_UseTimerBasedTransmission_CheckedChanged(object sender, EventArgs e)
        {
            gb_TimerBasedTransmission.Enabled = ce_UseTimerBasedTransmission.Checked;
        }

        /// <summary>
        /// Walks up the Parent chain by recursion, starting above startPoint. If no Form is found
        /// before the chain ends, BaseMonitor.Instance is used as the owner.
        /// </summary>
        private Form FindParentForm(Control startPoint)
        {
            Form parentForm = startPoint.Parent as Form;
            if (parentForm == null)
            {
                Control upperParent = startPoint.Parent;
                if (upperParent == null)
                    return BaseMonitor.Instance;
                else
                    return FindParentForm(upperParent);
            }
            else
                return parentForm;
        }

        private void TerminalServerSettingsControl_VisibleChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows the form created in AddControlsToValidator modally over the nearest parent form;
        /// CurrentSettings reads its values afterwards.
        /// </summary>
        private void simpleButton2_Click(object sender, EventArgs e)
        {
            m_AdvancedOptionsForm.ShowDialog(FindParentForm(this));
        }

        /// <summary>
        /// Marking the spin as handled stops the editor's own up and down stepping, so the port
        /// number changes only by typing.
        /// </summary>
        private void portnumberTextbox_Spin(object sender, DevExpress.XtraEditors.Controls.SpinEventArgs e)
        {
            e.Handled = true;
        }

        private void spinEdit1_EditValueChanged(object sender, EventArgs e)
        {
        }

        private void spinEdit1_Spin(object sender, DevExpress.XtraEditors.Controls.SpinEventArgs e)
        {
        }
    }
}
