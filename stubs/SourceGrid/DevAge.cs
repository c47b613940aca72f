// Stand-in for DevAge.Drawing borders and header backgrounds used to style SourceGrid cells: border lines drawn on a cell's right and bottom edges, and a filled header background.
using System.Drawing;

namespace DevAge.Drawing
{
    public interface IBorder
    {
        void Draw(Graphics g, Rectangle rect);
    }

    public struct BorderLine
    {
        public Color Color;
        public float Width;

        public BorderLine(Color p_Color, float p_Width)
        {
            Color = p_Color;
            Width = p_Width;
        }

        internal void Draw(Graphics g, float x1, float y1, float x2, float y2)
        {
            if (Width <= 0) return;
            using (var pen = new Pen(Color, Width)) g.DrawLine(pen, x1, y1, x2, y2);
        }
    }

    public struct RectangleBorder : IBorder
    {
        public static readonly RectangleBorder NoBorder = new RectangleBorder();

        /// <summary>
        /// Only right and bottom lines exist in this stub, so cells get no top or left edge;
        /// DevAge's RectangleBorder also has Top and Left lines.
        /// </summary>
        public BorderLine Right;
        public BorderLine Bottom;

        public RectangleBorder(BorderLine p_Right, BorderLine p_Bottom)
        {
            Right = p_Right;
            Bottom = p_Bottom;
        }

        public void Draw(Graphics g, Rectangle rect)
        {
            Right.Draw(g, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom);
            Bottom.Draw(g, rect.Left, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
        }
    }
}

namespace DevAge.Drawing.VisualElements
{
    public interface IVisualElement
    {
        void Draw(Graphics g, Rectangle rect);
    }

    public class ColumnHeader : IVisualElement
    {
        public Color BackColor { get; set; } = SystemColors.Control;
        public RectangleBorder Border { get; set; }

        public void Draw(Graphics g, Rectangle rect)
        {
            using (var b = new SolidBrush(BackColor)) g.FillRectangle(b, rect);
            Border.Draw(g, rect);
        }
    }
}
