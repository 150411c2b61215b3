namespace BelnoRen.Views.Settings.Controls
{
    partial class TerminalServerSettingsControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TerminalServerSettingsControl));
            this.enabledCheckbox = new DevExpress.XtraEditors.CheckEdit();
            this.gb_TerminalConfiguration = new System.Windows.Forms.GroupBox();
            this.nud_DaysToKeepLogFiles = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.gb_Communication = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.maxConnTextbox = new DevExpress.XtraEditors.TextEdit();
            this.maxConnLabel = new DevExpress.XtraEditors.LabelControl();
            this.portnumberTextbox = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.comspecCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.adapterCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.gb_Options = new System.Windows.Forms.GroupBox();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.ce_UseTimerBasedTransmission = new DevExpress.XtraEditors.CheckEdit();
            this.gb_TimerBasedTransmission = new System.Windows.Forms.GroupBox();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.spinEdit1 = new DevExpress.XtraEditors.SpinEdit();
            this.timeEdit1 = new DevExpress.XtraEditors.TimeEdit();
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.logPathText = new DevExpress.XtraEditors.TextEdit();
            this.delModeLabel = new System.Windows.Forms.Label();
            this.deleteModeCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.loglevelCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.enabledCheckbox.Properties)).BeginInit();
            this.gb_TerminalConfiguration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_DaysToKeepLogFiles.Properties)).BeginInit();
            this.gb_Communication.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxConnTextbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.portnumberTextbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comspecCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.adapterCombo.Properties)).BeginInit();
            this.gb_Options.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ce_UseTimerBasedTransmission.Properties)).BeginInit();
            this.gb_TimerBasedTransmission.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logPathText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deleteModeCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.loglevelCombo.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // enabledCheckbox
            // 
            resources.ApplyResources(this.enabledCheckbox, "enabledCheckbox");
            this.enabledCheckbox.Name = "enabledCheckbox";
            this.enabledCheckbox.Properties.Caption = resources.GetString("enabledCheckbox.Properties.Caption");
            this.enabledCheckbox.CheckedChanged += new System.EventHandler(this.enabledCheckbox_CheckedChanged);
            // 
            // gb_TerminalConfiguration
            // 
            this.gb_TerminalConfiguration.Controls.Add(this.nud_DaysToKeepLogFiles);
            this.gb_TerminalConfiguration.Controls.Add(this.labelControl6);
            this.gb_TerminalConfiguration.Controls.Add(this.labelControl5);
            this.gb_TerminalConfiguration.Controls.Add(this.gb_Communication);
            this.gb_TerminalConfiguration.Controls.Add(this.gb_Options);
            this.gb_TerminalConfiguration.Controls.Add(this.ce_UseTimerBasedTransmission);
            this.gb_TerminalConfiguration.Controls.Add(this.gb_TimerBasedTransmission);
            this.gb_TerminalConfiguration.Controls.Add(this.labelControl1);
            this.gb_TerminalConfiguration.Controls.Add(this.simpleButton1);
            this.gb_TerminalConfiguration.Controls.Add(this.logPathText);
            resources.ApplyResources(this.gb_TerminalConfiguration, "gb_TerminalConfiguration");
            this.gb_TerminalConfiguration.Name = "gb_TerminalConfiguration";
            this.gb_TerminalConfiguration.TabStop = false;
            // 
            // nud_DaysToKeepLogFiles
            // 
            resources.ApplyResources(this.nud_DaysToKeepLogFiles, "nud_DaysToKeepLogFiles");
            this.nud_DaysToKeepLogFiles.Name = "nud_DaysToKeepLogFiles";
            this.nud_DaysToKeepLogFiles.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.nud_DaysToKeepLogFiles.Properties.IsFloatValue = false;
            this.nud_DaysToKeepLogFiles.Properties.Mask.EditMask = resources.GetString("nud_DaysToKeepLogFiles.Properties.Mask.EditMask");
            this.nud_DaysToKeepLogFiles.Properties.MaxValue = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.nud_DaysToKeepLogFiles.Properties.MinValue = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // labelControl6
            // 
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // labelControl5
            // 
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // gb_Communication
            // 
            this.gb_Communication.Controls.Add(this.label1);
            this.gb_Communication.Controls.Add(this.maxConnTextbox);
            this.gb_Communication.Controls.Add(this.maxConnLabel);
            this.gb_Communication.Controls.Add(this.portnumberTextbox);
            this.gb_Communication.Controls.Add(this.labelControl2);
            this.gb_Communication.Controls.Add(this.comspecCombo);
            this.gb_Communication.Controls.Add(this.label2);
            this.gb_Communication.Controls.Add(this.adapterCombo);
            resources.ApplyResources(this.gb_Communication, "gb_Communication");
            this.gb_Communication.Name = "gb_Communication";
            this.gb_Communication.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // maxConnTextbox
            // 
            resources.ApplyResources(this.maxConnTextbox, "maxConnTextbox");
            this.maxConnTextbox.Name = "maxConnTextbox";
            this.maxConnTextbox.Properties.Mask.EditMask = resources.GetString("maxConnTextbox.Properties.Mask.EditMask");
            this.maxConnTextbox.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("maxConnTextbox.Properties.Mask.MaskType")));
            this.maxConnTextbox.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("maxConnTextbox.Properties.Mask.ShowPlaceHolders")));
            // 
            // maxConnLabel
            // 
            resources.ApplyResources(this.maxConnLabel, "maxConnLabel");
            this.maxConnLabel.Name = "maxConnLabel";
            // 
            // portnumberTextbox
            // 
            resources.ApplyResources(this.portnumberTextbox, "portnumberTextbox");
            this.portnumberTextbox.Name = "portnumberTextbox";
            this.portnumberTextbox.Properties.Mask.EditMask = resources.GetString("portnumberTextbox.Properties.Mask.EditMask");
            this.portnumberTextbox.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("portnumberTextbox.Properties.Mask.MaskType")));
            this.portnumberTextbox.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.portnumberTextbox_Spin);
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // comspecCombo
            // 
            resources.ApplyResources(this.comspecCombo, "comspecCombo");
            this.comspecCombo.Name = "comspecCombo";
            this.comspecCombo.Properties.AutoComplete = false;
            this.comspecCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comspecCombo.Properties.Buttons"))))});
            this.comspecCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // adapterCombo
            // 
            resources.ApplyResources(this.adapterCombo, "adapterCombo");
            this.adapterCombo.Name = "adapterCombo";
            this.adapterCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("adapterCombo.Properties.Buttons"))))});
            this.adapterCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // gb_Options
            // 
            this.gb_Options.Controls.Add(this.simpleButton2);
            resources.ApplyResources(this.gb_Options, "gb_Options");
            this.gb_Options.Name = "gb_Options";
            this.gb_Options.TabStop = false;
            // 
            // simpleButton2
            // 
            resources.ApplyResources(this.simpleButton2, "simpleButton2");
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);
            // 
            // ce_UseTimerBasedTransmission
            // 
            resources.ApplyResources(this.ce_UseTimerBasedTransmission, "ce_UseTimerBasedTransmission");
            this.ce_UseTimerBasedTransmission.Name = "ce_UseTimerBasedTransmission";
            this.ce_UseTimerBasedTransmission.Properties.Caption = resources.GetString("ce_UseTimerBasedTransmission.Properties.Caption");
            this.ce_UseTimerBasedTransmission.CheckedChanged += new System.EventHandler(this.ce_UseTimerBasedTransmission_CheckedChanged);
            // 
            // gb_TimerBasedTransmission
            // 
            this.gb_TimerBasedTransmission.Controls.Add(this.labelControl8);
            this.gb_TimerBasedTransmission.Controls.Add(this.spinEdit1);
            this.gb_TimerBasedTransmission.Controls.Add(this.timeEdit1);
            this.gb_TimerBasedTransmission.Controls.Add(this.comboBoxEdit1);
            this.gb_TimerBasedTransmission.Controls.Add(this.labelControl4);
            this.gb_TimerBasedTransmission.Controls.Add(this.labelControl3);
            resources.ApplyResources(this.gb_TimerBasedTransmission, "gb_TimerBasedTransmission");
            this.gb_TimerBasedTransmission.Name = "gb_TimerBasedTransmission";
            this.gb_TimerBasedTransmission.TabStop = false;
            // 
            // labelControl8
            // 
            resources.ApplyResources(this.labelControl8, "labelControl8");
            this.labelControl8.Name = "labelControl8";
            // 
            // spinEdit1
            // 
            resources.ApplyResources(this.spinEdit1, "spinEdit1");
            this.spinEdit1.Name = "spinEdit1";
            this.spinEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEdit1.Properties.IsFloatValue = false;
            this.spinEdit1.Properties.Mask.EditMask = resources.GetString("spinEdit1.Properties.Mask.EditMask");
            this.spinEdit1.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.spinEdit1.Properties.MinValue = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.spinEdit1.EditValueChanged += new System.EventHandler(this.spinEdit1_EditValueChanged);
            this.spinEdit1.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.spinEdit1_Spin);
            // 
            // timeEdit1
            // 
            resources.ApplyResources(this.timeEdit1, "timeEdit1");
            this.timeEdit1.Name = "timeEdit1";
            this.timeEdit1.Properties.Appearance.Options.UseTextOptions = true;
            this.timeEdit1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.timeEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.timeEdit1.Properties.Mask.EditMask = resources.GetString("timeEdit1.Properties.Mask.EditMask");
            // 
            // comboBoxEdit1
            // 
            resources.ApplyResources(this.comboBoxEdit1, "comboBoxEdit1");
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit1.Properties.Buttons"))))});
            this.comboBoxEdit1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // labelControl4
            // 
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // simpleButton1
            // 
            resources.ApplyResources(this.simpleButton1, "simpleButton1");
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // logPathText
            // 
            resources.ApplyResources(this.logPathText, "logPathText");
            this.logPathText.Name = "logPathText";
            this.logPathText.Properties.Appearance.BackColor = System.Drawing.Color.LightCyan;
            this.logPathText.Properties.Appearance.Options.UseBackColor = true;
            this.logPathText.Properties.ReadOnly = true;
            this.logPathText.TextChanged += new System.EventHandler(this.logPathText_TextChanged);
            // 
            // delModeLabel
            // 
            resources.ApplyResources(this.delModeLabel, "delModeLabel");
            this.delModeLabel.Name = "delModeLabel";
            // 
            // deleteModeCombo
            // 
            resources.ApplyResources(this.deleteModeCombo, "deleteModeCombo");
            this.deleteModeCombo.Name = "deleteModeCombo";
            this.deleteModeCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("deleteModeCombo.Properties.Buttons"))))});
            // 
            // loglevelCombo
            // 
            resources.ApplyResources(this.loglevelCombo, "loglevelCombo");
            this.loglevelCombo.Name = "loglevelCombo";
            this.loglevelCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("loglevelCombo.Properties.Buttons"))))});
            this.loglevelCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // TerminalServerSettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.deleteModeCombo);
            this.Controls.Add(this.delModeLabel);
            this.Controls.Add(this.gb_TerminalConfiguration);
            this.Controls.Add(this.enabledCheckbox);
            this.Controls.Add(this.loglevelCombo);
            this.Name = "TerminalServerSettingsControl";
            this.Load += new System.EventHandler(this.TerminalServerSettingsControl_Load);
            this.VisibleChanged += new System.EventHandler(this.TerminalServerSettingsControl_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.enabledCheckbox.Properties)).EndInit();
            this.gb_TerminalConfiguration.ResumeLayout(false);
            this.gb_TerminalConfiguration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_DaysToKeepLogFiles.Properties)).EndInit();
            this.gb_Communication.ResumeLayout(false);
            this.gb_Communication.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxConnTextbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.portnumberTextbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comspecCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.adapterCombo.Properties)).EndInit();
            this.gb_Options.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ce_UseTimerBasedTransmission.Properties)).EndInit();
            this.gb_TimerBasedTransmission.ResumeLayout(false);
            this.gb_TimerBasedTransmission.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logPathText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deleteModeCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.loglevelCombo.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private DevExpress.XtraEditors.CheckEdit enabledCheckbox;
        private System.Windows.Forms.GroupBox gb_TerminalConfiguration;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.ComboBoxEdit loglevelCombo;
        private DevExpress.XtraEditors.ComboBoxEdit adapterCombo;
        private DevExpress.XtraEditors.ComboBoxEdit comspecCombo;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit portnumberTextbox;
        private DevExpress.XtraEditors.LabelControl maxConnLabel;
        private DevExpress.XtraEditors.TextEdit maxConnTextbox;
        private System.Windows.Forms.Label delModeLabel;
        private DevExpress.XtraEditors.ComboBoxEdit deleteModeCombo;
        private DevExpress.XtraEditors.TextEdit logPathText;
        private System.Windows.Forms.GroupBox gb_TimerBasedTransmission;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.CheckEdit ce_UseTimerBasedTransmission;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;
        private System.Windows.Forms.GroupBox gb_Communication;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.TimeEdit timeEdit1;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.SpinEdit spinEdit1;
        private DevExpress.XtraEditors.SpinEdit nud_DaysToKeepLogFiles;
        private System.Windows.Forms.GroupBox gb_Options;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
    }
}
