/*
 * Builds the WPF content for one overview of a container plan and switches it between showing
 * every item and showing one enlarged slice. For each overview item, the constructor creates a
 * small overview canvas and a larger slice-view canvas, pairs them in a dictionary and wraps them
 * in Viewboxes for scaling. In terminal mode all small canvases are placed together on one shared
 * canvas; otherwise each one gets its own Viewbox. The CurrentZoomLevel setter refills the
 * SliceWrapPanel exposed as Content from these lists, and the zoomed-in level needs
 * SelectedOverviewItem to be set first.
 */
namespace WpfContainerPlan
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    using ContainerPlanModel;
    using System.Linq;

    /// <summary>
    /// Represents the Canvas of the an Overview
    /// </summary>
    internal class OverviewCanvas
    {
        /// <summary>
        /// Starts at the enum's default value; the setter only rebuilds the panel when a new value
        /// differs from it.
        /// </summary>
        private ZoomLevel currentZoomLevel;

        /// <summary>
        /// Additional Viewbox structure for zooming
        /// </summary>
        private List<Viewbox> SliceListForOverview;
        /// <summary>
        /// One Viewbox per overview item, each wrapping that item's slice-view canvas; it is
        /// searched by child to find the box shown when zoomed in.
        /// </summary>
        private List<Viewbox> SliceListForSliceView;

        /// <summary>
        /// Viewbox around the shared rectangle canvas; it is shown only in terminal mode at full
        /// overview.
        /// </summary>
        private Viewbox overviewCanvas;
        /// <summary>
        /// Panel handed out by Content; the zoom level setter clears and refills it.
        /// </summary>
        private SliceWrapPanel SliceViewer;

        private bool isTerminal = false;
        private string overviewName;

        /// <summary>
        /// Pairs each small overview canvas with the slice-view canvas of the same item; its keys
        /// are also the only non-null values SelectedOverviewItem accepts.
        /// </summary>
        private IDictionary<OverviewItemCanvas, SliceViewItemCanvas> overviewItemToSliceViewDictionary = new Dictionary<OverviewItemCanvas,SliceViewItemCanvas>();

        /// <summary>
        /// Null until set; it must hold a key of the dictionary before switching to any zoom level
        /// other than FullOverview.
        /// </summary>
        private OverviewItemCanvas selectedOverviewItem = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="OverviewCanvas"/> class.
        /// </summary>
        /// <param name="containerPlan">The container plan.</param>
        /// <param name="overview">The overview.</param>
        /// <param name="drawingOptions">The drawing options.</param>
        /// <param name="allLocationRectangles">A list containing references to all locationRectangles. Will be filled by this class.</param>
        /// <param name="isTerminal">if set to <c>true</c> [is terminal].</param>
        public OverviewCanvas(ContainerPlan containerPlan, Overview overview,
            DrawingOptions drawingOptions, List<LocationRectangleBase> allLocationRectangles, bool isTerminal)
        {
            this.overviewName = overview.Name;
            this.isTerminal = isTerminal;
            SliceListForOverview = new List<Viewbox>();
            SliceListForSliceView = new List<Viewbox>();
            

            // Create Canvas
            Canvas rectangleCanvas = new Canvas();
            rectangleCanvas.Background = GraphicalSettings.BackgroundBrush;
            // Spaces and hyphens become underscores and '&' becomes 'and', because WPF element
            // names must be identifier-like; other characters pass through unchanged.
            rectangleCanvas.Name = "overview" + overview.Name.Replace("-", "_").Replace(" ", "_").Replace("&","and");

            overviewCanvas = new Viewbox();
            overviewCanvas.Child = rectangleCanvas;

            SliceViewer = new SliceWrapPanel();


            // Set air slice view percent
            if (this.isTerminal)
                SliceViewer.AirPercent = 0.0;
            else
                SliceViewer.AirPercent = 1.8;

           
            //iterate through all overview items to find the upper left corner
            double top = double.MaxValue;
            double left = double.MaxValue;
            // Right and bottom start at the most negative double and take the largest item edge
            // found in the second loop.
            double right = double.MinValue;
            double bottom = double.MinValue;

            // Finds the minimum X and Y over all item positions, used to shift terminal items so
            // the leftmost and topmost ones start at zero.
            foreach (OverviewItem overviewItem in overview.OverviewItems)
            {
                if (overviewItem.Position.X < left)
                    left = overviewItem.Position.X;

                if (overviewItem.Position.Y < top)
                    top = overviewItem.Position.Y;
            }


           
            // Iterate
            foreach (OverviewItem overviewItem in overview.OverviewItems)
            {
                // Create Overview with the old (default) size
                XYSize overviewItemSize = new XYSize
                {
                    X = overview.DefaultItemWidth,
                    Y = overview.DefaultItemHeight
                };
             
                // Overview canvases use a margin of 2.0 and slice views 10.0; both get the same
                // default item size from the overview.
                OverviewItemCanvas overviewItemCanvas = new OverviewItemCanvas(containerPlan,
                    overviewItem, this, overviewItemSize,
                    2.0, drawingOptions, allLocationRectangles, isTerminal);
             
                if (this.isTerminal)
                    overviewItemCanvas.Canvas.Background = GraphicalSettings.BackgroundBrush;
                else
                    overviewItemCanvas.Canvas.Background = GraphicalSettings.SliceBackgroundBrush;

                // Take the larger value
                if (overviewItem.Position.X + overviewItemCanvas.Canvas.Width > right)
                    right = overviewItem.Position.X + overviewItemCanvas.Canvas.Width;

                // Relies on the item canvas already having its Width and Height when they are read
                // here.
                if (overviewItem.Position.Y + overviewItemCanvas.Canvas.Height > bottom)
                    bottom = overviewItem.Position.Y + overviewItemCanvas.Canvas.Height;

                if (this.isTerminal)
                {
                    // Add to lists
                    Canvas rectCanvas = overviewCanvas.Child as Canvas;
                    rectCanvas.Visibility = Visibility.Visible;
                    
                    // Apply Positioning
                    Canvas.SetLeft(overviewItemCanvas.Canvas, Canvas.GetLeft(overviewItemCanvas.Canvas) - left);
                    // Subtracts the minimum position from the item's current canvas offset; for
                    // example, an offset of 40 with a minimum top of 40 becomes 0.
                    Canvas.SetTop(overviewItemCanvas.Canvas, Canvas.GetTop(overviewItemCanvas.Canvas) - top);

                    rectCanvas.Children.Add(overviewItemCanvas.Canvas);
                }
                else
                {
                    // Each non-terminal item gets its own Viewbox so the panel can scale items
                    // separately.
                    Viewbox viewBox = new Viewbox();
                    viewBox.Child = overviewItemCanvas.Canvas;
                    SliceListForOverview.Add(viewBox);
                }

                // Create SliceViews
                SliceViewItemCanvas sliceViewItemCanvas = new SliceViewItemCanvas(containerPlan,
                    overviewItem, this, overviewItemSize,
                    10.0, drawingOptions, allLocationRectangles, isTerminal);

                
                Viewbox box = new Viewbox();
                box.Child = sliceViewItemCanvas.Canvas;
                SliceListForSliceView.Add(box);

                // Each canvas is a new instance, so Add never meets a duplicate key here.
                overviewItemToSliceViewDictionary.Add(
                        overviewItemCanvas,
                        sliceViewItemCanvas
                    );

                

            }

            // set bounding rect
            if (this.isTerminal)
            {
                // Bounding size of all items; for example, items at X 10 and 50 that are 30 wide
                // give left 10, right 80 and a width of 70.
                rectangleCanvas.Width = right - left;
                rectangleCanvas.Height = bottom - top;
            }

            // default mode: vessel view
            CurrentZoomLevel = ZoomLevel.FullOverview;
        }

        #region Properties

        /// <summary>
        /// Gets all overview item canvases.
        /// </summary>
        /// <value>All overview item canvases.</value>
        public List<OverviewItemCanvas> AllOverviewItemCanvases
        {
            get 
            {
                // Returns a new list on each call, so callers can change it without touching the
                // dictionary.
                return overviewItemToSliceViewDictionary.Keys.ToList();
            }
        }

        /// <summary>
        /// Gets or sets the current zoom level.
        /// </summary>
        public ZoomLevel CurrentZoomLevel
        {
            get
            {
                return currentZoomLevel;
            }
            set
            {
                // Nothing is rebuilt when the level is unchanged, so the constructor's first
                // assignment fills the panel only if FullOverview differs from the default.
                if (currentZoomLevel != value)
                {
                    if (isTerminal)
                    {
                        Viewbox terminalBox;
                        // Only update the panel if something has changed
                        if (value == ZoomLevel.FullOverview)
                        {
                            // Terminal full overview shows only the one Viewbox that holds every
                            // item.
                            SliceViewer.Clear();

                            // Add all
                            SliceViewer.AddSlice(overviewCanvas);
                        }
                        else
                        {
                            SliceViewer.Clear();

                            // The dictionary indexer throws for a null or unknown key, so a
                            // selected item is required here.
                            UIElement uie = overviewItemToSliceViewDictionary[selectedOverviewItem].Canvas;
                            terminalBox = null;
                            // Finds the Viewbox wrapping the selected item's slice canvas by
                            // reference; if none matches, the panel stays empty.
                            foreach (Viewbox box in SliceListForSliceView)
                            {
                                if (uie == box.Child)
                                    terminalBox = box;
                            }
               
                            if (terminalBox != null)
                            {
                                SliceViewer.AddSlice(terminalBox);
                            }
                        }
                    }
                    else
                    {
                        // Only update the panel if something has changed
                        if (value == ZoomLevel.FullOverview)
                        {
                            SliceViewer.Clear();

                            // Add all
                            foreach (Viewbox box in SliceListForOverview)
                            {
                                // Non-terminal full overview adds each item's own Viewbox in list
                                // order.
                                SliceViewer.AddSlice(box);
                            }
                        }
                        else
                        {
                            SliceViewer.Clear();

                            UIElement uie = overviewItemToSliceViewDictionary[selectedOverviewItem].Canvas;
                            Viewbox terminalBox = null;

                            foreach (Viewbox box in SliceListForSliceView)
                            {
                                if (uie == box.Child)
                                    terminalBox = box;
                            }

                            if (terminalBox != null)
                            {
                                SliceViewer.AddSlice(terminalBox);
                            }


                        }
                    }

                }

                // Stored even when unchanged; the panel itself is only rebuilt above.
                currentZoomLevel = value;
               
            }
        }

        /// <summary>
        /// Gets the content of the overview
        /// </summary>
        public SliceWrapPanel Content
        {
            get { return SliceViewer; }
        }
        /// <summary>
        /// Gets the name
        /// </summary>
        public string Name
        {
            get { return overviewName; }
        }

        public OverviewItemCanvas SelectedOverviewItem
        {
            get
            {
                return selectedOverviewItem;
            }
            set
            {
                //set only accepted for canvases this overview contains
                if (value == null || overviewItemToSliceViewDictionary.ContainsKey(value))
                {
                    // Values not in the dictionary are ignored silently. The old item's highlight
                    // is removed by making the GeometryDrawing inside its selection stroke
                    // transparent, which requires that stroke to be a DrawingBrush around a
                    // GeometryDrawing.
                    if (selectedOverviewItem != null)
                    {
                        ((selectedOverviewItem.SelectionRectangle.Stroke as DrawingBrush).Drawing as GeometryDrawing).Brush = Brushes.Transparent;
                    }

                    // Changing the selection neither changes the zoom level nor rebuilds the
                    // panel; set CurrentZoomLevel afterward to show it.
                    selectedOverviewItem = value;
                    if (selectedOverviewItem != null)
                    {
                        ((selectedOverviewItem.SelectionRectangle.Stroke as DrawingBrush).Drawing as GeometryDrawing).Brush = GraphicalSettings.LocationSelectionBrush;
                    }

                }

            }
        }
       

        #endregion Properties
    }
}
