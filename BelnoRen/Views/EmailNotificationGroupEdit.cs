/*
 * A dialog for editing one email notification group held in the shared Actions dataset. On load it
 * finds the action row whose ID equals EditGroupNo and fills the name box, the recipient list and
 * the template combo from the related parameter, recipient and template tables. Edits stay in the
 * controls until OK, which compares them with the dataset, writes each difference, logs each one
 * through the event log broker and passes the whole dataset to the settings broker. Recipients and
 * templates are matched between controls and rows only by their display strings. The m_changed
 * flag is shared by the change handlers, OK and the closing prompt.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using JALBERIO.ControlValidator;
using Valreren.Domain.TechnicalServices.ActionsGeneral;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.ModelViewController;
using Valreren.Translation;

namespace BelnoRen.Views
{
    /// <summary>
    /// A form for editing a group of information for Sending an Email Notification.
    /// </summary>
    public partial class EmailNotificationGroupEdit : MVCViewBase
    {
        private readonly ISystemSettingsBroker m_SettBroker;
        private readonly IRcEventLogBroker m_RcEvLogBroker;
        private DevExpress.XtraEditors.LabelControl lblLanguage;
        private DevExpress.XtraEditors.LabelControl lblTemplateName;
        private DevExpress.XtraEditors.LabelControl lblGroup;
        private DevExpress.XtraEditors.LabelControl lblGroupLabel;
        private DevExpress.XtraEditors.LabelControl lblRecipients;
        private DevExpress.XtraEditors.TextEdit txtGroupName;
        private DevExpress.XtraEditors.LabelControl lblGroupName;
        private DevExpress.XtraEditors.ComboBoxEdit cmbTemplateName;
        private DevExpress.XtraEditors.ListBoxControl lstRecipients;
        private DevExpress.XtraEditors.SimpleButton butAdd;
        private DevExpress.XtraEditors.SimpleButton butEdit;
        private DevExpress.XtraEditors.SimpleButton butRemove;
        private DevExpress.XtraEditors.ComboBoxEdit cmbLanguage;
        private DevExpress.XtraEditors.SimpleButton butOK;
        private DevExpress.XtraEditors.SimpleButton butCancel;
        private ActionsGeneralCommon m_Actions;
        /// <summary>
        /// Must be assigned before the form loads, because Load and every button handler read the
        /// dataset through it; the recipient dialogs receive this same object.
        /// </summary>
        public ActionsGeneralCommon Actions { get => m_Actions; set => m_Actions = value; }
        private int m_EditGroupNo;
        /// <summary>
        /// Selects the group to edit. It must be set before Load, which uses it both as the ID
        /// filter value and as the text of lblGroup.
        /// </summary>
        public int EditGroupNo { get => m_EditGroupNo; set => m_EditGroupNo = value; }
        private bool m_EditChanged;
        /// <summary>
        /// Starts false in the constructor, and only this class can set it.
        /// </summary>
        public bool EditChanged { get => m_EditChanged; private set => m_EditChanged = value; }
        /// <summary>
        /// Starts true, but Load sets it to false at its end. This matters because filling the name
        /// box and the combo in Load raises the change events, which would otherwise mark the form
        /// as edited before the user has touched it.
        /// </summary>
        private bool m_changed = true;
        /// <summary>
        /// Stays null unless Load finds exactly one matching action row.
        /// </summary>
        private DataRow m_EditedRow = null;
        /// <summary>
        /// Load registers the name box and the template combo here with action IDs, and OK consults
        /// it through CanApply before saving.
        /// </summary>
        private ControlValidator m_Validator = new ControlValidator();

        #region Initialize & Load

        /// <summary>
        /// Both brokers are kept so they can be passed on to the recipient list dialogs. The event
        /// log broker records each change, and the settings broker receives the dataset when OK
        /// saves it.
        /// </summary>
        public EmailNotificationGroupEdit(ISystemSettingsBroker settBroker, IRcEventLogBroker rcEvLogBroker)
        {
            EditChanged = false;
            m_SettBroker = settBroker;
            m_RcEvLogBroker = rcEvLogBroker;

            InitializeComponent();
        }

        private void EmailNotificationGroupEdit_Load(object sender, EventArgs e)
        {
            // Set Group Number
            //
            lblGroup.Text = EditGroupNo.ToString();

            // Load Actions Group
            //
            string idCol = Actions.Actions.ActionSpec.IDColumn.ColumnName;

            // The filter is built as "IDColumn = n", so EditGroupNo 3 selects the action row whose
            // ID is 3.
            string colFilter = idCol + " = " + EditGroupNo.ToString();

            DataRow[] selRows = Actions.Actions.ActionSpec.Select(colFilter);
            // When no row or more than one row matches, every control stays empty and m_EditedRow
            // remains null.
            if (selRows != null && selRows.Length == 1)
            {
                m_EditedRow = selRows[0];

                // Name
                //
                string colName = Actions.Actions.ActionSpec.NameColumn.ColumnName;
                txtGroupName.Text = m_EditedRow[colName].ToString();
                // Registers the name box with the validator under the action ID for renaming a
                // group.
                m_Validator.AddControl(txtGroupName, (int)RcUserActionIDs.ChangeEmailGroupName);

                // Parameter
                //

                // Lookup value in Email Notification Parameter
                string colParametersRef = Actions.Actions.ActionSpec.ParametersRefColumn.ColumnName;
                // Reuses the ActionSpec ID column name as the key column of the parameters table,
                // and later of the recipient and template tables too. All of these tables must
                // therefore share one ID column name.
                colFilter = idCol + " = " + m_EditedRow[colParametersRef];
                // Expects at least one matching parameter row. Only the first match is used.
                DataRow parameters = Actions.EmailNotificationParms.SendEmailNotificationParameters.Select(colFilter)[0];

                // Get Recipients
                //
                colName = Actions.EmailNotificationParms.EmailRecipients.ParmSetRefColumn.ColumnName;


                // Picks the link rows that tie recipients to this parameter set.
                DataRow[] recipients = Actions.EmailNotificationParms.EmailRecipients.
                                       Select(colName + " = " + parameters[idCol]);

                string colRecipientRef = Actions.EmailNotificationParms.EmailRecipients.RecipientRefColumn.ColumnName;

                foreach (DataRow recip in recipients)
                {
                    // Find looks each linked recipient up by the primary key of the recipient
                    // table.
                    DataRow recipient = Actions.EmailNotificationParms.EmailRecipient.Rows.Find(recip[colRecipientRef]);
                    lstRecipients.Items.Add(DisplayedRecipientText(recipient));
                }

                // Template Name & Language
                //
                string colTemplateName = Actions.EmailTemplates.EmailTemplate.TemplateNameColumn.ColumnName;
                string colLanguage = Actions.EmailTemplates.EmailTemplate.LanguageColumn.ColumnName;

                // Stays empty when the parameters reference no template that can be found, which
                // leaves the combo with no selection.
                string templateTextValue = string.Empty;

                // Lookup Current Value & Populate combo
                string colTemplateRef = Actions.EmailNotificationParms.SendEmailNotificationParameters.TemplateRefColumn.ColumnName;
                // Find returns null when the reference matches no template key, which is why the
                // loop below checks selTemplate for null.
                DataRow selTemplate = Actions.EmailTemplates.EmailTemplate.Rows.Find(parameters[colTemplateRef]);

                // Every template is offered, not only the current one. The current template is
                // recognised by equal name and equal language strings; the loop has no break, so
                // the last equal row sets the selection.
                foreach (DataRow row in Actions.EmailTemplates.EmailTemplate.Rows)
                {
                    string displayedName = DisplayedTemplateNameText(row);

                    // Add to combo box
                    cmbTemplateName.Properties.Items.Add(displayedName);

                    // Check if this is the current one
                    if (selTemplate != null &&
                        selTemplate[colTemplateName].ToString().Equals(row[colTemplateName].ToString()) &&
                        selTemplate[colLanguage].ToString().Equals(row[colLanguage].ToString()))
                    {
                        templateTextValue = displayedName;
                    }
                }
                // Assigning the selection fires SelectedIndexChanged, which sets m_changed; Load
                // clears the flag again afterwards.
                cmbTemplateName.SelectedItem = templateTextValue;
                // Registers the template combo with the validator under the action ID for changing
                // the template selection.
                m_Validator.AddControl(cmbTemplateName, (int)RcUserActionIDs.ChangeEmailTemplateSelection);
            }
            cmbTemplateName.Properties.Items.EndUpdate();
            // Reset last, after every programmatic assignment has fired its change event.
            m_changed = false;
        }

        /// <summary>
        /// Produces "Description &lt;EmailAddress&gt;". This string is the only identity a
        /// recipient has in the list box, and OK maps list entries back to rows by comparing
        /// against it, so two recipients with equal description and address cannot be told apart.
        /// </summary>
        private string DisplayedRecipientText(DataRow recipient)
        {
            string colDescription = Actions.EmailNotificationParms.EmailRecipient.DescriptionColumn.ColumnName;
            string colEmailAddress = Actions.EmailNotificationParms.EmailRecipient.EmailAddressColumn.ColumnName;

            return recipient[colDescription] + " <" + recipient[colEmailAddress] + ">";
        }

        /// <summary>
        /// Builds the combo text from the name and the language. For example, template "Alarm" with
        /// language "DEFAULT" gives "Alarm, " followed by the translated "default language",
        /// because the check ignores case. Language "fr" gives "Alarm, " followed by the translated
        /// "language = " and then "fr". OK finds the chosen template again by this same text, so
        /// the text must stay distinct for each template.
        /// </summary>
        private string DisplayedTemplateNameText(DataRow template)
        {
            string colTemplateName = Actions.EmailTemplates.EmailTemplate.TemplateNameColumn.ColumnName;
            string colLanguage = Actions.EmailTemplates.EmailTemplate.LanguageColumn.ColumnName;

            string displayedName = template[colTemplateName].ToString();

            // Specific language?
            //
            if (template[colLanguage].ToString().Equals("default", StringComparison.OrdinalIgnoreCase))
                displayedName = displayedName + ", " + Translator.Translate("default language");
            else
                displayedName = displayedName + ", " + Translator.Translate("language = ") + template[colLanguage];
            return displayedName;

        }
        #endregion Initialize & Load

        public override void Initialized(object sender, EventArgs e)
        {
            // Nothing to do
        }

        public override void DataIsDirty(object sender, BusinessObjectEventArgs e)
        {
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            // With no edits the form closes at once, and FormClosing shows no prompt because the
            // flag is already false.
            if (!m_changed)
            {
                Close();
                return;
            }

            // When the validator refuses, the dialog stays open with the edits kept.
            if (!m_Validator.CanApply(this))
                return;

            // Save it to Action Specification
            //
            string colName = Actions.Actions.ActionSpec.NameColumn.ColumnName;
            // The name is written and logged only when it differs in an ordinal, case-sensitive
            // comparison. The event gets the new text first and the old text second.
            if (!m_EditedRow[colName].ToString().Equals(txtGroupName.Text))
            {
                m_RcEvLogBroker.RcSubmitEvent(
                    new RcGeneralEvent(RcUserActionIDs.ChangeEmailGroupName,
                                       txtGroupName.Text,
                                       m_EditedRow[colName].ToString(),
                                       "",
                                       Guid.Empty,
                                       "VALREREN Setup",
                                       "Email Notification" + Translator.Translate(" group ") + EditGroupNo.ToString(),
                                       ValrerenForm.CurrentUser.Name));

                // The event is submitted before this assignment, because it needs the old value
                // still in the row.
                m_EditedRow[colName] = txtGroupName.Text;
            }

            // Lookup value in Send Email Notification Parameter
            string idCol = Actions.Actions.ActionSpec.IDColumn.ColumnName;
            string colParametersRef = Actions.Actions.ActionSpec.ParametersRefColumn.ColumnName;

            string colFilter = idCol + " = " + m_EditedRow[colParametersRef];
            // The parameter row is looked up again in the same way as in Load, so the same
            // precondition of at least one match applies.
            DataRow parameters = Actions.EmailNotificationParms.SendEmailNotificationParameters.Select(colFilter)[0];


            // Get Recipients
            //
            colFilter = Actions.EmailNotificationParms.EmailRecipients.ParmSetRefColumn.ColumnName;


            DataRow[] recipients = Actions.EmailNotificationParms.EmailRecipients.
                                   Select(colFilter + " = " + parameters[idCol]);

            string colRecipientRef = Actions.EmailNotificationParms.EmailRecipients.RecipientRefColumn.ColumnName;


            // Links whose recipient text is gone from the list box are collected first and removed
            // after the scan. Each removal is logged with an empty new value and the recipient
            // text as the old value.
            List<DataRow> removeRecipients = new List<DataRow>();

            foreach (DataRow recipientRef in recipients)
            {
                // Rm if it does not exist in listbox
                DataRow recipient = Actions.EmailNotificationParms.EmailRecipient.Rows.Find(recipientRef[colRecipientRef]);
                if (!lstRecipients.Items.Contains(DisplayedRecipientText(recipient)))
                {
                    m_RcEvLogBroker.RcSubmitEvent(
                        new RcGeneralEvent(RcUserActionIDs.ChangeEmailRecipientSelection,
                                           "",
                                           DisplayedRecipientText(recipient),
                                           "",
                                           Guid.Empty,
                                           "VALREREN Setup",
                                           "Email Notification" + Translator.Translate(" group ") + EditGroupNo.ToString(),
                                           ValrerenForm.CurrentUser.Name));

                    removeRecipients.Add(recipientRef);
                }
            }

            foreach (DataRow delRef in removeRecipients)
                Actions.EmailNotificationParms.EmailRecipients.Rows.Remove(delRef);

            // Selected again after the removals, so the membership check below sees only the links
            // that remain.
            recipients = Actions.EmailNotificationParms.EmailRecipients.
                         Select(colFilter + " = " + parameters[idCol]);


            // Add those in listbox which doesn't exist
            //
            foreach (string disp in lstRecipients.Items)
            {
                // Each list entry is resolved to the first recipient row whose display text equals
                // it. The break after that first match stops the search even when other rows have
                // the same text.
                foreach (DataRow recipient in Actions.EmailNotificationParms.EmailRecipient.Rows)
                {
                    // Find recipient using displayedText
                    if (disp.Equals(DisplayedRecipientText(recipient)))
                    {
                        // Is is in recipients?
                        bool found = false;
                        foreach (DataRow recipientRef in recipients)
                        {
                            // Keys are compared as strings, so differently typed but equally
                            // printed keys still count as a match.
                            if (recipientRef[colRecipientRef].ToString().Equals(recipient[idCol].ToString()))
                            {
                                found = true;
                                break;
                            }
                        }
                        // If not found add it
                        if (!found)
                        {
                            // The new link row takes the parameter-set ID and the recipient ID. It
                            // is logged with the recipient text as the new value and an empty old
                            // value, and then added to the table.
                            DataRow addNew = Actions.EmailNotificationParms.EmailRecipients.NewRow();
                            addNew[colFilter] = parameters[idCol];
                            addNew[colRecipientRef] = recipient[idCol];

                            m_RcEvLogBroker.RcSubmitEvent(
                                new RcGeneralEvent(RcUserActionIDs.ChangeEmailRecipientSelection,
                                                    DisplayedRecipientText(recipient),
                                                    "",
                                                    "",
                                                    Guid.Empty,
                                                    "VALREREN Setup",
                                                    "Email Notification" + Translator.Translate(" group ") + EditGroupNo.ToString(),
                                                    ValrerenForm.CurrentUser.Name));

                            Actions.EmailNotificationParms.EmailRecipients.Rows.Add(addNew);
                        }
                        break;
                    }
                }
            }

            // Set the template Name
            //
            if (cmbTemplateName.SelectedIndex >= 0)
            {
                // Find the template
                //
                foreach (DataRow selTemplate in Actions.EmailTemplates.EmailTemplate.Rows)
                {
                    // The selected combo text is mapped back to the first template row that gives
                    // the same display text.
                    if (cmbTemplateName.SelectedItem.ToString().Equals(DisplayedTemplateNameText(selTemplate)))
                    {
                        string colTemplateRef = Actions.EmailNotificationParms.SendEmailNotificationParameters.TemplateRefColumn.ColumnName;
                        // Sett the name
                        if (!parameters[colTemplateRef].Equals(selTemplate[idCol]))
                        {
                            // Find previous name
                            string prevSelected = string.Empty;
                            // No break here, so the last template with the old key supplies the
                            // previous text. If none matches, the previous text logged stays
                            // empty.
                            foreach (DataRow prevTemplate in Actions.EmailTemplates.EmailTemplate.Rows)
                                if (parameters[colTemplateRef].Equals(prevTemplate[idCol]))
                                    prevSelected = DisplayedTemplateNameText(prevTemplate);

                            m_RcEvLogBroker.RcSubmitEvent(
                                new RcGeneralEvent(RcUserActionIDs.ChangeEmailTemplateSelection,
                                                    DisplayedTemplateNameText(selTemplate),
                                                    prevSelected,
                                                    "",
                                                    Guid.Empty,
                                                    "VALREREN Setup",
                                                    "Email Notification" + Translator.Translate(" group ") + EditGroupNo.ToString(),
                                                    ValrerenForm.CurrentUser.Name));
                            // Written after logging, so the event still records the old selection.
                            parameters[colTemplateRef] = selTemplate[idCol];
                        }
                        break;
                    }
                }
            }


            // Save
            ((IActionGeneralMonitor)m_SettBroker).SetActionsGeneral(Actions);

            // Set False before closing so a dialog won't appear.
            m_changed = false;
            // The flag was cleared just above, so this close skips the confirmation prompt.
            Close();
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            // Closing goes through FormClosing, which asks for confirmation whenever edits are
            // pending. The Escape key reaches the same path because butCancel is also the form's
            // CancelButton.
            Close();
        }

        private void butAdd_Click(object sender, EventArgs e)
        {
            // The authentication check is made against the recipient-selection action before the
            // picker opens.
            if (!m_Validator.IsAuthenticated((int)RcUserActionIDs.ChangeEmailRecipientSelection, butEdit))
                return;

            // Opened as a selector on the shared dataset. A recipient picked there changes only
            // the list box, and the dataset is not touched until OK.
            EmailRecipientListEdit dlg = new EmailRecipientListEdit(m_SettBroker, m_RcEvLogBroker);

            dlg.Actions = Actions;
            dlg.UseAsSelector = true;

            dlg.ShowDialog(this);

            if (dlg.SelectedRow != null)
            {
                string disp = DisplayedRecipientText(dlg.SelectedRow);

                // A recipient whose display text is already listed is ignored, so the list never
                // holds the same text twice.
                if (!lstRecipients.Items.Contains(disp))
                {
                    lstRecipients.Items.BeginUpdate();
                    lstRecipients.Items.Add(disp);
                    lstRecipients.Items.EndUpdate();
                    lstRecipients.SelectedItem = disp;

                    if (!m_changed) m_changed = true;
                }
            }
        }

        private void butRemove_Click(object sender, EventArgs e)
        {
            // Uses the same recipient-selection authentication check as adding.
            if (!m_Validator.IsAuthenticated((int)RcUserActionIDs.ChangeEmailRecipientSelection, butEdit))
                return;

            if (lstRecipients.SelectedIndex >= 0)
            {
                // Removes only the list entry; the link row is deleted by OK when its text is no
                // longer listed.
                lstRecipients.Items.Remove(lstRecipients.SelectedItem);

                if (!m_changed) m_changed = true;
            }
        }

        private void butEdit_Click(object sender, EventArgs e)
        {
            // Editing the recipient list itself needs a separate action ID from choosing
            // recipients for the group.
            if (!m_Validator.IsAuthenticated((int)RcUserActionIDs.ChangeEmailRecipientList, butEdit))
                return;

            // Opened in editing mode on the same Actions object. The list box keeps the display
            // texts built earlier and is not rebuilt after this dialog closes, and this form's
            // change flag is not set.
            EmailRecipientListEdit dlg = new EmailRecipientListEdit(m_SettBroker, m_RcEvLogBroker);
            dlg.Actions = Actions;
            dlg.UseAsSelector = false;

            dlg.ShowDialog(this);
        }

        private void EmailNotificationGroupEdit_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Answering No keeps the form open with its edits. Yes, or no pending edits, lets the
            // close go ahead without saving anything.
            if (m_changed)
            {
                if (MessageBox.Show(Translator.Translate("Data has been changed.\nAre you sure you want to cancel?"), Translator.Translate("Warning"),
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    e.Cancel = true;
            }
        }

        /// <summary>
        /// Fires for every text change, including the assignment made in Load.
        /// </summary>
        private void txtGroupName_EditValueChanged(object sender, EventArgs e)
        {
            if (!m_changed) m_changed = true;
        }

        /// <summary>
        /// Also fires when Load sets the initial selection, which is why Load clears the flag at
        /// its end.
        /// </summary>
        private void cmbTemplateName_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_changed) m_changed = true;
        }
    }
}
