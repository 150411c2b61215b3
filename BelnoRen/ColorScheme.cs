namespace BelnoRen
{
    /// <summary>
    /// The colour scheme of the monitor: where its data lies and whether the night colours are on.
    /// </summary>
    public static class ColorScheme
    {
        public static string DataPath { get; set; }

        public static bool NightColorsActive { get; private set; }

        public static void ApplyColorScheme(bool night)
        {
            NightColorsActive = night;
        }
    }
}
