using System;
using System.Drawing;
using System.Windows.Forms;
using ALVITIA.Valreren6.Business.LoadData;
using Valreren.Translation;

namespace BelnoRen.Views.PlanningDataView
{
    /// <summary>
    /// Shows what the reader chosen for the last imported planning data file made of it: its
    /// record counts, the top of the file and the top of its error log.
    /// </summary>
    public class PlanningDataFileImportLogViewer : ValrerenForm
    {
        private Label lblSummary;
        private TextBox txtFile;
        private TextBox txtErrorLog;
        private Button butClose;

        public PlanningDataFileImportLogViewer(ReaderStatusData readerData, string fileName)
        {
            InitializeComponent();
            Text = Translator.Translate("Planning data import log");
            lblSummary.Text = Translator.Translate("File") + ": " + fileName + "\n" +
                              Translator.Translate("Reader") + ": " + readerData.DisplayName + "\n" +
                              Translator.Translate("Records") + ": " + readerData.TotalNoOfRecords + ", " +
                              Translator.Translate("good") + ": " + readerData.NoOfGoodRecords + ", " +
                              Translator.Translate("bad but useful") + ": " + readerData.NoOfBadButUsefulRecords;
            txtFile.Text = readerData.TopOfFile;
            txtErrorLog.Text = readerData.TopOfErrorLog;
        }

        private static TextBox LogBox(Point location)
        {
            return new TextBox
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                Location = location,
                Size = new Size(560, 150),
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Both,
                WordWrap = false,
                Font = new Font(FontFamily.GenericMonospace, 8.25F)
            };
        }

        private void InitializeComponent()
        {
            // The size comes first, so that the anchored controls keep the distances laid out here.
            ClientSize = new Size(584, 443);
            lblSummary = new Label { Location = new Point(12, 9), Size = new Size(560, 48) };
            Label lblFile = new Label { Location = new Point(12, 60), AutoSize = true, Text = Translator.Translate("Top of file") };
            txtFile = LogBox(new Point(12, 76));
            Label lblErrorLog = new Label { Location = new Point(12, 232), AutoSize = true, Text = Translator.Translate("Top of error log") };
            txtErrorLog = LogBox(new Point(12, 248));
            butClose = new Button
            {
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right,
                Location = new Point(497, 408),
                Size = new Size(75, 23),
                Text = Translator.Translate("Close"),
                DialogResult = DialogResult.OK
            };
            Controls.AddRange(new Control[] { lblSummary, lblFile, txtFile, lblErrorLog, txtErrorLog, butClose });
            ActiveControl = butClose;
            AcceptButton = butClose;
            CancelButton = butClose;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "PlanningDataFileImportLogViewer";
        }
    }
}
