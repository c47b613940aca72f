// Stand-in for RichTextBoxExtended.RichTextBoxExtended: a RichTextBox under a small formatting tool strip (bold, italic, underline, font, size, alignment).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RichTextBoxExtended
{
    public class RichTextBoxExtended : UserControl
    {
        private readonly RichTextBox box = new RichTextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None };
        private readonly ToolStrip strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
        private readonly ToolStripComboBox fontBox = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 140 };
        private readonly ToolStripComboBox sizeBox = new ToolStripComboBox { Width = 45 };
        private bool showToolbar = true;

        public RichTextBoxExtended()
        {
            AddStyleButton("B", FontStyle.Bold);
            AddStyleButton("I", FontStyle.Italic);
            AddStyleButton("U", FontStyle.Underline);
            strip.Items.Add(new ToolStripSeparator());
            AddAlignButton("Left", HorizontalAlignment.Left);
            AddAlignButton("Center", HorizontalAlignment.Center);
            AddAlignButton("Right", HorizontalAlignment.Right);
            strip.Items.Add(new ToolStripSeparator());
            foreach (FontFamily f in FontFamily.Families) fontBox.Items.Add(f.Name);
            foreach (int s in new[] { 8, 9, 10, 11, 12, 14, 16, 18, 20, 24, 28, 36, 48, 72 }) sizeBox.Items.Add(s.ToString());
            fontBox.SelectedIndexChanged += (s, e) => SetSelectionFont(fontBox.Text, 0);
            sizeBox.SelectedIndexChanged += (s, e) => SetSelectionFont(null, Convert.ToSingle(sizeBox.Text));
            strip.Items.Add(fontBox);
            strip.Items.Add(sizeBox);
            box.TextChanged += (s, e) => OnTextChanged(e);
            Controls.Add(box);
            Controls.Add(strip);
        }

        private void AddStyleButton(string text, FontStyle style)
        {
            var b = new ToolStripButton(text) { Font = new Font(strip.Font, style) };
            b.Click += (s, e) =>
            {
                Font f = box.SelectionFont ?? box.Font;
                box.SelectionFont = new Font(f, f.Style ^ style);
                box.Focus();
            };
            strip.Items.Add(b);
        }

        private void AddAlignButton(string text, HorizontalAlignment align)
        {
            var b = new ToolStripButton(text);
            b.Click += (s, e) =>
            {
                box.SelectionAlignment = align;
                box.Focus();
            };
            strip.Items.Add(b);
        }

        // Changes the selection's font family (when family is given) or size (when size > 0).
        private void SetSelectionFont(string family, float size)
        {
            Font f = box.SelectionFont ?? box.Font;
            box.SelectionFont = new Font(family ?? f.FontFamily.Name, size > 0 ? size : f.Size, f.Style);
            box.Focus();
        }

        public string RichText
        {
            get { return box.Rtf; }
            set
            {
                if (value != null && value.StartsWith("{\\rtf"))
                {
                    // Mono keeps the formatting only on a box that has its window, and makes an
                    // empty line of the \par that ends the last line.
                    IntPtr handle = box.Handle;
                    int end = value.LastIndexOf("\\par");
                    box.Rtf = end >= 0 && value.Substring(end + 4).Trim('}', ' ', '\r', '\n') == "" ? value.Remove(end, 4) : value;
                }
                else box.Text = value ?? "";
            }
        }

        public override string Text
        {
            get { return box.Text; }
            set { box.Text = value; }
        }

        public string[] Lines
        {
            get { return box.Lines; }
            set { box.Lines = value; }
        }

        public bool ReadOnly
        {
            get { return box.ReadOnly; }
            set
            {
                box.ReadOnly = value;
                strip.Enabled = !value;
            }
        }

        public bool ShowFormattingToolbar
        {
            get { return showToolbar; }
            set
            {
                showToolbar = value;
                strip.Visible = value;
            }
        }

        public string DefaultFontName
        {
            get { return box.Font.FontFamily.Name; }
            set { box.Font = new Font(value, box.Font.Size); }
        }

        public float DefaultFontSize
        {
            get { return box.Font.Size; }
            set { box.Font = new Font(box.Font.FontFamily, value); }
        }

        public bool AcceptsTab
        {
            get { return box.AcceptsTab; }
            set { box.AcceptsTab = value; }
        }

        public bool AutoWordSelection
        {
            get { return box.AutoWordSelection; }
            set { box.AutoWordSelection = value; }
        }

        public int BulletIndent
        {
            get { return box.BulletIndent; }
            set { box.BulletIndent = value; }
        }

        public bool DetectUrls
        {
            get { return box.DetectUrls; }
            set { box.DetectUrls = value; }
        }

        public bool HideSelection
        {
            get { return box.HideSelection; }
            set { box.HideSelection = value; }
        }

        public RichTextBoxScrollBars ScrollBars
        {
            get { return box.ScrollBars; }
            set { box.ScrollBars = value; }
        }

        public bool ShortcutsEnabled
        {
            get { return box.ShortcutsEnabled; }
            set { box.ShortcutsEnabled = value; }
        }

        public bool WordWrap
        {
            get { return box.WordWrap; }
            set { box.WordWrap = value; }
        }

        public Point Location_AlignToolbar { get; set; }
        public Point Location_BoldToolbar { get; set; }
        public Point Location_FontToolbar { get; set; }
    }
}
