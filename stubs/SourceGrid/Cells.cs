// Stand-in for SourceGrid cells, cell views and cell editors: cells hold a value, an optional editor (how typed text becomes the value) and a view (how the cell is painted).
using System;
using System.Drawing;
using System.Windows.Forms;
using DevAge.Drawing;
using DevAge.Drawing.VisualElements;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;

namespace SourceGrid.Cells
{
    public interface ICellVirtual
    {
    }

    public interface ICell : ICellVirtual
    {
        object Value { get; set; }
        EditorBase Editor { get; set; }
        IView View { get; set; }
    }

    public class Cell : ICell
    {
        internal static readonly IView DefaultView = new ViewBase { Border = new RectangleBorder(new BorderLine(Color.LightGray, 1), new BorderLine(Color.LightGray, 1)) };

        public Cell(object cellValue)
        {
            Value = cellValue;
            View = DefaultView;
        }

        public object Value { get; set; }
        public EditorBase Editor { get; set; }
        public IView View { get; set; }

        // The grid's GetCell(...).ToString() reads the value back: a check box gives "True" or "False".
        public override string ToString()
        {
            return Value == null ? "" : Value.ToString();
        }
    }

    public class CheckBox : Cell
    {
        /// <summary>
        /// The caption is ignored in this stub and nothing is drawn beside the box, unlike
        /// SourceGrid, whose check box cell shows its caption.
        /// </summary>
        public CheckBox(string caption, bool? checkValue) : base(checkValue)
        {
        }

        public bool? Checked
        {
            get { return Value as bool?; }
            set { Value = value; }
        }
    }

    public class ColumnHeader : Cell
    {
        private static readonly IView HeaderView = new Views.ColumnHeader { Border = new RectangleBorder(new BorderLine(Color.Gray, 1), new BorderLine(Color.Gray, 1)) };

        public ColumnHeader(object cellValue) : base(cellValue)
        {
            View = HeaderView;
        }
    }
}

namespace SourceGrid.Cells.Views
{
    public interface IView
    {
        IBorder Border { get; set; }
        void Draw(Graphics g, Rectangle rect, int row, ICell cell);
    }

    // A cell's look. For a background that depends on the row, derive and override GetBackColor(row).
    public class ViewBase : IView
    {
        public IBorder Border { get; set; }
        public Color BackColor { get; set; } = Color.White;
        public Color ForeColor { get; set; } = SystemColors.WindowText;
        public Font Font { get; set; }

        public virtual Color GetBackColor(int row)
        {
            return BackColor;
        }

        protected virtual void DrawBackground(Graphics g, Rectangle rect, int row)
        {
            using (var b = new SolidBrush(GetBackColor(row))) g.FillRectangle(b, rect);
        }

        public void Draw(Graphics g, Rectangle rect, int row, ICell cell)
        {
            DrawBackground(g, rect, row);
            var box = cell as Cells.CheckBox;
            if (box != null)
            {
                var r = new Rectangle(rect.X + (rect.Width - 13) / 2, rect.Y + (rect.Height - 13) / 2, 13, 13);
                ControlPaint.DrawCheckBox(g, r, (box.Checked == true ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
            }
            else
            {
                TextRenderer.DrawText(g, cell.ToString(), Font ?? Control.DefaultFont, Rectangle.Inflate(rect, -3, 0), ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
            if (Border != null) Border.Draw(g, rect);
        }
    }

    public class ColumnHeader : ViewBase
    {
        public ColumnHeader()
        {
            BackColor = SystemColors.Control;
            ForeColor = SystemColors.ControlText;
        }

        public IVisualElement Background { get; set; }

        protected override void DrawBackground(Graphics g, Rectangle rect, int row)
        {
            if (Background != null) Background.Draw(g, rect);
            else base.DrawBackground(g, rect, row);
        }
    }
}

namespace SourceGrid.Cells.Editors
{
    public class EditorBase
    {
        public EditorBase(Type p_Type)
        {
            ValueType = p_Type;
        }

        public Type ValueType { get; }
        public EditableMode EditableMode { get; set; } = EditableMode.SingleClick | EditableMode.AnyKey;

        // The typed text as a value of ValueType, or null when it does not convert.
        public virtual object ParseText(string text)
        {
            try
            {
                return Convert.ChangeType(text, ValueType);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    public class TextBox : EditorBase
    {
        public TextBox(Type p_Type) : base(p_Type)
        {
        }
    }

    public class TextBoxUITypeEditor : TextBox
    {
        public TextBoxUITypeEditor(Type p_Type) : base(p_Type)
        {
        }
    }
}
