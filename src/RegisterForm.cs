/*
 * Checks a typed registration code and, when MainForm.CheckCode accepts it, marks the program
 * registered and writes the code through IniFile. Ok closes the form only on success; a rejected
 * code leaves it open with the message in resultLabel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// Takes a registration code. Only a code that MainForm.CheckCode accepts registers the
    /// program and is stored under the "code" key, where the next start reads it.
    /// </summary>
    public class RegisterForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        public TextBox codeBox;
        public Label resultLabel;
        private Button OkBtn;
        private Button CancelBtn;

        /// <summary>
        /// Must be set by the caller before Ok is pressed, since Register calls CheckCode on it.
        /// </summary>
        public MainForm mf;

        public RegisterForm()
        {
            InitializeComponent();
        }

        private void RegisterForm_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
        }

        /// <summary>
        /// Returns true when the code is accepted; otherwise says so on the form and changes nothing.
        /// </summary>
        public bool Register()
        {
            // Spaces around a pasted code are dropped before checking and storing.
            string code = codeBox.Text.Trim();
            if (!mf.CheckCode(code, mf))
            {
                resultLabel.Text = "The registration code is not valid.";
                return false;
            }
            // The flag is set before the write, so it stays on for this session even if writing
            // the code throws.
            MainForm.isRegistered = true;
            new IniFile(null).Write("code", code);
            return true;
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            if (Register())
            {
                MessageBox.Show("Thank you for registering.");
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

        private void InitializeComponent()
        {
            this.codeBox = new TextBox();
            this.resultLabel = new Label();
            this.OkBtn = new Button();
            this.CancelBtn = new Button();
            this.SuspendLayout();
            Label l = new Label();
            l.Text = "Registration Code";
            l.Location = new Point(20, 15);
            l.Size = new Size(260, 18);
            this.codeBox.Location = new Point(20, 35);
            this.codeBox.Size = new Size(260, 20);
            this.resultLabel.Location = new Point(20, 62);
            this.resultLabel.Size = new Size(260, 18);
            this.OkBtn.Image = global::DB.Properties.Resources.check;
            this.OkBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.OkBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.OkBtn.Location = new Point(74, 88);
            this.OkBtn.Size = new Size(100, 25);
            this.OkBtn.Text = "Ok";
            this.OkBtn.Click += new EventHandler(this.OkBtn_Click);
            this.CancelBtn.Image = global::DB.Properties.Resources.cancel;
            this.CancelBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.CancelBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.CancelBtn.Location = new Point(180, 88);
            this.CancelBtn.Size = new Size(100, 25);
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.Click += new EventHandler(this.CancelBtn_Click);
            this.AcceptButton = this.OkBtn;
            this.CancelButton = this.CancelBtn;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(300, 125);
            this.Controls.Add(l);
            this.Controls.Add(this.codeBox);
            this.Controls.Add(this.resultLabel);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.CancelBtn);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "RegisterForm";
            this.Text = "Enter Registration Code";
            this.Load += new EventHandler(this.RegisterForm_Load);
            this.ResumeLayout(false);
        }
    }
}
