using System;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;

namespace DB
{
    /// <summary>
    /// Builds a RecordPrintReport of the record in rd and shows its print preview. The form opens
    /// the preview as soon as it is shown and closes when it returns.
    /// </summary>
    public class RecordPrintForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label infoLabel;

        /// <summary>
        /// Set by the caller before the form opens; RecordPrintReport reads it.
        /// </summary>
        public static RecordData rd;

        public RecordPrintForm()
        {
            InitializeComponent();
        }

        private void RecordPrintForm_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
        }

        private void RecordPrintForm_Shown(object sender, EventArgs e)
        {
            ShowReport();
            Close();
        }

        public RecordPrintReport BuildReport()
        {
            return new RecordPrintReport(this);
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
            this.infoLabel.Dock = DockStyle.Fill;
            this.infoLabel.Text = "Preparing record...";
            this.infoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(260, 70);
            this.Controls.Add(this.infoLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "RecordPrintForm";
            this.Text = "Print Record";
            this.Load += new EventHandler(this.RecordPrintForm_Load);
            this.Shown += new EventHandler(this.RecordPrintForm_Shown);
            this.ResumeLayout(false);
        }
    }
}
