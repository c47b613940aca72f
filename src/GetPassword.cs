/*
 * Modal prompt that shows the database path and compares the typed text with the two passwords the
 * caller sets. It leaves the outcome in Mode for the caller to read after the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// Asks for the password of a protected database. Mode is "full" for the full password,
    /// "read" for the read-only one, and stays "" (the open is refused) on Cancel.
    /// </summary>
    public class GetPassword : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label fileLabel;
        private Label pathLabel;
        private Label passwordLabel;
        private Label msgLabel;
        public TextBox passwordBox;
        private Button OkBtn;
        private Button CancelBtn;

        public string MatchFullPassword = "";
        public string MatchReadPassword = "";
        public string FilePath = "";
        public string Mode = "";

        public GetPassword()
        {
            InitializeComponent();
        }

        private void GetPassword_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            // The label cuts long paths with an ellipsis.
            pathLabel.Text = FilePath;
        }

        /// <summary>
        /// The full password is tried first, then the read-only one; an empty read-only password
        /// never matches. Returns false, and says so, for a wrong password.
        /// </summary>
        public bool CheckPassword()
        {
            // Cleared first so a failed attempt leaves Mode empty even after an earlier match.
            Mode = "";
            // If both passwords are the same text, this branch wins and Mode is "full". With full
            // "abc" and read "xyz", typing "xyz" gives "read".
            if (passwordBox.Text == MatchFullPassword)
            {
                Mode = "full";
            }
            else if (MatchReadPassword != "" && passwordBox.Text == MatchReadPassword)
            {
                Mode = "read";
            }
            else
            {
                msgLabel.Text = "Wrong password.";
                // Selecting the text lets the next typing replace the wrong entry.
                passwordBox.SelectAll();
                return false;
            }
            return true;
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            // On a wrong password the dialog stays open for another try.
            if (CheckPassword())
            {
                Close();
            }
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            Mode = "";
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
            this.fileLabel = new Label();
            this.pathLabel = new Label();
            this.passwordLabel = new Label();
            this.msgLabel = new Label();
            this.passwordBox = new TextBox();
            this.OkBtn = new Button();
            this.CancelBtn = new Button();
            this.SuspendLayout();
            this.fileLabel.AutoSize = true;
            this.fileLabel.Location = new Point(12, 12);
            this.fileLabel.Text = "This database is protected by a password:";
            this.pathLabel.AutoEllipsis = true;
            this.pathLabel.Location = new Point(12, 30);
            this.pathLabel.Size = new Size(352, 16);
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new Point(12, 56);
            this.passwordLabel.Text = "Password";
            this.passwordBox.Location = new Point(12, 74);
            this.passwordBox.Size = new Size(352, 20);
            this.passwordBox.PasswordChar = '*';
            this.msgLabel.Location = new Point(12, 100);
            this.msgLabel.Size = new Size(352, 16);
            this.msgLabel.ForeColor = Color.Red;
            this.OkBtn.Image = global::DB.Properties.Resources.check;
            this.OkBtn.Location = new Point(152, 122);
            this.OkBtn.Size = new Size(103, 25);
            this.OkBtn.Text = "Ok";
            this.OkBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.OkBtn.Click += new EventHandler(this.OkBtn_Click);
            this.CancelBtn.Image = global::DB.Properties.Resources.cancel;
            this.CancelBtn.Location = new Point(261, 122);
            this.CancelBtn.Size = new Size(103, 25);
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.CancelBtn.Click += new EventHandler(this.CancelBtn_Click);
            this.AcceptButton = this.OkBtn;
            this.CancelButton = this.CancelBtn;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(376, 159);
            this.Controls.Add(this.passwordBox);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.fileLabel);
            this.Controls.Add(this.pathLabel);
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.msgLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GetPassword";
            this.Text = "Enter Password";
            this.Load += new EventHandler(this.GetPassword_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
