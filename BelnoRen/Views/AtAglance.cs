/*
 * Shows a borderless summary window for alarm and container statistics. Initialized must run
 * first: it fetches the statistics object and the node broker, binds the inspected-ID label,
 * paints the first alarm state and starts the timer. After that, each statistics property change
 * rebuilds the WPF performance bar, and AlarmFlashInternal redraws the alarm count and background
 * for the colour it is given. A click, Escape or Enter on the form or most of its controls closes
 * it, and FormClosing detaches the binding and the event handler. Dragging the header moves the
 * window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;
using Valreren.Remoting.Configuration;
using Valreren.Framework.Utilities;
using Valreren.Utilities;
using Valreren.Foundation.UserAuthenticationCommon;
using Valreren.Foundation.UserAuthenticationMonitor;
using Valreren.Foundation.TimeHandling;
using Valreren.Translation;

using Font = System.Drawing.Font;
using Color = System.Drawing.Color;


namespace BelnoRen.Views
{
    public partial class AtAglance : 
      Valreren.ModelViewController.MVCViewBase
    {
        /// <summary>
        /// These imports are used by picHeader_MouseDown so that the window, which has no border or
        /// title bar, can be dragged by its header image.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        // http://stackoverflow.com/questions/807438/how-to-move-a-form-without-a-border

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();
        // http://stackoverflow.com/questions/807438/how-to-move-a-form-without-a-border

        public const Int32 WM_NCLBUTTONDOWN = 0xA1; // http://stackoverflow.com/questions/807438/how-to-move-a-form-without-a-border
        /// <summary>
        /// With WM_NCLBUTTONDOWN, this hit-test value makes Windows treat the press as a press on a
        /// title bar, which starts its normal window-move loop.
        /// </summary>
        public const Int32 HT_CAPTION = 0x2;        // http://stackoverflow.com/questions/807438/how-to-move-a-form-without-a-border


        /// <summary>
        /// This field is null until Initialized runs, which is why FormClosing checks it before
        /// unsubscribing.
        /// </summary>
        private Valreren.Framework.Business.Interfaces.IStatistics Statistics_ = null;
        /// <summary>
        /// UpdatePerformanceBar reads this broker for the critical master flag.
        /// </summary>
        private Valreren.Framework.Business.IBroker.IDanbussNodeBroker m_DanbussBroker = null;

        /// <summary>
        /// The value -1 means the size has not been captured yet; the first paint stores the
        /// label's font size, and that size then caps auto-shrinking.
        /// </summary>
        float m_OriginalFontSize = -1;

        public AtAglance()
        {
            InitializeComponent();

            // Clicking the hosted WPF bar closes the form in the same way as clicking the other
            // controls.
            this.performanceBarMini.PerformanceBarMini_MouseDown += new EventHandler(cmdClose_Click);
        }

        public override void DataIsDirty(
          object sender,
          Valreren.Framework.Business.Interfaces.BusinessObjectEventArgs e)
        { 
        } 

        public override void Initialized(
          object sender, 
          EventArgs e)
        {

            // This takes element 0 of the broker's objects viewed as an IList, so at least one
            // statistics object must exist here.
            this.Statistics_ =
                (Valreren.Framework.Business.Interfaces.IStatistics)(
                    this.controller_.GetBrokerObjects
                        <Valreren.Framework.Business.IBroker.IStatisticsBroker, Valreren.Framework.Business.Interfaces.IStatistics>() as IList)[0];

            this.m_DanbussBroker = controller_.GetBroker<IDanbussNodeBroker, IDanbussNode>();

            // The handler is attached before the first update and detached again in
            // AtAglance_FormClosing.
            this.Statistics_.PropertyChanged += new PropertyChangedEventHandler(this.Statistics__PropertyChanged);

            // The data binding keeps the label text equal to LastSlave as it changes.
            this.lblInspectedID.DataBindings.Add("Text", this.Statistics_, "LastSlave");
            
            this.UpdatePerformanceBar();

            // Initial coloring on form:
            this.AlarmFlashInternal(Color.Red);

            // InitializeComponent sets no Interval, so the timer runs at the Windows Forms Timer
            // default of 100 ms.
            this.timerVeryOften.Start();


            // Every pixel of exactly Magenta becomes transparent, and the changed bitmap is
            // assigned back so the PictureBox shows it.
            Bitmap p = picFrame.Image as Bitmap;     // http://www.codeproject.com/KB/GDI-plus/TransparencyOfPictures.aspx
            p.MakeTransparent(Color.Magenta);
            picFrame.Image = p;
        }

        /// <summary>
        /// With no alarms, only the smiley is shown and the colours stay as they were. With alarms
        /// that are all acknowledged, one fixed palette is used. With unacknowledged alarms, a Red
        /// flashColor picks one palette and any other colour picks another; for example, with
        /// NoOfAlarms 3 and NoOfUnackedAlarms 1, calls that alternate Red and another colour show
        /// "3" on alternating backgrounds.
        /// </summary>
        protected override void AlarmFlashInternal(
          Color flashColor)
        {
            if (this.Statistics_.NoOfAlarms > 0)
            {
                this.picSmiley.Visible = false;
                this.lblAlarmCount.Text = this.Statistics_.NoOfAlarms.ToString();

                if ( this.Statistics_.NoOfUnackedAlarms > 0)
                {
                    if (flashColor == System.Drawing.Color.Red)
                    {
                        this.panelBackground.BackColor = System.Drawing.Color.FromArgb(214, 60, 0);
                        this.panelBackground.Appearance.BackColor2 = System.Drawing.Color.FromArgb(255, 150, 100);
                        this.lblAlarmCount.ForeColor = System.Drawing.Color.FromArgb(90, 60, 80);
                    }
                    else
                    {
                        this.panelBackground.BackColor = System.Drawing.Color.FromArgb(200, 170, 0);
                        this.panelBackground.Appearance.BackColor2 = System.Drawing.Color.FromArgb(255, 246, 60);
                        this.lblAlarmCount.ForeColor = System.Drawing.Color.FromArgb(90, 90, 80);
                    }
                }
                else
                {
                    this.panelBackground.BackColor = System.Drawing.Color.FromArgb(214, 60, 0);
                    this.panelBackground.Appearance.BackColor2 = System.Drawing.Color.FromArgb(255, 100, 50);
                    this.lblAlarmCount.ForeColor = System.Drawing.Color.FromArgb(90, 60, 80);
                }
            }
            else
            {
                this.picSmiley.Visible = true;
            }

            // This runs on every call, whatever the alarm count, and passes true only in the Red
            // phase.
            this.performanceBarMini.OnceAsecond(flashColor == Color.Red);
        }

        /// <summary>
        /// Fits the count text to the label width by shrinking the font one point at a time from
        /// the original size; for example, with an original size of 20 and text 120 wide in a
        /// 100-wide label, it tries 19, 18 and so on until the measured width is 100 or less.
        /// </summary>
        private void lblAlarmCount_Paint(object sender, PaintEventArgs e)
        {
            if (m_OriginalFontSize < 0) m_OriginalFontSize = lblAlarmCount.Font.Size;

            System.Drawing.Font possibleFont = new Font(lblAlarmCount.Font.Name, m_OriginalFontSize, lblAlarmCount.Font.Style, lblAlarmCount.Font.Unit);
            
            float fontWidth;

            fontWidth = e.Graphics.MeasureString(lblAlarmCount.Text, possibleFont).Width;

            if (fontWidth <= lblAlarmCount.Width)
            {
                // When the text fits at the original size, this restores that size if it was
                // shrunk earlier, for example after the count drops from 1000 to 5; the 0.01 check
                // skips setting an unchanged font.
                if (Math.Abs(m_OriginalFontSize - lblAlarmCount.Font.Size) > 0.01)
                    lblAlarmCount.Font = possibleFont;
            }
            else
            {
                while (fontWidth > lblAlarmCount.Width)
                {
                    possibleFont = new Font(lblAlarmCount.Font.Name, possibleFont.Size - 1, lblAlarmCount.Font.Style, lblAlarmCount.Font.Unit);
                    fontWidth = e.Graphics.MeasureString(lblAlarmCount.Text, possibleFont).Width;
                }
                // Font is assigned only when the fitted size differs, which avoids setting an
                // unchanged font on every paint.
                if (Math.Abs(possibleFont.Size - lblAlarmCount.Font.Size) > 0.01)
                    lblAlarmCount.Font = possibleFont;
            }
        }

        private void Statistics__PropertyChanged(
          object sender,
          PropertyChangedEventArgs e)
        {
            // Any property change, whatever its name, rebuilds the whole bar.
            this.UpdatePerformanceBar();
        }

        private void UpdatePerformanceBar()
        {
            BaseMonitorWpfLibrary.ContainerMonitoringStatistics data = new BaseMonitorWpfLibrary.ContainerMonitoringStatistics();

            // The container flag is set if either special or standard reefer alarms have
            // unacknowledged entries.
            data.AnyUnackedContainerAlarm = this.Statistics_.NoOfUnackedSpecialReeferAlarms > 0 || this.Statistics_.NoOfUnackedStandardReeferAlarms > 0;
            data.AnyUnackedSystemAlarm = this.Statistics_.NoOfUnackedSystemAlarms > 0;
            data.AnyCriticalMasterAlarm = this.m_DanbussBroker.AnyGroupWithNoOnlineMaster;

            // These alarms come from the BaseMonitor singleton, not from Statistics_.
            IBusinessObjectList<Valreren.Framework.Business.Interfaces.IAlarm> lstAlarms = BaseMonitor.Instance.GetAllAlarms();
            bool bPlanningsystemCommunication_InOrder = false;

            // Only alarms in the System group count. The first of the listed alarm numbers
            // ends the scan, and an empty list leaves the flag false.
            foreach (IAlarm alarm in lstAlarms)
            {
                if ((AlarmGroupEnum)alarm.Key.Group.Value != AlarmGroupEnum.System)
                    continue;

                // Danbuss/ InOrder tjekkes som en forbindelse
                if (alarm.Key.AlarmNo == 7 ||
                    alarm.Key.AlarmNo == 3 ||
                    alarm.Key.AlarmNo == 6 ||
                    alarm.Key.AlarmNo == 13)
                {
                    bPlanningsystemCommunication_InOrder = true;
                    break;
                }
            }
            data.AnyCriticalPlanningsystemAlarm = bPlanningsystemCommunication_InOrder;
            
            data.NoOfContainersMissingModem = this.Statistics_.NoOfContainersMissingModem;
            data.NoOfContainersNoController = this.Statistics_.NoOfContainersNoController;
            data.NoOfContainersShouldHaveModem = this.Statistics_.NoOfContainersShouldHaveModem;
            // The container alarm count is the sum of standard and special reefer alarms.
            data.NoOfContainersWithAlarm = this.Statistics_.NoOfStandardReeferAlarms + this.Statistics_.NoOfSpecialReeferAlarms;
            data.NoOfObsoleteContainers = this.Statistics_.NoOfObsoleteContainers;
            data.NoOfPCTmonitoredContainers = this.Statistics_.NoOfPCTmonitoredContainers;
            data.NoOfRDCmonitoredContainers = this.Statistics_.NoOfRDCmonitoredContainers;
            data.NoOfForpoleMonitoredContainers = this.Statistics_.NoOfFourpoleMonitoredContainers;
            data.NoOfSystemItemsWithAlarm = this.Statistics_.NoOfSystemAlarms;
            data.TotalPlanned = this.Statistics_.NoOfPlannedContainers;

            // A new snapshot object is built and passed on each call.
            this.performanceBarMini.Update(data);
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void cmdClose_KeyDown(object sender, KeyEventArgs e)
        {
            // The non-short-circuit | gives the same result as || here: either Escape or Return
            // closes the form.
            if (e.KeyCode == Keys.Escape | e.KeyCode == Keys.Return)
                this.Close();
        }

        /// <summary>
        /// Clearing the binding and removing the handler leaves Statistics_ with no reference to
        /// this closing form.
        /// </summary>
        private void AtAglance_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.lblInspectedID.DataBindings.Clear();
            if (this.Statistics_ != null)
                this.Statistics_.PropertyChanged -= new PropertyChangedEventHandler(this.Statistics__PropertyChanged);
        }

        private void picHeader_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ReleaseCapture(); // http://stackoverflow.com/questions/807438/how-to-move-a-form-without-a-border
                // Only the left button starts a drag: releasing the mouse capture first lets the
                // caption message start the window move.
                SendMessage(Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0); // http://stackoverflow.com/questions/807438/how-to-move-a-form-without-a-border
            }
        }

        private void timerVeryOften_Tick(object sender, EventArgs e)
        {
            // Each timer tick calls the bar's VeryOften, apart from the OnceAsecond call that
            // AlarmFlashInternal makes.
            this.performanceBarMini.VeryOften();
        }
    }
}
