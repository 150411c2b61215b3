/*
 * Shows a fixed-size dialog that lists third-party software credits in two groups of word-wrapped
 * labels, whose texts and initial layout come from localized resources. InitializeComponent builds
 * the controls and wires the Load and OK handlers. On Load, the labels of each group are restacked
 * by their measured heights, and the groups and the form are enlarged to fit, so translated texts
 * of any length stay visible. The OK button and the Escape key both close the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Valreren.Utilities;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.XtraEditors;
using Valreren.Framework.Business.Interfaces;
using Valreren.ModelViewController;

namespace BelnoRen
{
    public class About3rdPartySW : MVCViewBase
    {
        #region Declarations

        private Button cmdOK;
        private LabelControl lblIntro;
        private GroupControl grpOpenNetCF;
        private LabelControl lblOpenNetCF1;
        private LabelControl lblOpenNetCF2;
        private LabelControl lblOpenNetCF5;
        private LabelControl lblOpenNetCF4;
        private LabelControl lblOpenNetCF3;
        private GroupControl grpCastle;
        private LabelControl lblCastle4;
        private LabelControl lblCastle3;
        private LabelControl lblCastle2;
        private LabelControl lblCastle1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        public About3rdPartySW()
        {
            // Required designer support
            InitializeComponent();
        }

        /// <summary>
        /// Empty override: the dialog does nothing when it is told that data is dirty.
        /// </summary>
        public override void DataIsDirty(object sender, BusinessObjectEventArgs e)
        {
        }

        public override void Initialized(object sender, EventArgs e)
        {
            
        }

        #region Button Eventhandler

        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            // Escape also ends up here, because cmdOK is the form's CancelButton and its
            // DialogResult is Cancel.
            Close();
        }

        #endregion

        private void About3rdPartySW_Load(object sender, EventArgs e)
        {
            // Each label is placed 5 pixels below the bottom of the one above, using the height
            // its wrapped text actually took. For example, lblCastle1 at Top 20 with Height 26
            // puts lblCastle2 at 51.
            lblCastle2.Top = lblCastle1.Top + lblCastle1.Height + 5;
            lblCastle3.Top = lblCastle2.Top + lblCastle2.Height + 5;
            lblCastle4.Top = lblCastle3.Top + lblCastle3.Height + 5;

            // The group only ever grows. Example: lblCastle4 at Top 80 with Height 30 needs 115,
            // so a group 100 high makes the form 15 taller and the group 115 high. The form grows
            // before the group so that the shortfall is taken from the old height. grpOpenNetCF is
            // then moved to 10 pixels below; if the group did not grow, its designer position is
            // kept.
            if (grpCastle.Height < lblCastle4.Top + lblCastle4.Height + 5)
                // Change the height
            {
                // Add the expansion
                Height += (lblCastle4.Top + lblCastle4.Height + 5 - grpCastle.Height);
                grpCastle.Height = lblCastle4.Top + lblCastle4.Height + 5;
                // Update Position of OpenNetCF group
                grpOpenNetCF.Top = grpCastle.Top + grpCastle.Height + 10;
            }

            // This runs after the Castle block, so grpOpenNetCF has already been moved before its
            // own size is checked. Label Top values are relative to their group.
            lblOpenNetCF2.Top = lblOpenNetCF1.Top + lblOpenNetCF1.Height + 5;
            lblOpenNetCF3.Top = lblOpenNetCF2.Top + lblOpenNetCF2.Height + 5;
            lblOpenNetCF4.Top = lblOpenNetCF3.Top + lblOpenNetCF3.Height + 5;
            lblOpenNetCF5.Top = lblOpenNetCF4.Top + lblOpenNetCF4.Height + 5;

            // Same rule as above, but only the form and this group grow, since no control below is
            // moved.
            if (grpOpenNetCF.Height < lblOpenNetCF5.Top + lblOpenNetCF5.Height + 5)
                // Change the height
            {
                // Add the expansion
                Height += (lblOpenNetCF5.Top + lblOpenNetCF5.Height + 5 - grpOpenNetCF.Height);
                grpOpenNetCF.Height = lblOpenNetCF5.Top + lblOpenNetCF5.Height + 5;
            }
        }

        #region Windows Generated Code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(About3rdPartySW));
            this.cmdOK = new System.Windows.Forms.Button();
            this.lblIntro = new DevExpress.XtraEditors.LabelControl();
            this.grpOpenNetCF = new DevExpress.XtraEditors.GroupControl();
            this.lblOpenNetCF5 = new DevExpress.XtraEditors.LabelControl();
            this.lblOpenNetCF4 = new DevExpress.XtraEditors.LabelControl();
            this.lblOpenNetCF3 = new DevExpress.XtraEditors.LabelControl();
            this.lblOpenNetCF2 = new DevExpress.XtraEditors.LabelControl();
            this.lblOpenNetCF1 = new DevExpress.XtraEditors.LabelControl();
            this.grpCastle = new DevExpress.XtraEditors.GroupControl();
            this.lblCastle4 = new DevExpress.XtraEditors.LabelControl();
            this.lblCastle3 = new DevExpress.XtraEditors.LabelControl();
            this.lblCastle2 = new DevExpress.XtraEditors.LabelControl();
            this.lblCastle1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.grpOpenNetCF)).BeginInit();
            this.grpOpenNetCF.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpCastle)).BeginInit();
            this.grpCastle.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdOK
            // 
            resources.ApplyResources(this.cmdOK, "cmdOK");
            this.cmdOK.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.UseVisualStyleBackColor = false;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // lblIntro
            // 
            resources.ApplyResources(this.lblIntro, "lblIntro");
            this.lblIntro.Appearance.Options.UseTextOptions = true;
            this.lblIntro.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblIntro.Name = "lblIntro";
            // 
            // grpOpenNetCF
            // 
            resources.ApplyResources(this.grpOpenNetCF, "grpOpenNetCF");
            this.grpOpenNetCF.Controls.Add(this.lblOpenNetCF5);
            this.grpOpenNetCF.Controls.Add(this.lblOpenNetCF4);
            this.grpOpenNetCF.Controls.Add(this.lblOpenNetCF3);
            this.grpOpenNetCF.Controls.Add(this.lblOpenNetCF2);
            this.grpOpenNetCF.Controls.Add(this.lblOpenNetCF1);
            this.grpOpenNetCF.Name = "grpOpenNetCF";
            // 
            // lblOpenNetCF5
            // 
            resources.ApplyResources(this.lblOpenNetCF5, "lblOpenNetCF5");
            this.lblOpenNetCF5.Appearance.Options.UseTextOptions = true;
            this.lblOpenNetCF5.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblOpenNetCF5.Name = "lblOpenNetCF5";
            // 
            // lblOpenNetCF4
            // 
            resources.ApplyResources(this.lblOpenNetCF4, "lblOpenNetCF4");
            this.lblOpenNetCF4.Appearance.Options.UseTextOptions = true;
            this.lblOpenNetCF4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblOpenNetCF4.Name = "lblOpenNetCF4";
            // 
            // lblOpenNetCF3
            // 
            resources.ApplyResources(this.lblOpenNetCF3, "lblOpenNetCF3");
            this.lblOpenNetCF3.Appearance.Options.UseTextOptions = true;
            this.lblOpenNetCF3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblOpenNetCF3.Name = "lblOpenNetCF3";
            // 
            // lblOpenNetCF2
            // 
            resources.ApplyResources(this.lblOpenNetCF2, "lblOpenNetCF2");
            this.lblOpenNetCF2.Appearance.Options.UseTextOptions = true;
            this.lblOpenNetCF2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblOpenNetCF2.Name = "lblOpenNetCF2";
            // 
            // lblOpenNetCF1
            // 
            resources.ApplyResources(this.lblOpenNetCF1, "lblOpenNetCF1");
            this.lblOpenNetCF1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOpenNetCF1.Appearance.Options.UseFont = true;
            this.lblOpenNetCF1.Appearance.Options.UseTextOptions = true;
            this.lblOpenNetCF1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblOpenNetCF1.Name = "lblOpenNetCF1";
            // 
            // grpCastle
            // 
            resources.ApplyResources(this.grpCastle, "grpCastle");
            this.grpCastle.Controls.Add(this.lblCastle4);
            this.grpCastle.Controls.Add(this.lblCastle3);
            this.grpCastle.Controls.Add(this.lblCastle2);
            this.grpCastle.Controls.Add(this.lblCastle1);
            this.grpCastle.Name = "grpCastle";
            // 
            // lblCastle4
            // 
            resources.ApplyResources(this.lblCastle4, "lblCastle4");
            this.lblCastle4.Appearance.Options.UseTextOptions = true;
            this.lblCastle4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCastle4.Name = "lblCastle4";
            // 
            // lblCastle3
            // 
            resources.ApplyResources(this.lblCastle3, "lblCastle3");
            this.lblCastle3.Appearance.Options.UseTextOptions = true;
            this.lblCastle3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblCastle3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCastle3.Name = "lblCastle3";
            // 
            // lblCastle2
            // 
            resources.ApplyResources(this.lblCastle2, "lblCastle2");
            this.lblCastle2.Appearance.Options.UseTextOptions = true;
            this.lblCastle2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCastle2.Name = "lblCastle2";
            // 
            // lblCastle1
            // 
            resources.ApplyResources(this.lblCastle1, "lblCastle1");
            this.lblCastle1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCastle1.Appearance.Options.UseFont = true;
            this.lblCastle1.Appearance.Options.UseTextOptions = true;
            this.lblCastle1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCastle1.Name = "lblCastle1";
            // 
            // About3rdPartySW
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdOK;
            this.Controls.Add(this.grpCastle);
            this.Controls.Add(this.grpOpenNetCF);
            this.Controls.Add(this.lblIntro);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "About3rdPartySW";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.About3rdPartySW_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grpOpenNetCF)).EndInit();
            this.grpOpenNetCF.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpCastle)).EndInit();
            this.grpCastle.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
