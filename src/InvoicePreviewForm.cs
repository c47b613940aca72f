using System;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// Builds an InvoiceReport from the InvoiceForm in the static field and shows its print
    /// preview. Shown modally, the form opens the preview at once and closes when it returns.
    /// </summary>
    public class InvoicePreviewForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label infoLabel;

        /// <summary>
        /// Set by InvoiceForm before this form opens; the report reads its public controls.
        /// </summary>
        public static InvoiceForm invoiceForm;

        public InvoicePreviewForm()
        {
            InitializeComponent();
        }

        private void InvoicePreviewForm_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
        }

        private void InvoicePreviewForm_Shown(object sender, EventArgs e)
        {
            if (!Modal)
                return;
            ShowReport();
            Close();
        }

        public InvoiceReport BuildReport()
        {
            return new InvoiceReport(invoiceForm);
        }

        public void ShowReport()
        {
            BuildReport().ShowPreviewDialog();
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
            this.SuspendLayout();
            // 
            // infoLabel
            // 
            this.infoLabel.Dock = DockStyle.Fill;
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Text = "Preparing invoice...";
            this.infoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // InvoicePreviewForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(260, 70);
            this.Controls.Add(this.infoLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InvoicePreviewForm";
            this.Text = "Invoice Preview";
            this.Load += new EventHandler(this.InvoicePreviewForm_Load);
            this.Shown += new EventHandler(this.InvoicePreviewForm_Shown);
            this.ResumeLayout(false);
        }
    }
}
