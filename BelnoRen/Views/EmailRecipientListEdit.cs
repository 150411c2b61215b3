/*
 * Edits a working copy of the shared email recipient table held in Actions, or, when UseAsSelector
 * is set, shows the same copy read-only so the user can pick one row. Initialized copies the table
 * and binds it to the grid. Add, Remove and cell edits touch only the copy and set m_Changed. OK
 * validates every address, then mirrors inserts, edits and deletions from the copy into the shared
 * table, logs an event for each, and saves through the settings broker. Actions and UseAsSelector
 * must be set before Initialized runs, and closing with unsaved edits asks for confirmation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Valreren.Domain.TechnicalServices.ActionsGeneral;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.ModelViewController;
using Valreren.Translation;
using System.Net.Mail;

namespace BelnoRen.Views
{
   /// @addtogroup ConfigurationView
   /// @{
   /// 
   /// Edit/Define Email recipients that may be reference from and shared by
   /// different Email notification parameter sets
   /// use also as simple selector to select a recipient
   /// 


   public class EmailRecipientListEdit : MVCViewBase
   {
      readonly ISystemSettingsBroker m_SettBroker;
      readonly IRcEventLogBroker m_RcEvLogBroker;
      /// <summary>
      /// Set by cell edits, row deletions and Add; cleared only after a successful save in
      /// butOK_Click; read by FormClosing to decide whether to prompt.
      /// </summary>
      private bool m_Changed = false;

      private System.ComponentModel.IContainer components = null;
      private DevExpress.XtraEditors.SimpleButton butCancel;
      private DevExpress.XtraEditors.SimpleButton butOK;
      private DevExpress.XtraGrid.GridControl gridRecipients;
      private GridView mappingGridView;
      private DevExpress.XtraEditors.SimpleButton butRemove;
      private DevExpress.XtraEditors.SimpleButton butAdd;

      public ActionsGeneralCommon Actions { get; set; }
      public bool UseAsSelector { get; set; }

      /// <summary>
      /// Stays null unless OK is pressed in selector mode; the row belongs to the copy
      /// RecipientList, not to the shared table.
      /// </summary>
      public DataRow SelectedRow { get; private set; }
      /// <summary>
      /// Working copy of the shared recipient table; all grid edits land here until OK mirrors them
      /// back by matching the ID column.
      /// </summary>
      private DataTable RecipientList { get; set; }

      public bool ListChanged { get; private set; }

      /// Constructor. The broker is registered from the containerplan

      public EmailRecipientListEdit(ISystemSettingsBroker settBroker, IRcEventLogBroker rcEvLogBroker)
      {
         ListChanged = false;
         SelectedRow = null;
         m_SettBroker = settBroker;
         m_RcEvLogBroker = rcEvLogBroker;
         InitializeComponent();
      }


      /// <inherit />

      public override void Initialized(object sender, EventArgs e)
      {
         // Using a copy of the datatable itself to be able to retrieve the uncommitted edits 
         // when clicking on Save button

         RecipientList = ((DataTable)Actions.EmailNotificationParms.EmailRecipient).Copy();
         gridRecipients.DataSource = RecipientList;
         var view = gridRecipients.MainView as GridView;
         if (UseAsSelector)
         {
            butAdd.Visible = false;
            butRemove.Visible = false;
            Text = Translator.Translate("Email Recipient Select");
            view.OptionsBehavior.Editable = false;
            var width = gridRecipients.Width;
            // Shrinks the form by the Add button's width plus the gap between the grid's right
            // edge and that button; e.g. grid left 10 and width 300, button left 320 and width 80
            // gives a gap of 10, so the form loses 90 pixels.
            Width = Width - butAdd.Width - (butAdd.Left - gridRecipients.Left - width);
            // Restores the grid width recorded before the resize, so the grid keeps its size after
            // the form shrinks.
            gridRecipients.Width = width;
         }
         else
         {
            // Change tracking and row validation are hooked up only in edit mode; in selector mode
            // the grid is read-only and m_Changed stays false.
            view.CellValueChanged += RecipientListEdit_CellValueChanged;
            RecipientList.RowDeleted += RecipientList_RowDeleted;
            view.ValidateRow += view_ValidateRow;
         }
         var cID = view.Columns["ID"];
         // The ID column is hidden but is still the key that butOK_Click uses to match copy rows
         // to shared rows.
         cID.Visible = false;
      }

      /// <summary>
      /// Rejecting the row keeps the user on it with the error text until the address parses.
      /// </summary>
      void view_ValidateRow(object sender, ValidateRowEventArgs e)
      {
         var view = gridRecipients.MainView as GridView;
         var cAddr = view.Columns["EmailAddress"];
         var addr = view.GetRowCellValue(e.RowHandle, cAddr) as string;
         if (!IsEmailAddressValid(addr))
         {
            e.ErrorText = Translator.Translate("Not a valid Email-address.");
            e.Valid = false;
         }
         else
            e.Valid = true;
      }

      bool IsEmailAddressValid(string addr)
      {
         try
         {
            var ma = new MailAddress(addr);
         }
         catch
         {
            return false;
         }
         return true;
      }

      void RecipientList_RowDeleted(object sender, DataRowChangeEventArgs e)
      {
         m_Changed = true;
      }

      void RecipientListEdit_CellValueChanged(object sender, CellValueChangedEventArgs e)
      {
         m_Changed = true;
      }

      public override void DataIsDirty(object sender, BusinessObjectEventArgs e)
      {
      }

      private void butAdd_Click(object sender, EventArgs e)
      {
         // The new row starts with no address, so OK will report it as undefined until one is
         // entered.
         var row = RecipientList.NewRow();
         RecipientList.Rows.Add(row);
         m_Changed = true;
      }

      private void butRemove_Click(object sender, EventArgs e)
      {
         // No focused row gives null, and the click does nothing.
         var row = mappingGridView.GetDataRow(mappingGridView.FocusedRowHandle);
         if (row != null)
         {
            // Check all recipients to see if the recipient is in use. If so it cannot be deleted
            // We check the base list and not ny unstored changed

            var reciCol = Actions.EmailNotificationParms.EmailRecipients.RecipientRefColumn.ColumnName;

            // Find the ID for recipient in the entable basis list
            var sx = string.Concat(reciCol, " = ", row["ID"]);
            // Looks up the link rows for this recipient in the stored link table; e.g. recipient
            // ID 5 gives a filter like "<ref column> = 5".
            var recs = ((DataTable)Actions.EmailNotificationParms.EmailRecipients).Select(sx);
            if (recs != null && recs.Length > 0)
            {
               var reciParmCol = Actions.EmailNotificationParms.EmailRecipients.ParmSetRefColumn.ColumnName;
               for (int i = 0; i < recs.Length; i++)
               {
                  // Each link row names a parameter set; a matching set ID means the recipient is
                  // referenced and must stay.
                  sx = "ID = " + recs[i][reciParmCol];
                  // Is the recipient used in any parm set?
                  var sets = ((DataTable)Actions.EmailNotificationParms.SendEmailNotificationParameters).Select(sx);
                  if (sets != null && sets.Length > 0)
                  {
                     MessageBox.Show(Translator.Translate("The recipient is in use and can not be deleted"),
                        Translator.Translate("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                     return;
                  }
               }
            }
            // Removing the row from the copy raises RowDeleted, which sets m_Changed; the row then
            // has no ID in the copy, which is how OK detects the deletion.
            RecipientList.Rows.Remove(row);
         }
      }

      private void butOK_Click(object sender, EventArgs e)
      {
         if (UseAsSelector)
         {
            // Find the row that was chosen
            SelectedRow = mappingGridView.GetDataRow(mappingGridView.FocusedRowHandle);
         }
         else if (m_Changed)
         {
            // Validate email-addresses
            var descFld = Actions.EmailNotificationParms.EmailRecipient.DescriptionColumn.ColumnName;
            // All addresses are checked before anything is mirrored, so one bad row leaves the
            // shared table untouched and keeps the dialog open.
            var addrFld = Actions.EmailNotificationParms.EmailRecipient.EmailAddressColumn.ColumnName;
            foreach (DataRow row in RecipientList.Rows)
            {
               if (!IsEmailAddressValid(row[addrFld].ToString()))
               {
                  string msg;
                  // A null cell turns into an empty string through ToString, so a freshly added
                  // row gets the "undefined" message rather than the "not valid" one.
                  if (row[addrFld].ToString().Trim().Equals(string.Empty))
                     msg = Translator.Translate("One or more Email-addresses are undefined.\n") +
                           Translator.Translate("You need to define all addresses,\n") +
                           Translator.Translate("maybe with same address for more.\n\n") +
                           Translator.Translate("You may first remove superfluous recipients,\n") +
                           Translator.Translate("but to do so you must make sure the recipient\n") +
                           Translator.Translate("is not in use - you need to select Cancel.");
                  else
                     msg = Translator.Translate("The Email-address ") + row[addrFld]
                           + Translator.Translate(" is not valid.");
                  MessageBox.Show(msg, Translator.Translate("Warning"),
                                  MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                  return;
               }
            }
            // First mirror own edits into EmailRecipient table in memory
            foreach (DataRow row in RecipientList.Rows)
            {
               // Check if the new line exisits
               string sx = "ID = " + row["ID"];
               // The ID decides the case: no match in the shared table means a new row, and a
               // match with a different description or address means an edit.
               var recs = ((DataTable)Actions.EmailNotificationParms.EmailRecipient).Select(sx);

               // New line does not exist - then insert it
               if (recs == null || recs.Length == 0)
               {
                  // Insert events carry the new "description <address>" text and an empty old
                  // value before the row is imported into the shared table.
                  m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(RcUserActionIDs.ChangeEmailRecipientList,
                                                      row[descFld] + " <" + row[addrFld] + ">",
                                                      "",
                                                      "",
                                                      Guid.Empty,
                                                      "VALREREN Setup",
                                                      "Email Notification",
                                                      ValrerenForm.CurrentUser.Name));
                  ((DataTable)Actions.EmailNotificationParms.EmailRecipient).ImportRow(row);
               }
               // New line exists but there has been Changes - then update it
               else if (!(recs[0][descFld].ToString().Equals(row[descFld].ToString()) &&
                          recs[0][addrFld].ToString().Equals(row[addrFld].ToString())))
               {
                  // Update events carry both the new and the old "description <address>" text;
                  // values are compared as strings.
                  m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(RcUserActionIDs.ChangeEmailRecipientList,
                                                      row[descFld] + " <" + row[addrFld] + ">",
                                                      recs[0][descFld] + " <" + recs[0][addrFld] + ">",
                                                      "",
                                                      Guid.Empty,
                                                      "VALREREN Setup",
                                                      "Email Notification",
                                                      ValrerenForm.CurrentUser.Name));
                  recs[0][descFld] = row[descFld];
                  recs[0][addrFld] = row[addrFld];
               }
            }
            // Then find all rows that have been deleted and delete them also in memory table
            var deleted = new List<DataRow>();
            // Shared rows whose ID is missing from the copy were removed in the dialog; they are
            // collected first because removing rows while enumerating Rows would break the loop.
            foreach (DataRow row in ((DataTable)Actions.EmailNotificationParms.EmailRecipient).Rows)
            {
               string sx = "ID = " + row["ID"];
               var chks = RecipientList.Select(sx);
               if (chks == null || chks.Length == 0)
               {
                  // Deletion events carry only the old value.
                  m_RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(RcUserActionIDs.ChangeEmailRecipientList,
                                                      "",
                                                      row[descFld] + " <" + row[addrFld] + ">",
                                                      "",
                                                      Guid.Empty,
                                                      "VALREREN Setup",
                                                      "Email Notification",
                                                      ValrerenForm.CurrentUser.Name));
                  deleted.Add(row);
               }
            }
            foreach (var row in deleted)
               ((DataTable)Actions.EmailNotificationParms.EmailRecipient).Rows.Remove(row);

            // Write changes to database
            m_SettBroker.SetActionsGeneral(Actions);
            // Cleared before Close so that FormClosing does not ask about changes that were just
            // saved.
            m_Changed = false;
         }
         // Selector mode, or edit mode with no changes, closes without saving anything.
         Close();
      }

      private void butCancel_Click(object sender, EventArgs e)
      {
         Close();
      }

      /// <summary>
      /// Runs for Cancel, Escape and the window's close button alike; answering No keeps the form
      /// open, and Yes discards the working copy.
      /// </summary>
      private void EmailRecipientListEdit_FormClosing(object sender, FormClosingEventArgs e)
      {
         if (m_Changed)
         {
            if (MessageBox.Show(Translator.Translate("Data has been changed.\nAre you sure you want to cancel?"),
               Translator.Translate("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                    DialogResult.No) e.Cancel = true;
         }
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Binds mappingGridView as the grid's only view with sorting, filtering, grouping and column
      /// moving turned off; butOK is the AcceptButton and butCancel the CancelButton, so Enter and
      /// Escape trigger them.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmailRecipientListEdit));
         this.butCancel = new DevExpress.XtraEditors.SimpleButton();
         this.butOK = new DevExpress.XtraEditors.SimpleButton();
         this.gridRecipients = new DevExpress.XtraGrid.GridControl();
         this.mappingGridView = new GridView();
         this.butRemove = new DevExpress.XtraEditors.SimpleButton();
         this.butAdd = new DevExpress.XtraEditors.SimpleButton();
         ((System.ComponentModel.ISupportInitialize)(this.gridRecipients)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.mappingGridView)).BeginInit();
         this.SuspendLayout();
         // 
         // butCancel
         // 
         this.butCancel.AccessibleDescription = null;
         this.butCancel.AccessibleName = null;
         resources.ApplyResources(this.butCancel, "butCancel");
         this.butCancel.BackgroundImage = null;
         this.butCancel.DialogResult = DialogResult.Cancel;
         this.butCancel.Name = "butCancel";
         this.butCancel.Click += new EventHandler(this.butCancel_Click);
         // 
         // butOK
         // 
         this.butOK.AccessibleDescription = null;
         this.butOK.AccessibleName = null;
         resources.ApplyResources(this.butOK, "butOK");
         this.butOK.BackgroundImage = null;
         this.butOK.Name = "butOK";
         this.butOK.Click += new EventHandler(this.butOK_Click);
         // 
         // gridRecipients
         // 
         this.gridRecipients.AccessibleDescription = null;
         this.gridRecipients.AccessibleName = null;
         resources.ApplyResources(this.gridRecipients, "gridRecipients");
         this.gridRecipients.BackgroundImage = null;
         this.gridRecipients.EmbeddedNavigator.AccessibleDescription = null;
         this.gridRecipients.EmbeddedNavigator.AccessibleName = null;
         this.gridRecipients.EmbeddedNavigator.Anchor = ((AnchorStyles)(resources.GetObject("gridRecipients.EmbeddedNavigator.Anchor")));
         this.gridRecipients.EmbeddedNavigator.BackgroundImage = null;
         this.gridRecipients.EmbeddedNavigator.BackgroundImageLayout = ((ImageLayout)(resources.GetObject("gridRecipients.EmbeddedNavigator.BackgroundImageLayout")));
         this.gridRecipients.EmbeddedNavigator.ImeMode = ((ImeMode)(resources.GetObject("gridRecipients.EmbeddedNavigator.ImeMode")));
         this.gridRecipients.EmbeddedNavigator.Name = "";
         this.gridRecipients.EmbeddedNavigator.TextLocation = ((DevExpress.XtraEditors.NavigatorButtonsTextLocation)(resources.GetObject("gridRecipients.EmbeddedNavigator.TextLocation")));
         this.gridRecipients.EmbeddedNavigator.ToolTip = resources.GetString("gridRecipients.EmbeddedNavigator.ToolTip");
         this.gridRecipients.EmbeddedNavigator.ToolTipIconType = ((DevExpress.Utils.ToolTipIconType)(resources.GetObject("gridRecipients.EmbeddedNavigator.ToolTipIconType")));
         this.gridRecipients.EmbeddedNavigator.ToolTipTitle = resources.GetString("gridRecipients.EmbeddedNavigator.ToolTipTitle");
         this.gridRecipients.Font = null;
         this.gridRecipients.MainView = this.mappingGridView;
         this.gridRecipients.Name = "gridRecipients";
         this.gridRecipients.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.mappingGridView});
         // 
         // mappingGridView
         // 
         this.mappingGridView.ActiveFilterEnabled = false;
         this.mappingGridView.BestFitMaxRowCount = 10;
         resources.ApplyResources(this.mappingGridView, "mappingGridView");
         this.mappingGridView.GridControl = this.gridRecipients;
         this.mappingGridView.Name = "mappingGridView";
         this.mappingGridView.OptionsCustomization.AllowColumnMoving = false;
         this.mappingGridView.OptionsCustomization.AllowFilter = false;
         this.mappingGridView.OptionsCustomization.AllowGroup = false;
         this.mappingGridView.OptionsCustomization.AllowSort = false;
         this.mappingGridView.OptionsMenu.EnableColumnMenu = false;
         this.mappingGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
         this.mappingGridView.OptionsView.ShowDetailButtons = false;
         this.mappingGridView.OptionsView.ShowGroupPanel = false;
         // 
         // butRemove
         // 
         this.butRemove.AccessibleDescription = null;
         this.butRemove.AccessibleName = null;
         resources.ApplyResources(this.butRemove, "butRemove");
         this.butRemove.BackgroundImage = null;
         this.butRemove.Name = "butRemove";
         this.butRemove.Click += new EventHandler(this.butRemove_Click);
         // 
         // butAdd
         // 
         this.butAdd.AccessibleDescription = null;
         this.butAdd.AccessibleName = null;
         resources.ApplyResources(this.butAdd, "butAdd");
         this.butAdd.BackgroundImage = null;
         this.butAdd.Name = "butAdd";
         this.butAdd.Click += new EventHandler(this.butAdd_Click);
         // 
         // EmailRecipientListEdit
         // 
         this.AcceptButton = this.butOK;
         this.AccessibleDescription = null;
         this.AccessibleName = null;
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = AutoScaleMode.Font;
         this.BackgroundImage = null;
         this.CancelButton = this.butCancel;
         this.Controls.Add(this.butRemove);
         this.Controls.Add(this.butAdd);
         this.Controls.Add(this.gridRecipients);
         this.Controls.Add(this.butCancel);
         this.Controls.Add(this.butOK);
         this.Font = null;
         this.FormBorderStyle = FormBorderStyle.FixedDialog;
         this.Name = "EmailRecipientListEdit";
         this.ShowInTaskbar = false;
         this.FormClosing += new FormClosingEventHandler(this.EmailRecipientListEdit_FormClosing);
         ((System.ComponentModel.ISupportInitialize)(this.gridRecipients)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.mappingGridView)).EndInit();
         this.ResumeLayout(false);
      }
   }
   /// @}
}
