/*
 * Shows a fixed-size About dialog whose labels are laid out in InitializeComponent and filled in
 * the Load handler. The name and title come from MainForm.template and the version from the
 * running assembly, so they reflect what the template holds when the form loads.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// Shows the application name from the template and the version of the program.
    /// </summary>
    public class AboutForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        public Label nameLabel;
        public Label versionLabel;
        private Button OkBtn;

        public AboutForm()
        {
            InitializeComponent();
        }

        private void AboutForm_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            nameLabel.Text = MainForm.template.ApplicationName;
            // The assembly's version number is appended after "Version ", so the label follows
            // whatever version the build carries.
            versionLabel.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
            this.Text = "About " + MainForm.template.ApplicationName;
        }

        private void OkBtn_Click(object sender, EventArgs e)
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
            this.nameLabel = new Label();
            this.versionLabel = new Label();
            this.OkBtn = new Button();
            this.SuspendLayout();
            this.nameLabel.Font = new Font(this.Font.FontFamily, 12f, FontStyle.Bold);
            this.nameLabel.Location = new Point(12, 15);
            this.nameLabel.Size = new Size(300, 25);
            this.nameLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.versionLabel.Location = new Point(12, 48);
            this.versionLabel.Size = new Size(300, 20);
            this.versionLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.OkBtn.Image = global::DB.Properties.Resources.check;
            this.OkBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.OkBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.OkBtn.Location = new Point(112, 80);
            this.OkBtn.Size = new Size(100, 25);
            this.OkBtn.Text = "Ok";
            this.OkBtn.Click += new EventHandler(this.OkBtn_Click);
            this.AcceptButton = this.OkBtn;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(324, 117);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.OkBtn);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "AboutForm";
            this.Text = "About";
            this.Load += new EventHandler(this.AboutForm_Load);
            this.ResumeLayout(false);
        }
    }
}
