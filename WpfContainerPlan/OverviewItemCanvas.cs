/*
 * Renders one item of the overview plan as a canvas and adds, on top of what ItemCanvasBase
 * builds, a selection rectangle, the item's name and a blue circle used as a pulse effect. The
 * constructor builds every element and animation and wires the mouse handlers, so
 * AnimateSelectionCircle and the hover handlers rely on it having run. A click with any button
 * reports this item to the parent OverviewCanvas as its selected item. On non-terminal items,
 * hovering fades in a large name. When that fade completes, a handler reads the shared hover flag
 * and either settles the name at faint visibility or fades it out completely.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;
using ContainerPlanModel;
using System.Diagnostics;
using System.Windows.Input;
using System.Windows.Documents;
using System.Windows.Media.Animation;

namespace WpfContainerPlan
{
    /// <summary>
    /// Overview-level item canvas: each location it creates is an OverviewLocationRectangle, and
    /// its screen position comes from the item's stored position.
    /// </summary>
    class OverviewItemCanvas : ItemCanvasBase, IDisposable
    {
        #region fields

        /// <summary>
        /// Yellow 11-point name shown only on terminal items; it is drawn over the black copy in
        /// Text_SmallSliceNameShaddow, which acts as a drop shadow.
        /// </summary>
        private TextBlock Text_SmallSliceName;
        private TextBlock Text_SmallSliceNameShaddow;
        /// <summary>
        /// Large bold name used only on non-terminal items; it starts at opacity 0 and only the
        /// hover animations make it visible. It stays null on terminal items, which is why every
        /// use is guarded by IsTerminal.
        /// </summary>
        private TextBlock Text_FlashySliceName;
        /// <summary>
        /// Sized to the whole canvas and added before any other overview element.
        /// </summary>
        private Rectangle selectionRectangle;
        public Rectangle SelectionRectangle
        {
            get { return selectionRectangle; }
        }
        /// <summary>
        /// Solid blue, invisible at rest and excluded from hit testing so it never takes clicks
        /// from the canvas; AnimateSelectionCircle makes it flash.
        /// </summary>
        private Ellipse SelectionCircle;
        #endregion

        /// <summary>
        /// Chosen in the constructor: the item's DisplayName, or the full slice name when
        /// DisplayName is null or empty.
        /// </summary>
        public string Name { get { return m_Name;  } }

        /// <summary>
        /// True between MouseEnter and MouseLeave; FadeIn_Completed reads it to pick the follow-up
        /// animation.
        /// </summary>
        private bool m_MourseInside = false;

        /// <summary>
        /// Hover text animations, created only for non-terminal items and left null otherwise:
        /// FadeIn reaches full opacity in 250 ms, then FadeDown goes to 0.1 or FadeOut to 0 over
        /// one second.
        /// </summary>
        private DoubleAnimation FadeIn = null;
        private DoubleAnimation FadeDown = null;
        private DoubleAnimation FadeOut = null;
        private DoubleAnimation FontSizeBump = null;

        /// <summary>
        /// Pulse animations, created for every item; AnimateSelectionCircle overwrites their From
        /// and To values before each run, so the constructor values serve only as defaults.
        /// </summary>
        private DoubleAnimation GrowWide = null;
        private DoubleAnimation GrowTall = null;

        private DoubleAnimation MoveLeft = null;
        private DoubleAnimation MoveUp = null;
        private DoubleAnimation WaveOut = null;

        private string m_Name = "";

        /// <summary>
        /// Plays a one-shot pulse around a location square over 500 ms. The circle starts as a
        /// point at the square's top-left corner, grows to three times the square's height while
        /// moving up and left by one height, and fades from opaque to transparent. Example: a
        /// square 10 high at (50, 20) ends with the circle at (40, 10) and 30 across, so the
        /// circle's centre (55, 25) matches the square's centre when the square is as wide as it is
        /// high.
        /// </summary>
        public void AnimateSelectionCircle(LocationRectangleBase lrb)
        {
            double Dim = lrb.ContSquare.ActualHeight;

            double MoveDist = Dim;
            double FinalDim = Dim * 3;

            double Left = Canvas.GetLeft(lrb.ContSquare);
            double Top = Canvas.GetTop(lrb.ContSquare);

            Canvas.SetLeft(SelectionCircle, Left);
            Canvas.SetTop(SelectionCircle, Top);
            GrowTall.From = 0;
            GrowTall.To = FinalDim;
            GrowWide.From = 0;
            GrowWide.To = FinalDim;
            MoveLeft.From = Left;
            MoveLeft.To = Left - MoveDist;
            MoveUp.From = Top;
            MoveUp.To = Top - MoveDist;

            // Each BeginAnimation replaces any animation already running on that property, so
            // calling this again restarts the pulse at the new square.
            SelectionCircle.BeginAnimation(Ellipse.HeightProperty, GrowTall);
            SelectionCircle.BeginAnimation(Ellipse.WidthProperty, GrowWide);
            SelectionCircle.BeginAnimation(Canvas.TopProperty, MoveUp);
            SelectionCircle.BeginAnimation(Canvas.LeftProperty, MoveLeft);
            SelectionCircle.BeginAnimation(Ellipse.OpacityProperty, WaveOut);
        }
        /// <summary>
        /// Runs when the 250 ms fade-in ends. If the pointer is still over the canvas, the name
        /// settles at 0.1 opacity; otherwise it fades to 0. FadeIn exists only on non-terminal
        /// items, so only they reach this handler.
        /// </summary>
        void FadeIn_Completed(object sender, EventArgs e)
        {
            if (m_MourseInside)
                Text_FlashySliceName.BeginAnimation(TextBlock.OpacityProperty, FadeDown);
            else
                Text_FlashySliceName.BeginAnimation(TextBlock.OpacityProperty, FadeOut);
        }

        #region constructors
        /// <summary>
        /// Convertion constructor
        /// </summary>
        public OverviewItemCanvas(ContainerPlan containerPlan, OverviewItem item, OverviewCanvas parentCanvas, XYSize defaultItemSize, double selectionMarginThickness, DrawingOptions drawingOptions, List<LocationRectangleBase> allLocationRectangles, bool isTerminal)
            : base(containerPlan, item, parentCanvas, defaultItemSize, selectionMarginThickness, drawingOptions, allLocationRectangles, isTerminal)
        {
            
            // Covers the whole canvas and is added first, so later children paint above it.
            selectionRectangle = createSelectionRectangle(this.Canvas.Width, this.Canvas.Height, drawingOptions.edgesMode);
            Canvas.Children.Add(selectionRectangle);


            // Falls back to the full slice name from the plan's slice-to-area map when no display
            // name is set.
            if (string.IsNullOrEmpty(item.DisplayName))
                m_Name = containerPlan.GetSlice2AreaMap()[this.Slice].GetFullSliceName(this.Slice);
            else
                m_Name = item.DisplayName;

            // Terminal items get a small fixed-size label pair; non-terminal items get a large,
            // initially hidden label sized from the canvas height.
            if (isTerminal)
            {
                double TextSize = 11;
                Text_SmallSliceNameShaddow = new TextBlock();
                Text_SmallSliceNameShaddow.Text = m_Name;
                Text_SmallSliceNameShaddow.FontSize = TextSize;
                Text_SmallSliceNameShaddow.IsHitTestVisible = false;
                Text_SmallSliceNameShaddow.HorizontalAlignment = HorizontalAlignment.Center;
                Text_SmallSliceNameShaddow.VerticalAlignment = VerticalAlignment.Center;
                Text_SmallSliceNameShaddow.Foreground = Brushes.Black;

                // The shadow sits at (5, 2.5), one unit right and half a unit down from the yellow
                // text at (4, 2). It is added first so the yellow copy paints over it.
                Canvas.SetLeft(Text_SmallSliceNameShaddow, 5);
                Canvas.SetTop(Text_SmallSliceNameShaddow, 2.5);

                Canvas.Children.Add(Text_SmallSliceNameShaddow);


                Text_SmallSliceName = new TextBlock();
                Text_SmallSliceName.Text = Text_SmallSliceNameShaddow.Text;
                Text_SmallSliceName.IsHitTestVisible = false;
                Text_SmallSliceName.HorizontalAlignment = HorizontalAlignment.Center;
                Text_SmallSliceName.VerticalAlignment = VerticalAlignment.Center;
                Text_SmallSliceName.FontSize = TextSize;
                Canvas.SetLeft(Text_SmallSliceName, 4);
                Canvas.SetTop(Text_SmallSliceName, 2);
                Text_SmallSliceName.Foreground = Brushes.Yellow;

                Canvas.Children.Add(Text_SmallSliceName);

            }
            else
            {
                // Font size follows the canvas height, e.g. a canvas 93 units high gives 50-point
                // text.
                double TextSize = Canvas.Height / 1.86;

                // A grid of canvas size, offset by 2, lets the text block's centre alignments take
                // effect; a Canvas ignores alignment on its direct children.
                System.Windows.Controls.Grid last_tb_grid = new System.Windows.Controls.Grid();
                last_tb_grid.Width = Canvas.Width;
                last_tb_grid.Height = Canvas.Height;
                last_tb_grid.IsHitTestVisible = false;
                Canvas.SetTop(last_tb_grid, 2);
                Canvas.SetLeft(last_tb_grid, 2);

                Canvas.Children.Add(last_tb_grid);

                Text_FlashySliceName = new TextBlock();
                Text_FlashySliceName.IsHitTestVisible = false;
                Text_FlashySliceName.Text = m_Name;

                // Hidden until the pointer enters the canvas.
                Text_FlashySliceName.Opacity = 0;
                Text_FlashySliceName.HorizontalAlignment = HorizontalAlignment.Center;
                Text_FlashySliceName.VerticalAlignment = VerticalAlignment.Center;
                Text_FlashySliceName.FontWeight = FontWeights.ExtraBold;
                Text_FlashySliceName.FontSize = TextSize;
                Text_FlashySliceName.Foreground = new SolidColorBrush(Colors.Black);

                last_tb_grid.Children.Add(Text_FlashySliceName);



                // Each of these animations sets only a target value, so it starts from the text's
                // current opacity; leaving mid-fade continues smoothly from wherever the opacity
                // is.
                FadeIn = new DoubleAnimation(1, TimeSpan.FromMilliseconds(250));
                FadeDown = new DoubleAnimation(0.1, TimeSpan.FromMilliseconds(1000));
                FadeOut = new DoubleAnimation(0, TimeSpan.FromMilliseconds(1000));
                FadeIn.Completed += new EventHandler(FadeIn_Completed);

                // Runs for 150 ms and then, through AutoReverse, 150 ms back, ending at the
                // original size.
                FontSizeBump = new DoubleAnimation(Text_FlashySliceName.FontSize, Text_FlashySliceName.FontSize * 1, TimeSpan.FromMilliseconds(150));
                FontSizeBump.AutoReverse = true;

            }
            // Dim is the larger of width and height; it only seeds the grow animations' default
            // targets.
            double Dim = this.Canvas.Width;
            if (this.Canvas.Width < this.Canvas.Height) Dim = this.Canvas.Height;

            // Added after the labels so it paints above them while it flashes.
            SelectionCircle = CreateSelectionCircle(this.Canvas.Width, this.Canvas.Height, drawingOptions.edgesMode);
            Canvas.Children.Add(SelectionCircle);


            GrowWide = new DoubleAnimation(0, Dim, TimeSpan.FromMilliseconds(500));
            GrowTall = new DoubleAnimation(0.1, Dim, TimeSpan.FromMilliseconds(500));
            MoveLeft = new DoubleAnimation(100, TimeSpan.FromMilliseconds(500));
            MoveUp = new DoubleAnimation(100, TimeSpan.FromMilliseconds(500));
            WaveOut = new DoubleAnimation(1, 0, TimeSpan.FromMilliseconds(500));

            // MouseDown fires for every button, the right one included, so a right click reaches
            // both selecting handlers.
            Canvas.MouseDown += new MouseButtonEventHandler(Canvas_MouseDown);
            Canvas.MouseRightButtonDown += new MouseButtonEventHandler(Canvas_MouseRightButtonDown);
            Canvas.MouseEnter += new MouseEventHandler(Canvas_MouseEnter);
            Canvas.MouseLeave += new MouseEventHandler(Canvas_MouseLeave);
        }

        /// <summary>
        /// Sets the hover flag before starting the fade-in so that FadeIn_Completed sees it;
        /// terminal items only record the flag.
        /// </summary>
        void Canvas_MouseEnter(object sender, MouseEventArgs e)
        {
            m_MourseInside = true;

            if (!this.IsTerminal)
            {
                Text_FlashySliceName.BeginAnimation(TextBlock.OpacityProperty, FadeIn);
                Text_FlashySliceName.BeginAnimation(TextBlock.FontSizeProperty, FontSizeBump);
            }
        }


        /// <summary>
        /// Clears the hover flag and fades the name to 0 from its current opacity; terminal items
        /// have no name animation.
        /// </summary>
        void Canvas_MouseLeave(object sender, MouseEventArgs e)
        {
            m_MourseInside = false;

            if(!IsTerminal)
                Text_FlashySliceName.BeginAnimation(TextBlock.OpacityProperty, FadeOut); 

        }
        private static int CurZ = 100;


        /// <summary>
        /// Hands this item to the parent overview canvas as its selected item.
        /// </summary>
        void Canvas_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            internalParentOverviewCanvas.SelectedOverviewItem = this;
        }

         void Canvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            internalParentOverviewCanvas.SelectedOverviewItem = this;            
        }

         /// <summary>
         /// Create rectangle that will serve to indicate user selection in OverviewCanvas
         /// </summary>
         Rectangle createSelectionRectangle(double width, double height, EdgesDrawingMode edgesMode)
         {
             // The stroke is a DrawingBrush whose drawing is a transparent-filled rectangle of the
             // given size with 2-unit corner radii; no Fill is set here.
             Rectangle rectangle = new Rectangle();
             rectangle.Width = width;
             rectangle.Height = height;
             rectangle.StrokeThickness = 2;

             System.Windows.Media.DrawingBrush border = new System.Windows.Media.DrawingBrush();
             GeometryDrawing borderDrawing = new GeometryDrawing();
             RectangleGeometry borderRect = new RectangleGeometry(new Rect(0, 0, width, height),2,2);
             borderDrawing.Geometry = borderRect;
             borderDrawing.Brush = Brushes.Transparent;
             border.Drawing = borderDrawing;
             rectangle.Stroke = border;

             RenderOptions.SetBitmapScalingMode(rectangle, System.Windows.Media.BitmapScalingMode.LowQuality);
             // Pixel snapping is turned on only in Smooth mode.
             rectangle.SnapsToDevicePixels = (edgesMode == EdgesDrawingMode.Smooth);

             return rectangle;
         }


         Ellipse CreateSelectionCircle(double width, double height, EdgesDrawingMode edgesMode)
         {
             // Builds the pulse circle at canvas size: solid blue, fully transparent and not
             // hit-testable until AnimateSelectionCircle runs.
             Ellipse circle = new Ellipse();
             circle.Width = width;
             circle.Height = height;
             circle.StrokeThickness = 2;
             circle.IsHitTestVisible = false;
             circle.Fill = new SolidColorBrush(Colors.Blue);
             circle.Opacity = 0;

             return circle;
         }
    

        #endregion
        #region overridden methods
        /// <summary>
        /// Factory hook called by the base class; it makes each location of this item an
        /// OverviewLocationRectangle.
        /// </summary>
        protected override LocationRectangleBase createLocationRectangle(Location loc, XYSize locationSize, double marginThickness, DrawingOptions drawingOptions , List<LocationRectangleBase> allLocationRectangles)
        {
            return new OverviewLocationRectangle(loc, this, locationSize, marginThickness, drawingOptions, allLocationRectangles); 
        }
        

        protected override ScreenPosition getItemPosition(OverviewItem item, double marginThickness)
        {
            // Shifts the item's stored position up and left by the margin and truncates to whole
            // units, e.g. X 100.7 with margin 2 gives 98.
            return new ScreenPosition { X = (int)(item.Position.X - marginThickness), Y = (int)(item.Position.Y - marginThickness) }; 
        }
        #endregion
        #region IDisposable Members

        /// <summary>
        /// Unhooks the two click handlers before the base cleanup. Removing a freshly created
        /// delegate works because delegates with the same target and method compare equal.
        /// </summary>
        public override void Dispose()
        {
            Debug.WriteLine("OverviewItemCanvas DISPOSE");
            Canvas.MouseDown -= new MouseButtonEventHandler(Canvas_MouseDown);
            Canvas.MouseRightButtonDown -= new MouseButtonEventHandler(Canvas_MouseRightButtonDown);

            base.Dispose();
        }

        #endregion
    }
   
}
