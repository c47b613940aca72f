/*
 * Floating, always-on-top find window that leaves the searching to its owner. It copies its text
 * and check boxes into public fields and forwards button clicks to the owner's handlers, which
 * read those fields and the button's Tag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// Non-modal find box for grids. The owner sets nextclick and previousclick, then calls Show.
    /// Both buttons pass themselves as sender; their Tag gives the direction (Next 1, Previous 0).
    /// findtext, casesensitive and partialmatch follow the controls as they change.
    /// </summary>
    public class FindDialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label findLabel;
        public TextBox findBox;
        public CheckBox caseBox;
        public CheckBox partialBox;
        public Button NextBtn;
        public Button PreviousBtn;

        public string findtext = "";
        public bool casesensitive = false;
        /// <summary>
        /// Starts true to agree with partialBox, which is checked when built.
        /// </summary>
        public bool partialmatch = true;
        public EventHandler nextclick;
        public EventHandler previousclick;

        public FindDialog()
        {
            InitializeComponent();
        }

        private void FindDialog_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
        }

        /// <summary>
        /// One handler serves the text box and both check boxes, so all three fields are refreshed
        /// together after any edit.
        /// </summary>
        private void Controls_Changed(object sender, EventArgs e)
        {
            findtext = findBox.Text;
            casesensitive = caseBox.Checked;
            partialmatch = partialBox.Checked;
        }

        private void NextBtn_Click(object sender, EventArgs e)
        {
            // Until the owner assigns nextclick, the button does nothing; the same holds for
            // Previous.
            if (nextclick != null) nextclick(sender, e);
        }

        private void PreviousBtn_Click(object sender, EventArgs e)
        {
            if (previousclick != null) previousclick(sender, e);
        }

        /// <summary>
        /// Closing by the user only hides the box, so the instance held by the owner stays usable
        /// and can be shown again. The owners create a new one for each Find anyway.
        /// </summary>
        private void FindDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Other reasons, such as the owner or the program closing, are let through so the form
            // really closes.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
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
            this.findLabel = new Label();
            this.findBox = new TextBox();
            this.caseBox = new CheckBox();
            this.partialBox = new CheckBox();
            this.NextBtn = new Button();
            this.PreviousBtn = new Button();
            this.SuspendLayout();
            this.findLabel.AutoSize = true;
            this.findLabel.Location = new Point(13, 14);
            this.findLabel.Text = "Find";
            this.findBox.Location = new Point(16, 34);
            this.findBox.Size = new Size(264, 20);
            this.findBox.TextChanged += new EventHandler(this.Controls_Changed);
            this.partialBox.AutoSize = true;
            this.partialBox.Location = new Point(16, 60);
            this.partialBox.Text = "Partial Match";
            this.partialBox.Checked = true;
            this.partialBox.CheckedChanged += new EventHandler(this.Controls_Changed);
            this.caseBox.AutoSize = true;
            this.caseBox.Location = new Point(130, 60);
            this.caseBox.Text = "Case Sensitive";
            this.caseBox.CheckedChanged += new EventHandler(this.Controls_Changed);
            this.PreviousBtn.Location = new Point(100, 88);
            this.PreviousBtn.Size = new Size(87, 25);
            this.PreviousBtn.Text = "Previous";
            this.PreviousBtn.Tag = 0;
            this.PreviousBtn.Click += new EventHandler(this.PreviousBtn_Click);
            this.NextBtn.Location = new Point(193, 88);
            this.NextBtn.Size = new Size(87, 25);
            this.NextBtn.Text = "Next";
            this.NextBtn.Tag = 1;
            this.NextBtn.Click += new EventHandler(this.NextBtn_Click);
            this.AcceptButton = this.NextBtn;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(292, 127);
            this.Controls.Add(this.findLabel);
            this.Controls.Add(this.findBox);
            this.Controls.Add(this.partialBox);
            this.Controls.Add(this.caseBox);
            this.Controls.Add(this.PreviousBtn);
            this.Controls.Add(this.NextBtn);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FindDialog";
            this.Text = "Find";
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.FindDialog_FormClosing);
            this.Load += new EventHandler(this.FindDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
