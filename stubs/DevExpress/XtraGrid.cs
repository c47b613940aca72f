// Stand-in for DevExpress.XtraGrid: a grid control bound to a DataTable whose view's visible columns are exported to CSV, HTML, XLS (NPOI) and PDF (PDFsharp) files.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using NPOI.HSSF.UserModel;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace DevExpress.XtraGrid
{
    public class GridControl : Control
    {
        public BaseView MainView { get; set; }
        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();
        public object DataSource { get; set; }

        // Header captions and cell texts of the main view's visible columns (all table columns if it has none).
        private List<string[]> ExportRows()
        {
            // DataSource must be a DataTable here, and any other source throws
            // InvalidCastException, whereas the real grid also binds lists and other data sources.
            DataTable t = (DataTable)DataSource;
            List<GridColumn> cols = ((MainView as GridView)?.Columns ?? new GridColumnCollection())
                .Where(c => c.Visible && t.Columns.Contains(c.FieldName)).ToList();
            if (cols.Count == 0)
                cols = t.Columns.Cast<DataColumn>().Select(d => new GridColumn { FieldName = d.ColumnName, Caption = d.Caption }).ToList();
            List<string[]> rows = new List<string[]> { cols.Select(c => string.IsNullOrEmpty(c.Caption) ? c.FieldName : c.Caption).ToArray() };
            foreach (DataRow r in t.Rows)
                rows.Add(cols.Select(c => Convert.ToString(r[c.FieldName])).ToArray());
            return rows;
        }

        public void ExportToCsv(string filePath)
        {
            File.WriteAllLines(filePath, ExportRows().Select(r => string.Join(",", r.Select(v =>
                v.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? v : "\"" + v.Replace("\"", "\"\"") + "\""))), Encoding.UTF8);
        }

        public void ExportToHtml(string filePath)
        {
            StringBuilder sb = new StringBuilder("<html><head><meta charset=\"utf-8\"></head><body>\n<table border=\"1\" cellspacing=\"0\">\n");
            string tag = "th";
            foreach (string[] r in ExportRows())
            {
                sb.Append("<tr>").Append(string.Concat(r.Select(v => "<" + tag + ">" + WebUtility.HtmlEncode(v) + "</" + tag + ">"))).Append("</tr>\n");
                tag = "td";
            }
            File.WriteAllText(filePath, sb.Append("</table>\n</body></html>\n").ToString(), Encoding.UTF8);
        }

        public void ExportToXls(string filePath)
        {
            HSSFWorkbook wb = new HSSFWorkbook();
            NPOI.SS.UserModel.ISheet sheet = wb.CreateSheet("Sheet1");
            List<string[]> rows = ExportRows();
            for (int i = 0; i < rows.Count; i++)
            {
                NPOI.SS.UserModel.IRow row = sheet.CreateRow(i);
                for (int j = 0; j < rows[i].Length; j++)
                    row.CreateCell(j).SetCellValue(rows[i][j]);
            }
            using (FileStream f = File.Create(filePath))
                wb.Write(f);
        }

        // A plain table on letter pages: equal column widths, bold header row repeated on each page.
        public void ExportToPdf(string filePath)
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new DejaVuFontResolver();
            List<string[]> rows = ExportRows();
            XFont font = new XFont("DejaVu Sans", 9), bold = new XFont("DejaVu Sans", 9, XFontStyleEx.Bold);
            const double margin = 36, rh = 16;
            using (PdfDocument doc = new PdfDocument())
            {
                XGraphics g = null;
                double y = 0, w = (612 - 2 * margin) / Math.Max(1, rows[0].Length);
                for (int i = 1; i < rows.Count || g == null; i++, y += rh)
                {
                    if (g == null || y + rh > 792 - margin)
                    {
                        g?.Dispose();
                        PdfPage page = doc.AddPage();
                        page.Width = XUnit.FromPoint(612);
                        page.Height = XUnit.FromPoint(792);
                        g = XGraphics.FromPdfPage(page);
                        DrawPdfRow(g, rows[0], bold, margin, w, rh, true);
                        y = margin + rh;
                    }
                    if (i < rows.Count)
                        DrawPdfRow(g, rows[i], font, y, w, rh, false);
                }
                g.Dispose();
                doc.Save(filePath);
            }
        }

        private static void DrawPdfRow(XGraphics g, string[] row, XFont font, double y, double w, double rh, bool header)
        {
            for (int j = 0; j < row.Length; j++)
            {
                XRect r = new XRect(36 + j * w, y, w, rh);
                if (header)
                    g.DrawRectangle(XPens.Gray, XBrushes.WhiteSmoke, r);
                else
                    g.DrawRectangle(XPens.LightGray, r);
                string s = row[j];
                while (s.Length > 0 && g.MeasureString(s, font).Width > w - 4)
                    s = s.Substring(0, s.Length - 1);
                g.DrawString(s, font, XBrushes.Black, new XRect(r.X + 2, r.Y, w - 4, rh), XStringFormats.CenterLeft);
            }
        }
    }

    // PDFsharp finds no system fonts on Linux: every family is drawn with DejaVu Sans (Debian package fonts-dejavu-core).
    internal class DejaVuFontResolver : IFontResolver
    {
        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            return new FontResolverInfo(isBold ? "DejaVuSans-Bold.ttf" : "DejaVuSans.ttf");
        }

        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(Directory.GetFiles("/usr/share/fonts", faceName, SearchOption.AllDirectories).First());
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public bool Visible { get; set; }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        public GridColumn Add()
        {
            GridColumn c = new GridColumn();
            Add(c);
            return c;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component
    {
    }

    public class ViewRepositoryCollection : Collection<BaseView>
    {
        public new int Add(BaseView view)
        {
            base.Add(view);
            return Count - 1;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsView
    {
        public bool ShowAutoFilterRow { get; set; }
    }

    public class GridView : BaseView
    {
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public GridControl GridControl { get; set; }

        // Replaces the columns with one visible column per data source field, captioned with the field's caption.
        public void PopulateColumns()
        {
            Columns.Clear();
            if (GridControl?.DataSource is DataTable t)
                foreach (DataColumn d in t.Columns)
                    Columns.Add(new GridColumn { FieldName = d.ColumnName, Caption = d.Caption, Visible = true });
        }
    }
}
