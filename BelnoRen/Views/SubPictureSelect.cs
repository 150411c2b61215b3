/*
 * Shows an explanation and a list of strings, then reports the string the user picks to
 * subscribers of SubPictureSelectEvent and closes. The constructor fills the list while
 * m_BeingInited is true, so selection changes during loading raise nothing. Picking an item hides
 * the list, shows the wait label, calls subscribers synchronously, then closes. Cancel closes
 * without raising the event.
 */
namespace BelnoRen.Views {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

	public class SubPictureSelect : ValrerenForm {

		public event EventHandler<SubPictureSelectEventArgs> SubPictureSelectEvent;
		/// <summary>
		/// Stays true until the list is filled and SelectedIndex is reset to -1, so that change is
		/// ignored.
		/// </summary>
		bool m_BeingInited = true;

		private DevExpress.XtraEditors.SimpleButton butClose;
		private DevExpress.XtraEditors.ListBoxControl listBoxControl1;
		private DevExpress.XtraEditors.LabelControl lblExplanation;
		private DevExpress.XtraEditors.LabelControl lblPleaseWait;
		private System.ComponentModel.IContainer components = null;

		public SubPictureSelect(List<string>list, string explanation) {
			InitializeComponent();
			lblExplanation.Text = explanation;

			this.listBoxControl1.BeginUpdate();
			foreach (var str in list) this.listBoxControl1.Items.Add(str);
			this.listBoxControl1.SelectedIndex = -1;
			this.listBoxControl1.EndUpdate();
			m_BeingInited = false;
		}

		private void butClose_Click(object sender, EventArgs e) {
			Close();
		}

		private void listBoxControl1_SelectedIndexChanged(object sender, EventArgs e) {
			if (m_BeingInited) return;
			var ev = new SubPictureSelectEventArgs(this.listBoxControl1.SelectedValue.ToString());
			// Hidden before subscribers run, since the form closes only after they return.
			listBoxControl1.Visible = false;
			lblPleaseWait.Visible = true;
			if (SubPictureSelectEvent != null) SubPictureSelectEvent(this, ev);
			Close();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.butClose = new DevExpress.XtraEditors.SimpleButton();
			this.listBoxControl1 = new DevExpress.XtraEditors.ListBoxControl();
			this.lblExplanation = new DevExpress.XtraEditors.LabelControl();
			this.lblPleaseWait = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.listBoxControl1)).BeginInit();
			this.SuspendLayout();
			// 
			// butClose
			// 
			this.butClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.butClose.DialogResult = DialogResult.Cancel;
			this.butClose.Location = new System.Drawing.Point(205, 193);
			this.butClose.Name = "butClose";
			this.butClose.Size = new System.Drawing.Size(75, 23);
			this.butClose.TabIndex = 0;
			this.butClose.Text = "Cancel";
			this.butClose.Click += new EventHandler(this.butClose_Click);
			// 
			// listBoxControl1
			// 
			this.listBoxControl1.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
			this.listBoxControl1.Location = new System.Drawing.Point(13, 57);
			this.listBoxControl1.Name = "listBoxControl1";
			this.listBoxControl1.Size = new System.Drawing.Size(267, 126);
			this.listBoxControl1.TabIndex = 1;
			this.listBoxControl1.SelectedIndexChanged += new EventHandler(this.listBoxControl1_SelectedIndexChanged);
			// 
			// lblExplanation
			// 
			this.lblExplanation.Appearance.Options.UseTextOptions = true;
			this.lblExplanation.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblExplanation.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblExplanation.Location = new System.Drawing.Point(13, 13);
			this.lblExplanation.Name = "lblExplanation";
			this.lblExplanation.Size = new System.Drawing.Size(267, 26);
			this.lblExplanation.TabIndex = 2;
			this.lblExplanation.Text = "Explanation hjhj hj hjkh jh jh j hj hjk hjk hjk hjkh jk hjk hjk hjh ";
			// 
			// lblPleaseWait
			// 
			this.lblPleaseWait.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.lblPleaseWait.Appearance.Options.UseFont = true;
			this.lblPleaseWait.Appearance.Options.UseTextOptions = true;
			this.lblPleaseWait.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.lblPleaseWait.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblPleaseWait.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblPleaseWait.Location = new System.Drawing.Point(13, 80);
			this.lblPleaseWait.Name = "lblPleaseWait";
			this.lblPleaseWait.Size = new System.Drawing.Size(267, 19);
			this.lblPleaseWait.TabIndex = 3;
			this.lblPleaseWait.Text = "Please wait";
			this.lblPleaseWait.Visible = false;
			// 
			// SubPictureSelect
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.butClose;
			this.ClientSize = new System.Drawing.Size(292, 226);
			this.Controls.Add(this.lblPleaseWait);
			this.Controls.Add(this.lblExplanation);
			this.Controls.Add(this.listBoxControl1);
			this.Controls.Add(this.butClose);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SubPictureSelect";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Select sub-picture";
			((System.ComponentModel.ISupportInitialize)(this.listBoxControl1)).EndInit();
			this.ResumeLayout(false);
		}
	}

	/// <summary>
	/// Carries the chosen item's text to SubPictureSelectEvent subscribers.
	/// </summary>
	public class SubPictureSelectEventArgs : EventArgs {
		public string SelectedText { get; private set; }

		public SubPictureSelectEventArgs(string selectedText) {
			this.SelectedText = selectedText;
		}
	}

}
