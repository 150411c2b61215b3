using System.Drawing;

namespace Valreren.Graphics
{
    /// <summary>
    /// Static class that exposes the images used in the software. This class is needed to
    /// make use of the same image several times.
    /// </summary>
    public static class GraphicResources
    {
        /*                                                        *\
        \*                HELP METHODS                            */
        /// <summary>
        /// Sets the transparent color to magenta. This is done via a MakeTransparent-method.
        /// Every color that is magenta will therefore be transparent.
        /// </summary>
        /// <param name="bitmap">   The bitmap that will get a transparent color </param>
        /// <returns> The transparent bitmap </returns>
        private static Bitmap GetTransparentBitmap(Bitmap bitmap)
        {
            // Changes the bitmap passed in and returns that same instance, so the caller's bitmap
            // is altered too. Only exact magenta (255, 0, 255) becomes transparent.
            bitmap.MakeTransparent(Color.Magenta);
            return bitmap;
        }



        /*                                                        *\
        \*                    ICONS                               */
        /// <summary>
        /// The GlobDraw application
        /// </summary>
        /// <param name="nightColorActive"> Nightcolour mode setting of the user </param>
        /// <returns> The ValrerenApp icon </returns>
        public static Icon ValrerenIcon(bool nightColorActive)
        {
            // Icons are returned as the resource gives them, and only bitmaps go through the
            // magenta transparency step.
            if (nightColorActive)
            {return ValrerenResources.ValrerenAppNight;}
            return ValrerenResources.ValrerenApp;
        }


        /// <summary>
        /// Icon for BlueContainers
        /// </summary>
        /// <param name="nightColorActive"> Nightcolour mode setting of the user </param>
        /// <returns> BlueContainer icon </returns>
        public static Icon ContCaptionBlue(bool nightColorActive)
        {
            // Every icon method here follows one rule: the night icon when nightColorActive is
            // true, otherwise the day icon.
            if (nightColorActive)
            {return ValrerenResources.ContCapBlueNight;}
            return ValrerenResources.ContCapBlue;
        }


        /// <summary>
        /// Icon for GreenContainers
        /// </summary>
        /// <param name="nightColorActive"> Nightcolour mode setting of the user </param>
        /// <returns> GreenContainer icon </returns>
        public static Icon ContCaptionGreen(bool nightColorActive)
        {
            if (nightColorActive)
            {return ValrerenResources.ContCapGreenNight;}
            return ValrerenResources.ContCapGreen;
        }


        /// <summary>
        /// Icon for RedContainers
        /// </summary>
        /// <param name="nightColorActive"> Nightcolour mode setting of the user </param>
        /// <returns> RedContainer icon </returns>
        public static Icon ContCaptionRed(bool nightColorActive)
        {
            if (nightColorActive)
            {return ValrerenResources.ContCapRedNight;}
            return ValrerenResources.ContCapRed;
        }


        /// <summary>
        /// Icon for WhiteContainers
        /// </summary>
        /// <param name="nightColorActive"> Nightcolour mode setting of the user </param>
        /// <returns> WhiteContainer icon </returns>
        public static Icon ContCaptionWhite(bool nightColorActive)
        {
            if (nightColorActive)
            {return ValrerenResources.ContCapWhiteNight;}
            return ValrerenResources.ContCapWhite;
        }


        /// <summary>
        /// Icon for YellowContainers
        /// </summary>
        /// <param name="nightColorActive"> Nightcolour mode setting of the user </param>
        /// <returns> YellowContainer icon </returns>
        public static Icon ContCaptionYellow(bool nightColorActive)
        {
            if (nightColorActive)
            {return ValrerenResources.ContCapYellowNight;}
            return ValrerenResources.ContCapYellow;
        }


        /// <param name="nightColorActive"> Nightcolour mode setting of the user </param>
        /// <returns> Multiview icon </returns>
        public static Icon MultiviewCaption(bool nightColorActive)
        {
            if (nightColorActive)
            {return ValrerenResources.MultiViewCapNight;}
            return ValrerenResources.MultiViewCap;
        }


        //----------------------------------------------------------//


        /// <param name="nightColorActive"> Nightcolour mode setting of the user </param>
        /// <param name="res"> The selected resolution of the window canvas </param>
        /// <returns> Globen icon </returns>
        public static Bitmap Globen(bool nightColorActive, Resolution res)
        {
            // Each listed resolution has a day and a night image, and the night one is chosen when
            // nightColorActive is true.
            switch (res)
            {
                case Resolution.Res1024x768:
                    if (nightColorActive)
                    {return ValrerenResources.Globen1024x768_nat;}
                    return ValrerenResources.Globen1024x768;
                case Resolution.Res1280x1024:
                    if (nightColorActive)
                    {return ValrerenResources.Globen1280x1024_nat;}
                    return ValrerenResources.Globen1280x1024;
                case Resolution.Res1600x1200:
                    if (nightColorActive)
                    {return ValrerenResources.Globen1600x1200_nat;}
                    return ValrerenResources.Globen1600x1200;
                // Any other Resolution value falls back to the 1600x1200 images, so a new
                // resolution needs its own case to get its own map.
                default:
                    if (nightColorActive)
                    {return ValrerenResources.Globen1600x1200_nat;}
                    return ValrerenResources.Globen1600x1200;
            }
        }


        /// <param name="nightColorActive"> Nightcolour mode setting of the user </param>
        /// <returns> The red alarm diode</returns>
        public static Bitmap AlarmDiodeRed(bool nightColorActive)
        {
            Bitmap res;
            // Unlike the Globen maps, the diode images have magenta made transparent.
            if (nightColorActive)
                res = GetTransparentBitmap(ValrerenResources.AlarmDiodeRedNight);
            else
                res = GetTransparentBitmap(ValrerenResources.AlarmDiodeRedDay);
            return res;
        }


        /// <param name="nightColorActive"> Nightcolour mode setting of the user </param>
        /// <returns> The yellow alarm diode</returns>
        public static Bitmap AlarmDiodeYellow(bool nightColorActive)
        {
            Bitmap res;
            if (nightColorActive)
                res = GetTransparentBitmap(ValrerenResources.AlarmDiodeYellowNight);
            else
                res = GetTransparentBitmap(ValrerenResources.AlarmDiodeYellowDay);
            return res;
        }



        /*                                                        *\
        \*                    MENU IMAGES                         */
        public static Bitmap BestFit
        {
            // Each read fetches the resource and runs the transparency step again. Menu images are
            // the same in day and night mode.
            get { return GetTransparentBitmap(ValrerenResources.BestFit); }
        }


        public static Bitmap ClearFilter
        {
            get { return GetTransparentBitmap(ValrerenResources.ClearFilter); }
        }


        public static Bitmap ClearGrouping
        {
            get { return GetTransparentBitmap(ValrerenResources.ClearGrouping); }
        }


        public static Bitmap GroupByThisColumn
        {
            get { return GetTransparentBitmap(ValrerenResources.GroupByThisColumn); }
        }


        public static Bitmap RuntimeColumnCustomization
        {
            get { return GetTransparentBitmap(ValrerenResources.RuntimeColumnCustomization); }
        }
    }
}
