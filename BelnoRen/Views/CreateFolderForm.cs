/*
 * Dialog that asks the user for a new folder name and hands it back to the caller once the dialog
 * closes. The OK button, also triggered by Enter, copies the text box into a field and closes the
 * form. The Cancel button, also triggered by Escape, closes it without copying. The caller then
 * reads the result through GetNewFolderName.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Valreren.Translation;

namespace BelnoRen.Views
{
	/// <summary>
	/// Summary description for CreateFolderForm.
	/// </summary>
	public class CreateFolderForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Holds the confirmed name and stays an empty string unless OK is clicked.
        /// </summary>
        string m_NewFolderName;

		#region Windows Form Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public CreateFolderForm()
		{
			m_NewFolderName = "";

			InitializeComponent();

		}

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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateFolderForm));
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.but_Cancel = new DevExpress.XtraEditors.SimpleButton();
			this.but_OK = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// textEdit1
			// 
			resources.ApplyResources(this.textEdit1, "textEdit1");
			this.textEdit1.Name = "textEdit1";
			// 
			// labelControl1
			// 
			resources.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Click += new System.EventHandler(this.labelControl1_Click);
			// 
			// but_Cancel
			// 
			resources.ApplyResources(this.but_Cancel, "but_Cancel");
			this.but_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.but_Cancel.Name = "but_Cancel";
			// 
			// but_OK
			// 
			resources.ApplyResources(this.but_OK, "but_OK");
			this.but_OK.Name = "but_OK";
			this.but_OK.Click += new System.EventHandler(this.simpleButton2_Click);
			// 
			// CreateFolderForm
			// 
			this.AcceptButton = this.but_OK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.but_Cancel;
			this.Controls.Add(this.but_OK);
			this.Controls.Add(this.but_Cancel);
			this.Controls.Add(this.labelControl1);
			this.Controls.Add(this.textEdit1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "CreateFolderForm";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion

		#region event handlers
		private void labelControl1_Click(object sender, System.EventArgs e)
		{
		
		}

		private void simpleButton2_Click(object sender, System.EventArgs e)
		{
            // The text is copied only here, so closing by Cancel, Escape or the title bar leaves
            // the stored name empty.
            m_NewFolderName = textEdit1.Text;

			Close();
		}
		#endregion

		#region public methods
		/// <summary>
		/// Meant to be called after the dialog closes; an empty result means no name was confirmed,
		/// or OK was clicked with a blank box.
		/// </summary>
		public string GetNewFolderName() { return m_NewFolderName; }
		#endregion

        #region Fields
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton but_Cancel;
        private DevExpress.XtraEditors.SimpleButton but_OK;
        #endregion
    }
}
