/*
 * Shows a clickable warning banner whose look follows the WarningType level. The setter repaints
 * four gradient stops, the label and the outline path, and for Warning and Alarm it starts a
 * looping color ripple across the stops. DialogData holds the texts behind the warning: setting it
 * rebuilds the tooltip, and a left click hands that same object to OpenLimitationDialog
 * subscribers. The setter shares the shade fields with the animation code, so it must assign them
 * before calling StartAnimation, which reads them as the ripple's range. The gradient stops are
 * registered by name once, on the first start, so the storyboards can target them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Animation;
using System.Windows.Input;

namespace BaseMonitorWpfLibrary
{
    public partial class TopPanelWarningControl : UserControl
    {
        /// <summary>
        /// Raised from a left click only while a warning level is active and DialogData is set; the
        /// argument is the stored DialogData reference itself.
        /// </summary>
        public event EventHandler<OpenLimitationDialogEventArgs> OpenLimitationDialog;

        public enum WarningTypes
        {
            NoWarning,
            Prewarning,
            Warning,
            Alarm
        }

        #region Animations
        /// <summary>
        /// Guards the one-time RegisterName calls in ControlAnimation, because registering the same
        /// name twice in this name scope throws.
        /// </summary>
        private bool m_FirstTime = true;
        /// <summary>
        /// Start and end colors of the ripple; the Warning and Alarm branches overwrite them before
        /// StartAnimation reads them as From and To.
        /// </summary>
        private Color m_DarkestColor = Color.FromRgb(0x08, 0x33, 0X8f);
        private Color m_MediumColor = Color.FromRgb(0x08, 0x33, 0X8f);
        private Color m_LightestColor = Color.FromRgb(0x08, 0x33, 0X8f);
        /// <summary>
        /// Rebuilt on every start, and only the latest set is kept, so StopAnimation stops the
        /// storyboards that were begun most recently.
        /// </summary>
        private ColorAnimation m_colAni1, m_colAni2, m_colAni3, m_colAni4;
        private Storyboard m_colAniSB1, m_colAniSB2, m_colAniSB3, m_colAniSB4;


        #endregion

        /// <summary>
        /// Starts at NoWarning, so assigning NoWarning first changes nothing, because the setter
        /// only acts when the value changes.
        /// </summary>
        private WarningTypes m_WarningType = WarningTypes.NoWarning;
        /// <summary>
        /// Stays null until DialogData is assigned, and while it is null, clicks raise no event.
        /// </summary>
        private OpenLimitationDialogEventArgs m_DialogData = null;

        public TopPanelWarningControl()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Passes straight through to the label. Switching to NoWarning clears it, so callers set
        /// the text again after raising the level.
        /// </summary>
        public string VeryShortWarningText
        {
            get
            {
                return lblWarningText.Text;
            }
            set
            {
                lblWarningText.Text = value;
            }
        }

        public WarningTypes WarningType
        {
            get
            {
                return m_WarningType;
            }
            set
            {
                // Skipping same-value assignments keeps a running ripple from being rebuilt and
                // restarted when, for example, Alarm is assigned on every poll.
                if (m_WarningType != value)
                {
                    m_WarningType = value;
                    if (m_WarningType == WarningTypes.Prewarning)
                    {
                        // The ripple is stopped first so the stops show the static colors assigned
                        // below rather than animated values.
                        StopAnimation();
                        theControl.Visibility = Visibility.Visible;
                        GradientColor1.Color = Color.FromRgb(0x08, 0x33, 0X8f);
                        GradientColor2.Color = Color.FromRgb(0x08, 0x33, 0X8f);
                        GradientColor3.Color = Color.FromRgb(0x08, 0x33, 0X8f);
                        GradientColor4.Color = Color.FromRgb(0x08, 0x33, 0X8f);
                        lblWarningText.Foreground = new SolidColorBrush(Colors.White);
                        thePath.StrokeThickness = 1;
                        // The outline shares the label's white brush and is drawn at 1 pixel.
                        thePath.Stroke = lblWarningText.Foreground;
                    }
                    else if (m_WarningType == WarningTypes.Warning)
                    {
                        theControl.Visibility = Visibility.Visible;
                        // The shades must be stored before StartAnimation runs, because it uses
                        // the darkest and lightest shades as each animation's From and To.
                        m_DarkestColor = Color.FromRgb(0xe9, 0xb5, 0x3);
                        m_MediumColor = Color.FromRgb(0xfc, 0xc9, 0x17);
                        m_LightestColor = Color.FromRgb(0xfe, 0xe4, 0x8b);
                        // Every stop starts at the darkest shade, which matches each animation's
                        // From. Stops whose storyboard begin is still delayed therefore show no
                        // jump when they begin.
                        GradientColor1.Color = m_DarkestColor;
                        GradientColor2.Color = m_DarkestColor;
                        GradientColor3.Color = m_DarkestColor;
                        GradientColor4.Color = m_DarkestColor;
                        StartAnimation();
                        lblWarningText.Foreground = new SolidColorBrush(Colors.Black);
                        thePath.StrokeThickness = 2;
                        thePath.Stroke = new SolidColorBrush(Color.FromRgb(0xde, 0x3b, 0x21));
                    }
                    else if (m_WarningType == WarningTypes.Alarm)
                    {
                        theControl.Visibility = Visibility.Visible;
                        // Follows the same sequence as Warning with a different shade range; a
                        // 3-pixel outline and yellow text set this level apart.
                        m_DarkestColor = Color.FromRgb(0xb4, 0x32, 0x1b);
                        m_MediumColor = Color.FromRgb(0xde, 0x3b, 0x21);
                        m_LightestColor = Color.FromRgb(0xe8, 0x73, 0x5e);
                        GradientColor1.Color = m_DarkestColor;
                        GradientColor2.Color = m_DarkestColor;
                        GradientColor3.Color = m_DarkestColor;
                        GradientColor4.Color = m_DarkestColor;
                        StartAnimation();
                        lblWarningText.Foreground = new SolidColorBrush(Colors.Yellow);
                        thePath.StrokeThickness = 3;
                        thePath.Stroke = lblWarningText.Foreground;
                    }
                    else
                    {
                        // Stops the ripple, clears the text and hides the control. Hidden keeps
                        // the control's layout space, unlike Collapsed, so surrounding elements do
                        // not shift.
                        StopAnimation();
                        GradientColor1.Color = Color.FromRgb((byte)0x05, (byte)0x22, (byte)0x5C);
                        GradientColor2.Color = Color.FromRgb((byte)0x05, (byte)0x22, (byte)0x5C);
                        GradientColor3.Color = Color.FromRgb((byte)0x05, (byte)0x22, (byte)0x5C);
                        GradientColor4.Color = Color.FromRgb((byte)0x05, (byte)0x22, (byte)0x5C);
                        lblWarningText.Text = string.Empty;
                        thePath.StrokeThickness = 0;
                        theControl.Visibility = Visibility.Hidden;
                    }
                }
            }
        }

        /// <summary>
        /// Expects a non-null value, because the setter rebuilds the tooltip at once and SetTooltip
        /// reads the object's fields directly.
        /// </summary>
        public OpenLimitationDialogEventArgs DialogData
        {
            get
            {
                return m_DialogData;
            }
            set
            {
                m_DialogData = value;
                SetTooltip();
            }
        }

        /// <summary>
        /// Builds a 170-wide tooltip with three rows: a bold wrapped caption, a thin separator
        /// line, then the wrapped description. Only WarningCaption and WarningDescription are
        /// shown; the icon and the other texts do not appear here.
        /// </summary>
        private void SetTooltip()
        {
            Grid theShape = new Grid();
            theShape.Width = 170;
            RowDefinition rd;
            rd = new RowDefinition();
            theShape.RowDefinitions.Add(rd);
            rd = new RowDefinition();
            theShape.RowDefinitions.Add(rd);
            rd = new RowDefinition();
            theShape.RowDefinitions.Add(rd);


            TextBlock tb2 = new TextBlock();
            tb2.FontWeight = FontWeights.Bold;
            tb2.TextWrapping = TextWrapping.Wrap;
            tb2.Text = m_DialogData.WarningCaption;
            tb2.Margin = new Thickness(3, 0, 0, 0);
            Grid.SetRow(tb2, 0);
            theShape.Children.Add(tb2);

            Line li = new Line();
            li.Stroke = new SolidColorBrush(Colors.Black);
            li.StrokeThickness = 0.5;
            li.X1 = 0;
            // The line runs from 0 to 168, which is two units short of the grid width.
            li.X2 = theShape.Width - 2;
            li.Y1 = 0;
            li.Y2 = li.Y1;
            li.Margin = new Thickness(3);
            Grid.SetRow(li, 1);
            theShape.Children.Add(li);

            TextBlock tb4 = new TextBlock();
            tb4.TextWrapping = TextWrapping.Wrap;

            tb4.Text = m_DialogData.WarningDescription;
            Grid.SetRow(tb4, 2);
            tb4.Margin = new Thickness(3, 0, 0, 0);
            theShape.Children.Add(tb4);
            
            theShape.Background = new SolidColorBrush(Colors.LightYellow);

            // Replaces any earlier tooltip, so only the texts from the latest DialogData
            // assignment are shown.
            theControl.ToolTip=theShape;

        }

        #region Animations

        private void StartAnimation()
        {
            ControlAnimation(true);
        }

        private void StopAnimation()
        {
            ControlAnimation(false);
        }

        /// <summary>
        /// When start is true, it builds four fresh storyboards, one per gradient stop. When start
        /// is false, it stops the storyboards built last, and does nothing if none were ever built.
        /// </summary>
        private void ControlAnimation(bool start)
        {
            // The storyboards locate their targets by these names within this control, which is
            // why the stops are registered before any storyboard begins.
            if (m_FirstTime && start)
            { //generate the storyboard animation when controller starts but only once.
              //First, needs to name these elements to make it think we have the right number 
              //of gradient stops.  We will animate the gradient stop colors.
                this.RegisterName("GradStop1", GradientColor1);
                this.RegisterName("GradStop2", GradientColor2);
                this.RegisterName("GradStop3", GradientColor3);
                this.RegisterName("GradStop4", GradientColor4);
            }
            if (start)
            {
                m_colAni1 = new ColorAnimation();
                m_colAni2 = new ColorAnimation();
                m_colAni3 = new ColorAnimation();
                m_colAni4 = new ColorAnimation();
                m_colAniSB1 = new Storyboard();
                m_colAniSB2 = new Storyboard();
                m_colAniSB3 = new Storyboard();
                m_colAniSB4 = new Storyboard();

                // Each stop fades from darkest to lightest in 2 s and back in 2 s through
                // AutoReverse, repeating forever, which gives a 4 s cycle per stop.
                m_colAni1.Duration = new System.Windows.Duration(TimeSpan.FromSeconds(2));
                m_colAni2.Duration = new System.Windows.Duration(TimeSpan.FromSeconds(2));
                m_colAni3.Duration = new System.Windows.Duration(TimeSpan.FromSeconds(2));
                m_colAni4.Duration = new System.Windows.Duration(TimeSpan.FromSeconds(2));
                
                m_colAni1.AutoReverse = true;
                m_colAni2.AutoReverse = true;
                m_colAni3.AutoReverse = true;
                m_colAni4.AutoReverse = true;
                
                m_colAni1.RepeatBehavior = RepeatBehavior.Forever;
                m_colAni2.RepeatBehavior = RepeatBehavior.Forever;
                m_colAni3.RepeatBehavior = RepeatBehavior.Forever;
                m_colAni4.RepeatBehavior = RepeatBehavior.Forever;

                //the next 8 lines target each of the four colors in the gradient 
                Storyboard.SetTargetName(m_colAni1, "GradStop1");
                Storyboard.SetTargetProperty(m_colAni1, new PropertyPath(GradientStop.ColorProperty));

                Storyboard.SetTargetName(m_colAni2, "GradStop2");
                Storyboard.SetTargetProperty(m_colAni2, new PropertyPath(GradientStop.ColorProperty));

                Storyboard.SetTargetName(m_colAni3, "GradStop3");
                Storyboard.SetTargetProperty(m_colAni3, new PropertyPath(GradientStop.ColorProperty));

                Storyboard.SetTargetName(m_colAni4, "GradStop4");
                Storyboard.SetTargetProperty(m_colAni4, new PropertyPath(GradientStop.ColorProperty));

                m_colAniSB1.Children.Add(m_colAni1);
                m_colAniSB2.Children.Add(m_colAni2);
                m_colAniSB3.Children.Add(m_colAni3);
                m_colAniSB4.Children.Add(m_colAni4);

                // The storyboards start at offsets of 0, 500, 1000 and 1500 ms, so the stops
                // brighten one after another and the color ripples along the gradient. For
                // example, at 1.5 s the first stop is three quarters of the way to lightest while
                // the fourth is just starting.
                m_colAniSB2.BeginTime = TimeSpan.FromMilliseconds(500);
                m_colAniSB3.BeginTime = TimeSpan.FromMilliseconds(1000);
                m_colAniSB4.BeginTime = TimeSpan.FromMilliseconds(1500);

                //the From and To provides the range of colors that will be used in animation
                m_colAni1.From = m_DarkestColor;
                m_colAni1.To = m_LightestColor;
                // Passing true makes the storyboard controllable, which the later Stop(this) calls
                // require.
                m_colAniSB1.Begin(this, true);

                m_colAni2.From = m_DarkestColor;
                m_colAni2.To = m_LightestColor;
                m_colAniSB2.Begin(this, true);

                m_colAni3.From = m_DarkestColor;
                m_colAni3.To = m_LightestColor;
                m_colAniSB3.Begin(this, true);

                m_colAni4.From = m_DarkestColor;
                m_colAni4.To = m_LightestColor;
                m_colAniSB4.Begin(this, true);

                // Only a start clears this flag, so stops issued before the first start never
                // register names.
                m_FirstTime = false;
            }
            else if (m_colAniSB1 != null)
            {
                // Stopping removes the animated values, so each stop falls back to the color last
                // assigned to it directly.
                m_colAniSB1.Stop(this);
                m_colAniSB2.Stop(this);
                m_colAniSB3.Stop(this);
                m_colAniSB4.Stop(this);
            }
        }

        #endregion

        public void TwiceAsecond() { }

        
        /// <summary>
        /// Warning irrelevant of the current warning text will raise an event to an containing page/dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The click is ignored unless all three hold: an active warning level, at least one
            // subscriber, and dialog data.
            if ((m_WarningType != WarningTypes.NoWarning) && (OpenLimitationDialog != null) && (m_DialogData!=null))
                OpenLimitationDialog(this,m_DialogData);

        }


    }


}
