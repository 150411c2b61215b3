/*
 * Draws one slice-view location as a container square and passes mouse hover and left clicks to
 * the owning slice canvas. It also records the location's grid position among the overview's
 * visible rows and tiers, and CleanUp unhooks the mouse handlers before the base cleanup runs.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using ContainerPlanModel;

namespace WpfContainerPlan
{
    internal class SliceViewLocationRectangle : LocationRectangleBase
    {
        private XYSize positionInCoordinateSystem;
        public XYSize PositionInCoordinateSystem
        {
            get { return positionInCoordinateSystem; }
        }

        public SliceViewLocationRectangle(Location loc, SliceViewItemCanvas parentItem, XYSize locationSize, double marginThickness, DrawingOptions drawingOptions, List<LocationRectangleBase> allLocationRectangles)
            : base(loc, parentItem, locationSize, marginThickness, drawingOptions, allLocationRectangles)
        {
            ContSquare.MouseLeftButtonDown += Rectangle_MouseLeftButtonDown;
            ContSquare.MouseMove += Rectangle_MouseMove;

            // X is the row's index among the visible rows and Y the tier's index among the visible
            // tiers, so the third visible row gives X = 2.
            int x = parentItem.OverviewItem.VisibleRowNames.IndexOf(loc.Row);
            int y = parentItem.OverviewItem.VisibleTierNames.IndexOf(loc.Tier);

            positionInCoordinateSystem = new XYSize() { X = x, Y = y };
        }

        private void Rectangle_MouseMove(object sender, MouseEventArgs e)
        {
            //show mouse is over
            ((SliceViewItemCanvas)this.internalParentItem).CurrentMouseIsOver = this;            
            // Marking the event handled keeps it from reaching parent elements once this square
            // has claimed the hover.
            e.Handled = true;
        }

        /// <summary>
        /// A click selects this location, and MousePointsAtSecondContainer decides whether the
        /// first or the second container slot is the one chosen.
        /// </summary>
        private void Rectangle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //send out an event
            this.SetSelectedLocation(MousePointsAtSecondContainer());
            e.Handled = true;
        }

        public void SetSelectedLocation(bool secondContainer)
        {
            ((SliceViewItemCanvas)this.internalParentItem).SetSelectedLocation(this, secondContainer);
        }

        protected override ContainerSquare CreateContainerSquare(Location loc, XYSize locationSize, DrawingOptions drawingOptions)
        {
            // The square gets !loc.Hidden, and its selection, special and command flags all start
            // cleared before the reefer contents are drawn.
            ContainerSquare contSquare = new ContainerSquare(!loc.Hidden);

            contSquare.Height = locationSize.Y;
            contSquare.Width = locationSize.X;

            contSquare.HorizontalAlignment = HorizontalAlignment.Left;
            contSquare.VerticalAlignment = VerticalAlignment.Top;

            contSquare.Selected = false;
            contSquare.Selected2 = false;

            contSquare.Special = false;
            contSquare.CommandActive = false;
		    bool flashOne, flashTwo;

            // The shared drawer fills the square from the location's first and second reefers and
            // reports whether each one should flash, and those results are kept in the base's
            // flashing fields.
            GeneralLocationRectangle.DrawContainerSquare(contSquare, loc.GetFirstReefer(), loc.GetSecondReefer(), out flashOne, out flashTwo);

            m_Flashing = flashOne;
            m_Flashing2 = flashTwo;            

            //quality for scaling
            RenderOptions.SetBitmapScalingMode(contSquare, BitmapScalingMode.LowQuality);

            // Only the smooth edge mode turns on pixel snapping, while the sharp mode leaves it
            // off.
            contSquare.SnapsToDevicePixels = (drawingOptions.edgesMode == EdgesDrawingMode.Smooth);
            contSquare.Visibility = Visibility.Visible;
            contSquare.Radius = 0.75;

            return contSquare;
        }

        public override void CleanUp()
        {
            ContSquare.MouseLeftButtonDown -= Rectangle_MouseLeftButtonDown;
            ContSquare.MouseMove -= Rectangle_MouseMove;

            base.CleanUp();
        }
    }
}
