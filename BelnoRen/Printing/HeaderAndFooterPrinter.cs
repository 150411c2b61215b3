 /*
  * Adds a shared header and footer to a DevExpress printable link and then previews, prints or
  * exports its document. A constructor subscribes to the link's header and footer area events,
  * sets fixed margins and A4 paper on the link, and ties a printing system to it. Whenever that
  * system's page settings change, the fixed margins are written back. The header handlers draw the
  * title, installation name, page counter and time, and the footer draws a logo image.
  * PrintExportDirect rebuilds the document for printer and PDF targets so these areas appear, and
  * maps any failure to a PrintExportResult.
  */
 using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using Valreren.Foundation.LogHandling;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Utilities;
using Valreren.Translation;
using Valreren.Utilities.Exceptions;
using Valreren.Utilities.Logging;

namespace BelnoRen.Printing
{
    public class HeaderAndFooterPrinter : IDisposable
    {
        // Utility class to run a Print Preview of a link. 
        // Doubled up header lines   -> title
        //                           -> time
        // Doubled up footer lines   -> logo                         

        public enum PrintExportResult
        {
            /// <summary>
            /// Returned by PrintExportDirect: Success when the call finishes, OtherError for an
            /// unknown target, and otherwise whatever DetermineFailureReason chooses after an
            /// exception.
            /// </summary>
            Success,
            OtherError,
            PrinterNotAvailable,
            FileNotWriteable,
            FolderNotFound,
            FolderNotWriteable,
            DriveNotFound,
            ContainerListNotFound
        }

        // Title positioning
        private int m_TopMargin = 110;
        /// <summary>
        /// These margins are copied both to the link and to the printing system's page settings;
        /// the header bricks are drawn inside the top margin area, at Y 30 and Y 50.
        /// </summary>
        private int m_RightMargin = 30;
        private int m_LeftMargin = 30;
        private int m_BottomMargin = 60;

        private PrintableComponentLink m_Link;
        /// <summary>
        /// Static, so it is shared by every instance and changed only through SetInstallationName;
        /// any header drawn after a change uses the new name.
        /// </summary>
        private static string m_InstallationName = "DEMO System";
        private string m_Title;
        private string m_Time;
        private bool m_Disposed;
        /// <summary>
        /// The first constructor creates a new printing system and adds the link to it; the second
        /// uses the link's own printing system.
        /// </summary>
        private DevExpress.XtraPrinting.PrintingSystem m_ps;
        /// <summary>
        /// Set only by the second constructor; with the first one it keeps the enum's default
        /// value, which PrintExportDirect then switches on.
        /// </summary>
        private PrintExportTargets m_Target;


        /// <summary>
        /// Preview constructor: paper kind and orientation are set on the new printing system
        /// directly, and the page dialog is enabled so the user can edit the page setup from the
        /// preview.
        /// </summary>
        public HeaderAndFooterPrinter(PrintableComponentLink thePrintingLink,
                                      String theTitle,
                                      bool landscape,
                                      String theTime)
        {
            m_Link = thePrintingLink;
            m_Disposed = false;
            m_Title = theTitle;
            m_Time = theTime;

            // Subscribed before any document is built, so the marginal areas are drawn whenever
            // the link later creates its pages.
            m_Link.CreateMarginalHeaderArea += m_Link_CreateMarginalHeaderArea;
            m_Link.CreateMarginalFooterArea += m_Link_CreateMarginalFooterArea;

            // Configure the link with essential information
            m_ps = new DevExpress.XtraPrinting.PrintingSystem();

            SetLinkMargins();
            m_Link.PaperKind = PaperKind.A4;
            m_Link.Landscape = landscape;

            m_ps.Links.AddRange(new object[] {m_Link});

            m_ps.PageSettings.PaperKind = PaperKind.A4;
            m_ps.PageSettings.Landscape = landscape;

            m_ps.PageSettingsChanged += m_ps_PageSettingsChanged;
            m_Link.EnablePageDialog = true;

            
        }


        /// <summary>
        /// Constructor for PrintExportDirect: it records the target, and the margins, paper and
        /// orientation go to the link's own printing system in one call.
        /// </summary>
        public HeaderAndFooterPrinter(PrintableComponentLink thePrintingLink,
                                    String theTitle,
                                    bool landscape,
                                    String theTime,PrintExportTargets target)
        {
            m_Link = thePrintingLink;
            m_Disposed = false;
            m_Title = theTitle;
            m_Target = target;
            m_Time = theTime;

            m_Link.CreateMarginalHeaderArea += m_Link_CreateMarginalHeaderArea;
            m_Link.CreateMarginalFooterArea += m_Link_CreateMarginalFooterArea;

           
            // Configure the link with essential information
            m_ps = m_Link.PrintingSystem;

            SetLinkMargins();
            m_Link.PaperKind = PaperKind.A4;
            m_Link.Landscape = landscape;

            SetPrinterSystemPageSettings(false, landscape, PaperKind.A4);

            // Subscribed only after the page settings are written, so the handler only reacts to
            // later changes.
            m_ps.PageSettingsChanged += m_ps_PageSettingsChanged;
        }

        private void SetLinkMargins()
        {
            m_Link.Margins.Left = m_LeftMargin;
            m_Link.Margins.Right = m_RightMargin;
            m_Link.Margins.Top = m_TopMargin;
            m_Link.Margins.Bottom = m_BottomMargin;
        }

        /// <summary>
        /// With marginsOnly true, only the four margins are written and landscape and pk are
        /// ignored, so paper kind and orientation stay as they are.
        /// </summary>
        private void SetPrinterSystemPageSettings(bool marginsOnly,bool landscape,PaperKind pk)
        {
            m_ps.PageSettings.TopMargin = m_TopMargin;
            m_ps.PageSettings.RightMargin = m_RightMargin;
            m_ps.PageSettings.LeftMargin = m_LeftMargin;
            m_ps.PageSettings.BottomMargin = m_BottomMargin;
            if (marginsOnly)
                return;
            m_ps.PageSettings.PaperKind = pk;
            m_ps.PageSettings.Landscape = landscape;
        }

        private void SetPrinterSystemMargins()
        {
            SetPrinterSystemPageSettings(true, false, PaperKind.A4);
        }

        /// <summary>
        /// Any page settings change, such as the user editing margins in the page dialog, snaps the
        /// margins back to the fixed values while keeping the paper and orientation.
        /// </summary>
        private void m_ps_PageSettingsChanged(object sender, System.EventArgs e)
        {
            SetPrinterSystemMargins();
        }

        public void OpenPrintPreview(IWin32Window owner)
        {
            OpenPrintPreview(owner, true);
        }

        /// <summary>
        /// The wait form is shown and held for one second before the modal preview opens;
        /// PreviewFormEx_Shown closes it once the preview form appears.
        /// </summary>
        public void OpenPrintPreview(IWin32Window owner, bool showWaitForm)
        {
            if (showWaitForm)
            {
                WaitForm.Show(Translator.Translate("Preparing print preview..."), false);
                Thread.Sleep(1000);
            }
            // Subscribed on each call and removed inside the handler itself, so it runs once per
            // preview.
            m_ps.PreviewFormEx.Shown += PreviewFormEx_Shown;
   
            m_Link.ShowPreviewDialog(owner);
        }

        private void PreviewFormEx_Shown(object sender, System.EventArgs e)
        {
            WaitForm.Close();
            m_ps.PreviewFormEx.Shown -= PreviewFormEx_Shown;
        }

        /// <summary>
        /// Header and footer are rebuilt only for the Printer and Pdf targets; CSV, text, XLS and
        /// XLSX export the document as it was already created. CSV uses a semicolon as its
        /// separator. An unknown target returns OtherError without exporting, and any exception is
        /// passed to DetermineFailureReason.
        /// </summary>
        public PrintExportResult PrintExportDirect(string destination)
        {
            try
            {
                switch (m_Target)
                {
                    case PrintExportTargets.Printer:
                        AddHeaderAndFooter();
                        m_Link.PrintingSystem.Print(destination);
                        break;
                    case PrintExportTargets.Pdf:
                        AddHeaderAndFooter();
                        m_Link.PrintingSystem.ExportToPdf(destination);
                        break;
                    case PrintExportTargets.Csv:
                        CsvExportOptions opts = new CsvExportOptions();
                        opts.Separator = ";";
                        m_Link.PrintingSystem.ExportToCsv(destination, opts);
                        break;
                    case PrintExportTargets.Txt:
                        m_Link.PrintingSystem.ExportToText(destination);
                        break;
                    case PrintExportTargets.Xls:
                        m_Link.PrintingSystem.ExportToXls(destination);
                        break;
                    case PrintExportTargets.Xlsx:
                        m_Link.PrintingSystem.ExportToXlsx(destination);
                        break;
                    default:
                        return PrintExportResult.OtherError;
                }
            }
            catch (Exception ex)
            {
                //determine the issue
                return DetermineFailureReason(destination, ex.Message);
            }
            return PrintExportResult.Success;
        }

        /// <summary>
        /// For the printer target, only the exception message is checked, case-insensitively. For
        /// file targets, the drive, folder and file are checked in that order, and the first
        /// failing check decides the result.
        /// </summary>
        private PrintExportResult DetermineFailureReason(string destination, string exceptionMsg)
        {
            if (m_Target == PrintExportTargets.Printer)
            {
                if (exceptionMsg.ToLower().Contains("printer is unavailable"))
                    return PrintExportResult.PrinterNotAvailable;
                                    
                return PrintExportResult.OtherError;
            }
            else
            {
                //file|directory not exist 
                //file not writeable
                // volume not exist
                string pathRoot = System.IO.Path.GetPathRoot(destination);
                // Example: for destination "D:\Reports\a.pdf" the root "D:\" is compared with each
                // drive's name; if no drive matches, DriveNotFound is returned.
                System.IO.DriveInfo[] drives = System.IO.DriveInfo.GetDrives();

                bool driveExists = false;
                foreach (System.IO.DriveInfo drive in drives)
                {
                    if (drive.Name.Equals(pathRoot))
                    {
                        driveExists = true;
                        break;
                    }
                }
                if (!driveExists)
                    return PrintExportResult.DriveNotFound;
                // The variable is reused for the directory, e.g. "D:\Reports" for the example
                // above.
                pathRoot = System.IO.Path.GetDirectoryName(destination);
                if (!System.IO.Directory.Exists(pathRoot))
                    return PrintExportResult.FolderNotFound;
                var folder = new System.IO.DirectoryInfo(pathRoot);
                var file = new System.IO.FileInfo(destination);
                // A read-only flag on an existing file yields FileNotWriteable; when the file does
                // not exist, the case is reported as FolderNotWriteable.
                if (file.IsReadOnly)
                {
                    if (file.Exists)
                        return PrintExportResult.FileNotWriteable;
                    else
                        return PrintExportResult.FolderNotWriteable;
                }
                // Reached when the drive and folder exist and the file is not flagged read-only,
                // so the cause stays unknown.
                return PrintExportResult.OtherError;
            }
        }


        #region PrintDialog

        /// <summary>
        /// The link's document was made before this class attached its header and footer handlers;
        /// made again, its pages get them.
        /// </summary>
        private void AddHeaderAndFooter()
        {
            m_Link.CreateDocument();
        }

        /// <summary>
        /// Affects all instances, because the field is static.
        /// </summary>
        public static void SetInstallationName(string installationName)
        {
            m_InstallationName = installationName;
        }

        /// <summary>
        /// Draws the title in 20 pt bold Arial at Y 30, in a rectangle sized to the measured text
        /// and centred. Any exception is logged under the ignore category, so the rest of the
        /// header is still drawn.
        /// </summary>
        private void DrawTitle(BrickGraphics gr)
        {
            try
            {
                gr.BackColor = Color.Transparent;
                gr.Font = new Font("Arial", 20, FontStyle.Bold);

                SizeF textSize = gr.MeasureString(m_Title);

            
                PageInfoBrick pageInfoBrick = gr.DrawPageInfo(PageInfo.None,
                                        m_Title,
                                        Color.Black,
                                        new RectangleF(new PointF(0, 30),
                                        gr.MeasureString(m_Title)), BorderSide.None);
                pageInfoBrick.Alignment = BrickAlignment.Center;
            }
            catch (Exception ex)
            {
                // Ignore
                ExceptionHelper.HandleException(ex, ValreRenCategory.StandardIgnore);
            }
        }

        /// <summary>
        /// Draws the installation name in 10 pt Arial on the same Y 30 row as the title, but
        /// aligned to the left (near) side.
        /// </summary>
        private void DrawInstallationName(BrickGraphics gr)
        {
            try
            {
                gr.BackColor = Color.Transparent;
                gr.Font = new Font("Arial", 10);

                SizeF textSize = gr.MeasureString(m_InstallationName);


                var pageInfoBrick = gr.DrawPageInfo(PageInfo.None,
                                        m_InstallationName,
                                        Color.Black,
                                        new RectangleF(new PointF(0, 30),
                                        gr.MeasureString(m_InstallationName)), BorderSide.None);
                pageInfoBrick.Alignment = BrickAlignment.Near;
                pageInfoBrick.HorzAlignment = HorzAlignment.Near;
            }
            catch (Exception ex)
            {
                // Ignore
                ExceptionHelper.HandleException(ex, ValreRenCategory.StandardIgnore);
            }
        }

        /// <summary>
        /// The rectangle has zero width; far alignment places the text at the right edge at Y 30.
        /// NumberOfTotal fills the placeholders with the current page and the page count, e.g.
        /// "Page 2 of 5".
        /// </summary>
        private void DrawPageNumbers(BrickGraphics gr)
        {
            try
            {
                PageInfoBrick PIBricks;
                var rec = new RectangleF();

                rec.Height = 20;
                rec.Y = 30;
                gr.Font = new Font("Arial", 10);
                PIBricks = gr.DrawPageInfo(PageInfo.NumberOfTotal, "Page {0} of {1}   ", Color.Black, rec, BorderSide.None);
                PIBricks.Alignment = BrickAlignment.Far;
                PIBricks.HorzAlignment = HorzAlignment.Far;
            }
            catch (Exception ex)
            {
                // Swallow
                ExceptionHelper.HandleException(ex, ValreRenCategory.StandardIgnore);
            }
        }

        /// <summary>
        /// Draws the time text given at construction at Y 50, right-aligned, just below the page
        /// counter; it does not change between pages.
        /// </summary>
        private void DrawDateTime(BrickGraphics gr)
        {
            try
            {
                PageInfoBrick PIBricks;
                var rec = new RectangleF();

                rec.Height = 20;
                rec.Y = 50;
                gr.Font = new Font("Arial", 10);
                PIBricks = gr.DrawPageInfo(PageInfo.None, m_Time, Color.Black, rec, BorderSide.None);
                PIBricks.Alignment = BrickAlignment.Far;
                PIBricks.HorzAlignment = HorzAlignment.Far;
            }
            catch (Exception ex)
            {
                // Swallow
                ExceptionHelper.HandleException(ex, ValreRenCategory.StandardIgnore);
            }
        }

        /// <summary>
        /// The image is loaded from a path relative to the current working directory each time a
        /// footer is drawn; if loading fails, the error is logged and the footer stays empty.
        /// </summary>
        private void DrawLogo(BrickGraphics gr)
        {
            try
            {
                var image = Image.FromFile(@"Printing\FooterLogo.gif");
                var pBrick = gr.DrawPageImage(image, new RectangleF(0, 0, image.Width, image.Height), BorderSide.None,
                                            Color.Transparent);

                pBrick.Alignment = BrickAlignment.Center;
            }
            catch (Exception ex)
            {
                // Swallow
                ExceptionHelper.HandleException(ex, ValreRenCategory.StandardIgnore);
            }
        }





        #endregion

        /// <summary>
        /// All four drawers share one graphics object, so each sets its own font before drawing.
        /// </summary>
        private void m_Link_CreateMarginalHeaderArea(object sender, CreateAreaEventArgs e)
        {
            DrawTitle(e.Graph);
            DrawInstallationName(e.Graph);
            DrawPageNumbers(e.Graph);
            DrawDateTime(e.Graph);
        }

        private void m_Link_CreateMarginalFooterArea(object sender, CreateAreaEventArgs e)
        {
            DrawLogo(e.Graph);
        }

        #region IDisposable Support

        /// <summary>
        /// The flag is set first, so repeated calls do nothing. It detaches the three event
        /// handlers and drops the link reference.
        /// </summary>
        public void Dispose()
        {
            if (!m_Disposed)
            {
                m_Disposed = true;
                m_Link.CreateMarginalHeaderArea -= m_Link_CreateMarginalHeaderArea;
                m_Link.CreateMarginalFooterArea -= m_Link_CreateMarginalFooterArea;
                m_ps.PageSettingsChanged -= m_ps_PageSettingsChanged;
                m_Link = null;
            }
        }

        #endregion
    }
}
