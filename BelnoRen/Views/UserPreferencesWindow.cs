/*
 * A dialog that edits a clone of a UserPreferences object and copies the result back to the
 * caller's object. The constructor clones the input, and ApplyUserPreferences loads the clone into
 * the controls. Each option handler then writes its box back into the clone and enables Apply.
 * ValidateName decides whether OK, Apply, the lock box and the options are usable. Clicking Apply,
 * or closing with any result other than Cancel, calls ApplyChanges. ApplyChanges copies the clone
 * onto the original, saves the settings if needed and raises NameChanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using BelnoRen.Settings;

namespace BelnoRen.Views
{
	/// <summary>
	/// Dialog for editing a set of user preferences.
	/// </summary>
	public class UserPreferencesWindow : ValrerenForm
	{
		#region Attributes

		/// <summary>
		/// The working clone. Every handler edits this object and no other.
		/// </summary>
		private UserPreferences m_UserPreferences;
		/// <summary>
		/// The caller's object. It receives the clone through CopyTo, is asked for name uniqueness,
		/// and is the object that gets saved and passed to NameChanged.
		/// </summary>
		private UserPreferences m_OrigUserPreferences;

		#endregion

		#region Events

		/// <summary>
		/// Raised at the end of every ApplyChanges call, whether or not the name differs, and
		/// always carries the original object.
		/// </summary>
		public event EventHandler<UserPreferencesChangedEventArgs> NameChanged;

		#endregion

		#region Designer generated
		
		private DevExpress.XtraEditors.CheckEdit checkBox_LargeIcons;
		private System.Windows.Forms.Label nameLabel;
		private DevExpress.XtraEditors.TextEdit nameTextBox;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private DevExpress.XtraEditors.CheckEdit checkBox_maximizeWindows;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage_Toolbar;
		private System.Windows.Forms.TabPage tabPage_Windows;
		private DevExpress.XtraEditors.CheckEdit checkBox_ToolBarPositionRight;
		private DevExpress.XtraEditors.CheckEdit lockedCheckEdit;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private DevExpress.XtraEditors.SimpleButton simpleButton_OK;
		private DevExpress.XtraEditors.SimpleButton simpleButton_Cancel;
		private DevExpress.XtraEditors.SimpleButton simpleButton_Apply;
		private DevExpress.XtraEditors.CheckEdit chkKeepContDetailsOpen;
		private DevExpress.XtraEditors.CheckEdit chkOpenContDetailsAtStart;
		private DevExpress.XtraEditors.CheckEdit chkOpenAlarmSummAtStart;
		private DevExpress.XtraEditors.CheckEdit chkOpenContSummAtStart;
		private DevExpress.XtraEditors.CheckEdit chkOpenContPlanAtStart;
		private System.ComponentModel.IContainer components = null; // this is currently necessary for VS.net designer to work properly (!!)

		#endregion

		#region Constructor/Destructor

		public UserPreferencesWindow(UserPreferences userPreferences)
		{
			// Checked before InitializeComponent, so a null argument fails before any controls are
			// built.
			if (userPreferences == null)
				throw new ArgumentNullException("userPreferences", this.ToString());

			InitializeComponent();
			SetValrerenResources();
			m_OrigUserPreferences = userPreferences;
			// Edits go to a clone, so Cancel leaves the caller's object untouched. Changes reach
			// the original only through CopyTo in ApplyChanges.
			m_UserPreferences = userPreferences.Clone() as UserPreferences;
			// Must run after InitializeComponent and after both fields are set, because it reads
			// the clone and writes to the controls.
			ApplyUserPreferences();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Only the managed path disposes the designer container, which was passed to
				// errorProvider1's constructor.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserPreferencesWindow));
			this.checkBox_LargeIcons = new DevExpress.XtraEditors.CheckEdit();
			this.nameLabel = new System.Windows.Forms.Label();
			this.nameTextBox = new DevExpress.XtraEditors.TextEdit();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.checkBox_maximizeWindows = new DevExpress.XtraEditors.CheckEdit();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage_Toolbar = new System.Windows.Forms.TabPage();
			this.checkBox_ToolBarPositionRight = new DevExpress.XtraEditors.CheckEdit();
			this.tabPage_Windows = new System.Windows.Forms.TabPage();
			this.chkOpenAlarmSummAtStart = new DevExpress.XtraEditors.CheckEdit();
			this.chkOpenContSummAtStart = new DevExpress.XtraEditors.CheckEdit();
			this.chkOpenContPlanAtStart = new DevExpress.XtraEditors.CheckEdit();
			this.chkKeepContDetailsOpen = new DevExpress.XtraEditors.CheckEdit();
			this.chkOpenContDetailsAtStart = new DevExpress.XtraEditors.CheckEdit();
			this.lockedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.simpleButton_OK = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton_Cancel = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton_Apply = new DevExpress.XtraEditors.SimpleButton();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.checkBox_LargeIcons.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nameTextBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBox_maximizeWindows.Properties)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabPage_Toolbar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkBox_ToolBarPositionRight.Properties)).BeginInit();
			this.tabPage_Windows.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkOpenAlarmSummAtStart.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkOpenContSummAtStart.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkOpenContPlanAtStart.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkKeepContDetailsOpen.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkOpenContDetailsAtStart.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lockedCheckEdit.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// checkBox_LargeIcons
			// 
			resources.ApplyResources(this.checkBox_LargeIcons, "checkBox_LargeIcons");
			this.checkBox_LargeIcons.BackgroundImage = null;
			this.errorProvider1.SetError(this.checkBox_LargeIcons, resources.GetString("checkBox_LargeIcons.Error"));
			this.helpProvider1.SetHelpKeyword(this.checkBox_LargeIcons, null);
			this.helpProvider1.SetHelpNavigator(this.checkBox_LargeIcons, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("checkBox_LargeIcons.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.checkBox_LargeIcons, null);
			this.errorProvider1.SetIconAlignment(this.checkBox_LargeIcons, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("checkBox_LargeIcons.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.checkBox_LargeIcons, ((int)(resources.GetObject("checkBox_LargeIcons.IconPadding"))));
			this.checkBox_LargeIcons.Name = "checkBox_LargeIcons";
			this.checkBox_LargeIcons.Properties.AccessibleDescription = null;
			this.checkBox_LargeIcons.Properties.AccessibleName = null;
			this.checkBox_LargeIcons.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.checkBox_LargeIcons.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.checkBox_LargeIcons.Properties.Appearance.Options.UseBackColor = true;
			this.checkBox_LargeIcons.Properties.Appearance.Options.UseFont = true;
			this.checkBox_LargeIcons.Properties.AutoHeight = ((bool)(resources.GetObject("checkBox_LargeIcons.Properties.AutoHeight")));
			this.checkBox_LargeIcons.Properties.Caption = resources.GetString("checkBox_LargeIcons.Properties.Caption");
			this.helpProvider1.SetShowHelp(this.checkBox_LargeIcons, ((bool)(resources.GetObject("checkBox_LargeIcons.ShowHelp"))));
			this.checkBox_LargeIcons.CheckedChanged += new System.EventHandler(this.checkBox_LargeIcons_CheckedChanged);
			// 
			// nameLabel
			// 
			this.nameLabel.AccessibleDescription = null;
			this.nameLabel.AccessibleName = null;
			resources.ApplyResources(this.nameLabel, "nameLabel");
			this.errorProvider1.SetError(this.nameLabel, resources.GetString("nameLabel.Error"));
			this.nameLabel.Font = null;
			this.helpProvider1.SetHelpKeyword(this.nameLabel, null);
			this.helpProvider1.SetHelpNavigator(this.nameLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("nameLabel.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.nameLabel, null);
			this.errorProvider1.SetIconAlignment(this.nameLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("nameLabel.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.nameLabel, ((int)(resources.GetObject("nameLabel.IconPadding"))));
			this.nameLabel.Name = "nameLabel";
			this.helpProvider1.SetShowHelp(this.nameLabel, ((bool)(resources.GetObject("nameLabel.ShowHelp"))));
			// 
			// nameTextBox
			// 
			resources.ApplyResources(this.nameTextBox, "nameTextBox");
			this.nameTextBox.BackgroundImage = null;
			this.errorProvider1.SetError(this.nameTextBox, resources.GetString("nameTextBox.Error"));
			this.helpProvider1.SetHelpKeyword(this.nameTextBox, null);
			this.helpProvider1.SetHelpNavigator(this.nameTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("nameTextBox.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.nameTextBox, null);
			this.errorProvider1.SetIconAlignment(this.nameTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("nameTextBox.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.nameTextBox, ((int)(resources.GetObject("nameTextBox.IconPadding"))));
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Properties.AccessibleDescription = null;
			this.nameTextBox.Properties.AccessibleName = null;
			this.nameTextBox.Properties.AutoHeight = ((bool)(resources.GetObject("nameTextBox.Properties.AutoHeight")));
			this.nameTextBox.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.nameTextBox.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("nameTextBox.Properties.Mask.AutoComplete")));
			this.nameTextBox.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("nameTextBox.Properties.Mask.BeepOnError")));
			this.nameTextBox.Properties.Mask.EditMask = resources.GetString("nameTextBox.Properties.Mask.EditMask");
			this.nameTextBox.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("nameTextBox.Properties.Mask.IgnoreMaskBlank")));
			this.nameTextBox.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("nameTextBox.Properties.Mask.MaskType")));
			this.nameTextBox.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("nameTextBox.Properties.Mask.PlaceHolder")));
			this.nameTextBox.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("nameTextBox.Properties.Mask.SaveLiteral")));
			this.nameTextBox.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("nameTextBox.Properties.Mask.ShowPlaceHolders")));
			this.nameTextBox.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("nameTextBox.Properties.Mask.UseMaskAsDisplayFormat")));
			this.helpProvider1.SetShowHelp(this.nameTextBox, ((bool)(resources.GetObject("nameTextBox.ShowHelp"))));
			this.nameTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnNameValidating);
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			resources.ApplyResources(this.errorProvider1, "errorProvider1");
			// 
			// checkBox_maximizeWindows
			// 
			resources.ApplyResources(this.checkBox_maximizeWindows, "checkBox_maximizeWindows");
			this.checkBox_maximizeWindows.BackgroundImage = null;
			this.errorProvider1.SetError(this.checkBox_maximizeWindows, resources.GetString("checkBox_maximizeWindows.Error"));
			this.helpProvider1.SetHelpKeyword(this.checkBox_maximizeWindows, null);
			this.helpProvider1.SetHelpNavigator(this.checkBox_maximizeWindows, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("checkBox_maximizeWindows.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.checkBox_maximizeWindows, null);
			this.errorProvider1.SetIconAlignment(this.checkBox_maximizeWindows, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("checkBox_maximizeWindows.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.checkBox_maximizeWindows, ((int)(resources.GetObject("checkBox_maximizeWindows.IconPadding"))));
			this.checkBox_maximizeWindows.Name = "checkBox_maximizeWindows";
			this.checkBox_maximizeWindows.Properties.AccessibleDescription = null;
			this.checkBox_maximizeWindows.Properties.AccessibleName = null;
			this.checkBox_maximizeWindows.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.checkBox_maximizeWindows.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
			this.checkBox_maximizeWindows.Properties.Appearance.Options.UseBackColor = true;
			this.checkBox_maximizeWindows.Properties.Appearance.Options.UseFont = true;
			this.checkBox_maximizeWindows.Properties.AutoHeight = ((bool)(resources.GetObject("checkBox_maximizeWindows.Properties.AutoHeight")));
			this.checkBox_maximizeWindows.Properties.Caption = resources.GetString("checkBox_maximizeWindows.Properties.Caption");
			this.helpProvider1.SetShowHelp(this.checkBox_maximizeWindows, ((bool)(resources.GetObject("checkBox_maximizeWindows.ShowHelp"))));
			this.checkBox_maximizeWindows.CheckedChanged += new System.EventHandler(this.checkBox_maximizeWindows_CheckedChanged);
			// 
			// tabControl1
			// 
			this.tabControl1.AccessibleDescription = null;
			this.tabControl1.AccessibleName = null;
			resources.ApplyResources(this.tabControl1, "tabControl1");
			this.tabControl1.BackgroundImage = null;
			this.tabControl1.Controls.Add(this.tabPage_Toolbar);
			this.tabControl1.Controls.Add(this.tabPage_Windows);
			this.errorProvider1.SetError(this.tabControl1, resources.GetString("tabControl1.Error"));
			this.tabControl1.Font = null;
			this.helpProvider1.SetHelpKeyword(this.tabControl1, null);
			this.helpProvider1.SetHelpNavigator(this.tabControl1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tabControl1.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.tabControl1, null);
			this.errorProvider1.SetIconAlignment(this.tabControl1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tabControl1.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.tabControl1, ((int)(resources.GetObject("tabControl1.IconPadding"))));
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.helpProvider1.SetShowHelp(this.tabControl1, ((bool)(resources.GetObject("tabControl1.ShowHelp"))));
			// 
			// tabPage_Toolbar
			// 
			this.tabPage_Toolbar.AccessibleDescription = null;
			this.tabPage_Toolbar.AccessibleName = null;
			resources.ApplyResources(this.tabPage_Toolbar, "tabPage_Toolbar");
			this.tabPage_Toolbar.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage_Toolbar.BackgroundImage = null;
			this.tabPage_Toolbar.Controls.Add(this.checkBox_ToolBarPositionRight);
			this.tabPage_Toolbar.Controls.Add(this.checkBox_LargeIcons);
			this.errorProvider1.SetError(this.tabPage_Toolbar, resources.GetString("tabPage_Toolbar.Error"));
			this.tabPage_Toolbar.Font = null;
			this.helpProvider1.SetHelpKeyword(this.tabPage_Toolbar, null);
			this.helpProvider1.SetHelpNavigator(this.tabPage_Toolbar, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tabPage_Toolbar.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.tabPage_Toolbar, null);
			this.errorProvider1.SetIconAlignment(this.tabPage_Toolbar, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tabPage_Toolbar.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.tabPage_Toolbar, ((int)(resources.GetObject("tabPage_Toolbar.IconPadding"))));
			this.tabPage_Toolbar.Name = "tabPage_Toolbar";
			this.helpProvider1.SetShowHelp(this.tabPage_Toolbar, ((bool)(resources.GetObject("tabPage_Toolbar.ShowHelp"))));
			// 
			// checkBox_ToolBarPositionRight
			// 
			resources.ApplyResources(this.checkBox_ToolBarPositionRight, "checkBox_ToolBarPositionRight");
			this.checkBox_ToolBarPositionRight.BackgroundImage = null;
			this.errorProvider1.SetError(this.checkBox_ToolBarPositionRight, resources.GetString("checkBox_ToolBarPositionRight.Error"));
			this.helpProvider1.SetHelpKeyword(this.checkBox_ToolBarPositionRight, null);
			this.helpProvider1.SetHelpNavigator(this.checkBox_ToolBarPositionRight, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("checkBox_ToolBarPositionRight.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.checkBox_ToolBarPositionRight, null);
			this.errorProvider1.SetIconAlignment(this.checkBox_ToolBarPositionRight, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("checkBox_ToolBarPositionRight.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.checkBox_ToolBarPositionRight, ((int)(resources.GetObject("checkBox_ToolBarPositionRight.IconPadding"))));
			this.checkBox_ToolBarPositionRight.Name = "checkBox_ToolBarPositionRight";
			this.checkBox_ToolBarPositionRight.Properties.AccessibleDescription = null;
			this.checkBox_ToolBarPositionRight.Properties.AccessibleName = null;
			this.checkBox_ToolBarPositionRight.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.checkBox_ToolBarPositionRight.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
			this.checkBox_ToolBarPositionRight.Properties.Appearance.Options.UseBackColor = true;
			this.checkBox_ToolBarPositionRight.Properties.Appearance.Options.UseFont = true;
			this.checkBox_ToolBarPositionRight.Properties.AutoHeight = ((bool)(resources.GetObject("checkBox_ToolBarPositionRight.Properties.AutoHeight")));
			this.checkBox_ToolBarPositionRight.Properties.Caption = resources.GetString("checkBox_ToolBarPositionRight.Properties.Caption");
			this.helpProvider1.SetShowHelp(this.checkBox_ToolBarPositionRight, ((bool)(resources.GetObject("checkBox_ToolBarPositionRight.ShowHelp"))));
			this.checkBox_ToolBarPositionRight.CheckedChanged += new System.EventHandler(this.checkBox_ToolBarPositionRight_CheckedChanged);
			// 
			// tabPage_Windows
			// 
			this.tabPage_Windows.AccessibleDescription = null;
			this.tabPage_Windows.AccessibleName = null;
			resources.ApplyResources(this.tabPage_Windows, "tabPage_Windows");
			this.tabPage_Windows.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage_Windows.BackgroundImage = null;
			this.tabPage_Windows.Controls.Add(this.chkOpenAlarmSummAtStart);
			this.tabPage_Windows.Controls.Add(this.chkOpenContSummAtStart);
			this.tabPage_Windows.Controls.Add(this.chkOpenContPlanAtStart);
			this.tabPage_Windows.Controls.Add(this.chkKeepContDetailsOpen);
			this.tabPage_Windows.Controls.Add(this.chkOpenContDetailsAtStart);
			this.tabPage_Windows.Controls.Add(this.checkBox_maximizeWindows);
			this.errorProvider1.SetError(this.tabPage_Windows, resources.GetString("tabPage_Windows.Error"));
			this.tabPage_Windows.Font = null;
			this.helpProvider1.SetHelpKeyword(this.tabPage_Windows, null);
			this.helpProvider1.SetHelpNavigator(this.tabPage_Windows, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tabPage_Windows.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.tabPage_Windows, null);
			this.errorProvider1.SetIconAlignment(this.tabPage_Windows, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tabPage_Windows.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.tabPage_Windows, ((int)(resources.GetObject("tabPage_Windows.IconPadding"))));
			this.tabPage_Windows.Name = "tabPage_Windows";
			this.helpProvider1.SetShowHelp(this.tabPage_Windows, ((bool)(resources.GetObject("tabPage_Windows.ShowHelp"))));
			// 
			// chkOpenAlarmSummAtStart
			// 
			resources.ApplyResources(this.chkOpenAlarmSummAtStart, "chkOpenAlarmSummAtStart");
			this.chkOpenAlarmSummAtStart.BackgroundImage = null;
			this.errorProvider1.SetError(this.chkOpenAlarmSummAtStart, resources.GetString("chkOpenAlarmSummAtStart.Error"));
			this.helpProvider1.SetHelpKeyword(this.chkOpenAlarmSummAtStart, null);
			this.helpProvider1.SetHelpNavigator(this.chkOpenAlarmSummAtStart, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkOpenAlarmSummAtStart.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.chkOpenAlarmSummAtStart, null);
			this.errorProvider1.SetIconAlignment(this.chkOpenAlarmSummAtStart, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("chkOpenAlarmSummAtStart.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.chkOpenAlarmSummAtStart, ((int)(resources.GetObject("chkOpenAlarmSummAtStart.IconPadding"))));
			this.chkOpenAlarmSummAtStart.Name = "chkOpenAlarmSummAtStart";
			this.chkOpenAlarmSummAtStart.Properties.AccessibleDescription = null;
			this.chkOpenAlarmSummAtStart.Properties.AccessibleName = null;
			this.chkOpenAlarmSummAtStart.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.chkOpenAlarmSummAtStart.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
			this.chkOpenAlarmSummAtStart.Properties.Appearance.Options.UseBackColor = true;
			this.chkOpenAlarmSummAtStart.Properties.Appearance.Options.UseFont = true;
			this.chkOpenAlarmSummAtStart.Properties.AutoHeight = ((bool)(resources.GetObject("chkOpenAlarmSummAtStart.Properties.AutoHeight")));
			this.chkOpenAlarmSummAtStart.Properties.Caption = resources.GetString("chkOpenAlarmSummAtStart.Properties.Caption");
			this.helpProvider1.SetShowHelp(this.chkOpenAlarmSummAtStart, ((bool)(resources.GetObject("chkOpenAlarmSummAtStart.ShowHelp"))));
			this.chkOpenAlarmSummAtStart.CheckedChanged += new System.EventHandler(this.chkOpenAlarmSummAtStart_CheckedChanged);
			// 
			// chkOpenContSummAtStart
			// 
			resources.ApplyResources(this.chkOpenContSummAtStart, "chkOpenContSummAtStart");
			this.chkOpenContSummAtStart.BackgroundImage = null;
			this.errorProvider1.SetError(this.chkOpenContSummAtStart, resources.GetString("chkOpenContSummAtStart.Error"));
			this.helpProvider1.SetHelpKeyword(this.chkOpenContSummAtStart, null);
			this.helpProvider1.SetHelpNavigator(this.chkOpenContSummAtStart, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkOpenContSummAtStart.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.chkOpenContSummAtStart, null);
			this.errorProvider1.SetIconAlignment(this.chkOpenContSummAtStart, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("chkOpenContSummAtStart.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.chkOpenContSummAtStart, ((int)(resources.GetObject("chkOpenContSummAtStart.IconPadding"))));
			this.chkOpenContSummAtStart.Name = "chkOpenContSummAtStart";
			this.chkOpenContSummAtStart.Properties.AccessibleDescription = null;
			this.chkOpenContSummAtStart.Properties.AccessibleName = null;
			this.chkOpenContSummAtStart.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.chkOpenContSummAtStart.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
			this.chkOpenContSummAtStart.Properties.Appearance.Options.UseBackColor = true;
			this.chkOpenContSummAtStart.Properties.Appearance.Options.UseFont = true;
			this.chkOpenContSummAtStart.Properties.AutoHeight = ((bool)(resources.GetObject("chkOpenContSummAtStart.Properties.AutoHeight")));
			this.chkOpenContSummAtStart.Properties.Caption = resources.GetString("chkOpenContSummAtStart.Properties.Caption");
			this.helpProvider1.SetShowHelp(this.chkOpenContSummAtStart, ((bool)(resources.GetObject("chkOpenContSummAtStart.ShowHelp"))));
			this.chkOpenContSummAtStart.CheckedChanged += new System.EventHandler(this.chkOpenContSummAtStart_CheckedChanged);
			// 
			// chkOpenContPlanAtStart
			// 
			resources.ApplyResources(this.chkOpenContPlanAtStart, "chkOpenContPlanAtStart");
			this.chkOpenContPlanAtStart.BackgroundImage = null;
			this.errorProvider1.SetError(this.chkOpenContPlanAtStart, resources.GetString("chkOpenContPlanAtStart.Error"));
			this.helpProvider1.SetHelpKeyword(this.chkOpenContPlanAtStart, null);
			this.helpProvider1.SetHelpNavigator(this.chkOpenContPlanAtStart, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkOpenContPlanAtStart.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.chkOpenContPlanAtStart, null);
			this.errorProvider1.SetIconAlignment(this.chkOpenContPlanAtStart, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("chkOpenContPlanAtStart.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.chkOpenContPlanAtStart, ((int)(resources.GetObject("chkOpenContPlanAtStart.IconPadding"))));
			this.chkOpenContPlanAtStart.Name = "chkOpenContPlanAtStart";
			this.chkOpenContPlanAtStart.Properties.AccessibleDescription = null;
			this.chkOpenContPlanAtStart.Properties.AccessibleName = null;
			this.chkOpenContPlanAtStart.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.chkOpenContPlanAtStart.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
			this.chkOpenContPlanAtStart.Properties.Appearance.Options.UseBackColor = true;
			this.chkOpenContPlanAtStart.Properties.Appearance.Options.UseFont = true;
			this.chkOpenContPlanAtStart.Properties.AutoHeight = ((bool)(resources.GetObject("chkOpenContPlanAtStart.Properties.AutoHeight")));
			this.chkOpenContPlanAtStart.Properties.Caption = resources.GetString("chkOpenContPlanAtStart.Properties.Caption");
			this.helpProvider1.SetShowHelp(this.chkOpenContPlanAtStart, ((bool)(resources.GetObject("chkOpenContPlanAtStart.ShowHelp"))));
			this.chkOpenContPlanAtStart.CheckedChanged += new System.EventHandler(this.chkOpenContPlanAtStart_CheckedChanged);
			// 
			// chkKeepContDetailsOpen
			// 
			resources.ApplyResources(this.chkKeepContDetailsOpen, "chkKeepContDetailsOpen");
			this.chkKeepContDetailsOpen.BackgroundImage = null;
			this.errorProvider1.SetError(this.chkKeepContDetailsOpen, resources.GetString("chkKeepContDetailsOpen.Error"));
			this.helpProvider1.SetHelpKeyword(this.chkKeepContDetailsOpen, null);
			this.helpProvider1.SetHelpNavigator(this.chkKeepContDetailsOpen, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkKeepContDetailsOpen.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.chkKeepContDetailsOpen, null);
			this.errorProvider1.SetIconAlignment(this.chkKeepContDetailsOpen, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("chkKeepContDetailsOpen.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.chkKeepContDetailsOpen, ((int)(resources.GetObject("chkKeepContDetailsOpen.IconPadding"))));
			this.chkKeepContDetailsOpen.Name = "chkKeepContDetailsOpen";
			this.chkKeepContDetailsOpen.Properties.AccessibleDescription = null;
			this.chkKeepContDetailsOpen.Properties.AccessibleName = null;
			this.chkKeepContDetailsOpen.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.chkKeepContDetailsOpen.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
			this.chkKeepContDetailsOpen.Properties.Appearance.Options.UseBackColor = true;
			this.chkKeepContDetailsOpen.Properties.Appearance.Options.UseFont = true;
			this.chkKeepContDetailsOpen.Properties.AutoHeight = ((bool)(resources.GetObject("chkKeepContDetailsOpen.Properties.AutoHeight")));
			this.chkKeepContDetailsOpen.Properties.Caption = resources.GetString("chkKeepContDetailsOpen.Properties.Caption");
			this.helpProvider1.SetShowHelp(this.chkKeepContDetailsOpen, ((bool)(resources.GetObject("chkKeepContDetailsOpen.ShowHelp"))));
			this.chkKeepContDetailsOpen.CheckedChanged += new System.EventHandler(this.chkKeepContDetailsOpen_CheckedChanged);
			// 
			// chkOpenContDetailsAtStart
			// 
			resources.ApplyResources(this.chkOpenContDetailsAtStart, "chkOpenContDetailsAtStart");
			this.chkOpenContDetailsAtStart.BackgroundImage = null;
			this.errorProvider1.SetError(this.chkOpenContDetailsAtStart, resources.GetString("chkOpenContDetailsAtStart.Error"));
			this.helpProvider1.SetHelpKeyword(this.chkOpenContDetailsAtStart, null);
			this.helpProvider1.SetHelpNavigator(this.chkOpenContDetailsAtStart, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkOpenContDetailsAtStart.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.chkOpenContDetailsAtStart, null);
			this.errorProvider1.SetIconAlignment(this.chkOpenContDetailsAtStart, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("chkOpenContDetailsAtStart.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.chkOpenContDetailsAtStart, ((int)(resources.GetObject("chkOpenContDetailsAtStart.IconPadding"))));
			this.chkOpenContDetailsAtStart.Name = "chkOpenContDetailsAtStart";
			this.chkOpenContDetailsAtStart.Properties.AccessibleDescription = null;
			this.chkOpenContDetailsAtStart.Properties.AccessibleName = null;
			this.chkOpenContDetailsAtStart.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.chkOpenContDetailsAtStart.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
			this.chkOpenContDetailsAtStart.Properties.Appearance.Options.UseBackColor = true;
			this.chkOpenContDetailsAtStart.Properties.Appearance.Options.UseFont = true;
			this.chkOpenContDetailsAtStart.Properties.AutoHeight = ((bool)(resources.GetObject("chkOpenContDetailsAtStart.Properties.AutoHeight")));
			this.chkOpenContDetailsAtStart.Properties.Caption = resources.GetString("chkOpenContDetailsAtStart.Properties.Caption");
			this.helpProvider1.SetShowHelp(this.chkOpenContDetailsAtStart, ((bool)(resources.GetObject("chkOpenContDetailsAtStart.ShowHelp"))));
			this.chkOpenContDetailsAtStart.CheckedChanged += new System.EventHandler(this.chkOpenContDetailsAtStart_CheckedChanged);
			// 
			// lockedCheckEdit
			// 
			resources.ApplyResources(this.lockedCheckEdit, "lockedCheckEdit");
			this.lockedCheckEdit.BackgroundImage = null;
			this.errorProvider1.SetError(this.lockedCheckEdit, resources.GetString("lockedCheckEdit.Error"));
			this.helpProvider1.SetHelpKeyword(this.lockedCheckEdit, null);
			this.helpProvider1.SetHelpNavigator(this.lockedCheckEdit, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lockedCheckEdit.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.lockedCheckEdit, null);
			this.errorProvider1.SetIconAlignment(this.lockedCheckEdit, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lockedCheckEdit.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.lockedCheckEdit, ((int)(resources.GetObject("lockedCheckEdit.IconPadding"))));
			this.lockedCheckEdit.Name = "lockedCheckEdit";
			this.lockedCheckEdit.Properties.AccessibleDescription = null;
			this.lockedCheckEdit.Properties.AccessibleName = null;
			this.lockedCheckEdit.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lockedCheckEdit.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
			this.lockedCheckEdit.Properties.Appearance.Options.UseBackColor = true;
			this.lockedCheckEdit.Properties.Appearance.Options.UseFont = true;
			this.lockedCheckEdit.Properties.AutoHeight = ((bool)(resources.GetObject("lockedCheckEdit.Properties.AutoHeight")));
			this.lockedCheckEdit.Properties.Caption = resources.GetString("lockedCheckEdit.Properties.Caption");
			this.helpProvider1.SetShowHelp(this.lockedCheckEdit, ((bool)(resources.GetObject("lockedCheckEdit.ShowHelp"))));
			this.lockedCheckEdit.CheckedChanged += new System.EventHandler(this.checkBox_ReadOnly_CheckedChanged);
			// 
			// simpleButton_OK
			// 
			this.simpleButton_OK.AccessibleDescription = null;
			this.simpleButton_OK.AccessibleName = null;
			resources.ApplyResources(this.simpleButton_OK, "simpleButton_OK");
			this.simpleButton_OK.BackgroundImage = null;
			this.simpleButton_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.errorProvider1.SetError(this.simpleButton_OK, resources.GetString("simpleButton_OK.Error"));
			this.helpProvider1.SetHelpKeyword(this.simpleButton_OK, null);
			this.helpProvider1.SetHelpNavigator(this.simpleButton_OK, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("simpleButton_OK.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.simpleButton_OK, null);
			this.errorProvider1.SetIconAlignment(this.simpleButton_OK, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("simpleButton_OK.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.simpleButton_OK, ((int)(resources.GetObject("simpleButton_OK.IconPadding"))));
			this.simpleButton_OK.Name = "simpleButton_OK";
			this.helpProvider1.SetShowHelp(this.simpleButton_OK, ((bool)(resources.GetObject("simpleButton_OK.ShowHelp"))));
			// 
			// simpleButton_Cancel
			// 
			this.simpleButton_Cancel.AccessibleDescription = null;
			this.simpleButton_Cancel.AccessibleName = null;
			resources.ApplyResources(this.simpleButton_Cancel, "simpleButton_Cancel");
			this.simpleButton_Cancel.BackgroundImage = null;
			this.simpleButton_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.errorProvider1.SetError(this.simpleButton_Cancel, resources.GetString("simpleButton_Cancel.Error"));
			this.helpProvider1.SetHelpKeyword(this.simpleButton_Cancel, null);
			this.helpProvider1.SetHelpNavigator(this.simpleButton_Cancel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("simpleButton_Cancel.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.simpleButton_Cancel, null);
			this.errorProvider1.SetIconAlignment(this.simpleButton_Cancel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("simpleButton_Cancel.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.simpleButton_Cancel, ((int)(resources.GetObject("simpleButton_Cancel.IconPadding"))));
			this.simpleButton_Cancel.Name = "simpleButton_Cancel";
			this.helpProvider1.SetShowHelp(this.simpleButton_Cancel, ((bool)(resources.GetObject("simpleButton_Cancel.ShowHelp"))));
			// 
			// simpleButton_Apply
			// 
			this.simpleButton_Apply.AccessibleDescription = null;
			this.simpleButton_Apply.AccessibleName = null;
			resources.ApplyResources(this.simpleButton_Apply, "simpleButton_Apply");
			this.simpleButton_Apply.BackgroundImage = null;
			this.errorProvider1.SetError(this.simpleButton_Apply, resources.GetString("simpleButton_Apply.Error"));
			this.helpProvider1.SetHelpKeyword(this.simpleButton_Apply, null);
			this.helpProvider1.SetHelpNavigator(this.simpleButton_Apply, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("simpleButton_Apply.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.simpleButton_Apply, null);
			this.errorProvider1.SetIconAlignment(this.simpleButton_Apply, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("simpleButton_Apply.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.simpleButton_Apply, ((int)(resources.GetObject("simpleButton_Apply.IconPadding"))));
			this.simpleButton_Apply.Name = "simpleButton_Apply";
			this.helpProvider1.SetShowHelp(this.simpleButton_Apply, ((bool)(resources.GetObject("simpleButton_Apply.ShowHelp"))));
			this.simpleButton_Apply.Click += new System.EventHandler(this.OnApply);
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = null;
			// 
			// UserPreferencesWindow
			// 
			this.AcceptButton = this.simpleButton_OK;
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.SystemColors.Control;
			this.BackgroundImage = null;
			this.CancelButton = this.simpleButton_Cancel;
			this.Controls.Add(this.simpleButton_Apply);
			this.Controls.Add(this.lockedCheckEdit);
			this.Controls.Add(this.simpleButton_Cancel);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.simpleButton_OK);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.tabControl1);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.helpProvider1.SetHelpKeyword(this, null);
			this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this, null);
			this.Name = "UserPreferencesWindow";
			this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Load += new System.EventHandler(this.OnLoad);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UserPreferencesWindow_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.checkBox_LargeIcons.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nameTextBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBox_maximizeWindows.Properties)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabPage_Toolbar.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkBox_ToolBarPositionRight.Properties)).EndInit();
			this.tabPage_Windows.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkOpenAlarmSummAtStart.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkOpenContSummAtStart.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkOpenContPlanAtStart.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkKeepContDetailsOpen.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkOpenContDetailsAtStart.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lockedCheckEdit.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion	Designer generated
		
		#region Methods

		private void OnLoad(object sender, System.EventArgs e)
		{
			// Runs on Load, after the resource-driven layout has set the button sizes.
			AlignButtons(simpleButton_OK, simpleButton_Cancel, simpleButton_Apply);
		}

		private void InitHelp()
		{
			helpProvider1.SetShowHelp(this.lockedCheckEdit, true); 
			helpProvider1.SetHelpString(this.lockedCheckEdit, "Lock this configuration!"); 
			helpProvider1.SetShowHelp(this.checkBox_LargeIcons, true); 
			helpProvider1.SetHelpString(this.checkBox_LargeIcons, "Display large icons!");
			helpProvider1.SetShowHelp(this.checkBox_ToolBarPositionRight, true); 
			helpProvider1.SetHelpString(this.checkBox_ToolBarPositionRight, "Position the toolbar to the right!");

			helpProvider1.HelpNamespace = "ValrerenHelp.HxS";
		}

		/// <summary>
		/// The working copy that all handlers edit, not the caller's object.
		/// </summary>
		private UserPreferences Configuration { get { return m_UserPreferences; } }

		/// <summary>
		/// An empty Name marks a new configuration. For example, Name "" gives an editable name box
		/// with OK, the lock box and the options all disabled. Name "Shift1" with Locked true gives
		/// a fixed name box with OK and the lock box enabled and the options disabled.
		/// </summary>
		private void ApplyUserPreferences()
		{
			if (this.Configuration.Name.Length == 0) // new configuration?
			{
				nameTextBox.Enabled = true;
				// Only a new, unnamed configuration listens to name edits. An existing name stays
				// fixed and its text box is disabled.
				nameTextBox.EditValueChanged += new System.EventHandler(this.OnNameChanged);
				// A new configuration starts with every option disabled until ValidateName accepts
				// a name.
				simpleButton_OK.Enabled = false; // can't OK unless a name is provided
				lockedCheckEdit.Enabled = false;
				SetEnabled(false);
			}
			else
			{
				nameTextBox.Enabled = false;
				simpleButton_OK.Enabled = true;
				lockedCheckEdit.Enabled = true;
				// The lock box stays usable here even when locked, so the user can unlock and then
				// edit.
				SetEnabled(!this.Configuration.Locked);
			}

			nameTextBox.Text = this.Configuration.Name;
			checkBox_LargeIcons.Checked = this.Configuration.ToolBarSetting.UseLargeIcons;
			checkBox_maximizeWindows.Checked = this.Configuration.ToolBarSetting.MaximizeWindows;
			chkOpenContDetailsAtStart.Checked = this.Configuration.ToolBarSetting.OpenContDetailsAtStart;
			chkKeepContDetailsOpen.Checked = this.Configuration.ToolBarSetting.KeepContDetailsOpen;
			// This runs after SetEnabled, so it decides the keep-open box's enabled state. Keeping
			// the details window open only applies when it opens at start.
			if (chkOpenContDetailsAtStart.Checked && chkOpenContDetailsAtStart.Enabled)
				chkKeepContDetailsOpen.Enabled = true;
			else
				chkKeepContDetailsOpen.Enabled = false;
			chkOpenContPlanAtStart.Checked = this.Configuration.ToolBarSetting.OpenContPlanAtStart;
			chkOpenAlarmSummAtStart.Checked = this.Configuration.ToolBarSetting.OpenAlarmSummAtStart;

			// If this changes the box's value, checkBox_ReadOnly_CheckedChanged fires. It writes
			// the same Locked value back and repeats SetEnabled with the same lock state, so the
			// result matches the branch above.
			lockedCheckEdit.Checked = this.Configuration.Locked;
			// A read-only settings file keeps the lock state from being toggled, even after a
			// successful name validation.
			if (this.Configuration.FileReadOnly) lockedCheckEdit.Enabled = false;

			if (this.Configuration.ToolBarSetting.ToolBarDockedRight)
				checkBox_ToolBarPositionRight.Checked = true;
			else
				checkBox_ToolBarPositionRight.Checked = false;

			// Setting Checked above fires the designer-wired CheckedChanged handlers. They write
			// the same values back to the clone and enable Apply, so Apply is disabled again last,
			// after all loading is done.
			simpleButton_Apply.Enabled = false;
		}

		/// <summary>
		/// Switches these seven option boxes as a group. The name box, the lock box and the buttons
		/// are left to the callers. Callers that need the keep-open box tied to the opens-at-start
		/// box must set it afterwards, as ApplyUserPreferences does.
		/// </summary>
		private void SetEnabled(bool enabled)
		{
			checkBox_LargeIcons.Enabled = enabled;
			checkBox_maximizeWindows.Enabled = enabled;
			checkBox_ToolBarPositionRight.Enabled = enabled;
			chkOpenContDetailsAtStart.Enabled = enabled;
			chkKeepContDetailsOpen.Enabled = enabled;
			chkOpenContPlanAtStart.Enabled = enabled;
			chkOpenAlarmSummAtStart.Enabled = enabled;
		}


		#endregion

		#region Event Handlers

		/// <summary>
		/// Writes the box into the clone's ToolBarSetting. The caller's object sees the change only
		/// after ApplyChanges.
		/// </summary>
		private void checkBox_LargeIcons_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Configuration.ToolBarSetting.UseLargeIcons = checkBox_LargeIcons.Checked;
			simpleButton_Apply.Enabled = true;
		}

		private void checkBox_maximizeWindows_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Configuration.ToolBarSetting.MaximizeWindows = checkBox_maximizeWindows.Checked;
			simpleButton_Apply.Enabled = true;
		}

		private void checkBox_ToolBarPositionRight_CheckedChanged(object sender, System.EventArgs e)
		{
			// The cast relies on this handler being wired only to checkBox_ToolBarPositionRight,
			// so sender is always a CheckEdit.
			DevExpress.XtraEditors.CheckEdit checkEdit = sender as DevExpress.XtraEditors.CheckEdit;
			this.Configuration.ToolBarSetting.ToolBarDockedRight = checkEdit.Checked;
			simpleButton_Apply.Enabled = true;
		}

		/// <summary>
		/// Wired to lockedCheckEdit's CheckedChanged.
		/// </summary>
		private void checkBox_ReadOnly_CheckedChanged(object sender, System.EventArgs e)
		{
			DevExpress.XtraEditors.CheckEdit checkEdit = sender as DevExpress.XtraEditors.CheckEdit;
			this.Configuration.Locked = checkEdit.Checked;
			// Locking disables every option except the lock box itself, so the configuration can
			// still be unlocked.
			SetEnabled(!this.Configuration.Locked);
			simpleButton_Apply.Enabled = true;
		}

		/// <summary>
		/// An empty text fails at once. A text equal to the original's current name passes without
		/// a uniqueness check. Any other text is passed to SetUniqueName on the original object,
		/// and it passes only if the returned string is identical to the text. For example, "Day"
		/// passes when SetUniqueName returns "Day" and fails when it returns any other string.
		/// </summary>
		private bool ValidateName()
		{
			// Check name not empty and unique
			bool bGood = true;
			if (nameTextBox.Text.Length == 0)
			{
				errorProvider1.SetError(nameTextBox, Valreren.Translation.Translator.Translate("Name must be specified"));
				bGood = false;
			}
			else if (nameTextBox.Text != m_OrigUserPreferences.Name 
				&& nameTextBox.Text !=  m_OrigUserPreferences.SetUniqueName(nameTextBox.Text))
			{
				errorProvider1.SetError(nameTextBox, Valreren.Translation.Translator.Translate("Name must be unique"));
				bGood = false;
			}
			// On success the error icon is cleared, and Apply is enabled even if nothing was
			// edited. The options follow the clone's lock state: a new unlocked configuration with
			// a valid name gets all seven boxes enabled.
			if (bGood)
			{
				errorProvider1.SetError(nameTextBox, null);
				simpleButton_Apply.Enabled = true;
				simpleButton_OK.Enabled = true;
				lockedCheckEdit.Enabled = true;
				SetEnabled(!this.Configuration.Locked);
			}
			else
			{
				// On failure focus returns to the name box, and OK, Apply, lock and all options
				// stay disabled until the name is valid.
				nameTextBox.Focus();
				simpleButton_Apply.Enabled = false;
				simpleButton_OK.Enabled = false;
				lockedCheckEdit.Enabled = false;
				SetEnabled(false);
			}
			return bGood;
		}

		/// <summary>
		/// Subscribed only for new configurations and runs on each change of the name box's value.
		/// Buttons and options therefore react while the user types.
		/// </summary>
		private void OnNameChanged(object sender, System.EventArgs e)
		{
			ValidateName();
		}

		/// <summary>
		/// Wired to FormClosing. It runs for every close attempt, including a close by OK after
		/// Apply was already used.
		/// </summary>
		private void UserPreferencesWindow_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Cancel skips validation, so the dialog can always be left even with an empty or
			// duplicate name.
			if (this.DialogResult == DialogResult.Cancel) return;

			// Cancelling the close keeps the dialog open while the name is invalid. OK applies
			// changes only through this path.
			if (!ValidateName())
				e.Cancel = true;
			else
				ApplyChanges();
		}

		/// <summary>
		/// Wired to the Apply button's Click event. ApplyChanges validates the name a second time
		/// before copying.
		/// </summary>
		private void OnApply(object sender, System.EventArgs e)
		{
			if (ValidateName())
			{
				ApplyChanges();
				simpleButton_Apply.Enabled = false;
				// Once applied, the name is committed and can no longer be edited in this dialog.
				nameTextBox.Enabled = false;
			}
		}

		/// <summary>
		/// The CopyTo call is guarded by a second ValidateName. The save check and the NameChanged
		/// event after it run whether or not that validation passed. The save test reads the
		/// original object after the copy, not the clone.
		/// </summary>
		private void ApplyChanges()
		{
			if (ValidateName())
				this.Configuration.CopyTo(m_OrigUserPreferences);
			// Settings are written only when something changed and the file is writable. Otherwise
			// the change lives only in memory.
			if (m_OrigUserPreferences.AppSettingsChanged && !m_OrigUserPreferences.FileReadOnly)
				m_OrigUserPreferences.SaveAppSettings();
			// Listeners receive the original object after the copy, not the working clone.
			if (NameChanged != null) NameChanged(this, new UserPreferencesChangedEventArgs(m_OrigUserPreferences));
		}

		/// <summary>
		/// Wired to the name box's Validating event. It never sets e.Cancel, so an invalid name
		/// does not stop focus from leaving the box. It only disables OK and Apply, in addition to
		/// the focus request inside ValidateName.
		/// </summary>
		private void OnNameValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (ValidateName()) 
			{
				simpleButton_OK.Enabled = true;
				// Apply is re-enabled only if the working copy reports unsaved changes.
				if (this.Configuration.AppSettingsChanged)
					simpleButton_Apply.Enabled = true;
			}
			else 
			{
				simpleButton_OK.Enabled = false;
				simpleButton_Apply.Enabled = false;
			}
		}


		/// <summary>
		/// The keep-open box follows this box's checked state. Disabling the keep-open box does not
		/// change its stored KeepContDetailsOpen value, which stays in the clone as last set.
		/// </summary>
		private void chkOpenContDetailsAtStart_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkOpenContDetailsAtStart.Checked)
				chkKeepContDetailsOpen.Enabled = true;
			else
				chkKeepContDetailsOpen.Enabled = false;

			this.Configuration.ToolBarSetting.OpenContDetailsAtStart = chkOpenContDetailsAtStart.Checked;
			simpleButton_Apply.Enabled = true;
		}

		/// <summary>
		/// Writes the box into the clone and enables Apply. This can only happen while the box is
		/// enabled, which the handler above ties to the opens-at-start box being checked.
		/// </summary>
		private void chkKeepContDetailsOpen_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Configuration.ToolBarSetting.KeepContDetailsOpen = chkKeepContDetailsOpen.Checked;
			simpleButton_Apply.Enabled = true;
		}

		private void chkOpenContPlanAtStart_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Configuration.ToolBarSetting.OpenContPlanAtStart = chkOpenContPlanAtStart.Checked;
			simpleButton_Apply.Enabled = true;
		}

		private void chkOpenContSummAtStart_CheckedChanged(object sender, System.EventArgs e)
		{
			simpleButton_Apply.Enabled = true;
		}

		private void chkOpenAlarmSummAtStart_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Configuration.ToolBarSetting.OpenAlarmSummAtStart = chkOpenAlarmSummAtStart.Checked;
			simpleButton_Apply.Enabled = true;
		}

		#endregion
	}
}
