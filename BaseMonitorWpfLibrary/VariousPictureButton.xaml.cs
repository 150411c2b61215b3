/*
 * Draws a small picture-toolbar button whose symbol is picked by a VariousPictureButtonTypes value
 * and reports clicks with that value. Setting ThisButtonsType hides every symbol and then shows
 * the one for the new type, sometimes rotating the shared double-arrow icon. A click raises
 * VariousPictureButtonClicked, then applies whatever type the handlers left in the event args, so
 * a subscriber can switch the button to another type in reply. The mouse handlers show a hand
 * cursor only while someone listens and the button is enabled.
 */
namespace BaseMonitorWpfLibrary
{
    #region System Imports
    using System.Windows.Controls;
    using System.Windows.Input;
    using System;
    using System.ComponentModel;
    #endregion

    public partial class VariousPictureButton :
        UserControl
    {
        /// <summary>
        /// Also decides the cursor: with no subscriber the hover cursor stays unchanged.
        /// </summary>
        public event EventHandler<VariousPictureButtonEventArgs> VariousPictureButtonClicked;

        /// <summary>
        /// Initializes a new instance of the <see cref="VariousPictureButton"/> class.
        /// </summary>
        public VariousPictureButton()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The setter does nothing in the designer or when the value equals the current type.
        /// </summary>
        public VariousPictureButtonTypes ThisButtonsType
        {
            get
            {
                return (m_ThisButtonsType);
            }
            set
            {
                ChangeButtonsType(value);
            }
        }  // ThisButtonsType

        public string ThisButtonsTooltip
        {
            get
            {
                return (theButton.ToolTip.ToString());
            }
            set
            {
                theButton.ToolTip = value;
            }
        }  // ThisButtonsTooltip

        public bool Enabled
        {
            get
            {
                return (theButton.IsEnabled);
            }
            set
            {
                theButton.IsEnabled = value;
            }
        }  // Enabled

        /// <summary>
        /// Gives callers the inner Button for settings this control does not wrap.
        /// </summary>
        public Button TheButton
        {
            get
            {
                return (theButton);
            }
        }  // TheButton

        /// <summary>
        /// Shows exactly one symbol for newType, or throws for a type with no case.
        /// </summary>
        private void ChangeButtonsType(VariousPictureButtonTypes newType)
        {
            // In the designer the field is left unchanged, so the getter keeps returning
            // ClosePicture.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            // The field starts as ClosePicture, so setting ClosePicture on a fresh control leaves
            // the icons in their initial state.
            if (newType != m_ThisButtonsType)
            {
                m_ThisButtonsType = newType;

                // Make all icons invisible
                theText.Visibility = System.Windows.Visibility.Hidden;
                // Reset because only Info sets bold; without it, switching from Info to
                // ClosePicture or ContextHelp would leave a bold X or ?.
                theText.FontWeight = System.Windows.FontWeights.Normal;
                thePrintIcon.Visibility = System.Windows.Visibility.Hidden;
                theMinistatusIcon.Visibility = System.Windows.Visibility.Hidden;
                theOptionsIcon.Visibility = System.Windows.Visibility.Hidden;
                theAckSomeIcon.Visibility = System.Windows.Visibility.Hidden;
                theAckAllIcon.Visibility = System.Windows.Visibility.Hidden;
                theLeftDoubleArrowIcon.Visibility = System.Windows.Visibility.Hidden;
                theResetIcon.Visibility = System.Windows.Visibility.Hidden;

                // Aliases such as Close, HELP or DiskLayout share the value of their main name and
                // land in its case.
                switch (m_ThisButtonsType)
                {
                    case VariousPictureButtonTypes.ClosePicture:
                        theText.Visibility = System.Windows.Visibility.Visible;
                        theText.Text = "X";
                        break;
                    case VariousPictureButtonTypes.Info:
                        theText.Visibility = System.Windows.Visibility.Visible;
                        theText.Text = "i";
                        theText.FontWeight = System.Windows.FontWeights.Bold;
                        break;
                    case VariousPictureButtonTypes.PrintPicture:
                        thePrintIcon.Visibility = System.Windows.Visibility.Visible;
                        break;
                    case VariousPictureButtonTypes.Ministatus:
                        theMinistatusIcon.Visibility = System.Windows.Visibility.Visible;
                        break;
                    case VariousPictureButtonTypes.ContextHelp:
                        theText.Visibility = System.Windows.Visibility.Visible;
                        theText.Text = "?";
                        break;
                    case VariousPictureButtonTypes.PictureOptions:
                        theOptionsIcon.Visibility = System.Windows.Visibility.Visible;
                        break;
                    case VariousPictureButtonTypes.AckSome:
                        theAckSomeIcon.Visibility = System.Windows.Visibility.Visible;
                        break;
                    case VariousPictureButtonTypes.AckAll:
                        theAckAllIcon.Visibility = System.Windows.Visibility.Visible;
                        break;
                    // One left-pointing icon serves all four arrows; only this case clears the
                    // grid's transform, so turning an arrow back to left removes an earlier
                    // rotation.
                    case VariousPictureButtonTypes.LeftDoubleArrow:
                        theLeftDoubleArrowIcon.Visibility = System.Windows.Visibility.Visible;
                        theGrid.LayoutTransform = null;
                        break;
                    case VariousPictureButtonTypes.UpDoubleArrow:
                        theLeftDoubleArrowIcon.Visibility = System.Windows.Visibility.Visible;
                        // Positive angles turn clockwise, so the left arrow turned by 90 degrees
                        // about (7, 7) points up.
                        System.Windows.Media.RotateTransform rotateTransform1 = new System.Windows.Media.RotateTransform(90.0, 7.0, 7.0);
                        theGrid.LayoutTransform = rotateTransform1;
                        break;
                    case VariousPictureButtonTypes.RightDoubleArrow:
                        theLeftDoubleArrowIcon.Visibility = System.Windows.Visibility.Visible;
                        // A half turn makes the left arrow point right.
                        System.Windows.Media.RotateTransform rotateTransform2 = new System.Windows.Media.RotateTransform(180.0, 7.0, 7.0);
                        theGrid.LayoutTransform = rotateTransform2;
                        break;
                    case VariousPictureButtonTypes.DownDoubleArrow:
                        theLeftDoubleArrowIcon.Visibility = System.Windows.Visibility.Visible;
                        // A quarter turn anticlockwise makes the left arrow point down.
                        System.Windows.Media.RotateTransform rotateTransform3 = new System.Windows.Media.RotateTransform(-90.0, 7.0, 7.0);
                        theGrid.LayoutTransform = rotateTransform3;
                        break;
                    case VariousPictureButtonTypes.Reset:
                        theResetIcon.Visibility = System.Windows.Visibility.Visible;
                        break;
                    // Reached by Unknown, MINIMIZE and restore, which have no symbol here; the
                    // field already holds the new type when this throws.
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
            }
        }  // ChangeButtonsType

        /// <summary>
        /// Handlers see the current type and may overwrite it in the args before it is applied
        /// below.
        /// </summary>
        private void theButton_Click(object sender,
            System.Windows.RoutedEventArgs e)
        {
            VariousPictureButtonEventArgs newEventArgs = new VariousPictureButtonEventArgs(m_ThisButtonsType);

            // The args are created before this check, so the type is still reapplied when nobody
            // listens.
            if (this.VariousPictureButtonClicked != null)
                VariousPictureButtonClicked(this, newEventArgs);

            // Normally the same type, which ChangeButtonsType skips; a changed one redraws the
            // button.
            ChangeButtonsType(newEventArgs.ThisButtonsType);
        }

        private void theButton_MouseEnter(object sender,
            MouseEventArgs e)
        {
            // Saved on every entry so leaving restores the cursor that was set before this hover.
            m_OriginalCursor = this.Cursor;

            // Enabled is read from the inner button, so a disabled button keeps the normal cursor.
            if ((VariousPictureButtonClicked != null) &&
                (Enabled))
                this.Cursor = Cursors.Hand;
        }

        private void theButton_MouseLeave(object sender,
            MouseEventArgs e)
        {
            // Null only when the saved cursor was null; this control's Cursor is then left as it
            // is.
            if (m_OriginalCursor != null)
                this.Cursor = m_OriginalCursor;
        }

        /// <summary>
        /// ClosePicture also matches the enum's default value.
        /// </summary>
        private VariousPictureButtonTypes m_ThisButtonsType = VariousPictureButtonTypes.ClosePicture;
        private Cursor m_OriginalCursor = null;         // The cursor that was in use when mouse entered button, so we know what to reset it to when leaving
    }  // VariousPictureButton

    /// <summary>
    /// Carries the clicked button's type to handlers and back again.
    /// </summary>
    public class VariousPictureButtonEventArgs : 
        EventArgs
    {
        /// <summary>
        /// Settable so a handler can choose the type the button turns into after the click.
        /// </summary>
        public VariousPictureButtonTypes ThisButtonsType { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="VariousPictureButtonEventArgs"/> class.
        /// </summary>
        /// <param name="thisButtonsType">Type of the this buttons.</param>
        public VariousPictureButtonEventArgs(VariousPictureButtonTypes thisButtonsType)
        {
            ThisButtonsType = thisButtonsType;
        }
    }  // VariousPictureButtonEventArgs

/// <summary>
/// The first thirteen values have symbols in ChangeButtonsType; the later alias names reuse their
/// values.
/// </summary>
public enum VariousPictureButtonTypes
{
    ClosePicture,
    PrintPicture,
    ContextHelp,
    PictureOptions,
    AckSome,
    AckAll,
    LeftDoubleArrow,
    UpDoubleArrow,
    RightDoubleArrow,
    DownDoubleArrow, 
    Info,
    Reset,
    Ministatus,
    // Buttons the client (BelnoRen) names but this control draws no symbol for.
    Unknown,
    /// <summary>
    /// Like Unknown and restore, this value has no case in ChangeButtonsType, so setting it throws.
    /// </summary>
    MINIMIZE,
    restore,
    // Named so by the client (BelnoRen).
    CLOSE = ClosePicture,
    /// <summary>
    /// Equal to ClosePicture, so a cast or comparison cannot tell these names apart.
    /// </summary>
    Close = ClosePicture,
    PRINT = PrintPicture,
    Print = PrintPicture,
    printPreview = PrintPicture,
    HELP = ContextHelp,
    Help = ContextHelp,
    help = ContextHelp,
    Options = PictureOptions,
    SOMEALARMACK = AckSome,
    AckAlarm = AckSome,
    ALLALARMACK = AckAll,
    AckAllAlarms = AckAll,
    DATAGRIDRESET = Reset,
    // The grids show and hide the picture's reset button under these names: shown on a layout,
    // sort or filter change, hidden when the layout is saved or reset.
    DiskLayout = Reset,
    /// <summary>
    /// Shares the Reset value, so this name shows the reset icon.
    /// </summary>
    ButtonGridFilters = Reset,
    standard_settings = Reset
}
}  // BaseMonitorWpfLibrary
