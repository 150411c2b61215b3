/*
 * A WPF side-panel entry that shows a text label, one of up to four state icons and a small
 * split-screen button, and raises events so its owner can open or place a picture. The label is
 * built by UpdateText from the main text, an optional parenthesised suffix and the change state.
 * The split-screen button's two rectangles, drawn by ChangeButtonState, form a mini map from the
 * mouse-over and picture-open flags plus the static SidePanelControl.ActualSplitScreenSelection.
 * Clicking the grid raises MouseDown for the current split selection, while clicking the small
 * button opens a SplitSelectPopup whose choice is raised as MouseDown instead. The owner drives
 * icon flashing through OnceAsecond and layout orientation through DoRotate.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Valreren.Framework.Utilities;

namespace BaseMonitorWpfLibrary {
	public partial class SidePanelStandardButton : UserControl {

		/// <summary>
		/// Raised by a grid left click with the current global split selection, and by a popup
		/// choice with the chosen region; both carry UniquePictureName and MainText.
		/// </summary>
		public event EventHandler<SidePanelStandardButtonEventArgs> SidePanelStandardButton_MouseDown;
		/// <summary>
		/// Raised on left button up over the border, with empty EventArgs.
		/// </summary>
		public event EventHandler SidePanelStandardButton_MouseUp;
		/// <summary>
		/// Raised with null args on every small-button click, before the popup opens.
		/// </summary>
		public event EventHandler SidePanelStandardButton_MouseClick;
		/// <summary>
		/// The mouse event's own sender is passed on rather than this control, together with
		/// UniquePictureName.
		/// </summary>
		public event EventHandler<MouseOverEventArgs> SidePanelStandardButton_MouseOverChanged;
        
		private PictureIconStates m_ActualPictureIconState = PictureIconStates.Normal;
		private ChangedItemStates m_ChangedItemStates = ChangedItemStates.NotChanged;

		/// <summary>
		/// Flashing phase set by OnceAsecond; picks which of the two flashing icons UpdateIconState
		/// shows.
		/// </summary>
		private bool m_IsRed = false;

		/// <summary>
		/// Each of the four icon fields can be assigned once; a second assignment throws
		/// NotImplementedException.
		/// </summary>
		private UserControl m_NormalStateIcon = null;
		private UserControl m_SteadyStateIcon = null;
		private UserControl m_FlashingStateIconRed = null;
		private UserControl m_FlashingStateIconNonRed = null;
		private String m_MainText = String.Empty;
		/// <summary>
		/// Null or empty means no parenthesised suffix is added to the label.
		/// </summary>
		private String m_TextInParentheses = null;
		/// <summary>
		/// Passed unchanged as the identifier in every event this control raises.
		/// </summary>
		private String m_UniquePictureName = null;
		private bool m_IsSplitScreenButton = true;
		/// <summary>
		/// Only read when the button is hidden: Collapsed frees its layout space, Hidden keeps it.
		/// </summary>
		private bool m_CollapseUnusedSplitScreenButton = false;
		/// <summary>
		/// Set only by DoRotate for permanently visible entries; ChangeButtonState then collapses
		/// the button and UpdateText sizes the text for rotation.
		/// </summary>
		private bool m_IsVertical = false;
		/// <summary>
		/// Mouse-over, picture-open and picture-location flags read by ChangeButtonState to draw
		/// the split-screen button.
		/// </summary>
		private SidePanelStandardButtonState m_SidePanelStandardButtonState = new SidePanelStandardButtonState(false, SplitScreenStates.Full, false);
		/// <summary>
		/// Created on the first small-button click and reused afterwards; EscapeWasPressed closes
		/// it.
		/// </summary>
		private SplitSelectPopup m_SplitSelectPopup = null;
		/// <summary>
		/// Decides whether DoRotate rotates the text or just hides the whole control.
		/// </summary>
		private bool m_IsPermanentVisible = false;
		/// <summary>
		/// Snapshot of the text's horizontal layout, taken before the first vertical rotation so a
		/// later horizontal call can restore it.
		/// </summary>
		private class DoRotateStoredData {
			public Double TheTextWidth;
			public Thickness TheTextMargin;
			public Int32 TheTextColumn;
			public Int32 TheTextRow;
		}
		private DoRotateStoredData m_DoRotateStoredData = null;
		/// <summary>
		/// Captured only on the first mouse enter, so the blue highlight is never saved as the
		/// original brush.
		/// </summary>
		private Brush m_OriginalBrush = null;
		private Cursor m_OriginalCursor = null;

		public SidePanelStandardButton() {
			InitializeComponent();
		}

		/// <summary>
		/// The setter refreshes icon visibility only on a real change.
		/// </summary>
		public PictureIconStates ActualPictureIconState {
			get {
				return m_ActualPictureIconState;
			}
			set {
				if (m_ActualPictureIconState != value) {
					m_ActualPictureIconState = value;
					UpdateIconState();
				}
			}
		}

		/// <summary>
		/// A change rebuilds the label, since the state controls the suffix, the trailing star and
		/// the text colour.
		/// </summary>
		public ChangedItemStates ActualChangedItemStates {
            get {
                return m_ChangedItemStates;
            }
            set {
                if (m_ChangedItemStates != value) {
					m_ChangedItemStates = value;
					UpdateText(false);
                }
            }
        }

		/// <summary>
		/// The first assignment caps the icon at 20 high, places it in column 0, row 1, and sets
		/// its visibility before adding it to the grid, so it never shows in the wrong state. A
		/// null value fails at the MaxHeight line.
		/// </summary>
		public UserControl NormalStateIcon {
			get {
				return m_NormalStateIcon;
			}
			set {
				if (m_NormalStateIcon == null) {
					m_NormalStateIcon = value;
					// Adjust for icon height (if this is the first time for this icon)
					m_NormalStateIcon.MaxHeight = 20;
					// Adjust for icon position
					Grid.SetColumn(m_NormalStateIcon, 0);
					Grid.SetRow(m_NormalStateIcon, 1);
					// Do any icon state updating here if necessary
					UpdateIconState();
					theGrid.Children.Add(m_NormalStateIcon);
				} else {
					throw new NotImplementedException("Icons can't be updated (yet?)");
				}
			}
		}

		/// <summary>
		/// Same one-time placement and visibility setup as NormalStateIcon.
		/// </summary>
		public UserControl SteadyStateIcon {
			get {
				return m_SteadyStateIcon;
			}
			set {
				if (m_SteadyStateIcon == null) {
					m_SteadyStateIcon = value;
					// Adjust for icon height (if this is the first time for this icon)
					m_SteadyStateIcon.MaxHeight = 20;
					// Adjust for icon position
					Grid.SetColumn(m_SteadyStateIcon, 0);
					Grid.SetRow(m_SteadyStateIcon, 1);
					// Do any icon state updating here if necessary
					UpdateIconState();
					theGrid.Children.Add(m_SteadyStateIcon);
				} else {
					throw new NotImplementedException("Icons can't be updated (yet?)");
				}
			}
		}

		/// <summary>
		/// Same one-time setup; this icon is visible only in the Flashing state while the red phase
		/// is on.
		/// </summary>
		public UserControl FlashingStateIconRed {
			get {
				return m_FlashingStateIconRed;
			}
			set {
				if (m_FlashingStateIconRed == null) {
					m_FlashingStateIconRed = value;
					// Adjust for icon height (if this is the first time for this icon)
					m_FlashingStateIconRed.MaxHeight = 20;
					// Adjust for icon position
					Grid.SetColumn(m_FlashingStateIconRed, 0);
					Grid.SetRow(m_FlashingStateIconRed, 1);
					// Do any icon state updating here if necessary
					UpdateIconState();
					theGrid.Children.Add(m_FlashingStateIconRed);
				} else {
					throw new NotImplementedException("Icons can't be updated (yet?)");
				}
			}
		}

		/// <summary>
		/// Same one-time setup; this icon is visible only in the Flashing state while the red phase
		/// is off.
		/// </summary>
		public UserControl FlashingStateIconNonRed {
			get {
				return m_FlashingStateIconNonRed;
			}
			set {
				if (m_FlashingStateIconNonRed == null) {
					m_FlashingStateIconNonRed = value;
					// Adjust for icon height (if this is the first time for this icon)
					m_FlashingStateIconNonRed.MaxHeight = 20;
					// Adjust for icon position
					Grid.SetColumn(m_FlashingStateIconNonRed, 0);
					Grid.SetRow(m_FlashingStateIconNonRed, 1);
					// Do any icon state updating here if necessary
					UpdateIconState();
					theGrid.Children.Add(m_FlashingStateIconNonRed);
				} else {
					throw new NotImplementedException("Icons can't be updated (yet?)");
				}
			}
		}

		/// <summary>
		/// Every set calls UpdateText, which writes to the TextBlock only when the composed label
		/// differs.
		/// </summary>
		public String MainText {
			get {
				return m_MainText;
			}
			set {
				m_MainText = value;
				UpdateText(false);
			}
		}

		public String TextInParentheses {
			get {
				return m_TextInParentheses;
			}
			set {
				m_TextInParentheses = value;
				UpdateText(false);
			}
		}

		/// <summary>
		/// The getter calls ToString on the border's tooltip, so a tooltip must have been set
		/// first.
		/// </summary>
		public String MainTooltip {
			get {
				return theBorder.ToolTip.ToString();
			}
			set {
				theBorder.ToolTip = value;
			}
		}

		/// <summary>
		/// As with MainTooltip, reading requires the button's tooltip to have been set.
		/// </summary>
		public String ButtonTooltip {
			get {
				return theButton.ToolTip.ToString();
			}
			set {
				theButton.ToolTip = value;
			}
		}
		public String UniquePictureName {
			get {
				return m_UniquePictureName;
			}
			set {
				m_UniquePictureName = value;
			}
		}

		/// <summary>
		/// Acts only on a change. Turning it on makes the button visible, but ChangeButtonState may
		/// hide it again right away, for example when the mouse is not over the entry and no
		/// picture is open.
		/// </summary>
		public bool IsSplitScreenButton {
			get {
				return m_IsSplitScreenButton;
			}
			set {
				if (m_IsSplitScreenButton != value) {
					m_IsSplitScreenButton = value;
					if (m_IsSplitScreenButton) {
						theButton.Visibility = Visibility.Visible;
						ChangeButtonState();
					} else {
						if (m_CollapseUnusedSplitScreenButton) {
							theButton.Visibility = Visibility.Collapsed;
						} else {
							theButton.Visibility = Visibility.Hidden;
						}
					}
				}
			}
		}

		/// <summary>
		/// Only takes effect at the next hide, so set it before switching IsSplitScreenButton off.
		/// </summary>
		public bool CollapseUnusedSplitScreenButton {
			get {
				return m_CollapseUnusedSplitScreenButton;
			}
			set {
				m_CollapseUnusedSplitScreenButton = value;
			}
		}

		/// <summary>
		/// Must be set before DoRotate is called, because DoRotate branches on it.
		/// </summary>
		public bool IsPermanentVisible {
			get {
				return m_IsPermanentVisible;
			}
			set {
				m_IsPermanentVisible = value;
			}
		}

		/// <summary>
		/// Redraws the split-screen button only when the open flag or the location actually differs
		/// from the stored state.
		/// </summary>
		public void ChangeWhereIsPictureOpen(bool isOpen, SplitScreenStates where) {
			if (isOpen != m_SidePanelStandardButtonState.IsPictureOpen || where != m_SidePanelStandardButtonState.WhereIsPicture) {
				m_SidePanelStandardButtonState.IsPictureOpen = isOpen;
				m_SidePanelStandardButtonState.WhereIsPicture = where;
				ChangeButtonState();
			}
		}

		public bool CompactHeight {
			get {
				return theButtonRow.MinHeight == 15;
			}
			set {
				if (value) {
                    theButtonRow.MinHeight = 15;
					theGrid.Margin = new Thickness(0);
                } else {
                    theButtonRow.MinHeight = 15;
					theGrid.Margin = new Thickness(0);
				}
			}
		}

		public Brush TextColour {
			get {
				return theText.Foreground;
			}
			set {
				theText.Foreground = value;
			}
		}

		#region 1 second expiry

		/// <summary>
		/// Stores the phase and refreshes the icons; only the two flashing icons depend on it, so
		/// calls that alternate true and false make a Flashing entry blink.
		/// </summary>
		public void OnceAsecond(bool nowRed) {
			m_IsRed = nowRed;
            UpdateIconState();
		}

		/// <summary>
		/// Does nothing before the first small-button click, because the popup does not exist yet.
		/// </summary>
		public void EscapeWasPressed() {
			if (m_SplitSelectPopup != null) {
				m_SplitSelectPopup.IsOpen = false;
			}
		}
		#endregion

		/// <summary>
		/// Permanently visible entries rotate their label to read bottom-to-top in vertical mode;
		/// all other entries are simply collapsed while vertical.
		/// </summary>
		public void DoRotate(bool vertical) {
			if (m_IsPermanentVisible) {
				// Stored before ChangeButtonState and UpdateText run, because both of them read
				// m_IsVertical.
				m_IsVertical = vertical;
				ChangeButtonState();
				ColumnDefinition iconColumn = theGrid.ColumnDefinitions[0];
				ColumnDefinition textColumn = theGrid.ColumnDefinitions[1];
				if (vertical) {
					// Only the first vertical call takes the snapshot, so repeated vertical calls
					// never overwrite the horizontal values with rotated ones.
					if (m_DoRotateStoredData == null) {
						m_DoRotateStoredData = new DoRotateStoredData();
						// Remember original text width
						m_DoRotateStoredData.TheTextWidth = theText.Width;
						// Remember original margin
						m_DoRotateStoredData.TheTextMargin = theText.Margin;
						// Remember grid placement
						m_DoRotateStoredData.TheTextColumn = Grid.GetColumn(theText);
						m_DoRotateStoredData.TheTextRow = Grid.GetRow(theText);
					}
					// Need text length
					UpdateText(true);
					// Change margin so that text is not too high
					theText.Margin = new Thickness(theText.Margin.Left, 6, theText.Margin.Right, 6);
					// Change grid placement so that text is on top
					Grid.SetColumn(theText, 0);
					Grid.SetRow(theText, 0);
					// Rotate in place
					RotateTransform rt = new RotateTransform(-90, theText.ActualWidth / 2, 10);
					// A LayoutTransform makes layout reserve the rotated bounds, so the grid
					// allocates height for the vertical text.
					theText.LayoutTransform = rt;
				} else {
					// Restore original values (if we have any stored away)
					if (m_DoRotateStoredData != null) {
						theText.Width = m_DoRotateStoredData.TheTextWidth;
						theText.Margin = m_DoRotateStoredData.TheTextMargin;
						Grid.SetColumn(theText, m_DoRotateStoredData.TheTextColumn);
						Grid.SetRow(theText, m_DoRotateStoredData.TheTextRow);
					}
					// Reset rotation
					theText.LayoutTransform = null;
				}
			} else {
				// Collapsed rather than Hidden, so a vertical panel leaves no gap for this entry.
				if (vertical) {
					this.Visibility = Visibility.Collapsed;
				} else {
					this.Visibility = Visibility.Visible;
				}
			}
		}

		/// <summary>
		/// Fixes the icon column at 26 wide, then shows at most one assigned icon. For example,
		/// Flashing with m_IsRed true shows only the red icon, and the next call with false swaps
		/// it for the non-red one. A state whose icon was never assigned shows no icon.
		/// </summary>
		private void UpdateIconState() {
			IconColumn.Width = new GridLength(26);
			if (m_NormalStateIcon != null) {
				if (m_ActualPictureIconState == PictureIconStates.Normal) {
					m_NormalStateIcon.Visibility = Visibility.Visible;
				} else {
					m_NormalStateIcon.Visibility = Visibility.Collapsed;
				}
			}
			if (m_SteadyStateIcon != null) {
				if (m_ActualPictureIconState == PictureIconStates.Steady) {
					m_SteadyStateIcon.Visibility = Visibility.Visible;
				} else {
					m_SteadyStateIcon.Visibility = Visibility.Collapsed;
				}
			}
			if (m_FlashingStateIconRed != null) {
				if (m_ActualPictureIconState == PictureIconStates.Flashing && m_IsRed) {
					m_FlashingStateIconRed.Visibility = Visibility.Visible;
				} else {
					m_FlashingStateIconRed.Visibility = Visibility.Collapsed;
				}
			}
			if (m_FlashingStateIconNonRed != null) {
				if (m_ActualPictureIconState == PictureIconStates.Flashing && !m_IsRed) {
					m_FlashingStateIconNonRed.Visibility = Visibility.Visible;
				} else {
					m_FlashingStateIconNonRed.Visibility = Visibility.Collapsed;
				}
			}
		}

        /// <summary>
        /// Composes the label. With MainText "Pump" and suffix "3": NotChanged gives "Pump (3)" in
        /// white, ChangedNoNumber gives "Pump *" in orange, and any other state gives "Pump (3) *"
        /// in orange. Colours set here replace any TextColour value. Exceptions are logged and not
        /// rethrown.
        /// </summary>
        private void UpdateText(bool changeToVertical) {
            try {
                String newText = m_MainText;
                if (m_TextInParentheses != null && !m_TextInParentheses.Equals(String.Empty) && m_ChangedItemStates != ChangedItemStates.ChangedNoNumber) {
                    newText = newText + " (" + m_TextInParentheses + ")";
                }
                if (m_ChangedItemStates == ChangedItemStates.NotChanged) {
                    theText.Foreground = new SolidColorBrush(Colors.White);
				} else {
                    newText = newText + " *";
                    theText.Foreground = new SolidColorBrush(Colors.Orange);
                }
				// Skips the write when nothing changed, unless DoRotate forces a re-measure.
				if (!theText.Text.Equals(newText) || changeToVertical) {
                    theText.Text = newText;
                    if (m_IsVertical) {
                        // Need to measure the text
                        TextBlock theTB = new TextBlock();
                        theTB.Text = newText;
                        theTB.Measure(new System.Windows.Size(Double.PositiveInfinity, Double.PositiveInfinity));
                        // Ensure that the column is the right width to hold the text (+ some extra at the end)
                        if (theText.Width.Equals(Double.NaN) || theText.ActualWidth < theTB.DesiredSize.Width + 20) {
                            theText.Width = theTB.DesiredSize.Width + 20;
                        }
                    }
                }
            } catch (Exception e) {
                TextLog.WriteErrorLog("SidePanelStandardButton.UpdateText caused exception: " + e.Message);
            }
        }
		    
        /// <summary>
        /// The small button is a 23 by 15 map. Blue (12,74,205) marks a half, greyish (200,190,190)
        /// marks where the picture is open, and alpha 0 leaves a half transparent.
        /// </summary>
        private void ChangeButtonState() {
			// Vertical mode always collapses the button; a non-split-screen entry follows the
			// collapse flag.
			if (!(IsSplitScreenButton && !m_IsVertical)) {
				if (m_IsVertical) {
					theButton.Visibility = Visibility.Collapsed;
				} else {
					if (m_CollapseUnusedSplitScreenButton) {
						theButton.Visibility = Visibility.Collapsed;
					} else {
						theButton.Visibility = Visibility.Hidden;
					}
				}
			} else {
				// Without mouse-over and with no open picture, the button is hidden but keeps its
				// space.
				if (!m_SidePanelStandardButtonState.IsMouseOver && !m_SidePanelStandardButtonState.IsPictureOpen) {
					theButton.Visibility = Visibility.Hidden;
				} else {
					theButton.Visibility = Visibility.Visible;
					// Enabled only under the mouse, and only when the picture is closed or open in
					// a half, so a picture already open full screen cannot be split from here.
					if (m_SidePanelStandardButtonState.IsMouseOver && (!m_SidePanelStandardButtonState.IsPictureOpen || m_SidePanelStandardButtonState.WhereIsPicture != SplitScreenStates.Full)) {
						theButton.IsEnabled = true;
					} else {
						theButton.IsEnabled = false;
					}
					// While the picture is closed, the map shows the global split selection in
					// blue, with the left rectangle filling the whole area for Full.
					if (!m_SidePanelStandardButtonState.IsPictureOpen) {
						if (SidePanelControl.ActualSplitScreenSelection == SplitScreenStates.Full) {
							theRightRectangle.Visibility = Visibility.Hidden;
							theLeftRectangle.Width = 23;
							theLeftRectangle.Height = 15;
							theLeftRectangle.Fill = new SolidColorBrush(Color.FromRgb(12, 74, 205));
						} else {
							theRightRectangle.Visibility = Visibility.Visible;
							// Horizontal splits stack the rectangles: the left one becomes the top
							// half and the right one is moved to (0, 7.5).
							if (SidePanelControl.ActualSplitScreenSelection == SplitScreenStates.HorizontalTop || SidePanelControl.ActualSplitScreenSelection == SplitScreenStates.HorizontalBottom) {
								theLeftRectangle.Width = 23;
								theLeftRectangle.Height = 7.5;
								theRightRectangle.Width = 23;
								theRightRectangle.Height = 7.5;
								Canvas.SetLeft(theRightRectangle, 0);
								Canvas.SetTop(theRightRectangle, 7.5);
								if (SidePanelControl.ActualSplitScreenSelection == SplitScreenStates.HorizontalTop) {
									theLeftRectangle.Fill = new SolidColorBrush(Color.FromRgb(12, 74, 205));
									theRightRectangle.Fill = new SolidColorBrush(Color.FromArgb(0, 255, 255, 255));
								} else {
									theRightRectangle.Fill = new SolidColorBrush(Color.FromRgb(12, 74, 205));
									theLeftRectangle.Fill = new SolidColorBrush(Color.FromArgb(0, 255, 255, 255));
								}
							} else {
								// Vertical splits place the rectangles side by side, each 11.5
								// wide, with the right one at x 11.5.
								theLeftRectangle.Width = 11.5;
								theLeftRectangle.Height = 15;
								theRightRectangle.Width = 11.5;
								theRightRectangle.Height = 15;
								Canvas.SetLeft(theRightRectangle, 11.5);
								Canvas.SetTop(theRightRectangle, 0);
								if (SidePanelControl.ActualSplitScreenSelection == SplitScreenStates.VerticalLeft) {
									theLeftRectangle.Fill = new SolidColorBrush(Color.FromRgb(12, 74, 205));
									theRightRectangle.Fill = new SolidColorBrush(Color.FromArgb(0, 255, 255, 255));
								} else {
									theRightRectangle.Fill = new SolidColorBrush(Color.FromRgb(12, 74, 205));
									theLeftRectangle.Fill = new SolidColorBrush(Color.FromArgb(0, 255, 255, 255));
								}
							}
						}
					} else {
						// While open, the picture's half is grey. The other half is blue unless
						// the global selection is that same half, in which case it is transparent.
						// For example, a picture at HorizontalTop with the selection Full gives a
						// grey top and a blue bottom.
						if (m_SidePanelStandardButtonState.WhereIsPicture == SplitScreenStates.Full) {
							theRightRectangle.Visibility = Visibility.Hidden;
							theLeftRectangle.Width = 23;
							theLeftRectangle.Height = 15;
							theLeftRectangle.Fill = new SolidColorBrush(Color.FromRgb(200, 190, 190));
						} else {
							theRightRectangle.Visibility = Visibility.Visible;
							if (m_SidePanelStandardButtonState.WhereIsPicture == SplitScreenStates.HorizontalTop || m_SidePanelStandardButtonState.WhereIsPicture == SplitScreenStates.HorizontalBottom) {
								theLeftRectangle.Width = 23;
								theLeftRectangle.Height = 7.5;
								theRightRectangle.Width = 23;
								theRightRectangle.Height = 7.5;
								Canvas.SetLeft(theRightRectangle, 0);
								Canvas.SetTop(theRightRectangle, 7.5);
								if (m_SidePanelStandardButtonState.WhereIsPicture == SplitScreenStates.HorizontalTop) {
									theLeftRectangle.Fill = new SolidColorBrush(Color.FromRgb(200, 190, 190));
									if (SidePanelControl.ActualSplitScreenSelection == SplitScreenStates.HorizontalTop) {
										theRightRectangle.Fill = new SolidColorBrush(Color.FromArgb(0, 255, 255, 255));
									} else {
										theRightRectangle.Fill = new SolidColorBrush(Color.FromRgb(12, 74, 205));
									}
								} else {
									theRightRectangle.Fill = new SolidColorBrush(Color.FromRgb(200, 190, 190));
									if (SidePanelControl.ActualSplitScreenSelection == SplitScreenStates.HorizontalBottom) {
										theLeftRectangle.Fill = new SolidColorBrush(Color.FromArgb(0, 255, 255, 255));
									} else {
										theLeftRectangle.Fill = new SolidColorBrush(Color.FromRgb(12, 74, 205));
									}
								}
							} else {
								theLeftRectangle.Width = 11.5;
								theLeftRectangle.Height = 15;
								theRightRectangle.Width = 11.5;
								theRightRectangle.Height = 15;
								Canvas.SetLeft(theRightRectangle, 11.5);
								Canvas.SetTop(theRightRectangle, 0);
								if (m_SidePanelStandardButtonState.WhereIsPicture == SplitScreenStates.VerticalLeft) {
									theLeftRectangle.Fill = new SolidColorBrush(Color.FromRgb(200, 190, 190));
									if (SidePanelControl.ActualSplitScreenSelection == SplitScreenStates.VerticalLeft) {
										theRightRectangle.Fill = new SolidColorBrush(Color.FromArgb(0, 255, 255, 255));
									} else {
										theRightRectangle.Fill = new SolidColorBrush(Color.FromRgb(12, 74, 205));
									}
								} else {
									theRightRectangle.Fill = new SolidColorBrush(Color.FromRgb(200, 190, 190));
									if (SidePanelControl.ActualSplitScreenSelection == SplitScreenStates.VerticalRight) {
										theLeftRectangle.Fill = new SolidColorBrush(Color.FromArgb(0, 255, 255, 255));
									} else {
										theLeftRectangle.Fill = new SolidColorBrush(Color.FromRgb(12, 74, 205));
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Marks the Click handled so enclosing elements do not react to it as well.
		/// </summary>
		private void theButton_Click(object sender, RoutedEventArgs e) {
            if (SidePanelStandardButton_MouseClick != null) {
                SidePanelStandardButton_MouseClick(this, null);
            }
            if (m_SplitSelectPopup == null) {
                m_SplitSelectPopup = new SplitSelectPopup();
                m_SplitSelectPopup.SplitScreenSelectionEvent += new EventHandler<SplitScreenSelectionEventArgs>(m_SplitSelectPopup_SplitScreenSelectionEvent);
                // The popup opens at the mouse position, and StaysOpen false lets a click outside
                // close it.
                m_SplitSelectPopup.Placement = System.Windows.Controls.Primitives.PlacementMode.Mouse;
			}
            m_SplitSelectPopup.IsOpen = true;
			m_SplitSelectPopup.StaysOpen = false;
            e.Handled = true;
        }

		/// <summary>
		/// NoSplit choices are ignored, and nothing is raised without MouseDown subscribers. Popup
		/// values not listed in the switch fall back to Full.
		/// </summary>
		void m_SplitSelectPopup_SplitScreenSelectionEvent(object sender, SplitScreenSelectionEventArgs e) {
			if (e.SplitScreenSelection != SplitScreenSelections.NoSplit && SidePanelStandardButton_MouseDown != null) {
				SplitScreenStates where = SplitScreenStates.Full;
				switch (e.SplitScreenSelection) {
					case SplitScreenSelections.HorizontalTop:
						where = SplitScreenStates.HorizontalTop;
						break;
					case SplitScreenSelections.HorizontalBottom:
						where = SplitScreenStates.HorizontalBottom;
						break;
					case SplitScreenSelections.VerticalLeft:
						where = SplitScreenStates.VerticalLeft;
						break;
					case SplitScreenSelections.VerticalRight:
						where = SplitScreenStates.VerticalRight;
						break;
				}
				SidePanelStandardButton_MouseDown(this, new SidePanelStandardButtonEventArgs(where, m_UniquePictureName, m_MainText));
			}
		}
                
		/// <summary>
		/// Besides raising the event, this highlights the border blue and redraws the small button
		/// for the mouse-over state. It shows a hand cursor only when a MouseDown subscriber
		/// exists, meaning a click will do something.
		/// </summary>
		private void theGrid_MouseEnter(object sender, MouseEventArgs e) {
            if (SidePanelStandardButton_MouseOverChanged != null) {
                SidePanelStandardButton_MouseOverChanged(sender, new MouseOverEventArgs(MouseOverStates.Entered, m_UniquePictureName));
			}
			m_SidePanelStandardButtonState.IsMouseOver = true;
			if (m_OriginalBrush == null) {
				m_OriginalBrush = theBorder.BorderBrush;
			}
			theBorder.BorderBrush = new SolidColorBrush(Color.FromRgb(12, 74, 205));
			ChangeButtonState();
			// If mouse is over the hot area, then change the cursor
			// Remembering the current cursor
			m_OriginalCursor = this.Cursor;
			if (SidePanelStandardButton_MouseDown != null) {
				this.Cursor = Cursors.Hand;
			}
        }
                
		/// <summary>
		/// Reverses the enter handler: clears the mouse-over flag, restores the border brush and
		/// cursor, and redraws the small button.
		/// </summary>
		private void theGrid_MouseLeave(object sender, MouseEventArgs e) {
            if (SidePanelStandardButton_MouseOverChanged != null) {
                SidePanelStandardButton_MouseOverChanged(sender, new MouseOverEventArgs(MouseOverStates.Left, m_UniquePictureName));
            }
			m_SidePanelStandardButtonState.IsMouseOver = false;
            theBorder.BorderBrush = m_OriginalBrush;
			ChangeButtonState();
			if (m_OriginalCursor != null) {
				this.Cursor = m_OriginalCursor;
			}
		}

		/// <summary>
		/// Uses the current global split selection as the target region, unlike the popup path,
		/// which uses the region the user picked.
		/// </summary>
		private void theGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
			if (SidePanelStandardButton_MouseDown != null) {
				SidePanelStandardButton_MouseDown(this, new SidePanelStandardButtonEventArgs(SidePanelControl.ActualSplitScreenSelection, m_UniquePictureName, m_MainText));
			}
			// Set handled to true so that we (this border) (and the co-located border) will not get this event
            e.Handled = true;
		}

		private void theBorder_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            if (SidePanelStandardButton_MouseUp != null) {
                SidePanelStandardButton_MouseUp(this, new EventArgs());
            }
            // Set handled to true so that we (this border) (and the co-located border) will not get this event
            e.Handled = true;
		}

	}
}
