/*
 * Lets the user pick a label size and a font size, then prints the note's text onto one
 * label-sized page. On load, the note goes into the rich text box and the last saved choices are
 * read back from a two-line settings file. Print writes those choices out again and then prints.
 * MakeDocument turns the chosen size into page settings and hooks DrawLabel to the page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// Prints a note's text on a label. The caller sets rtf to the note's RichText. The chosen
    /// label size and font size are kept in DataPath\labelprint.tmp, which a reset deletes.
    /// </summary>
    public class PrintNoteLabelForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label sizeLabel;
        private Label fontLabel;
        public RichTextBox noteBox;
        public ComboBox sizeBox;
        public NumericUpDown fontSizeBox;
        private Button PrintBtn;
        private Button CloseBtn;

        /// <summary>
        /// Must be set before the form loads, because only Load copies it into noteBox; later
        /// changes have no effect.
        /// </summary>
        public string rtf;

        public PrintNoteLabelForm()
        {
            InitializeComponent();
        }

        private string SettingsFile()
        {
            return Common.DataPath("") + "\\labelprint.tmp";
        }

        private void PrintNoteLabelForm_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            // Text that begins with the RTF header is loaded as rich text; anything else is shown
            // as plain text, and null becomes empty.
            if (rtf != null && rtf.StartsWith("{\\rtf"))
            {
                noteBox.Rtf = rtf;
            }
            else
            {
                noteBox.Text = rtf ?? "";
            }
            // Set the default first, so a missing or unreadable settings file still leaves a size
            // LabelSize can parse; if only the font line is bad, the size is restored and the
            // designer's 10 stays.
            sizeBox.SelectedIndex = 0;
            try
            {
                string[] s = File.ReadAllLines(SettingsFile());
                sizeBox.SelectedIndex = int.Parse(s[0]);
                fontSizeBox.Value = decimal.Parse(s[1], CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The selected label's width and height in inches, read from the "W x H" at the start of
        /// the size text.
        /// </summary>
        public SizeF LabelSize()
        {
            // For "4 x 3.33 (shipping)" the split gives "4", "x", "3.33", "(shipping)", so s[0]
            // and s[2] yield 4 by 3.33.
            string[] s = sizeBox.Text.Split(' ');
            return new SizeF(float.Parse(s[0], CultureInfo.InvariantCulture), float.Parse(s[2], CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Draws the note's text, wrapped and clipped to the bounds, in the chosen font size.
        /// </summary>
        public void DrawLabel(Graphics g, RectangleF bounds)
        {
            using (Font f = new Font(noteBox.Font.FontFamily, (float)fontSizeBox.Value))
            {
                // Only noteBox.Text is drawn, so the rich formatting is dropped and only the
                // family is taken from the box's font.
                g.DrawString(noteBox.Text, f, Brushes.Black, bounds);
            }
        }

        /// <summary>
        /// Each page is the size of the label (in hundredths of an inch) with a 0.1 inch margin.
        /// </summary>
        public PrintDocument MakeDocument()
        {
            SizeF s = LabelSize();
            PrintDocument pd = new PrintDocument();
            // The size is read once and captured, so a later change of selection does not alter a
            // document already made; 4 x 3.33 gives a 400 by 333 page.
            pd.QueryPageSettings += (o, q) =>
            {
                q.PageSettings.PaperSize = new PaperSize("Label", (int)(s.Width * 100), (int)(s.Height * 100));
                q.PageSettings.Margins = new Margins(10, 10, 10, 10);
            };
            pd.PrintPage += (o, pe) => DrawLabel(pe.Graphics, pe.MarginBounds);
            return pd;
        }

        private void PrintBtn_Click(object sender, EventArgs e)
        {
            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                MessageBox.Show("No printer is installed.");
                return;
            }
            try
            {
                // The line order and invariant culture match what Load parses, and a failed write
                // is ignored so printing still goes ahead.
                File.WriteAllLines(SettingsFile(), new string[] { sizeBox.SelectedIndex.ToString(), fontSizeBox.Value.ToString(CultureInfo.InvariantCulture) });
            }
            catch (Exception)
            {
            }
            Common.Print(MakeDocument());
        }

        private void CloseBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.sizeLabel = new Label();
            this.fontLabel = new Label();
            this.noteBox = new RichTextBox();
            this.sizeBox = new ComboBox();
            this.fontSizeBox = new NumericUpDown();
            this.PrintBtn = new Button();
            this.CloseBtn = new Button();
            ((ISupportInitialize)this.fontSizeBox).BeginInit();
            this.SuspendLayout();
            this.noteBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.noteBox.Location = new Point(12, 12);
            this.noteBox.Size = new Size(452, 250);
            this.sizeLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.sizeLabel.AutoSize = true;
            this.sizeLabel.Location = new Point(12, 275);
            this.sizeLabel.Text = "Label size (inches)";
            this.sizeBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.sizeBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.sizeBox.Items.AddRange(new object[] { "2.625 x 1 (address)", "4 x 1 (address)", "3.5 x 1.125 (address)", "2.25 x 1.25", "4 x 2 (shipping)", "4 x 3.33 (shipping)", "4 x 6 (shipping)" });
            this.sizeBox.Location = new Point(120, 272);
            this.sizeBox.Size = new Size(160, 21);
            this.fontLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.fontLabel.AutoSize = true;
            this.fontLabel.Location = new Point(300, 275);
            this.fontLabel.Text = "Font size";
            this.fontSizeBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.fontSizeBox.Location = new Point(360, 272);
            this.fontSizeBox.Minimum = 6;
            this.fontSizeBox.Maximum = 72;
            this.fontSizeBox.Value = 10;
            this.fontSizeBox.Size = new Size(50, 20);
            this.PrintBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.PrintBtn.Image = global::DB.Properties.Resources.print;
            this.PrintBtn.Location = new Point(252, 305);
            this.PrintBtn.Size = new Size(103, 25);
            this.PrintBtn.Text = "Print";
            this.PrintBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.PrintBtn.Click += new EventHandler(this.PrintBtn_Click);
            this.CloseBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.CloseBtn.Image = global::DB.Properties.Resources.cancel;
            this.CloseBtn.Location = new Point(361, 305);
            this.CloseBtn.Size = new Size(103, 25);
            this.CloseBtn.Text = "Close";
            this.CloseBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.CloseBtn.Click += new EventHandler(this.CloseBtn_Click);
            this.CancelButton = this.CloseBtn;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(476, 342);
            this.Controls.Add(this.noteBox);
            this.Controls.Add(this.sizeBox);
            this.Controls.Add(this.fontSizeBox);
            this.Controls.Add(this.PrintBtn);
            this.Controls.Add(this.CloseBtn);
            this.Controls.Add(this.sizeLabel);
            this.Controls.Add(this.fontLabel);
            this.MinimizeBox = false;
            this.Name = "PrintNoteLabelForm";
            this.Text = "Print Label";
            this.Load += new EventHandler(this.PrintNoteLabelForm_Load);
            ((ISupportInitialize)this.fontSizeBox).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
