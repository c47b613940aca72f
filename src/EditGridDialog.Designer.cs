namespace DB
{
    partial class EditGridDialog
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.OpenFileDialog OpenFieldFile;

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
            this.OpenFieldFile = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // EditGridDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "EditGridDialog";
            this.Text = "Form1";
            this.Deactivate += new System.EventHandler(this.EditGridDialog_Deactivate);
            this.Load += new System.EventHandler(this.EditGridDialog_Load);
            this.ResumeLayout(false);
        }
    }
}
