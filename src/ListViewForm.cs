using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// A non-modal list of records, one row each: the title, then the fields of every description
    /// tab. searchmode 0 lists all records, 1 only those on the search list (SearchStatus > 0).
    /// The list is rebuilt each time the form is activated, so it follows edits and new searches.
    /// A double-click jumps the main window to that record.
    /// </summary>
    public class ListViewForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        public ListView RecordList;
        private Button CloseBtn;

        /// <summary>
        /// Static, so every list form shares one mode; set it before the form is shown or
        /// activated.
        /// </summary>
        public static int searchmode;

        public ListViewForm()
        {
            InitializeComponent();
        }

        private void ListViewForm_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            FillList();
        }

        private void ListViewForm_Activated(object sender, EventArgs e)
        {
            FillList();
        }

        public void FillList()
        {
            // The selection is kept by row position, not by record, so after the list changes the
            // same row may hold another record.
            int selected = RecordList.SelectedIndices.Count > 0 ? RecordList.SelectedIndices[0] : -1;
            RecordList.BeginUpdate();
            RecordList.Items.Clear();
            // Columns are rebuilt with the rows so that their count always matches the subitems
            // added below.
            RecordList.Columns.Clear();
            RecordList.Columns.Add(string.IsNullOrEmpty(MainForm.rectitle) ? "Title" : MainForm.rectitle, 200);
            foreach (TabDefinition td in MainForm.template.TabPages)
            {
                if (td.datatype != "description") continue;
                foreach (string name in td.FieldNames)
                {
                    RecordList.Columns.Add(name, 120);
                }
            }
            foreach (RecordData r in MainForm.myDatabase)
            {
                // Only mode 1 filters; any other value lists every record.
                if (searchmode == 1 && r.SearchStatus < 1) continue;
                ListViewItem item = new ListViewItem(r.Title);
                item.Tag = r;
                for (int t = 0; t < MainForm.template.TabPages.Count; t++)
                {
                    TabDefinition td = MainForm.template.TabPages[t];
                    if (td.datatype != "description") continue;
                    for (int j = 0; j < td.FieldNames.Count; j++)
                    {
                        // One subitem per description field, in the same tab and field order as
                        // the columns; only the first returned string is shown.
                        item.SubItems.Add(MainForm.ReturnBaseFieldValue(td.name, j, r)[0]);
                    }
                }
                RecordList.Items.Add(item);
            }
            // A remembered row past the end of a shorter list is dropped.
            if (selected > -1 && selected < RecordList.Items.Count)
            {
                RecordList.Items[selected].Selected = true;
                RecordList.EnsureVisible(selected);
            }
            RecordList.EndUpdate();
            this.Text = (searchmode == 1 ? "Search Results" : "Record List") + " (" + RecordList.Items.Count + ")";
        }

        /// <summary>
        /// Shows the record of row index in the main window.
        /// </summary>
        public void JumpTo(int index)
        {
            // This uses the first open MainForm; with none open, the jump does nothing.
            MainForm mf = Application.OpenForms.OfType<MainForm>().FirstOrDefault();
            if (mf != null && index > -1 && index < RecordList.Items.Count)
            {
                // Tag holds the RecordData set in FillList, so the jump does not depend on the
                // row's position in myDatabase.
                mf.JumpToRecord((RecordData)RecordList.Items[index].Tag);
            }
        }

        private void RecordList_DoubleClick(object sender, EventArgs e)
        {
            if (RecordList.SelectedIndices.Count > 0)
            {
                JumpTo(RecordList.SelectedIndices[0]);
            }
        }

        private void CloseBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ListViewForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            MainForm.ListViewFormHeight = Height;
            MainForm.ListViewFormWidth = Width;
            MainForm.ListViewFormLeft = Left;
            MainForm.ListViewFormTop = Top;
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
            this.RecordList = new ListView();
            this.CloseBtn = new Button();
            Panel bottom = new Panel();
            this.SuspendLayout();
            this.RecordList.Dock = DockStyle.Fill;
            this.RecordList.View = View.Details;
            this.RecordList.FullRowSelect = true;
            this.RecordList.GridLines = true;
            this.RecordList.HideSelection = false;
            this.RecordList.MultiSelect = false;
            this.RecordList.DoubleClick += new EventHandler(this.RecordList_DoubleClick);
            bottom.Dock = DockStyle.Bottom;
            bottom.Height = 37;
            this.CloseBtn.Image = global::DB.Properties.Resources.cancel;
            this.CloseBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.CloseBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.CloseBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.CloseBtn.Location = new Point(bottom.Width - 108, 6);
            this.CloseBtn.Size = new Size(100, 25);
            this.CloseBtn.Text = "Close";
            this.CloseBtn.Click += new EventHandler(this.CloseBtn_Click);
            bottom.Controls.Add(this.CloseBtn);
            Label hint = new Label();
            hint.Text = "Double click a record to show it";
            hint.Location = new Point(8, 11);
            hint.AutoSize = true;
            bottom.Controls.Add(hint);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(784, 565);
            this.Controls.Add(this.RecordList);
            this.Controls.Add(bottom);
            this.Name = "ListViewForm";
            this.Text = "Record List";
            this.Load += new EventHandler(this.ListViewForm_Load);
            this.Activated += new EventHandler(this.ListViewForm_Activated);
            this.FormClosed += new FormClosedEventHandler(this.ListViewForm_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
