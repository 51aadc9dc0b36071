// Stand-in for iText 7 (PdfWriter, PdfDocument, Document, Paragraph, Table, Cell, Image, fonts, colors as called by 002) laying the document out with PdfSharpCore so a real PDF file is written.
using System;
using System.Collections.Generic;
using System.IO;
using iText.IO.Image;
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Kernel.Pdf;
using iText.Layout.Element;
using iText.Layout.Properties;
using PdfSharpCore.Drawing;
using PdfSharpCore.Drawing.Layout;
using PdfSharpCore.Fonts;

namespace iText.IO.Image
{
    public class ImageData
    {
        internal ImageData(byte[] bytes) { Bytes = bytes; }
        internal byte[] Bytes { get; }
    }

    public static class ImageDataFactory
    {
        public static ImageData Create(byte[] bytes) => new ImageData(bytes ?? throw new ArgumentNullException(nameof(bytes)));
        public static ImageData Create(string filename) => new ImageData(File.ReadAllBytes(filename));
    }
}

namespace iText.Kernel.Colors
{
    public class Color
    {
        internal Color(int r, int g, int b) { R = r; G = g; B = b; }
        internal int R { get; } internal int G { get; } internal int B { get; }
    }

    public class DeviceRgb : Color { public DeviceRgb(int r, int g, int b) : base(r, g, b) { } }

    public static class ColorConstants
    {
        public static readonly Color BLACK = new DeviceRgb(0, 0, 0), WHITE = new DeviceRgb(255, 255, 255), BLUE = new DeviceRgb(0, 0, 255),
            RED = new DeviceRgb(255, 0, 0), GREEN = new DeviceRgb(0, 255, 0), GRAY = new DeviceRgb(128, 128, 128);
    }
}

namespace iText.Kernel.Font
{
    public class PdfFont
    {
        internal PdfFont(string name) { Name = name; }
        internal string Name { get; }
        internal bool Bold => Name.IndexOf("bold", StringComparison.OrdinalIgnoreCase) >= 0;
    }

    public static class PdfFontFactory
    {
        public static PdfFont CreateFont() => new PdfFont("Helvetica");
        public static PdfFont CreateFont(string fontProgram) => new PdfFont(fontProgram ?? "Helvetica");
    }
}

namespace iText.Kernel.Pdf
{
    public class PdfWriter : IDisposable
    {
        public PdfWriter(Stream stream) { Stream = stream ?? throw new ArgumentNullException(nameof(stream)); }
        public PdfWriter(string filename) : this(new FileStream(filename, FileMode.Create)) { }
        internal Stream Stream { get; }
        public void Close() => Stream.Dispose();
        public void Dispose() => Close();
    }

    public class PdfDocument : IDisposable
    {
        public PdfDocument(PdfWriter writer) { Writer = writer; }
        internal PdfWriter Writer { get; }
        internal bool Closed { get; private set; }

        internal void Write(PdfSharpCore.Pdf.PdfDocument pdf)
        {
            if (Closed) return;
            Closed = true;
            pdf.Save(Writer.Stream, false);
            Writer.Close();
        }

        public void Close() { if (!Closed) Write(Layout.Renderer.Empty()); }
        public void Dispose() => Close();
    }
}

namespace iText.Layout.Properties
{
    public enum HorizontalAlignment { LEFT, CENTER, RIGHT }
    public enum VerticalAlignment { TOP, MIDDLE, BOTTOM }
    public enum TextAlignment { LEFT, CENTER, RIGHT, JUSTIFIED, JUSTIFIED_ALL }
}

namespace iText.Layout.Borders
{
    public abstract class Border { }
    public class SolidBorder : Border { public SolidBorder(float width) { Width = width; } internal float Width { get; } }
}

namespace iText.Layout.Element
{
    public interface IElement { }
    public interface IBlockElement : IElement { }
    public interface ILeafElement : IElement { }

    public abstract class ElementPropertyContainer<T> : IElement where T : ElementPropertyContainer<T>
    {
        internal Color FontColor; internal TextAlignment? TextAlign; internal float? FontSize; internal PdfFont Font;
        internal HorizontalAlignment? HAlign; internal VerticalAlignment? VAlign;
        public T SetFontColor(Color color) { FontColor = color; return (T)this; }
        public T SetTextAlignment(TextAlignment? alignment) { TextAlign = alignment; return (T)this; }
        public T SetFontSize(float size) { FontSize = size; return (T)this; }
        public T SetFont(PdfFont font) { Font = font; return (T)this; }
        public T SetHorizontalAlignment(HorizontalAlignment? alignment) { HAlign = alignment; return (T)this; }
        public T SetVerticalAlignment(VerticalAlignment? alignment) { VAlign = alignment; return (T)this; }
    }

    public abstract class BlockElement<T> : ElementPropertyContainer<T>, IBlockElement where T : BlockElement<T> { }

    public class Paragraph : BlockElement<Paragraph>
    {
        public Paragraph() { }
        public Paragraph(string text) { Text = text ?? ""; }
        internal string Text { get; private set; } = "";
        public Paragraph Add(string text) { Text += text; return this; }
    }

    public class Cell : BlockElement<Cell>
    {
        internal readonly List<IElement> Content = new List<IElement>();
        public Cell() { }
        public Cell Add(IBlockElement element) { Content.Add(element); return this; }
        public Cell Add(Image image) { Content.Add(image); return this; }
    }

    public class Table : BlockElement<Table>
    {
        public Table(int numColumns) { Columns = numColumns; }
        internal int Columns { get; }
        internal bool FullWidth { get; private set; }
        internal readonly List<Cell> Cells = new List<Cell>();
        public Table UseAllAvailableWidth() { FullWidth = true; return this; }
        public Table AddCell(Cell cell) { Cells.Add(cell); return this; }
        public Table AddCell(string content) => AddCell(new Cell().Add(new Paragraph(content)));
    }

    public class Image : ElementPropertyContainer<Image>, ILeafElement
    {
        public Image(ImageData data) { Data = data; }
        internal ImageData Data { get; }
        internal float? Width, Height;
        public Image ScaleAbsolute(float width, float height) { Width = width; Height = height; return this; }
        public Image SetWidth(float width) { Width = width; return this; }
        public Image SetHeight(float height) { Height = height; return this; }
    }
}

namespace iText.Layout
{
    public class Document : IDisposable
    {
        readonly PdfDocument _pdf;
        readonly List<IElement> _elements = new List<IElement>();
        public Document(PdfDocument pdfDoc) { _pdf = pdfDoc; }
        public Document Add(IBlockElement element) { _elements.Add(element); return this; }
        public Document Add(Image image) { _elements.Add(image); return this; }
        public void Close() { if (!_pdf.Closed) _pdf.Write(new Renderer().Render(_elements)); }
        public void Dispose() => Close();
    }

    /// <summary>Top-down flow layout on A4 pages with iText's defaults (36pt margins, Helvetica 12pt, 1.2 leading).</summary>
    sealed class Renderer
    {
        const double Margin = 36, DefaultSize = 12, Leading = 1.2, ParaSpacing = 4, CellPadding = 2;
        PdfSharpCore.Pdf.PdfDocument _doc;
        XGraphics _gfx;
        double _y, _pageW, _pageH;

        static Renderer() { if (GlobalFontSettings.FontResolver == null || !(GlobalFontSettings.FontResolver is DejaVuResolver)) try { GlobalFontSettings.FontResolver = new DejaVuResolver(); } catch (InvalidOperationException) { } }

        internal static PdfSharpCore.Pdf.PdfDocument Empty() { var d = new PdfSharpCore.Pdf.PdfDocument(); d.AddPage(); return d; }

        internal PdfSharpCore.Pdf.PdfDocument Render(List<IElement> elements)
        {
            _doc = new PdfSharpCore.Pdf.PdfDocument();
            NewPage();
            foreach (var e in elements)
            {
                if (e is Paragraph p)
                {
                    var w = _pageW - 2 * Margin;
                    Room(Paragraph(p, Margin, w, null, true));
                    _y += Paragraph(p, Margin, w, null);
                }
                else if (e is Table t) Table(t);
                else if (e is Image i) Image(i, Margin, _pageW - 2 * Margin, null);
            }
            _gfx.Dispose();
            return _doc;
        }

        void NewPage()
        {
            _gfx?.Dispose();
            var page = _doc.AddPage();
            page.Size = PdfSharpCore.PageSize.A4;
            _gfx = XGraphics.FromPdfPage(page);
            _pageW = page.Width.Point; _pageH = page.Height.Point; _y = Margin;
        }

        void Room(double h) { if (_y + h > _pageH - Margin && _y > Margin) NewPage(); }

        static XFont FontOf(PdfFont font, float? size, PdfFont inherited = null, float? inheritedSize = null)
        {
            var f = font ?? inherited;
            return new XFont("Helvetica", size ?? inheritedSize ?? DefaultSize, f != null && f.Bold ? XFontStyle.Bold : XFontStyle.Regular);
        }

        static XBrush BrushOf(Color c) => c == null ? XBrushes.Black : new XSolidBrush(XColor.FromArgb(c.R, c.G, c.B));

        List<string> Wrap(string text, XFont font, double width)
        {
            var lines = new List<string>();
            foreach (var raw in (text ?? "").Replace("\r", "").Split('\n'))
            {
                var line = "";
                foreach (var word in raw.Split(' '))
                {
                    var test = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && _gfx.MeasureString(test, font).Width > width) { lines.Add(line); line = word; }
                    else line = test;
                }
                lines.Add(line);
            }
            return lines;
        }

        /// <summary>Draws a paragraph at (x, _y) within width; returns its height. When measureOnly, nothing is drawn.</summary>
        double Paragraph(Paragraph p, double x, double width, TextAlignment? inheritedAlign, bool measureOnly = false)
        {
            var font = FontOf(p.Font, p.FontSize);
            var lineH = font.Size * Leading;
            var lines = Wrap(p.Text, font, width);
            var h = lines.Count * lineH + 2 * ParaSpacing;
            if (measureOnly) return h;
            var align = p.TextAlign ?? inheritedAlign;
            var y = _y + ParaSpacing;
            foreach (var line in lines)
            {
                var w = _gfx.MeasureString(line, font).Width;
                var lx = align == TextAlignment.CENTER ? x + (width - w) / 2 : align == TextAlignment.RIGHT ? x + width - w : x;
                _gfx.DrawString(line, font, BrushOf(p.FontColor), new XRect(lx, y, w + 1, lineH), XStringFormats.TopLeft);
                y += lineH;
            }
            return h;
        }

        double Image(Image img, double x, double width, HorizontalAlignment? inheritedAlign, bool measureOnly = false)
        {
            using (var xi = XImage.FromStream(() => new MemoryStream(img.Data.Bytes)))
            {
                double w = img.Width ?? (img.Height.HasValue ? img.Height.Value * xi.PixelWidth / (double)xi.PixelHeight : xi.PixelWidth);
                double h = img.Height ?? (img.Width.HasValue ? img.Width.Value * xi.PixelHeight / (double)xi.PixelWidth : xi.PixelHeight);
                if (w > width) { h = h * width / w; w = width; }
                if (measureOnly) return h;
                if (_y + h > _pageH - Margin) { NewPage(); }
                var align = img.HAlign ?? inheritedAlign;
                var ix = align == HorizontalAlignment.CENTER ? x + (width - w) / 2 : align == HorizontalAlignment.RIGHT ? x + width - w : x;
                _gfx.DrawImage(xi, ix, _y, w, h);
                _y += h;
                return h;
            }
        }

        double CellContent(Cell c, double x, double width, bool measureOnly)
        {
            double h = 0, y0 = _y;
            foreach (var e in c.Content)
            {
                var eh = e is Paragraph p ? Paragraph(Inherit(p, c), x, width, c.TextAlign, measureOnly)
                       : e is Image i ? Image(i, x, width, c.HAlign, measureOnly) : 0;
                if (!measureOnly && !(e is Image)) _y += eh;
                h += eh;
            }
            _y = y0;
            return h;
        }

        static Paragraph Inherit(Paragraph p, Cell c)
        {
            if (p.FontColor == null && c.FontColor != null) p.SetFontColor(c.FontColor);
            if (p.Font == null && c.Font != null) p.SetFont(c.Font);
            if (p.FontSize == null && c.FontSize != null) p.SetFontSize(c.FontSize.Value);
            return p;
        }

        void Table(Table t)
        {
            var total = _pageW - 2 * Margin;
            var colW = total / Math.Max(1, t.Columns);
            var pen = new XPen(XColors.Black, 0.5);
            for (int r = 0; r * t.Columns < t.Cells.Count; r++)
            {
                var row = t.Cells.GetRange(r * t.Columns, Math.Min(t.Columns, t.Cells.Count - r * t.Columns));
                double rowH = 0;
                for (int i = 0; i < row.Count; i++) rowH = Math.Max(rowH, CellContent(row[i], 0, colW - 2 * CellPadding, true) + 2 * CellPadding);
                Room(rowH);
                for (int i = 0; i < row.Count; i++)
                {
                    var x = Margin + i * colW;
                    _gfx.DrawRectangle(pen, x, _y, colW, rowH);
                    var y0 = _y; _y += CellPadding;
                    CellContent(row[i], x + CellPadding, colW - 2 * CellPadding, false);
                    _y = y0;
                }
                _y += rowH;
            }
        }

        /// <summary>Every family (Helvetica included) maps to DejaVu Sans from the machine's fonts.</summary>
        sealed class DejaVuResolver : IFontResolver
        {
            static readonly string[] Dirs = { "/usr/share/fonts", "/usr/local/share/fonts", Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? "/", ".fonts") };
            public string DefaultFontName => "Helvetica";

            static string Find(string file)
            {
                foreach (var d in Dirs)
                    if (Directory.Exists(d))
                        foreach (var f in Directory.EnumerateFiles(d, file, SearchOption.AllDirectories)) return f;
                return null;
            }

            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic) => new FontResolverInfo(isBold ? "bold" : "regular");

            public byte[] GetFont(string faceName)
            {
                var path = faceName == "bold" ? Find("DejaVuSans-Bold.ttf") ?? Find("DejaVuSans.ttf") : Find("DejaVuSans.ttf");
                path = path ?? Find("*.ttf") ?? throw new FileNotFoundException("No TrueType font found for PDF output (install fonts-dejavu-core).");
                return File.ReadAllBytes(path);
            }
        }
    }
}
