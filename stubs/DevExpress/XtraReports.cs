// Stand-in for DevExpress.XtraReports.UI / DevExpress.XtraPrinting: report bands of positioned controls (units of 1/100 inch) laid out onto pages and drawn to a print preview, a printer or bitmaps.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraPrinting
{
    public enum TextAlignment
    {
        TopLeft,
        MiddleLeft,
        MiddleRight
    }

    public enum ImageSizeMode
    {
        Normal,
        Squeeze
    }
}

namespace DevExpress.XtraReports.UI
{
    public class XRControl
    {
        private static readonly Font defaultFont = new Font("Times New Roman", 9.75f);

        public string Name { get; set; }
        public string Text { get; set; } = "";
        public Font Font { get; set; } = defaultFont;
        public Color ForeColor { get; set; } = Color.Black;
        public Color BackColor { get; set; } = Color.Transparent;
        public TextAlignment TextAlignment { get; set; }
        public bool CanGrow { get; set; } = true;
        public float LeftF { get; set; }
        public float TopF { get; set; }
        public float WidthF { get; set; } = 100;
        public float HeightF { get; set; } = 23;
        public int Left { get { return (int)LeftF; } set { LeftF = value; } }
        public int Top { get { return (int)TopF; } set { TopF = value; } }
        public int Width { get { return (int)WidthF; } set { WidthF = value; } }
        public int Height { get { return (int)HeightF; } set { HeightF = value; } }
        public XRControlCollection Controls { get; } = new XRControlCollection();

        internal virtual string DisplayText => Text;

        // Printed height: grows to fit the text when CanGrow.
        internal virtual float Measure(Graphics g)
        {
            return CanGrow && !string.IsNullOrEmpty(DisplayText) ? Math.Max(HeightF, g.MeasureString(DisplayText, Font, (int)WidthF).Height) : HeightF;
        }

        internal virtual void Draw(Graphics g, RectangleF r)
        {
            if (BackColor.A > 0)
                using (SolidBrush b = new SolidBrush(BackColor))
                    g.FillRectangle(b, r);
            using (SolidBrush b = new SolidBrush(ForeColor))
            using (StringFormat f = new StringFormat(StringFormatFlags.NoClip))
            {
                f.Alignment = TextAlignment == TextAlignment.MiddleRight ? StringAlignment.Far : StringAlignment.Near;
                f.LineAlignment = TextAlignment == TextAlignment.TopLeft ? StringAlignment.Near : StringAlignment.Center;
                g.DrawString(DisplayText, Font, b, r, f);
            }
        }
    }

    public class XRControlCollection : Collection<XRControl>
    {
        public new int Add(XRControl child)
        {
            base.Add(child);
            return Count - 1;
        }
    }

    public class XRLabel : XRControl
    {
        /// <summary>
        /// AutoWidth is stored but never read, so a label keeps its WidthF, whereas in DevExpress
        /// it widens the label to fit its text.
        /// </summary>
        public bool AutoWidth { get; set; }
    }

    public class XRLine : XRControl
    {
        public XRLine()
        {
            HeightF = 2;
        }

        internal override float Measure(Graphics g)
        {
            return HeightF;
        }

        internal override void Draw(Graphics g, RectangleF r)
        {
            using (Pen p = new Pen(ForeColor))
                g.DrawLine(p, r.Left, r.Top + r.Height / 2, r.Right, r.Top + r.Height / 2);
        }
    }

    public class XRPictureBox : XRControl
    {
        public XRPictureBox()
        {
            HeightF = 100;
        }

        public string ImageUrl { get; set; }
        public ImageSizeMode Sizing { get; set; }

        internal override float Measure(Graphics g)
        {
            return HeightF;
        }

        // Normal: natural size at the top left, clipped to the box; Squeeze: shrunk to fit, keeping its proportions.
        internal override void Draw(Graphics g, RectangleF r)
        {
            // Only an existing local file is drawn, and anything else leaves the box blank, while
            // the report control can also load an image from a web address.
            if (string.IsNullOrEmpty(ImageUrl) || !File.Exists(ImageUrl))
                return;
            // The image loader takes the path as given, so Windows backslashes become the system's separator.
            using (Image img = Image.FromFile(ImageUrl.Replace('\\', Path.DirectorySeparatorChar)))
            {
                float w = img.Width * 100f / img.HorizontalResolution, h = img.Height * 100f / img.VerticalResolution;
                float k = Sizing == ImageSizeMode.Squeeze ? Math.Min(1f, Math.Min(r.Width / w, r.Height / h)) : 1f;
                Region clip = g.Clip;
                g.SetClip(r);
                g.DrawImage(img, r.X, r.Y, w * k, h * k);
                g.Clip = clip;
            }
        }
    }

    // Rich text is printed as its plain text.
    public class XRRichText : XRControl
    {
        public string Rtf { get; set; } = "";

        internal override string DisplayText
        {
            get
            {
                if (Rtf == null || !Rtf.TrimStart().StartsWith("{\\rtf"))
                    return Rtf ?? "";
                using (RichTextBox box = new RichTextBox())
                {
                    box.Rtf = Rtf;
                    return box.Text;
                }
            }
        }
    }

    public class XRTableCell : XRControl
    {
    }

    public class XRTableCellCollection : Collection<XRTableCell>
    {
    }

    // Cells side by side at their own widths.
    public class XRTableRow : XRControl
    {
        public XRTableRow()
        {
            HeightF = 15;
        }

        public XRTableCellCollection Cells { get; } = new XRTableCellCollection();

        /// <summary>
        /// The row keeps its fixed HeightF even when a cell's text is longer, whereas in DevExpress
        /// cells with CanGrow make the row taller.
        /// </summary>
        internal override float Measure(Graphics g)
        {
            return HeightF;
        }

        internal override void Draw(Graphics g, RectangleF r)
        {
            float x = r.X;
            foreach (XRTableCell c in Cells)
            {
                c.Draw(g, new RectangleF(x, r.Y, c.WidthF, r.Height));
                x += c.WidthF;
            }
        }
    }

    public class XRTableRowCollection : Collection<XRTableRow>
    {
    }

    // Rows one under another; pages may break between rows.
    public class XRTable : XRControl
    {
        public XRTableRowCollection Rows { get; } = new XRTableRowCollection();

        internal override float Measure(Graphics g)
        {
            return Rows.Sum(r => r.HeightF);
        }
    }

    public class Band : XRControl
    {
        public Band()
        {
            HeightF = 100;
        }

        internal override float Measure(Graphics g)
        {
            return Math.Max(HeightF, Controls.Select(c => c.TopF + c.Measure(g)).DefaultIfEmpty(0).Max());
        }
    }

    public class TopMarginBand : Band
    {
    }

    public class PageHeaderBand : Band
    {
    }

    public class DetailBand : Band
    {
    }

    public class PageFooterBand : Band
    {
    }

    public class BottomMarginBand : Band
    {
    }

    public class BandCollection : Collection<Band>
    {
        public void AddRange(Band[] bands)
        {
            foreach (Band b in bands)
                Add(b);
        }
    }

    public class XtraReport : Component, ISupportInitialize
    {
        public BandCollection Bands { get; } = new BandCollection();
        public Margins Margins { get; set; } = new Margins(100, 100, 100, 100);
        public bool Landscape { get; set; }
        public string Version { get; set; }
        public int PageWidth { get; set; } = 850;
        public int PageHeight { get; set; } = 1100;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private Size PageSize => Landscape ? new Size(PageHeight, PageWidth) : new Size(PageWidth, PageHeight);

        // Places the bands' controls one band after another down the pages (page coordinates, 1/100 inch).
        // A band that does not fit the rest of a page starts a new one; a band taller than a page breaks before the first control (or table row) that does not fit.
        private List<List<(XRControl, RectangleF)>> Layout()
        {
            List<List<(XRControl, RectangleF)>> pages = new List<List<(XRControl, RectangleF)>> { new List<(XRControl, RectangleF)>() };
            float room = PageSize.Height - Margins.Top - Margins.Bottom, y = 0;
            using (Bitmap bmp = NewPage(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // Each band is laid out once, in collection order: margin band contents are never
                // drawn, the page header and footer are not repeated on each page, and the detail
                // band is not repeated per data record, unlike a DevExpress report.
                foreach (Band band in Bands.Where(b => !(b is TopMarginBand || b is BottomMarginBand)))
                {
                    float bandHeight = band.Measure(g), shift = 0;
                    if (y > 0 && y + bandHeight > room)
                    {
                        pages.Add(new List<(XRControl, RectangleF)>());
                        y = 0;
                    }
                    foreach ((XRControl c, RectangleF r) in band.Controls.SelectMany(c => Pieces(c, g)).OrderBy(p => p.Item2.Y))
                    {
                        if (y + r.Y - shift > 0 && y + r.Bottom - shift > room)
                        {
                            pages.Add(new List<(XRControl, RectangleF)>());
                            shift = r.Y;
                            y = 0;
                        }
                        r.Offset(Margins.Left, Margins.Top + y - shift);
                        pages[pages.Count - 1].Add((c, r));
                    }
                    y += bandHeight - shift;
                }
            }
            return pages;
        }

        // A control with its place in its band; a table gives one piece per row.
        private static IEnumerable<(XRControl, RectangleF)> Pieces(XRControl c, Graphics g)
        {
            if (!(c is XRTable t))
                return new[] { (c, new RectangleF(c.LeftF, c.TopF, c.WidthF, c.Measure(g))) };
            float y = t.TopF;
            return t.Rows.Select(r => ((XRControl)r, new RectangleF(t.LeftF, (y += r.HeightF) - r.HeightF, t.WidthF, r.HeightF))).ToList();
        }

        private static void DrawPage(Graphics g, List<(XRControl, RectangleF)> page)
        {
            foreach ((XRControl c, RectangleF r) in page)
                c.Draw(g, r);
        }

        private PrintDocument CreateDocument()
        {
            PrintDocument doc = new PrintDocument();
            doc.DefaultPageSettings.PaperSize = new PaperSize("Report", PageWidth, PageHeight);
            doc.DefaultPageSettings.Landscape = Landscape;
            doc.DefaultPageSettings.Margins = Margins;
            List<List<(XRControl, RectangleF)>> pages = null;
            int next = 0;
            doc.BeginPrint += (s, e) => { pages = Layout(); next = 0; };
            doc.PrintPage += (s, e) =>
            {
                DrawPage(e.Graphics, pages[next++]);
                e.HasMorePages = next < pages.Count;
            };
            return doc;
        }

        private static Bitmap NewPage(int w, int h)
        {
            Bitmap bmp = new Bitmap(w, h);
            bmp.SetResolution(100, 100);
            return bmp;
        }

        // Each page drawn on a white bitmap at 100 dpi, so one pixel is one report unit.
        public Bitmap[] RenderPages()
        {
            return Layout().Select(page =>
            {
                Bitmap bmp = NewPage(PageSize.Width, PageSize.Height);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    DrawPage(g, page);
                }
                return bmp;
            }).ToArray();
        }

        public void ShowPreviewDialog()
        {
            using (PrintDocument doc = CreateDocument())
                DevExpress.Utils.Preview.Show(doc);
        }

        public void Print()
        {
            using (PrintDocument doc = CreateDocument())
                doc.Print();
        }
    }
}
