/*
 * Offers a fixed list of date formats plus the caller's current one, and shows today's date in the
 * selected format. Selecting an item only updates the sample; format is overwritten by SaveFormat
 * on Ok, so Cancel or closing leaves the caller's value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// Picks the .NET custom date format used for date fields. The caller sets format before
    /// showing the form and reads it after; it changes only on Ok.
    /// </summary>
    public class SelectDateFormat : Form
    {
        private System.ComponentModel.IContainer components = null;
        public ComboBox formatBox;
        public Label sampleLabel;
        private Button OkBtn;
        private Button CancelBtn;

        /// <summary>
        /// Used when the caller sets nothing.
        /// </summary>
        public string format = "dd-MMM-yyyy";

        // Every format holds a day, a month and a year, so stored dates convert both ways.
        private static string[] Formats = { "dd-MMM-yyyy", "dd-MM-yyyy", "dd/MM/yyyy", "dd.MM.yyyy", "d MMMM yyyy",
            "MM/dd/yyyy", "MM-dd-yyyy", "MMM d, yyyy", "MMMM d, yyyy", "yyyy-MM-dd", "yyyy/MM/dd", "ddd, dd MMM yyyy" };

        public SelectDateFormat()
        {
            InitializeComponent();
        }

        private void SelectDateFormat_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            formatBox.Items.AddRange(Formats);
            if (!formatBox.Items.Contains(format))
            {
                // A format outside the list is added so it can be selected and kept.
                formatBox.Items.Add(format);
            }
            // Selecting raises SelectedIndexChanged, which fills the sample for the initial
            // format.
            formatBox.SelectedItem = format;
        }

        private void formatBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The item text is used as a custom DateTime format string; "dd.MM.yyyy" shows
            // two-digit day and month and a four-digit year, separated by dots.
            sampleLabel.Text = "Today: " + DateTime.Today.ToString(formatBox.Text);
        }

        public void SaveFormat()
        {
            // The box is a drop-down list, so Text is one of the items whenever something is
            // selected.
            if (formatBox.SelectedIndex > -1)
            {
                format = formatBox.Text;
            }
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            SaveFormat();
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
            this.formatBox = new ComboBox();
            this.sampleLabel = new Label();
            this.OkBtn = new Button();
            this.CancelBtn = new Button();
            this.SuspendLayout();
            this.formatBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.formatBox.Location = new Point(20, 20);
            this.formatBox.Size = new Size(260, 21);
            this.formatBox.SelectedIndexChanged += new EventHandler(this.formatBox_SelectedIndexChanged);
            this.sampleLabel.Location = new Point(20, 52);
            this.sampleLabel.Size = new Size(260, 20);
            this.OkBtn.Image = global::DB.Properties.Resources.check;
            this.OkBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.OkBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.OkBtn.Location = new Point(74, 84);
            this.OkBtn.Size = new Size(100, 25);
            this.OkBtn.Text = "Ok";
            this.OkBtn.Click += new EventHandler(this.OkBtn_Click);
            this.CancelBtn.Image = global::DB.Properties.Resources.cancel;
            this.CancelBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.CancelBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.CancelBtn.Location = new Point(180, 84);
            this.CancelBtn.Size = new Size(100, 25);
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.Click += new EventHandler(this.CancelBtn_Click);
            this.AcceptButton = this.OkBtn;
            this.CancelButton = this.CancelBtn;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(300, 121);
            this.Controls.Add(this.formatBox);
            this.Controls.Add(this.sampleLabel);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.CancelBtn);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectDateFormat";
            this.Text = "Select Date Format";
            this.Load += new EventHandler(this.SelectDateFormat_Load);
            this.ResumeLayout(false);
        }
    }
}
