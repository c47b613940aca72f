/*
 * A transparent WinForms control that paints a one-pixel etched or raised edge, either around its
 * whole rectangle or along one side, using system colors. Changing BevelType or Style invalidates
 * the control, and OnPaint picks a dark and a light pen from Style and draws with them according
 * to BevelType.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Bevel
{
    public enum BevelStyle
	{
		Lowered,
		Raised
	}

	public enum BevelType
	{
		Box,
		Frame,
		TopLine,
		BottomLine,
		LeftLine,
		RightLine,
		Spacer
	}

    /// <summary>
    /// A 3-D frame or line drawn behind a panel's controls, lowered (etched) or raised.
    /// </summary>
    public class BevelControl : Control
    {
        private BevelType bevelType = BevelType.Box;
        private BevelStyle style = BevelStyle.Lowered;

        public BevelControl()
        {
            // ResizeRedraw repaints the whole control on resize, which is needed because every
            // line is placed from Width and Height. The transparent-background style must be set
            // before BackColor is given Color.Transparent, which WinForms otherwise rejects.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }

        public BevelType BevelType
        {
            get { return bevelType; }
            set { bevelType = value; Invalidate(); }
        }

        public BevelStyle Style
        {
            get { return style; }
            set { style = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Raised only swaps the two colors, so the same drawing code gives a sunken look with
            // the dark pen on the top and left and a raised look with the light one there.
            Color dark = style == BevelStyle.Lowered ? SystemColors.ControlDark : SystemColors.ControlLightLight;
            Color light = style == BevelStyle.Lowered ? SystemColors.ControlLightLight : SystemColors.ControlDark;
            // r and b are the last pixel column and row: with Width 100, r is 99, so a line drawn
            // to r stays inside the control.
            int r = Width - 1, b = Height - 1;
            using (Pen d = new Pen(dark), l = new Pen(light))
            {
                // Spacer has no case, so it paints nothing beyond the base background.
                switch (bevelType)
                {
                    case BevelType.Box:
                        e.Graphics.DrawLines(d, new[] { new Point(0, b), new Point(0, 0), new Point(r, 0) });
                        e.Graphics.DrawLines(l, new[] { new Point(r, 0), new Point(r, b), new Point(0, b) });
                        break;
                    case BevelType.Frame:
                        // Two rectangles offset by one pixel form a double etched edge: with Width
                        // 100 the dark one spans x 0 to 98 and the light one x 1 to 99.
                        e.Graphics.DrawRectangle(d, 0, 0, r - 1, b - 1);
                        e.Graphics.DrawRectangle(l, 1, 1, r - 1, b - 1);
                        break;
                    case BevelType.TopLine: e.Graphics.DrawLine(d, 0, 0, r, 0); e.Graphics.DrawLine(l, 0, 1, r, 1); break;
                    case BevelType.BottomLine: e.Graphics.DrawLine(d, 0, b - 1, r, b - 1); e.Graphics.DrawLine(l, 0, b, r, b); break;
                    case BevelType.LeftLine: e.Graphics.DrawLine(d, 0, 0, 0, b); e.Graphics.DrawLine(l, 1, 0, 1, b); break;
                    case BevelType.RightLine: e.Graphics.DrawLine(d, r - 1, 0, r - 1, b); e.Graphics.DrawLine(l, r, 0, r, b); break;
                }
            }
        }
    }
}
