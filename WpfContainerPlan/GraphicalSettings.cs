using System.Windows.Media;

namespace WpfContainerPlan
{
    /// <summary>
    /// The brushes of the container plan, shared by every control so that a square's state can be
    /// told from its brush. All are frozen and may be used from any thread.
    /// </summary>
    public static class GraphicalSettings
    {
        public static readonly Brush BackgroundBrush = Make(5, 34, 92);
        public static readonly Brush EditBackgroundBrush = Make(92, 34, 5);
        public static readonly Brush SliceBackgroundBrush = Make(172, 198, 251);
        public static readonly Brush CoordinateSystemBrush = Make(205, 209, 176);
        public static readonly Brush CoordinateSystemHighlightBrush = Make(255, 255, 0);
        public static readonly Brush CoordinateSystemHighlightTextBrush = Make(255, 0, 0);
        public static readonly Brush LocationSelectionBrush = Make(255, 255, 0);

        // Location states, in the colours of the monitor's lists
        public static readonly Brush ReeferOK_Brush = Make(0x79, 0xae, 0x78);
        public static readonly Brush ReeferOKbyRDC_Brush = Make(0xb4, 0xe6, 0xb3);
        public static readonly Brush AckedAlarm_Brush = Make(90, 0, 0);
        public static readonly Brush FlashRed_Brush = Make(255, 0, 0);
        public static readonly Brush FlashYellow_Brush = Make(255, 255, 0);
        public static readonly Brush DataObsoleted_Brush = Make(223, 194, 102);
        public static readonly Brush ModemAvailable_Brush = Make(102, 166, 194);
        public static readonly Brush NoModem_Brush = Make(255, 255, 255);
        public static readonly Brush EmptyLoation_Brush = Make(128, 128, 128);
        public static readonly Brush HideDueToLicenseBrush = Make(128, 0, 128);
        public static readonly Brush SpecialBrush = Make(0, 0, 255);
        public static readonly Brush CommandActiveBrush = Make(0, 0, 0);

        /// <summary>
        /// Red or yellow after the alarm flash phase of the plan, so every flashing square shows
        /// the same colour at the same time.
        /// </summary>
        public static Brush GetFlashingBrush()
        {
            return ContainerPlanUserControl.FlipFlop ? FlashRed_Brush : FlashYellow_Brush;
        }

        static Brush Make(byte r, byte g, byte b)
        {
            SolidColorBrush brush = new SolidColorBrush(Color.FromRgb(r, g, b));
            brush.Freeze();
            return brush;
        }
    }
}
