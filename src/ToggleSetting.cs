/*
 * Checkbox dialog for a single setting. Load copies tLabel into the checkbox caption and state
 * into its check mark. Only Ok or Enter copies the check mark back into state; Cancel, Escape and
 * the close box return the value the caller passed in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// A yes/no setting. The caller sets tLabel and state before showing it and reads state after;
    /// state changes only on Ok.
    /// </summary>
    public class ToggleSetting : Form
    {
        private System.ComponentModel.IContainer components = null;
        public CheckBox settingBox;
        private Button OkBtn;
        private Button CancelBtn;

        /// <summary>
        /// Read only at Load, so changing it after the form has loaded does not relabel the
        /// checkbox.
        /// </summary>
        public string tLabel;
        public bool state;

        public ToggleSetting()
        {
            InitializeComponent();
        }

        private void ToggleSetting_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            settingBox.Text = tLabel;
            settingBox.Checked = state;
        }

        public void SaveSetting()
        {
            state = settingBox.Checked;
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            SaveSetting();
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
            this.settingBox = new CheckBox();
            this.OkBtn = new Button();
            this.CancelBtn = new Button();
            this.SuspendLayout();
            this.settingBox.Location = new Point(20, 20);
            this.settingBox.Size = new Size(260, 24);
            this.OkBtn.Image = global::DB.Properties.Resources.check;
            this.OkBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.OkBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.OkBtn.Location = new Point(74, 60);
            this.OkBtn.Size = new Size(100, 25);
            this.OkBtn.Text = "Ok";
            this.OkBtn.Click += new EventHandler(this.OkBtn_Click);
            this.CancelBtn.Image = global::DB.Properties.Resources.cancel;
            this.CancelBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.CancelBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.CancelBtn.Location = new Point(180, 60);
            this.CancelBtn.Size = new Size(100, 25);
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.Click += new EventHandler(this.CancelBtn_Click);
            this.AcceptButton = this.OkBtn;
            this.CancelButton = this.CancelBtn;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(292, 97);
            this.Controls.Add(this.settingBox);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.CancelBtn);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ToggleSetting";
            this.Text = "Setting";
            this.Load += new EventHandler(this.ToggleSetting_Load);
            this.ResumeLayout(false);
        }
    }
}
