/*
 * Editor and preview for one barcode string. Load puts rec's title in the heading and Barcode in
 * the text box. Every change to the text redraws the preview at the picture box's size and shows a
 * message when the text cannot be encoded. Print redraws the same text at 300 by 100 pixels for
 * the printer. rec must be set before the form loads.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using ZXing;
using ZXing.Common;

namespace DB
{
    /// <summary>
    /// Shows a record's barcode field as a Code 128 barcode. The text can be edited, and the image
    /// follows it; Ok stores the text into Barcode, Cancel leaves Barcode as it was.
    /// </summary>
    public class ViewBarcodeForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label titleLabel;
        private Label msgLabel;
        public TextBox barcodeBox;
        public PictureBox barcodePicture;
        private Button PrintBtn;
        private Button OkBtn;
        private Button CancelBtn;

        public string Barcode = "";
        public RecordData rec;

        public ViewBarcodeForm()
        {
            InitializeComponent();
        }

        private void ViewBarcodeForm_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            titleLabel.Text = rec.Title;
            barcodeBox.Text = Barcode;
        }

        /// <summary>
        /// Draws text as a Code 128 barcode with the text printed under the bars. Returns null when
        /// the text is empty or has characters Code 128 cannot hold.
        /// </summary>
        public static Bitmap DrawBarcode(string text, int width, int height)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            BarcodeWriter writer = new BarcodeWriter();
            writer.Format = BarcodeFormat.CODE_128;
            // Width and Height size the whole image, so the preview is drawn at 352 by 130 and the
            // printed copy at 300 by 100.
            writer.Options = new EncodingOptions { Width = width, Height = height, Margin = 10 };
            try
            {
                // Mono shows the writer's own bitmap blank on screen; a copy of it shows.
                using (Bitmap b = writer.Write(text))
                {
                    return new Bitmap(b);
                }
            }
            catch (ArgumentException)
            {
                // Text that cannot be encoded becomes null instead of an exception, so typing such
                // text only shows the message in ShowBarcode.
                return null;
            }
        }

        private void ShowBarcode()
        {
            // The old image is held until the picture box has the new one, so the box never shows
            // a disposed bitmap. Disposing it on each edit keeps bitmaps from piling up.
            Image old = barcodePicture.Image;
            barcodePicture.Image = DrawBarcode(barcodeBox.Text, barcodePicture.Width, barcodePicture.Height);
            old?.Dispose();
            // Empty text also yields null but is not an error, so the message appears only for
            // non-empty text that failed to encode.
            msgLabel.Text = barcodePicture.Image == null && barcodeBox.Text != "" ? "This text cannot be shown as a barcode." : "";
        }

        private void BarcodeBox_TextChanged(object sender, EventArgs e)
        {
            ShowBarcode();
        }

        /// <summary>
        /// Draws the barcode image, with its text under the bars, at the top left of the bounds.
        /// </summary>
        public void DrawPage(Graphics g, Rectangle bounds)
        {
            // A fresh bitmap is drawn for each page and disposed after drawing. Nothing is printed
            // when the text cannot be encoded.
            using (Bitmap b = DrawBarcode(barcodeBox.Text, 300, 100))
            {
                if (b != null)
                {
                    g.DrawImage(b, bounds.Left, bounds.Top, b.Width, b.Height);
                }
            }
        }

        private void PrintBtn_Click(object sender, EventArgs e)
        {
            // With no printer installed, nothing is sent and the error line says so.
            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                msgLabel.Text = "No printer is installed.";
                return;
            }
            PrintDocument pd = new PrintDocument();
            // MarginBounds places the barcode at the top-left corner inside the page margins, not
            // at the paper edge.
            pd.PrintPage += (s, pe) => DrawPage(pe.Graphics, pe.MarginBounds);
            pd.Print();
        }

        public void SaveBarcode()
        {
            Barcode = barcodeBox.Text;
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            SaveBarcode();
            Close();
        }

        private void CancelBtn_Click(object sender, EventArgs e)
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
            this.titleLabel = new Label();
            this.msgLabel = new Label();
            this.barcodeBox = new TextBox();
            this.barcodePicture = new PictureBox();
            this.PrintBtn = new Button();
            this.OkBtn = new Button();
            this.CancelBtn = new Button();
            this.SuspendLayout();
            this.titleLabel.AutoEllipsis = true;
            this.titleLabel.Font = new Font(this.Font, FontStyle.Bold);
            this.titleLabel.Location = new Point(12, 12);
            this.titleLabel.Size = new Size(352, 18);
            this.barcodeBox.Location = new Point(12, 36);
            this.barcodeBox.Size = new Size(352, 20);
            this.barcodeBox.TextChanged += new EventHandler(this.BarcodeBox_TextChanged);
            this.barcodePicture.BackColor = Color.White;
            this.barcodePicture.Location = new Point(12, 64);
            this.barcodePicture.Size = new Size(352, 130);
            this.barcodePicture.SizeMode = PictureBoxSizeMode.CenterImage;
            this.msgLabel.ForeColor = Color.Red;
            this.msgLabel.Location = new Point(12, 198);
            this.msgLabel.Size = new Size(352, 16);
            this.PrintBtn.Image = global::DB.Properties.Resources.print;
            this.PrintBtn.Location = new Point(12, 220);
            this.PrintBtn.Size = new Size(103, 25);
            this.PrintBtn.Text = "Print";
            this.PrintBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.PrintBtn.Click += new EventHandler(this.PrintBtn_Click);
            this.OkBtn.Image = global::DB.Properties.Resources.check;
            this.OkBtn.Location = new Point(152, 220);
            this.OkBtn.Size = new Size(103, 25);
            this.OkBtn.Text = "Ok";
            this.OkBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.OkBtn.Click += new EventHandler(this.OkBtn_Click);
            this.CancelBtn.Image = global::DB.Properties.Resources.cancel;
            this.CancelBtn.Location = new Point(261, 220);
            this.CancelBtn.Size = new Size(103, 25);
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.CancelBtn.Click += new EventHandler(this.CancelBtn_Click);
            this.AcceptButton = this.OkBtn;
            this.CancelButton = this.CancelBtn;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(376, 257);
            this.Controls.Add(this.barcodeBox);
            this.Controls.Add(this.PrintBtn);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.barcodePicture);
            this.Controls.Add(this.msgLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ViewBarcodeForm";
            this.Text = "Barcode";
            this.Load += new EventHandler(this.ViewBarcodeForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
