// Stand-in for simpleline.assemblies.simpleLine: a painted horizontal or vertical separator line, solid or with a colour gradient.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace simpleline.assemblies
{
    public enum GradientDirection
    {
        Right_Left,
        Right_Down
    }

    public enum LineStyle
    {
        Horizontal,
        Vertical
    }

    public class simpleLine : Control
    {
        private Color fillColor = Color.Transparent, gradient = Color.Transparent, lineColor = Color.Black;
        private GradientDirection gradientAngle;
        private LineStyle style;
        private bool fitToParent, useGradient;
        private int lineWidth = 1;

        public simpleLine()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
        }

        public Color FillColor { get { return fillColor; } set { fillColor = value; Invalidate(); } }
        public Color Gradient { get { return gradient; } set { gradient = value; Invalidate(); } }
        public Color LineColor { get { return lineColor; } set { lineColor = value; Invalidate(); } }
        public GradientDirection GradientAngle { get { return gradientAngle; } set { gradientAngle = value; Invalidate(); } }
        public LineStyle Style { get { return style; } set { style = value; Invalidate(); } }
        public bool UseGradient { get { return useGradient; } set { useGradient = value; Invalidate(); } }
        public int LineWidth { get { return lineWidth; } set { lineWidth = value; Invalidate(); } }

        // Stretches the line along its direction to the parent's full width (horizontal) or height (vertical).
        public bool FitToParent
        {
            get { return fitToParent; }
            set
            {
                fitToParent = value;
                Fit();
            }
        }

        private void Fit()
        {
            if (!fitToParent || Parent == null) return;
            if (style == LineStyle.Horizontal) SetBounds(0, Top, Parent.ClientSize.Width, Height);
            else SetBounds(Left, 0, Width, Parent.ClientSize.Height);
        }

        protected override void OnParentChanged(System.EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent != null) Parent.Resize += (s, a) => Fit();
            Fit();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r = ClientRectangle;
            if (r.Width == 0 || r.Height == 0) return;
            if (fillColor.A > 0)
                using (var b = new SolidBrush(fillColor)) e.Graphics.FillRectangle(b, r);
            Rectangle line = style == LineStyle.Horizontal
                ? new Rectangle(0, (r.Height - lineWidth) / 2, r.Width, lineWidth)
                : new Rectangle((r.Width - lineWidth) / 2, 0, lineWidth, r.Height);
            Brush brush = useGradient
                ? (Brush)new LinearGradientBrush(r, lineColor, gradient, gradientAngle == GradientDirection.Right_Down ? 45f : 0f)
                : new SolidBrush(lineColor);
            using (brush) e.Graphics.FillRectangle(brush, line);
        }
    }
}
