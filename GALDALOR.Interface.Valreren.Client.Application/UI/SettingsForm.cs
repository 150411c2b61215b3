/*
 * Edits the application-wide settings held in Settings.Instance through a dialog.
 * InitializeComponent builds three tabs of controls and subscribes the Load and OK handlers. On
 * Load each control is filled from the settings. On OK each value is written back, saved through
 * PersistentSettings, and the dialog closes with DialogResult.OK. Cancel carries
 * DialogResult.Cancel and closes without writing anything back.
 */
namespace GALDALOR.Interface.Valreren.Client.Application.UI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using SELTEVIA.Util.Configuration;

    public class SettingsForm : Form
    {
        private Button btnCancel;
        private Button btnOK;
        private IContainer components = null;
        private CheckBox cbLogLocale;
        private TextBox txtWebServiceAddress;
        private TextBox txtLocaleLogFolder;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private NumericUpDown numTimeEventData;
        private NumericUpDown numTimeLogData;
        private RadioButton rbSendMail;
        private RadioButton rbSendWebService;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TextBox txtMailServerAddress;
        private Label label6;
        private Label label5;
        private TextBox txtMainReceiver;
        private Label label9;
        private Label label10;
        private TabPage tabPage3;
        private Label label11;
        private Label label12;
        private Label label14;
        private ComboBox cbLogInterval;
        private Label label13;
        private NumericUpDown numODataServerPort;
        private TextBox txtODataServerAddress;

        public SettingsForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Copies every control back into the shared settings object before saving, so Save
        /// persists the dialog's values. Decimal spinner values are cast to int, and both radio
        /// flags are stored, with at most one of them true.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Settings.Instance.FastOutQueueSendTimeMin = (int) this.numTimeLogData.Value;
            Settings.Instance.SlowOutQueueSendTimeMin = (int) this.numTimeEventData.Value;
            Settings.Instance.LogLocale = this.cbLogLocale.Checked;
            Settings.Instance.SendMail = this.rbSendMail.Checked;
            Settings.Instance.SendWeb = this.rbSendWebService.Checked;
            Settings.Instance.LocaleLogPath = this.txtLocaleLogFolder.Text;
            Settings.Instance.WebServiceAddress = this.txtWebServiceAddress.Text;
            Settings.Instance.MailServerAddress = this.txtMailServerAddress.Text;
            Settings.Instance.MailReceiver = this.txtMainReceiver.Text;
            Settings.Instance.ServerAdress = this.txtODataServerAddress.Text;
            Settings.Instance.ServerPort = (int) this.numODataServerPort.Value;

            // The combo is a drop-down list holding only "5" and "60", and Load always selects one
            // of them, so Text parses to 5 or 60 here.
            Settings.Instance.ContainerUpdateIntervalMin = Convert.ToInt32(this.cbLogInterval.Text);

            ((PersistentSettings) Settings.Instance).Save();
            base.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the General, Mail and Valreren tabs and the OK and Cancel buttons, and subscribes
        /// the Load and OK click handlers that move data between the controls and the settings.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SettingsForm));
            this.label1 = new Label();
            this.label2 = new Label();
            this.cbLogLocale = new CheckBox();
            this.rbSendMail = new RadioButton();
            this.rbSendWebService = new RadioButton();
            this.label3 = new Label();
            this.label4 = new Label();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.label5 = new Label();
            this.label6 = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.numTimeLogData = new NumericUpDown();
            this.numTimeEventData = new NumericUpDown();
            this.txtLocaleLogFolder = new TextBox();
            this.txtWebServiceAddress = new TextBox();
            this.label9 = new Label();
            this.label10 = new Label();
            this.txtMailServerAddress = new TextBox();
            this.txtMainReceiver = new TextBox();
            this.tabPage3 = new TabPage();
            this.label11 = new Label();
            this.label12 = new Label();
            this.label13 = new Label();
            this.cbLogInterval = new ComboBox();
            this.label14 = new Label();
            this.txtODataServerAddress = new TextBox();
            this.numODataServerPort = new NumericUpDown();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((ISupportInitialize) this.numTimeLogData).BeginInit();
            ((ISupportInitialize) this.numTimeEventData).BeginInit();
            this.tabPage3.SuspendLayout();
            ((ISupportInitialize) this.numODataServerPort).BeginInit();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(0x13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x8d, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Interval for sending log data:";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(0x13, 40);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x9a, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Interval for sending event data:";
            this.cbLogLocale.AutoSize = true;
            this.cbLogLocale.Checked = true;
            this.cbLogLocale.CheckState = CheckState.Checked;
            this.cbLogLocale.Location = new Point(0x25, 0x4f);
            this.cbLogLocale.Name = "cbLogLocale";
            this.cbLogLocale.Size = new Size(0x74, 0x11);
            this.cbLogLocale.TabIndex = 2;
            this.cbLogLocale.Text = "Log to locale folder";
            this.cbLogLocale.UseVisualStyleBackColor = true;
            this.rbSendMail.AutoSize = true;
            this.rbSendMail.Checked = true;
            this.rbSendMail.Location = new Point(200, 0x4e);
            this.rbSendMail.Name = "rbSendMail";
            this.rbSendMail.Size = new Size(0x71, 0x11);
            this.rbSendMail.TabIndex = 3;
            this.rbSendMail.TabStop = true;
            this.rbSendMail.Text = "Send logs by email";
            this.rbSendMail.UseVisualStyleBackColor = true;
            this.rbSendWebService.AutoSize = true;
            this.rbSendWebService.Location = new Point(200, 0x66);
            this.rbSendWebService.Name = "rbSendWebService";
            this.rbSendWebService.Size = new Size(0x92, 0x11);
            this.rbSendWebService.TabIndex = 4;
            this.rbSendWebService.Text = "Send logs by web service";
            this.rbSendWebService.UseVisualStyleBackColor = true;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(0x16, 0xb0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x58, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Locale log folder:";
            this.label4.AutoSize = true;
            this.label4.Location = new Point(0x16, 230);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x8e, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Web service server address:";
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new Point(3, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(0x1c4, 0x17e);
            this.tabControl1.TabIndex = 7;
            this.tabPage1.Controls.Add(this.label10);
            this.tabPage1.Controls.Add(this.label9);
            this.tabPage1.Controls.Add(this.txtWebServiceAddress);
            this.tabPage1.Controls.Add(this.txtLocaleLogFolder);
            this.tabPage1.Controls.Add(this.numTimeEventData);
            this.tabPage1.Controls.Add(this.numTimeLogData);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.cbLogLocale);
            this.tabPage1.Controls.Add(this.rbSendWebService);
            this.tabPage1.Controls.Add(this.rbSendMail);
            this.tabPage1.Location = new Point(4, 0x16);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(0x1bc, 0x164);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "General";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.tabPage2.Controls.Add(this.txtMainReceiver);
            this.tabPage2.Controls.Add(this.txtMailServerAddress);
            this.tabPage2.Controls.Add(this.label6);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Location = new Point(4, 0x16);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(0x1bc, 0x164);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Mail";
            this.tabPage2.UseVisualStyleBackColor = true;
            this.label5.AutoSize = true;
            this.label5.Location = new Point(0x1f, 20);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x51, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Server address:";
            this.label6.AutoSize = true;
            this.label6.Location = new Point(0x1f, 0x41);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x4d, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Receiver email";
            this.btnOK.Location = new Point(0x127, 0x187);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(0x4b, 0x17);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(0x178, 0x187);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x4b, 0x17);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.numTimeLogData.Location = new Point(200, 12);
            this.numTimeLogData.Maximum = 999M;
            this.numTimeLogData.Name = "numTimeLogData";
            this.numTimeLogData.Size = new Size(60, 20);
            this.numTimeLogData.TabIndex = 7;
            this.numTimeEventData.Location = new Point(200, 38);
            this.numTimeEventData.Maximum = 999M;
            this.numTimeEventData.Name = "numTimeEventData";
            this.numTimeEventData.Size = new Size(60, 20);
            this.numTimeEventData.TabIndex = 8;
            this.txtLocaleLogFolder.Location = new Point(25, 0xc1);
            this.txtLocaleLogFolder.Name = "txtLocaleLogFolder";
            this.txtLocaleLogFolder.Size = new Size(0x18e, 20);
            this.txtLocaleLogFolder.TabIndex = 9;
            this.txtWebServiceAddress.Location = new Point(0x19, 0xf7);
            this.txtWebServiceAddress.Name = "txtWebServiceAddress";
            this.txtWebServiceAddress.Size = new Size(0x18e, 20);
            this.txtWebServiceAddress.TabIndex = 10;
            this.label9.AutoSize = true;
            this.label9.Location = new Point(270, 13);
            this.label9.Name = "label9";
            this.label9.Size = new Size(0x17, 13);
            this.label9.TabIndex = 11;
            this.label9.Text = "min";
            this.label10.AutoSize = true;
            this.label10.Location = new Point(270, 0x27);
            this.label10.Name = "label10";
            this.label10.Size = new Size(0x17, 13);
            this.label10.TabIndex = 12;
            this.label10.Text = "min";
            this.txtMailServerAddress.Location = new Point(0x22, 0x25);
            this.txtMailServerAddress.Name = "txtMailServerAddress";
            this.txtMailServerAddress.Size = new Size(0x177, 20);
            this.txtMailServerAddress.TabIndex = 5;
            this.txtMainReceiver.Location = new Point(0x22, 0x52);
            this.txtMainReceiver.Name = "txtMainReceiver";
            this.txtMainReceiver.Size = new Size(0x177, 20);
            this.txtMainReceiver.TabIndex = 6;
            this.tabPage3.Controls.Add(this.numODataServerPort);
            this.tabPage3.Controls.Add(this.txtODataServerAddress);
            this.tabPage3.Controls.Add(this.label14);
            this.tabPage3.Controls.Add(this.cbLogInterval);
            this.tabPage3.Controls.Add(this.label13);
            this.tabPage3.Controls.Add(this.label12);
            this.tabPage3.Controls.Add(this.label11);
            this.tabPage3.Location = new Point(4, 0x16);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new Padding(3);
            this.tabPage3.Size = new Size(0x1bc, 0x164);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Valreren";
            this.tabPage3.UseVisualStyleBackColor = true;
            this.label11.AutoSize = true;
            this.label11.Location = new Point(0x10, 0x17);
            this.label11.Name = "label11";
            this.label11.Size = new Size(0x71, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = "OData server address:";
            this.label12.AutoSize = true;
            this.label12.Location = new Point(0x10, 0x43);
            this.label12.Name = "label12";
            this.label12.Size = new Size(0x3e, 13);
            this.label12.TabIndex = 1;
            this.label12.Text = "Server port:";
            this.label13.AutoSize = true;
            this.label13.Location = new Point(0x11, 0x7f);
            this.label13.Name = "label13";
            this.label13.Size = new Size(0x41, 13);
            this.label13.TabIndex = 2;
            this.label13.Text = "Log interval:";
            this.cbLogInterval.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbLogInterval.FormattingEnabled = true;
            object[] items = new object[] { "5", "60" };
            this.cbLogInterval.Items.AddRange(items);
            this.cbLogInterval.Location = new Point(100, 0x7c);
            this.cbLogInterval.Name = "cbLogInterval";
            this.cbLogInterval.Size = new Size(0x49, 0x15);
            this.cbLogInterval.TabIndex = 3;
            this.label14.AutoSize = true;
            this.label14.Location = new Point(0xb3, 0x7f);
            this.label14.Name = "label14";
            this.label14.Size = new Size(0x17, 13);
            this.label14.TabIndex = 4;
            this.label14.Text = "min";
            this.txtODataServerAddress.Location = new Point(0x13, 40);
            this.txtODataServerAddress.Name = "txtODataServerAddress";
            this.txtODataServerAddress.Size = new Size(0x194, 20);
            this.txtODataServerAddress.TabIndex = 5;
            this.numODataServerPort.Location = new Point(0x13, 0x54);
            this.numODataServerPort.Maximum = 1000000M;
            this.numODataServerPort.Name = "numODataServerPort";
            this.numODataServerPort.Size = new Size(0x59, 20);
            this.numODataServerPort.TabIndex = 6;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x1c8, 0x1aa);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.tabControl1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.Name = "SettingsForm";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Settings";
            base.Load += new EventHandler(this.SettingsForm_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((ISupportInitialize) this.numTimeLogData).EndInit();
            ((ISupportInitialize) this.numTimeEventData).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            ((ISupportInitialize) this.numODataServerPort).EndInit();
            base.ResumeLayout(false);
        }

        private void SettingsForm_Load(object sender, EventArgs e)
        {
            // Assigning a NumericUpDown value outside its range throws
            // ArgumentOutOfRangeException. The two interval spinners allow 0 to 999 minutes, and
            // the port field allows 0 to 1000000.
            this.numTimeLogData.Value = Settings.Instance.FastOutQueueSendTimeMin;
            this.numTimeEventData.Value = Settings.Instance.SlowOutQueueSendTimeMin;
            this.cbLogLocale.Checked = Settings.Instance.LogLocale;
            this.rbSendMail.Checked = Settings.Instance.SendMail;
            // Radio buttons on the General tab uncheck each other, so if both flags are true, the
            // web service option, which is set last, ends up checked.
            this.rbSendWebService.Checked = Settings.Instance.SendWeb;
            this.txtLocaleLogFolder.Text = Settings.Instance.LocaleLogPath;
            this.txtWebServiceAddress.Text = Settings.Instance.WebServiceAddress;

            this.txtMailServerAddress.Text = Settings.Instance.MailServerAddress;
            this.txtMainReceiver.Text = Settings.Instance.MailReceiver;

            this.txtODataServerAddress.Text = Settings.Instance.ServerAdress;
            this.numODataServerPort.Value = Settings.Instance.ServerPort;
            // Any interval other than 5 selects "60". A stored 15, for example, shows as 60 and is
            // saved as 60 on OK.
            if (Settings.Instance.ContainerUpdateIntervalMin == 5)
                this.cbLogInterval.SelectedIndex = 0;
            else
                this.cbLogInterval.SelectedIndex = 1;
        }
    }
}
