/*
 * Builds one CSV file from the description tabs of the shared template and the records in
 * MainForm.myDatabase. ExportDescriptions reuses one list of strings for the header and then for
 * each record. It passes every cell through CsvValue before joining with commas, and writes the
 * whole text at once only after all rows are built.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// Writes the description-tab fields of every record to a CSV file: a header row ("Title"
    /// then the field names), then one row per record with its title and field values.
    /// </summary>
    public class ExportItemDescriptionsForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        public TextBox fileBox;
        public Label resultLabel;
        private Button BrowseBtn;
        private Button ExportBtn;
        private Button CloseBtn;
        private SaveFileDialog saveDialog;

        public ExportItemDescriptionsForm()
        {
            InitializeComponent();
        }

        private void ExportItemDescriptionsForm_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
        }

        private void BrowseBtn_Click(object sender, EventArgs e)
        {
            saveDialog.FileName = fileBox.Text;
            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                fileBox.Text = saveDialog.FileName;
            }
        }

        /// <summary>
        /// Quotes a value when it holds a comma, a quote or a line break, doubling inner quotes.
        /// </summary>
        public static string CsvValue(string v)
        {
            // A null value is written as an empty cell.
            v = v ?? "";
            if (v.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
            {
                // For instance, say "hi", ok becomes "say ""hi"", ok" in outer quotes, so the
                // comma and quotes stay inside one cell.
                return "\"" + v.Replace("\"", "\"\"") + "\"";
            }
            return v;
        }

        /// <summary>
        /// Writes the file and returns the number of records written, also shown on the form.
        /// </summary>
        public int ExportDescriptions()
        {
            string file = fileBox.Text.Trim();
            if (file == "")
            {
                resultLabel.Text = "Choose a file.";
                return 0;
            }
            List<string> line = new List<string>();
            line.Add("Title");
            foreach (TabDefinition td in MainForm.template.TabPages)
            {
                // Columns follow template tab order, so two description tabs with fields A,B and C
                // give the header Title,A,B,C.
                if (td.datatype == "description") line.AddRange(td.FieldNames);
            }
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Join(",", line.ConvertAll(CsvValue)));
            foreach (RecordData rec in MainForm.myDatabase)
            {
                // The list still holds the previous row or the header, so it is emptied first.
                line.Clear();
                line.Add(rec.Title);
                for (int t = 0; t < MainForm.template.TabPages.Count; t++)
                {
                    TabDefinition td = MainForm.template.TabPages[t];
                    if (td.datatype != "description") continue;
                    for (int j = 0; j < td.FieldNames.Count; j++)
                    {
                        // Only the first row of the tab is read, and the tab is found by its
                        // template position t, so records must keep their tabs in template order.
                        List<string> d = rec.tab[t].FSData[0].DisplayFieldData;
                        // Missing trailing values become empty cells, so every row has as many
                        // columns as the header.
                        line.Add(j < d.Count ? d[j] : "");
                    }
                }
                sb.AppendLine(string.Join(",", line.ConvertAll(CsvValue)));
            }
            // Encoding.UTF8 puts a byte order mark before the text, and an existing file is
            // replaced.
            File.WriteAllText(file, sb.ToString(), Encoding.UTF8);
            // Every record yields one row, so an empty database leaves just the header and returns
            // 0.
            resultLabel.Text = MainForm.myDatabase.Count + " record(s) written to " + file;
            return MainForm.myDatabase.Count;
        }

        private void ExportBtn_Click(object sender, EventArgs e)
        {
            ExportDescriptions();
        }

        private void CloseBtn_Click(object sender, EventArgs e)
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
            this.saveDialog = new SaveFileDialog();
            this.saveDialog.Filter = "Comma Delimited File (*.csv)|*.csv|Text File (*.txt)|*.txt";
            this.saveDialog.Title = "Export Item Descriptions";
            this.fileBox = new TextBox();
            this.resultLabel = new Label();
            this.BrowseBtn = new Button();
            this.ExportBtn = new Button();
            this.CloseBtn = new Button();
            this.SuspendLayout();
            Label l = new Label();
            l.Text = "File";
            l.Location = new Point(12, 18);
            l.Width = 50;
            this.fileBox.Location = new Point(65, 15);
            this.fileBox.Width = 260;
            this.BrowseBtn.Location = new Point(331, 14);
            this.BrowseBtn.Size = new Size(75, 23);
            this.BrowseBtn.Text = "Browse...";
            this.BrowseBtn.Click += new EventHandler(this.BrowseBtn_Click);
            this.resultLabel.Location = new Point(12, 48);
            this.resultLabel.Size = new Size(394, 20);
            this.ExportBtn.Image = global::DB.Properties.Resources.export1;
            this.ExportBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.ExportBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.ExportBtn.Location = new Point(200, 78);
            this.ExportBtn.Size = new Size(100, 25);
            this.ExportBtn.Text = "Export";
            this.ExportBtn.Click += new EventHandler(this.ExportBtn_Click);
            this.CloseBtn.Image = global::DB.Properties.Resources.cancel;
            this.CloseBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.CloseBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.CloseBtn.Location = new Point(306, 78);
            this.CloseBtn.Size = new Size(100, 25);
            this.CloseBtn.Text = "Close";
            this.CloseBtn.Click += new EventHandler(this.CloseBtn_Click);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(418, 115);
            this.Controls.Add(l);
            this.Controls.Add(this.fileBox);
            this.Controls.Add(this.BrowseBtn);
            this.Controls.Add(this.resultLabel);
            this.Controls.Add(this.ExportBtn);
            this.Controls.Add(this.CloseBtn);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "ExportItemDescriptionsForm";
            this.Text = "Export Item Descriptions";
            this.Load += new EventHandler(this.ExportItemDescriptionsForm_Load);
            this.ResumeLayout(false);
        }
    }
}
