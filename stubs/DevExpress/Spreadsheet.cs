// Stand-in for DevExpress.Spreadsheet / DevExpress.XtraSpreadsheet: a worksheet of cell values and a control that shows it as a scrollable, clickable cell grid and prints it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Spreadsheet;
using DevExpress.Utils.Drawing;

namespace DevExpress.Spreadsheet
{
    public class CellValue
    {
        internal readonly object Raw;

        internal CellValue(object raw)
        {
            Raw = raw;
        }

        public override string ToString()
        {
            return Convert.ToString(Raw) ?? "";
        }
    }

    // A block of cells; Value reads and writes its top-left cell.
    public class Range
    {
        internal readonly Worksheet Sheet;

        internal Range(Worksheet sheet, int top, int left, int rows, int cols)
        {
            Sheet = sheet;
            TopRowIndex = top;
            LeftColumnIndex = left;
            RowCount = rows;
            ColumnCount = cols;
        }

        public int TopRowIndex { get; }
        public int LeftColumnIndex { get; }
        public int RowCount { get; }
        public int ColumnCount { get; }

        public CellValue Value
        {
            get { return new CellValue(Sheet.Get(TopRowIndex, LeftColumnIndex)); }
            set { Sheet.Set(TopRowIndex, LeftColumnIndex, value?.Raw); }
        }
    }

    public class Cell : Range
    {
        internal Cell(Worksheet sheet, int row, int col) : base(sheet, row, col, 1, 1)
        {
        }
    }

    public class CellCollection
    {
        private readonly Worksheet sheet;

        internal CellCollection(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public Cell this[int rowIndex, int columnIndex] => new Cell(sheet, rowIndex, columnIndex);
    }

    public class Column
    {
        private readonly Worksheet sheet;
        private readonly int index;

        internal Column(Worksheet sheet, int index)
        {
            this.sheet = sheet;
            this.index = index;
        }

        public double WidthInCharacters
        {
            get { return sheet.Widths.TryGetValue(index, out double w) ? w : 8.43; }
            set { sheet.Widths[index] = value; sheet.Owner.Invalidate(); }
        }
    }

    public class ColumnCollection
    {
        private readonly Worksheet sheet;

        internal ColumnCollection(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public Column this[int index] => new Column(sheet, index);
    }

    public class Worksheet
    {
        internal readonly Control Owner;
        internal readonly Dictionary<(int, int), object> Values = new Dictionary<(int, int), object>();
        internal readonly Dictionary<int, double> Widths = new Dictionary<int, double>();
        private Range selected;

        internal Worksheet(Control owner)
        {
            Owner = owner;
            Cells = new CellCollection(this);
            Columns = new ColumnCollection(this);
        }

        public CellCollection Cells { get; }
        public ColumnCollection Columns { get; }

        public Range SelectedCell
        {
            get { return selected ?? Cells[0, 0]; }
            set { selected = value; Owner.Invalidate(); }
        }

        internal object Get(int row, int col)
        {
            return Values.TryGetValue((row, col), out object v) ? v : null;
        }

        // Empty values leave the cell unused.
        internal void Set(int row, int col, object v)
        {
            if (v == null || v is DBNull || "".Equals(v))
                Values.Remove((row, col));
            else
                Values[(row, col)] = v;
            Owner.Invalidate();
        }

        // The smallest block holding every cell with a value; A1 alone when the sheet is empty.
        public Range GetUsedRange()
        {
            if (Values.Count == 0)
                return new Range(this, 0, 0, 1, 1);
            int top = Values.Keys.Min(k => k.Item1), left = Values.Keys.Min(k => k.Item2);
            return new Range(this, top, left, Values.Keys.Max(k => k.Item1) - top + 1, Values.Keys.Max(k => k.Item2) - left + 1);
        }

        public Range GetDataRange()
        {
            return GetUsedRange();
        }

        public void Clear(Range range)
        {
            ClearContents(range);
        }

        public void ClearContents(Range range)
        {
            foreach (var k in Values.Keys.Where(k => k.Item1 >= range.TopRowIndex && k.Item1 < range.TopRowIndex + range.RowCount
                && k.Item2 >= range.LeftColumnIndex && k.Item2 < range.LeftColumnIndex + range.ColumnCount).ToList())
                Values.Remove(k);
            Owner.Invalidate();
        }

        public void Import(DataTable source, bool addHeader, int firstRowIndex, int firstColumnIndex)
        {
            if (addHeader)
            {
                for (int j = 0; j < source.Columns.Count; j++)
                    Set(firstRowIndex, firstColumnIndex + j, source.Columns[j].ColumnName);
                firstRowIndex++;
            }
            foreach (DataRow row in source.Rows)
            {
                for (int j = 0; j < source.Columns.Count; j++)
                    Set(firstRowIndex, firstColumnIndex + j, row[j]);
                firstRowIndex++;
            }
        }

        public void Import(IEnumerable source, int firstRowIndex, int firstColumnIndex, bool isVertical)
        {
            foreach (object v in source)
            {
                Set(firstRowIndex, firstColumnIndex, v);
                if (isVertical)
                    firstRowIndex++;
                else
                    firstColumnIndex++;
            }
        }
    }
}

namespace DevExpress.Utils.Drawing
{
    public class GraphicsCache
    {
        private readonly Dictionary<Color, SolidBrush> brushes = new Dictionary<Color, SolidBrush>();

        public Brush GetSolidBrush(Color color)
        {
            if (!brushes.TryGetValue(color, out SolidBrush b))
                brushes[color] = b = new SolidBrush(color);
            return b;
        }
    }
}

namespace DevExpress.XtraSpreadsheet
{
    public enum DocumentCapability
    {
        Default,
        Enabled
    }

    public class SpreadsheetColumnBehaviorOptions
    {
        public DocumentCapability Resize { get; set; }
    }

    public class SpreadsheetBehaviorOptions
    {
        public SpreadsheetColumnBehaviorOptions Column { get; } = new SpreadsheetColumnBehaviorOptions();
    }

    public class SpreadsheetControlOptions
    {
        public SpreadsheetBehaviorOptions Behavior { get; } = new SpreadsheetBehaviorOptions();
    }

    // Number of columns and rows the grid shows at least, whatever the data.
    public class WorksheetDisplayArea
    {
        private readonly Control owner;
        internal int Columns = 26, Rows = 100;

        internal WorksheetDisplayArea(Control owner)
        {
            this.owner = owner;
        }

        public void SetSize(int sheetIndex, int columnCount, int rowCount)
        {
            Columns = columnCount;
            Rows = rowCount;
            owner.Invalidate();
        }
    }

    public class CustomDrawColumnHeaderEventArgs : EventArgs
    {
        internal CustomDrawColumnHeaderEventArgs(Graphics g, GraphicsCache cache, Font font, Rectangle bounds, int columnIndex)
        {
            Graphics = g;
            Cache = cache;
            Font = font;
            Bounds = bounds;
            ColumnIndex = columnIndex;
        }

        public Font Font { get; }
        public Graphics Graphics { get; }
        public GraphicsCache Cache { get; }
        public Rectangle Bounds { get; }
        public int ColumnIndex { get; }
        public bool Handled { get; set; }
    }

    public delegate void CustomDrawColumnHeaderEventHandler(object sender, CustomDrawColumnHeaderEventArgs e);

    public class SpreadsheetControl : ScrollableControl
    {
        private const int HeaderWidth = 40;
        private readonly GraphicsCache cache = new GraphicsCache();
        private int printRow;

        public SpreadsheetControl()
        {
            ActiveWorksheet = new Worksheet(this);
            WorksheetDisplayArea = new WorksheetDisplayArea(this);
            BackColor = Color.White;
            AutoScroll = true;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
        }

        public event CustomDrawColumnHeaderEventHandler CustomDrawColumnHeader;

        public Worksheet ActiveWorksheet { get; }
        public SpreadsheetControlOptions Options { get; } = new SpreadsheetControlOptions();
        public WorksheetDisplayArea WorksheetDisplayArea { get; }
        public bool IsPrintingAvailable => true;

        public void BeginUpdate()
        {
            SuspendLayout();
        }

        private int RowHeight => Font.Height + 6;

        // Left edges of columns 0..count, starting after the row header.
        private int[] ColumnEdges(int count)
        {
            int cw = Math.Max(1, TextRenderer.MeasureText("0000000000", Font).Width / 10);
            int[] x = new int[count + 1];
            x[0] = HeaderWidth;
            for (int i = 0; i < count; i++)
                x[i + 1] = x[i] + (int)(ActiveWorksheet.Columns[i].WidthInCharacters * cw) + 5;
            return x;
        }

        private int[] DisplayEdges()
        {
            Range used = ActiveWorksheet.GetUsedRange();
            return ColumnEdges(Math.Max(WorksheetDisplayArea.Columns, used.LeftColumnIndex + used.ColumnCount));
        }

        private static string ColumnName(int i)
        {
            string s = "";
            for (i++; i > 0; i = (i - 1) / 26)
                s = (char)('A' + (i - 1) % 26) + s;
            return s;
        }

        private void DrawCells(Graphics g, int[] x, int dx, int dy, int r0, int r1)
        {
            using (StringFormat f = new StringFormat(StringFormatFlags.NoWrap) { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
                for (int c = 0; c < x.Length - 1; c++)
                    for (int r = r0; r < r1; r++)
                    {
                        Rectangle rc = new Rectangle(x[c] + dx, r * RowHeight + dy, x[c + 1] - x[c], RowHeight);
                        if (rc.Right < 0 || rc.Left > g.VisibleClipBounds.Right)
                            break;
                        g.DrawRectangle(Pens.LightGray, rc);
                        object v = ActiveWorksheet.Get(r, c);
                        if (v != null)
                            g.DrawString(Convert.ToString(v), Font, Brushes.Black, new RectangleF(rc.X + 2, rc.Y, rc.Width - 3, rc.Height), f);
                    }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Range used = ActiveWorksheet.GetUsedRange();
            int rows = Math.Max(WorksheetDisplayArea.Rows, used.TopRowIndex + used.RowCount);
            int[] x = DisplayEdges();
            int rh = RowHeight;
            AutoScrollMinSize = new Size(x[x.Length - 1], rh * (rows + 1));
            Point o = AutoScrollPosition;
            int r0 = -o.Y / rh, r1 = Math.Min(rows, r0 + Height / rh + 2);
            g.Clear(BackColor);
            DrawCells(g, x, o.X, o.Y + rh, r0, r1);
            Range sel = ActiveWorksheet.SelectedCell;
            if (sel.LeftColumnIndex < x.Length - 1)
                using (Pen p = new Pen(Color.SeaGreen, 2))
                    g.DrawRectangle(p, x[sel.LeftColumnIndex] + o.X, (sel.TopRowIndex + 1) * rh + o.Y, x[sel.LeftColumnIndex + 1] - x[sel.LeftColumnIndex], rh);
            using (StringFormat f = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                for (int c = 0; c < x.Length - 1; c++)
                {
                    Rectangle rc = new Rectangle(x[c] + o.X, 0, x[c + 1] - x[c], rh);
                    if (rc.Right < HeaderWidth || rc.Left > Width)
                        continue;
                    g.FillRectangle(SystemBrushes.Control, rc);
                    g.DrawRectangle(SystemPens.ControlDark, rc);
                    CustomDrawColumnHeaderEventArgs a = new CustomDrawColumnHeaderEventArgs(g, cache, Font, rc, c);
                    CustomDrawColumnHeader?.Invoke(this, a);
                    if (!a.Handled)
                        g.DrawString(ColumnName(c), Font, Brushes.Black, rc, f);
                }
                for (int r = r0; r < r1; r++)
                {
                    Rectangle rc = new Rectangle(0, (r + 1) * rh + o.Y, HeaderWidth, rh);
                    g.FillRectangle(SystemBrushes.Control, rc);
                    g.DrawRectangle(SystemPens.ControlDark, rc);
                    g.DrawString((r + 1).ToString(), Font, Brushes.Black, rc, f);
                }
                g.FillRectangle(SystemBrushes.Control, 0, 0, HeaderWidth, rh);
            }
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            Invalidate();
        }

        // A click selects the cell under the mouse (a header click selects the column's first row).
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            Point o = AutoScrollPosition;
            int px = e.X - o.X, row = Math.Max(0, (e.Y - o.Y) / RowHeight - 1);
            if (e.Y < RowHeight)
                row = 0;
            int col = Array.FindIndex(DisplayEdges(), v => v > px) - 1;
            if (e.X >= HeaderWidth && col >= 0)
                ActiveWorksheet.SelectedCell = ActiveWorksheet.Cells[row, col];
            base.OnMouseDown(e);
        }

        // Prints the cells from A1 to the last used cell, shrunk to the page width, over as many pages as needed.
        public void ShowPrintPreview()
        {
            using (PrintDocument doc = new PrintDocument())
            {
                doc.BeginPrint += (s, e) => printRow = 0;
                doc.PrintPage += PrintPage;
                DevExpress.Utils.Preview.Show(doc, FindForm());
            }
        }

        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            Range used = ActiveWorksheet.GetUsedRange();
            int rows = used.TopRowIndex + used.RowCount;
            int[] x = ColumnEdges(used.LeftColumnIndex + used.ColumnCount);
            Rectangle m = e.MarginBounds;
            float k = Math.Min(1f, m.Width / (float)(x[x.Length - 1] - HeaderWidth));
            int perPage = Math.Max(1, (int)(m.Height / (RowHeight * k)));
            int last = Math.Min(rows, printRow + perPage);
            e.Graphics.TranslateTransform(m.X, m.Y);
            e.Graphics.ScaleTransform(k, k);
            DrawCells(e.Graphics, x, -HeaderWidth, -printRow * RowHeight, printRow, last);
            printRow = last;
            e.HasMorePages = last < rows;
        }
    }
}
