/*
 * Edits the menu-choice text held in the static fchoices property. Load copies fchoices into a
 * multiline box that accepts Tab and Enter. OK writes the box back through SaveChoices and closes,
 * while Cancel or Escape closes without writing. Because fchoices is static, it is the form's only
 * input and output, and it keeps its value after the form is gone.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// Edits a menu field's choices. fchoices holds one choice per line; the number of leading
    /// tabs is the depth, so "Fruit", "\tApple" puts Apple under Fruit. It is left unchanged on
    /// Cancel.
    /// </summary>
    public class MenuChoiceForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label helpLabel;
        public TextBox choicesBox;
        private Button OkBtn;
        private Button CancelBtn;

        public static string fchoices { get; set; }

        public MenuChoiceForm()
        {
            InitializeComponent();
        }

        private void MenuChoiceForm_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            // A TextBox shows line breaks only as "\r\n", so every ending is first made "\n" and
            // then "\r\n". For example, "Fruit\n\tApple" shows as two lines.
            choicesBox.Text = (fchoices ?? "").Replace("\r\n", "\n").Replace("\n", "\r\n");
            // Puts the caret after the last character with nothing selected, so typing appends
            // instead of replacing the text.
            choicesBox.Select(choicesBox.TextLength, 0);
        }

        /// <summary>
        /// Lines are joined with "\r\n": the menu builders split on '\n' and trim the '\r', and the
        /// demo-data filler splits on "\r\n". Blank lines are dropped, as they would make empty
        /// menu items.
        /// </summary>
        public void SaveChoices()
        {
            // Only whitespace-only lines are dropped, and kept lines keep their leading tabs. For
            // example, "Fruit\r\n\t\r\n\tApple\r\n" becomes "Fruit", "\t", "\tApple", "" after the
            // split, and is saved as "Fruit\r\n\tApple".
            fchoices = string.Join("\r\n", choicesBox.Text.Replace("\r", "").Split('\n').Where(l => l.Trim() != ""));
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            SaveChoices();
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
            this.helpLabel = new Label();
            this.choicesBox = new TextBox();
            this.OkBtn = new Button();
            this.CancelBtn = new Button();
            this.SuspendLayout();
            this.helpLabel.Location = new Point(12, 9);
            this.helpLabel.Size = new Size(352, 30);
            this.helpLabel.Text = "One choice per line. Start a line with Tab to put it under the choice above it.";
            this.choicesBox.AcceptsReturn = true;
            this.choicesBox.AcceptsTab = true;
            this.choicesBox.Multiline = true;
            this.choicesBox.ScrollBars = ScrollBars.Both;
            this.choicesBox.WordWrap = false;
            this.choicesBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.choicesBox.Location = new Point(12, 42);
            this.choicesBox.Size = new Size(352, 280);
            this.OkBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.OkBtn.Image = global::DB.Properties.Resources.check;
            this.OkBtn.Location = new Point(152, 330);
            this.OkBtn.Size = new Size(103, 25);
            this.OkBtn.Text = "Ok";
            this.OkBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.OkBtn.Click += new EventHandler(this.OkBtn_Click);
            this.CancelBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.CancelBtn.Image = global::DB.Properties.Resources.cancel;
            this.CancelBtn.Location = new Point(261, 330);
            this.CancelBtn.Size = new Size(103, 25);
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.CancelBtn.Click += new EventHandler(this.CancelBtn_Click);
            this.CancelButton = this.CancelBtn;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(376, 367);
            this.Controls.Add(this.choicesBox);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.helpLabel);
            this.MinimizeBox = false;
            this.Name = "MenuChoiceForm";
            this.Text = "Menu Choices";
            this.Load += new EventHandler(this.MenuChoiceForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
