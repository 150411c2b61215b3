using System;
using System.Reflection;
using System.Windows;
using System.Drawing;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Utilities;
using Valreren.Translation;

namespace BelnoRen
{
    /// <summary>
    /// Interaction logic for AboutBaseShape.xaml
    /// </summary>
    public partial class AboutBaseShape : Window
    {
        readonly IStatisticsBroker myStatBroker;

        readonly IStatistics myStatistics;

        /// <summary>
        /// Both dependencies are read only in AboutWindow_Loaded, so they must be non-null by the
        /// time the window loads.
        /// </summary>
        public AboutBaseShape(IStatisticsBroker statBroker,
                              IStatistics statistics)
        {
            InitializeComponent();
            myStatBroker = statBroker;
            myStatistics = statistics;
        }

        void AboutWindow_Loaded(object sender, RoutedEventArgs e)
        {

            // Product logo:
            ProductLogo.Source = GetBitmapSource(Properties.Resources.Valreren6logo);

            // Company logo:
            CompanyLogo.Source = GetBitmapSource(Properties.Resources.LogoOnDarkblue);

            // ----Version------
            VersionIntro.Content = Translator.Translate("Version:");
            // Demo mode replaces the licence text entirely; the system name and IMO number are
            // shown only when the system is not in demo mode.
            if (myStatBroker.DemoMode == true)
            {
                VersionLine1.Content = Translator.Translate("This VALREREN system runs in");
                VersionLine2.Content = Translator.Translate("DEMO MODE - SIMULATED DATA");
            }
            else
            {
                VersionLine1.Content = Translator.Translate("This VALREREN system is licensed for");
                if (myStatistics.IsTerminal)
                    VersionLine2.Content = Translator.Translate("the terminal") + " " + myStatistics.SystemName;
                else
                {
                    VersionLine2.Content = myStatistics.SystemName;

                    // The unknown check ignores case but the IMO prefix check does not, and
                    // IMONumber must not be null because ToUpper is called on it. Example:
                    // SystemName "Alpha" with IMONumber "123" gives "Alpha - IMO 123", and with
                    // "IMO123" gives "Alpha - IMO123". A value starting with "unkn" adds nothing.
                    if (myStatistics.IMONumber.ToUpper().StartsWith("UNKN") == false)
                    {
                        // IMO no. is appended (1 space + "IMO" (added if necessary) + IMO no.)
                        VersionLine2.Content += " -";
                        if (myStatistics.IMONumber.StartsWith("IMO") == false) VersionLine2.Content += " IMO";
                        VersionLine2.Content += " " + myStatistics.IMONumber;
                    }
                }
            }

            var version = Assembly.GetExecutingAssembly().GetName().Version.ToString(4);
            VersionLine3.Content = "VALREREN 6 " + Translator.Translate("version") + ": " + version;

            VersionLine4.Content = Translator.Translate("Release date") + ": " + SubWCVersion.LatestRevisionDate;


            // ---Support---
            SupportIntro.Content = Translator.Translate("Support:");
            SupportLine1a.Content = Translator.Translate("Email");
            SupportLine2a.Content = Translator.Translate("Web");
            SupportLine3a.Content = Translator.Translate("Phone");
            SupportLine4a.Content = Translator.Translate("Fax");


            // ---Maker---
            MakerIntro.Content = Translator.Translate("Maker:");
            // Only that one word inside the XAML-defined text is translated; the rest of the text
            // is kept as written.
            MakerLine4.Content = MakerLine4.Content.ToString().Replace("Denmark",
                                                                       Translator.Translate("Denmark"));

            string ss = CopyRightLine1.Content.ToString().Replace("2008", SubWCVersion.LatestRevisionDate.Substring(0, 4));
            ss = ss.Replace("Copyright", Translator.Translate("Copyright")).Replace("by",Translator.Translate("by"));
            CopyRightLine1.Content = ss;

            
            CopyRightLine3.Content = Translator.Translate("All rights reserved");

        }
        /// <summary>
        /// Returns null for a null bitmap. Otherwise, pixels of exactly the given RGB colour are
        /// made transparent in the passed bitmap itself, which is then converted through a GDI
        /// bitmap handle into a WPF BitmapSource.
        /// </summary>
        BitmapSource GetBitmapSource(Bitmap resource)
        {
            BitmapSource bitmapsource = null;
            if (resource != null)
            {
                resource.MakeTransparent(System.Drawing.Color.FromArgb(8, 51, 143));
                IntPtr ip = resource.GetHbitmap();
                bitmapsource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(ip, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }

            return bitmapsource;
        }
        void ButClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        void AboutWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // Return closes the window as well, so either key dismisses it.
            if (e.Key == Key.Escape || e.Key == Key.Return)
                Close();
        }

        /// <summary>
        /// Counts clicks on the company logo. Only the value 0 triggers the recolouring, so it
        /// happens at most once per window.
        /// </summary>
        int index = 0;

        private void CompanyLogo_MouseDown(object sender, MouseButtonEventArgs e)
        {
            switch (index)
            {
                case 0:
                    {
                        // All three elements get the same colour, each through its own brush
                        // instance.
                        UnderVersion.Stroke = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 184, 224));
                        UnderSupport.Stroke = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 184, 224));
                        UnderMaker.Stroke = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 184, 224));
                    }
                    break;
            }
            index++;
        }
    }
}
