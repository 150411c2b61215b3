/*
 * Lays out equally sized slice elements in a wrap panel so that they fill the control as large as
 * possible. AddSlice takes the height-to-width ratio from the first slice's Viewbox canvas, adds
 * the slice and rescales, and a size change of the control also rescales. Rescale asks CalcSize
 * for the best cell size for the current child count and applies it, less an air margin, to every
 * child.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace WpfContainerPlan
{
    /// <summary>
    /// Interaction logic for SliceWrapPanel.xaml
    /// </summary>
    public partial class SliceWrapPanel : UserControl
    {
        /// <summary>
        /// Height divided by width of a slice; CalcSize keeps every cell to this shape.
        /// </summary>
        private double _ratio;
        /// <summary>
        /// Share of the larger cell side, in percent, used as the margin on each side of a slice.
        /// </summary>
        private double _airPercent;

        public SliceWrapPanel()
        {
            InitializeComponent();
            Ratio = 1;
            AirPercent = 0;
            this.SizeChanged += new System.Windows.SizeChangedEventHandler(BayWrapPanel_SizeChanged);
        }

        public Double Ratio
        {
            get { return _ratio; }
            set { _ratio = value; }
        }

        public Double AirPercent
        {
            get { return _airPercent; }
            set { _airPercent = value; }
        }

        public Int32 BayCount
        {
            get
            {
                return (this.TheWrapPanel.Children.Count);
            }
        }

        public void AddSlice(FrameworkElement newSlice)
        {
            // Only the first slice sets Ratio, and it must be a Viewbox holding a Canvas; later
            // slices reuse that shape.
            if (this.TheWrapPanel.Children.Count == 0)
            {
                System.Windows.Controls.Canvas cv = ((newSlice as System.Windows.Controls.Viewbox).Child as System.Windows.Controls.Canvas);
                Ratio = cv.Height / cv.Width;
            }
            this.TheWrapPanel.Children.Add(newSlice);
            // Called directly with null arguments, which the handler never reads, so the new slice
            // is sized at once.
            BayWrapPanel_SizeChanged(null, null);
        }

        public void Clear()
        {
            // Does not rescale; the next AddSlice or resize does.
            this.TheWrapPanel.Children.Clear();
        }

        #region Resizing

        private void Rescale()
        {
            if(this.TheWrapPanel.Children.Count>0)
            {
                double optimalWidth = 0; double optimalHeight = 0; double maxSizeSoFar = 0;
                CalcSize(this.TheWrapPanel.Children.Count, Ratio, this.ActualWidth, this.ActualHeight, 
                    out maxSizeSoFar, out optimalWidth, out optimalHeight);

                // Skips the layout when the margin takes up the whole cell, e.g. AirPercent 50 or
                // more on a square slice, or when the control has no size yet.
                if (optimalHeight > 0 && optimalWidth > 0)
                {
                    foreach (FrameworkElement pp in this.TheWrapPanel.Children)
                    {
                        pp.Width = optimalWidth;
                        pp.Height = optimalHeight;
                        pp.Margin = new Thickness(maxSizeSoFar);
                    }
                }
            }
        }

        private void CalcSize(Int32 noOfElements, Double ratio, 
                double windowWidth, double windowHeight,
                out Double marginToUse, out Double optimalWidth, out Double optimalHeight)
        {
            double bestWidth = 0;
            double bestHeight = 0;
            double maxSizeSoFar = 0;

            // Tries each split of the elements and keeps the one giving the largest cell area. For
            // 5 elements in 600 by 300 with ratio 1, cols 2 gives rows 3, width 200 and height
            // 200; the total height of 400 exceeds 300, so the height becomes 150 and the width
            // 150.
            for (int cols = 1; cols <= noOfElements; cols++)
            {
                // Assume everything will fit and we can scale the panel to fit the size
                int rows = noOfElements / cols;
                if (noOfElements % cols > 0)
                    rows++;

                double maxWidthPossible = windowWidth/rows;
                double maxHeightPossible = ratio * maxWidthPossible ;
                double thistotalheight = maxHeightPossible * cols;

                // If the stack is too tall, size from the height instead and derive the width from
                // the ratio.
                if (thistotalheight > windowHeight)
                {
                    maxHeightPossible = windowHeight/cols;
                    maxWidthPossible = maxHeightPossible/ratio ;
                }
                var area = maxHeightPossible * maxWidthPossible;

                if (area > maxSizeSoFar)
                {
                    maxSizeSoFar = area;
                    bestWidth = maxWidthPossible;
                    bestHeight = maxHeightPossible;
                }
            }
            // The margin is a percentage of the larger side, and each dimension loses it twice, so
            // with AirPercent 10 a 150 by 150 cell gives a margin of 15 and a 120 by 120 slice.
            double thisMargin = bestWidth;
            if (bestHeight > bestWidth)
                thisMargin = bestHeight;

            marginToUse = thisMargin * (AirPercent/100);
            optimalWidth = bestWidth-(marginToUse*2);
            optimalHeight = bestHeight-(marginToUse*2);
        }

        private void BayWrapPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Rescale();
        }

        #endregion
    }
}
