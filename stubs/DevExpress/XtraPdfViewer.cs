// Stand-in for DevExpress.XtraPdfViewer.PdfViewer: no document renderer; it records the loaded file and shows its name.
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraPdfViewer
{
    public class PdfViewer : Control
    {
        private BorderStyle borderStyle;

        public PdfViewer()
        {
            BackColor = Color.White;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public string DocumentFilePath { get; private set; }

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public BorderStyle BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; Invalidate(); }
        }

        public void LoadDocument(string filePath)
        {
            // Only the path is stored and the control repainted; the file is never opened, while
            // the real viewer loads and renders the PDF pages.
            DocumentFilePath = filePath;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (DocumentFilePath != null)
                TextRenderer.DrawText(e.Graphics, "PDF document: " + Path.GetFileName(DocumentFilePath), Font, ClientRectangle,
                    ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            if (borderStyle == BorderStyle.FixedSingle)
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
            else if (borderStyle == BorderStyle.Fixed3D)
                ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle);
        }
    }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle
    {
        UltraFlat
    }

    public class UserLookAndFeel
    {
        public LookAndFeelStyle Style { get; set; }
        public bool UseDefaultLookAndFeel { get; set; }
    }
}
