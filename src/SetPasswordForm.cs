/*
 * Edits the two static passwords held on MainForm. Load copies each current value into both its
 * entry box and its confirmation box. Ok writes the values back only after SavePasswords accepts
 * them. Cancel, Escape and the close box leave MainForm unchanged. A refused save keeps the form
 * open and shows the reason in the red message line.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// Sets the database passwords in MainForm.fullpassword and MainForm.readonlypassword ("" means
    /// none). They are encrypted into the file on the next save.
    /// </summary>
    public class SetPasswordForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label fullLabel;
        private Label readLabel;
        private Label msgLabel;
        public TextBox fullBox;
        public TextBox fullConfirmBox;
        public TextBox readBox;
        public TextBox readConfirmBox;
        private Button OkBtn;
        private Button CancelBtn;

        public SetPasswordForm()
        {
            InitializeComponent();
        }

        private void SetPasswordForm_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            // Filling the confirmation boxes too means that pressing Ok without any edits passes
            // the match check and stores the same values again.
            fullBox.Text = fullConfirmBox.Text = MainForm.fullpassword;
            readBox.Text = readConfirmBox.Text = MainForm.readonlypassword;
        }

        /// <summary>
        /// Stores both passwords when each matches its confirmation. A read-only password alone is
        /// refused, because the password prompt only appears when a full password is set.
        /// Returns false, with the reason shown on the form, when nothing was stored.
        /// </summary>
        public bool SavePasswords()
        {
            // The match check runs first, so a mismatch is reported even when the read-only rule
            // would also fail. For example, full "" twice with read-only "a" twice passes here and
            // is refused by the next check.
            if (fullBox.Text != fullConfirmBox.Text || readBox.Text != readConfirmBox.Text)
            {
                msgLabel.Text = "A password and its confirmation do not match.";
                return false;
            }
            if (fullBox.Text == "" && readBox.Text != "")
            {
                msgLabel.Text = "A read-only password needs a full access password.";
                return false;
            }
            MainForm.fullpassword = fullBox.Text;
            MainForm.readonlypassword = readBox.Text;
            return true;
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            if (SavePasswords())
            {
                Close();
            }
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

        /// <summary>
        /// Creates a masked box 170 pixels wide and adds it to Controls itself, so
        /// InitializeComponent adds only the labels and buttons afterwards.
        /// </summary>
        private TextBox AddBox(int x, int y)
        {
            TextBox t = new TextBox();
            t.Location = new Point(x, y);
            t.Size = new Size(170, 20);
            t.PasswordChar = '*';
            this.Controls.Add(t);
            return t;
        }

        private void InitializeComponent()
        {
            this.fullLabel = new Label();
            this.readLabel = new Label();
            this.msgLabel = new Label();
            this.OkBtn = new Button();
            this.CancelBtn = new Button();
            this.SuspendLayout();
            this.fullLabel.AutoSize = true;
            this.fullLabel.Location = new Point(12, 12);
            this.fullLabel.Text = "Full access password (type it twice, empty for none)";
            this.readLabel.AutoSize = true;
            this.readLabel.Location = new Point(12, 66);
            this.readLabel.Text = "Read-only password (type it twice, empty for none)";
            this.msgLabel.Location = new Point(12, 120);
            this.msgLabel.Size = new Size(352, 16);
            this.msgLabel.ForeColor = Color.Red;
            this.fullBox = AddBox(12, 30);
            this.fullConfirmBox = AddBox(194, 30);
            this.readBox = AddBox(12, 84);
            this.readConfirmBox = AddBox(194, 84);
            this.OkBtn.Image = global::DB.Properties.Resources.check;
            this.OkBtn.Location = new Point(152, 142);
            this.OkBtn.Size = new Size(103, 25);
            this.OkBtn.Text = "Ok";
            this.OkBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.OkBtn.Click += new EventHandler(this.OkBtn_Click);
            this.CancelBtn.Image = global::DB.Properties.Resources.cancel;
            this.CancelBtn.Location = new Point(261, 142);
            this.CancelBtn.Size = new Size(103, 25);
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.CancelBtn.Click += new EventHandler(this.CancelBtn_Click);
            this.AcceptButton = this.OkBtn;
            this.CancelButton = this.CancelBtn;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(376, 179);
            this.Controls.Add(this.fullLabel);
            this.Controls.Add(this.readLabel);
            this.Controls.Add(this.msgLabel);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.CancelBtn);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetPasswordForm";
            this.Text = "Set Password";
            this.Load += new EventHandler(this.SetPasswordForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
