namespace BelnoRen.Views
{
    partial class DigitalIOsimulation
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DigitalIOsimulation));
            this.cmd_OK = new DevExpress.XtraEditors.SimpleButton();
            this.lblIntro = new DevExpress.XtraEditors.LabelControl();
            this.grpDigitalInputs = new DevExpress.XtraEditors.GroupControl();
            this.lblDigInDescr7 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigInChanNo7 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigInDescr6 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigInChanNo6 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigInDescr5 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigInChanNo5 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigInDescr4 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigInChanNo4 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigInDescr3 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigInChanNo3 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigInDescr2 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigInChanNo2 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigInDescr1 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigInChanNo1 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigInUsages = new DevExpress.XtraEditors.LabelControl();
            this.lblDigInDescr0 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigInChanNo0 = new DevExpress.XtraEditors.LabelControl();
            this.cmdDigInToggle7 = new DevExpress.XtraEditors.SimpleButton();
            this.chkDigInState7 = new DevExpress.XtraEditors.CheckEdit();
            this.cmdDigInToggle6 = new DevExpress.XtraEditors.SimpleButton();
            this.chkDigInState6 = new DevExpress.XtraEditors.CheckEdit();
            this.cmdDigInToggle5 = new DevExpress.XtraEditors.SimpleButton();
            this.chkDigInState5 = new DevExpress.XtraEditors.CheckEdit();
            this.cmdDigInToggle4 = new DevExpress.XtraEditors.SimpleButton();
            this.chkDigInState4 = new DevExpress.XtraEditors.CheckEdit();
            this.cmdDigInToggle3 = new DevExpress.XtraEditors.SimpleButton();
            this.chkDigInState3 = new DevExpress.XtraEditors.CheckEdit();
            this.cmdDigInToggle2 = new DevExpress.XtraEditors.SimpleButton();
            this.chkDigInState2 = new DevExpress.XtraEditors.CheckEdit();
            this.cmdDigInToggle1 = new DevExpress.XtraEditors.SimpleButton();
            this.chkDigInState1 = new DevExpress.XtraEditors.CheckEdit();
            this.cmdDigInToggle0 = new DevExpress.XtraEditors.SimpleButton();
            this.chkDigInState0 = new DevExpress.XtraEditors.CheckEdit();
            this.lblDigInToggle = new DevExpress.XtraEditors.LabelControl();
            this.lblDigInStates = new DevExpress.XtraEditors.LabelControl();
            this.grpDigitalOutputs = new DevExpress.XtraEditors.GroupControl();
            this.lblDigOutDescr7 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigOutChanNo7 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigOutDescr6 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigOutChanNo6 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigOutDescr5 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigOutChanNo5 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigOutDescr4 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigOutChanNo4 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigOutDescr3 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigOutChanNo3 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigOutDescr2 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigOutChanNo2 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigOutDescr1 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigOutChanNo1 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigOutUsages = new DevExpress.XtraEditors.LabelControl();
            this.lblDigOutDescr0 = new DevExpress.XtraEditors.LabelControl();
            this.lblDigOutChanNo0 = new DevExpress.XtraEditors.LabelControl();
            this.cmdDigOutToggle7 = new DevExpress.XtraEditors.SimpleButton();
            this.chkDigOutState7 = new DevExpress.XtraEditors.CheckEdit();
            this.cmdDigOutToggle6 = new DevExpress.XtraEditors.SimpleButton();
            this.chkDigOutState6 = new DevExpress.XtraEditors.CheckEdit();
            this.cmdDigOutToggle5 = new DevExpress.XtraEditors.SimpleButton();
            this.chkDigOutState5 = new DevExpress.XtraEditors.CheckEdit();
            this.cmdDigOutToggle4 = new DevExpress.XtraEditors.SimpleButton();
            this.chkDigOutState4 = new DevExpress.XtraEditors.CheckEdit();
            this.cmdDigOutToggle3 = new DevExpress.XtraEditors.SimpleButton();
            this.chkDigOutState3 = new DevExpress.XtraEditors.CheckEdit();
            this.cmdDigOutToggle2 = new DevExpress.XtraEditors.SimpleButton();
            this.chkDigOutState2 = new DevExpress.XtraEditors.CheckEdit();
            this.cmdDigOutToggle1 = new DevExpress.XtraEditors.SimpleButton();
            this.chkDigOutState1 = new DevExpress.XtraEditors.CheckEdit();
            this.cmdDigOutToggle0 = new DevExpress.XtraEditors.SimpleButton();
            this.chkDigOutState0 = new DevExpress.XtraEditors.CheckEdit();
            this.lblDigOutToggle = new DevExpress.XtraEditors.LabelControl();
            this.lblDigOutStates = new DevExpress.XtraEditors.LabelControl();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.grpDigitalInputs)).BeginInit();
            this.grpDigitalInputs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigInState7.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigInState6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigInState5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigInState4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigInState3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigInState2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigInState1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigInState0.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpDigitalOutputs)).BeginInit();
            this.grpDigitalOutputs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigOutState7.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigOutState6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigOutState5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigOutState4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigOutState3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigOutState2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigOutState1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigOutState0.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cmd_OK
            // 
            this.cmd_OK.AccessibleDescription = null;
            this.cmd_OK.AccessibleName = null;
            resources.ApplyResources(this.cmd_OK, "cmd_OK");
            this.cmd_OK.BackgroundImage = null;
            this.cmd_OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmd_OK.Name = "cmd_OK";
            this.cmd_OK.Click += new System.EventHandler(this.cmd_OK_Click);
            // 
            // lblIntro
            // 
            this.lblIntro.AccessibleDescription = null;
            this.lblIntro.AccessibleName = null;
            resources.ApplyResources(this.lblIntro, "lblIntro");
            this.lblIntro.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIntro.Appearance.Options.UseFont = true;
            this.lblIntro.Name = "lblIntro";
            // 
            // grpDigitalInputs
            // 
            this.grpDigitalInputs.AccessibleDescription = null;
            this.grpDigitalInputs.AccessibleName = null;
            resources.ApplyResources(this.grpDigitalInputs, "grpDigitalInputs");
            this.grpDigitalInputs.BackgroundImage = null;
            this.grpDigitalInputs.Controls.Add(this.lblDigInDescr7);
            this.grpDigitalInputs.Controls.Add(this.lblDigInChanNo7);
            this.grpDigitalInputs.Controls.Add(this.lblDigInDescr6);
            this.grpDigitalInputs.Controls.Add(this.lblDigInChanNo6);
            this.grpDigitalInputs.Controls.Add(this.lblDigInDescr5);
            this.grpDigitalInputs.Controls.Add(this.lblDigInChanNo5);
            this.grpDigitalInputs.Controls.Add(this.lblDigInDescr4);
            this.grpDigitalInputs.Controls.Add(this.lblDigInChanNo4);
            this.grpDigitalInputs.Controls.Add(this.lblDigInDescr3);
            this.grpDigitalInputs.Controls.Add(this.lblDigInChanNo3);
            this.grpDigitalInputs.Controls.Add(this.lblDigInDescr2);
            this.grpDigitalInputs.Controls.Add(this.lblDigInChanNo2);
            this.grpDigitalInputs.Controls.Add(this.lblDigInDescr1);
            this.grpDigitalInputs.Controls.Add(this.lblDigInChanNo1);
            this.grpDigitalInputs.Controls.Add(this.lblDigInUsages);
            this.grpDigitalInputs.Controls.Add(this.lblDigInDescr0);
            this.grpDigitalInputs.Controls.Add(this.lblDigInChanNo0);
            this.grpDigitalInputs.Controls.Add(this.cmdDigInToggle7);
            this.grpDigitalInputs.Controls.Add(this.chkDigInState7);
            this.grpDigitalInputs.Controls.Add(this.cmdDigInToggle6);
            this.grpDigitalInputs.Controls.Add(this.chkDigInState6);
            this.grpDigitalInputs.Controls.Add(this.cmdDigInToggle5);
            this.grpDigitalInputs.Controls.Add(this.chkDigInState5);
            this.grpDigitalInputs.Controls.Add(this.cmdDigInToggle4);
            this.grpDigitalInputs.Controls.Add(this.chkDigInState4);
            this.grpDigitalInputs.Controls.Add(this.cmdDigInToggle3);
            this.grpDigitalInputs.Controls.Add(this.chkDigInState3);
            this.grpDigitalInputs.Controls.Add(this.cmdDigInToggle2);
            this.grpDigitalInputs.Controls.Add(this.chkDigInState2);
            this.grpDigitalInputs.Controls.Add(this.cmdDigInToggle1);
            this.grpDigitalInputs.Controls.Add(this.chkDigInState1);
            this.grpDigitalInputs.Controls.Add(this.cmdDigInToggle0);
            this.grpDigitalInputs.Controls.Add(this.chkDigInState0);
            this.grpDigitalInputs.Controls.Add(this.lblDigInToggle);
            this.grpDigitalInputs.Controls.Add(this.lblDigInStates);
            this.grpDigitalInputs.Name = "grpDigitalInputs";
            // 
            // lblDigInDescr7
            // 
            this.lblDigInDescr7.AccessibleDescription = null;
            this.lblDigInDescr7.AccessibleName = null;
            resources.ApplyResources(this.lblDigInDescr7, "lblDigInDescr7");
            this.lblDigInDescr7.Name = "lblDigInDescr7";
            // 
            // lblDigInChanNo7
            // 
            this.lblDigInChanNo7.AccessibleDescription = null;
            this.lblDigInChanNo7.AccessibleName = null;
            resources.ApplyResources(this.lblDigInChanNo7, "lblDigInChanNo7");
            this.lblDigInChanNo7.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDigInChanNo7.Appearance.Options.UseFont = true;
            this.lblDigInChanNo7.Name = "lblDigInChanNo7";
            // 
            // lblDigInDescr6
            // 
            this.lblDigInDescr6.AccessibleDescription = null;
            this.lblDigInDescr6.AccessibleName = null;
            resources.ApplyResources(this.lblDigInDescr6, "lblDigInDescr6");
            this.lblDigInDescr6.Name = "lblDigInDescr6";
            // 
            // lblDigInChanNo6
            // 
            this.lblDigInChanNo6.AccessibleDescription = null;
            this.lblDigInChanNo6.AccessibleName = null;
            resources.ApplyResources(this.lblDigInChanNo6, "lblDigInChanNo6");
            this.lblDigInChanNo6.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDigInChanNo6.Appearance.Options.UseFont = true;
            this.lblDigInChanNo6.Name = "lblDigInChanNo6";
            // 
            // lblDigInDescr5
            // 
            this.lblDigInDescr5.AccessibleDescription = null;
            this.lblDigInDescr5.AccessibleName = null;
            resources.ApplyResources(this.lblDigInDescr5, "lblDigInDescr5");
            this.lblDigInDescr5.Name = "lblDigInDescr5";
            // 
            // lblDigInChanNo5
            // 
            this.lblDigInChanNo5.AccessibleDescription = null;
            this.lblDigInChanNo5.AccessibleName = null;
            resources.ApplyResources(this.lblDigInChanNo5, "lblDigInChanNo5");
            this.lblDigInChanNo5.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDigInChanNo5.Appearance.Options.UseFont = true;
            this.lblDigInChanNo5.Name = "lblDigInChanNo5";
            // 
            // lblDigInDescr4
            // 
            this.lblDigInDescr4.AccessibleDescription = null;
            this.lblDigInDescr4.AccessibleName = null;
            resources.ApplyResources(this.lblDigInDescr4, "lblDigInDescr4");
            this.lblDigInDescr4.Name = "lblDigInDescr4";
            // 
            // lblDigInChanNo4
            // 
            this.lblDigInChanNo4.AccessibleDescription = null;
            this.lblDigInChanNo4.AccessibleName = null;
            resources.ApplyResources(this.lblDigInChanNo4, "lblDigInChanNo4");
            this.lblDigInChanNo4.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDigInChanNo4.Appearance.Options.UseFont = true;
            this.lblDigInChanNo4.Name = "lblDigInChanNo4";
            // 
            // lblDigInDescr3
            // 
            this.lblDigInDescr3.AccessibleDescription = null;
            this.lblDigInDescr3.AccessibleName = null;
            resources.ApplyResources(this.lblDigInDescr3, "lblDigInDescr3");
            this.lblDigInDescr3.Name = "lblDigInDescr3";
            // 
            // lblDigInChanNo3
            // 
            this.lblDigInChanNo3.AccessibleDescription = null;
            this.lblDigInChanNo3.AccessibleName = null;
            resources.ApplyResources(this.lblDigInChanNo3, "lblDigInChanNo3");
            this.lblDigInChanNo3.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDigInChanNo3.Appearance.Options.UseFont = true;
            this.lblDigInChanNo3.Name = "lblDigInChanNo3";
            // 
            // lblDigInDescr2
            // 
            this.lblDigInDescr2.AccessibleDescription = null;
            this.lblDigInDescr2.AccessibleName = null;
            resources.ApplyResources(this.lblDigInDescr2, "lblDigInDescr2");
            this.lblDigInDescr2.Name = "lblDigInDescr2";
            // 
            // lblDigInChanNo2
            // 
            this.lblDigInChanNo2.AccessibleDescription = null;
            this.lblDigInChanNo2.AccessibleName = null;
            resources.ApplyResources(this.lblDigInChanNo2, "lblDigInChanNo2");
            this.lblDigInChanNo2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDigInChanNo2.Appearance.Options.UseFont = true;
            this.lblDigInChanNo2.Name = "lblDigInChanNo2";
            // 
            // lblDigInDescr1
            // 
            this.lblDigInDescr1.AccessibleDescription = null;
            this.lblDigInDescr1.AccessibleName = null;
            resources.ApplyResources(this.lblDigInDescr1, "lblDigInDescr1");
            this.lblDigInDescr1.Name = "lblDigInDescr1";
            // 
            // lblDigInChanNo1
            // 
            this.lblDigInChanNo1.AccessibleDescription = null;
            this.lblDigInChanNo1.AccessibleName = null;
            resources.ApplyResources(this.lblDigInChanNo1, "lblDigInChanNo1");
            this.lblDigInChanNo1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDigInChanNo1.Appearance.Options.UseFont = true;
            this.lblDigInChanNo1.Name = "lblDigInChanNo1";
            // 
            // lblDigInUsages
            // 
            this.lblDigInUsages.AccessibleDescription = null;
            this.lblDigInUsages.AccessibleName = null;
            resources.ApplyResources(this.lblDigInUsages, "lblDigInUsages");
            this.lblDigInUsages.Name = "lblDigInUsages";
            // 
            // lblDigInDescr0
            // 
            this.lblDigInDescr0.AccessibleDescription = null;
            this.lblDigInDescr0.AccessibleName = null;
            resources.ApplyResources(this.lblDigInDescr0, "lblDigInDescr0");
            this.lblDigInDescr0.Name = "lblDigInDescr0";
            // 
            // lblDigInChanNo0
            // 
            this.lblDigInChanNo0.AccessibleDescription = null;
            this.lblDigInChanNo0.AccessibleName = null;
            resources.ApplyResources(this.lblDigInChanNo0, "lblDigInChanNo0");
            this.lblDigInChanNo0.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDigInChanNo0.Appearance.Options.UseFont = true;
            this.lblDigInChanNo0.Name = "lblDigInChanNo0";
            // 
            // cmdDigInToggle7
            // 
            this.cmdDigInToggle7.AccessibleDescription = null;
            this.cmdDigInToggle7.AccessibleName = null;
            resources.ApplyResources(this.cmdDigInToggle7, "cmdDigInToggle7");
            this.cmdDigInToggle7.BackgroundImage = null;
            this.cmdDigInToggle7.Name = "cmdDigInToggle7";
            this.cmdDigInToggle7.Click += new System.EventHandler(this.cmdDigInToggle7_Click);
            // 
            // chkDigInState7
            // 
            resources.ApplyResources(this.chkDigInState7, "chkDigInState7");
            this.chkDigInState7.BackgroundImage = null;
            this.chkDigInState7.Name = "chkDigInState7";
            this.chkDigInState7.Properties.AccessibleDescription = null;
            this.chkDigInState7.Properties.AccessibleName = null;
            this.chkDigInState7.Properties.AutoHeight = ((bool)(resources.GetObject("chkDigInState7.Properties.AutoHeight")));
            this.chkDigInState7.Properties.Caption = resources.GetString("chkDigInState7.Properties.Caption");
            this.chkDigInState7.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style16;
            this.chkDigInState7.Properties.PictureChecked = global::BelnoRen.Properties.Resources.DigitalInputOn;
            this.chkDigInState7.Properties.PictureUnchecked = global::BelnoRen.Properties.Resources.DigitalChannelOff;
            this.chkDigInState7.Properties.ReadOnly = true;
            // 
            // cmdDigInToggle6
            // 
            this.cmdDigInToggle6.AccessibleDescription = null;
            this.cmdDigInToggle6.AccessibleName = null;
            resources.ApplyResources(this.cmdDigInToggle6, "cmdDigInToggle6");
            this.cmdDigInToggle6.BackgroundImage = null;
            this.cmdDigInToggle6.Name = "cmdDigInToggle6";
            this.cmdDigInToggle6.Click += new System.EventHandler(this.cmdDigInToggle6_Click);
            // 
            // chkDigInState6
            // 
            resources.ApplyResources(this.chkDigInState6, "chkDigInState6");
            this.chkDigInState6.BackgroundImage = null;
            this.chkDigInState6.Name = "chkDigInState6";
            this.chkDigInState6.Properties.AccessibleDescription = null;
            this.chkDigInState6.Properties.AccessibleName = null;
            this.chkDigInState6.Properties.AutoHeight = ((bool)(resources.GetObject("chkDigInState6.Properties.AutoHeight")));
            this.chkDigInState6.Properties.Caption = resources.GetString("chkDigInState6.Properties.Caption");
            this.chkDigInState6.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style16;
            this.chkDigInState6.Properties.PictureChecked = global::BelnoRen.Properties.Resources.DigitalInputOn;
            this.chkDigInState6.Properties.PictureUnchecked = global::BelnoRen.Properties.Resources.DigitalChannelOff;
            this.chkDigInState6.Properties.ReadOnly = true;
            // 
            // cmdDigInToggle5
            // 
            this.cmdDigInToggle5.AccessibleDescription = null;
            this.cmdDigInToggle5.AccessibleName = null;
            resources.ApplyResources(this.cmdDigInToggle5, "cmdDigInToggle5");
            this.cmdDigInToggle5.BackgroundImage = null;
            this.cmdDigInToggle5.Name = "cmdDigInToggle5";
            this.cmdDigInToggle5.Click += new System.EventHandler(this.cmdDigInToggle5_Click);
            // 
            // chkDigInState5
            // 
            resources.ApplyResources(this.chkDigInState5, "chkDigInState5");
            this.chkDigInState5.BackgroundImage = null;
            this.chkDigInState5.Name = "chkDigInState5";
            this.chkDigInState5.Properties.AccessibleDescription = null;
            this.chkDigInState5.Properties.AccessibleName = null;
            this.chkDigInState5.Properties.AutoHeight = ((bool)(resources.GetObject("chkDigInState5.Properties.AutoHeight")));
            this.chkDigInState5.Properties.Caption = resources.GetString("chkDigInState5.Properties.Caption");
            this.chkDigInState5.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style16;
            this.chkDigInState5.Properties.PictureChecked = global::BelnoRen.Properties.Resources.DigitalInputOn;
            this.chkDigInState5.Properties.PictureUnchecked = global::BelnoRen.Properties.Resources.DigitalChannelOff;
            this.chkDigInState5.Properties.ReadOnly = true;
            // 
            // cmdDigInToggle4
            // 
            this.cmdDigInToggle4.AccessibleDescription = null;
            this.cmdDigInToggle4.AccessibleName = null;
            resources.ApplyResources(this.cmdDigInToggle4, "cmdDigInToggle4");
            this.cmdDigInToggle4.BackgroundImage = null;
            this.cmdDigInToggle4.Name = "cmdDigInToggle4";
            this.cmdDigInToggle4.Click += new System.EventHandler(this.cmdDigInToggle4_Click);
            // 
            // chkDigInState4
            // 
            resources.ApplyResources(this.chkDigInState4, "chkDigInState4");
            this.chkDigInState4.BackgroundImage = null;
            this.chkDigInState4.Name = "chkDigInState4";
            this.chkDigInState4.Properties.AccessibleDescription = null;
            this.chkDigInState4.Properties.AccessibleName = null;
            this.chkDigInState4.Properties.AutoHeight = ((bool)(resources.GetObject("chkDigInState4.Properties.AutoHeight")));
            this.chkDigInState4.Properties.Caption = resources.GetString("chkDigInState4.Properties.Caption");
            this.chkDigInState4.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style16;
            this.chkDigInState4.Properties.PictureChecked = global::BelnoRen.Properties.Resources.DigitalInputOn;
            this.chkDigInState4.Properties.PictureUnchecked = global::BelnoRen.Properties.Resources.DigitalChannelOff;
            this.chkDigInState4.Properties.ReadOnly = true;
            // 
            // cmdDigInToggle3
            // 
            this.cmdDigInToggle3.AccessibleDescription = null;
            this.cmdDigInToggle3.AccessibleName = null;
            resources.ApplyResources(this.cmdDigInToggle3, "cmdDigInToggle3");
            this.cmdDigInToggle3.BackgroundImage = null;
            this.cmdDigInToggle3.Name = "cmdDigInToggle3";
            this.cmdDigInToggle3.Click += new System.EventHandler(this.cmdDigInToggle3_Click);
            // 
            // chkDigInState3
            // 
            resources.ApplyResources(this.chkDigInState3, "chkDigInState3");
            this.chkDigInState3.BackgroundImage = null;
            this.chkDigInState3.Name = "chkDigInState3";
            this.chkDigInState3.Properties.AccessibleDescription = null;
            this.chkDigInState3.Properties.AccessibleName = null;
            this.chkDigInState3.Properties.AutoHeight = ((bool)(resources.GetObject("chkDigInState3.Properties.AutoHeight")));
            this.chkDigInState3.Properties.Caption = resources.GetString("chkDigInState3.Properties.Caption");
            this.chkDigInState3.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style16;
            this.chkDigInState3.Properties.PictureChecked = global::BelnoRen.Properties.Resources.DigitalInputOn;
            this.chkDigInState3.Properties.PictureUnchecked = global::BelnoRen.Properties.Resources.DigitalChannelOff;
            this.chkDigInState3.Properties.ReadOnly = true;
            // 
            // cmdDigInToggle2
            // 
            this.cmdDigInToggle2.AccessibleDescription = null;
            this.cmdDigInToggle2.AccessibleName = null;
            resources.ApplyResources(this.cmdDigInToggle2, "cmdDigInToggle2");
            this.cmdDigInToggle2.BackgroundImage = null;
            this.cmdDigInToggle2.Name = "cmdDigInToggle2";
            this.cmdDigInToggle2.Click += new System.EventHandler(this.cmdDigInToggle2_Click);
            // 
            // chkDigInState2
            // 
            resources.ApplyResources(this.chkDigInState2, "chkDigInState2");
            this.chkDigInState2.BackgroundImage = null;
            this.chkDigInState2.Name = "chkDigInState2";
            this.chkDigInState2.Properties.AccessibleDescription = null;
            this.chkDigInState2.Properties.AccessibleName = null;
            this.chkDigInState2.Properties.AutoHeight = ((bool)(resources.GetObject("chkDigInState2.Properties.AutoHeight")));
            this.chkDigInState2.Properties.Caption = resources.GetString("chkDigInState2.Properties.Caption");
            this.chkDigInState2.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style16;
            this.chkDigInState2.Properties.PictureChecked = global::BelnoRen.Properties.Resources.DigitalInputOn;
            this.chkDigInState2.Properties.PictureUnchecked = global::BelnoRen.Properties.Resources.DigitalChannelOff;
            this.chkDigInState2.Properties.ReadOnly = true;
            // 
            // cmdDigInToggle1
            // 
            this.cmdDigInToggle1.AccessibleDescription = null;
            this.cmdDigInToggle1.AccessibleName = null;
            resources.ApplyResources(this.cmdDigInToggle1, "cmdDigInToggle1");
            this.cmdDigInToggle1.BackgroundImage = null;
            this.cmdDigInToggle1.Name = "cmdDigInToggle1";
            this.cmdDigInToggle1.Click += new System.EventHandler(this.cmdDigInToggle1_Click);
            // 
            // chkDigInState1
            // 
            resources.ApplyResources(this.chkDigInState1, "chkDigInState1");
            this.chkDigInState1.BackgroundImage = null;
            this.chkDigInState1.Name = "chkDigInState1";
            this.chkDigInState1.Properties.AccessibleDescription = null;
            this.chkDigInState1.Properties.AccessibleName = null;
            this.chkDigInState1.Properties.AutoHeight = ((bool)(resources.GetObject("chkDigInState1.Properties.AutoHeight")));
            this.chkDigInState1.Properties.Caption = resources.GetString("chkDigInState1.Properties.Caption");
            this.chkDigInState1.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style16;
            this.chkDigInState1.Properties.PictureChecked = global::BelnoRen.Properties.Resources.DigitalInputOn;
            this.chkDigInState1.Properties.PictureUnchecked = global::BelnoRen.Properties.Resources.DigitalChannelOff;
            this.chkDigInState1.Properties.ReadOnly = true;
            // 
            // cmdDigInToggle0
            // 
            this.cmdDigInToggle0.AccessibleDescription = null;
            this.cmdDigInToggle0.AccessibleName = null;
            resources.ApplyResources(this.cmdDigInToggle0, "cmdDigInToggle0");
            this.cmdDigInToggle0.BackgroundImage = null;
            this.cmdDigInToggle0.Name = "cmdDigInToggle0";
            this.cmdDigInToggle0.Click += new System.EventHandler(this.cmdDigInToggle0_Click);
            // 
            // chkDigInState0
            // 
            resources.ApplyResources(this.chkDigInState0, "chkDigInState0");
            this.chkDigInState0.BackgroundImage = null;
            this.chkDigInState0.Name = "chkDigInState0";
            this.chkDigInState0.Properties.AccessibleDescription = null;
            this.chkDigInState0.Properties.AccessibleName = null;
            this.chkDigInState0.Properties.AutoHeight = ((bool)(resources.GetObject("chkDigInState0.Properties.AutoHeight")));
            this.chkDigInState0.Properties.Caption = resources.GetString("chkDigInState0.Properties.Caption");
            this.chkDigInState0.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style16;
            this.chkDigInState0.Properties.PictureChecked = global::BelnoRen.Properties.Resources.DigitalInputOn;
            this.chkDigInState0.Properties.PictureUnchecked = global::BelnoRen.Properties.Resources.DigitalChannelOff;
            this.chkDigInState0.Properties.ReadOnly = true;
            // 
            // lblDigInToggle
            // 
            this.lblDigInToggle.AccessibleDescription = null;
            this.lblDigInToggle.AccessibleName = null;
            resources.ApplyResources(this.lblDigInToggle, "lblDigInToggle");
            this.lblDigInToggle.Name = "lblDigInToggle";
            // 
            // lblDigInStates
            // 
            this.lblDigInStates.AccessibleDescription = null;
            this.lblDigInStates.AccessibleName = null;
            resources.ApplyResources(this.lblDigInStates, "lblDigInStates");
            this.lblDigInStates.Name = "lblDigInStates";
            // 
            // grpDigitalOutputs
            // 
            this.grpDigitalOutputs.AccessibleDescription = null;
            this.grpDigitalOutputs.AccessibleName = null;
            resources.ApplyResources(this.grpDigitalOutputs, "grpDigitalOutputs");
            this.grpDigitalOutputs.BackgroundImage = null;
            this.grpDigitalOutputs.Controls.Add(this.lblDigOutDescr7);
            this.grpDigitalOutputs.Controls.Add(this.lblDigOutChanNo7);
            this.grpDigitalOutputs.Controls.Add(this.lblDigOutDescr6);
            this.grpDigitalOutputs.Controls.Add(this.lblDigOutChanNo6);
            this.grpDigitalOutputs.Controls.Add(this.lblDigOutDescr5);
            this.grpDigitalOutputs.Controls.Add(this.lblDigOutChanNo5);
            this.grpDigitalOutputs.Controls.Add(this.lblDigOutDescr4);
            this.grpDigitalOutputs.Controls.Add(this.lblDigOutChanNo4);
            this.grpDigitalOutputs.Controls.Add(this.lblDigOutDescr3);
            this.grpDigitalOutputs.Controls.Add(this.lblDigOutChanNo3);
            this.grpDigitalOutputs.Controls.Add(this.lblDigOutDescr2);
            this.grpDigitalOutputs.Controls.Add(this.lblDigOutChanNo2);
            this.grpDigitalOutputs.Controls.Add(this.lblDigOutDescr1);
            this.grpDigitalOutputs.Controls.Add(this.lblDigOutChanNo1);
            this.grpDigitalOutputs.Controls.Add(this.lblDigOutUsages);
            this.grpDigitalOutputs.Controls.Add(this.lblDigOutDescr0);
            this.grpDigitalOutputs.Controls.Add(this.lblDigOutChanNo0);
            this.grpDigitalOutputs.Controls.Add(this.cmdDigOutToggle7);
            this.grpDigitalOutputs.Controls.Add(this.chkDigOutState7);
            this.grpDigitalOutputs.Controls.Add(this.cmdDigOutToggle6);
            this.grpDigitalOutputs.Controls.Add(this.chkDigOutState6);
            this.grpDigitalOutputs.Controls.Add(this.cmdDigOutToggle5);
            this.grpDigitalOutputs.Controls.Add(this.chkDigOutState5);
            this.grpDigitalOutputs.Controls.Add(this.cmdDigOutToggle4);
            this.grpDigitalOutputs.Controls.Add(this.chkDigOutState4);
            this.grpDigitalOutputs.Controls.Add(this.cmdDigOutToggle3);
            this.grpDigitalOutputs.Controls.Add(this.chkDigOutState3);
            this.grpDigitalOutputs.Controls.Add(this.cmdDigOutToggle2);
            this.grpDigitalOutputs.Controls.Add(this.chkDigOutState2);
            this.grpDigitalOutputs.Controls.Add(this.cmdDigOutToggle1);
            this.grpDigitalOutputs.Controls.Add(this.chkDigOutState1);
            this.grpDigitalOutputs.Controls.Add(this.cmdDigOutToggle0);
            this.grpDigitalOutputs.Controls.Add(this.chkDigOutState0);
            this.grpDigitalOutputs.Controls.Add(this.lblDigOutToggle);
            this.grpDigitalOutputs.Controls.Add(this.lblDigOutStates);
            this.grpDigitalOutputs.Name = "grpDigitalOutputs";
            // 
            // lblDigOutDescr7
            // 
            this.lblDigOutDescr7.AccessibleDescription = null;
            this.lblDigOutDescr7.AccessibleName = null;
            resources.ApplyResources(this.lblDigOutDescr7, "lblDigOutDescr7");
            this.lblDigOutDescr7.Name = "lblDigOutDescr7";
            // 
            // lblDigOutChanNo7
            // 
            this.lblDigOutChanNo7.AccessibleDescription = null;
            this.lblDigOutChanNo7.AccessibleName = null;
            resources.ApplyResources(this.lblDigOutChanNo7, "lblDigOutChanNo7");
            this.lblDigOutChanNo7.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDigOutChanNo7.Appearance.Options.UseFont = true;
            this.lblDigOutChanNo7.Name = "lblDigOutChanNo7";
            // 
            // lblDigOutDescr6
            // 
            this.lblDigOutDescr6.AccessibleDescription = null;
            this.lblDigOutDescr6.AccessibleName = null;
            resources.ApplyResources(this.lblDigOutDescr6, "lblDigOutDescr6");
            this.lblDigOutDescr6.Name = "lblDigOutDescr6";
            // 
            // lblDigOutChanNo6
            // 
            this.lblDigOutChanNo6.AccessibleDescription = null;
            this.lblDigOutChanNo6.AccessibleName = null;
            resources.ApplyResources(this.lblDigOutChanNo6, "lblDigOutChanNo6");
            this.lblDigOutChanNo6.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDigOutChanNo6.Appearance.Options.UseFont = true;
            this.lblDigOutChanNo6.Name = "lblDigOutChanNo6";
            // 
            // lblDigOutDescr5
            // 
            this.lblDigOutDescr5.AccessibleDescription = null;
            this.lblDigOutDescr5.AccessibleName = null;
            resources.ApplyResources(this.lblDigOutDescr5, "lblDigOutDescr5");
            this.lblDigOutDescr5.Name = "lblDigOutDescr5";
            // 
            // lblDigOutChanNo5
            // 
            this.lblDigOutChanNo5.AccessibleDescription = null;
            this.lblDigOutChanNo5.AccessibleName = null;
            resources.ApplyResources(this.lblDigOutChanNo5, "lblDigOutChanNo5");
            this.lblDigOutChanNo5.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDigOutChanNo5.Appearance.Options.UseFont = true;
            this.lblDigOutChanNo5.Name = "lblDigOutChanNo5";
            // 
            // lblDigOutDescr4
            // 
            this.lblDigOutDescr4.AccessibleDescription = null;
            this.lblDigOutDescr4.AccessibleName = null;
            resources.ApplyResources(this.lblDigOutDescr4, "lblDigOutDescr4");
            this.lblDigOutDescr4.Name = "lblDigOutDescr4";
            // 
            // lblDigOutChanNo4
            // 
            this.lblDigOutChanNo4.AccessibleDescription = null;
            this.lblDigOutChanNo4.AccessibleName = null;
            resources.ApplyResources(this.lblDigOutChanNo4, "lblDigOutChanNo4");
            this.lblDigOutChanNo4.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDigOutChanNo4.Appearance.Options.UseFont = true;
            this.lblDigOutChanNo4.Name = "lblDigOutChanNo4";
            // 
            // lblDigOutDescr3
            // 
            this.lblDigOutDescr3.AccessibleDescription = null;
            this.lblDigOutDescr3.AccessibleName = null;
            resources.ApplyResources(this.lblDigOutDescr3, "lblDigOutDescr3");
            this.lblDigOutDescr3.Name = "lblDigOutDescr3";
            // 
            // lblDigOutChanNo3
            // 
            this.lblDigOutChanNo3.AccessibleDescription = null;
            this.lblDigOutChanNo3.AccessibleName = null;
            resources.ApplyResources(this.lblDigOutChanNo3, "lblDigOutChanNo3");
            this.lblDigOutChanNo3.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDigOutChanNo3.Appearance.Options.UseFont = true;
            this.lblDigOutChanNo3.Name = "lblDigOutChanNo3";
            // 
            // lblDigOutDescr2
            // 
            this.lblDigOutDescr2.AccessibleDescription = null;
            this.lblDigOutDescr2.AccessibleName = null;
            resources.ApplyResources(this.lblDigOutDescr2, "lblDigOutDescr2");
            this.lblDigOutDescr2.Name = "lblDigOutDescr2";
            // 
            // lblDigOutChanNo2
            // 
            this.lblDigOutChanNo2.AccessibleDescription = null;
            this.lblDigOutChanNo2.AccessibleName = null;
            resources.ApplyResources(this.lblDigOutChanNo2, "lblDigOutChanNo2");
            this.lblDigOutChanNo2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDigOutChanNo2.Appearance.Options.UseFont = true;
            this.lblDigOutChanNo2.Name = "lblDigOutChanNo2";
            // 
            // lblDigOutDescr1
            // 
            this.lblDigOutDescr1.AccessibleDescription = null;
            this.lblDigOutDescr1.AccessibleName = null;
            resources.ApplyResources(this.lblDigOutDescr1, "lblDigOutDescr1");
            this.lblDigOutDescr1.Name = "lblDigOutDescr1";
            // 
            // lblDigOutChanNo1
            // 
            this.lblDigOutChanNo1.AccessibleDescription = null;
            this.lblDigOutChanNo1.AccessibleName = null;
            resources.ApplyResources(this.lblDigOutChanNo1, "lblDigOutChanNo1");
            this.lblDigOutChanNo1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDigOutChanNo1.Appearance.Options.UseFont = true;
            this.lblDigOutChanNo1.Name = "lblDigOutChanNo1";
            // 
            // lblDigOutUsages
            // 
            this.lblDigOutUsages.AccessibleDescription = null;
            this.lblDigOutUsages.AccessibleName = null;
            resources.ApplyResources(this.lblDigOutUsages, "lblDigOutUsages");
            this.lblDigOutUsages.Name = "lblDigOutUsages";
            // 
            // lblDigOutDescr0
            // 
            this.lblDigOutDescr0.AccessibleDescription = null;
            this.lblDigOutDescr0.AccessibleName = null;
            resources.ApplyResources(this.lblDigOutDescr0, "lblDigOutDescr0");
            this.lblDigOutDescr0.Name = "lblDigOutDescr0";
            // 
            // lblDigOutChanNo0
            // 
            this.lblDigOutChanNo0.AccessibleDescription = null;
            this.lblDigOutChanNo0.AccessibleName = null;
            resources.ApplyResources(this.lblDigOutChanNo0, "lblDigOutChanNo0");
            this.lblDigOutChanNo0.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDigOutChanNo0.Appearance.Options.UseFont = true;
            this.lblDigOutChanNo0.Name = "lblDigOutChanNo0";
            // 
            // cmdDigOutToggle7
            // 
            this.cmdDigOutToggle7.AccessibleDescription = null;
            this.cmdDigOutToggle7.AccessibleName = null;
            resources.ApplyResources(this.cmdDigOutToggle7, "cmdDigOutToggle7");
            this.cmdDigOutToggle7.BackgroundImage = null;
            this.cmdDigOutToggle7.Name = "cmdDigOutToggle7";
            this.cmdDigOutToggle7.Click += new System.EventHandler(this.cmdDigOutToggle7_Click);
            // 
            // chkDigOutState7
            // 
            resources.ApplyResources(this.chkDigOutState7, "chkDigOutState7");
            this.chkDigOutState7.BackgroundImage = null;
            this.chkDigOutState7.Name = "chkDigOutState7";
            this.chkDigOutState7.Properties.AccessibleDescription = null;
            this.chkDigOutState7.Properties.AccessibleName = null;
            this.chkDigOutState7.Properties.AutoHeight = ((bool)(resources.GetObject("chkDigOutState7.Properties.AutoHeight")));
            this.chkDigOutState7.Properties.Caption = resources.GetString("chkDigOutState7.Properties.Caption");
            this.chkDigOutState7.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style16;
            this.chkDigOutState7.Properties.PictureChecked = global::BelnoRen.Properties.Resources.DigitalOutputOn;
            this.chkDigOutState7.Properties.PictureUnchecked = global::BelnoRen.Properties.Resources.DigitalChannelOff;
            this.chkDigOutState7.Properties.ReadOnly = true;
            // 
            // cmdDigOutToggle6
            // 
            this.cmdDigOutToggle6.AccessibleDescription = null;
            this.cmdDigOutToggle6.AccessibleName = null;
            resources.ApplyResources(this.cmdDigOutToggle6, "cmdDigOutToggle6");
            this.cmdDigOutToggle6.BackgroundImage = null;
            this.cmdDigOutToggle6.Name = "cmdDigOutToggle6";
            this.cmdDigOutToggle6.Click += new System.EventHandler(this.cmdDigOutToggle6_Click);
            // 
            // chkDigOutState6
            // 
            resources.ApplyResources(this.chkDigOutState6, "chkDigOutState6");
            this.chkDigOutState6.BackgroundImage = null;
            this.chkDigOutState6.Name = "chkDigOutState6";
            this.chkDigOutState6.Properties.AccessibleDescription = null;
            this.chkDigOutState6.Properties.AccessibleName = null;
            this.chkDigOutState6.Properties.AutoHeight = ((bool)(resources.GetObject("chkDigOutState6.Properties.AutoHeight")));
            this.chkDigOutState6.Properties.Caption = resources.GetString("chkDigOutState6.Properties.Caption");
            this.chkDigOutState6.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style16;
            this.chkDigOutState6.Properties.PictureChecked = global::BelnoRen.Properties.Resources.DigitalOutputOn;
            this.chkDigOutState6.Properties.PictureUnchecked = global::BelnoRen.Properties.Resources.DigitalChannelOff;
            this.chkDigOutState6.Properties.ReadOnly = true;
            // 
            // cmdDigOutToggle5
            // 
            this.cmdDigOutToggle5.AccessibleDescription = null;
            this.cmdDigOutToggle5.AccessibleName = null;
            resources.ApplyResources(this.cmdDigOutToggle5, "cmdDigOutToggle5");
            this.cmdDigOutToggle5.BackgroundImage = null;
            this.cmdDigOutToggle5.Name = "cmdDigOutToggle5";
            this.cmdDigOutToggle5.Click += new System.EventHandler(this.cmdDigOutToggle5_Click);
            // 
            // chkDigOutState5
            // 
            resources.ApplyResources(this.chkDigOutState5, "chkDigOutState5");
            this.chkDigOutState5.BackgroundImage = null;
            this.chkDigOutState5.Name = "chkDigOutState5";
            this.chkDigOutState5.Properties.AccessibleDescription = null;
            this.chkDigOutState5.Properties.AccessibleName = null;
            this.chkDigOutState5.Properties.AutoHeight = ((bool)(resources.GetObject("chkDigOutState5.Properties.AutoHeight")));
            this.chkDigOutState5.Properties.Caption = resources.GetString("chkDigOutState5.Properties.Caption");
            this.chkDigOutState5.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style16;
            this.chkDigOutState5.Properties.PictureChecked = global::BelnoRen.Properties.Resources.DigitalOutputOn;
            this.chkDigOutState5.Properties.PictureUnchecked = global::BelnoRen.Properties.Resources.DigitalChannelOff;
            this.chkDigOutState5.Properties.ReadOnly = true;
            // 
            // cmdDigOutToggle4
            // 
            this.cmdDigOutToggle4.AccessibleDescription = null;
            this.cmdDigOutToggle4.AccessibleName = null;
            resources.ApplyResources(this.cmdDigOutToggle4, "cmdDigOutToggle4");
            this.cmdDigOutToggle4.BackgroundImage = null;
            this.cmdDigOutToggle4.Name = "cmdDigOutToggle4";
            this.cmdDigOutToggle4.Click += new System.EventHandler(this.cmdDigOutToggle4_Click);
            // 
            // chkDigOutState4
            // 
            resources.ApplyResources(this.chkDigOutState4, "chkDigOutState4");
            this.chkDigOutState4.BackgroundImage = null;
            this.chkDigOutState4.Name = "chkDigOutState4";
            this.chkDigOutState4.Properties.AccessibleDescription = null;
            this.chkDigOutState4.Properties.AccessibleName = null;
            this.chkDigOutState4.Properties.AutoHeight = ((bool)(resources.GetObject("chkDigOutState4.Properties.AutoHeight")));
            this.chkDigOutState4.Properties.Caption = resources.GetString("chkDigOutState4.Properties.Caption");
            this.chkDigOutState4.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style16;
            this.chkDigOutState4.Properties.PictureChecked = global::BelnoRen.Properties.Resources.DigitalOutputOn;
            this.chkDigOutState4.Properties.PictureUnchecked = global::BelnoRen.Properties.Resources.DigitalChannelOff;
            this.chkDigOutState4.Properties.ReadOnly = true;
            // 
            // cmdDigOutToggle3
            // 
            this.cmdDigOutToggle3.AccessibleDescription = null;
            this.cmdDigOutToggle3.AccessibleName = null;
            resources.ApplyResources(this.cmdDigOutToggle3, "cmdDigOutToggle3");
            this.cmdDigOutToggle3.BackgroundImage = null;
            this.cmdDigOutToggle3.Name = "cmdDigOutToggle3";
            this.cmdDigOutToggle3.Click += new System.EventHandler(this.cmdDigOutToggle3_Click);
            // 
            // chkDigOutState3
            // 
            resources.ApplyResources(this.chkDigOutState3, "chkDigOutState3");
            this.chkDigOutState3.BackgroundImage = null;
            this.chkDigOutState3.Name = "chkDigOutState3";
            this.chkDigOutState3.Properties.AccessibleDescription = null;
            this.chkDigOutState3.Properties.AccessibleName = null;
            this.chkDigOutState3.Properties.AutoHeight = ((bool)(resources.GetObject("chkDigOutState3.Properties.AutoHeight")));
            this.chkDigOutState3.Properties.Caption = resources.GetString("chkDigOutState3.Properties.Caption");
            this.chkDigOutState3.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style16;
            this.chkDigOutState3.Properties.PictureChecked = global::BelnoRen.Properties.Resources.DigitalOutputOn;
            this.chkDigOutState3.Properties.PictureUnchecked = global::BelnoRen.Properties.Resources.DigitalChannelOff;
            this.chkDigOutState3.Properties.ReadOnly = true;
            // 
            // cmdDigOutToggle2
            // 
            this.cmdDigOutToggle2.AccessibleDescription = null;
            this.cmdDigOutToggle2.AccessibleName = null;
            resources.ApplyResources(this.cmdDigOutToggle2, "cmdDigOutToggle2");
            this.cmdDigOutToggle2.BackgroundImage = null;
            this.cmdDigOutToggle2.Name = "cmdDigOutToggle2";
            this.cmdDigOutToggle2.Click += new System.EventHandler(this.cmdDigOutToggle2_Click);
            // 
            // chkDigOutState2
            // 
            resources.ApplyResources(this.chkDigOutState2, "chkDigOutState2");
            this.chkDigOutState2.BackgroundImage = null;
            this.chkDigOutState2.Name = "chkDigOutState2";
            this.chkDigOutState2.Properties.AccessibleDescription = null;
            this.chkDigOutState2.Properties.AccessibleName = null;
            this.chkDigOutState2.Properties.AutoHeight = ((bool)(resources.GetObject("chkDigOutState2.Properties.AutoHeight")));
            this.chkDigOutState2.Properties.Caption = resources.GetString("chkDigOutState2.Properties.Caption");
            this.chkDigOutState2.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style16;
            this.chkDigOutState2.Properties.PictureChecked = global::BelnoRen.Properties.Resources.DigitalOutputOn;
            this.chkDigOutState2.Properties.PictureUnchecked = global::BelnoRen.Properties.Resources.DigitalChannelOff;
            this.chkDigOutState2.Properties.ReadOnly = true;
            // 
            // cmdDigOutToggle1
            // 
            this.cmdDigOutToggle1.AccessibleDescription = null;
            this.cmdDigOutToggle1.AccessibleName = null;
            resources.ApplyResources(this.cmdDigOutToggle1, "cmdDigOutToggle1");
            this.cmdDigOutToggle1.BackgroundImage = null;
            this.cmdDigOutToggle1.Name = "cmdDigOutToggle1";
            this.cmdDigOutToggle1.Click += new System.EventHandler(this.cmdDigOutToggle1_Click);
            // 
            // chkDigOutState1
            // 
            resources.ApplyResources(this.chkDigOutState1, "chkDigOutState1");
            this.chkDigOutState1.BackgroundImage = null;
            this.chkDigOutState1.Name = "chkDigOutState1";
            this.chkDigOutState1.Properties.AccessibleDescription = null;
            this.chkDigOutState1.Properties.AccessibleName = null;
            this.chkDigOutState1.Properties.AutoHeight = ((bool)(resources.GetObject("chkDigOutState1.Properties.AutoHeight")));
            this.chkDigOutState1.Properties.Caption = resources.GetString("chkDigOutState1.Properties.Caption");
            this.chkDigOutState1.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style16;
            this.chkDigOutState1.Properties.PictureChecked = global::BelnoRen.Properties.Resources.DigitalOutputOn;
            this.chkDigOutState1.Properties.PictureUnchecked = global::BelnoRen.Properties.Resources.DigitalChannelOff;
            this.chkDigOutState1.Properties.ReadOnly = true;
            // 
            // cmdDigOutToggle0
            // 
            this.cmdDigOutToggle0.AccessibleDescription = null;
            this.cmdDigOutToggle0.AccessibleName = null;
            resources.ApplyResources(this.cmdDigOutToggle0, "cmdDigOutToggle0");
            this.cmdDigOutToggle0.BackgroundImage = null;
            this.cmdDigOutToggle0.Name = "cmdDigOutToggle0";
            this.cmdDigOutToggle0.Click += new System.EventHandler(this.cmdDigOutToggle0_Click);
            // 
            // chkDigOutState0
            // 
            resources.ApplyResources(this.chkDigOutState0, "chkDigOutState0");
            this.chkDigOutState0.BackgroundImage = null;
            this.chkDigOutState0.Name = "chkDigOutState0";
            this.chkDigOutState0.Properties.AccessibleDescription = null;
            this.chkDigOutState0.Properties.AccessibleName = null;
            this.chkDigOutState0.Properties.AutoHeight = ((bool)(resources.GetObject("chkDigOutState0.Properties.AutoHeight")));
            this.chkDigOutState0.Properties.Caption = resources.GetString("chkDigOutState0.Properties.Caption");
            this.chkDigOutState0.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style16;
            this.chkDigOutState0.Properties.PictureChecked = global::BelnoRen.Properties.Resources.DigitalOutputOn;
            this.chkDigOutState0.Properties.PictureUnchecked = global::BelnoRen.Properties.Resources.DigitalChannelOff;
            this.chkDigOutState0.Properties.ReadOnly = true;
            // 
            // lblDigOutToggle
            // 
            this.lblDigOutToggle.AccessibleDescription = null;
            this.lblDigOutToggle.AccessibleName = null;
            resources.ApplyResources(this.lblDigOutToggle, "lblDigOutToggle");
            this.lblDigOutToggle.Name = "lblDigOutToggle";
            // 
            // lblDigOutStates
            // 
            this.lblDigOutStates.AccessibleDescription = null;
            this.lblDigOutStates.AccessibleName = null;
            resources.ApplyResources(this.lblDigOutStates, "lblDigOutStates");
            this.lblDigOutStates.Name = "lblDigOutStates";
            // 
            // timer1
            // 
            this.timer1.Interval = 300;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // DigitalIOsimulation
            // 
            this.AcceptButton = this.cmd_OK;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = null;
            this.CancelButton = this.cmd_OK;
            this.Controls.Add(this.grpDigitalOutputs);
            this.Controls.Add(this.grpDigitalInputs);
            this.Controls.Add(this.lblIntro);
            this.Controls.Add(this.cmd_OK);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DigitalIOsimulation";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.grpDigitalInputs)).EndInit();
            this.grpDigitalInputs.ResumeLayout(false);
            this.grpDigitalInputs.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigInState7.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigInState6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigInState5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigInState4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigInState3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigInState2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigInState1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigInState0.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpDigitalOutputs)).EndInit();
            this.grpDigitalOutputs.ResumeLayout(false);
            this.grpDigitalOutputs.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigOutState7.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigOutState6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigOutState5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigOutState4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigOutState3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigOutState2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigOutState1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigOutState0.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton cmd_OK;
        private DevExpress.XtraEditors.LabelControl lblIntro;
        private DevExpress.XtraEditors.GroupControl grpDigitalInputs;
        private DevExpress.XtraEditors.LabelControl lblDigInStates;
        private DevExpress.XtraEditors.SimpleButton cmdDigInToggle0;
        private DevExpress.XtraEditors.CheckEdit chkDigInState0;
        private DevExpress.XtraEditors.LabelControl lblDigInToggle;
        private DevExpress.XtraEditors.GroupControl grpDigitalOutputs;
        private DevExpress.XtraEditors.SimpleButton cmdDigOutToggle0;
        private DevExpress.XtraEditors.CheckEdit chkDigOutState0;
        private DevExpress.XtraEditors.LabelControl lblDigOutToggle;
        private DevExpress.XtraEditors.LabelControl lblDigOutStates;
        private DevExpress.XtraEditors.SimpleButton cmdDigInToggle2;
        private DevExpress.XtraEditors.CheckEdit chkDigInState2;
        private DevExpress.XtraEditors.SimpleButton cmdDigInToggle1;
        private DevExpress.XtraEditors.CheckEdit chkDigInState1;
        private DevExpress.XtraEditors.SimpleButton cmdDigOutToggle7;
        private DevExpress.XtraEditors.CheckEdit chkDigOutState7;
        private DevExpress.XtraEditors.SimpleButton cmdDigOutToggle6;
        private DevExpress.XtraEditors.CheckEdit chkDigOutState6;
        private DevExpress.XtraEditors.SimpleButton cmdDigOutToggle5;
        private DevExpress.XtraEditors.CheckEdit chkDigOutState5;
        private DevExpress.XtraEditors.SimpleButton cmdDigOutToggle4;
        private DevExpress.XtraEditors.CheckEdit chkDigOutState4;
        private DevExpress.XtraEditors.SimpleButton cmdDigOutToggle3;
        private DevExpress.XtraEditors.CheckEdit chkDigOutState3;
        private DevExpress.XtraEditors.SimpleButton cmdDigOutToggle2;
        private DevExpress.XtraEditors.CheckEdit chkDigOutState2;
        private DevExpress.XtraEditors.SimpleButton cmdDigOutToggle1;
        private DevExpress.XtraEditors.CheckEdit chkDigOutState1;
        private DevExpress.XtraEditors.SimpleButton cmdDigInToggle7;
        private DevExpress.XtraEditors.CheckEdit chkDigInState7;
        private DevExpress.XtraEditors.SimpleButton cmdDigInToggle6;
        private DevExpress.XtraEditors.CheckEdit chkDigInState6;
        private DevExpress.XtraEditors.SimpleButton cmdDigInToggle5;
        private DevExpress.XtraEditors.CheckEdit chkDigInState5;
        private DevExpress.XtraEditors.SimpleButton cmdDigInToggle4;
        private DevExpress.XtraEditors.CheckEdit chkDigInState4;
        private DevExpress.XtraEditors.SimpleButton cmdDigInToggle3;
        private DevExpress.XtraEditors.CheckEdit chkDigInState3;
        private System.Windows.Forms.Timer timer1;
        private DevExpress.XtraEditors.LabelControl lblDigInDescr0;
        private DevExpress.XtraEditors.LabelControl lblDigInChanNo0;
        private DevExpress.XtraEditors.LabelControl lblDigInUsages;
        private DevExpress.XtraEditors.LabelControl lblDigInDescr7;
        private DevExpress.XtraEditors.LabelControl lblDigInChanNo7;
        private DevExpress.XtraEditors.LabelControl lblDigInDescr6;
        private DevExpress.XtraEditors.LabelControl lblDigInChanNo6;
        private DevExpress.XtraEditors.LabelControl lblDigInDescr5;
        private DevExpress.XtraEditors.LabelControl lblDigInChanNo5;
        private DevExpress.XtraEditors.LabelControl lblDigInDescr4;
        private DevExpress.XtraEditors.LabelControl lblDigInChanNo4;
        private DevExpress.XtraEditors.LabelControl lblDigInDescr3;
        private DevExpress.XtraEditors.LabelControl lblDigInChanNo3;
        private DevExpress.XtraEditors.LabelControl lblDigInDescr2;
        private DevExpress.XtraEditors.LabelControl lblDigInChanNo2;
        private DevExpress.XtraEditors.LabelControl lblDigInDescr1;
        private DevExpress.XtraEditors.LabelControl lblDigInChanNo1;
        private DevExpress.XtraEditors.LabelControl lblDigOutDescr7;
        private DevExpress.XtraEditors.LabelControl lblDigOutChanNo7;
        private DevExpress.XtraEditors.LabelControl lblDigOutDescr6;
        private DevExpress.XtraEditors.LabelControl lblDigOutChanNo6;
        private DevExpress.XtraEditors.LabelControl lblDigOutDescr5;
        private DevExpress.XtraEditors.LabelControl lblDigOutChanNo5;
        private DevExpress.XtraEditors.LabelControl lblDigOutDescr4;
        private DevExpress.XtraEditors.LabelControl lblDigOutChanNo4;
        private DevExpress.XtraEditors.LabelControl lblDigOutDescr3;
        private DevExpress.XtraEditors.LabelControl lblDigOutChanNo3;
        private DevExpress.XtraEditors.LabelControl lblDigOutDescr2;
        private DevExpress.XtraEditors.LabelControl lblDigOutChanNo2;
        private DevExpress.XtraEditors.LabelControl lblDigOutDescr1;
        private DevExpress.XtraEditors.LabelControl lblDigOutChanNo1;
        private DevExpress.XtraEditors.LabelControl lblDigOutUsages;
        private DevExpress.XtraEditors.LabelControl lblDigOutDescr0;
        private DevExpress.XtraEditors.LabelControl lblDigOutChanNo0;
    }
}
