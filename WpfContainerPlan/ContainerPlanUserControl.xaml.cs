/*
 * Builds a tabbed WPF view of a container plan, with one tab per overview, and keeps static state
 * that all live instances share: the alarm list, the container action handler, the terminal flag
 * and a registry of instances. Each tab's content element maps to its OverviewCanvas, so a tab
 * change can find the active overview, which mouse zooming and selection then work on. A container
 * selection raised elsewhere is mirrored by highlighting the matching location rectangles. Alarm
 * flashing and the statistics file walk every registered instance. CleanUp must run to unregister
 * an instance, and the last instance to clean up also releases the shared state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using System.IO;
using System.Timers;
using System.Diagnostics;
using ContainerPlanModel;
using Valreren.Graphics;
using Valreren.Framework.Business;
using Valreren.Framework.Business.Interfaces;

namespace WpfContainerPlan
{
	public partial class ContainerPlanUserControl : UserControl, IDisposable
	{
		/// <summary>
		/// Raised by the two zoom methods: it carries the selected item's name on zooming into a
		/// slice and an empty string on returning to the full overview.
		/// </summary>
		public event EventHandler<OverviewZoomedEventArgs> OverviewCaptionAdditionChanged;
		
		#region Member Variables
		/// <summary>
		/// Handed to every OverviewCanvas built in RenderContainerPlan, so all overviews of this
		/// control draw with the same shadow and edge settings.
		/// </summary>
		public DrawingOptions currentDrawingOptions = new DrawingOptions()
		{
			shadow = new Shadow(){ type = ShadowType.None, color=Color.FromArgb(255,80,80,80) },
			edgesMode = EdgesDrawingMode.Smooth
		};
		
		/// <summary>
		/// Points to the most recently constructed control; CleanUp does not reset it.
		/// </summary>
		public static ContainerPlanUserControl Instance = null;
		
		private OverviewCanvas currentOverview = null;
		/// <summary>
		/// Keyed by each tab's content element, which is how tabControl_SelectionChanged maps the
		/// selected TabItem back to its OverviewCanvas.
		/// </summary>
		private IDictionary<UIElement, OverviewCanvas> overviewCanvasDictionary = new Dictionary<UIElement, OverviewCanvas>();
		/// <summary>
		/// Passed to each OverviewCanvas at render time, so it holds the rectangles of every
		/// overview in this control; this class only reads it and clears it in CleanUp.
		/// </summary>
		private List<LocationRectangleBase> m_All_LocationRectangles = new List<LocationRectangleBase>();
		/// <summary>
		/// Static, so each new control replaces the handler, alarm list and terminal flag for all
		/// controls; the handler and alarm list are set to null only when the last registered
		/// instance cleans up.
		/// </summary>
		public static IContainerActionHandler m_ContainerActionHandler = null;
		
		private ContainerPlan m_Plan;
		public static Valreren.Framework.Business.Interfaces.IBusinessObjectList m_AlarmList;
		public static  bool m_IsTerminal;
		
		// Needed for the flashing of locations with an alarm
		private static List<ContainerPlanUserControl> m_AllInstances = new List<ContainerPlanUserControl>();
		private static System.Timers.Timer m_FlashTimer = null;
		/// <summary>
		/// Current flash phase, set by AlarmFlashNow before the rectangles are told to redraw.
		/// </summary>
		public static bool FlipFlop = false;
		
		/// <summary>
		/// Makes CleanUp run its body at most once per instance.
		/// </summary>
		private bool CleanedUp = false;
		#endregion
		
		#region Constructor
		/// <summary>
		/// The SelectionChanged handler is attached before RenderContainerPlan, because selecting
		/// the start tab there is what sets currentOverview; without that order the zoom and
		/// selection code would find it null.
		/// </summary>
		public ContainerPlanUserControl(ContainerPlan plan, int startOverviewIndex, Valreren.Framework.Business.Interfaces.IBusinessObjectList alarmList, IContainerActionHandler containerActionHandler, bool isTerminal)
		{
			this.InitializeComponent();
			
			// The registry is locked here and in CleanUp and timer_Elapsed, so adding an instance
			// cannot overlap with a flash pass or a removal.
			lock (m_AllInstances)
				m_AllInstances.Add(this);
			
			m_Plan = plan;
			m_AlarmList = alarmList;
			m_IsTerminal = isTerminal;
			m_ContainerActionHandler = containerActionHandler;

			this.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(ContainerPlanUserControl_MouseDoubleClick);
			this.MouseWheel 	  += new System.Windows.Input.MouseWheelEventHandler(ContainerPlanUserControl_MouseWheel);
			tabControl.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(tabControl_SelectionChanged);
			
			tabControl.Background = GraphicalSettings.BackgroundBrush;
			
			RenderContainerPlan(startOverviewIndex);
			
			InitFlashTimer();
			
			Instance = this;
			
			CleanedUp = false;
			
			// Every instance subscribes to the shared handler, so each one receives every
			// selection event.
			m_ContainerActionHandler.ContainerSelectedEvent += new EventHandler<ContainerSelectedEventArgs>(m_ContainerActionHandler_ContainerSelectedEvent);
		}
		
		/// <summary>
		/// Highlights rectangles whose front (MyContainer) or back (MyContainer2) container has the
		/// selected Id. If both match, the back match decides, so is_frontID ends up true. Slice
		/// rectangles are only marked outside the full overview. Other rectangles have their square
		/// selected, and the overview item whose Canvas parents that square becomes the selected
		/// item and animates. The method returns once a second matching rectangle has been handled.
		/// </summary>
		private void m_ContainerActionHandler_ContainerSelectedEvent(object sender, ContainerSelectedEventArgs e)
		{
			int foundCount = 0;
			
			// avoid loop, since we will get the selected event also from the list view
			if (e.WhereSelected != this)
			{
				// Search for correct container, but in all overviews
				foreach ( ContainerPlanUserControl uc in m_AllInstances )
				{
					if (uc.m_All_LocationRectangles.Count > 0)
					{
						foreach( LocationRectangleBase locationRectangle in m_All_LocationRectangles )
						{
							bool IDwasFound = false;
							bool is_frontID = false;
							// Get the correct overview for the container
							if (null != locationRectangle.MyContainer && locationRectangle.MyContainer.Id.Equals(e.Container.Id) )
							{
								IDwasFound = true;
								is_frontID = false;
							}
							if (null != locationRectangle.MyContainer2 && locationRectangle.MyContainer2.Id.Equals(e.Container.Id) )
							{
								IDwasFound = true;
								is_frontID = true;
							}
							
							if (IDwasFound)
							{
								foundCount++;
								
								if (locationRectangle is SliceViewLocationRectangle)
								{
									if ( currentOverview.CurrentZoomLevel != ZoomLevel.FullOverview )
										(locationRectangle as SliceViewLocationRectangle).SetSelectedLocation(is_frontID);
								}
								else
								{
									// In the full overview the current selection is cleared first,
									// so only the overview item found below ends up selected.
									if ( currentOverview.CurrentZoomLevel == ZoomLevel.FullOverview )
										currentOverview.SelectedOverviewItem = null;
									
									locationRectangle.ContSquare.Selected = true;
									Canvas itemCanvas = locationRectangle.ContSquare.Parent as Canvas;

									foreach(OverviewItemCanvas oiCanvas in currentOverview.AllOverviewItemCanvases)
									{
										if (oiCanvas.Canvas == itemCanvas)
										{
											currentOverview.SelectedOverviewItem = oiCanvas;
											oiCanvas.AnimateSelectionCircle(locationRectangle);
										}
									}
								}
								if (foundCount > 1)
									return;
							}
						}
					}
				}
			}
		}
		#endregion
		
		#region Public Methods
		/// <summary>
		/// Rebuilds all tabs from m_Plan.Overviews, filling overviewCanvasDictionary before any tab
		/// is selected so the SelectionChanged lookup succeeds.
		/// </summary>
		private void RenderContainerPlan(int startOverviewIndex)
		{
			currentOverview = null;
			overviewCanvasDictionary.Clear();
			tabControl.Items.Clear();
			
			foreach(Overview overview in m_Plan.Overviews)
			{
				TabItem item = new TabItem();
				item.Header = overview.Name;
				
				OverviewCanvas oCanvas = new OverviewCanvas(m_Plan, overview, currentDrawingOptions, m_All_LocationRectangles, m_IsTerminal);
				item.Content = oCanvas.Content;
				
				tabControl.Items.Add(item);
				overviewCanvasDictionary.Add( (UIElement)oCanvas.Content, oCanvas);
			}
			
			// Preselect the requested overview index
			if ( null == tabControl.SelectedItem )
			{
				// ItemCollection.GetItemAt throws for an index outside the tab list, so
				// startOverviewIndex must be a valid overview index.
				tabControl.SelectedItem = tabControl.Items.GetItemAt(startOverviewIndex);
			}
			
			// hide the tabbar if just one overview
			if (1 == m_Plan.Overviews.Count)
			{
				TabItem button = tabControl.SelectedItem as TabItem;
				if (button != null)
					button.Visibility = Visibility.Hidden;
			}
		}
		
		/// <summary>
		/// Unregisters this instance, detaches its mouse and tab handlers, cleans up its location
		/// rectangles and drops its plan, tabs and dictionary. After this the instance cannot be
		/// used again, since tabControl and overviewCanvasDictionary are null.
		/// </summary>
		public void CleanUp()
		{
			if (CleanedUp == false)
			{
				CleanedUp = true;
				
				PopupMenuHelper.CloseContextMenu();
				
				lock (m_AllInstances)
				{
					if ( m_AllInstances.Contains(this))
					{
						m_AllInstances.Remove(this);
						
						// Only the last registered instance releases the shared static state: the
						// timer, alarm list, action handler and every ItemCanvasBase canvas.
						if ( m_AllInstances.Count == 0 )
						{
							if (m_FlashTimer != null)
							{
								m_FlashTimer.Stop();
								m_FlashTimer.Elapsed -= new System.Timers.ElapsedEventHandler(timer_Elapsed);
								m_FlashTimer.Dispose();
								m_FlashTimer = null;
							}

							m_AlarmList = null;
							m_ContainerActionHandler = null;

							foreach (ItemCanvasBase canvas in ItemCanvasBase.AllCanvases)
								canvas.Dispose();
							
							ItemCanvasBase.AllCanvases.Clear();
						}
						
						tabControl.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(tabControl_SelectionChanged);
						this.MouseDoubleClick -= new System.Windows.Input.MouseButtonEventHandler(ContainerPlanUserControl_MouseDoubleClick);
						this.MouseWheel       -= new System.Windows.Input.MouseWheelEventHandler(ContainerPlanUserControl_MouseWheel);
						
						lock (m_All_LocationRectangles)
						{
							foreach (LocationRectangleBase lr in m_All_LocationRectangles)
							{
								lr.CleanUp();
							}
						}
						m_All_LocationRectangles.Clear();
						
						m_Plan = null;
						currentOverview = null;
						overviewCanvasDictionary = null;
						
						// Tab contents are detached before the items are cleared, so the overview
						// canvases lose their parent tab.
						foreach (TabItem tabItem in tabControl.Items)
							tabItem.Content = null;
						
						tabControl.Items.Clear();
						tabControl = null;
						
						// Start garbage collector...
						Debug.WriteLine("Starting collect...");
						System.GC.Collect();
						System.GC.WaitForPendingFinalizers();
						System.GC.Collect();
						System.GC.Collect();
						System.GC.WaitForPendingFinalizers();
						System.GC.Collect();
						System.GC.Collect();
						System.GC.WaitForPendingFinalizers();
						System.GC.Collect();
						System.GC.Collect();
						System.GC.WaitForPendingFinalizers();
						System.GC.Collect();
						Debug.WriteLine("GC finished");
					}
				}
			}
		}
		#endregion
		
		public event EventHandler FinishedWithEditMode;
		private void OnFinishedWithEditMode()
		{
			if (FinishedWithEditMode != null)
				FinishedWithEditMode(null, EventArgs.Empty);
		}

		/// <summary>
		/// An index past the last tab falls back to the first tab; for example, index 5 with 3 tabs
		/// selects tab 0.
		/// </summary>
		public void SelectOverview(int overviewIndex)
		{
			int moveToIndex = 0;
			if (overviewIndex < tabControl.Items.Count)
				moveToIndex = overviewIndex;
			
			tabControl.SelectedIndex = moveToIndex;
		}
		
		/// <summary>
		/// ContainerSquare.EditMode is static, so switching edit mode here affects the squares of
		/// all controls, while the background change applies only to this control. Every rectangle
		/// is redrawn after the flag changes.
		/// </summary>
		public bool EditMode
		{
			get
			{
				return ContainerSquare.EditMode;
			}
			set
			{
				if (value)
					tabControl.Background = GraphicalSettings.EditBackgroundBrush;
				else
					tabControl.Background = GraphicalSettings.BackgroundBrush;
				
				ContainerSquare.EditMode = value;
				
				// Redraw to get internal information in synch
				foreach( LocationRectangleBase lr in m_All_LocationRectangles )
				{
					lr.Redraw();
				}
			}
		}
		
		/// <summary>
		/// Collects the distinct non-null location IDs of all rectangles not marked Hidden, using
		/// the dictionary keys to drop duplicates. For example, rectangles with IDs {"A","B"} and
		/// {"B",null} give "A" and "B".
		/// </summary>
		public List<string> GetOpenLocations()
		{
			Dictionary<string,string> temporaryDictionary = new Dictionary<string, string>();
			
			foreach( LocationRectangleBase lr in m_All_LocationRectangles )
			{
				bool hiddenLocation = lr.MyLocation.Hidden;
				// Only return the location ids if this is a "normal" location
				if ( ! hiddenLocation )
				{
					foreach (string locationId in lr.MyLocationIDs)
					{
						if ( null != locationId)
							temporaryDictionary[locationId] = locationId;
					}
				}
			}
			
			List<string> locationIdList = new List<string>(temporaryDictionary.Values);
			
			return locationIdList;
		}
		
		/// <summary>
		/// Zooms in only when not already in slice view and the selected overview item has a Slice.
		/// The tab header gets " -&gt; " plus the item name, and listeners get the same name.
		/// </summary>
		public void setZoomLevelToSliceView()
		{
			if (currentOverview.CurrentZoomLevel != ZoomLevel.Slice)
			{
				if (currentOverview.SelectedOverviewItem != null)
				{
					if (currentOverview.SelectedOverviewItem.Slice != null)
					{
						this.currentOverview.CurrentZoomLevel = ZoomLevel.Slice;
						TabItem button = tabControl.SelectedItem as TabItem;
						button.Header = button.Header + " -> " + currentOverview.SelectedOverviewItem.Name;
						
						if (OverviewCaptionAdditionChanged != null)
							OverviewCaptionAdditionChanged(this, new OverviewZoomedEventArgs(currentOverview.SelectedOverviewItem.Name));
						
						XYSize tabContent = getTabContentSize();
					}
				}
			}
		}

		/// <summary>
		/// Restores the plain overview name in the tab header and tells listeners the caption
		/// addition is now empty.
		/// </summary>
		public void setZoomLevelToOverview()
		{
			if (currentOverview.CurrentZoomLevel != ZoomLevel.FullOverview)
			{
				this.currentOverview.CurrentZoomLevel = ZoomLevel.FullOverview;
				TabItem item = tabControl.SelectedItem as TabItem;
				item.Header = currentOverview.Name;

				if (OverviewCaptionAdditionChanged != null)
					OverviewCaptionAdditionChanged(this, new OverviewZoomedEventArgs(""));
				
				XYSize tabContent = getTabContentSize();
			}
		}
		
		/// <summary>
		/// Counts every live instance's rectangles by fill colour and writes the totals, plus a
		/// list of location and container IDs per colour, to ContainerPlanStatistics.txt in the
		/// temp folder.
		/// </summary>
		public void WriteTestFile()
		{
			int foundEmptyLocations = 0;
			int foundDarkerGreen = 0;
			int foundLighterGreen = 0;
			int foundOrange = 0;
			int foundWhite = 0;
			int foundLightBlue = 0;
			int foundAlarm = 0;
			int foundHiddenLocsDueToLicense = 0;
			
			string darkerGreenText = string.Empty;
			string lighterGreenText = string.Empty;
			string orangeText = string.Empty;
			string whiteText = string.Empty;
			string bluetText = string.Empty;
			string alarmText = string.Empty;
			string licenseText = string.Empty;
			
			// Each instance visited runs the count over its own rectangles, so the statistics
			// cover all live instances.
			foreach ( ContainerPlanUserControl uc in m_AllInstances )
			{
				if (uc.m_All_LocationRectangles.Count > 0)
				{
					List<LocationRectangleBase> alreadyCountedLocations = new List<LocationRectangleBase>();
					
					foreach( LocationRectangleBase locationRectangle in uc.m_All_LocationRectangles )
					{
						string[] currentIDs = locationRectangle.MyLocationIDs;
						bool currentIdsAlreadyListed = false;
						
						// Check if the current ids are already listed
						foreach ( LocationRectangleBase countedLocation in alreadyCountedLocations )
						{
							string[] listedIDs = countedLocation.MyLocationIDs;
							if (currentIDs.Length == listedIDs.Length)
							{
								currentIdsAlreadyListed = true;
								for (int cntID = 0; cntID < currentIDs.Length; cntID++ )
								{
									if (!currentIDs[cntID].Equals(listedIDs[cntID]))
									{
										currentIdsAlreadyListed = false;
										break;
									}
								}
								
								if (currentIdsAlreadyListed )
									break;
							}
						}
						
						if (currentIdsAlreadyListed)
							continue;
						
						alreadyCountedLocations.Add(locationRectangle);
						
						
						// Each rectangle counts as two slots. With no front container both slots
						// count as unused. With a front but no back container the front is
						// classified and the back counts as one unused slot.
						if ( null != locationRectangle.MyContainer)
						{
							// ****** Front Container
							Brush cBrush = locationRectangle.ContSquare.Fill;
							if ( null == cBrush )
							{
								foundEmptyLocations++;
							}
							else
							{
								string[] IDs = locationRectangle.MyLocationIDs;
								string currentText = string.Empty;
								// The front entry is labelled with ID 0, or ID 1 when ID 0 is
								// blank; each entry reads "locationId;ContainerID" followed by a
								// newline.
								if  ( !string.IsNullOrWhiteSpace(IDs[0]) )
									currentText = IDs[0];
								else if  ( !string.IsNullOrWhiteSpace(IDs[1]) )
									currentText = IDs[1];
								
								currentText += ";" + locationRectangle.MyContainer.ContainerID + "\n";
								
								// Brushes are compared in this order, and a fill matching none of
								// them is left out of every count.
								if ( cBrush.Equals(GraphicalSettings.ReeferOK_Brush) )
								{
									foundDarkerGreen ++;
									darkerGreenText += currentText;
								}
								else if ( cBrush.Equals(GraphicalSettings.ReeferOKbyRDC_Brush) )
								{
									foundLighterGreen++;
									lighterGreenText += currentText;
								}
								else if (   cBrush.Equals(GraphicalSettings.AckedAlarm_Brush)
										 || cBrush.Equals(GraphicalSettings.FlashRed_Brush)
										 || cBrush.Equals(GraphicalSettings.FlashYellow_Brush) )
								{
									foundAlarm++;
									alarmText += currentText;
								}
								else if ( cBrush.Equals(GraphicalSettings.DataObsoleted_Brush) )
								{
									foundOrange++;
									orangeText += currentText;
								}
								else if ( cBrush.Equals(GraphicalSettings.ModemAvailable_Brush) )
								{
									foundLightBlue++;
									bluetText += currentText;
								}
								else if ( cBrush.Equals(GraphicalSettings.NoModem_Brush) )
								{
									foundWhite++;
									whiteText += currentText;
								}
								else if ( cBrush.Equals(GraphicalSettings.EmptyLoation_Brush))
								{
									foundEmptyLocations++;
								}
								else if ( cBrush.Equals(GraphicalSettings.HideDueToLicenseBrush))
								{
									foundHiddenLocsDueToLicense++;
									licenseText += currentText;
								}
							}
							// ****** Back Container
							if ( null != locationRectangle.MyContainer2)
							{
								Brush cBrush2 = locationRectangle.ContSquare.Fill2;
								if ( null == cBrush2 )
								{
									foundEmptyLocations++;
								}
								else
								{
									string[] IDs = locationRectangle.MyLocationIDs;
									string currentText = string.Empty;
									// The back container entry uses ID 2 alone, with an empty
									// label if it is blank.
									if  ( !string.IsNullOrWhiteSpace(IDs[2]) )
										currentText = IDs[2];

									currentText += ";" + locationRectangle.MyContainer2.ContainerID + "\n";
									
									if ( cBrush2.Equals(GraphicalSettings.ReeferOK_Brush) )
									{
										foundDarkerGreen ++;
										darkerGreenText += currentText;
									}
									else if ( cBrush2.Equals(GraphicalSettings.ReeferOKbyRDC_Brush) )
									{
										foundLighterGreen++;
										lighterGreenText += currentText;
									}
									else if (   cBrush2.Equals(GraphicalSettings.AckedAlarm_Brush)
											 || cBrush2.Equals(GraphicalSettings.FlashRed_Brush)
											 || cBrush2.Equals(GraphicalSettings.FlashYellow_Brush) )
									{
										foundAlarm++;
										alarmText += currentText;
									}
									else if ( cBrush2.Equals(GraphicalSettings.DataObsoleted_Brush) )
									{
										foundOrange++;
										orangeText += currentText;
									}
									else if ( cBrush2.Equals(GraphicalSettings.ModemAvailable_Brush) )
									{
										foundLightBlue++;
										bluetText += currentText;
									}
									else if ( cBrush2.Equals(GraphicalSettings.NoModem_Brush) )
									{
										foundWhite++;
										whiteText += currentText;
									}
									else if ( cBrush2.Equals(GraphicalSettings.EmptyLoation_Brush))
									{
										foundEmptyLocations++;
									}
									else if ( cBrush2.Equals(GraphicalSettings.HideDueToLicenseBrush))
									{
										foundHiddenLocsDueToLicense++;
										licenseText += currentText;
									}
								}
							}
							else
							{
								foundEmptyLocations++;
							}
						}
						else
						{
							foundEmptyLocations += 2;
						}
					}
				}
			}
			
			// Counts are written as key=value lines, and each colour section lists "//None" when
			// it has no entries.
			string text = "//Container Plan statistics:" 
				+ "\nNoOfUnusedLocations=" + foundEmptyLocations.ToString("D")
					+ "\nNoOfDarkerGreenLocations=" + foundDarkerGreen.ToString("D")
					+ "\nNoOfLighterGreenLocations=" + foundLighterGreen.ToString("D")
					+ "\nNoOfOrangeLocations=" + foundOrange.ToString("D")
					+ "\nNoOfWhiteLocations=" + foundWhite.ToString("D")
					+ "\nNoOfLightBlueLocations=" + foundLightBlue.ToString("D")
					+ "\nNoOfAlarmLocations=" + foundAlarm.ToString("D")
					+ "\nNoOfHiddenLocationsDueToLicense=" + foundHiddenLocsDueToLicense.ToString("D") + "\n";
			
			text += "//Containers with alarms:\n";
			if (alarmText.Equals(string.Empty))
				text += "//None\n";
			else
				text += alarmText;
			
			text += "//Darker green containers:\n";
			if (darkerGreenText.Equals(string.Empty))
				text += "//None\n";
			else
				text += darkerGreenText;
			text += "//Lighter green containers:\n";
			if (lighterGreenText.Equals(string.Empty))
				text += "//None\n";
			else
				text += lighterGreenText;
			text += "//Orange containers:\n";
			if (orangeText.Equals(string.Empty))
				text += "//None\n";
			else
				text += orangeText;
			text += "//White containers:\n";
			if (whiteText.Equals(string.Empty))
				text += "//None\n";
			else
				text += whiteText;
			text += "//Light blue containers:\n";
			if (bluetText.Equals(string.Empty))
				text += "//None\n";
			else
				text += bluetText;
			text += "//Hidden containers due to license limitation:\n";
			if (licenseText.Equals(string.Empty))
				text += "//None\n";
			else
				text += licenseText;
			
			File.WriteAllText( Path.Combine(Path.GetTempPath(), "ContainerPlanStatistics.txt"), text );
		}
		#region Private Methods
		
		/// <summary>
		/// A double-click toggles between the full overview and the slice of the selected item.
		/// </summary>
		private void ContainerPlanUserControl_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			if (currentOverview.CurrentZoomLevel == ZoomLevel.FullOverview)
			{
				setZoomLevelToSliceView();
			}
			else
			{
				setZoomLevelToOverview();
			}
		}
		
		/// <summary>
		/// A positive wheel delta zooms out to the full overview; zero or a negative delta tries to
		/// zoom into the slice.
		/// </summary>
		private void ContainerPlanUserControl_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
		{
			if ( e.Delta > 0 )
			{
				setZoomLevelToOverview();
			}
			else
			{
				setZoomLevelToSliceView();
			}
		}
		
		/// <summary>
		/// Width is the tab control width minus its horizontal padding and margin. Height also
		/// subtracts the selected header's height, which is 0 when no tab is selected. For example,
		/// a width of 800 with padding 2+2 and margin 5+5 gives 786; the int cast truncates any
		/// fraction.
		/// </summary>
		private XYSize getTabContentSize()
		{
			double tabHeaderHeight = 0;
			if (tabControl.SelectedItem != null)
			{
				tabHeaderHeight = (tabControl.SelectedItem as TabItem).ActualHeight;
			}
			
			XYSize tabContentSize = new XYSize()
			{
				X = (int)(tabControl.ActualWidth - (tabControl.Padding.Left + tabControl.Padding.Right + tabControl.Margin.Left + tabControl.Margin.Right)),
				Y = (int)(tabControl.ActualHeight - (tabControl.Padding.Bottom + tabControl.Padding.Top + tabControl.Margin.Bottom + tabControl.Margin.Top + tabHeaderHeight))
			};
			
			return tabContentSize;
		}

		private static void updateScale(UIElement canvas, double parentWidth, double parentHeight)
		{
			if (canvas is Canvas)
			{
				Canvas tmpCanvas = canvas as Canvas;
				
				double scaleX = parentWidth / tmpCanvas.Width;
				double scaleY = parentHeight / tmpCanvas.Height;
				double scale = Math.Min(scaleX, scaleY);
				
				ScaleTransform tmpScaleTransform = new ScaleTransform(scale, scale);
				tmpScaleTransform.Freeze();
				tmpCanvas.LayoutTransform = tmpScaleTransform;
			}
			else if (canvas is SliceWrapPanel)
			{
				SliceWrapPanel tempSliceWrapPanel = canvas as SliceWrapPanel;
				tempSliceWrapPanel.Width = parentWidth;
				tempSliceWrapPanel.Height = parentHeight;
			}
		}
		
		/// <summary>
		/// Only a change that adds exactly one item switches the overview. The dictionary indexer
		/// throws if the content was not registered by RenderContainerPlan.
		/// </summary>
		private void tabControl_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			// there is just one item added
			if (e.AddedItems.Count == 1)
			{
				UIElement content = (e.AddedItems[0] as TabItem).Content as UIElement;
				currentOverview = overviewCanvasDictionary[content];
			}
		}
		#endregion
		
		#region Alarm Flashing
		private static void InitFlashTimer()
		{
		}
		
		/// <summary>
		/// Sets the flash phase and runs the redraw pass right away on the caller's thread; sender
		/// is passed on and the event args are null.
		/// </summary>
		public static void AlarmFlashNow(bool nowRed, object sender)
		{
			// trig all location rectangles
			FlipFlop = nowRed;
			
			timer_Elapsed(sender, null);
		}
		
		/// <summary>
		/// For every registered instance that has rectangles, TrigFlashRedrawAll is called on only
		/// its first rectangle.
		/// </summary>
		private static void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			lock (m_AllInstances)
			{
				foreach ( ContainerPlanUserControl uc in m_AllInstances )
				{
					if (uc.m_All_LocationRectangles.Count > 0)
					{
						LocationRectangleBase lr = uc.m_All_LocationRectangles[0];
						lr.TrigFlashRedrawAll();
					}
				}
			}
		}
		#endregion
	
		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion
	
	} // class

	#region ContainerSelectedEventArgs

	/// <summary>
	/// Payload of the handler's ContainerSelectedEvent, giving the selected container and its
	/// sender.
	/// </summary>
	public class ContainerSelectedEventArgs : EventArgs
	{
		public IReeferContainer Container;
		
		/// <summary>
		/// This is the parameter that tells which user control has sent the event.
		/// Needed so that the user control can avoid an event loop in case that
		/// this event comes from itself.
		/// </summary>
		public object WhereSelected;
		
		/// <param name="whereSelected">Referenc to the ContainerPlanUserControl containing the container</param>
		public ContainerSelectedEventArgs(IReeferContainer cID, object whereSelected)
		{
			Container = cID;
			WhereSelected = whereSelected;
		}
	}
	#endregion

	#region OverviewZoomedEventArgs

	/// <summary>
	/// Carries the text that the zoom methods pass with OverviewCaptionAdditionChanged.
	/// </summary>
	public class OverviewZoomedEventArgs : EventArgs
	{
		public string CaptionAddition
		{
			get
			{
				return overviewZoomStatus;
			}
			set
			{
				this.overviewZoomStatus = value;
			}
		}

		private string overviewZoomStatus;
		
		public OverviewZoomedEventArgs(string captionAddition)
		{
			CaptionAddition = captionAddition;
		}
	}

	#endregion
}
