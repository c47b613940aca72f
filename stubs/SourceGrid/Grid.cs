// Stand-in for SourceGrid.Grid: a painted grid of cells with fixed rows at the top, check-box cells that toggle on click and text cells edited in place through their Editor.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid.Cells;

namespace SourceGrid
{
    [Flags]
    public enum EditableMode
    {
        None = 0,
        Focus = 1,
        SingleClick = 2,
        AnyKey = 4
    }

    public class GridColumn
    {
        public int Width { get; set; } = 80;
    }

    public class GridColumns
    {
        internal readonly List<GridColumn> list = new List<GridColumn>();

        public GridColumn this[int index]
        {
            get { return list[index]; }
        }

        public int Count
        {
            get { return list.Count; }
        }
    }

    public class GridRows
    {
        internal readonly List<ICell[]> list = new List<ICell[]>();
        private readonly Grid owner;

        internal GridRows(Grid owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return list.Count; }
        }

        public void Insert(int p_Index)
        {
            list.Insert(p_Index, new ICell[owner.ColumnsCount]);
            owner.Invalidate();
        }

        public void Clear()
        {
            owner.EndEdit(false);
            list.Clear();
            owner.Invalidate();
        }
    }

    public class Grid : ScrollableControl
    {
        private int focusRow = -1, focusCol = -1, editRow = -1, editCol = -1;
        private System.Windows.Forms.TextBox editBox;

        public Grid()
        {
            Rows = new GridRows(this);
            DoubleBuffered = true;
            AutoScroll = true;
            BackColor = SystemColors.Window;
            SetStyle(ControlStyles.Selectable, true);
        }

        public GridColumns Columns { get; } = new GridColumns();
        public GridRows Rows { get; }
        public int FixedRows { get; set; }

        public int ColumnsCount
        {
            get { return Columns.Count; }
            set
            {
                EndEdit(false);
                while (Columns.list.Count < value) Columns.list.Add(new GridColumn());
                if (Columns.list.Count > value) Columns.list.RemoveRange(value, Columns.list.Count - value);
                for (int i = 0; i < Rows.list.Count; i++)
                {
                    ICell[] cells = Rows.list[i];
                    Array.Resize(ref cells, value);
                    Rows.list[i] = cells;
                }
                Invalidate();
            }
        }

        public ICell this[int row, int col]
        {
            get { return Rows.list[row][col]; }
            set
            {
                Rows.list[row][col] = value;
                Invalidate();
            }
        }

        // A cell being edited is committed first, so the value read back is the one on screen.
        public ICellVirtual GetCell(int p_iRow, int p_iCol)
        {
            EndEdit(true);
            return this[p_iRow, p_iCol];
        }

        private int RowHeight
        {
            get { return Font.Height + 8; }
        }

        private Rectangle CellRect(int row, int col)
        {
            int x = AutoScrollPosition.X;
            for (int i = 0; i < col; i++) x += Columns[i].Width;
            int y = row * RowHeight + (row < FixedRows ? 0 : AutoScrollPosition.Y);
            return new Rectangle(x, y, Columns[col].Width, RowHeight);
        }

        private void UpdateScroll()
        {
            int w = 0;
            foreach (GridColumn c in Columns.list) w += c.Width;
            var size = new Size(w, Rows.Count * RowHeight);
            if (AutoScrollMinSize != size) AutoScrollMinSize = size;
        }

        private void BeginEdit(int row, int col, string text, bool selectAll)
        {
            if (editBox == null)
            {
                editBox = new System.Windows.Forms.TextBox { BorderStyle = BorderStyle.None };
                editBox.Leave += (s, e) => EndEdit(true);
                editBox.KeyDown += EditBox_KeyDown;
                Controls.Add(editBox);
            }
            editRow = row;
            editCol = col;
            Rectangle r = CellRect(row, col);
            editBox.Font = Font;
            editBox.SetBounds(r.X + 2, r.Y + (r.Height - editBox.Height) / 2, r.Width - 4, editBox.Height);
            editBox.Text = text;
            editBox.Visible = true;
            editBox.Focus();
            if (selectAll) editBox.SelectAll();
            else editBox.SelectionStart = text.Length;
        }

        internal void EndEdit(bool commit)
        {
            if (editRow < 0) return;
            int r = editRow, c = editCol;
            editRow = -1;
            if (commit && r < Rows.Count && c < ColumnsCount && this[r, c] != null)
            {
                object v = this[r, c].Editor.ParseText(editBox.Text);
                if (v != null) this[r, c].Value = v;
            }
            editBox.Visible = false;
            Invalidate();
        }

        private void EditBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter && e.KeyCode != Keys.Escape) return;
            EndEdit(e.KeyCode == Keys.Enter);
            Focus();
            e.SuppressKeyPress = true;
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            EndEdit(true);
            base.OnScroll(se);
            Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            EndEdit(true);
            base.OnMouseWheel(e);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            EndEdit(true);
            Focus();
            base.OnMouseDown(e);
            int fixedHeight = FixedRows * RowHeight;
            int row = e.Y < fixedHeight ? e.Y / RowHeight : (e.Y - AutoScrollPosition.Y) / RowHeight;
            int col = -1, x = AutoScrollPosition.X;
            for (int i = 0; i < Columns.Count; i++)
            {
                if (e.X >= x && e.X < x + Columns[i].Width) col = i;
                x += Columns[i].Width;
            }
            if (row >= Rows.Count || col < 0) return;
            focusRow = row;
            focusCol = col;
            Invalidate();
            ICell cell = this[row, col];
            if (row < FixedRows || cell == null) return;
            var box = cell as Cells.CheckBox;
            if (box != null) box.Checked = box.Checked != true;
            else if (cell.Editor != null && (cell.Editor.EditableMode & (EditableMode.SingleClick | EditableMode.Focus)) != 0)
                BeginEdit(row, col, cell.ToString(), true);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (editRow >= 0 || focusRow < FixedRows || focusRow >= Rows.Count || focusCol >= ColumnsCount) return;
            ICell cell = this[focusRow, focusCol];
            if (cell == null || char.IsControl(e.KeyChar)) return;
            var box = cell as Cells.CheckBox;
            if (box != null && e.KeyChar == ' ') box.Checked = box.Checked != true;
            else if (box == null && cell.Editor != null && (cell.Editor.EditableMode & EditableMode.AnyKey) != 0)
                BeginEdit(focusRow, focusCol, e.KeyChar.ToString(), false);
            Invalidate();
            e.Handled = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            UpdateScroll();
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            int rh = RowHeight;
            for (int r = Math.Max(FixedRows, -AutoScrollPosition.Y / rh); r < Rows.Count; r++)
            {
                if (PaintRow(g, r)) break;
            }
            for (int r = 0; r < FixedRows && r < Rows.Count; r++) PaintRow(g, r);
            if (focusRow >= 0 && focusRow < Rows.Count && focusCol < ColumnsCount && Focused)
            {
                Rectangle f = CellRect(focusRow, focusCol);
                f.Width--;
                f.Height--;
                g.DrawRectangle(SystemPens.Highlight, f);
            }
        }

        // Paints one row; true when it lies below the visible area.
        private bool PaintRow(Graphics g, int row)
        {
            for (int c = 0; c < ColumnsCount; c++)
            {
                Rectangle rect = CellRect(row, c);
                if (rect.Y > ClientSize.Height) return true;
                ICell cell = Rows.list[row][c];
                if (cell != null && cell.View != null) cell.View.Draw(g, rect, row, cell);
            }
            return false;
        }
    }
}
