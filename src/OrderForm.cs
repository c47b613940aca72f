/*
 * Shows a fixed-size purchase dialog. Load fills the title, the trial-limits text and, when the
 * template sets a price, the price line, all from MainForm.template. Buy Now hands off to
 * MainForm's buy-now method, and Close or Escape closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// Explains the limits of the unregistered edition and offers the purchase page. It does not
    /// register anything: registration is only through RegisterForm.
    /// </summary>
    public class OrderForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        public Label infoLabel;
        public Label priceLabel;
        private Button BuyBtn;
        private Button CloseBtn;

        public OrderForm()
        {
            InitializeComponent();
        }

        private void OrderForm_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            this.Text = "Purchase " + MainForm.template.ApplicationName;
            // The application name is only known from MainForm.template at run time, so the text
            // is set here instead of in InitializeComponent. The limit counts are literal text in
            // this string.
            infoLabel.Text = "This is the unregistered trial edition of " + MainForm.template.ApplicationName +
                ". It is limited to 10 records, 5 lines per grid and 3 images per record." +
                " Purchase a registration code to remove these limits, then enter it with Enter Registration Code.";
            // With no PurchasePrice the price label stays blank; otherwise StringMath.ToMoney
            // formats it.
            if (!string.IsNullOrEmpty(MainForm.template.PurchasePrice))
            {
                priceLabel.Text = "Price: " + StringMath.ToMoney(MainForm.template.PurchasePrice);
            }
        }

        private void BuyBtn_Click(object sender, EventArgs e)
        {
            // Does not close the dialog, so the user can still read it or close it afterwards.
            MainForm.PayPalBuyNow();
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
            this.infoLabel = new Label();
            this.priceLabel = new Label();
            this.BuyBtn = new Button();
            this.CloseBtn = new Button();
            this.SuspendLayout();
            this.infoLabel.Location = new Point(20, 15);
            this.infoLabel.Size = new Size(340, 75);
            this.priceLabel.Font = new Font(this.Font, FontStyle.Bold);
            this.priceLabel.Location = new Point(20, 95);
            this.priceLabel.Size = new Size(340, 20);
            this.BuyBtn.Location = new Point(154, 125);
            this.BuyBtn.Size = new Size(100, 25);
            this.BuyBtn.Text = "Buy Now";
            this.BuyBtn.Click += new EventHandler(this.BuyBtn_Click);
            this.CloseBtn.Image = global::DB.Properties.Resources.cancel;
            this.CloseBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.CloseBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.CloseBtn.Location = new Point(260, 125);
            this.CloseBtn.Size = new Size(100, 25);
            this.CloseBtn.Text = "Close";
            this.CloseBtn.Click += new EventHandler(this.CloseBtn_Click);
            this.CancelButton = this.CloseBtn;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(380, 162);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.priceLabel);
            this.Controls.Add(this.BuyBtn);
            this.Controls.Add(this.CloseBtn);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OrderForm";
            this.Text = "Purchase";
            this.Load += new EventHandler(this.OrderForm_Load);
            this.ResumeLayout(false);
        }
    }
}
