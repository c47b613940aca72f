// Stand-in for LJ.Controls.Grid: a painted table of string cells with a header row, a marked row, an active cell set by mouse clicks and scroll bars when the rows overflow.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LJ.Controls
{
    public class Column
    {
        public string Text { get; set; } = "";
        public int Width { get; set; } = 100;
        public bool Visible { get; set; } = true;
        public HorizontalAlignment TextAlign { get; set; }
        public int Left { get; set; }
        public Bitmap Image { get; set; }
    }

    public class Cell
    {
        public int row;
        public int col;

        public Cell(int row, int col)
        {
            this.row = row;
            this.col = col;
        }
    }

    public class ColumnCollection : List<Column>
    {
        public new int Add(Column colhead)
        {
            base.Add(colhead);
            return Count - 1;
        }
    }

    public class RowCollection
    {
        internal readonly List<List<string>> list = new List<List<string>>();
        private readonly Grid owner;

        internal RowCollection(Grid owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return list.Count; }
        }

        public void Clear()
        {
            list.Clear();
            owner.RowsChanged();
        }
    }

    public class Grid : ScrollableControl
    {
        public static Cell FoundCell = new Cell(-1, -1);

        private int markRow = -1;

        public Grid()
        {
            Rows = new RowCollection(this);
            DoubleBuffered = true;
            AutoScroll = true;
            SetStyle(ControlStyles.Selectable, true);
        }

        public ColumnCollection Columns { get; } = new ColumnCollection();
        public RowCollection Rows { get; }
        public Cell ActivateCell { get; set; } = new Cell(-1, -1);
        public Font HeaderFont { get; set; } = Control.DefaultFont;
        public bool HasGridLine { get; set; } = true;
        public bool ReadOnly { get; set; }

        public event EventHandler ActiveCellChanged;

        private int RowHeight
        {
            get { return Font.Height + 6; }
        }

        private int HeaderHeight
        {
            get { return HeaderFont.Height + 8; }
        }

        public void AppendRow()
        {
            Rows.list.Add(new List<string>());
            RowsChanged();
        }

        public void InsertRow(int row)
        {
            Rows.list.Insert(Math.Max(0, Math.Min(row, Rows.Count)), new List<string>());
            RowsChanged();
        }

        public void RemoveRow(int row)
        {
            if (row < 0 || row >= Rows.Count) return;
            Rows.list.RemoveAt(row);
            if (markRow == row) markRow = -1;
            else if (markRow > row) markRow--;
            RowsChanged();
        }

        public void ClearAll()
        {
            markRow = -1;
            ActivateCell = new Cell(-1, -1);
            Rows.Clear();
        }

        // Out-of-range cells (row or column -1, past the end) read as "".
        public string GetCell(int row, int col)
        {
            if (row < 0 || row >= Rows.Count || col < 0 || col >= Rows.list[row].Count) return "";
            return Rows.list[row][col];
        }

        public void SetCell(int row, int col, string value)
        {
            if (row < 0 || row >= Rows.Count || col < 0) return;
            List<string> r = Rows.list[row];
            while (r.Count <= col) r.Add("");
            r[col] = value ?? "";
            Invalidate();
        }

        public List<string> GetColumnData(int col)
        {
            var result = new List<string>();
            for (int i = 0; i < Rows.Count; i++) result.Add(GetCell(i, col));
            return result;
        }

        public void MarkRow(int row)
        {
            markRow = row;
            Invalidate();
        }

        public int GetMarkRow()
        {
            return markRow;
        }

        // Makes (row, col) the active cell and scrolls it into view; ActiveCellChanged is raised only by clicks.
        public void SelectCell(int row, int col)
        {
            ActivateCell = new Cell(row, col);
            if (row >= 0 && row < Rows.Count)
            {
                int top = row * RowHeight, y = -AutoScrollPosition.Y;
                int view = ClientSize.Height - HeaderHeight;
                if (top < y) y = top;
                else if (top + RowHeight > y + view) y = top + RowHeight - view;
                AutoScrollPosition = new Point(-AutoScrollPosition.X, y);
            }
            Invalidate();
        }

        internal void RowsChanged()
        {
            UpdateScroll();
            Invalidate();
        }

        private void UpdateScroll()
        {
            int w = 0;
            foreach (Column c in Columns) if (c.Visible) w += c.Width;
            var size = new Size(w, HeaderHeight + Rows.Count * RowHeight);
            if (AutoScrollMinSize != size) AutoScrollMinSize = size;
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            int row = -1, col = -1;
            if (e.Y >= HeaderHeight)
            {
                row = (e.Y - HeaderHeight - AutoScrollPosition.Y) / RowHeight;
                if (row >= Rows.Count) row = -1;
            }
            int x = AutoScrollPosition.X;
            for (int i = 0; i < Columns.Count; i++)
            {
                if (!Columns[i].Visible) continue;
                if (e.X >= x && e.X < x + Columns[i].Width) col = i;
                x += Columns[i].Width;
            }
            ActivateCell = new Cell(row, row < 0 ? -1 : col);
            ActiveCellChanged?.Invoke(this, EventArgs.Empty);
            base.OnMouseDown(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            UpdateScroll();
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            int rh = RowHeight, hh = HeaderHeight, sx = AutoScrollPosition.X, sy = AutoScrollPosition.Y;
            int first = Math.Max(0, -sy / rh);
            for (int r = first; r < Rows.Count; r++)
            {
                int y = hh + sy + r * rh;
                if (y > ClientSize.Height) break;
                bool marked = r == markRow;
                if (marked) g.FillRectangle(SystemBrushes.Highlight, 0, y, ClientSize.Width, rh);
                int x = sx;
                for (int c = 0; c < Columns.Count; c++)
                {
                    Column col = Columns[c];
                    if (!col.Visible) continue;
                    var rect = new Rectangle(x, y, col.Width, rh);
                    if (FoundCell.row == r && FoundCell.col == c) g.FillRectangle(Brushes.Yellow, rect);
                    Color fore = marked && !(FoundCell.row == r && FoundCell.col == c) ? SystemColors.HighlightText : ForeColor;
                    DrawText(g, GetCell(r, c), Font, rect, fore, col.TextAlign);
                    x += col.Width;
                }
                if (HasGridLine) g.DrawLine(Pens.LightGray, 0, y + rh - 1, x, y + rh - 1);
            }
            if (HasGridLine)
            {
                int x = sx, bottom = Math.Min(ClientSize.Height, hh + sy + Rows.Count * rh);
                foreach (Column col in Columns)
                {
                    if (!col.Visible) continue;
                    x += col.Width;
                    g.DrawLine(Pens.LightGray, x - 1, hh, x - 1, bottom);
                }
            }
            g.FillRectangle(SystemBrushes.Control, 0, 0, ClientSize.Width, hh);
            int hx = sx;
            foreach (Column col in Columns)
            {
                if (!col.Visible) continue;
                col.Left = hx - sx;
                var rect = new Rectangle(hx, 0, col.Width, hh);
                if (col.Image != null)
                {
                    g.DrawImage(col.Image, hx + 2, (hh - col.Image.Height) / 2, col.Image.Width, col.Image.Height);
                    rect = new Rectangle(hx + col.Image.Width + 2, 0, col.Width - col.Image.Width - 2, hh);
                }
                DrawText(g, col.Text, HeaderFont, rect, SystemColors.ControlText, col.TextAlign);
                ControlPaint.DrawBorder3D(g, hx, 0, col.Width, hh, Border3DStyle.RaisedInner);
                hx += col.Width;
            }
        }

        private static void DrawText(Graphics g, string text, Font font, Rectangle rect, Color color, HorizontalAlignment align)
        {
            TextFormatFlags f = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;
            if (align == HorizontalAlignment.Center) f |= TextFormatFlags.HorizontalCenter;
            else if (align == HorizontalAlignment.Right) f |= TextFormatFlags.Right;
            rect.Inflate(-3, 0);
            TextRenderer.DrawText(g, text, font, rect, color, f);
        }
    }
}
