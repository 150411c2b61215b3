/*
 * Supplies the square that draws a location in an overview, sized to the given location size and
 * drawn from the location's first and second reefer. The base constructor calls
 * CreateContainerSquare before it positions the square and wires events, so this runs during base
 * construction.
 */
namespace WpfContainerPlan
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;

    using ContainerPlanModel;
    using Valreren.Framework.Business.Interfaces;

    /// <summary>
    /// Represents the location in an Overview
    /// </summary>
    internal class OverviewLocationRectangle : LocationRectangleBase
    {
        #region Constructors

        public OverviewLocationRectangle(Location loc, OverviewItemCanvas parentItem, XYSize locationSize, double marginThickness,
            DrawingOptions drawingOptions, List<LocationRectangleBase> allLocationRectangles)
            : base( loc, parentItem, locationSize, marginThickness, drawingOptions, allLocationRectangles)
        {
        }

        #endregion

        protected override ContainerSquare CreateContainerSquare(Location loc, XYSize locationSize, DrawingOptions drawingOptions)
        {
            // Passed the inverse of the location's Hidden flag; the base constructor also sets the
            // square's Hidden from the location afterward.
            ContainerSquare cs = new ContainerSquare(!loc.Hidden);
            cs.Height = locationSize.Y;
            cs.Width = locationSize.X;

            cs.HorizontalAlignment = HorizontalAlignment.Left;
            cs.VerticalAlignment = VerticalAlignment.Top;

            cs.Selected = false;
            cs.Selected2 = false;

            RenderOptions.SetBitmapScalingMode(cs, BitmapScalingMode.NearestNeighbor);
            // Snapping to device pixels is turned on only for the Smooth edges mode.
            cs.SnapsToDevicePixels = drawingOptions.edgesMode == EdgesDrawingMode.Smooth;
            //existing containers are not special containers, until they become one
            cs.Special = false;

            cs.CommandActive = false;

            // Fills the inherited flashing flags used by TrigFlashRedraw, so flashing works before
            // the first Redraw.
            GeneralLocationRectangle.DrawContainerSquare(cs, loc.GetFirstReefer(), loc.GetSecondReefer(),out m_Flashing,out m_Flashing2);

            return cs;
        }
    }
}
