namespace WpfContainerPlan
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;

    using ContainerPlanModel;
    using Valreren.Framework.Business.Interfaces;
    using Valreren.Translation;

    /// <summary>
    /// Base for one drawn location of the plan; owns one ContainerSquare, keeps it in sync with its
    /// Location and registers itself in the list shared by the whole plan.
    /// </summary>
    internal abstract class LocationRectangleBase
    {
        #region Delegates

        private delegate void RedarawDelegate();

        #endregion Delegates

        #region Fields

        /// <summary>
        /// The redrawing priority
        /// </summary>
        private const DispatcherPriority c_DispatcherPriority = DispatcherPriority.Render;

        private const string tt_indent = "    ";

        /// <summary>
        /// Whether location was visible by its location rules at startup
        /// </summary>
        protected bool m_InitiallyVisible;

        /// <summary>
        /// Set true to hide a location while editing. 
        /// Set false to show a location while editing. 
        /// </summary>
        /// <remarks>
        /// Static as all locations should adopt the same mode
        /// </remarks>
        private static bool m_EditModeHiding = true;

        /// <summary>
        /// All Location rectangles
        /// </summary>
        private List<LocationRectangleBase> m_AllRectangles;

        /// <summary>
        /// The square representing the container
        /// </summary>
        private ContainerSquare m_ContainerSquare = null;

        /// <summary>
        /// The parent Vessel item
        /// </summary>
        protected ItemCanvasBase internalParentItem = null;

        /// <summary>
        /// The tool tip
        /// </summary>
        private ToolTip m_ToolTip;

        /// <summary>
        /// The location
        /// </summary>
        protected Location myLocation = null;

        /// <summary>
        /// Flashing state of the first and second container, written by DrawContainerSquare on
        /// every redraw and read by the flash timer path.
        /// </summary>
        protected bool m_Flashing = false;
        protected bool m_Flashing2 = false;
        /// <summary>
        /// Redrawing is an expensive task.
        /// Having too many pending redrawings as a rest of a previous intensive operation affects performance.
        /// The DispatcherOperation is used to determine whether any previously added redrawing task has not yet finished. 
        /// </summary>
        private DispatcherOperation m_DispatcherOperation_Redraw = null;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LocationRectangleBase"/> class.
        /// </summary>
        /// <param name="loc">Location for which to create the location rectangle.</param>
        /// <param name="parentItem">The parent item.</param>
        /// <param name="locationSize">Size of the location.</param>
        /// <param name="marginThickness">The margin thickness.</param>
        /// <param name="drawingOptions">The drawing options.</param>
        /// <param name="allLocationRectangles">A list containing all location rectangles of the entire plan (all slices of all overview items). Will be filled by this class.</param>
        protected LocationRectangleBase(Location loc, ItemCanvasBase parentItem, XYSize locationSize, double marginThickness,
            DrawingOptions drawingOptions, List<LocationRectangleBase> allLocationRectangles)
        {
            // The parent must be set before CreateContainerSquare runs, because subclasses may use
            // it while building the square.
            internalParentItem = parentItem;
            Slice slice = parentItem.Slice;

            m_AllRectangles = allLocationRectangles;
            string currentTier = string.Empty;

            // Handlers are attached to the square returned here, so CreateContainerSquare must
            // never return null.
            m_ContainerSquare = CreateContainerSquare(loc, locationSize, drawingOptions);

            //Add ToolTip
            m_ContainerSquare.ToolTipOpening += new ToolTipEventHandler(m_ContainerSquare_ToolTipOpening);
            // The tooltip content is built on opening and dropped on closing, so no stale readings
            // are kept between hovers.
            m_ContainerSquare.ToolTipClosing += new ToolTipEventHandler(m_ContainerSquare_ToolTipClosing);

            // Add events for left and right clicks
            m_ContainerSquare.ContextMenuOpening += new ContextMenuEventHandler(m_ContainerSquare_ContextMenuOpening);
            m_ContainerSquare.MouseLeftButtonDown += new MouseButtonEventHandler(m_ContainerSquare_MouseLeftButtonDown);
            m_ContainerSquare.MouseRightButtonDown += new MouseButtonEventHandler(m_ContainerSquare_MouseRightButtonDown);
            m_ContainerSquare.MouseMove += new MouseEventHandler(m_ContainerSquare_MouseMove);
            
            // Handle clicking in EditMode: Toggle "Hidden" flag
            m_ContainerSquare.PreviewMouseMove += new MouseEventHandler(m_ContainerSquare_PreviewMouseMove);
            // Preview events run before the bubbling MouseLeftButtonDown, so in edit mode the hide
            // toggle happens first and the normal selection handler skips itself.
            m_ContainerSquare.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(m_ContainerSquare_PreviewMouseLeftButtonDown);

            // Top comes from the tier's index among visible tier names; e.g. index 3 with height
            // 12 and margin 2 gives 3*12+2 = 38. A tier not in the list leaves Top unset.
            for (int i = 0; i < parentItem.OverviewItem.VisibleTierNames.Count; i++)
            {
                if (loc.Tier.Equals(parentItem.OverviewItem.VisibleTierNames[i]))
                {
                    Canvas.SetTop(m_ContainerSquare, i * locationSize.Y + marginThickness);
                    currentTier = loc.Tier;
                    break;
                }
            }

            // Left comes from the row index the same way. The tooltip is created only when the row
            // is visible, so a hidden row leaves ToolTip null and MouseMove skips refreshing it.
            for (int i = 0; i < parentItem.OverviewItem.VisibleRowNames.Count; i++)
            {
                if (loc.Row.Equals(parentItem.OverviewItem.VisibleRowNames[i]))
                {
                    Canvas.SetLeft(m_ContainerSquare, i * locationSize.X + marginThickness);
                    ToolTip tooltip = new ToolTip();
                    //Initially, the content of the tooltip is null.
                    //Content is created when the opening event of the tooltip is triggered.
                    tooltip.Content = null;
                    tooltip.HasDropShadow = true;
                    m_ContainerSquare.ToolTip = tooltip;
                    m_ToolTip = tooltip;
                    // No delay between tooltips lets the user sweep across slots and see each one
                    // at once.
                    ToolTipService.SetBetweenShowDelay(m_ContainerSquare, 0);
                    ToolTipService.SetInitialShowDelay(m_ContainerSquare, 200);
                    
                    // 30s => "almost infinite"
                    ToolTipService.SetShowDuration(m_ContainerSquare, 30000);
                    break;
                }
            }

            this.myLocation = loc;
            // The square starts with the location's stored hidden state; later changes arrive
            // through HideStatusChanged.
            m_ContainerSquare.Hidden = myLocation.Hidden;

            // Locked because FlashRedrawAll walks the same shared list under the same lock.
            lock (m_AllRectangles)
            {
                m_AllRectangles.Add(this);
            }

            // Every change on the location queues a redraw; CleanUp must remove all three handlers
            // or the location keeps this rectangle alive.
            myLocation.DataPointChanged += new EventHandler<DataPointChangedEventArgs>(myLocation_DataPointChanged);
            myLocation.PropertyChanged += new EventHandler<System.ComponentModel.PropertyChangedEventArgs>(myLocation_PropertyChanged);
            myLocation.HideStatusChanged += new EventHandler(myLocation_HideStatusChanged);
        }

        void myLocation_HideStatusChanged(object sender, EventArgs e)
        {
            m_ContainerSquare.Hidden = myLocation.Hidden;
            TrigRedraw();
        }

        /// <summary>
        /// The first click in edit mode flips the flag and stores the new state, so a following
        /// drag applies that same state to every slot it passes.
        /// </summary>
        void m_ContainerSquare_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ContainerSquare.EditMode)
            {
                // Toggle hidden flag
                myLocation.Hidden = !myLocation.Hidden;
                m_EditModeHiding = myLocation.Hidden;
            }
        }

        /// <summary>
        /// While dragging with the left button held, each slot entered takes the state chosen by
        /// the first click, rather than toggling back and forth.
        /// </summary>
        void m_ContainerSquare_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (ContainerSquare.EditMode)
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    // Drag: set hidden flag
                    myLocation.Hidden = m_EditModeHiding;
                }
            }
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the container square representing the (reefer) container
        /// </summary>
        public ContainerSquare ContSquare
        {
            get { return m_ContainerSquare; }
        }

        public bool IsFlashing
        {
            get { return (m_Flashing || m_Flashing2); }
        }

        /// <summary>
        /// Gets the reefer container of this rectangle with the slot position 1
        /// </summary>
        public IReeferContainer MyContainer
        {
            get { return myLocation.GetFirstReefer(); }
        }


        /// <summary>
        /// Gets the reefer container of this rectangle with the slot position 2
        /// </summary>
        public IReeferContainer MyContainer2
        {
            get { return myLocation.GetSecondReefer(); }
        }

        /// <summary>
        /// Gets the location
        /// </summary>
        public Location MyLocation
        {
            get { return myLocation; }
        }

        /// <summary>
        /// Gets the location IDs of the location
        /// </summary>
        public string[] MyLocationIDs
        {
            get { return myLocation.LocationIDs; }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Creates the square representing the location
        /// </summary>
        /// <param name="loc">The location.</param>
        /// <param name="locationSize">Size of the location.</param>
        /// <param name="drawingOptions">The drawing options.</param>
        /// <returns>The created container square</returns>
        protected abstract ContainerSquare CreateContainerSquare(Location loc, XYSize locationSize, DrawingOptions drawingOptions);

        /// <summary>
        /// True only when the pointer is in the lower part of the square and a second container
        /// exists; with one container the whole square counts as the first.
        /// </summary>
        protected bool MousePointsAtSecondContainer()
        {
            bool SecondContainer = false;
            SecondContainer = Mouse.GetPosition(m_ContainerSquare).Y > ContainerSquare.SPLIT_Y;
            SecondContainer &= MyContainer2 != null;
            return SecondContainer;
        }


        /// <summary>
        /// Rebuilds the tooltip on every move so it follows the pointer between the upper and lower
        /// container of a split square.
        /// </summary>
        void m_ContainerSquare_MouseMove(object sender, MouseEventArgs e)
        {
            if(m_ContainerSquare.ToolTip != null)
                m_ContainerSquare_ToolTipOpening(null, null);
        }

        /// <summary>
        /// Marked handled so the right click does not reach parent elements; the context menu
        /// opening still drives the action.
        /// </summary>
        void m_ContainerSquare_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
        /// <summary>
        /// Called when the left mouse button is down
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        protected virtual void m_ContainerSquare_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!ContainerSquare.EditMode)
            {
                LeftButtonAction(MousePointsAtSecondContainer());
            }
        }

        /// <summary>
        /// Marks the chosen half as selected even when it holds no container; the selection is
        /// reported only when there is one.
        /// </summary>
        public void LeftButtonAction(bool SecondReefer)
        {
            if (SecondReefer)
                m_ContainerSquare.Selected2 = true;
            else
                m_ContainerSquare.Selected = true;

            IReeferContainer reefercont = null;
            if (SecondReefer)
                reefercont = myLocation.GetSecondReefer();
            else
                reefercont = myLocation.GetFirstReefer();
            if (reefercont != null)
                ContainerPlanUserControl.m_ContainerActionHandler.NoteContainerSelected(reefercont, ContainerPlanUserControl.Instance);
        }


        /// <summary>
        /// Unlike LeftButtonAction, the action handler is called even with an empty list, so
        /// actions can be offered for an empty slot.
        /// </summary>
        public void ContextMenuAction(bool SecondReefer)
        {
            if (SecondReefer)
                m_ContainerSquare.Selected2 = true;
            else
                m_ContainerSquare.Selected = true;
            List<IReeferContainer> reefer = new List<IReeferContainer>();
            IReeferContainer cont = null;
            if (SecondReefer)
                cont = MyContainer2;
            else
                cont = MyContainer;
            if (cont != null)
            {
                reefer.Add(cont);
                ContainerPlanUserControl.m_ContainerActionHandler.NoteContainerSelected(cont, ContainerPlanUserControl.Instance);
            }
            ContainerPlanUserControl.m_ContainerActionHandler.HandleContainerAction(reefer, null);
        }

        /// <summary>
        /// Called when the context menu opens
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.ContextMenuEventArgs"/> instance containing the event data.</param>
        private void m_ContainerSquare_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            ContextMenuAction(MousePointsAtSecondContainer());
        }

        void m_ContainerSquare_ToolTipClosing(object sender, ToolTipEventArgs e)
        {
            ((ToolTip)m_ContainerSquare.ToolTip).Content = null;
        }


        /// <summary>
        /// Fills the tool tip with the data of the container the mouse points at.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.ToolTipEventArgs"/> instance containing the event data.</param>
        void m_ContainerSquare_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            IReeferContainer reefCont = null;
            // Falls back to the first container when the pointer is on the lower half but no
            // second one exists.
            if (MousePointsAtSecondContainer())
                reefCont = myLocation.GetSecondReefer();
            if (reefCont == null)
                reefCont = myLocation.GetFirstReefer();

            ((ToolTip)m_ContainerSquare.ToolTip).Content = GetToolTipText(reefCont);
        }

        /// <summary>
        /// Undoes everything the constructor attached and drops references so the square and its
        /// location can be collected; the instance cannot be used afterwards.
        /// </summary>
        public virtual void CleanUp()
        {
            myLocation.DataPointChanged -= new EventHandler<DataPointChangedEventArgs>(myLocation_DataPointChanged);
            myLocation.PropertyChanged -= new EventHandler<System.ComponentModel.PropertyChangedEventArgs>(myLocation_PropertyChanged);
            m_ContainerSquare.ToolTipOpening -= new ToolTipEventHandler(m_ContainerSquare_ToolTipOpening);
            m_ContainerSquare.ToolTipClosing -= new ToolTipEventHandler(m_ContainerSquare_ToolTipClosing);
            m_ContainerSquare.ContextMenuOpening -= new ContextMenuEventHandler(m_ContainerSquare_ContextMenuOpening);
            m_ContainerSquare.MouseLeftButtonDown -= new MouseButtonEventHandler(m_ContainerSquare_MouseLeftButtonDown);
            m_ContainerSquare.MouseRightButtonDown -= new MouseButtonEventHandler(m_ContainerSquare_MouseRightButtonDown);
            m_ContainerSquare.MouseMove -= new MouseEventHandler(m_ContainerSquare_MouseMove);
            m_ContainerSquare.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(m_ContainerSquare_PreviewMouseLeftButtonDown);
            m_ContainerSquare.PreviewMouseMove -= new MouseEventHandler(m_ContainerSquare_PreviewMouseMove);
            myLocation.HideStatusChanged -= new EventHandler(myLocation_HideStatusChanged);

            //clean up tooltip - do not delete: cleaning the tooltip property of the rectangle is not enough 
            m_ContainerSquare.ToolTip = null;

            m_ContainerSquare.Dispose();
            m_ContainerSquare = null;
            internalParentItem = null;
            myLocation = null;
            m_AllRectangles = null;
            m_ToolTip = null;
        }

        /// <summary>
        /// Coalesces redraws: a new one is queued only when no earlier one is still pending, so
        /// bursts of data changes cause one Render-priority redraw.
        /// </summary>
        public void TrigRedraw()
        {
            RedarawDelegate redarawDelegate = new RedarawDelegate(Redraw);
            if (!(m_DispatcherOperation_Redraw != null && m_DispatcherOperation_Redraw.Status.Equals(DispatcherOperationStatus.Pending)))
            {
                m_DispatcherOperation_Redraw = ContSquare.Dispatcher.BeginInvoke(c_DispatcherPriority, redarawDelegate);
            }
        }

        /// <summary>
        /// Also recomputes both flashing flags, which decide whether later flash redraws do
        /// anything.
        /// </summary>
        public virtual void Redraw()
        {
            GeneralLocationRectangle.DrawContainerSquare(ContSquare, myLocation.GetFirstReefer(), myLocation.GetSecondReefer(), 
                out m_Flashing,out m_Flashing2);
        }

        /// <summary>
        /// Queued without coalescing, unlike TrigRedraw, and only when one of the squares is
        /// flashing.
        /// </summary>
        public void TrigFlashRedraw()
        {
            if (m_Flashing || m_Flashing2)
            {
                RedarawDelegate redarawDelegate = new RedarawDelegate(FlashRedraw);
                ContSquare.Dispatcher.BeginInvoke(c_DispatcherPriority, redarawDelegate);
            }
        }

        protected virtual void FlashRedraw()
        {
            try
            {
                if(m_Flashing)
                    ContSquare.Fill = GraphicalSettings.GetFlashingBrush();
                if(m_Flashing2)
                    ContSquare.Fill2 = GraphicalSettings.GetFlashingBrush();
            }
            catch { 
                    // Do not need to handle this exception.
                    }
        }

        /// <summary>
        /// Queues one pass over the whole shared list, so a single dispatcher item repaints every
        /// flashing slot of the plan.
        /// </summary>
        public void TrigFlashRedrawAll()
        {
            RedarawDelegate redarawDelegate = new RedarawDelegate(FlashRedrawAll);
            ContSquare.Dispatcher.BeginInvoke(c_DispatcherPriority, redarawDelegate);
        }

        public void FlashRedrawAll()
        {
            // The list is null after CleanUp.
            if (m_AllRectangles != null)
            {
                lock (m_AllRectangles)
                {
                    foreach (LocationRectangleBase rect in m_AllRectangles)
                    {
                        if(rect.m_Flashing || rect.m_Flashing2)
                           rect.FlashRedraw();
                    }
                }
            }
        }

        /// <summary>
        /// Gets the tool tip text
        /// </summary>
        /// <param name="reefer">Attached container</param>
        /// <returns>String with info about the reefer</returns>
        public string GetToolTipText(IReeferContainer reefer)
        {
            string tt = Translator.Translate("Container");

            if (reefer != null)
            {
                if (reefer.IsSpecialReefer)
                    tt += " (" + Translator.Translate("SPECIAL") + ")";
                tt += ":\n";

                // The equipment number is shown split after its four-letter owner code; a name
                // shorter than 7 characters has no such code and is left out.
                if (!string.IsNullOrEmpty(reefer.Name) && reefer.Name.Length >= 7)
                    tt += tt_indent + reefer.Name.Substring(0, 4) + " " + reefer.Name.Substring(4) + "\n";

                tt += this.GetData(reefer, ContainerDataPoint.Generic_LoadData_Size);

                tt += "\n" + Translator.Translate("Data") + ":\n";
                // Containers on an extra plug show no readings.
                if (reefer.IsOnExtraPlug)
                   tt += tt_indent + Translator.Translate("< Hidden due to license limitation >") + "\n";
                else
                {
                    tt += this.GetData(reefer, ContainerDataPoint.Generic_Measurement_ReturnTemp);
                    tt += this.GetData(reefer, ContainerDataPoint.Generic_Setpoint_Temperature);
                    tt += this.GetData(reefer, ContainerDataPoint.Generic_General_InRange);
                    tt += this.GetData(reefer, ContainerDataPoint.Generic_Measurement_SupplyTemp);
                }

                if (reefer.Is4poleMonitored)
                {
                    tt += "\n";
                    tt += this.GetData(reefer, ContainerDataPoint.Fourpole_General_CompressorRunning);
                    tt += this.GetData(reefer, ContainerDataPoint.Fourpole_General_Defrosting);
                    tt += this.GetData(reefer, ContainerDataPoint.Fourpole_General_InRange);
                }

                // Maybe a location has more than one alarm
                if (reefer.Alarms.Count > 0)
                {
                    tt += "\n" + Translator.Translate("Alarms") + ":\n";
                    if (reefer.Alarms.Count > 0)
                    {
                        // The container only counts alarms; the texts come from the plan-wide
                        // alarm list, filtered by owner and by being still in alarm.
                        foreach (IAlarm ala in ContainerPlanUserControl.m_AlarmList)
                        {
                            if (reefer.Id == ala.OwnerID && ala.InAlarm)
                            {
                                string atl = tt_indent + ala.AlarmText;
                                if (!ala.IsAcked)
                                    atl += " (" + Translator.Translate("Unacked") + ")";

                                tt = tt + atl + "\n";
                            }
                        }
                    }
                }

                if (reefer.CurrentCommandString != "")
                {
                    tt += "\n" + Translator.Translate("Current command") + ":\n";
                    tt += tt_indent + reefer.CurrentCommandString + "\n";
                }

            }
            else
            {
                tt += Translator.Translate("<NO CONTAINER>") + "\n";
                tt +=  Translator.Translate("Available positions:");
                // With no container, lists the sockets of the location instead.
                foreach (Socket socket in myLocation.GetAllSockets())
                {
                    tt += "\n    " + socket.FullName;
                }
            }
            return tt;
        }
        #endregion Methods

        #region EventHandling

        /// <summary>
        /// Formats one indented "name:  value" line. A missing data point or a state not handled
        /// below shows "&lt;unknown&gt;".
        /// </summary>
        private string GetData(IReeferContainer cont, ContainerDataPoint point)
        {
            string data = "<unknown>";

            IDataPoint dp = cont.GetDataPoint(point);
            if (dp != null)
            {
                string aux = "";

                switch (dp.State)
                {
                    case ErrorState.OK:
                        data = dp.ValueString + aux;
                        break;
                    case ErrorState.ValueObsolete:
                        data = "<obsolete>";
                        break;
                    case ErrorState.ValueUnknown:
                        data = "<unknown>";
                        break;
                }
            }

            string name = Translator.Translate(
                ContainerDataPointConverter.ShortContainerDataPointName(point, ContainerPlanUserControl.m_IsTerminal) );
            name = tt_indent + name + ":  ";

            // Return string
            return name + data + "\n";
        }



        private void myLocation_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            TrigRedraw();
        }

        private void myLocation_DataPointChanged(object sender, DataPointChangedEventArgs e)
        {
            TrigRedraw();
        }


        #endregion EventHandling
    }
}
