// Stand-in for the DevExpress WinForms printing (DevExpress.XtraPrinting): only the members the client
// calls. A link lays out its component (a grid's rows, or a picture of any other control) in pages with
// the header and footer bricks its handlers draw; pages are previewed in a window of page pictures, printed
// through a Windows Forms PrintDocument and exported to PDF (PDFsharp), CSV, text and spreadsheets.
// Not the vendor's code.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;

namespace DevExpress.XtraPrinting
{
    public enum PageInfo { None, NumberOfTotal }
    public enum BrickAlignment { None, Near, Center, Far }
    public enum BorderSide { None }

    public abstract class Brick
    {
        internal Brick(RectangleF rect, Font font) { Rect = rect; Font = font; }
        internal RectangleF Rect { get; }
        internal Font Font { get; }
        public BrickAlignment Alignment { get; set; }
        public HorzAlignment HorzAlignment { get; set; }
        internal abstract SizeF Size(System.Drawing.Graphics g, int page, int pages);
        internal abstract void Draw(System.Drawing.Graphics g, RectangleF r, int page, int pages);

        /// <summary>Places the brick in an area of the page: Center and Far move it across the area's width.</summary>
        internal void Place(System.Drawing.Graphics g, RectangleF area, int page, int pages)
        {
            var size = Size(g, page, pages);
            float w = Rect.Width > 0 ? Math.Max(Rect.Width, size.Width) : size.Width, h = Rect.Height > 0 ? Rect.Height : size.Height;
            float x = Alignment == BrickAlignment.Center ? area.Left + (area.Width - w) / 2 : Alignment == BrickAlignment.Far ? area.Right - w : area.Left + Rect.X;
            Draw(g, new RectangleF(x, area.Top + Rect.Y, w, h), page, pages);
        }
    }

    /// <summary>A text; with PageInfo.NumberOfTotal, {0} is the page number and {1} the page count.</summary>
    public class PageInfoBrick : Brick
    {
        readonly PageInfo info; readonly string format; readonly Color color;
        internal PageInfoBrick(PageInfo info, string format, Color color, RectangleF rect, Font font) : base(rect, font) { this.info = info; this.format = format ?? ""; this.color = color; }
        internal string Text(int page, int pages) =>
            info == PageInfo.NumberOfTotal ? string.Format(format, page, pages) : format;
        internal override SizeF Size(System.Drawing.Graphics g, int page, int pages) => g.MeasureString(Text(page, pages), Font);
        internal override void Draw(System.Drawing.Graphics g, RectangleF r, int page, int pages)
        {
            using (var b = new SolidBrush(color)) g.DrawString(Text(page, pages), Font, b, r.Location);
        }
    }

    public class ImageBrick : Brick
    {
        readonly Image image;
        internal ImageBrick(Image image, RectangleF rect) : base(rect, null) { this.image = image; }
        internal override SizeF Size(System.Drawing.Graphics g, int page, int pages) => Rect.Size;
        internal override void Draw(System.Drawing.Graphics g, RectangleF r, int page, int pages) => g.DrawImage(image, r);
    }

    /// <summary>Collects the bricks a header or footer handler draws.</summary>
    public class BrickGraphics
    {
        static readonly System.Drawing.Graphics measure = System.Drawing.Graphics.FromImage(new Bitmap(1, 1));
        internal readonly List<Brick> Bricks = new List<Brick>();
        public Color BackColor { get; set; }
        public Font Font { get; set; } = SystemFonts.DefaultFont;
        public SizeF MeasureString(string text) => measure.MeasureString(text ?? "", Font);
        public PageInfoBrick DrawPageInfo(PageInfo info, string format, Color foreColor, RectangleF rect, BorderSide sides)
        {
            var b = new PageInfoBrick(info, format, foreColor, rect, Font); Bricks.Add(b); return b;
        }
        public ImageBrick DrawPageImage(Image image, RectangleF rect, BorderSide sides, Color backColor)
        {
            var b = new ImageBrick(image, rect); Bricks.Add(b); return b;
        }
    }

    public class CreateAreaEventArgs : EventArgs
    {
        public CreateAreaEventArgs(BrickGraphics graph) { Graph = graph; }
        public BrickGraphics Graph { get; }
    }
    public delegate void CreateAreaEventHandler(object sender, CreateAreaEventArgs e);

    public class CsvExportOptions
    {
        public string Separator { get; set; } = ",";
    }

    /// <summary>Paper, orientation and margins (hundredths of an inch); PageSettingsChanged tells of a real change.</summary>
    public class XtraPageSettings
    {
        readonly PrintingSystem owner;
        PaperKind paperKind = PaperKind.A4; bool landscape;
        internal XtraPageSettings(PrintingSystem owner) { this.owner = owner; }
        internal Margins Margins { get; } = new Margins(100, 100, 100, 100);
        public PaperKind PaperKind { get => paperKind; set => Set(ref paperKind, value); }
        public bool Landscape { get => landscape; set => Set(ref landscape, value); }
        public int TopMargin { get => Margins.Top; set { if (Margins.Top != value) { Margins.Top = value; owner.OnPageSettingsChanged(); } } }
        public int BottomMargin { get => Margins.Bottom; set { if (Margins.Bottom != value) { Margins.Bottom = value; owner.OnPageSettingsChanged(); } } }
        public int LeftMargin { get => Margins.Left; set { if (Margins.Left != value) { Margins.Left = value; owner.OnPageSettingsChanged(); } } }
        public int RightMargin { get => Margins.Right; set { if (Margins.Right != value) { Margins.Right = value; owner.OnPageSettingsChanged(); } } }
        void Set<T>(ref T field, T value) { if (Equals(field, value)) return; field = value; owner.OnPageSettingsChanged(); }
    }

    public class LinkCollection : Collection<PrintableComponentLink>
    {
        readonly PrintingSystem owner;
        internal LinkCollection(PrintingSystem owner) { this.owner = owner; }
        public void AddRange(object[] links) { foreach (PrintableComponentLink l in links) Add(l); }
        protected override void InsertItem(int index, PrintableComponentLink item) { item.PrintingSystem = owner; base.InsertItem(index, item); }
    }

    /// <summary>Prints, previews and exports the document of its first link.</summary>
    public class PrintingSystem : Component
    {
        PreviewForm preview;
        public PrintingSystem() { PageSettings = new XtraPageSettings(this); Links = new LinkCollection(this); }
        public XtraPageSettings PageSettings { get; }
        public LinkCollection Links { get; }
        public event EventHandler PageSettingsChanged;
        internal void OnPageSettingsChanged() => PageSettingsChanged?.Invoke(this, EventArgs.Empty);
        public Form PreviewFormEx => preview ?? (preview = new PreviewForm(this));
        PrintableComponentLink Link => Links.FirstOrDefault() ?? throw new InvalidOperationException("The printing system has no link.");

        internal void ShowPreview(IWin32Window owner)
        {
            var form = (PreviewForm)PreviewFormEx;
            form.ShowPages(Link.RenderPages(1f));
            form.ShowDialog(owner);
        }

        /// <summary>The document's pages one under the other, with buttons to print them and to close.</summary>
        internal class PreviewForm : Form
        {
            readonly FlowLayoutPanel pages = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = SystemColors.AppWorkspace };
            public PreviewForm(PrintingSystem ps)
            {
                Text = "Print Preview"; Size = new Size(900, 700); StartPosition = FormStartPosition.CenterScreen;
                var bar = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
                bar.Items.Add("Print...", null, (s, e) =>
                {
                    using (var dialog = new PrintDialog { UseEXDialog = true })
                        if (dialog.ShowDialog(this) == DialogResult.OK) ps.Print(dialog.PrinterSettings.PrinterName);
                });
                bar.Items.Add("Close", null, (s, e) => Close());
                Controls.Add(pages); Controls.Add(bar);
            }
            internal void ShowPages(IEnumerable<Bitmap> bitmaps)
            {
                foreach (Control c in pages.Controls.Cast<Control>().ToList()) { (c as PictureBox)?.Image?.Dispose(); c.Dispose(); }
                foreach (var b in bitmaps) pages.Controls.Add(new PictureBox { Image = b, Size = b.Size, Margin = new Padding(10), BorderStyle = BorderStyle.FixedSingle });
            }
        }

        public void Print(string printerName)
        {
            var doc = Link.CreatePrintDocument();
            if (!string.IsNullOrEmpty(printerName)) doc.PrinterSettings.PrinterName = printerName;
            if (!doc.PrinterSettings.IsValid) throw new InvalidPrinterException(doc.PrinterSettings);
            doc.Print();
        }

        /// <summary>Each page, drawn at 150 dots an inch, becomes a page of a PDF file.</summary>
        public void ExportToPdf(string path)
        {
            var link = Link;
            using (var pdf = new PdfSharp.Pdf.PdfDocument())
            {
                foreach (var bitmap in link.RenderPages(1.5f))
                    using (bitmap)
                    using (var png = new MemoryStream())
                    {
                        bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                        png.Position = 0;
                        var page = pdf.AddPage();
                        page.Width = PdfSharp.Drawing.XUnit.FromPoint(bitmap.Width / 1.5 * 0.72);
                        page.Height = PdfSharp.Drawing.XUnit.FromPoint(bitmap.Height / 1.5 * 0.72);
                        using (var g = PdfSharp.Drawing.XGraphics.FromPdfPage(page))
                        using (var image = PdfSharp.Drawing.XImage.FromStream(png))
                            g.DrawImage(image, 0, 0, page.Width.Point, page.Height.Point);
                    }
                pdf.Save(path);
            }
        }

        public void ExportToCsv(string path, CsvExportOptions options) => WriteText(path, options.Separator, v => v.Contains(options.Separator) || v.Contains("\"") ? "\"" + v.Replace("\"", "\"\"") + "\"" : v);
        public void ExportToText(string path) => WriteText(path, "\t", v => v.Replace('\t', ' '));

        void WriteText(string path, string separator, Func<string, string> quote)
        {
            var t = Link.Table();
            using (var w = new StreamWriter(path, false, Encoding.UTF8))
            {
                w.WriteLine(string.Join(separator, t.Header.Select(quote)));
                foreach (var r in t.Rows) w.WriteLine(string.Join(separator, r.Select(quote)));
            }
        }

        public void ExportToXls(string path)
        {
            var t = Link.Table();
            new XtraExport.ExportXlsProvider(path).Write(t.Header, t.Rows);
        }

        /// <summary>An Office Open XML workbook of one sheet holding the texts.</summary>
        public void ExportToXlsx(string path)
        {
            var t = Link.Table();
            XNamespace m = "http://schemas.openxmlformats.org/spreadsheetml/2006/main", r = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            XNamespace ct = "http://schemas.openxmlformats.org/package/2006/content-types", pr = "http://schemas.openxmlformats.org/package/2006/relationships";
            XElement Row(string[] cells, int n) => new XElement(m + "row", new XAttribute("r", n),
                cells.Select(v => new XElement(m + "c", new XAttribute("t", "inlineStr"), new XElement(m + "is", new XElement(m + "t", new XAttribute(XNamespace.Xml + "space", "preserve"), v)))));
            var parts = new Dictionary<string, XElement>
            {
                ["[Content_Types].xml"] = new XElement(ct + "Types",
                    new XElement(ct + "Default", new XAttribute("Extension", "rels"), new XAttribute("ContentType", "application/vnd.openxmlformats-package.relationships+xml")),
                    new XElement(ct + "Default", new XAttribute("Extension", "xml"), new XAttribute("ContentType", "application/xml")),
                    new XElement(ct + "Override", new XAttribute("PartName", "/xl/workbook.xml"), new XAttribute("ContentType", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml")),
                    new XElement(ct + "Override", new XAttribute("PartName", "/xl/worksheets/sheet1.xml"), new XAttribute("ContentType", "application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml"))),
                ["_rels/.rels"] = new XElement(pr + "Relationships", new XElement(pr + "Relationship", new XAttribute("Id", "rId1"),
                    new XAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument"), new XAttribute("Target", "xl/workbook.xml"))),
                ["xl/workbook.xml"] = new XElement(m + "workbook", new XAttribute(XNamespace.Xmlns + "r", r),
                    new XElement(m + "sheets", new XElement(m + "sheet", new XAttribute("name", "Sheet1"), new XAttribute("sheetId", 1), new XAttribute(r + "id", "rId1")))),
                ["xl/_rels/workbook.xml.rels"] = new XElement(pr + "Relationships", new XElement(pr + "Relationship", new XAttribute("Id", "rId1"),
                    new XAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet"), new XAttribute("Target", "worksheets/sheet1.xml"))),
                ["xl/worksheets/sheet1.xml"] = new XElement(m + "worksheet", new XElement(m + "sheetData", Row(t.Header, 1), t.Rows.Select((row, i) => Row(row, i + 2)))),
            };
            if (File.Exists(path)) File.Delete(path);
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
                foreach (var p in parts)
                    using (var s = zip.CreateEntry(p.Key).Open()) new XDocument(p.Value).Save(s);
        }
    }

    /// <summary>Lays out a component in pages: a grid as a table of its shown rows, any other control as a picture.</summary>
    public class PrintableComponentLink
    {
        PrintingSystem printingSystem;
        List<Brick> header = new List<Brick>(), footer = new List<Brick>();
        public PrintableComponentLink() { }
        public PrintableComponentLink(PrintingSystem ps) { ps.Links.Add(this); }
        public IComponent Component { get; set; }
        public PrintingSystem PrintingSystem { get => printingSystem ?? (printingSystem = new PrintingSystem()); internal set => printingSystem = value; }
        public Margins Margins => PrintingSystem.PageSettings.Margins;
        public PaperKind PaperKind { get => PrintingSystem.PageSettings.PaperKind; set => PrintingSystem.PageSettings.PaperKind = value; }
        public bool Landscape { get => PrintingSystem.PageSettings.Landscape; set => PrintingSystem.PageSettings.Landscape = value; }
        public bool EnablePageDialog { get; set; }
        public event CreateAreaEventHandler CreateMarginalHeaderArea;
        public event CreateAreaEventHandler CreateMarginalFooterArea;

        public void CreateDocument() => CreateDocument(true);
        public void CreateDocument(bool buildPagesInBackground)
        {
            if (!PrintingSystem.Links.Contains(this)) PrintingSystem.Links.Add(this);
            header = Area(CreateMarginalHeaderArea);
            footer = Area(CreateMarginalFooterArea);
        }

        List<Brick> Area(CreateAreaEventHandler handler)
        {
            var g = new BrickGraphics();
            handler?.Invoke(this, new CreateAreaEventArgs(g));
            return g.Bricks;
        }

        public void ShowPreviewDialog(IWin32Window owner) { CreateDocument(); PrintingSystem.ShowPreview(owner); }

        internal class TableData { public string[] Header; public List<string[]> Rows; public int[] Widths; }

        internal TableData Table()
        {
            var view = (Component as XtraGrid.GridControl)?.MainView as XtraGrid.Views.Base.ColumnView;
            if (view == null) throw new NotSupportedException("Only a grid's rows can be exported as a table.");
            var columns = view.ShownColumns.ToList();
            return new TableData { Header = columns.Select(c => c.Caption).ToArray(), Rows = view.ExportRows(columns).ToList(), Widths = columns.Select(c => Math.Max(c.Width, 20)).ToArray() };
        }

        /// <summary>A print document whose pages are drawn by DrawPage.</summary>
        internal PrintDocument CreatePrintDocument()
        {
            var doc = new PrintDocument();
            var ps = PrintingSystem.PageSettings;
            var size = PaperSizeOf(ps.PaperKind);
            doc.DefaultPageSettings.Landscape = ps.Landscape;
            doc.DefaultPageSettings.Margins = new Margins(ps.LeftMargin, ps.RightMargin, ps.TopMargin, ps.BottomMargin);
            doc.DefaultPageSettings.PaperSize = new PaperSize(ps.PaperKind.ToString(), size.Width, size.Height) { RawKind = (int)ps.PaperKind };
            int index = 0;
            doc.BeginPrint += (s, e) => index = 0;
            doc.PrintPage += (s, e) =>
            {
                int pages = PageCount(e.Graphics, e.MarginBounds);
                DrawPage(e.Graphics, e.PageBounds, e.MarginBounds, index, pages);
                e.HasMorePages = ++index < pages;
            };
            return doc;
        }

        /// <summary>Draws every page on a bitmap; scale 1 is 100 dots an inch.</summary>
        internal IEnumerable<Bitmap> RenderPages(float scale)
        {
            var ps = PrintingSystem.PageSettings;
            var size = PaperSizeOf(ps.PaperKind);
            if (ps.Landscape) size = new Size(size.Height, size.Width);
            var bounds = new Rectangle(Point.Empty, size);
            var margins = Rectangle.FromLTRB(ps.LeftMargin, ps.TopMargin, size.Width - ps.RightMargin, size.Height - ps.BottomMargin);
            int pages;
            using (var b = new Bitmap(1, 1)) using (var g = System.Drawing.Graphics.FromImage(b)) pages = PageCount(g, margins);
            for (int i = 0; i < pages; i++)
            {
                var bitmap = new Bitmap((int)(size.Width * scale), (int)(size.Height * scale));
                using (var g = System.Drawing.Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    g.ScaleTransform(scale, scale);
                    g.PageUnit = GraphicsUnit.Pixel;
                    DrawPage(g, bounds, margins, i, pages);
                }
                yield return bitmap;
            }
        }

        static Size PaperSizeOf(PaperKind kind) => kind == PaperKind.Letter ? new Size(850, 1100) : kind == PaperKind.A3 ? new Size(1169, 1654) : new Size(827, 1169);

        int RowHeight(System.Drawing.Graphics g) => (int)Math.Ceiling(g.MeasureString("Ag", Font).Height) + 4;
        static readonly Font Font = new Font(FontFamily.GenericSansSerif, 8);

        int RowsPerPage(System.Drawing.Graphics g, Rectangle body) => Math.Max(1, body.Height / RowHeight(g) - 1);

        int PageCount(System.Drawing.Graphics g, Rectangle body)
        {
            if (!(Component is XtraGrid.GridControl)) return 1;
            int rows = Table().Rows.Count;
            return Math.Max(1, (rows + RowsPerPage(g, body) - 1) / RowsPerPage(g, body));
        }

        void DrawPage(System.Drawing.Graphics g, Rectangle page, Rectangle body, int index, int pages)
        {
            foreach (var b in header) b.Place(g, RectangleF.FromLTRB(body.Left, page.Top, body.Right, body.Top), index + 1, pages);
            foreach (var b in footer) b.Place(g, RectangleF.FromLTRB(body.Left, body.Bottom, body.Right, page.Bottom), index + 1, pages);
            if (Component is XtraGrid.GridControl) DrawTable(g, body, index);
            else if (Component is Control c && c.Width > 0 && c.Height > 0)
                using (var picture = new Bitmap(c.Width, c.Height))
                {
                    c.DrawToBitmap(picture, new Rectangle(Point.Empty, c.Size));
                    float f = Math.Min(1f, Math.Min(body.Width / (float)c.Width, body.Height / (float)c.Height));
                    g.DrawImage(picture, body.Left, body.Top, c.Width * f, c.Height * f);
                }
        }

        void DrawTable(System.Drawing.Graphics g, Rectangle body, int index)
        {
            var t = Table();
            int h = RowHeight(g), per = RowsPerPage(g, body);
            float f = Math.Min(1f, body.Width / (float)Math.Max(1, t.Widths.Sum()));
            void Line(string[] cells, int y, bool bold)
            {
                float x = body.Left;
                for (int i = 0; i < cells.Length; i++)
                {
                    float w = t.Widths[i] * f;
                    var r = new RectangleF(x, y, w, h);
                    if (bold) g.FillRectangle(Brushes.LightSteelBlue, r);
                    g.DrawRectangle(Pens.Gray, r.X, r.Y, r.Width, r.Height);
                    g.DrawString(cells[i], Font, Brushes.Black, new RectangleF(x + 2, y + 2, w - 4, h - 4), new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter });
                    x += w;
                }
            }
            Line(t.Header, body.Top, true);
            int y0 = body.Top + h;
            foreach (var row in t.Rows.Skip(index * per).Take(per)) { Line(row, y0, false); y0 += h; }
        }
    }
}

namespace DevExpress.XtraPrinting.Drawing { internal class NamespaceMarker { } }
namespace DevExpress.XtraPrinting.Native { internal class NamespaceMarker { } }
namespace DevExpress.XtraPrintingLinks { internal class NamespaceMarker { } }
