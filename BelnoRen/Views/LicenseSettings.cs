/*
 * Shows a read-only dialog listing the licensed options and settings read through the system
 * settings broker, unless the statistics broker reports demo mode, in which case both lists are
 * hidden. The Load handler fills lstOptions with one checked or unchecked row for each option or
 * flag the broker reports as valid. It then fills lstStrings with label and value rows for string
 * settings. m_BeingInited lets Load set each row's Checked value, and afterwards makes the
 * ItemCheck handler reject any change the user tries to make. The buttons close the dialog, open a
 * help topic or start a web page.
 */
using System;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Valreren.ModelViewController;
using Valreren.Utilities;

using Valreren.Translation;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;

namespace BelnoRen.Views
{
    public partial
    class LicenseSettings : MVCViewBase
    {
        /// <summary>
        /// Supplied by the caller and read only in the Load handler, to get flags, options and
        /// strings.
        /// </summary>
        private readonly ISystemSettingsBroker    m_SettingsBroker;
        private readonly IStatisticsBroker        m_StatisticsBroker;
        /// <summary>
        /// Starts true so that ItemCheck accepts the Checked values set during Load; only the end
        /// of the non-demo branch of Load clears it.
        /// </summary>
        private          bool                     m_BeingInited = true;

        // ........................................................    Constructor

        public LicenseSettings (ISystemSettingsBroker settingsBroker, IStatisticsBroker statisticsBroker)
        {
            // Creates the controls here, but the lists are filled later in Load, once the form is
            // shown.
            InitializeComponent();

            m_SettingsBroker   = settingsBroker;
            m_StatisticsBroker = statisticsBroker;
        }

        // ........................................................    EventHandlers

        private void LicenseSettings_Load (object sender, System.EventArgs e)
        {
            // Stops before any broker access when the form is hosted in the designer.
            if (this.DesignMode)
                return;

            // In demo mode neither list is filled or shown, and m_BeingInited keeps its initial
            // true value.
            if (m_StatisticsBroker.DemoMode)
            {
                lstOptions.Visible = false;
                lstStrings.Visible = false;
            }
            else
            {
                // Each broker getter below returns the value and sets boolValid through its out
                // parameter; a row is added only when boolValid is true, so a setting the broker
                // reports as invalid leaves no row at all.
                bool   boolValue, boolValid;

                // Show the 'Options'
                // ------------------

                lstOptions.Columns.Add (Translator.Translate("The checked options are enabled in your VALREREN system:"), 445, HorizontalAlignment.Left);

                // The single IsTerminal flag yields two opposite rows: with boolValue true the
                // Terminal row is checked and the Ship row unchecked, and with false it is the
                // reverse.
                boolValue = m_SettingsBroker.GetFlag (ConfigFlags.IsTerminal, out boolValid);
                if (boolValid) 
                {
                    ListViewItem item;

                    item         = new ListViewItem (Translator.Translate("Ship version of VALREREN"));
                    item.Checked = !boolValue;
                    lstOptions.Items.Add (item);

                    item         = new ListViewItem (Translator.Translate("Terminal version of VALREREN"));
                    item.Checked = boolValue;
                    lstOptions.Items.Add (item);
                }

                // Most options are listed whenever they are valid, checked or unchecked by their
                // value, so the user also sees options that are not enabled.
                boolValue = m_SettingsBroker.OptionEnabled(ConfigOptions.PlanningData, out boolValid);
                if (boolValid) 
                {
                    ListViewItem item   = new ListViewItem (Translator.Translate("Planning data import"));
                    item.Checked        = boolValue;
                    lstOptions.Items.Add (item);
                }

                boolValue = m_SettingsBroker.OptionEnabled (ConfigOptions.PlanningInterface, out boolValid);
                if (boolValid) 
                {
                    ListViewItem item   = new ListViewItem (Translator.Translate("Automatic 2-way Planning System Interface"));
                    item.Checked        = boolValue;
                    lstOptions.Items.Add (item);
                }

                boolValue = m_SettingsBroker.OptionEnabled (ConfigOptions.ContainerPlan, out boolValid);
                if (boolValid) 
                {
                    ListViewItem item   = new ListViewItem (Translator.Translate("Container Plan graphical view"));
                    item.Checked        = boolValue;
                    lstOptions.Items.Add (item);
                }

                boolValue = m_SettingsBroker.OptionEnabled (ConfigOptions.EmailNotification, out boolValid);
                if (boolValid) 
                {
                    ListViewItem item   = new ListViewItem (Translator.Translate("Email notification of alarms"));
                    item.Checked        = boolValue;
                    lstOptions.Items.Add (item);
                }

                // The language options, like CMN further down, are added only when they are both
                // valid and enabled, so a disabled language gives no row and item.Checked is
                // always true here.
                boolValue = m_SettingsBroker.OptionEnabled (ConfigOptions.Language_Chinese, out boolValid);   // Language option Chinese
                if (boolValid && boolValue)
                {
                    ListViewItem item   = new ListViewItem (Translator.Translate("Language option Chinese"));
                    item.Checked        = boolValue;
                    lstOptions.Items.Add (item);
                }

                boolValue = m_SettingsBroker.OptionEnabled (ConfigOptions.Language_Danish, out boolValid);     // Language option Danish
                if (boolValid && boolValue)
                {
                    ListViewItem item   = new ListViewItem (Translator.Translate("Language option Danish"));
                    item.Checked        = boolValue;
                    lstOptions.Items.Add (item);
                }

                boolValue = m_SettingsBroker.OptionEnabled (ConfigOptions.Language_German, out boolValid);     // Language option German
                if (boolValid && boolValue)
                {
                    ListViewItem item   = new ListViewItem (Translator.Translate("Language option German"));
                    item.Checked        = boolValue;
                    lstOptions.Items.Add (item);
                }

                boolValue = m_SettingsBroker.OptionEnabled (ConfigOptions.LogView, out boolValid);
                if (boolValid) 
                {
                    ListViewItem item   = new ListViewItem (Translator.Translate("LogView - container log file viewer"));
                    item.Checked        = boolValue;
                    lstOptions.Items.Add (item);
                }

                boolValue = m_SettingsBroker.OptionEnabled (ConfigOptions.PowerLineCommunication, out boolValid);
                if (boolValid) 
                {
                    ListViewItem item   = new ListViewItem (Translator.Translate("Power Line Communication"));
                    item.Checked        = boolValue;
                    lstOptions.Items.Add (item);
                }

                boolValue = m_SettingsBroker.OptionEnabled (ConfigOptions.RDC, out boolValid);
                if (boolValid) 
                {
                    ListViewItem item   = new ListViewItem (Translator.Translate("RDC - VALREREN Data Collector"));
                    item.Checked        = boolValue;
                    lstOptions.Items.Add (item);
                }

                boolValue = m_SettingsBroker.OptionEnabled (ConfigOptions.RelayCard, out boolValid);
                if (boolValid) 
                {
                    ListViewItem item   = new ListViewItem (Translator.Translate("Digital Input/Output - alarm extension"));
                    item.Checked        = boolValue;
                    lstOptions.Items.Add (item);
                }

                boolValue = m_SettingsBroker.OptionEnabled (ConfigOptions.UserAuthenticationRequired, out boolValid);
                if (boolValid) 
                {
                    ListViewItem item   = new ListViewItem (Translator.Translate("User Authentication required"));
                    item.Checked        = boolValue;
                    lstOptions.Items.Add (item);
                }

                boolValue = m_SettingsBroker.OptionEnabled (ConfigOptions.RemoteOperations, out boolValid);      // Remote container operations
                if (boolValid)
                {
                    ListViewItem item   = new ListViewItem (Translator.Translate("Remote container operations enabled"));    
                    item.Checked        = boolValue;
                    lstOptions.Items.Add (item);
                }

                boolValue = m_SettingsBroker.OptionEnabled (ConfigOptions.CMN, out boolValid);      // CMN - Container Mobile Network 
                if (boolValid && boolValue)
                {
                    ListViewItem item   = new ListViewItem (Translator.Translate("Container Mobile Network enabled"));    
                    item.Checked        = boolValue;
                    lstOptions.Items.Add (item);
                }

                boolValue = m_SettingsBroker.OptionEnabled (ConfigOptions.FourPoleMonitoring, out boolValid);     // FMM - Four-pole option 
                if (boolValid)
                {
                    ListViewItem item   = new ListViewItem (Translator.Translate("FMM four-pole monitoring enabled"));
                    item.Checked        = boolValue;
                    lstOptions.Items.Add (item);
                }

                // A configuration flag rather than an option, read with GetFlag like IsTerminal,
                // but shown as one ordinary row.
                boolValue = m_SettingsBroker.GetFlag (ConfigFlags.DanbussOnCOM1, out boolValid);
                if (boolValid)
                {
                    ListViewItem item;
                    item = new ListViewItem (Translator.Translate("Danbuss on Com1"));
                    item.Checked = boolValue;
                    lstOptions.Items.Add (item);
                }

                // Show the 'Strings'
                // ------------------

                lstStrings.Columns.Add (Translator.Translate("The following settings are applied:"), 365, HorizontalAlignment.Left);
                // The second column holds the setting value, right-aligned next to the 365-pixel
                // label column.
                lstStrings.Columns.Add (Translator.Translate("Value"), 80, HorizontalAlignment.Right);

                string  valueText;
                
                // Values are shown exactly as the broker returns them; counts and dates are not
                // parsed or formatted here.
                valueText = m_SettingsBroker.GetString (ConfigStrings.OptionNumberOfMonitors, out boolValid);
                if (boolValid)
                {
                    ListViewItem item = new ListViewItem (Translator.Translate("Maximum number of VALREREN Monitors"));
                    item.SubItems.Add (valueText);
                    lstStrings.Items.Add (item);
                }

                valueText = m_SettingsBroker.GetString (ConfigStrings.NumberOfReefersAllowed, out boolValid);
                if (boolValid)
                {
                    ListViewItem item = new ListViewItem (Translator.Translate("Maximum number of simultaneously communicating reefer containers"));
                    item.SubItems.Add (valueText);
                    lstStrings.Items.Add (item);
                }

                valueText = m_SettingsBroker.GetString (ConfigStrings.LicenseExpirationDate, out boolValid);
                if (boolValid)
                {
                    ListViewItem item = new ListViewItem (Translator.Translate("License expiration date"));
                    item.SubItems.Add (valueText);
                    lstStrings.Items.Add (item);
                }

                valueText = m_SettingsBroker.GetString (ConfigStrings.UpdateExpirationDate, out boolValid);
                if (boolValid)
                {
                    ListViewItem item = new ListViewItem (Translator.Translate("Update expiration date"));
                    item.SubItems.Add (valueText);
                    lstStrings.Items.Add (item);
                }

                valueText = m_SettingsBroker.GetString (ConfigStrings.UpdateURL, out boolValid);
                if (boolValid)
                {
                    // This row has no value column: the label and the value are joined with a
                    // space into the single first cell.
                    ListViewItem item = new ListViewItem (Translator.Translate("Update URL:") + " " + valueText);
                    lstStrings.Items.Add (item);
                }

                valueText = m_SettingsBroker.GetString (ConfigStrings.MaxRMMmstr, out boolValid);
                if (boolValid)
                {
                    ListViewItem item = new ListViewItem (Translator.Translate("Expected number of RMM Masters"));
                    item.SubItems.Add (valueText);
                    lstStrings.Items.Add (item);
                }

                valueText = m_SettingsBroker.GetString (ConfigStrings.MaxRS2LANs, out boolValid);
                if (boolValid)
                {
                    ListViewItem item = new ListViewItem (Translator.Translate("Expected number of RS2LAN units"));
                    item.SubItems.Add (valueText);
                    lstStrings.Items.Add (item);
                }

                // Hides the string list when no setting was valid, so the list is not shown with
                // only its headers.
                if (lstStrings.Items.Count == 0)
                    lstStrings.Visible = false;

                // From here on, ItemCheck reverts every check change, which keeps the option list
                // read-only for the user.
                m_BeingInited = false;
            }
        }

        /// <summary>
        /// Required MVCViewBase overrides left empty: the dialog reacts neither to initialization
        /// nor to data-change notifications, so its content reflects the broker state at Load time.
        /// </summary>
        public override void Initialized (object sender, EventArgs e)
        {
        }

        public override void DataIsDirty (object sender, BusinessObjectEventArgs e)
        {
        }

        /// <summary>
        /// butCancel is also set as AcceptButton and CancelButton in the designer, so Enter and
        /// Escape close the dialog as well.
        /// </summary>
        private void butCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void lstOptions_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
        {
        }

        /// <summary>
        /// Setting NewValue back to CurrentValue cancels a toggle before it takes effect; during
        /// Load the flag lets the Checked assignments through. The ItemChecked handler above is
        /// empty.
        /// </summary>
        private void lstOptions_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!m_BeingInited)
                e.NewValue = e.CurrentValue;
        }

        private void butContactInfoInHelp_Click (object sender, System.EventArgs e)
        {
            // Passes the topic key ContactInformation to HelpButtonAction.
            HelpButtonAction("ContactInformation");
        }

        private void butContactInfoOnWeb_Click(object sender, System.EventArgs e)
        {
            // Opens the contact page through the shell's default handler for web addresses.
            System.Diagnostics.Process.Start("http://www.vendor.example/contact");
        }
    }
}
