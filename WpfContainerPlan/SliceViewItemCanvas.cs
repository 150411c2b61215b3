/*
 * Renders one item as a slice view with a coordinate ruler drawn around it. For each visible row
 * name there is a labelled cell in a strip above and in a strip below; for each visible tier name
 * there is a cell in a strip to the left and one to the right. Hover and selection show on the
 * ruler: the CurrentMouseIsOver setter recolours the cells at a location's X and Y position, and
 * SetSelectedLocation recolours their labels and marks the location's container square. Both index
 * the four strip lists that createCoordinateSystem fills in the constructor. The canvas always
 * sits at the origin, and its locations are drawn without shadow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ContainerPlanModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Diagnostics;
using System.Windows.Input;

namespace WpfContainerPlan
{
    /// <summary>
    /// Location rectangles created here are SliceViewLocationRectangle instances, whose
    /// PositionInCoordinateSystem indexes the ruler strips.
    /// </summary>
    class SliceViewItemCanvas : ItemCanvasBase,IDisposable
    {
        #region consts

        const double coordinateSystemSpacing = 3;
        /// <summary>
        /// Thickness of every ruler strip: the height of top and bottom cells and the width of left
        /// and right cells.
        /// </summary>
        const double coordinateSystemSize = 4;

        #region misc
        /// <summary>
        /// One ruler cell and the label drawn over it; the creation loops set a label for every
        /// cell they produce.
        /// </summary>
        struct CoordinateSystemElement
        {
            public Rectangle rectangle;
            public TextBlock text;

        }
        #endregion

        #endregion


        private bool isVisible; 

        #region fields

        /// <summary>
        /// Location whose ruler cells are highlighted now, and the one that was current before the
        /// last assignment; only the CurrentMouseIsOver setter changes them.
        /// </summary>
        SliceViewLocationRectangle currentMouseIsOver = null;
        SliceViewLocationRectangle lastMouseIsOver = null;
       
        /// <summary>
        /// Index 0 is the strip above the item and index 1 the strip below. Each inner list holds
        /// one element per visible row name and is indexed by a location's X position.
        /// </summary>
        IList<IList<CoordinateSystemElement>> coordinateSystemRows = new List<IList<CoordinateSystemElement>>(2);
        /// <summary>
        /// Index 0 is the strip left of the item and index 1 the strip right of it. Each inner list
        /// holds one element per visible tier name and is indexed by a location's Y position.
        /// </summary>
        IList<IList<CoordinateSystemElement>> coordinateSystemColumns = new List<IList<CoordinateSystemElement>>(2);

        /// <summary>
        /// Location whose ruler labels are highlighted; SetSelectedLocation resets those labels
        /// before switching.
        /// </summary>
        SliceViewLocationRectangle selectedLocation = null;

        /// <summary>
        /// Passed to the base class so that locations in this view draw without shadow, whatever
        /// shadow the caller's options specify.
        /// </summary>
        private static Shadow noShadow = new Shadow { type = ShadowType.None, color = Color.FromArgb(0, 0, 0, 0) };

        #endregion

        #region constructors
        /// <summary>
        /// Convertion constructor
        /// </summary>
        public SliceViewItemCanvas(ContainerPlanModel.ContainerPlan containerPlan, OverviewItem item, OverviewCanvas parentCanvas, XYSize defaultItemSize, double coordinateSystemMargin, DrawingOptions drawingOptions, List<LocationRectangleBase> allLocationRectangles, bool isTerminal)
            :base(containerPlan,item,parentCanvas,defaultItemSize,coordinateSystemMargin,new DrawingOptions{shadow=noShadow,edgesMode = drawingOptions.edgesMode},allLocationRectangles, isTerminal)
        {

            // Mouse moves that reach the canvas itself clear the hover highlight.
            Canvas.MouseMove += new MouseEventHandler(Canvas_MouseMove);

            // The ruler must exist before CurrentMouseIsOver or SetSelectedLocation is used,
            // because both index its lists.
            createCoordinateSystem(coordinateSystemMargin, drawingOptions.edgesMode);

            // Only non-terminal items get a faint watermark of the full slice name.
            if (!isTerminal)

            {
                // Font size follows the canvas height, e.g. a canvas 93 units high gives 50-point
                // text.
                double TextSize = Canvas.Height / 1.86;


                // A grid of canvas size is needed for the text block's centre alignments to apply,
                // since direct Canvas children ignore alignment.
                System.Windows.Controls.Grid last_tb_grid = new System.Windows.Controls.Grid();
                last_tb_grid.Width = Canvas.Width;
                last_tb_grid.Height = Canvas.Height;
                last_tb_grid.IsHitTestVisible = false;
                Canvas.SetTop(last_tb_grid, 0);
                Canvas.SetLeft(last_tb_grid, 0);

                Canvas.Children.Add(last_tb_grid);

                TextBlock loTextBlock = new TextBlock();
                loTextBlock.IsHitTestVisible = false;
                loTextBlock.Text = containerPlan.GetSlice2AreaMap()[this.Slice].GetFullSliceName(this.Slice);
                // Fixed at 0.1 opacity as a background watermark; nothing in this view animates
                // it.
                loTextBlock.Opacity = 0.1;
                loTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
                loTextBlock.VerticalAlignment = VerticalAlignment.Center;
                loTextBlock.FontWeight = FontWeights.ExtraBold;
                loTextBlock.FontSize = TextSize;
                loTextBlock.Foreground = new SolidColorBrush(Colors.Black);

                last_tb_grid.Children.Add(loTextBlock);
            }
            
           

        }
        #endregion

        #region methods

        /// <summary>
        /// Clears the hover highlight on every move the canvas receives and marks the event
        /// handled, so it stops bubbling to ancestors.
        /// </summary>
        void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            CurrentMouseIsOver = null;
            e.Handled = true;

        }        

        /// <summary>
        /// Cell sizes split the space inside the margins evenly and are truncated to whole units.
        /// For example, a 200-wide canvas with margin 10 and 9 row names gives cells 20 wide; any
        /// remainder is left empty at the far end. The top strip spans margin-7 to margin-3 and the
        /// bottom one starts at Height-margin+3, so each sits 3 units outside the content edge; the
        /// side strips mirror this horizontally.
        /// </summary>
        void createCoordinateSystem(double coordinateSystemMargin, EdgesDrawingMode edgesMode)
        {
            int columnCount = OverviewItem.VisibleRowNames.Count;
            int columnWidth = (int)((Canvas.Width - coordinateSystemMargin * 2) / columnCount);
            coordinateSystemRows.Add(createCoordinateSystemRow(columnWidth, new Point(coordinateSystemMargin, coordinateSystemMargin - 7), edgesMode));
            coordinateSystemRows.Add(createCoordinateSystemRow(columnWidth, new Point(coordinateSystemMargin, Canvas.Height - coordinateSystemMargin + 3), edgesMode));

            int rowCount = OverviewItem.VisibleTierNames.Count;
            int rowHeight = (int)((Canvas.Height - coordinateSystemMargin * 2) / rowCount);
            coordinateSystemColumns.Add(createCoordinateSystemColumn(rowHeight, new Point(coordinateSystemMargin - 7, coordinateSystemMargin), edgesMode));
            coordinateSystemColumns.Add(createCoordinateSystemColumn(rowHeight, new Point(Canvas.Width - coordinateSystemMargin + 3, coordinateSystemMargin), edgesMode));
            
        }

        /// <summary>
        /// Builds one horizontal strip, placing cell i elementWidth*i to the right of position.
        /// Each label's left edge is one unit left of its cell's centre, and its width equals the
        /// cell's width. Cells join the canvas as they are made; the returned list keeps references
        /// for later recolouring.
        /// </summary>
        IList<CoordinateSystemElement> createCoordinateSystemRow(int elementWidth, Point position, EdgesDrawingMode edgesMode)
        {
            IList<CoordinateSystemElement> columnList = new List<CoordinateSystemElement>();

            for (int i = 0; i < OverviewItem.VisibleRowNames.Count; ++i)
            {
                Rectangle column = new Rectangle();
                column.Width = elementWidth;
                column.Height = coordinateSystemSize;
                // Hairline 0.05 stroke, with the shared ruler brush as the resting fill; the
                // highlight brush replaces it on hover.
                column.StrokeThickness = 0.05;
                column.Stroke = Brushes.Black;
                column.Fill = GraphicalSettings.CoordinateSystemBrush;

                double colLeft = i * column.Width + position.X;
                Canvas.SetLeft(column, colLeft);
                Canvas.SetTop(column, position.Y);

                RenderOptions.SetBitmapScalingMode(column, System.Windows.Media.BitmapScalingMode.LowQuality);
                column.SnapsToDevicePixels = (edgesMode == EdgesDrawingMode.Smooth);

                Canvas.Children.Add(column);

                TextBlock textBlock = null;
                if (i < OverviewItem.VisibleRowNames.Count)
                {
                    textBlock = new TextBlock();
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.FontSize = 3.5;
                    textBlock.Width = column.Width;
                    textBlock.Text = OverviewItem.VisibleRowNames[i];
                    Canvas.SetLeft(textBlock, colLeft - 1 +column.Width/2);
                    Canvas.SetTop(textBlock, position.Y);
                    Canvas.Children.Add(textBlock);
                }

                CoordinateSystemElement coordinateSystemElement;
                coordinateSystemElement.rectangle = column;
                coordinateSystemElement.text = textBlock;

                columnList.Add(coordinateSystemElement);
            }
            return columnList;

        }

        /// <summary>
        /// Builds one vertical strip the same way, stepping down by elementHeight per tier name.
        /// Each label's left edge sits at position.X (minus 1 plus a quarter of 4), and its top at
        /// its cell's vertical middle.
        /// </summary>
        IList<CoordinateSystemElement> createCoordinateSystemColumn(int elementHeight, Point position, EdgesDrawingMode edgesMode)
        {
            IList<CoordinateSystemElement> rowList = new List<CoordinateSystemElement>();

            for (int i = 0; i < OverviewItem.VisibleTierNames.Count; ++i)
            {
                Rectangle row = new Rectangle();
                row.Width =coordinateSystemSize ;
                row.Height = elementHeight;
                row.StrokeThickness = 0.05;
                row.Stroke = Brushes.Black;
                row.Fill = GraphicalSettings.CoordinateSystemBrush;

                Canvas.SetLeft(row, position.X);
                Canvas.SetTop(row, i * row.Height + position.Y);

                RenderOptions.SetBitmapScalingMode(row, System.Windows.Media.BitmapScalingMode.LowQuality);
                row.SnapsToDevicePixels = (edgesMode == EdgesDrawingMode.Smooth);

                Canvas.Children.Add(row);

                TextBlock textBlock = null;
                if (i < OverviewItem.VisibleTierNames.Count)
                {
                    textBlock = new TextBlock();
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Text = OverviewItem.VisibleTierNames[i];
                    textBlock.FontSize = 3.5;
                    Canvas.SetLeft(textBlock, position.X - 1 + coordinateSystemSize/4);
                    Canvas.SetTop(textBlock, i * row.Height + position.Y + elementHeight / 2);
                    Canvas.Children.Add(textBlock);
                }

                CoordinateSystemElement coordinateSystemElement;
                coordinateSystemElement.rectangle = row;
                coordinateSystemElement.text = textBlock;

                rowList.Add(coordinateSystemElement);
            }
            return rowList;

        }


        /// <summary>
        /// Setting this first gives the cells of lastMouseIsOver the resting brush again. It then
        /// moves the previous current into last and highlights the new value's cells. The reset
        /// targets whatever was last before the shift: for assignments A, B and null, the resets
        /// hit nothing, nothing and then A, and B is reset on the next assignment.
        /// </summary>
        public SliceViewLocationRectangle CurrentMouseIsOver
        {
            get
            {
                return currentMouseIsOver;
            }
            set
            {
                // The Count check skips the reset until both horizontal strips exist.
                if (lastMouseIsOver != null && coordinateSystemRows.Count == 2)
                    updateCoordinateSystemElementFill(lastMouseIsOver.PositionInCoordinateSystem, GraphicalSettings.CoordinateSystemBrush);

                lastMouseIsOver = currentMouseIsOver;
                currentMouseIsOver = value;
                if (currentMouseIsOver != null)
                    updateCoordinateSystemElementFill(currentMouseIsOver.PositionInCoordinateSystem, GraphicalSettings.CoordinateSystemHighlightBrush);

            }
        }

        /// <summary>
        /// Set selected LocationRectangle
        /// </summary>
        public void SetSelectedLocation(SliceViewLocationRectangle rect,bool secondContainer)
        {
            // The labels of the previous selection go back to black before switching, so passing
            // null only clears them. secondContainer picks which of the two selection flags is set
            // on the new location's container square.
            if (selectedLocation != null)
                updateCoordinateSystemElementTextColor(selectedLocation.PositionInCoordinateSystem, Brushes.Black);
            selectedLocation = rect;
            if (selectedLocation != null)
            {
                if (secondContainer)
                    selectedLocation.ContSquare.Selected2 = true;
                else
                    selectedLocation.ContSquare.Selected = true;

                updateCoordinateSystemElementTextColor(selectedLocation.PositionInCoordinateSystem, GraphicalSettings.CoordinateSystemHighlightTextBrush);
            }
        }

       
        #endregion

        #region overridden methods
        /// <summary>
        /// Factory hook called by the base class; it makes each location of this item a
        /// SliceViewLocationRectangle.
        /// </summary>
        protected override LocationRectangleBase createLocationRectangle(Location loc, XYSize locationSize, double marginThickness, DrawingOptions drawingOptions, List<LocationRectangleBase> allLocationRectangles)
        {
            return new SliceViewLocationRectangle(loc,this, locationSize,marginThickness, drawingOptions, allLocationRectangles);
            
        }

        protected override ScreenPosition getItemPosition(OverviewItem item, double marginThickness)
        {
            // The slice view canvas is always placed at the origin, ignoring the item's stored
            // position and the margin.
            return new ScreenPosition { X = 0, Y = 0 };
        }
        #endregion
        #region privateMethods
        /// <summary>
        /// Recolours the four cells that frame a location: X picks the cell in the top and bottom
        /// strips, and Y the cell in the left and right strips. An index past a strip's length
        /// throws from the list indexer.
        /// </summary>
        void updateCoordinateSystemElementFill(XYSize position, System.Windows.Media.Brush fillBrush)
        {
            coordinateSystemRows[0][position.X].rectangle.Fill = fillBrush;
            coordinateSystemRows[1][position.X].rectangle.Fill = fillBrush;
            coordinateSystemColumns[0][position.Y].rectangle.Fill = fillBrush;
            coordinateSystemColumns[1][position.Y].rectangle.Fill = fillBrush;

        }

        /// <summary>
        /// Same indexing as the fill update, applied to the label foregrounds.
        /// </summary>
        void updateCoordinateSystemElementTextColor(XYSize position, System.Windows.Media.Brush foregroundBrush)
        {
            coordinateSystemRows[0][position.X].text.Foreground = foregroundBrush;
            coordinateSystemRows[1][position.X].text.Foreground = foregroundBrush;
            coordinateSystemColumns[0][position.Y].text.Foreground = foregroundBrush;
            coordinateSystemColumns[1][position.Y].text.Foreground = foregroundBrush;
        }
        #endregion

        #region IDisposable Members
        
        /// <summary>
        /// Unhooks the mouse-move handler before the base cleanup; a new delegate for the same
        /// method and target matches the one added in the constructor.
        /// </summary>
        public override void Dispose()
        {
            Debug.WriteLine("SliceViewItemCanvas DISPOSE");
            Canvas.MouseMove -= new MouseEventHandler(Canvas_MouseMove);

            base.Dispose();
        }

        #endregion
    }
}
