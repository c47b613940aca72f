/*
 * Lets the user pick one row of a tab's default table to fill a new entry. The tab comes from
 * EditGridDefaultDialog.SelectedIndex, which must be set before the form opens. Load builds one
 * list column per field name and one list item per default-table row. PickRow is reached from OK
 * or a double-click; it copies the chosen row's cells into the static result list and closes.
 * Cancel, closing from the title bar, or OK with nothing selected all leave result empty, because
 * Load clears it first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// Lists the default rows of tab EditGridDefaultDialog.SelectedIndex (its "&lt;n&gt;data.dat"
    /// file). Picking a row puts its values, one per field, into result and closes; result is
    /// left empty when nothing is picked.
    /// </summary>
    public class AutoFillTableForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        public ListView rowList;
        private Button OkBtn;
        private Button CancelBtn;

        public static List<string> result = new List<string>();

        public AutoFillTableForm()
        {
            InitializeComponent();
        }

        private void AutoFillTableForm_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            result.Clear();
            TabDefinition td = MainForm.template.TabPages[EditGridDefaultDialog.SelectedIndex];
            for (int i = 0; i < td.FieldNames.Count; i++)
            {
                rowList.Columns.Add(td.FieldNames[i], 100);
            }
            // Without a default table the list keeps its headers only, and any way of closing
            // returns an empty result.
            if (td.DefaultData == null)
            {
                return;
            }
            MainForm.LoadTable(EditGridDefaultDialog.SelectedIndex.ToString() + "data.dat", td.DefaultData);
            // A value per field at most, since the caller applies result by field position.
            int cols = Math.Min(td.FieldNames.Count, td.DefaultData.Columns.Count);
            // The cols > 0 test skips every row when there are no columns, since row[0] would then
            // fail. With 4 fields and 3 table columns, cols is 3 and each item shows 3 values.
            for (int r = 0; cols > 0 && r < td.DefaultData.Rows.Count; r++)
            {
                System.Data.DataRow row = td.DefaultData.Rows[r];
                ListViewItem item = new ListViewItem(row[0].ToString());
                for (int col = 1; col < cols; col++)
                {
                    item.SubItems.Add(row[col].ToString());
                }
                rowList.Items.Add(item);
            }
        }

        /// <summary>
        /// Copies the values of list row r into result and closes the form.
        /// </summary>
        public void PickRow(int r)
        {
            result.Clear();
            if (r >= 0 && r < rowList.Items.Count)
            {
                // SubItems begins with the item's own text, so result gets the first column's
                // value first and then the rest in column order.
                foreach (ListViewItem.ListViewSubItem s in rowList.Items[r].SubItems)
                {
                    result.Add(s.Text);
                }
            }
            Close();
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            PickRow(rowList.SelectedIndices.Count > 0 ? rowList.SelectedIndices[0] : -1);
        }

        private void rowList_DoubleClick(object sender, EventArgs e)
        {
            OkBtn_Click(sender, e);
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            result.Clear();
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
            this.rowList = new ListView();
            this.OkBtn = new Button();
            this.CancelBtn = new Button();
            this.SuspendLayout();
            this.rowList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.rowList.Location = new Point(10, 10);
            this.rowList.Size = new Size(480, 250);
            this.rowList.View = View.Details;
            this.rowList.FullRowSelect = true;
            this.rowList.GridLines = true;
            this.rowList.HideSelection = false;
            this.rowList.MultiSelect = false;
            this.rowList.DoubleClick += new EventHandler(this.rowList_DoubleClick);
            this.OkBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.OkBtn.Image = global::DB.Properties.Resources.check;
            this.OkBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.OkBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.OkBtn.Location = new Point(390, 268);
            this.OkBtn.Size = new Size(100, 25);
            this.OkBtn.Text = "Ok";
            this.OkBtn.Click += new EventHandler(this.OkBtn_Click);
            this.CancelBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.CancelBtn.Image = global::DB.Properties.Resources.cancel;
            this.CancelBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.CancelBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.CancelBtn.Location = new Point(284, 268);
            this.CancelBtn.Size = new Size(100, 25);
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.Click += new EventHandler(this.CancelBtn_Click);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(500, 303);
            this.Controls.Add(this.rowList);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.CancelBtn);
            this.Name = "AutoFillTableForm";
            this.Text = "Auto Fill";
            this.Load += new EventHandler(this.AutoFillTableForm_Load);
            this.ResumeLayout(false);
        }
    }
}
