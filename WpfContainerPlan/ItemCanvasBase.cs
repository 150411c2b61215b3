using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using ContainerPlanModel;

namespace WpfContainerPlan
{
    /// <summary>
    /// Canvas of one overview item: a grid of location squares, one column per visible row name and
    /// one line per visible tier name, inside a margin, placed where the subclass says.
    /// </summary>
    internal abstract class ItemCanvasBase : IDisposable
    {
        /// <summary>
        /// Every item canvas of every plan, disposed together when the last plan control is
        /// cleaned up.
        /// </summary>
        public static readonly List<ItemCanvasBase> AllCanvases = new List<ItemCanvasBase>();

        protected OverviewCanvas internalParentOverviewCanvas;

        protected ItemCanvasBase(ContainerPlan containerPlan, OverviewItem item, OverviewCanvas parentCanvas, XYSize defaultItemSize,
            double marginThickness, DrawingOptions drawingOptions, List<LocationRectangleBase> allLocationRectangles, bool isTerminal)
        {
            OverviewItem = item;
            Slice = item.Slice;
            IsTerminal = isTerminal;
            internalParentOverviewCanvas = parentCanvas;

            Canvas = new Canvas();
            Canvas.Width = item.VisibleRowNames.Count * defaultItemSize.X + 2 * marginThickness;
            Canvas.Height = item.VisibleTierNames.Count * defaultItemSize.Y + 2 * marginThickness;
            ScreenPosition position = getItemPosition(item, marginThickness);
            Canvas.SetLeft(Canvas, position.X);
            Canvas.SetTop(Canvas, position.Y);
            if (drawingOptions.shadow.type != ShadowType.None)
                Canvas.Effect = new DropShadowEffect()
                {
                    Color = drawingOptions.shadow.color,
                    BlurRadius = drawingOptions.shadow.type == ShadowType.Blurred ? 4 : 0,
                    ShadowDepth = 2
                };

            foreach (Location loc in Slice.Locations)
            {
                LocationRectangleBase rectangle = createLocationRectangle(loc, defaultItemSize, marginThickness, drawingOptions, allLocationRectangles);
                Canvas.Children.Add(rectangle.ContSquare);
            }

            lock (AllCanvases)
                AllCanvases.Add(this);
        }

        public Canvas Canvas { get; private set; }
        public Slice Slice { get; private set; }
        public OverviewItem OverviewItem { get; private set; }
        public bool IsTerminal { get; private set; }

        protected abstract LocationRectangleBase createLocationRectangle(Location loc, XYSize locationSize, double marginThickness,
            DrawingOptions drawingOptions, List<LocationRectangleBase> allLocationRectangles);

        protected abstract ScreenPosition getItemPosition(OverviewItem item, double marginThickness);

        public virtual void Dispose()
        {
            Canvas.Children.Clear();
            internalParentOverviewCanvas = null;
        }
    }
}
